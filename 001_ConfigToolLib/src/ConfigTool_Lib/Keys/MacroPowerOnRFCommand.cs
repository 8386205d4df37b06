/*
 * Macro command that powers on an RF device; its text is fixed to the power-on string, and getText
 * returns empty.
 */
using ConfigTool_Lib.Device;
using ConfigTool_Tools;

namespace ConfigTool_Lib.Keys
{
    public class MacroPowerOnRFCommand : MacroCommandBase
    {
        #region constructor
        public MacroPowerOnRFCommand(RFDevice Device)
            :base (Device, MacroCommandType.PowerOnRFCommand, MacroType.NoPowerKey)
        {
            overrideText = LibGUIStrings.PowerOn;
        }

        public MacroPowerOnRFCommand(MacroPowerOnRFCommand cmd)
            :base(cmd)
        {

        }
        #endregion
        #region virtual methods implementation
        //if text is empty then getText is used to generate the guispecific text
        protected override string getText()
        {
            return "";
        }
        #endregion

        public RFDevice RfDevice
        {
            // The cast throws InvalidCastException if Device is not an RFDevice.
            get { return (RFDevice)Device; }
        }
    }
}
