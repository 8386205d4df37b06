using System;
using System.Windows.Forms;
using ConfigTool_Lib;
using ConfigTool_Tools;

/// <summary>
/// MainForm's remote part: starts the remote jobs from the remote pages (MainPanel2, MainPanel),
/// shows ProgressPanel over the page while a job runs and gives the page back when it ends. After
/// an error ProgressPanel stays with its message; its button tries again and buttonCancel leads
/// back to the page.
/// </summary>
public sealed partial class MainForm
{
    /// <summary>
    /// The job ProgressPanel shows and how it was started, kept to try it again.
    /// </summary>
    private ProgressPanel.ViewState _remoteJob = ProgressPanel.ViewState.None;
    private MethodInvoker _remoteJobStart;

    /// <summary>
    /// Set when the last information read found a firmware older than the program can work with;
    /// then ProgressPanel's button updates the firmware, erasing the flash, instead of trying again.
    /// A newer firmware, a foreign product or missing firmware limits are only tried again.
    /// </summary>
    private bool _firmwareUpdateNeeded;

    /// <summary>
    /// Set when writing the project stopped while the remote's devices were read before the write
    /// (a new remote holds no device data); then ProgressPanel's button writes the project without
    /// reading (MRemoteDownloadDevicesA).
    /// </summary>
    private bool _writeWithoutReading;

    /// <summary>
    /// The project's name for the remote (MRemoteGetName) when the remote's information was read
    /// last; a name the user kept on the name view since then is written to the remote on the next
    /// refresh.
    /// </summary>
    private string _remoteName = string.Empty;

    /// <summary>
    /// Called once by mainFormLoad after the library and the pages exist.
    /// </summary>
    private void SetupRemotePages()
    {
        // MainPanel2: confirm writes the project to the remote, cancel reads the remote's devices
        // into the project; the help view leads to the remote page or ends the program.
        _UCRemote.AddSettingsHandler(new MainPanel2.SettingsHandler(OnWriteToRemote));
        _UCRemote.AddAboutHandler(new MainPanel2.AboutHandler(OnReadFromRemote));
        _UCRemote.AddNavigateHandler(new MainPanel2.NavigateHandler(OnRemoteHelpNavigate));
        _UCRemote.AddExitHandler(new MainPanel2.ExitHandler(OnRemoteHelpExit));

        // MainPanel: the message view's refresh reads the remote (after writing a changed name),
        // the details view's Next updates the firmware.
        _UCClearMemory.AddStateChangedListener(new MainPanel.StateChangedHandler(OnRemoteRefresh));
        _UCClearMemory.AddRefreshListener(new MainPanel.RefreshHandler(OnFirmwareUpdateRequested));

        _UCQuickUpdater.AddProgressHandler(new ProgressPanel.ProgressHandler(OnRemoteJobProgress));
        _UCQuickUpdater.AddRefreshHandler(new ProgressPanel.RefreshHandler(OnRemoteJobRetry));

        _cToolLib.OnGetMRemoteInformation += new ConfigToolLib.OnGetMRemoteInformationDel(OnRemoteInformation);
        _cToolLib.OnMRemoteWriteMRemoteProperties += new ConfigToolLib.OnMRemoteWriteMRemotePropertiesDel(OnRemotePropertiesWritten);
        _cToolLib.OnMRUploadDevicesProgress += new ConfigToolLib.OnMRUploadDevicesProgressDel(OnRemoteDevicesRead);

        buttonCancel.Text = LocalizedStrings.Text225();
        buttonCancel.Click += new EventHandler(OnRemoteJobCancel);
    }

    /// <summary>
    /// Shows ProgressPanel for the job over the page, blocks the tabs and closing, and starts it.
    /// </summary>
    private void StartRemoteJob(ProgressPanel.ViewState job, MethodInvoker start)
    {
        _remoteJob = job;
        _remoteJobStart = start;
        _firmwareUpdateNeeded = false;
        _writeWithoutReading = false;
        _mrTaskIsOpen = true;
        downloadControl.Enabled = false;
        _UCRemote.BeginOperation();

        // Hidden while the job is set, so showing it starts the counter or the lookup.
        _UCQuickUpdater.Visible = false;
        _UCQuickUpdater.SetViewState(job);
        _UCQuickUpdater.BringToFront();
        _UCQuickUpdater.Visible = true;
        buttonCancel.Visible = true;
        buttonCancel.BringToFront();

        start();
    }

    /// <summary>
    /// Gives the page and the tabs back; every job passes here at its end, after an error or a
    /// cancel too.
    /// </summary>
    private void CloseRemoteJob()
    {
        downloadControl.Enabled = true;
        _UCRemote.EndOperation();
        _UCQuickUpdater.Visible = false;
        _UCQuickUpdater.SetViewState(ProgressPanel.ViewState.None);
        buttonCancel.Visible = false;
    }

    /// <summary>
    /// ProgressPanel reports the end of the job. A written project is taken over as the merged
    /// device list when the merge changed it. After an error the panel stays with the message
    /// until buttonCancel gives the page back.
    /// </summary>
    private void OnRemoteJobProgress(bool finished, bool error)
    {
        if (!finished)
        {
            return;
        }
        _mrTaskIsOpen = false;
        if (error)
        {
            return;
        }
        if (_remoteJob == ProgressPanel.ViewState.DownloadDevices && _cToolLib.MergeDiffersFromDeviceList)
        {
            _cToolLib.SetMergedDeviceListAsDefault();
        }
        CloseRemoteJob();
    }

    /// <summary>
    /// ProgressPanel's button after an error.
    /// </summary>
    private void OnRemoteJobRetry()
    {
        if (_firmwareUpdateNeeded)
        {
            StartFirmwareUpdate(true);
            return;
        }
        if (_writeWithoutReading)
        {
            StartRemoteJob(ProgressPanel.ViewState.DownloadDevices, delegate { _cToolLib.MRemoteDownloadDevicesA(); });
            return;
        }
        if (_remoteJobStart != null)
        {
            StartRemoteJob(_remoteJob, _remoteJobStart);
        }
    }

    /// <summary>
    /// buttonCancel: a running job is broken off by dropping the connection; a finished one only
    /// gives the page back.
    /// </summary>
    private void OnRemoteJobCancel(object sender, EventArgs e)
    {
        if (_mrTaskIsOpen)
        {
            _cToolLib.MRemoteDisconnectA();
            _mrTaskIsOpen = false;
        }
        CloseRemoteJob();
    }

    /// <summary>
    /// The remote's information, from a lookup or before reading or writing devices. Writing the
    /// project is offered (MainPanel2's confirm) only for a remote whose firmware the program can
    /// work with; one without a name shows the message's prefix alone (a null message).
    /// </summary>
    private void OnRemoteInformation(LibErrorCode errorCode, MRemoteProperties properties, MRemoteIDs.Status status)
    {
        if (errorCode != LibErrorCode.NoError || properties == null)
        {
            return;
        }
        bool usable = status == MRemoteIDs.Status.AllOK || status == MRemoteIDs.Status.FirmwareUpdatePossible;
        _firmwareUpdateNeeded = status == MRemoteIDs.Status.FirmwareTooOld;
        _remoteName = _cToolLib.MRemoteGetName();
        string name = properties.Name == string.Empty ? null : properties.Name;
        _UCRemote.ShowMessage(usable ? name : string.Empty);
    }

    /// <summary>
    /// Devices read from the remote become part of the project; the read before a write does not
    /// change it.
    /// </summary>
    private void OnRemoteDevicesRead(LibErrorCode errorCode, int percent, bool macroChanged)
    {
        if (_remoteJob == ProgressPanel.ViewState.UploadDevices && errorCode == LibErrorCode.NoError)
        {
            _projectChanged = true;
        }
        if (_remoteJob == ProgressPanel.ViewState.DownloadDevices && errorCode != LibErrorCode.NoError && errorCode != LibErrorCode.MouseRemoteNotFound)
        {
            _writeWithoutReading = true;
        }
    }

    private void OnRemotePropertiesWritten(LibErrorCode errorCode)
    {
        if (errorCode == LibErrorCode.NoError)
        {
            _remoteName = _cToolLib.MRemoteGetName();
        }
        _UCQuickUpdater.ProcessWriteProperties(errorCode);
    }

    private void OnWriteToRemote()
    {
        StartRemoteJob(ProgressPanel.ViewState.DownloadDevices, delegate { _cToolLib.MRemoteDownloadA(); });
    }

    private void OnReadFromRemote()
    {
        StartRemoteJob(ProgressPanel.ViewState.UploadDevices, delegate { _cToolLib.MRemoteUploadDevicesA(); });
    }

    private void OnRemoteHelpNavigate()
    {
        ShowPage(_UCClearMemory);
    }

    private void OnRemoteHelpExit()
    {
        Close();
    }

    /// <summary>
    /// MainPanel's refresh. A name the user kept on the name view (MRemoteSetName) since the last
    /// read is written first, into a copy of the connected remote's properties; otherwise the
    /// remote's information is read.
    /// </summary>
    private void OnRemoteRefresh()
    {
        string name = _cToolLib.MRemoteGetName();
        MRemoteProperties connected = _cToolLib.ConnectedMRemote;
        if (_cToolLib.MRConnected && connected != null && name != string.Empty && name != _remoteName)
        {
            MRemoteProperties remote = new MRemoteProperties(connected.Serialize(), new byte[] { (byte)connected.Display });
            remote.Name = name;
            StartRemoteJob(ProgressPanel.ViewState.WriteProperties, delegate { _cToolLib.MRemoteWriteMRemotePropertiesA(remote); });
            return;
        }
        StartRemoteJob(ProgressPanel.ViewState.Lookup, delegate { _cToolLib.MRemoteUploadRemotePropertiesA(); });
    }

    /// <summary>
    /// MainPanel's Next on the details of a working remote: the firmware the program carries is
    /// written, keeping the flash.
    /// </summary>
    private void OnFirmwareUpdateRequested()
    {
        StartFirmwareUpdate(false);
    }

    private void StartFirmwareUpdate(bool deleteFlash)
    {
        StartRemoteJob(ProgressPanel.ViewState.UpdateFirmware, delegate { _cToolLib.MRemoteUpdateFirmwareA(deleteFlash); });
    }
}
