/*
 * Hosts a macro list screen and a macro editor in one content panel, switched by a side menu, and
 * applies their actions to the shared library model. The list screen's remove, open and rename
 * callbacks change lib.DeviceList and reload the list. The editor's change callback either adds a
 * new macro or replaces the one being edited, which is tracked in testDevice. Navigation goes
 * through CanLeaveEditor, which asks for confirmation while the editor is not ready and resumes
 * the held-back move on Yes.
 */
using ConfigTool_Lib;
using ConfigTool_Lib.Device;
using ConfigTool_Tools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

public sealed class MacroPage : BasePanel {
    #region Variables
    public delegate void ConfirmHandler(Object p);

    ConfigToolLib lib;

    MacroListPanel screen1 = null;
    /// <summary>
    /// Holds the macro opened from the list, or null while the editor holds a new macro;
    /// back_start_test uses this to choose between adding and replacing.
    /// </summary>
    MacroDevice testDevice = null;
    MacroEditor screen3 = null;
    /// <summary>
    /// The confirm handlers receive a navigation target that CanLeaveEditor held back when that
    /// target is not a side menu item.
    /// </summary>
    ConfirmHandler invoke = null;
    private System.ComponentModel.IContainer components = null;
    private Panel panel1;
    private SideMenu subNavigation1;
    String closingMessage = String.Empty;
    String addedMessage = String.Empty;
    #endregion

    #region Constructor
    public MacroPage(ConfigToolLib model) {
        InitializeComponent();

        subNavigation1.SetMenuButton(SideMenu.MenuItem.MenuButton1, LocalizedStrings.Text008(), true, true);
        subNavigation1.SetMenuButton(SideMenu.MenuItem.MenuButton2, LocalizedStrings.Text007(), true, false);
        subNavigation1.SetMenuButton(SideMenu.MenuItem.MenuButton3, String.Empty, false, false);
        subNavigation1.SetMenuButton(SideMenu.MenuItem.MenuButton4, String.Empty, false, false);
        subNavigation1.SetMenuButton(SideMenu.MenuItem.MenuButton5, LocalizedStrings.Text018(), true, false);

        screen1 = new MacroListPanel();
        screen1.Location = new Point(3, 2);
        screen1.Visible = true;
        screen1.AddRemoveHandler(new MacroListPanel.RemoveHandler(DeviceRemove));
        screen1.AddOpenHandler(new MacroListPanel.OpenHandler(start_test));
        screen1.AddRenameHandler(new MacroListPanel.RenameHandler(save_test));

        screen3 = new MacroEditor();
        screen3.AddMacroChangedHandler(new MacroEditor.MacroChangedHandler(back_start_test));
        screen3.Visible = false;

        lib = model;

        lib.DeviceCreated += new ConfigToolLib.DeviceCreatedDel(Lib_DeviceCreated);
        lib.DeviceAdded += new ConfigToolLib.DeviceAddedDel(lib_DeviceAdded);

        panel1.Controls.Add(screen1);
        panel1.Controls.Add(screen3);

        addedMessage = LocalizedStrings.Text224();
        closingMessage = LocalizedStrings.Text228();
    }
    #endregion

    /// <summary>
    /// This is the result callback of the added message: it forces a return to the list, which is
    /// still subject to CanLeaveEditor.
    /// </summary>
    void test_header_change(DialogResult diag, object obj) {
        subNavigation_Select(SideMenu.MenuItem.MenuButton1, true);
    }

    #region Lib_Callbacks
    void lib_DeviceAdded(LibErrorCode ErrorCode, DeviceBase DevInfo) {
        // The default error code counts as success, and only added macros trigger the message.
        if (ErrorCode == default(LibErrorCode) && DevInfo is MacroDevice) {
            InfoPanel.ShowMessage(this, addedMessage, 2000, new InfoPanel.ResultCallback(test_header_change), null);
        }
    }

    /// <summary>
    /// Reloads the list regardless of the error code.
    /// </summary>
    void Lib_DeviceCreated(LibErrorCode ErrorCode, DeviceBase devInfo) {
        screen1.SetDevices(lib.DeviceList);
    }

    #endregion

    #region Delete

    /// <summary>
    /// obj is the device handed over by DeviceRemove, and only a Yes answer removes it.
    /// </summary>
    void DeviceRemove_diag(DialogResult diag, object obj) {
        if (diag == DialogResult.Yes) {
            lib.RemoveDevice((DeviceBase)obj);
            screen1.SetDevices(lib.DeviceList);
            RaiseHandler();
        }
    }

    void DeviceRemove(MacroDevice device) {
        // If any affected device is an RFMixDevice or IRMixDevice, a Yes/No prompt is shown and
        // the removal moves into DeviceRemove_diag. Otherwise the macro is removed at once.
        List<DeviceBase> danceDevice = lib.AffectedByDeleting(device);

        Boolean DWAffect = false;
        foreach (DeviceBase dev in danceDevice) {
            if (dev is RFMixDevice) {
                DWAffect = true;
            }
            if (dev is IRMixDevice) {
                DWAffect = true;
            }
        }
        if (DWAffect) {
            InfoPanel.ShowMessage(this, LocalizedStrings.Text227(), MessageBoxButtons.YesNo, new InfoPanel.ResultCallback(DeviceRemove_diag), (object)device);
            return;
        }

        lib.RemoveDevice(device);
        screen1.SetDevices(lib.DeviceList);
        RaiseHandler();
    }
    #endregion
    /// <summary>
    /// Renames every entry that equals the device by Equals, then reloads the list, which also
    /// clears the list screen's selection and name box.
    /// </summary>
    void save_test(MacroDevice device, String text) {
        for (Int32 i = 0; i < lib.DeviceList.Count; i++) {
            if (lib.DeviceList[i].Equals(device)) {
                lib.DeviceList[i].Name = text;
            }
        }

        screen1.SetDevices(lib.DeviceList);
        RaiseHandler();
    }

    #region Navigation
    /// <summary>
    /// Loads the chosen macro into the editor and highlights MenuButton2 on the menu directly.
    /// Going through subNavigation_Select would instead clear testDevice and load a new macro.
    /// </summary>
    void start_test(MacroDevice device) {
        testDevice = device;
        screen1.Visible = false;
        screen3.Visible = true;

        screen3.LoadNewMacro(lib.DeviceList, device);
        subNavigation1.SelectMenuButton(SideMenu.MenuItem.MenuButton2);
    }

    /// <summary>
    /// With no testDevice the finished macro is new and is added. Otherwise each matching entry is
    /// replaced, RaiseHandler runs once per match, and the page is forced back to the list.
    /// testDevice is cleared in both cases.
    /// </summary>
    void back_start_test(MacroDevice device) {
        if (testDevice == null) {
            lib.AddDevice(device);
            RaiseHandler();
        }
        else {
            for (Int32 i = 0; i < lib.DeviceList.Count; i++) {
                if (lib.DeviceList[i].Equals(testDevice)) {
                    lib.DeviceList[i] = device;
                    RaiseHandler();
                }
            }
            subNavigation_Select(SideMenu.MenuItem.MenuButton1, true);
        }
        testDevice = null;
    }

    public void AddConfirmHandler(ConfirmHandler handler) {
        invoke = (ConfirmHandler)Delegate.Combine(invoke, handler);
    }

    public void RemoveConfirmHandler(ConfirmHandler handler) {
        invoke = (ConfirmHandler)Delegate.Remove(invoke, handler);
    }

    /// <summary>
    /// Yes marks the editor ready so that the retried navigation passes CanLeaveEditor. A menu item
    /// target is retried with force, and any other target goes to the confirm handlers. No keeps
    /// the current screen.
    /// </summary>
    void CloseEasyCreator_Click(DialogResult diag, object obj) {
        if (diag == DialogResult.Yes) {
            screen3.SetReady(true);
            if (obj is SideMenu.MenuItem) {
                subNavigation_Select((SideMenu.MenuItem)obj, true);
                return;
            }

            if (invoke != null) {
                invoke.Invoke(obj);
            }
        }
    }

    /// <summary>
    /// When the editor is not ready, this returns false and shows a Yes/No prompt. The move is
    /// later resumed by the prompt callback, not by the caller.
    /// </summary>
    public bool CanLeaveEditor(Object obj) {
        if (!screen3.IsReady()) {
            InfoPanel.ShowMessage(this, closingMessage, MessageBoxButtons.YesNo, new InfoPanel.ResultCallback(CloseEasyCreator_Click), obj);
            return false;
        }
        return true;
    }

    /// <summary>
    /// The editor check runs before the same-item check, so reselecting the current entry can still
    /// prompt, and force bypasses only the same-item check. MenuButton2 clears testDevice and loads
    /// a macro from CreateMacro along with the MaxMacroReached flag. MenuButton5 shows the overlay
    /// and hides both screens. MenuButton3, MenuButton4 and any other value do nothing.
    /// </summary>
    void subNavigation_Select(SideMenu.MenuItem state, bool force) {
        if (!CanLeaveEditor(state)) {
            return;
        }
        if (!force && subNavigation1.GetSelectedMenuButton() == state) {
            return;
        }
        switch (state) {
            case SideMenu.MenuItem.MenuButton1:
                subNavigation1.SelectMenuButton(SideMenu.MenuItem.MenuButton1);

                screen1.SetDevices(lib.DeviceList);

                screen1.Visible = true;
                screen3.Visible = false;
                OverlayPanel.Hide();
                break;
            case SideMenu.MenuItem.MenuButton2:
                subNavigation1.SelectMenuButton(SideMenu.MenuItem.MenuButton2);
                testDevice = null;
                screen3.LoadMacro(lib.DeviceList, lib.CreateMacro(ResourceStrings.DecodeString(1055507677)), lib.MaxMacroReached());
                screen3.Visible = true;
                screen1.Visible = false;
                OverlayPanel.Hide();
                break;
            case SideMenu.MenuItem.MenuButton5:
                subNavigation1.SelectMenuButton(SideMenu.MenuItem.MenuButton5);
                OverlayPanel.Show(panel1);
                screen3.Visible = false;
                screen1.Visible = false;
                break;
            default:
                return;
        }
    }

    void subNavigation_Select(SideMenu.MenuItem state) {
        subNavigation_Select(state, false);
    }
    #endregion
    #region Visibility

    /// <summary>
    /// The editor is checked first, and the base is used when neither screen is visible.
    /// </summary>
    public override Control GetVisibleControl() {
        if (screen3.Visible) {
            return screen3;
        }
        if (screen1.Visible) {
            return screen1;
        }
        return base.GetVisibleControl();
    }

    public override Control GetContentControl() {
        return panel1;
    }

    /// <summary>
    /// Showing the page always forces it back to the list, which still goes through CanLeaveEditor.
    /// </summary>
    protected override void OnVisibleChanged(EventArgs e) {
        if (Visible) {
            subNavigation_Select(SideMenu.MenuItem.MenuButton1, true);
        }
        base.OnVisibleChanged(e);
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
        panel1.TabIndex = 3;
        // 
        // subNavigation1
        // 
        subNavigation1.Location = new Point(0, 0);
        subNavigation1.Name = ResourceStrings.DecodeString(1055513362);
        subNavigation1.Size = new Size(176, 556);
        subNavigation1.TabIndex = 2;
        subNavigation1.AddMenuSelectedHandler(new SideMenu.MenuSelectedHandler(subNavigation_Select));
        // 
        // MacroPage
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(panel1);
        this.Controls.Add(subNavigation1);
        this.Name = ResourceStrings.DecodeString(1055507627);
        this.Size = new Size(1017, 556);
        this.ResumeLayout(false);
    }
    #endregion
}
