/*
 * Links a function mapping to the device that owns it.
 */
namespace ConfigTool_Lib.Device
{
    public class FunctionMapBase
    {
        public DeviceBase Device;

        public FunctionMapBase(DeviceBase device)
        {
            this.Device = device;
        }
    }
}
