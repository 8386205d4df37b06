using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ConfigTool_Lib;
using ConfigTool_Tools;

/// <summary>
/// The other half of ProgressPanel: its controls, the remote job it is shown for, and the
/// handlers of the library's remote events. MainForm sets the job with SetViewState before it
/// shows the panel, starts the job in the library, and hears its end through the progress
/// handlers (finished, error). After an error the right button is active and raises the refresh
/// handlers, on which MainForm tries again (or updates the firmware when the remote's firmware
/// was the cause).
/// </summary>
public sealed partial class ProgressPanel
{
    /// <summary>
    /// The remote job the panel is shown for. None ignores every library event, so the panel only
    /// follows the job MainForm started, and a finished job falls back to None.
    /// </summary>
    public enum ViewState
    {
        None,
        /// <summary>Find the remote and read its information (MRemoteUploadRemotePropertiesA).</summary>
        Lookup,
        /// <summary>Read the devices from the remote (MRemoteUploadDevicesA).</summary>
        UploadDevices,
        /// <summary>Write the project to the remote (MRemoteDownloadA).</summary>
        DownloadDevices,
        /// <summary>Write the firmware to the remote (MRemoteUpdateFirmwareA).</summary>
        UpdateFirmware,
        /// <summary>Write the remote's properties (MRemoteWriteMRemotePropertiesA).</summary>
        WriteProperties,
    }

    /// <summary>
    /// Step colours: open steps keep the grey of GradientTextPanel, the running step is blue, done
    /// steps are green and the step an error stopped is red.
    /// </summary>
    private static readonly Color StepOpen = Color.FromArgb(0x99, 0x99, 0x99);
    private static readonly Color StepActive = Color.FromArgb(48, 165, 240);
    private static readonly Color StepDone = Color.FromArgb(90, 180, 90);
    private static readonly Color StepFailed = Color.FromArgb(210, 60, 60);

    /// <summary>
    /// The step tile that is running; null before the first step of a job.
    /// </summary>
    private GradientTextPanel _activeStep;

    /// <summary>
    /// Sets the job and clears the view. MainForm calls it while the panel is hidden, so showing
    /// the panel afterwards starts the counter or the lookup (OnVisibleChanged).
    /// </summary>
    public void SetViewState(ViewState state)
    {
        _typeChange = state;
        InitializeView();
    }

    public void AddProgressHandler(ProgressHandler handler)
    {
        ProgressHandler current = _updateHandler;
        ProgressHandler previous;
        do
        {
            previous = current;
            ProgressHandler value = (ProgressHandler)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange<ProgressHandler>(ref _updateHandler, value, previous);
        }
        while ((object)current != (object)previous);
    }

    public void AddRefreshHandler(RefreshHandler handler)
    {
        RefreshHandler current = _refreshHandler;
        RefreshHandler previous;
        do
        {
            previous = current;
            RefreshHandler value = (RefreshHandler)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange<RefreshHandler>(ref _refreshHandler, value, previous);
        }
        while ((object)current != (object)previous);
    }

    /// <summary>
    /// The end of a properties write is reported by the library's OnMRemoteWriteMRemoteProperties,
    /// which MainForm hears and hands on here.
    /// </summary>
    public void ProcessWriteProperties(LibErrorCode errorCode)
    {
        if (_typeChange != ViewState.WriteProperties)
        {
            return;
        }
        if (errorCode == LibErrorCode.NoError)
        {
            SetProgress(100);
            Finish(false, LocalizedStrings.Text089());
            return;
        }
        Finish(true, GetErrorText(errorCode));
    }

    /// <summary>
    /// Clears the view for a new job. The constructor calls it before _cTool and _timer exist and
    /// before the texts are read, so it touches neither.
    /// </summary>
    private void InitializeView()
    {
        _error = false;
        _firmwareUpdateFinished = false;
        _activeStep = null;
        _counterProgressBar = 1;
        progressBar.Value = 0;
        lblInfo1.Text = string.Empty;
        lblInfo2.Text = string.Empty;
        lblStatus.Text = _e1;
        MarkStep(statusText1, StepOpen);
        MarkStep(statusText2, StepOpen);
        MarkStep(statusText3, StepOpen);
        MarkStep(statusText4, StepOpen);
        MarkStep(statusText5, StepOpen);
        MarkStep(statusText6, StepOpen);
        SetRightButton(false);
    }

    /// <summary>
    /// Lookup: the remote is searched; step one runs until the connect answers.
    /// </summary>
    private void Look()
    {
        lblInfo1.Text = _numberWaitForID;
        StartStep(statusText1);
    }

    /// <summary>
    /// Shows the seconds counted since the upload or download view was shown.
    /// </summary>
    private void ProgressLoopUpdateDevices()
    {
        switch (_typeChange)
        {
            case ViewState.UploadDevices:
                lblInfo2.Text = _progressBarMessage1 + " " + _counterProgressBar.ToString() + " " + _progressBarMessage3;
                break;
            case ViewState.DownloadDevices:
                lblInfo2.Text = _progressBarMessage2 + " " + _counterProgressBar.ToString() + " " + _progressBarMessage3;
                break;
            default:
                lblInfo2.Text = string.Empty;
                break;
        }
    }

    private void OnTimerCounterProgBarTick(object sender, EventArgs e)
    {
        _counterProgressBar++;
        ProgressLoopUpdateDevices();
    }

    /// <summary>
    /// Jobs that report no percentage after the connect (lookup, properties write, firmware until
    /// the flash reports) move the bar round every 500 ms so the user sees the job is alive.
    /// </summary>
    private void OnTimerTick(object sender, EventArgs e)
    {
        SetProgress(progressBar.Value >= 95 ? 5 : progressBar.Value + 5);
    }

    /// <summary>
    /// Connecting is the first step of every job. MouseRemoteNotFound (PendingCommunication) means
    /// the remote is still being waited for, with the share of the wait in percent.
    /// </summary>
    private void ProcessMRConnecting(LibErrorCode errorCode, bool connected, int percent)
    {
        if (_typeChange == ViewState.None)
        {
            return;
        }
        switch (errorCode)
        {
            case LibErrorCode.NoError:
                if (!connected)
                {
                    return;
                }
                StartStep(statusText1);
                StartStep(statusText2);
                lblInfo1.Text = _numberWaitForID;
                SetProgress(0);
                switch (_typeChange)
                {
                    case ViewState.UpdateFirmware:
                        StartStep(statusText5);
                        lblInfo1.Text = LocalizedStrings.Text076();
                        _timer.Enabled = true;
                        break;
                    case ViewState.Lookup:
                    case ViewState.WriteProperties:
                        _timer.Enabled = true;
                        break;
                }
                return;
            case LibErrorCode.MouseRemoteNotFound:
                StartStep(statusText1);
                lblInfo1.Text = _numberWaitForID;
                SetProgress(percent);
                return;
            default:
                Finish(true, GetErrorText(errorCode));
                return;
        }
    }

    /// <summary>
    /// The remote's information: the end of a lookup, and the check before reading or writing
    /// devices. A firmware the program cannot work with ends the job with its reason.
    /// </summary>
    private void GetMRemoteInformation(LibErrorCode errorCode, MRemoteProperties properties, MRemoteIDs.Status status)
    {
        if (_typeChange == ViewState.None)
        {
            return;
        }
        if (errorCode != LibErrorCode.NoError)
        {
            Finish(true, GetErrorText(errorCode));
            return;
        }
        if (properties == null)
        {
            Finish(true, _deviceCountMRActivateError6);
            return;
        }
        lblInfo1.Text = _numberWaitWithName + ResourceStrings.DecodeString(1055511015) + properties.Name;
        if (status == MRemoteIDs.Status.AllOK || status == MRemoteIDs.Status.FirmwareUpdatePossible)
        {
            if (_typeChange == ViewState.Lookup)
            {
                SetProgress(100);
                Finish(false, GetStatusText(status));
                return;
            }
            StartStep(statusText3);
            return;
        }
        Finish(true, GetStatusText(status));
    }

    /// <summary>
    /// Reading the devices: the whole job for UploadDevices, the first half of DownloadDevices.
    /// When writing, a remote without device data (ErrorFileNotFound) or a cancelled read still
    /// goes on to the write, as the library does.
    /// </summary>
    private void ProcessUploadDevicesProgress(LibErrorCode errorCode, int percent, bool macroChanged)
    {
        if (_typeChange != ViewState.UploadDevices && _typeChange != ViewState.DownloadDevices)
        {
            return;
        }
        bool writing = _typeChange == ViewState.DownloadDevices;
        switch (errorCode)
        {
            case LibErrorCode.MouseRemoteNotFound:
                StartStep(statusText3);
                lblInfo1.Text = _numberOfDevicesWait;
                SetProgress(writing ? percent / 2 : percent);
                return;
            case LibErrorCode.NoError:
                if (!writing)
                {
                    SetProgress(100);
                    // A read that had to change macros ends with the warning text.
                    Finish(false, macroChanged ? _deviceListUploadedW2 : _deviceListUploadedW1);
                    return;
                }
                break;
            case LibErrorCode.ErrorFileNotFound:
            case LibErrorCode.DownloadCancelled:
                if (!writing)
                {
                    Finish(true, GetErrorText(errorCode));
                    return;
                }
                break;
            default:
                Finish(true, GetErrorText(errorCode));
                return;
        }
        StartStep(statusText4);
        lblInfo1.Text = _numberOfNamesWait;
        SetProgress(50);
    }

    /// <summary>
    /// Writing the devices, the second half of DownloadDevices. NoError with 100 percent ends the
    /// job, after the properties write when the library did one.
    /// </summary>
    private void ProcessDownloadDevicesProgress(LibErrorCode errorCode, int percent)
    {
        if (_typeChange != ViewState.DownloadDevices)
        {
            return;
        }
        switch (errorCode)
        {
            case LibErrorCode.MouseRemoteNotFound:
                StartStep(statusText4);
                lblInfo1.Text = _numberOfNamesWait;
                SetProgress(50 + percent / 2);
                return;
            case LibErrorCode.NoError:
                if (percent >= 100)
                {
                    SetProgress(100);
                    Finish(false, LocalizedStrings.Text090());
                    return;
                }
                SetProgress(50 + percent / 2);
                return;
            default:
                Finish(true, GetErrorText(errorCode));
                return;
        }
    }

    /// <summary>
    /// The firmware update reports the flash progress as MouseRemoteNotFound (PendingCommunication)
    /// and its end once, after the properties write when one follows.
    /// </summary>
    private void ProcessUpdateFirmware(LibErrorCode errorCode, int percent)
    {
        if (_typeChange != ViewState.UpdateFirmware || _firmwareUpdateFinished)
        {
            return;
        }
        if (errorCode == LibErrorCode.MouseRemoteNotFound)
        {
            _timer.Enabled = false;
            SetProgress(percent);
            return;
        }
        _firmwareUpdateFinished = true;
        if (errorCode == LibErrorCode.NoError)
        {
            SetProgress(100);
            Finish(false, LocalizedStrings.Text077());
            return;
        }
        Finish(true, GetErrorText(errorCode));
    }

    /// <summary>
    /// Ends the job: stops both timers, shows the result, marks the steps, activates the right
    /// button after an error, and tells the progress handlers. The state falls back to None so
    /// later library events of the same job are ignored.
    /// </summary>
    private void Finish(bool error, string message)
    {
        _error = error;
        _typeChange = ViewState.None;
        _timer.Enabled = false;
        _timerCounterProgBar.Enabled = false;
        lblStatus.Text = message;
        if (_activeStep != null)
        {
            MarkStep(_activeStep, error ? StepFailed : StepDone);
        }
        if (!error)
        {
            MarkStep(statusText6, StepDone);
        }
        SetRightButton(error);
        if (_updateHandler != null)
        {
            _updateHandler(true, error);
        }
    }

    /// <summary>
    /// Marks the running step done and the given one running.
    /// </summary>
    private void StartStep(GradientTextPanel step)
    {
        if (_activeStep == step)
        {
            return;
        }
        if (_activeStep != null)
        {
            MarkStep(_activeStep, StepDone);
        }
        _activeStep = step;
        MarkStep(step, StepActive);
    }

    private static void MarkStep(GradientTextPanel step, Color color)
    {
        step.SetGradientStartColor(color);
        step.SetGradientEndColor(ControlPaint.Dark(color));
    }

    private void SetProgress(int percent)
    {
        progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, percent));
    }

    /// <summary>
    /// The right button is grey and blocked while a job runs and active after an error.
    /// </summary>
    private void SetRightButton(bool active)
    {
        _grayBlock = !active;
        picBoxRight.Image = active ? _normButtonRight : null;
        picBoxRight.BackColor = active ? StepActive : Color.Gray;
        MarkStep(statusTextInfo, active ? StepActive : StepOpen);
    }

    private void OnRightButtonClick(object sender, EventArgs e)
    {
        if (_grayBlock)
        {
            return;
        }
        SetRightButton(false);
        if (_refreshHandler != null)
        {
            _refreshHandler();
        }
    }

    /// <summary>
    /// Texts by error: _e3 remote not found or not reachable, _e4 transfer broken off, _e5 remote
    /// refuses, _e6 file, _e7 data or database, _e8 programmer missing, _e2 anything else.
    /// </summary>
    private string GetErrorText(LibErrorCode errorCode)
    {
        switch (errorCode)
        {
            case LibErrorCode.MouseRemoteNotFound:
            case LibErrorCode.DeviceNotFound:
            case LibErrorCode.CommunicationConnectError:
            case LibErrorCode.MRemoteNotConnected:
            case LibErrorCode.Communication:
            case LibErrorCode.Timeout:
                return _e3;
            case LibErrorCode.TransferFail:
            case LibErrorCode.DownloadCancelled:
                return _e4;
            case LibErrorCode.DeviceNotResponding:
            case LibErrorCode.DeviceReadOnlyMode:
            case LibErrorCode.DeviceDoesNotSupportCmd:
            case LibErrorCode.DeviceInvalidModelType:
                return _e5;
            case LibErrorCode.FileNotFoundFW:
            case LibErrorCode.ErrorFileNotFound:
            case LibErrorCode.FileError:
            case LibErrorCode.File:
                return _e6;
            case LibErrorCode.DatabaseReadError:
            case LibErrorCode.Database:
            case LibErrorCode.RainbowInvalidDeviceConfig:
            case LibErrorCode.RainbowInvalidProjectConfig:
                return _e7;
            case LibErrorCode.JavaNotInstalled:
            case LibErrorCode.FlipNotFound:
                return _e8;
            default:
                return _e2;
        }
    }

    /// <summary>
    /// Texts by firmware status; AllOK shows the plain status text.
    /// </summary>
    private string GetStatusText(MRemoteIDs.Status status)
    {
        switch (status)
        {
            case MRemoteIDs.Status.AllOK:
                return _e1;
            case MRemoteIDs.Status.FirmwareTooOld:
                return _deviceCountMRActivateError1;
            case MRemoteIDs.Status.FirmwareTooNew:
                return _deviceCountMRActivateError2;
            case MRemoteIDs.Status.WrongMIDPID:
                return _deviceCountMRActivateError3;
            case MRemoteIDs.Status.NoFirmwareInfo:
                return _deviceCountMRActivateError4;
            case MRemoteIDs.Status.FirmwareUpdatePossible:
                return _deviceCountMRActivateError5;
            default:
                return _deviceCountMRActivateError6;
        }
    }

    private void InitializeComponent()
    {
        panelTop = new Panel();
        panelBottom = new Panel();
        lblTitle = new AutoHeightLabel();
        lblVersion = new AutoHeightLabel();
        lblDb1Date = new AutoHeightLabel();
        lblDb2Date = new AutoHeightLabel();
        picBoxLeft = new PictureBox();
        picBoxRight = new PictureBox();
        statusText1 = new GradientTextPanel();
        statusText2 = new GradientTextPanel();
        statusText3 = new GradientTextPanel();
        statusText4 = new GradientTextPanel();
        statusText5 = new GradientTextPanel();
        statusText6 = new GradientTextPanel();
        statusTextInfo = new GradientTextPanel();
        lblInfo1 = new AutoHeightLabel();
        lblInfo2 = new AutoHeightLabel();
        lblStatus = new AutoHeightLabel();
        progressBar = new GradientProgressBar();
        panelTop.SuspendLayout();
        panelBottom.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(picBoxLeft)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(picBoxRight)).BeginInit();
        SuspendLayout();
        // panelTop: title on the left, program version and database dates on the right
        panelTop.BackColor = Color.DimGray;
        panelTop.Controls.Add(lblTitle);
        panelTop.Controls.Add(lblVersion);
        panelTop.Controls.Add(lblDb1Date);
        panelTop.Controls.Add(lblDb2Date);
        panelTop.Location = new Point(0, 0);
        panelTop.Name = "panelTop";
        panelTop.Size = new Size(1017, 70);
        panelTop.TabIndex = 0;
        lblTitle.Font = new Font(ResourceStrings.DecodeString(1055511794), 22f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        lblTitle.ForeColor = Color.White;
        lblTitle.Location = new Point(20, 20);
        lblTitle.Name = ResourceStrings.DecodeString(1055513163);
        lblTitle.Size = new Size(600, 27);
        lblTitle.TabIndex = 0;
        lblVersion.Font = new Font(ResourceStrings.DecodeString(1055511794), 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        lblVersion.ForeColor = Color.White;
        lblVersion.Location = new Point(700, 8);
        lblVersion.Name = "lblVersion";
        lblVersion.Size = new Size(300, 16);
        lblVersion.TabIndex = 1;
        lblDb1Date.Font = new Font(ResourceStrings.DecodeString(1055511794), 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        lblDb1Date.ForeColor = Color.White;
        lblDb1Date.Location = new Point(700, 28);
        lblDb1Date.Name = "lblDb1Date";
        lblDb1Date.Size = new Size(300, 16);
        lblDb1Date.TabIndex = 2;
        lblDb2Date.Font = new Font(ResourceStrings.DecodeString(1055511794), 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        lblDb2Date.ForeColor = Color.White;
        lblDb2Date.Location = new Point(700, 48);
        lblDb2Date.Name = "lblDb2Date";
        lblDb2Date.Size = new Size(300, 16);
        lblDb2Date.TabIndex = 3;
        // picBoxLeft: picture of the remote
        picBoxLeft.Image = ImageResources.BitmapResource35();
        picBoxLeft.Location = new Point(40, 100);
        picBoxLeft.Name = "picBoxLeft";
        picBoxLeft.Size = new Size(220, 300);
        picBoxLeft.SizeMode = PictureBoxSizeMode.Zoom;
        picBoxLeft.TabIndex = 1;
        picBoxLeft.TabStop = false;
        // statusText1..6: the steps of a job, top to bottom
        SetupStep(statusText1, "statusText1", 0);
        SetupStep(statusText2, "statusText2", 1);
        SetupStep(statusText3, "statusText3", 2);
        SetupStep(statusText4, "statusText4", 3);
        SetupStep(statusText5, "statusText5", 4);
        SetupStep(statusText6, "statusText6", 5);
        // lblInfo1, lblInfo2: what runs now, and the seconds counted
        lblInfo1.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        lblInfo1.Location = new Point(640, 100);
        lblInfo1.Name = "lblInfo1";
        lblInfo1.Size = new Size(340, 19);
        lblInfo1.TabIndex = 8;
        lblInfo2.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        lblInfo2.Location = new Point(640, 160);
        lblInfo2.Name = "lblInfo2";
        lblInfo2.Size = new Size(340, 19);
        lblInfo2.TabIndex = 9;
        // picBoxRight with statusTextInfo: the button that tries again after an error
        _normButtonRight = ImageResources.BitmapResource40();
        picBoxRight.Cursor = Cursors.Hand;
        picBoxRight.Location = new Point(640, 250);
        picBoxRight.Name = "picBoxRight";
        picBoxRight.Size = new Size(36, 36);
        picBoxRight.SizeMode = PictureBoxSizeMode.StretchImage;
        picBoxRight.TabIndex = 10;
        picBoxRight.TabStop = false;
        picBoxRight.Click += new EventHandler(OnRightButtonClick);
        statusTextInfo.Cursor = Cursors.Hand;
        statusTextInfo.Font = new Font(ResourceStrings.DecodeString(1055511794), 14f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        statusTextInfo.Location = new Point(686, 250);
        statusTextInfo.Name = "statusTextInfo";
        statusTextInfo.Size = new Size(294, 36);
        statusTextInfo.TabIndex = 11;
        statusTextInfo.Click += new EventHandler(OnRightButtonClick);
        // panelBottom: status line and progress bar
        panelBottom.BackColor = Color.DimGray;
        panelBottom.Controls.Add(lblStatus);
        panelBottom.Controls.Add(progressBar);
        panelBottom.Location = new Point(0, 470);
        panelBottom.Name = "panelBottom";
        panelBottom.Size = new Size(1017, 86);
        panelBottom.TabIndex = 12;
        lblStatus.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        lblStatus.ForeColor = Color.White;
        lblStatus.Location = new Point(20, 10);
        lblStatus.Name = "lblStatus";
        lblStatus.Size = new Size(700, 19);
        lblStatus.TabIndex = 0;
        progressBar.Location = new Point(20, 44);
        progressBar.Maximum = 100;
        progressBar.Minimum = 0;
        progressBar.Name = "progressBar";
        progressBar.Size = new Size(700, 22);
        progressBar.TabIndex = 1;
        // ProgressPanel
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(panelTop);
        Controls.Add(picBoxLeft);
        Controls.Add(statusText1);
        Controls.Add(statusText2);
        Controls.Add(statusText3);
        Controls.Add(statusText4);
        Controls.Add(statusText5);
        Controls.Add(statusText6);
        Controls.Add(lblInfo1);
        Controls.Add(lblInfo2);
        Controls.Add(picBoxRight);
        Controls.Add(statusTextInfo);
        Controls.Add(panelBottom);
        Name = "ProgressPanel";
        Size = new Size(1017, 556);
        panelTop.ResumeLayout(false);
        panelBottom.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(picBoxLeft)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(picBoxRight)).EndInit();
        ResumeLayout(false);
    }

    private void SetupStep(GradientTextPanel step, string name, int index)
    {
        step.Font = new Font(ResourceStrings.DecodeString(1055511794), 14f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        step.Location = new Point(300, 100 + index * 48);
        step.Name = name;
        step.Size = new Size(300, 38);
        step.TabIndex = 2 + index;
    }
}
