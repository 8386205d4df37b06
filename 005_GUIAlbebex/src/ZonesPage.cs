/*
 * Hosts a hotkey panel, a zone list and a zone picker in one content panel, switched by a side
 * menu, and keeps them in step with the library model. Library load, upload progress and update
 * events reload device and zone data into the hotkey panel and picker. The panels' reorder, delete
 * and add callbacks change the model, refresh the affected panel and call RaiseHandler. Menu
 * choices are ignored while an InfoPanel is open.
 */
using ConfigTool_Lib;
using ConfigTool_Lib.Zone;
using ConfigTool_Tools;
using System;
using System.Drawing;
using System.Windows.Forms;

public sealed class ZonesPage : BasePanel {
    #region Variables
    ConfigToolLib lib;

    ZonePicker zonePicker = null;
    ZoneSelectionPanel zoneSelection = null;
    HotkeyConfigPanel hotkeyPanel = null;
    private System.ComponentModel.IContainer components = null;
    private SideMenu subNavigation1;
    private Panel panel1;
    #endregion

    #region Constructor
    public ZonesPage(ConfigToolLib model) {
        InitializeComponent();

        lib = model;
        // Both reload events go to overloads of lib_DevicesReloaded that differ only in their
        // parameter lists.
        lib.OnLoadFile += new ConfigToolLib.OnLoadFileDel(lib_DevicesReloaded);
        lib.OnMRUploadDevicesProgress += new ConfigToolLib.OnMRUploadDevicesProgressDel(lib_DevicesReloaded);
        lib.DeviceUpdated += new ConfigToolLib.DeviceUpdatedDel(lib_DeviceUpdated);

        subNavigation1.SetMenuButton(SideMenu.MenuItem.MenuButton1, LocalizedStrings.Text017(), true, true);
        subNavigation1.SetMenuButton(SideMenu.MenuItem.MenuButton2, LocalizedStrings.Text016(), true, false);
        subNavigation1.SetMenuButton(SideMenu.MenuItem.MenuButton3, LocalizedStrings.Text015(), true, false);
        subNavigation1.SetMenuButton(SideMenu.MenuItem.MenuButton4, String.Empty, false, false);
        subNavigation1.SetMenuButton(SideMenu.MenuItem.MenuButton5, LocalizedStrings.Text018(), true, false);

        hotkeyPanel = new HotkeyConfigPanel();
        hotkeyPanel.AddReorderHandler(new HotkeyConfigPanel.ReorderHandler(moveDevice));
        // Changes reported by the hotkey panel are passed on through this page's own RaiseHandler.
        hotkeyPanel.RegisterHandler(new BasePanel.BaseHandler(screen_Changed));

        zoneSelection = new ZoneSelectionPanel();
        zoneSelection.AddZoneSelectedHandler(new ZoneSelectionPanel.ZoneSelectedHandler(deleteZone));

        zonePicker = new ZonePicker();
        zonePicker.AddSubmitHandler(new ZonePicker.TextSubmittedHandler(addZone));

        hotkeyPanel.Visible = true;
        zoneSelection.Visible = false;
        zonePicker.Visible = false;

        panel1.Controls.Add(hotkeyPanel);
        panel1.Controls.Add(zoneSelection);
        panel1.Controls.Add(zonePicker);
    }
    #endregion

    #region Callbacks
    void screen_Changed() {
        RaiseHandler();
    }

    /// <summary>
    /// Refreshes without checking for an error. The zone list is not refreshed here; it is loaded
    /// only when its screen is selected.
    /// </summary>
    void lib_DeviceUpdated() {
        hotkeyPanel.LoadDevicesAndZones(lib.DeviceList, lib.Zones);
        zonePicker.SetZones(lib.Zones, lib.MaxZonesReached());
    }

    /// <summary>
    /// Reloads on every successful progress report, whether or not done is set, and a failed report
    /// leaves the panels unchanged.
    /// </summary>
    void lib_DevicesReloaded(LibErrorCode ErrorCode, int progress, bool done) {
        if (ErrorCode == default(LibErrorCode)) {
            hotkeyPanel.LoadDevicesAndZones(lib.DeviceList, lib.Zones);
            zonePicker.SetZones(lib.Zones, lib.MaxZonesReached());
        }
    }

    /// <summary>
    /// The default error code counts as success; loaded and file are not read.
    /// </summary>
    void lib_DevicesReloaded(LibErrorCode ErrorCode, bool loaded, string file) {
        if (ErrorCode == default(LibErrorCode)) {
            hotkeyPanel.LoadDevicesAndZones(lib.DeviceList, lib.Zones);
            zonePicker.SetZones(lib.Zones, lib.MaxZonesReached());
        }
    }

    /// <summary>
    /// After MoveAndSort only the device list is reloaded into the hotkey panel, and its zones are
    /// left as loaded before.
    /// </summary>
    void moveDevice(int from, int to) {
        lib.MoveAndSort(from, to);
        hotkeyPanel.LoadDevices(lib.DeviceList);
        RaiseHandler();
    }

    /// <summary>
    /// The picker is given the new zone set together with the current MaxZonesReached flag.
    /// </summary>
    void addZone(string name) {
        lib.AddNewZone(name);
        zonePicker.SetZones(lib.Zones, lib.MaxZonesReached());
        RaiseHandler();
    }

    /// <summary>
    /// Deletion comes from the zone list screen, so that list is the one reloaded.
    /// </summary>
    void deleteZone(ZoneInfo zone) {
        lib.DeleteZone(zone);
        zoneSelection.LoadZones(lib.Zones);
        RaiseHandler();
    }
    #endregion

    #region Navigation
    void subNavigation_Select(SideMenu.MenuItem state) {
        subNavigation_Select(state, false);
    }

    /// <summary>
    /// Menu choices are dropped while an InfoPanel is open, and force bypasses only the check
    /// against the selected entry. The first three cases load model data into their screen before
    /// showing it. MenuButton5 shows the overlay and hides all three screens, while MenuButton4 and
    /// any other value do nothing.
    /// </summary>
    void subNavigation_Select(SideMenu.MenuItem state, bool force) {
        if (InfoPanel.IsOpen()) {
            return;
        }
        if (!force && subNavigation1.GetSelectedMenuButton() == state) {
            return;
        }
        switch (state) {
            case SideMenu.MenuItem.MenuButton1:
                subNavigation1.SelectMenuButton(SideMenu.MenuItem.MenuButton1);
                hotkeyPanel.LoadDevicesAndZones(lib.DeviceList, lib.Zones);
                hotkeyPanel.Visible = true;
                zoneSelection.Visible = false;
                zonePicker.Visible = false;
                OverlayPanel.Hide();
                break;
            case SideMenu.MenuItem.MenuButton2:
                subNavigation1.SelectMenuButton(SideMenu.MenuItem.MenuButton2);
                zoneSelection.LoadZones(lib.Zones);
                zoneSelection.Visible = true;
                hotkeyPanel.Visible = false;
                zonePicker.Visible = false;
                OverlayPanel.Hide();
                break;
            case SideMenu.MenuItem.MenuButton3:
                subNavigation1.SelectMenuButton(SideMenu.MenuItem.MenuButton3);
                zonePicker.SetZones(lib.Zones, lib.MaxZonesReached());
                zonePicker.Visible = true;
                hotkeyPanel.Visible = false;
                zoneSelection.Visible = false;
                OverlayPanel.Hide();
                break;
            case SideMenu.MenuItem.MenuButton5:
                subNavigation1.SelectMenuButton(SideMenu.MenuItem.MenuButton5);
                OverlayPanel.Show(panel1);
                zonePicker.Visible = false;
                hotkeyPanel.Visible = false;
                zoneSelection.Visible = false;
                break;
            default:
                return;
        }
    }
    #endregion

    #region Visibility
    /// <summary>
    /// Showing the page forces the hotkey screen, unless an InfoPanel is open at that moment.
    /// </summary>
    protected override void OnVisibleChanged(EventArgs e) {
        if (Visible) {
            subNavigation_Select(SideMenu.MenuItem.MenuButton1, true);
        }
        base.OnVisibleChanged(e);
    }

    /// <summary>
    /// Checks the three screens in a fixed order and falls back to the base when none is visible.
    /// </summary>
    public override Control GetVisibleControl() {
        if (hotkeyPanel.Visible) {
            return hotkeyPanel;
        }
        if (zoneSelection.Visible) {
            return zoneSelection;
        }
        if (zonePicker.Visible) {
            return zonePicker;
        }
        return base.GetVisibleControl();
    }

    public override Control GetContentControl() {
        return panel1;
    }
    #endregion

    #region Dispose
    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        panel1 = new Panel();
        subNavigation1 = new SideMenu();
        this.SuspendLayout();
        // 
        // panel1
        // 
        panel1.Location = new Point(176, 0);
        panel1.Name = ResourceStrings.DecodeString(1055513406);
        panel1.Size = new Size(841, 556);
        panel1.TabIndex = 1;
        // 
        // subNavigation1
        // 
        subNavigation1.Location = new Point(0, 0);
        subNavigation1.Name = ResourceStrings.DecodeString(1055513362);
        subNavigation1.Size = new Size(176, 556);
        subNavigation1.TabIndex = 0;
        subNavigation1.AddMenuSelectedHandler(new SideMenu.MenuSelectedHandler(subNavigation_Select));
        // 
        // ZonesPage
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(panel1);
        this.Controls.Add(subNavigation1);
        this.Name = ResourceStrings.DecodeString(1055508033);
        this.Size = new Size(1017, 556);
        this.ResumeLayout(false);
    }
    #endregion
}
