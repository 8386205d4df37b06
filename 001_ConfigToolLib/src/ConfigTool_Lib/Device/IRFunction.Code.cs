namespace ConfigTool_Lib.Device
{
    using ConfigTool_Lib.Infrared;

    public partial class IRFunction
    {
        /// <summary>
        /// The code this function sends, as MRIRCommand.DebugString prints it.
        /// </summary>
        internal IRCode lg
        {
            get
            {
                return this.irCode;
            }
        }
    }
}
