/*
 * Macro command that sets an RF device's volume to a value between 1 and 40. The Volume setter
 * clamps to that range, and VolumeList supplies the matching choices as text.
 */
using ConfigTool_Lib.Device;
using ConfigTool_Tools;
using System.Collections.Generic;

namespace ConfigTool_Lib.Keys
{
    public class MacroVolumeCommand:MacroCommandBase
    {
        #region member
        /// <summary>
        /// Starts at the minimum; both constructors overwrite it.
        /// </summary>
        private int volume = 1;
        public const int MaxMacroVolume = 40;
        public const int MinMacroVolume = 1;
        #endregion
        #region constructor
        public MacroVolumeCommand(RFDevice device, int volume)
            :base(device, MacroCommandType.VolumeCommand, MacroType.NoPowerKey)
        {
            // The value is stored as given here; only the Volume setter clamps it.
            this.volume = volume;
            overrideText = LibGUIStrings.Volume;
        }

        public MacroVolumeCommand(MacroVolumeCommand cmd)
            :base(cmd)
        {
            this.volume = cmd.volume;
        }
        #endregion

        #region virtual methods implementation
        //if text is empty then getText is used to generate the guispecific text
        protected override string getText()
        {
            return LibGUIStrings.Volume;
        }
        #endregion
        #region properties
        public int Volume
        {
            get { return volume; }
            // Clamps to the range, so 0 becomes 1 and 55 becomes 40.
            set
            {
                volume = value;
                if (volume < MinMacroVolume)
                {
                    volume = MinMacroVolume;
                }
                if (volume > MaxMacroVolume)
                {
                    volume = MaxMacroVolume;
                }

            }
        }

        public RFDevice RfDevice
        {
            get { return (RFDevice)Device; }
        }
        #endregion
        #region static
        /// <summary>
        /// Builds the 40 strings "1" to "40", so position n in the list holds volume n+1.
        /// </summary>
        public static List<string> VolumeList()
        {
            List<string> ret = new List<string>();
            for (int i = MinMacroVolume; i <= MaxMacroVolume; i++)
            {
                ret.Add(i.ToString());
            }
            return ret;
        }
        #endregion
    }
}
