/// <summary>
/// MainForm's part for the IR device page (FirmwarePanel): its leave guard hands the held-back
/// switch back, and the RF page's request for an IR device opens the page's creation view.
/// </summary>
public sealed partial class MainForm
{
    /// <summary>
    /// Runs once in mainFormLoad, after _UCUpdateMenu (FirmwarePanel) and _UCMenu (DevicePanel)
    /// exist.
    /// </summary>
    private void SetupFirmwarePage()
    {
        _UCUpdateMenu.AddResultHandler(new FirmwarePanel.ResultHandler(OnLeaveConfirmed));
        _UCMenu.AddChangedHandler(new DevicePanel.StateChangedHandler(_UCUpdateMenu.ShowDeviceCreation));
    }
}
