/*
 * Declares a DeviceBase subclass fixed to the name "DummyDevice" and the DeviceID.DummyID()
 * identifier.
 */
using ConfigTool_Lib.Device;
using ConfigTool_Lib.Keys;

internal sealed class DummyDevice : DeviceBase
{
    public DummyDevice() : base("DummyDevice", DeviceID.DummyID()) { }
}
