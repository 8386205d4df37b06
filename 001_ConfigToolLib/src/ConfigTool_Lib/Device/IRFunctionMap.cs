/*
 * Binds one IRFunction to the IRDevice that owns it; the copy constructor shares the same device
 * and function objects rather than duplicating them.
 */
namespace ConfigTool_Lib.Device
{
    using System.Runtime.CompilerServices;

    public class IRFunctionMap : FunctionMapBase
    {
        public IRFunction IrFunction;

        public IRFunctionMap(IRDevice device, IRFunction irFunction) : base(device)
        {
            this.IrFunction = irFunction;
        }

        public IRFunctionMap(IRFunctionMap map) : base(map.Device)
        {
            this.IrFunction = map.IrFunction;
        }
    }
}
