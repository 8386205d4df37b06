using System;
using ConfigTool_Lib.Buttons;
using ConfigTool_Lib.Database;
using ConfigTool_Lib.Exceptions;
using ConfigTool_Lib.Infrared;
using ConfigTool_Lib.Keys;
using ConfigTool_Lib.Device;
using ConfigTool_Lib.Conditions;
using ConfigTool_Lib.Settings;
using ConfigTool_Lib.Parsers;

internal sealed partial class DatabaseContext {
    /// <summary>
    /// Stored as passed in; the constructor does not check it.
    /// </summary>
    private uint selectedModel;

    private ConfigTool_Lib.Database.Database SystemDB;
    private ConfigTool_Lib.Database.Database UserDB;
    
    /// <summary>
    /// Class Constructor
    /// </summary>
    /// <param name="system">Relative path of the system database</param>
    /// <param name="user">Relative path of the user database</param>
    /// <param name="selectedModel">selected device type</param>
    public DatabaseContext(string system, string user, uint selectedModel) {
        this.selectedModel = selectedModel;
        // Only String.Empty leaves a database null, so callers must handle either one being
        // absent. A null path fails this test and is passed on to Database.
        if (user != String.Empty) {
            this.UserDB = new ConfigTool_Lib.Database.Database(user); // Load the user database
        }
        else {
            this.UserDB = null;
        }

        if (system != String.Empty) {
            this.SystemDB = new ConfigTool_Lib.Database.Database(system); // Load the system database
        }
        else {
            this.SystemDB = null;
        }
        // 加载keymap到cache
        KeymapLoader.LoadKeymaps();
        // Runs on every construction, after both database paths are handled, even when both are
        // empty.
        IRDatabaseDeviceMask.Load();
    }

    private sealed class StringPair {
        public string Name = string.Empty;
        public string Value = string.Empty;
    }
}
