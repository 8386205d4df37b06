/*
 * Names the jobs MRComm's thread can be given: polling and stopping Flip, reading and writing the
 * remote's memory areas, erasing flash, deleting templates and writing firmware.
 */
namespace ConfigTool_MRComm
{
    public partial class MRComm
    {
        /// <summary>
        /// Befehle, die der Thread (_ThreadLoop) abarbeitet; NULL = kein Befehl ansteht
        /// </summary>
        private enum FlipCommand
        {
            /// <summary>
            /// Being 0, NULL is also the default value of any FlipCommand field left unset.
            /// </summary>
            NULL = 0,
            PollFlip,
            Userpage_Read,
            APDInfo_Read,
            IRCodeAdresses_Read,
            IRCodes_Read,
            APDKeys_Read,
            APDRemappedKeys_Read,
            APDInfo_Write,
            IRCodeAdresses_Write,
            IRCodes_Write,
            APDKeys_Write,
            APDRemappedKeys_Write,
            EraseFlash,
            Userpage_Write,
            DeleteTemplates,
            StopFlip,
            WriteFirmware,
        }
    }
}
