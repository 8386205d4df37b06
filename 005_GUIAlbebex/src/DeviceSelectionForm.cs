/*
 * Lets the user pick an RF or RFMix device from a list, edit its name, and pass the result to
 * subscribers through four delegate lists: chosen, selected, configured (device plus name) and
 * status. LoadDevices fills the list and sets the warning state. Each selection change copies the
 * device name into the text box and enables buttons by device type. The buttons only raise their
 * delegates; this panel does not act on devices itself. Each time the panel becomes visible the
 * three device buttons are disabled again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ConfigTool_Lib.Device;
using System.ComponentModel;
using System.Drawing;

public sealed class DeviceSelectionForm : BasePanel
{
	/// <summary>
	/// Subscribers for the choose button; like the other three delegate fields, null when empty and
	/// changed only through its Add and Remove methods.
	/// </summary>
	private DeviceSelectionForm.DeviceChosenHandler deviceChosenHandler;

	private DeviceSelectionForm.StatusHandler statusHandler;

	/// <summary>
	/// Last list passed to LoadDevices; the shown code reads it only while filling the list box.
	/// </summary>
	private List<DeviceBase> devices;

	/// <summary>
	/// Set by LoadDevices; true disables the status button and shows the warning label.
	/// </summary>
	private bool showWarning;

	private DeviceSelectionForm.DeviceSelectedHandler deviceSelectedHandler;

	private DeviceSelectionForm.DeviceConfiguredHandler deviceConfiguredHandler;

	private IContainer components;

	private ImageButton2 chooseButton;

	private ImageButton2 configureButton;

	private ImageButton2 selectButton;

	private ImageButton2 statusButton;

	private AutoHeightLabel nameLabel;

	private AutoHeightLabel deviceListLabel;

	private AutoHeightLabel titleLabel;

	private DarkListBox deviceListBox;

	private DarkTextBox nameTextBox;

	private AutoHeightLabel warningLabel;

	public DeviceSelectionForm()
	{
		this.InitializeComponent();
		// Device buttons start disabled because nothing is selected yet;
		// OnDeviceListSelectedIndexChanged enables them.
		this.configureButton.DisableButton();
		this.chooseButton.DisableButton();
		this.selectButton.DisableButton();
		this.warningLabel.Text = LocalizedStrings.Text131();
		this.titleLabel.Text = LocalizedStrings.Text130();
		this.deviceListLabel.Text = LocalizedStrings.Text129();
		this.nameLabel.Text = LocalizedStrings.Text132();
		this.statusButton.Text = LocalizedStrings.Text125();
		this.selectButton.Text = LocalizedStrings.Text126();
		this.chooseButton.Text = LocalizedStrings.Text127();
		this.configureButton.Text = LocalizedStrings.Text128();
		// Assigning the text raises OnNameTextChanged, which disables configure for an empty name.
		this.nameTextBox.Text = string.Empty;
		this.configureButton.DisableButton();
	}

	public void AddDeviceChosenHandler(DeviceSelectionForm.DeviceChosenHandler handler)
	{
		// Combine onto a snapshot and store only if the field still holds it; otherwise retry with
		// the value CompareExchange returned. The other seven Add and Remove methods repeat this
		// loop.
		DeviceSelectionForm.DeviceChosenHandler current = this.deviceChosenHandler;
		DeviceSelectionForm.DeviceChosenHandler snapshot;
		do
		{
			snapshot = current;
			current = System.Threading.Interlocked.CompareExchange<DeviceSelectionForm.DeviceChosenHandler>(ref this.deviceChosenHandler, (DeviceSelectionForm.DeviceChosenHandler)System.Delegate.Combine(snapshot, handler), snapshot);
		}
		while (current != snapshot);
	}

	public void RemoveDeviceChosenHandler(DeviceSelectionForm.DeviceChosenHandler handler)
	{
		DeviceSelectionForm.DeviceChosenHandler current = this.deviceChosenHandler;
		DeviceSelectionForm.DeviceChosenHandler snapshot;
		do
		{
			snapshot = current;
			current = System.Threading.Interlocked.CompareExchange<DeviceSelectionForm.DeviceChosenHandler>(ref this.deviceChosenHandler, (DeviceSelectionForm.DeviceChosenHandler)System.Delegate.Remove(snapshot, handler), snapshot);
		}
		while (current != snapshot);
	}

	private void OnChooseButtonClick(object sender, EventArgs e)
	{
		// Both bounds are checked so a -1 or stale index never reaches the cast; choose is enabled
		// only for RFMixDevice selections.
		if (this.deviceListBox.SelectedIndex >= 0 && this.deviceListBox.SelectedIndex < this.deviceListBox.Items.Count && this.deviceChosenHandler != null)
		{
			this.deviceChosenHandler((DeviceBase)this.deviceListBox.SelectedItem);
		}
	}

	public void AddStatusHandler(DeviceSelectionForm.StatusHandler handler)
	{
		DeviceSelectionForm.StatusHandler current = this.statusHandler;
		DeviceSelectionForm.StatusHandler snapshot;
		do
		{
			snapshot = current;
			current = System.Threading.Interlocked.CompareExchange<DeviceSelectionForm.StatusHandler>(ref this.statusHandler, (DeviceSelectionForm.StatusHandler)System.Delegate.Combine(snapshot, handler), snapshot);
		}
		while (current != snapshot);
	}

	public void RemoveStatusHandler(DeviceSelectionForm.StatusHandler handler)
	{
		DeviceSelectionForm.StatusHandler current = this.statusHandler;
		DeviceSelectionForm.StatusHandler snapshot;
		do
		{
			snapshot = current;
			current = System.Threading.Interlocked.CompareExchange<DeviceSelectionForm.StatusHandler>(ref this.statusHandler, (DeviceSelectionForm.StatusHandler)System.Delegate.Remove(snapshot, handler), snapshot);
		}
		while (current != snapshot);
	}

	private void OnStatusButtonClick(object sender, EventArgs e)
	{
		if (this.statusHandler != null)
		{
			// The delegate takes a message, but this button always sends string.Empty.
			this.statusHandler(string.Empty);
		}
	}

	public void LoadDevices(List<DeviceBase> deviceList, bool warning)
	{
		// Stores the caller's list reference; the list box shows only what was added during this
		// call.
		this.devices = deviceList;
		this.showWarning = warning;
		this.nameTextBox.Text = string.Empty;
		this.selectButton.DisableButton();
		if (this.showWarning)
		{
			this.statusButton.DisableButton();
			this.warningLabel.Visible = true;
		}
		else
		{
			this.statusButton.EnableButton();
			this.warningLabel.Visible = false;
		}
		this.deviceListBox.Items.Clear();
		// Only RFDevice and RFMixDevice entries are listed; other DeviceBase types are skipped.
		foreach (DeviceBase device in this.devices)
		{
			if (device is RFDevice)
			{
				this.deviceListBox.Items.Add(device);
			}
			if (device is RFMixDevice)
			{
				this.deviceListBox.Items.Add(device);
			}
		}
	}

	public void AddDeviceSelectedHandler(DeviceSelectionForm.DeviceSelectedHandler handler)
	{
		DeviceSelectionForm.DeviceSelectedHandler current = this.deviceSelectedHandler;
		DeviceSelectionForm.DeviceSelectedHandler snapshot;
		do
		{
			snapshot = current;
			current = System.Threading.Interlocked.CompareExchange<DeviceSelectionForm.DeviceSelectedHandler>(ref this.deviceSelectedHandler, (DeviceSelectionForm.DeviceSelectedHandler)System.Delegate.Combine(snapshot, handler), snapshot);
		}
		while (current != snapshot);
	}

	public void RemoveDeviceSelectedHandler(DeviceSelectionForm.DeviceSelectedHandler handler)
	{
		DeviceSelectionForm.DeviceSelectedHandler current = this.deviceSelectedHandler;
		DeviceSelectionForm.DeviceSelectedHandler snapshot;
		do
		{
			snapshot = current;
			current = System.Threading.Interlocked.CompareExchange<DeviceSelectionForm.DeviceSelectedHandler>(ref this.deviceSelectedHandler, (DeviceSelectionForm.DeviceSelectedHandler)System.Delegate.Remove(snapshot, handler), snapshot);
		}
		while (current != snapshot);
	}

	private void OnSelectButtonClick(object sender, EventArgs e)
	{
		// Returning early means subscribers always receive a non-null device.
		if (this.deviceListBox.SelectedItem == null)
		{
			return;
		}
		if (this.deviceSelectedHandler != null)
		{
			this.deviceSelectedHandler((DeviceBase)this.deviceListBox.SelectedItem);
		}
	}

	public void AddDeviceConfiguredHandler(DeviceSelectionForm.DeviceConfiguredHandler handler)
	{
		DeviceSelectionForm.DeviceConfiguredHandler current = this.deviceConfiguredHandler;
		DeviceSelectionForm.DeviceConfiguredHandler snapshot;
		do
		{
			snapshot = current;
			current = System.Threading.Interlocked.CompareExchange<DeviceSelectionForm.DeviceConfiguredHandler>(ref this.deviceConfiguredHandler, (DeviceSelectionForm.DeviceConfiguredHandler)System.Delegate.Combine(snapshot, handler), snapshot);
		}
		while (current != snapshot);
	}

	public void RemoveDeviceConfiguredHandler(DeviceSelectionForm.DeviceConfiguredHandler handler)
	{
		DeviceSelectionForm.DeviceConfiguredHandler current = this.deviceConfiguredHandler;
		DeviceSelectionForm.DeviceConfiguredHandler snapshot;
		do
		{
			snapshot = current;
			current = System.Threading.Interlocked.CompareExchange<DeviceSelectionForm.DeviceConfiguredHandler>(ref this.deviceConfiguredHandler, (DeviceSelectionForm.DeviceConfiguredHandler)System.Delegate.Remove(snapshot, handler), snapshot);
		}
		while (current != snapshot);
	}

	private void OnConfigureButtonClick(object sender, EventArgs e)
	{
		if (this.deviceListBox.SelectedIndex != -1 && this.deviceConfiguredHandler != null)
		{
			// Passes the text box contents, which the user may have edited, rather than the
			// device's stored Name.
			this.deviceConfiguredHandler((DeviceBase)this.deviceListBox.SelectedItem, this.nameTextBox.Text);
		}
	}

	private void OnDeviceListSelectedIndexChanged(object sender, EventArgs e)
	{
		if (this.deviceListBox.SelectedItem != null)
		{
			// Assigning the name raises OnNameTextChanged first; the type checks below then set
			// the final button states.
			this.nameTextBox.Text = ((DeviceBase)this.deviceListBox.SelectedItem).Name;
			if (this.deviceListBox.SelectedItem is RFMixDevice)
			{
				this.selectButton.EnableButton();
				this.configureButton.EnableButton();
				this.chooseButton.EnableButton();
			}
			// This check runs after the RFMixDevice one, so an item matching both types ends with
			// choose disabled. Example: an RFDevice selection enables select and configure but
			// leaves choose off.
			if (this.deviceListBox.SelectedItem is RFDevice)
			{
				this.selectButton.EnableButton();
				this.configureButton.EnableButton();
				this.chooseButton.DisableButton();
			}
		}
		else
		{
			// Nothing selected: all three device buttons are disabled.
			this.configureButton.DisableButton();
			this.chooseButton.DisableButton();
			this.selectButton.DisableButton();
		}
	}

	protected override void OnVisibleChanged(EventArgs e)
	{
		// Resets the buttons on each show; they are enabled again only when the list selection
		// changes.
		if (base.Visible)
		{
			this.configureButton.DisableButton();
			this.chooseButton.DisableButton();
			this.selectButton.DisableButton();
		}
		base.OnVisibleChanged(e);
	}

	private void OnNameTextChanged(object sender, EventArgs e)
	{
		// Any non-empty name enables configure, so typing a name enables it and clearing the box
		// disables it.
		if (this.nameTextBox.Text != string.Empty)
		{
			this.configureButton.EnableButton();
			return;
		}
		this.configureButton.DisableButton();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Positions the controls and wires the list box, text box and four button events; the warning
	/// label starts hidden until LoadDevices is called with warning set.
	/// </summary>
	private void InitializeComponent()
	{
		this.deviceListBox = new DarkListBox();
		this.titleLabel = new AutoHeightLabel();
		this.deviceListLabel = new AutoHeightLabel();
		this.nameLabel = new AutoHeightLabel();
		this.statusButton = new ImageButton2();
		this.selectButton = new ImageButton2();
		this.configureButton = new ImageButton2();
		this.chooseButton = new ImageButton2();
		this.nameTextBox = new DarkTextBox();
		this.warningLabel = new AutoHeightLabel();
		base.SuspendLayout();
		this.deviceListBox.BorderStyle = BorderStyle.None;
		this.deviceListBox.Font = new Font(ResourceStrings.DecodeString(1055511794), 15f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.deviceListBox.FormattingEnabled = true;
		this.deviceListBox.ItemHeight = 17;
		this.deviceListBox.Location = new Point(64, 192);
		this.deviceListBox.Name = ResourceStrings.DecodeString(1055507609);
		this.deviceListBox.Size = new Size(208, 255);
		this.deviceListBox.TabIndex = 10;
		this.deviceListBox.SelectedIndexChanged += new EventHandler(this.OnDeviceListSelectedIndexChanged);
		this.titleLabel.AutoSize = true;
		this.titleLabel.Font = new Font(ResourceStrings.DecodeString(1055511794), 24f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.titleLabel.Location = new Point(60, 25);
		this.titleLabel.Name = ResourceStrings.DecodeString(1055513163);
		this.titleLabel.Size = new Size(139, 29);
		this.titleLabel.TabIndex = 7;
		this.titleLabel.Text = ResourceStrings.DecodeString(1055513163);
		this.deviceListLabel.AutoSize = true;
		this.deviceListLabel.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.deviceListLabel.Location = new Point(61, 160);
		this.deviceListLabel.Name = ResourceStrings.DecodeString(1055507824);
		this.deviceListLabel.Size = new Size(112, 19);
		this.deviceListLabel.TabIndex = 6;
		this.deviceListLabel.Text = ResourceStrings.DecodeString(1055507824);
		this.nameLabel.AutoSize = true;
		this.nameLabel.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.nameLabel.Location = new Point(320, 160);
		this.nameLabel.Name = ResourceStrings.DecodeString(1055514187);
		this.nameLabel.Size = new Size(100, 19);
		this.nameLabel.TabIndex = 5;
		this.nameLabel.Text = ResourceStrings.DecodeString(1055514187);
		this.statusButton.FlatAppearance.BorderSize = 0;
		this.statusButton.FlatAppearance.MouseDownBackColor = Color.Transparent;
		this.statusButton.FlatAppearance.MouseOverBackColor = Color.Transparent;
		this.statusButton.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.statusButton.ForeColor = Color.White;
		this.statusButton.Location = new Point(585, 434);
		this.statusButton.Name = ResourceStrings.DecodeString(1055514064);
		this.statusButton.Size = new Size(142, 36);
		this.statusButton.TabIndex = 4;
		this.statusButton.Text = ResourceStrings.DecodeString(1055514064);
		this.statusButton.SetToggleMode(false);
		this.statusButton.SetChecked(false);
		this.statusButton.Click += new EventHandler(this.OnStatusButtonClick);
		this.selectButton.FlatAppearance.BorderSize = 0;
		this.selectButton.FlatAppearance.MouseDownBackColor = Color.Transparent;
		this.selectButton.FlatAppearance.MouseOverBackColor = Color.Transparent;
		this.selectButton.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.selectButton.ForeColor = Color.White;
		this.selectButton.Location = new Point(585, 312);
		this.selectButton.Name = ResourceStrings.DecodeString(1055514173);
		this.selectButton.Size = new Size(142, 36);
		this.selectButton.TabIndex = 3;
		this.selectButton.Text = ResourceStrings.DecodeString(1055514173);
		this.selectButton.SetToggleMode(false);
		this.selectButton.SetChecked(false);
		this.selectButton.Click += new EventHandler(this.OnSelectButtonClick);
		this.configureButton.FlatAppearance.BorderSize = 0;
		this.configureButton.FlatAppearance.MouseDownBackColor = Color.Transparent;
		this.configureButton.FlatAppearance.MouseOverBackColor = Color.Transparent;
		this.configureButton.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.configureButton.ForeColor = Color.White;
		this.configureButton.Location = new Point(585, 192);
		this.configureButton.Name = ResourceStrings.DecodeString(1055514130);
		this.configureButton.Size = new Size(142, 36);
		this.configureButton.TabIndex = 2;
		this.configureButton.Text = ResourceStrings.DecodeString(1055514130);
		this.configureButton.SetToggleMode(false);
		this.configureButton.SetChecked(false);
		this.configureButton.Click += new EventHandler(this.OnConfigureButtonClick);
		this.chooseButton.FlatAppearance.BorderSize = 0;
		this.chooseButton.FlatAppearance.MouseDownBackColor = Color.Transparent;
		this.chooseButton.FlatAppearance.MouseOverBackColor = Color.Transparent;
		this.chooseButton.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.chooseButton.ForeColor = Color.White;
		this.chooseButton.Location = new Point(585, 81);
		this.chooseButton.Name = ResourceStrings.DecodeString(1055514162);
		this.chooseButton.Size = new Size(142, 36);
		this.chooseButton.TabIndex = 1;
		this.chooseButton.Text = ResourceStrings.DecodeString(1055514162);
		this.chooseButton.SetToggleMode(false);
		this.chooseButton.SetChecked(false);
		this.chooseButton.Click += new EventHandler(this.OnChooseButtonClick);
		this.nameTextBox.Font = new Font(ResourceStrings.DecodeString(1055511794), 15f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.nameTextBox.Location = new Point(324, 192);
		this.nameTextBox.Name = ResourceStrings.DecodeString(1055514208);
		this.nameTextBox.Size = new Size(208, 26);
		this.nameTextBox.TabIndex = 11;
		this.nameTextBox.TextChanged += new EventHandler(this.OnNameTextChanged);
		this.warningLabel.AutoSize = true;
		this.warningLabel.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel);
		this.warningLabel.ForeColor = Color.DarkRed;
		this.warningLabel.Location = new Point(61, 451);
		this.warningLabel.Name = ResourceStrings.DecodeString(1055513827);
		this.warningLabel.Size = new Size(112, 19);
		this.warningLabel.TabIndex = 19;
		this.warningLabel.Text = ResourceStrings.DecodeString(1055513827);
		this.warningLabel.Visible = false;
		base.AutoScaleDimensions = new SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.Controls.Add(this.warningLabel);
		base.Controls.Add(this.nameTextBox);
		base.Controls.Add(this.deviceListBox);
		base.Controls.Add(this.titleLabel);
		base.Controls.Add(this.deviceListLabel);
		base.Controls.Add(this.nameLabel);
		base.Controls.Add(this.statusButton);
		base.Controls.Add(this.selectButton);
		base.Controls.Add(this.configureButton);
		base.Controls.Add(this.chooseButton);
		base.Location = new Point(3, 2);
		base.Name = ResourceStrings.DecodeString(1055507787);
		base.Size = new Size(839, 552);
		base.ResumeLayout(false);
		base.PerformLayout();
	}

	/// <summary>
	/// Status carries a message, chosen and selected carry the device, and configured carries the
	/// device with the edited name.
	/// </summary>
	public delegate void StatusHandler(string message);

	public delegate void DeviceChosenHandler(DeviceBase device);

	public delegate void DeviceConfiguredHandler(DeviceBase device, string name);

	public delegate void DeviceSelectedHandler(DeviceBase device);
}
