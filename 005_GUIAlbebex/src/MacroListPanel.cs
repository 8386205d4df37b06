/*
 * Shows the macro devices from a device list in a list box, with a name box and three buttons that
 * act on the selected macro. SetDevices fills the list and empties the name box. Picking an entry
 * enables the buttons and copies that macro's name into the box. Each button passes the selection
 * (bLogo also passes the typed name) to multicast delegates the host registers, then re-runs the
 * selection check. The buttons are disabled each time the panel becomes visible.
 */
using ConfigTool_Lib.Device;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

public sealed class MacroListPanel : BasePanel {
    #region Variables
    public delegate void OpenHandler(MacroDevice device);
    public delegate void RemoveHandler(MacroDevice device);
    public delegate void RenameHandler(MacroDevice device, String name);

    private System.ComponentModel.IContainer components = null;
    private AutoHeightLabel pActSettings;
    private AutoHeightLabel lTestName;
    private AutoHeightLabel pFreePuff;
    private AutoHeightLabel pTitle;
    private ImageButton2 bTest;
    private ImageButton2 bSaveAndClose;
    private ImageButton2 bLogo;
    private DarkTextBox tbName;
    private DarkListBox cbDevices;

    /// <summary>
    /// Holds the list exactly as it was passed to SetDevices, while the list box holds only that
    /// list's MacroDevice entries.
    /// </summary>
    List<DeviceBase> devices = null;
    /// <summary>
    /// These multicast fields are null until a handler is added, and null again after the last one
    /// is removed, so each click checks for null.
    /// </summary>
    RenameHandler renameHandler = null;
    RemoveHandler removeHandler = null;
    OpenHandler openHandler = null;
    #endregion
    #region Constructor

    public MacroListPanel() {
        InitializeComponent();

        // This replaces the designer placeholder texts, so InitializeComponent must run first.
        pTitle.Text = LocalizedStrings.Text116();
        pFreePuff.Text = LocalizedStrings.Text119();
        pActSettings.Text = LocalizedStrings.Text118();
        bSaveAndClose.Text = LocalizedStrings.Text113();
        bTest.Text = LocalizedStrings.Text114();
        bLogo.Text = LocalizedStrings.Text115();
        lTestName.Text = LocalizedStrings.Text117();
    }
    #endregion
    #region VisibilityBase
    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        pActSettings = new AutoHeightLabel();
        lTestName = new AutoHeightLabel();
        pFreePuff = new AutoHeightLabel();
        pTitle = new AutoHeightLabel();
        bTest = new ImageButton2();
        bSaveAndClose = new ImageButton2();
        bLogo = new ImageButton2();
        tbName = new DarkTextBox();
        cbDevices = new DarkListBox();
        this.SuspendLayout();
        // 
        // pActSettings
        // 
        pActSettings.AutoSize = true;
        pActSettings.Font = new Font(ResourceStrings.DecodeString(1055511794), 16F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
        pActSettings.Location = new Point(320, 160);
        pActSettings.Name = ResourceStrings.DecodeString(1055514187);
        pActSettings.Size = new Size(100, 19);
        pActSettings.TabIndex = 19;
        pActSettings.Text = ResourceStrings.DecodeString(1055514187);
        // 
        // lTestName
        // 
        lTestName.AutoSize = true;
        lTestName.Font = new Font(ResourceStrings.DecodeString(1055511794), 16F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
        lTestName.Location = new Point(61, 160);
        lTestName.Name = ResourceStrings.DecodeString(1055507700);
        lTestName.Size = new Size(97, 19);
        lTestName.TabIndex = 18;
        lTestName.Text = ResourceStrings.DecodeString(1055507700);
        // 
        // pFreePuff
        // 
        pFreePuff.Font = new Font(ResourceStrings.DecodeString(1055511794), 16F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
        pFreePuff.Location = new Point(63, 60);
        pFreePuff.Name = ResourceStrings.DecodeString(1055513540);
        pFreePuff.Size = new Size(715, 19);
        pFreePuff.TabIndex = 17;
        pFreePuff.Text = ResourceStrings.DecodeString(1055513540);
        // 
        // pTitle
        // 
        pTitle.AutoSize = true;
        pTitle.Font = new Font(ResourceStrings.DecodeString(1055511794), 24F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
        pTitle.Location = new Point(60, 25);
        pTitle.Name = ResourceStrings.DecodeString(1055513163);
        pTitle.Size = new Size(139, 29);
        pTitle.TabIndex = 16;
        pTitle.Text = ResourceStrings.DecodeString(1055513163);
        // 
        // bTest
        // 
        bTest.FlatAppearance.BorderSize = 0;
        bTest.FlatAppearance.MouseDownBackColor = Color.Transparent;
        bTest.FlatAppearance.MouseOverBackColor = Color.Transparent;
        bTest.Font = new Font(ResourceStrings.DecodeString(1055511794), 16F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
        bTest.Location = new Point(585, 434);
        bTest.Name = ResourceStrings.DecodeString(1055514162);
        bTest.Size = new Size(142, 36);
        bTest.TabIndex = 13;
        bTest.Text = ResourceStrings.DecodeString(1055514162);
        bTest.SetToggleMode(false);
        bTest.SetChecked(false);
        bTest.Click += new EventHandler(bTest_Click);
        // 
        // bSaveAndClose
        // 
        bSaveAndClose.FlatAppearance.BorderSize = 0;
        bSaveAndClose.FlatAppearance.MouseDownBackColor = Color.Transparent;
        bSaveAndClose.FlatAppearance.MouseOverBackColor = Color.Transparent;
        bSaveAndClose.Font = new Font(ResourceStrings.DecodeString(1055511794), 16F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
        bSaveAndClose.Location = new Point(585, 312);
        bSaveAndClose.Name = ResourceStrings.DecodeString(1055514173);
        bSaveAndClose.Size = new Size(142, 36);
        bSaveAndClose.TabIndex = 12;
        bSaveAndClose.Text = ResourceStrings.DecodeString(1055514173);
        bSaveAndClose.SetToggleMode(false);
        bSaveAndClose.SetChecked(false);
        bSaveAndClose.Click += new EventHandler(bSaveAndClose_Click);
        // 
        // bLogo
        // 
        bLogo.FlatAppearance.BorderSize = 0;
        bLogo.FlatAppearance.MouseDownBackColor = Color.Transparent;
        bLogo.FlatAppearance.MouseOverBackColor = Color.Transparent;
        bLogo.Font = new Font(ResourceStrings.DecodeString(1055511794), 16F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
        bLogo.Location = new Point(585, 192);
        bLogo.Name = ResourceStrings.DecodeString(1055514130);
        bLogo.Size = new Size(142, 36);
        bLogo.TabIndex = 11;
        bLogo.Text = ResourceStrings.DecodeString(1055514130);
        bLogo.SetToggleMode(false);
        bLogo.SetChecked(false);
        bLogo.Click += new EventHandler(bLogo_Click);
        // 
        // tbName
        // 
        tbName.Location = new Point(324, 192);
        tbName.Name = ResourceStrings.DecodeString(1055514208);
        tbName.Size = new Size(208, 26);
        tbName.TabIndex = 20;
        // 
        // cbDevices
        // 
        cbDevices.BorderStyle = BorderStyle.None;
        cbDevices.Font = new Font(ResourceStrings.DecodeString(1055511794), 15F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
        cbDevices.FormattingEnabled = true;
        cbDevices.ItemHeight = 17;
        cbDevices.Location = new Point(64, 192);
        cbDevices.Name = ResourceStrings.DecodeString(1055514230);
        cbDevices.Size = new Size(208, 255);
        cbDevices.TabIndex = 21;
        cbDevices.SelectedIndexChanged += new EventHandler(cbDevices_SelectedIndexChanged);
        // 
        // MacroListPanel
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(cbDevices);
        this.Controls.Add(tbName);
        this.Controls.Add(pActSettings);
        this.Controls.Add(lTestName);
        this.Controls.Add(pFreePuff);
        this.Controls.Add(pTitle);
        this.Controls.Add(bTest);
        this.Controls.Add(bSaveAndClose);
        this.Controls.Add(bLogo);
        this.Name = ResourceStrings.DecodeString(1055507656);
        this.Size = new Size(841, 556);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion
    #region funcs
    /// <summary>
    /// Expects a non-null list. Entries of other types are skipped, so list box positions need not
    /// match list positions: for a list of three devices where only the second is a MacroDevice,
    /// the box shows one item at index 0. Clearing the items also drops the selection.
    /// </summary>
    public void SetDevices(List<DeviceBase> list) {
        devices = list;

        cbDevices.Items.Clear();

        foreach (DeviceBase dev in devices) {
            if (dev is MacroDevice) {
                cbDevices.Items.Add(dev);
            }
        }

        tbName.Text = string.Empty;
    }
    #endregion

    #region Callback
    /// <summary>
    /// Because the buttons are disabled every time the panel is shown, an action needs a new
    /// selection first.
    /// </summary>
    protected override void OnVisibleChanged(EventArgs e) {
        if (Visible) {
            bLogo.DisableButton();
            bTest.DisableButton();
            bSaveAndClose.DisableButton();
        }
        base.OnVisibleChanged(e);
    }
    #endregion
    #region Events
    private void cbDevices_SelectedIndexChanged(object sender, EventArgs e) {
        cbDevice_SelectedIndexChanged();
    }

    /// <summary>
    /// With nothing selected, all three buttons are disabled and the name box is left as it is. A
    /// selected MacroDevice enables the buttons and loads its name, and any other item type changes
    /// nothing.
    /// </summary>
    private void cbDevice_SelectedIndexChanged() {
        if (cbDevices.SelectedItem == null) {
            bLogo.DisableButton();
            bTest.DisableButton();
            bSaveAndClose.DisableButton();
            return;
        }
        if (cbDevices.SelectedItem is MacroDevice) {
            bSaveAndClose.EnableButton();
            bLogo.EnableButton();
            bTest.EnableButton();
            tbName.Text = ((MacroDevice)cbDevices.SelectedItem).Name;
        }
    }

    public void AddRenameHandler(RenameHandler del) {
        // Delegate.Combine appends to the invocation list, so a handler added twice runs twice per
        // click.
        renameHandler = (RenameHandler)Delegate.Combine(renameHandler, del);
    }

    public void RemoveRenameHandler(RenameHandler del) {
        renameHandler = (RenameHandler)Delegate.Remove(renameHandler, del);
    }

    /// <summary>
    /// Passes the selected macro and the current name box text to every rename handler, then
    /// re-checks the selection. If a handler reloaded the list through SetDevices, this leaves the
    /// buttons disabled.
    /// </summary>
    private void bLogo_Click(object sender, System.EventArgs e) {
        if (cbDevices.SelectedItem == null) {
            return;
        }
        if (renameHandler != null) {
            renameHandler((MacroDevice)cbDevices.SelectedItem, tbName.Text);
        }
        cbDevice_SelectedIndexChanged();
    }

    public void AddRemoveHandler(RemoveHandler del) {
        removeHandler = (RemoveHandler)Delegate.Combine(removeHandler, del);
    }

    public void RemoveRemoveHandler(RemoveHandler del) {
        removeHandler = (RemoveHandler)Delegate.Remove(removeHandler, del);
    }

    /// <summary>
    /// The cast relies on SetDevices having added only MacroDevice items.
    /// </summary>
    private void bSaveAndClose_Click(object sender, EventArgs e) {
        if (cbDevices.SelectedItem == null) {
            return;
        }
        if (removeHandler != null) {
            removeHandler((MacroDevice)cbDevices.SelectedItem);
        }
        cbDevice_SelectedIndexChanged();
    }

    public void AddOpenHandler(OpenHandler del) {
        openHandler = (OpenHandler)Delegate.Combine(openHandler, del);
    }

    public void RemoveOpenHandler(OpenHandler del) {
        openHandler = (OpenHandler)Delegate.Remove(openHandler, del);
    }

    private void bTest_Click(object sender, System.EventArgs e) {
        if (cbDevices.SelectedItem == null) {
            return;
        }
        if (openHandler != null) {
            openHandler((MacroDevice)cbDevices.SelectedItem);
        }
        cbDevice_SelectedIndexChanged();
    }
    #endregion
}
