/*
 * Main window: it holds the tab pages, the download tab bar, the screens shown in them and the
 * shared ConfigToolLib, plus flags for the download task and error state.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ConfigTool_Lib;

public sealed partial class MainForm : Form
{
    private string _wndText = string.Empty;

    private IContainer components;

    private TabPage tabRemote;
    private TabPage tabMRDownload;
    private Button buttonCancel;
    private TabBar downloadControl;
    private Panel splitter;
    private bool _mrTaskIsOpen;
    private bool _showUnassignedMR;
    private bool _MRDownloadFinished;
    private bool _errorState;

    private ConfigToolLib _cToolLib;

    private MainPanel2 _UCRemote;
    private FirmwarePanel _UCUpdateMenu;
    private DevicePanel _UCMenu;
    private ZonesPage _UCSettings;
    private MacroPage _UCAbout;

    private MainPanel _UCClearMemory;
    private ZoneInfoPanel _UCCopyMemory;

    private ProgressPanel _UCQuickUpdater;

    public MainForm()
    {
        InitializeComponent();

        // Load, Disposed and FormClosing are wired right after InitializeComponent, before the
        // form can be shown, so mainFormLoad runs when the form first loads.
        Load += this.mainFormLoad;
        this.Disposed += this.mainFormDisposed;
        FormClosing += this.mainFormClosing;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
