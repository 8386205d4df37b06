/*
 * Macro command that switches an RF device to an input source. The source IDs are byte values
 * whose descriptions give default names. The constructor replaces these with the tag text
 * registered for the same manufacturer and product, so a device can name its sources itself.
 */
using ConfigTool_Lib.Device;
using ConfigTool_Tools;

namespace ConfigTool_Lib.Keys
{
    public class MacroSourceCommand :MacroCommandBase
    {
        #region some constants
        /// <summary>
        /// Values run from 0 to 27 with no gaps. NoSource is 0, and CD, Bluetooth and Playqueue
        /// come after the 18 MyMusic entries, which differs from the keymap's display order.
        /// </summary>
        public enum SourceIds:byte
        {
            [MyEnumDescription("NoSource")]
            NoSource = 0 ,
            [MyEnumDescription("Opto-1")]
            Opto1 =     1,
            [MyEnumDescription("Opto-2")]
            Opto2 =     2,
            [MyEnumDescription("Coax-1")]
            Coax1 =     3,
            [MyEnumDescription("Coax-2")]
            Coax2 =     4,
            [MyEnumDescription("Aux-01")]
            Aux01 =     5,
            [MyEnumDescription("Aux-02")]
            Aux02 =     6,
            [MyEnumDescription("MyMusic-01")]
            MyMusic01 = 7,
            [MyEnumDescription("MyMusic-02")]
            MyMusic02 = 8,
            [MyEnumDescription("MyMusic-03")]
            MyMusic03 = 9,
            [MyEnumDescription("MyMusic-04")]
            MyMusic04 = 10,
            [MyEnumDescription("MyMusic-05")]
            MyMusic05 = 11,
            [MyEnumDescription("MyMusic-06")]
            MyMusic06 = 12,
            [MyEnumDescription("MyMusic-07")]
            MyMusic07 = 13,
            [MyEnumDescription("MyMusic-08")]
            MyMusic08 = 14,
            [MyEnumDescription("MyMusic-09")]
            MyMusic09 = 15,
            [MyEnumDescription("MyMusic-10")]
            MyMusic10 = 16,
            [MyEnumDescription("MyMusic-11")]
            MyMusic11 = 17,
            [MyEnumDescription("MyMusic-12")]
            MyMusic12 = 18,
            [MyEnumDescription("MyMusic-13")]
            MyMusic13 = 19,
            [MyEnumDescription("MyMusic-14")]
            MyMusic14 = 20,
            [MyEnumDescription("MyMusic-15")]
            MyMusic15 = 21,
            [MyEnumDescription("MyMusic-16")]
            MyMusic16 = 22,
            [MyEnumDescription("MyMusic-17")]
            MyMusic17 = 23,
            [MyEnumDescription("MyMusic-18")]
            MyMusic18 = 24,
            [MyEnumDescription("CD")]
            CD = 25,
            [MyEnumDescription("Bluetooth")]
            Bluetooth = 26,
            [MyEnumDescription("Playqueue")]
            Playqueue = 27,
        }
        #endregion
        #region member
        SourceIds sourceId;
        #endregion

        #region constructor
        /// <summary>
        /// A tag counts only if its manufacturer ID, product ID and source all match. With several
        /// matches the last one wins, and with none overrideText is left as the base constructor
        /// set it.
        /// </summary>
        public MacroSourceCommand(RFDevice device, SourceIds id)
            : base(device, MacroCommandType.SourceCommand, MacroType.NoPowerKey)
        {
            sourceId = id;
            var tags = CodeLib.GetTagsStatic<SourceIds>();
            foreach (var t in tags)
            {
                if (t.Item3.ManufactorId == device.DeviceID.ManufactorId &&
                    t.Item3.ProductId == device.DeviceID.ProductId &&
                    t.Item1 == this.sourceId)
                {
                    overrideText = t.Item2;
                }
            }
        }

        /// <summary>
        /// Copies the source ID; the tag text is not looked up again here.
        /// </summary>
        public MacroSourceCommand(MacroSourceCommand cmd)
            : base(cmd)
        {
            this.sourceId = cmd.sourceId;
        }
        #endregion

        #region virtual methods implementation
        //if text is empty then getText is used to generate the guispecific text
        protected override string getText()
        {
            // Gives the default name from the enum description, so Aux01 yields Aux-01.
            return EnumUtil.GetMyEnumDescription(sourceId);
            
        }
        #endregion

        #region properties
        public RFDevice RfDevice
        {
            get { return (RFDevice)Device; }
        }


        /// <summary>
        /// Setting the ID does not redo the tag lookup, so overrideText may still name the previous
        /// source.
        /// </summary>
        public SourceIds SourceID
        {
            get { return sourceId; }

            set { sourceId = value; }
        }
        #endregion
    }
}
