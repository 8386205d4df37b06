/*
 * Macro command that sends a remote key value to an RF device, with display text taken from the
 * tag table or else from the key's enum description.
 */
using ConfigTool_Lib.Device;
using ConfigTool_Tools;

namespace ConfigTool_Lib.Keys
{
    public class MacroRFCommand :MacroCommandBase
    {
        #region member
        MRKeyValue mrKey;
        #endregion

        #region constructor
        public MacroRFCommand(RFDevice device, MRKeyValue mrKey, MacroType type)
            :base(device, MacroCommandType.RFCommand,type)
        {
            this.mrKey = mrKey;
            overrideText = string.Empty;
            var tags = CodeLib.GetTagsStatic<MRKeyValue>();
            // There is no break, so if several tags match the key the last one sets overrideText;
            // if none matches it stays empty.
            foreach (var t in tags)
            {
                if (t.Item1 == this.mrKey)
                {
                    overrideText = t.Item2;
                }
            }
        }

        public MacroRFCommand(MacroRFCommand cmd)
            :base(cmd)
        {
            this.mrKey = cmd.mrKey;
        }
        #endregion

        #region virtual methods implementation
        //if text is empty then getText is used to generate the guispecific text
        protected override string getText()
        {
            return EnumUtil.GetMyEnumDescription(mrKey);
        }
        #endregion
        
        public RFDevice RfDevice
        {
            get { return (RFDevice)Device; }            
        }
        public MRKeyValue MrKey
        {
            get { return mrKey; }
            // Changing the key afterwards does not refresh overrideText, which still holds the old
            // key's tag text.
            set { mrKey = value; }
        }
    }
}
