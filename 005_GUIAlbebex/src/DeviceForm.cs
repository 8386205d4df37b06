/*
 * Lists devices in a panel, lets the user pick one and edit its name, and passes the pick to one
 * of three subscriber lists: select, activate or rename. LoadDevices fills the list with IRDevice
 * and IRMixDevice entries and resets the text box and buttons. A change of selection copies the
 * device's Name into the text box and enables select and activate. The text box handler enables
 * rename only while a device is selected and the text is non-empty. Button clicks hand the
 * selected device, plus the current text for rename, to handlers registered through the Add and
 * Remove methods.
 */
using ConfigTool_Lib.Device;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

public sealed class DeviceForm: BasePanel
{
    public delegate void DeviceActivatedHandler(DeviceBase device);

    public delegate void DeviceSelectedHandler(DeviceBase device);

    public delegate void DeviceRenamedHandler(DeviceBase device, string name);

    /// <summary>
    /// Visible texts come from LocalizedStrings and replace the texts set in InitializeComponent.
    /// All three buttons start disabled because nothing is selected yet.
    /// </summary>
    public DeviceForm()
    {
        this.InitializeComponent();
        this.titleLabel.Text = LocalizedStrings.Text110();
        this.descriptionLabel.Text = LocalizedStrings.Text111();
        this.deviceListLabel.Text = LocalizedStrings.Text109();
        this.nameLabel.Text = LocalizedStrings.Text112();
        this.renameButton.Text = LocalizedStrings.Text108();
        this.activateButton.Text = LocalizedStrings.Text106();
        this.selectButton.Text = LocalizedStrings.Text107();
        this.nameTextBox.Text = string.Empty;
        this.renameButton.DisableButton();
        this.activateButton.DisableButton();
        this.selectButton.DisableButton();
    }

    /// <summary>
    /// Subscribes without a lock. It reads the current delegate and builds the combined one, then
    /// stores it with CompareExchange only if the field still holds the value read. If another
    /// thread changed the field in between, the loop retries with the fresh value, so no
    /// subscription is lost. The other Add and Remove methods use the same loop.
    /// </summary>
    public void AddDeviceSelected(DeviceForm.DeviceSelectedHandler e)
    {
        bool flag;
        do
        {
            DeviceForm.DeviceSelectedHandler test = this.deviceSelected;
            DeviceForm.DeviceSelectedHandler value = (DeviceForm.DeviceSelectedHandler)Delegate.Combine(test, e);
            DeviceForm.DeviceSelectedHandler comparand;
            DeviceForm.DeviceSelectedHandler result = comparand = Interlocked.CompareExchange<DeviceForm.DeviceSelectedHandler>(ref this.deviceSelected, value, test);
            bool flag2 = (object)result != (object)test;
            flag = flag2;
        }
        while (flag);
    }

    /// <summary>
    /// Delegate.Remove drops the last occurrence of e. If e was never added, the value is unchanged
    /// and the loop ends after one pass.
    /// </summary>
    public void RemoveDeviceSelected(DeviceForm.DeviceSelectedHandler e)
    {
        bool flag;
        do
        {
            DeviceForm.DeviceSelectedHandler test = this.deviceSelected;
            DeviceForm.DeviceSelectedHandler value = (DeviceForm.DeviceSelectedHandler)Delegate.Remove(test, e);
            DeviceForm.DeviceSelectedHandler comparand;
            DeviceForm.DeviceSelectedHandler result = comparand = Interlocked.CompareExchange<DeviceForm.DeviceSelectedHandler>(ref this.deviceSelected, value, test);
            bool flag2 = (object)result != (object)test;
            flag = flag2;
        }
        while (flag);
    }

    /// <summary>
    /// Fires only when the selected index is in range and at least one handler is registered;
    /// otherwise the click does nothing.
    /// </summary>
    private void SelectButton_Click(object e, EventArgs ev)
    {
        if (this.deviceListBox.SelectedIndex >= 0 && this.deviceListBox.SelectedIndex < this.deviceListBox.Items.Count && this.deviceSelected != null)
        {
            this.deviceSelected((DeviceBase)this.deviceListBox.SelectedItem);
        }
    }

    public void AddDeviceActivated(DeviceForm.DeviceActivatedHandler e)
    {
        bool flag;
        do
        {
            DeviceForm.DeviceActivatedHandler test = this.deviceActivated;
            DeviceForm.DeviceActivatedHandler value = (DeviceForm.DeviceActivatedHandler)Delegate.Combine(test, e);
            DeviceForm.DeviceActivatedHandler comparand;
            DeviceForm.DeviceActivatedHandler result = comparand = Interlocked.CompareExchange<DeviceForm.DeviceActivatedHandler>(ref this.deviceActivated, value, test);
            bool flag2 = (object)result != (object)test;
            flag = flag2;
        }
        while (flag);
    }

    public void RemoveDeviceActivated(DeviceForm.DeviceActivatedHandler e)
    {
        bool flag;
        do
        {
            DeviceForm.DeviceActivatedHandler test = this.deviceActivated;
            DeviceForm.DeviceActivatedHandler value = (DeviceForm.DeviceActivatedHandler)Delegate.Remove(test, e);
            DeviceForm.DeviceActivatedHandler comparand;
            DeviceForm.DeviceActivatedHandler result = comparand = Interlocked.CompareExchange<DeviceForm.DeviceActivatedHandler>(ref this.deviceActivated, value, test);
            bool flag2 = (object)result != (object)test;
            flag = flag2;
        }
        while (flag);
    }

    /// <summary>
    /// Uses the same checks as the select click. The cast to DeviceBase holds because LoadDevices
    /// is the only place that adds list items.
    /// </summary>
    private void ActivateButton_Click(object e, EventArgs ev)
    {
        if (this.deviceListBox.SelectedIndex >= 0 && this.deviceListBox.SelectedIndex < this.deviceListBox.Items.Count && this.deviceActivated != null)
        {
            this.deviceActivated((DeviceBase)this.deviceListBox.SelectedItem);
        }
    }

    public void AddDeviceRenamed(DeviceForm.DeviceRenamedHandler e)
    {
        bool flag;
        do
        {
            DeviceForm.DeviceRenamedHandler test = this.deviceRenamed;
            DeviceForm.DeviceRenamedHandler value = (DeviceForm.DeviceRenamedHandler)Delegate.Combine(test, e);
            DeviceForm.DeviceRenamedHandler comparand;
            DeviceForm.DeviceRenamedHandler result = comparand = Interlocked.CompareExchange<DeviceForm.DeviceRenamedHandler>(ref this.deviceRenamed, value, test);
            bool flag2 = (object)result != (object)test;
            flag = flag2;
        }
        while (flag);
    }

    public void RemoveDeviceRenamed(DeviceForm.DeviceRenamedHandler e)
    {
        bool flag;
        do
        {
            DeviceForm.DeviceRenamedHandler test = this.deviceRenamed;
            DeviceForm.DeviceRenamedHandler value = (DeviceForm.DeviceRenamedHandler)Delegate.Remove(test, e);
            DeviceForm.DeviceRenamedHandler comparand;
            DeviceForm.DeviceRenamedHandler result = comparand = Interlocked.CompareExchange<DeviceForm.DeviceRenamedHandler>(ref this.deviceRenamed, value, test);
            bool flag2 = (object)result != (object)test;
            flag = flag2;
        }
        while (flag);
    }

    /// <summary>
    /// Checks only that some item is selected. The text is passed as typed, and this method changes
    /// neither the device nor the list entry.
    /// </summary>
    private void RenameButton_Click(object e, EventArgs ev)
    {
        if (this.deviceListBox.SelectedIndex != -1 && this.deviceRenamed != null)
        {
            this.deviceRenamed((DeviceBase)this.deviceListBox.SelectedItem, this.nameTextBox.Text);
        }
    }

    private void DeviceListBox_SelectedIndexChanged(object e, EventArgs ev)
    {
        if (this.deviceListBox.SelectedIndex != -1)
        {
            // Setting the text runs NameTextBox_TextChanged only when the text changes, so its rule
            // is applied once more below: rename stays disabled for an empty name.
            this.nameTextBox.Text = ((DeviceBase)this.deviceListBox.SelectedItem).Name;
            this.activateButton.EnableButton();
            this.selectButton.EnableButton();
            this.NameTextBox_TextChanged(this.nameTextBox, EventArgs.Empty);
        }
        else
        {
            // With no selection, all three buttons are disabled and the name is cleared, so
            // leftover text cannot go out with a rename.
            this.nameTextBox.Text = string.Empty;
            this.activateButton.DisableButton();
            this.selectButton.DisableButton();
            this.renameButton.DisableButton();
        }
    }

    /// <summary>
    /// Clears the list and resets the controls before refilling, so no selection or enabled button
    /// carries over from the previous list. Entries of other device types are skipped. An empty
    /// list leaves the panel empty with every button disabled.
    /// </summary>
    public void LoadDevices(List<DeviceBase> e)
    {
        this.deviceListBox.Items.Clear();
        this.nameTextBox.Text = string.Empty;
        this.activateButton.DisableButton();
        this.selectButton.DisableButton();
        this.renameButton.DisableButton();
        foreach (DeviceBase deviceBase in e)
        {
            bool flag = deviceBase is IRDevice;
            if (flag)
            {
                this.deviceListBox.Items.Add(deviceBase);
            }
            bool flag2 = deviceBase is IRMixDevice;
            if (flag2)
            {
                this.deviceListBox.Items.Add(deviceBase);
            }
        }
    }

    /// <summary>
    /// Example: selecting device "A" puts "A" in the box and enables rename. Clearing the box
    /// disables it, and typing "B" enables it again. Non-empty text with no selection leaves the
    /// button as it is; the selection handler already disables it whenever the selection is
    /// cleared.
    /// </summary>
    private void NameTextBox_TextChanged(object e, EventArgs ev)
    {
        bool flag = this.nameTextBox.Text != string.Empty;
        if (flag)
        {
            bool flag2 = this.deviceListBox.SelectedIndex != -1;
            if (flag2)
            {
                this.renameButton.EnableButton();
            }
        }
        else
        {
            this.renameButton.DisableButton();
        }
    }

    /// <summary>
    /// Disposes the component container only on explicit disposal, then defers to the base panel.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        bool flag = disposing && this.components != null;
        if (flag)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates, places and sizes the child controls and wires their events. Layout is suspended
    /// while controls are configured and added, and resumed once at the end. Tab order puts the
    /// rename, activate and select buttons first (0 to 2), ahead of the labels, list and text box.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(DeviceForm));
        this.nameTextBox = new DarkTextBox();
        this.deviceListBox = new DarkListBox();
        this.nameLabel = new AutoHeightLabel();
        this.deviceListLabel = new AutoHeightLabel();
        this.descriptionLabel = new AutoHeightLabel();
        this.titleLabel = new AutoHeightLabel();
        this.selectButton = new ImageButton2();
        this.activateButton = new ImageButton2();
        this.renameButton = new ImageButton2();
        base.SuspendLayout();
        this.nameTextBox.Location = new Point(324, 192);
        this.nameTextBox.Name = ResourceStrings.DecodeString(1055514208);
        this.nameTextBox.Size = new Size(208, 26);
        this.nameTextBox.TabIndex =12;
        this.nameTextBox.TextChanged += this.NameTextBox_TextChanged;
        this.deviceListBox.BorderStyle =BorderStyle.None;
        this.deviceListBox.Font = new Font(ResourceStrings.DecodeString(1055511794), 15f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        this.deviceListBox.FormattingEnabled = true;
        this.deviceListBox.ItemHeight = 17;
        this.deviceListBox.Location = new Point(64, 192);
        this.deviceListBox.Name = ResourceStrings.DecodeString(1055514230);
        this.deviceListBox.Size = new Size(208, 255);
        this.deviceListBox.TabIndex =11;
        this.deviceListBox.SelectedIndexChanged += this.DeviceListBox_SelectedIndexChanged;
        this.nameLabel.AutoSize = true;
        this.nameLabel.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        this.nameLabel.Location = new Point(320, 160);
        this.nameLabel.Name = ResourceStrings.DecodeString(1055514187);
        this.nameLabel.Size = new Size(100, 19);
        this.nameLabel.TabIndex =10;
        this.nameLabel.Text = ResourceStrings.DecodeString(1055514187);
        this.deviceListLabel.AutoSize = true;
        this.deviceListLabel.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        this.deviceListLabel.Location = new Point(61, 160);
        this.deviceListLabel.Name = ResourceStrings.DecodeString(1055514201);
        this.deviceListLabel.Size = new Size(100, 19);
        this.deviceListLabel.TabIndex =9;
        this.deviceListLabel.Text = ResourceStrings.DecodeString(1055514201);
        this.descriptionLabel.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        this.descriptionLabel.Location = new Point(63, 60);
        this.descriptionLabel.Name = ResourceStrings.DecodeString(1055513540);
        this.descriptionLabel.Size = new Size(715, 19);
        this.descriptionLabel.TabIndex =8;
        this.descriptionLabel.Text = ResourceStrings.DecodeString(1055513540);
        this.titleLabel.AutoSize = true;
        this.titleLabel.Font = new Font(ResourceStrings.DecodeString(1055511794), 24f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        this.titleLabel.Location = new Point(60, 25);
        this.titleLabel.Name = ResourceStrings.DecodeString(1055513163);
        this.titleLabel.Size = new Size(139, 29);
        this.titleLabel.TabIndex =7;
        this.titleLabel.Text = ResourceStrings.DecodeString(1055513163);
        this.selectButton.FlatAppearance.BorderSize = 0;
        this.selectButton.FlatAppearance.MouseDownBackColor = Color.Transparent;
        this.selectButton.FlatAppearance.MouseOverBackColor = Color.Transparent;
        this.selectButton.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        this.selectButton.Location = new Point(585, 434);
        this.selectButton.Name = ResourceStrings.DecodeString(1055514162);
        this.selectButton.Size = new Size(142, 36);
        this.selectButton.TabIndex =2;
        this.selectButton.Text = ResourceStrings.DecodeString(1055514162);
        this.selectButton.SetToggleMode(false);
        this.selectButton.SetChecked(false);
        this.selectButton.Click += this.SelectButton_Click;
        this.activateButton.FlatAppearance.BorderSize = 0;
        this.activateButton.FlatAppearance.MouseDownBackColor = Color.Transparent;
        this.activateButton.FlatAppearance.MouseOverBackColor = Color.Transparent;
        this.activateButton.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        this.activateButton.Location = new Point(585, 312);
        this.activateButton.Name = ResourceStrings.DecodeString(1055514173);
        this.activateButton.Size = new Size(142, 36);
        this.activateButton.TabIndex =1;
        this.activateButton.Text = ResourceStrings.DecodeString(1055514173);
        this.activateButton.SetToggleMode(false);
        this.activateButton.SetChecked(false);
        this.activateButton.Click += this.ActivateButton_Click;
        this.renameButton.FlatAppearance.BorderSize = 0;
        this.renameButton.FlatAppearance.MouseDownBackColor = Color.Transparent;
        this.renameButton.FlatAppearance.MouseOverBackColor = Color.Transparent;
        this.renameButton.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        this.renameButton.Location = new Point(585, 192);
        this.renameButton.Name = ResourceStrings.DecodeString(1055514130);
        this.renameButton.Size = new Size(142, 36);
        this.renameButton.TabIndex =0;
        this.renameButton.Text = ResourceStrings.DecodeString(1055514130);
        this.renameButton.SetToggleMode(false);
        this.renameButton.SetChecked(false);
        this.renameButton.Click += this.RenameButton_Click;
        base.AutoScaleDimensions = new SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.Controls.Add(this.nameTextBox);
        base.Controls.Add(this.deviceListBox);
        base.Controls.Add(this.nameLabel);
        base.Controls.Add(this.deviceListLabel);
        base.Controls.Add(this.descriptionLabel);
        base.Controls.Add(this.titleLabel);
        base.Controls.Add(this.selectButton);
        base.Controls.Add(this.activateButton);
        base.Controls.Add(this.renameButton);
        base.Location = new Point(3, 2);
        base.Name = ResourceStrings.DecodeString(1055514339);
        base.Size = new Size(841, 556);
        base.ResumeLayout(false);
        base.PerformLayout();
    }

    /// <summary>
    /// Null while no handler is registered, which the select click checks before invoking.
    /// </summary>
    private DeviceForm.DeviceSelectedHandler deviceSelected;

    /// <summary>
    /// Changed only through AddDeviceActivated and RemoveDeviceActivated.
    /// </summary>
    private DeviceForm.DeviceActivatedHandler deviceActivated;

    /// <summary>
    /// Handlers receive the selected device and the text box content at the time of the click.
    /// </summary>
    private DeviceForm.DeviceRenamedHandler deviceRenamed;

    private IContainer components;

    private ImageButton2 renameButton;

    private ImageButton2 activateButton;

    private ImageButton2 selectButton;

    private AutoHeightLabel titleLabel;

    private AutoHeightLabel descriptionLabel;

    private AutoHeightLabel deviceListLabel;

    private AutoHeightLabel nameLabel;

    /// <summary>
    /// Holds DeviceBase items; its selected index decides which buttons are enabled.
    /// </summary>
    private DarkListBox deviceListBox;

    private DarkTextBox nameTextBox;
}
