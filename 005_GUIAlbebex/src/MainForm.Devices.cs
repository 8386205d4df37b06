using ConfigTool_Lib.Device;
using ConfigTool_Tools;

/// <summary>
/// MainForm's part for the RF device page (DevicePanel): the library's DeviceAdded is handed on
/// to it, and its request for an IR device leads to the IR page.
/// </summary>
public sealed partial class MainForm
{
    /// <summary>
    /// Runs once in mainFormLoad, after _cToolLib and _UCMenu (DevicePanel) exist.
    /// </summary>
    private void SetupDevicePage()
    {
        _cToolLib.DeviceAdded += new ConfigTool_Lib.ConfigToolLib.DeviceAddedDel(OnDevicePageDeviceAdded);
        _UCMenu.AddChangedHandler(new DevicePanel.StateChangedHandler(OnDevicePageIrDeviceRequested));
    }

    /// <summary>
    /// A requested IR device makes DevicePanel show itself with the mapping view; the tab bar then
    /// follows it. ShowPage must not hide DevicePanel on the way, or the panel falls back to its
    /// device list.
    /// </summary>
    private void OnDevicePageDeviceAdded(LibErrorCode errorCode, DeviceBase device)
    {
        bool wasVisible = _UCMenu.Visible;
        _UCMenu.DeviceAdded(device);
        if (!wasVisible && _UCMenu.Visible)
        {
            ShowPage(_UCMenu);
        }
    }

    /// <summary>
    /// The mapping view's IR browse entry: the IR page creates the device, and DeviceAdded brings
    /// it back to the mapping. The RF page's leave guard is not asked, because the mapping in work
    /// is kept.
    /// </summary>
    private void OnDevicePageIrDeviceRequested()
    {
        ShowPage(_UCUpdateMenu);
    }
}
