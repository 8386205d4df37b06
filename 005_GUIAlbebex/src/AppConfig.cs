/*
 * Gathers the application's runtime settings once, in a private constructor. It reads values from
 * the user settings and builds file paths from the working directory and the Personal folder. It
 * checks whether two local database files exist and reads their last-write dates, creates the
 * work, update and log folders, and picks the display language. Each piece of file-system or
 * culture work sits in a try block that swallows exceptions, so a failure there leaves that
 * value's default and construction still completes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ConfigTool_Lib;
using ConfigTool_Tools;
using System.IO;
using System.Globalization;

internal sealed partial class AppConfig
{
    private AppConfig()
    {
        _remoteAlbebex = ResourceStrings.DecodeString(1055510630);
        _logging = GUI_Albebex.Properties.Settings.Default.Logging;

        _currentFW8MB = GUI_Albebex.Properties.Settings.Default.FW8MBCurrent;
        _minFW8MB = GUI_Albebex.Properties.Settings.Default.FW8MBMinimum;
        _currentFW32MB = GUI_Albebex.Properties.Settings.Default.FW32MBCurrent;
        _minFW32MB = GUI_Albebex.Properties.Settings.Default.FW32MBMinimum;

        // Firmware paths join the working directory, a decoded path segment and the file name from
        // settings; nothing here checks that these files exist.
        _filePath8MB = Environment.CurrentDirectory + ResourceStrings.DecodeString(1055510637) + GUI_Albebex.Properties.Settings.Default.Firmware8MB;
        _filePath32MB = Environment.CurrentDirectory + ResourceStrings.DecodeString(1055510637) + GUI_Albebex.Properties.Settings.Default.Firmware32MB;

        // Personal is the user's documents folder; the work, log and update folders are all built
        // from it.
        _workFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal).ToString() + ResourceStrings.DecodeString(1055510645);
        _logFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal).ToString() + ResourceStrings.DecodeString(1055510603);
        // The log file path is set even when logging is off; only the creation of the log folder
        // further down depends on _logging.
        _logFilePath = _logFolder + ResourceStrings.DecodeString(1055510617);
        _updateFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal).ToString() + ResourceStrings.DecodeString(1055510568);

        string db1 = GUI_Albebex.Properties.Settings.Default.DB1;
        string db2 = GUI_Albebex.Properties.Settings.Default.DB2;

        _filePathLocalDB1 = Environment.CurrentDirectory + ResourceStrings.DecodeString(1055510589) + db1;
        _filePathLocalDB2 = Environment.CurrentDirectory + ResourceStrings.DecodeString(1055510589) + db2;

        string dbPath = Environment.CurrentDirectory + ResourceStrings.DecodeString(1055510546);

        FileInfo fileInfoDB1 = null;
        FileInfo fileInfoDB2 = null;

        List<string> dbFiles1 = new List<string>();
        dbFiles1.Add(db1);

        // The test looks in dbPath, which is built from its own decoded segment; _firstDB becomes
        // true only when Tools.TestFilesExists returns true for the one-name list.
        if (Tools.TestFilesExists(dbPath, dbFiles1))
        {
            _firstDB = true;
        }

        dbPath = Environment.CurrentDirectory + ResourceStrings.DecodeString(1055510546);

        List<string> dbFiles2 = new List<string>();
        dbFiles2.Add(db2);

        if (Tools.TestFilesExists(dbPath, dbFiles2))
        {
            _secondDB = true;
        }

        // These placeholder texts stay as the dates when a database is missing or reading its
        // timestamp throws.
        _db1Date = ResourceStrings.DecodeString(1055510754);
        _db2Date = ResourceStrings.DecodeString(1055510770);

        // Each database has its own try block, so an error on the first leaves the second's date
        // untouched. The field is assigned only after the whole string is built, so a failure
        // keeps the placeholder.
        try
        {
            if (_firstDB)
            {
                fileInfoDB1 = new FileInfo(_filePathLocalDB1);
                // Only the date part is kept, formatted with the current culture's short date
                // pattern.
                _db1Date = ResourceStrings.DecodeString(1055510722) + fileInfoDB1.LastWriteTime.Date.ToShortDateString();
            }
        }
        catch (Exception) { }

        try
        {
            if (_secondDB)
            {
                fileInfoDB2 = new FileInfo(_filePathLocalDB2);
                _db2Date = ResourceStrings.DecodeString(1055510729) + fileInfoDB2.LastWriteTime.Date.ToShortDateString();
            }
        }
        catch (Exception) { }

        _irPauseCorrect = GUI_Albebex.Properties.Settings.Default.IRPauseCorrectMS;

        // One try covers all three folders, so a failure creating the work folder also skips the
        // update and log folders.
        try
        {
            if (!Directory.Exists(_workFolder))
            {
                Directory.CreateDirectory(_workFolder);
            }

            if (!Directory.Exists(_updateFolder))
            {
                Directory.CreateDirectory(_updateFolder);
            }

            if (_logging)
            {
                if (!Directory.Exists(_logFolder))
                {
                    Directory.CreateDirectory(_logFolder);
                }
            }
        }
        catch (Exception) { }

        try
        {
            // The setting is lowercased before comparison, while both keys are compared exactly as
            // decoded. A null setting is replaced by a decoded default. Any exception in this
            // block selects English.
            string set = GUI_Albebex.Properties.Settings.Default.Language;
            if (set != null)
            {
                set = set.ToLower();
            }
            else
            {
                set = ResourceStrings.DecodeString(1055510740);
            }

            string germanKey = ResourceStrings.DecodeString(1055510691);
            string englishKey = ResourceStrings.DecodeString(1055510696);

            // A setting that matches neither key falls through to the operating system's language
            // instead of failing.
            if (set == germanKey)
            {
                _languageSet = LanguageKind.German;
            }
            else if (set == englishKey)
            {
                _languageSet = LanguageKind.English;
            }
            else
            {
                // InstalledUICulture is the culture of the installed operating system, not the
                // user's current choice; German is chosen only when its two-letter code equals
                // germanKey, and anything else gives English.
                CultureInfo ci = CultureInfo.InstalledUICulture;
                string lang = ci.TwoLetterISOLanguageName;

                lang = lang.ToLower();

                if (lang == germanKey)
                {
                    _languageSet = LanguageKind.German;
                }
                else
                {
                    _languageSet = LanguageKind.English;
                }
            }
        }
        catch (Exception) { _languageSet = LanguageKind.English; }
    }

    /// <summary>
    /// An explicit static constructor, even an empty one, stops the type from being marked
    /// beforefieldinit, so static fields are initialized at first use of the type.
    /// </summary>
    static AppConfig() { }

    /// <summary>
    /// Holds the single AppConfig; the constructor is private, so instances can only be made inside
    /// the class.
    /// </summary>
    private static AppConfig _instance;

    private string _remoteAlbebex = string.Empty;
    private uint _irPauseCorrect;

    private LanguageKind _languageSet;
    private bool _logging;

    private string _logFolder = string.Empty;
    private string _logFilePath = string.Empty;

    private string _currentFW8MB;
    private string _currentFW32MB;
    private string _filePath8MB;
    private string _filePath32MB;
    private string _minFW8MB;
    private string _minFW32MB;
    private string _workFolder = string.Empty;
    private string _updateFolder = string.Empty;

    private string _filePathLocalDB1 = string.Empty;
    private string _filePathLocalDB2 = string.Empty;

    private string _db1Date = string.Empty;
    private string _db2Date = string.Empty;

    /// <summary>
    /// Both start false and become true only when the existence test in the constructor succeeds;
    /// the date lookups run only for flags that are true.
    /// </summary>
    private bool _firstDB = false;
    private bool _secondDB = false;
}
