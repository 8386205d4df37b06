/*
 * Pairs a function name with the IR code that the function sends.
 */
namespace ConfigTool_Lib.Device
{
    using ConfigTool_Lib.Infrared;

    public partial class IRFunction
    {
        public string FunctionName = string.Empty;
        internal IRCode irCode;

        public IRFunction(string Functionname, IRCode IrCodeRef)
        {
            this.FunctionName = Functionname;
            this.irCode = IrCodeRef;
        }
    }
}
