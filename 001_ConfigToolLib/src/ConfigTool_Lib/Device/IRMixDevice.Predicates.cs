/*
 * Three nested command sets each give a predicate that tells whether a command is among the IR
 * commands the set matched, so a list's RemoveAll can take that method directly.
 */
using System.Collections.Generic;
using ConfigTool_Lib.Keys;

namespace ConfigTool_Lib.Device
{
    public partial class IRMixDevice
    {
        // The RemoveAll predicates: each removes exactly the commands its set collected.

        private sealed partial class FunctionCommandSet
        {
            internal bool lk(MRCommandBase command)
            {
                // A command that is not an MRIRCommand is looked up as null.
                return this.MatchedCommands.Contains(command as MRIRCommand);
            }
        }

        private sealed partial class KeyCommandSet
        {
            internal bool lm(MRCommandBase command)
            {
                return this.MatchedCommands.Contains(command as MRIRCommand);
            }
        }

        private sealed partial class DeviceCommandSet
        {
            internal bool lo(MRCommandBase command)
            {
                return this.MatchedCommands.Contains(command as MRIRCommand);
            }
        }
    }
}
