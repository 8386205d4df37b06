/*
 * Progress screen for device transfers. It subscribes to ConfigToolLib's connecting, upload,
 * download, information and firmware-update events and shows a progress bar and several status
 * fields. All messages are loaded from LocalizedStrings once, in the constructor, into labels and
 * into string fields used later. Showing the panel starts work that depends on _typeChange, and
 * hiding it stops the one-second counter timer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ConfigTool_Lib;

public sealed partial class ProgressPanel : UserControl
{
    /// <summary>
    /// Ticks every 500 ms; it starts disabled, and neither the constructor nor OnVisibleChanged
    /// enables it.
    /// </summary>
    private Timer _timer;
    private bool _error;
    private bool _firmwareUpdateFinished = false;
    /// <summary>
    /// Chooses what OnVisibleChanged does when the panel appears.
    /// </summary>
    private ViewState _typeChange;
    private ConfigToolLib _cTool;
    private Bitmap _normButtonRight;
    private RefreshHandler _refreshHandler;
    private bool _grayBlock;
    private ProgressHandler _updateHandler;
    private IContainer components;
    private Panel panelTop;
    private Panel panelBottom;
    private AutoHeightLabel lblTitle;
    private GradientTextPanel statusText3;
    private AutoHeightLabel lblDb2Date;
    private AutoHeightLabel lblDb1Date;
    private AutoHeightLabel lblVersion;
    private PictureBox picBoxLeft;
    private PictureBox picBoxRight;
    private AutoHeightLabel lblInfo1;
    private AutoHeightLabel lblInfo2;
    private GradientProgressBar progressBar;
    private GradientTextPanel statusText6;
    private GradientTextPanel statusText4;
    private GradientTextPanel statusText5;
    private GradientTextPanel statusText1;
    private GradientTextPanel statusText2;
    private AutoHeightLabel lblStatus;
    private GradientTextPanel statusTextInfo;
    private string _e1 = string.Empty;
    private string _e2 = string.Empty;
    private string _e3 = string.Empty;
    private string _e4 = string.Empty;
    private string _e5 = string.Empty;
    private string _e6 = string.Empty;
    private string _e7 = string.Empty;
    private string _e8 = string.Empty;
    private string _numberWaitWithName = string.Empty;
    private string _numberOfNamesWait = string.Empty;
    private string _numberOfDevicesWait = string.Empty;
    private string _numberWaitForID = string.Empty;
    private string _progressBarMessage1 = string.Empty;
    private string _progressBarMessage2 = string.Empty;
    private string _progressBarMessage3 = string.Empty;
    private string _deviceCountMRActivateError1 = string.Empty;
    private string _deviceCountMRActivateError2 = string.Empty;
    private string _deviceCountMRActivateError3 = string.Empty;
    private string _deviceCountMRActivateError4 = string.Empty;
    private string _deviceCountMRActivateError5 = string.Empty;
    private string _deviceCountMRActivateError6 = string.Empty;
    private string _deviceListUploadedW1 = string.Empty;
    private string _deviceListUploadedW2 = string.Empty;
    /// <summary>
    /// Reset to 1 whenever an upload or download view appears and whenever the panel hides;
    /// _timerCounterProgBar ticks once a second.
    /// </summary>
    private int _counterProgressBar = 1;
    private Timer _timerCounterProgBar = new Timer();

    public ProgressPanel(ConfigToolLib cTool)
    {
        InitializeComponent();

        // Set after InitializeComponent, so this grey overrides any color the designer assigned.
        this.BackColor = System.Drawing.Color.FromArgb(230, 230, 230);

        // The one-second timer stays off until OnVisibleChanged enables it for an upload or
        // download view.
        _timerCounterProgBar.Interval = 1000;
        _timerCounterProgBar.Enabled = false;
        _timerCounterProgBar.Tick += new EventHandler(this.OnTimerCounterProgBarTick);

        // InitializeView runs before the library events are subscribed, so no ConfigToolLib
        // callback reaches this panel during it.
        InitializeView();
        _cTool = cTool;
        _cTool.OnMRConnectingProcess += this.ProcessMRConnecting;
        _cTool.OnMRUploadDevicesProgress += this.ProcessUploadDevicesProgress;
        _cTool.OnMRDownloadDevicesProgress += this.ProcessDownloadDevicesProgress;

        _cTool.OnGetMRemoteInformation += this.GetMRemoteInformation;
        _cTool.OnUpdateFirmware += this.ProcessUpdateFirmware;

        _timer = new Timer();
        _timer.Interval = 500;
        _timer.Enabled = false;
        _timer.Tick += new EventHandler(this.OnTimerTick);

        lblTitle.Text = LocalizedStrings.Text207();
        statusText3.SetText(LocalizedStrings.Text068());
        statusText4.SetText(LocalizedStrings.Text069());
        statusText5.SetText(LocalizedStrings.Text070());
        statusText6.SetText(LocalizedStrings.Text071());
        statusText2.SetText(LocalizedStrings.Text067());
        statusText1.SetText(LocalizedStrings.Text066());
        lblStatus.Text = LocalizedStrings.Text082();
        // statusTextInfo starts with a decoded resource string rather than a localized one.
        statusTextInfo.SetText(ResourceStrings.DecodeString(1055512128));

        // _e1 holds the same Text082 string that lblStatus shows at first.
        _e1 = LocalizedStrings.Text082();
        _e2 = LocalizedStrings.Text083();
        _e3 = LocalizedStrings.Text072();
        _e4 = LocalizedStrings.Text078();
        _e8 = LocalizedStrings.Text085();
        _numberWaitWithName = LocalizedStrings.Text096();
        _numberOfNamesWait = LocalizedStrings.Text086();
        _numberOfDevicesWait = LocalizedStrings.Text091();
        _numberWaitForID = LocalizedStrings.Text093();
        _progressBarMessage1 = LocalizedStrings.Text092();
        _progressBarMessage2 = LocalizedStrings.Text084();
        _progressBarMessage3 = LocalizedStrings.Text095();
        _e5 = LocalizedStrings.Text081();
        _e6 = LocalizedStrings.Text075();
        _e7 = LocalizedStrings.Text094();
        _deviceCountMRActivateError1 = LocalizedStrings.Text080();
        _deviceCountMRActivateError2 = LocalizedStrings.Text079();
        _deviceCountMRActivateError3 = LocalizedStrings.Text074();
        _deviceCountMRActivateError4 = LocalizedStrings.Text073();
        _deviceCountMRActivateError5 = LocalizedStrings.Text098();
        _deviceCountMRActivateError6 = LocalizedStrings.Text097();
        _deviceListUploadedW1 = LocalizedStrings.Text088();
        _deviceListUploadedW2 = LocalizedStrings.Text087();

        // The version and both database date texts are read from AppConfig once, at construction.
        lblVersion.Text = ResourceStrings.DecodeString(1055512137) + AppConfig.GetVersion();
        lblDb1Date.Text = AppConfig.GetDb1Date();
        lblDb2Date.Text = AppConfig.GetDb2Date();

        // The update loop runs once here and again each time an upload or download view is shown.
        ProgressLoopUpdateDevices();
    }

    protected override void OnVisibleChanged(EventArgs e)
    {
        if (this.Visible)
        {
            // Upload and download views reset the counter to 1, start the one-second timer and run
            // the update loop; Lookup runs Look; any other state does nothing when shown.
            switch (_typeChange)
            {
                case ViewState.UploadDevices:
                case ViewState.DownloadDevices:
                    _counterProgressBar = 1;
                    _timerCounterProgBar.Enabled = true;
                    ProgressLoopUpdateDevices();

                    break;
                case ViewState.Lookup:
                    Look();
                    break;
                default:
                    break;
            }
        }
        else
        {
            // Hiding resets the counter and stops the one-second timer whatever the view state;
            // the 500 ms timer is left as it is.
            _counterProgressBar = 1;
            _timerCounterProgBar.Enabled = false;
        }

        base.OnVisibleChanged(e);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        // Both timers stop with the panel, so no tick reaches its disposed controls.
        if (disposing)
        {
            _timer.Dispose();
            _timerCounterProgBar.Dispose();
        }
        base.Dispose(disposing);
    }

    public delegate void ProgressHandler(bool finished, bool error);

    public delegate void RefreshHandler();
}
