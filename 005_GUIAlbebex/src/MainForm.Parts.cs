using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ConfigTool_Lib;
using ConfigTool_Lib.Device;
using ConfigTool_Tools;

/// <summary>
/// MainForm's own part: the window, the start screen, the tab bar and the pages it switches, the
/// project commands and the end of the program.
/// </summary>
public sealed partial class MainForm
{
    /// <summary>
    /// Reader of old binary projects; the library loads it from the program folder.
    /// </summary>
    private const string ProjectLoadingDll = "SyviNix.dll";

    /// <summary>
    /// The page in front, null while the start screen shows.
    /// </summary>
    private Control _currentPage;

    /// <summary>
    /// File the project was opened from; null for a new project.
    /// </summary>
    private string _projectFile;

    /// <summary>
    /// Set when a page reports a change of the project; the project is saved on exit then.
    /// </summary>
    private bool _projectChanged;

    /// <summary>
    /// The library comes first, because every page takes it in its constructor and subscribes to
    /// its events. The start screen lies over the tab bar and the pages until one of its commands
    /// is chosen.
    /// </summary>
    private void mainFormLoad(object sender, EventArgs e)
    {
        _wndText = AppConfig.GetRemoteName();
        Text = _wndText;

        _cToolLib = new ConfigToolLib(SynchronizationContext.Current, Environment.CurrentDirectory, AppConfig.GetUpdateFolder(), AppConfig.GetFilePathDB1(), AppConfig.GetFilePathDB2(), BuildMRemoteIDs(), AppConfig.GetIRPauseCorrect());
        SetMacroTextReplacements();

        _UCRemote = new MainPanel2();
        _UCUpdateMenu = new FirmwarePanel(_cToolLib);
        _UCMenu = new DevicePanel(_cToolLib);
        _UCSettings = new ZonesPage(_cToolLib);
        _UCAbout = new MacroPage(_cToolLib);
        _UCClearMemory = new MainPanel(_cToolLib);
        _UCQuickUpdater = new ProgressPanel(_cToolLib);

        foreach (Control page in GetPages())
        {
            AddPage(page);
        }
        AddPage(_UCQuickUpdater);

        _UCMenu.AddResultHandler(new DevicePanel.ResultHandler(OnLeaveConfirmed));
        _UCAbout.AddConfirmHandler(new MacroPage.ConfirmHandler(OnLeaveConfirmed));
        _UCUpdateMenu.RegisterHandler(new BasePanel.BaseHandler(OnProjectChanged));
        _UCMenu.RegisterHandler(new BasePanel.BaseHandler(OnProjectChanged));
        _UCSettings.RegisterHandler(new BasePanel.BaseHandler(OnProjectChanged));
        _UCAbout.RegisterHandler(new BasePanel.BaseHandler(OnProjectChanged));

        _cToolLib.OnLoadFile += new ConfigToolLib.OnLoadFileDel(OnLoadFile);

        downloadControl.ConfigureTab(TabBar.TabButtonId.TabButton1, LocalizedStrings.Text238(), true, false);
        downloadControl.ConfigureTab(TabBar.TabButtonId.TabButton2, LocalizedStrings.Text239(), true, false);
        downloadControl.ConfigureTab(TabBar.TabButtonId.TabButton3, LocalizedStrings.Text240(), true, false);
        downloadControl.ConfigureTab(TabBar.TabButtonId.TabButton4, LocalizedStrings.Text241(), true, false);
        downloadControl.ConfigureTab(TabBar.TabButtonId.TabButton5, LocalizedStrings.Text242(), true, false);
        downloadControl.ConfigureTab(TabBar.TabButtonId.TabButton6, LocalizedStrings.Text243(), true, false);
        downloadControl.AddTabSelectedHandler(new TabBar.TabSelectedHandler(OnTabSelected));

        _UCCopyMemory = new ZoneInfoPanel();
        _UCCopyMemory.Location = new Point(0, 0);
        _UCCopyMemory.AddCommandHandler(new ZoneInfoPanel.ButtonCommandHandler(OnStartCommand));
        Controls.Add(_UCCopyMemory);
        _UCCopyMemory.BringToFront();

        SetupDevicePage();
        SetupFirmwarePage();
        SetupRemotePages();
    }

    /// <summary>
    /// One firmware per display of the remote, taken from the settings; product IDs are not
    /// checked.
    /// </summary>
    private MRemoteIDs BuildMRemoteIDs()
    {
        List<FirmwareToProductID> firmware = new List<FirmwareToProductID>();
        firmware.Add(new FirmwareToProductID(MRemoteProperties.MRDisplay.LCD_TM024HDH29, 0xFFFF, AppConfig.GetFirmware8MB(), AppConfig.GetCurrentFW8MB(), AppConfig.GetMinFW8MB()));
        firmware.Add(new FirmwareToProductID(MRemoteProperties.MRDisplay.LCD_RK024FH225, 0xFFFF, AppConfig.GetFirmware32MB(), AppConfig.GetCurrentFW32MB(), AppConfig.GetMinFW32MB()));
        return new MRemoteIDs(firmware);
    }

    /// <summary>
    /// Pages sit below the tab bar and start hidden. Their size is their own, scaled with the
    /// font as the window is.
    /// </summary>
    private void AddPage(Control page)
    {
        page.Visible = false;
        page.Location = new Point(0, splitter.Bottom);
        Controls.Add(page);
    }

    /// <summary>
    /// The six pages in the order of the tabs.
    /// </summary>
    private Control[] GetPages()
    {
        return new Control[] { _UCRemote, _UCUpdateMenu, _UCMenu, _UCSettings, _UCAbout, _UCClearMemory };
    }

    private void OnTabSelected(TabBar.TabButtonId tab)
    {
        SelectPage(GetPages()[(int)tab]);
    }

    /// <summary>
    /// A tab click. The IR and RF device pages and the macro page may hold unsaved input: they ask
    /// first and return false, and on Yes they hand the page back through OnLeaveConfirmed.
    /// </summary>
    private void SelectPage(Control page)
    {
        if (InfoPanel.IsOpen())
        {
            return;
        }
        if (_currentPage == _UCUpdateMenu && page != _UCUpdateMenu)
        {
            if (!_UCUpdateMenu.ConfirmDiscardChanges(page))
            {
                return;
            }
        }
        if (_currentPage == _UCMenu && page != _UCMenu)
        {
            if (!_UCMenu.ConfirmDiscardChanges(page))
            {
                return;
            }
            _UCMenu.HideAndReset();
        }
        if (_currentPage == _UCAbout && page != _UCAbout)
        {
            if (!_UCAbout.CanLeaveEditor(page))
            {
                return;
            }
        }
        ShowPage(page);
    }

    /// <summary>
    /// Shows the page alone and selects its tab, without asking the page that is left. The page
    /// itself is not hidden on the way, so a page that already made itself visible keeps its view.
    /// </summary>
    private void ShowPage(Control page)
    {
        _UCCopyMemory.Visible = false;
        Control[] pages = GetPages();
        for (int i = 0; i < pages.Length; i++)
        {
            if (pages[i] != page)
            {
                pages[i].Visible = false;
            }
        }
        page.Visible = true;
        _currentPage = page;

        int tab = Array.IndexOf(pages, page);
        if (tab >= 0)
        {
            downloadControl.SelectTab((TabBar.TabButtonId)tab);
        }
    }

    /// <summary>
    /// The user agreed to drop the input of the device or macro page; the switch it held back goes
    /// on.
    /// </summary>
    private void OnLeaveConfirmed(object target)
    {
        Control page = target as Control;
        if (page != null)
        {
            SelectPage(page);
        }
    }

    private void OnProjectChanged()
    {
        _projectChanged = true;
    }

    /// <summary>
    /// The four commands of the start screen.
    /// </summary>
    private void OnStartCommand(ButtonCommand command)
    {
        switch (command)
        {
            case ButtonCommand.ExistProject:
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    dialog.InitialDirectory = AppConfig.GetWorkFolder();
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        OpenProject(dialog.FileName);
                    }
                }
                break;
            case ButtonCommand.CreateProject:
                _cToolLib.Reset();
                _projectFile = null;
                _projectChanged = false;
                _UCMenu.HideAndReset();
                ShowPage(_UCMenu);
                break;
            case ButtonCommand.ModuleConfig:
                ShowPage(_UCClearMemory);
                break;
            case ButtonCommand.AdditionalInfo:
                ShowPage(_UCRemote);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Loads in the library's worker; OnLoadFile goes on when it is done.
    /// </summary>
    private void OpenProject(string file)
    {
        _projectFile = file;
        _UCMenu.HideAndReset();
        _cToolLib.LoadFileA(ProjectLoadingDll, file);
    }

    /// <summary>
    /// A loaded project opens on the device page. A project the library had to mend counts as
    /// changed, so it is saved on exit. A failed load leaves the start screen with a message.
    /// </summary>
    private void OnLoadFile(LibErrorCode errorCode, bool dataChangedOfErrors, string file)
    {
        if (errorCode == LibErrorCode.NoError)
        {
            _projectChanged = dataChangedOfErrors;
            ShowPage(_UCMenu);
            return;
        }
        _projectFile = null;
        InfoPanel.ShowMessage(_UCCopyMemory, LocalizedStrings.Text217(), 2000, null, null);
    }

    /// <summary>
    /// Asks where to save a changed project, proposing the file it came from as an XML project
    /// (an old binary project is not overwritten); Cancel closes without saving.
    /// </summary>
    private void SaveChangedProject()
    {
        using (SaveFileDialog dialog = new SaveFileDialog())
        {
            dialog.InitialDirectory = AppConfig.GetWorkFolder();
            if (_projectFile != null)
            {
                dialog.FileName = System.IO.Path.ChangeExtension(_projectFile, "xml");
            }
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                _cToolLib.SaveProject(dialog.FileName);
                _projectFile = dialog.FileName;
                _projectChanged = false;
            }
        }
    }

    /// <summary>
    /// While a job talks to the remote the window stays open.
    /// </summary>
    private void mainFormClosing(object sender, FormClosingEventArgs e)
    {
        if (_mrTaskIsOpen)
        {
            e.Cancel = true;
            return;
        }
        if (_projectChanged && _cToolLib != null)
        {
            SaveChangedProject();
        }
    }

    /// <summary>
    /// Stops the library's worker thread, which would otherwise keep the process alive.
    /// </summary>
    private void mainFormDisposed(object sender, EventArgs e)
    {
        if (_cToolLib != null)
        {
            _cToolLib.Dispose();
            _cToolLib = null;
        }
    }

    private void InitializeComponent()
    {
        this.components = new Container();
        this.tabRemote = new TabPage();
        this.tabMRDownload = new TabPage();
        this.buttonCancel = new Button();
        this.downloadControl = new TabBar();
        this.splitter = new Panel();
        this.SuspendLayout();
        // 
        // tabRemote
        // 
        this.tabRemote.Name = "tabRemote";
        this.tabRemote.TabIndex = 0;
        // 
        // tabMRDownload
        // 
        this.tabMRDownload.Name = "tabMRDownload";
        this.tabMRDownload.TabIndex = 1;
        // 
        // buttonCancel
        // 
        this.buttonCancel.Location = new Point(870, 610);
        this.buttonCancel.Name = "buttonCancel";
        this.buttonCancel.Size = new Size(130, 36);
        this.buttonCancel.TabIndex = 3;
        this.buttonCancel.Visible = false;
        // 
        // downloadControl
        // 
        this.downloadControl.Location = new Point(0, 0);
        this.downloadControl.Name = "downloadControl";
        this.downloadControl.TabIndex = 0;
        // 
        // splitter
        // 
        this.splitter.BackColor = Color.Gray;
        this.splitter.Location = new Point(0, 103);
        this.splitter.Name = "splitter";
        this.splitter.Size = new Size(1026, 2);
        this.splitter.TabIndex = 1;
        // 
        // MainForm
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = Color.DimGray;
        this.ClientSize = new Size(1026, 661);
        this.Controls.Add(this.buttonCancel);
        this.Controls.Add(this.splitter);
        this.Controls.Add(this.downloadControl);
        this.FormBorderStyle = FormBorderStyle.FixedSingle;
        this.MaximizeBox = false;
        this.Name = "MainForm";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.ResumeLayout(false);
    }
}
