/*
 * Lists only the RF devices from a given device collection and shows the manufacturer id, product
 * id and serial number of the selected one. LoadRfDevices fills the list and selects the first
 * entry, which raises the selection event that fills the detail labels.
 */
using System;
using System.Collections.Generic;
using ConfigTool_Lib.Device;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

public sealed class DeviceInfoPanel : BasePanel
{
	private IContainer components;

	private AutoHeightLabel titleLabel;

	private AutoHeightLabel descriptionLabel;

	private AutoHeightLabel deviceListLabel;

	private AutoHeightLabel detailsLabel;

	private DarkListBox deviceListBox;

	private Panel detailsPanel;

	private Label serialNoValueLabel;

	private Label productIdValueLabel;

	private Label manufacturerIdValueLabel;

	private Label serialNoLabel;

	private Label productIdLabel;

	private Label manufacturerIdLabel;

	public DeviceInfoPanel()
	{
		this.InitializeComponent();
		this.titleLabel.Text = LocalizedStrings.Text173();
		this.descriptionLabel.Text = LocalizedStrings.Text178();
		this.deviceListLabel.Text = LocalizedStrings.Text172();
		this.detailsLabel.Text = LocalizedStrings.Text174();
		this.manufacturerIdLabel.Text = LocalizedStrings.Text175();
		this.productIdLabel.Text = LocalizedStrings.Text176();
		this.serialNoLabel.Text = LocalizedStrings.Text177();
	}

	private void OnDeviceListSelectedIndexChanged(object sender, EventArgs e)
	{
		// Index -1 leaves the labels with their old text, which is why LoadRfDevices calls
		// ClearDetails itself when nothing can be selected.
		if (this.deviceListBox.SelectedIndex != -1)
		{
			// The cast holds because LoadRfDevices adds only items that are RFDevice instances.
			RFDevice rfdevice = (RFDevice)this.deviceListBox.SelectedItem;
			this.manufacturerIdValueLabel.Text = rfdevice.DeviceID.ManufactorId.ToString();
			this.productIdValueLabel.Text = rfdevice.DeviceID.ProductId.ToString();
			this.serialNoValueLabel.Text = rfdevice.DeviceID.SerialNo.ToString();
		}
	}

	private void ClearDetails()
	{
		this.manufacturerIdValueLabel.Text = ResourceStrings.DecodeString(1055506660);
		this.productIdValueLabel.Text = ResourceStrings.DecodeString(1055506660);
		this.serialNoValueLabel.Text = ResourceStrings.DecodeString(1055506660);
	}

	public void LoadRfDevices(List<DeviceBase> devices)
	{
		this.deviceListBox.Items.Clear();
		foreach (DeviceBase deviceBase in devices)
		{
			if (deviceBase is RFDevice)
			{
				this.deviceListBox.Items.Add(deviceBase);
			}
		}
		// With no RF devices nothing gets selected, so the details are blanked here; otherwise
		// selecting index 0 fills them through OnDeviceListSelectedIndexChanged.
		if (this.deviceListBox.Items.Count == 0)
		{
			this.ClearDetails();
			return;
		}
		this.deviceListBox.SelectedIndex = 0;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.titleLabel = new AutoHeightLabel();
		this.descriptionLabel = new AutoHeightLabel();
		this.deviceListLabel = new AutoHeightLabel();
		this.detailsLabel = new AutoHeightLabel();
		this.deviceListBox = new DarkListBox();
		this.detailsPanel = new Panel();
		this.serialNoValueLabel = new Label();
		this.productIdValueLabel = new Label();
		this.manufacturerIdValueLabel = new Label();
		this.serialNoLabel = new Label();
		this.productIdLabel = new Label();
		this.manufacturerIdLabel = new Label();
		this.detailsPanel.SuspendLayout();
		base.SuspendLayout();
		this.titleLabel.AutoSize = true;
		this.titleLabel.Font = new Font(ResourceStrings.DecodeString(1055511794), 24f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.titleLabel.Location = new Point(60, 25);
		this.titleLabel.Name = ResourceStrings.DecodeString(1055513163);
		this.titleLabel.Size = new Size(139, 29);
		this.titleLabel.TabIndex = 0;
		this.titleLabel.Text = ResourceStrings.DecodeString(1055513163);
		this.descriptionLabel.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.descriptionLabel.Location = new Point(63, 60);
		this.descriptionLabel.Name = ResourceStrings.DecodeString(1055513182);
		this.descriptionLabel.Size = new Size(678, 19);
		this.descriptionLabel.TabIndex = 1;
		this.descriptionLabel.Text = ResourceStrings.DecodeString(1055513182);
		this.deviceListLabel.AutoSize = true;
		this.deviceListLabel.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.deviceListLabel.Location = new Point(61, 160);
		this.deviceListLabel.Name = ResourceStrings.DecodeString(1055514363);
		this.deviceListLabel.Size = new Size(84, 19);
		this.deviceListLabel.TabIndex = 2;
		this.deviceListLabel.Text = ResourceStrings.DecodeString(1055514363);
		this.detailsLabel.AutoSize = true;
		this.detailsLabel.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.detailsLabel.Location = new Point(321, 160);
		this.detailsLabel.Name = ResourceStrings.DecodeString(1055514313);
		this.detailsLabel.Size = new Size(108, 19);
		this.detailsLabel.TabIndex = 3;
		this.detailsLabel.Text = ResourceStrings.DecodeString(1055514313);
		this.deviceListBox.Font = new Font(ResourceStrings.DecodeString(1055511794), 15f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.deviceListBox.FormattingEnabled = true;
		this.deviceListBox.ItemHeight = 18;
		this.deviceListBox.Location = new Point(64, 192);
		this.deviceListBox.Name = ResourceStrings.DecodeString(1055514275);
		this.deviceListBox.Size = new Size(208, 292);
		this.deviceListBox.TabIndex = 4;
		this.deviceListBox.SelectedIndexChanged += new EventHandler(this.OnDeviceListSelectedIndexChanged);
		this.detailsPanel.BackColor = Color.DimGray;
		this.detailsPanel.Controls.Add(this.serialNoValueLabel);
		this.detailsPanel.Controls.Add(this.productIdValueLabel);
		this.detailsPanel.Controls.Add(this.manufacturerIdValueLabel);
		this.detailsPanel.Controls.Add(this.serialNoLabel);
		this.detailsPanel.Controls.Add(this.productIdLabel);
		this.detailsPanel.Controls.Add(this.manufacturerIdLabel);
		this.detailsPanel.Location = new Point(321, 192);
		this.detailsPanel.Name = ResourceStrings.DecodeString(1055514574);
		this.detailsPanel.Size = new Size(300, 155);
		this.detailsPanel.TabIndex = 6;
		this.serialNoValueLabel.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.serialNoValueLabel.ForeColor = Color.White;
		this.serialNoValueLabel.Location = new Point(163, 117);
		this.serialNoValueLabel.Name = ResourceStrings.DecodeString(1055507747);
		this.serialNoValueLabel.Size = new Size(125, 19);
		this.serialNoValueLabel.TabIndex = 5;
		this.serialNoValueLabel.Text = ResourceStrings.DecodeString(1055507747);
		this.productIdValueLabel.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.productIdValueLabel.ForeColor = Color.White;
		this.productIdValueLabel.Location = new Point(163, 65);
		this.productIdValueLabel.Name = ResourceStrings.DecodeString(1055507765);
		this.productIdValueLabel.Size = new Size(125, 19);
		this.productIdValueLabel.TabIndex = 4;
		this.productIdValueLabel.Text = ResourceStrings.DecodeString(1055507765);
		this.manufacturerIdValueLabel.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.manufacturerIdValueLabel.ForeColor = Color.White;
		this.manufacturerIdValueLabel.Location = new Point(163, 10);
		this.manufacturerIdValueLabel.Name = ResourceStrings.DecodeString(1055507727);
		this.manufacturerIdValueLabel.Size = new Size(125, 19);
		this.manufacturerIdValueLabel.TabIndex = 3;
		this.manufacturerIdValueLabel.Text = ResourceStrings.DecodeString(1055507727);
		this.serialNoLabel.AutoSize = true;
		this.serialNoLabel.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.serialNoLabel.ForeColor = Color.FromArgb(204, 204, 204);
		this.serialNoLabel.Location = new Point(6, 117);
		this.serialNoLabel.Name = ResourceStrings.DecodeString(1055507937);
		this.serialNoLabel.Size = new Size(77, 19);
		this.serialNoLabel.TabIndex = 2;
		this.serialNoLabel.Text = ResourceStrings.DecodeString(1055507937);
		this.productIdLabel.AutoSize = true;
		this.productIdLabel.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.productIdLabel.ForeColor = Color.FromArgb(204, 204, 204);
		this.productIdLabel.Location = new Point(6, 65);
		this.productIdLabel.Name = ResourceStrings.DecodeString(1055507959);
		this.productIdLabel.Size = new Size(78, 19);
		this.productIdLabel.TabIndex = 1;
		this.productIdLabel.Text = ResourceStrings.DecodeString(1055507959);
		this.manufacturerIdLabel.AutoSize = true;
		this.manufacturerIdLabel.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.manufacturerIdLabel.ForeColor = Color.FromArgb(204, 204, 204);
		this.manufacturerIdLabel.Location = new Point(6, 10);
		this.manufacturerIdLabel.Name = ResourceStrings.DecodeString(1055507909);
		this.manufacturerIdLabel.Size = new Size(83, 19);
		this.manufacturerIdLabel.TabIndex = 0;
		this.manufacturerIdLabel.Text = ResourceStrings.DecodeString(1055507909);
		base.AutoScaleDimensions = new SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.Controls.Add(this.detailsPanel);
		base.Controls.Add(this.deviceListBox);
		base.Controls.Add(this.detailsLabel);
		base.Controls.Add(this.deviceListLabel);
		base.Controls.Add(this.descriptionLabel);
		base.Controls.Add(this.titleLabel);
		base.Location = new Point(3, 2);
		base.Name = ResourceStrings.DecodeString(1055507931);
		base.Size = new Size(839, 552);
		this.detailsPanel.ResumeLayout(false);
		this.detailsPanel.PerformLayout();
		base.ResumeLayout(false);
		base.PerformLayout();
	}
}
