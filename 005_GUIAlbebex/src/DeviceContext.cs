/*
 * Holds a device together with an untyped state object for whoever passes it along.
 */
#pragma warning disable

using System;

internal sealed class DeviceContext
{
    public Object State;
    public ConfigTool_Lib.Device.DeviceBase Device;
}
