using System;
using System.Drawing;
using System.Windows.Forms;
using ConfigTool_Tools;

public sealed class IrDevicePanel : BasePanel
{
    private System.ComponentModel.IContainer components = null;
    private AutoHeightLabel titleLabel;
    private AutoHeightLabel descriptionLabel;
    private AutoHeightLabel deviceListLabel;
    private AutoHeightLabel deviceInfoLabel;
    private DarkListBox deviceListBox;
    private Panel detailsPanel;
    private Panel memoryPanel;
    private Label memoryCaptionLabel;
    private Label codeFormatCaptionLabel;
    private Label modelCaptionLabel;
    private Label typeCaptionLabel;
    private Label brandCaptionLabel;
    private Label deviceCountValueLabel;
    private Label freeMemoryValueLabel;
    private Label totalMemoryValueLabel;
    private Label deviceCountCaptionLabel;
    private Label freeMemoryCaptionLabel;
    private Label totalMemoryCaptionLabel;
    private Label memoryValueLabel;
    private Label codeFormatValueLabel;
    private Label modelValueLabel;
    private Label typeValueLabel;
    private Label brandValueLabel;
    public IrDevicePanel()
    {
        InitializeComponent();
        titleLabel.Text = LocalizedStrings.Text142();
        descriptionLabel.Text = LocalizedStrings.Text143();
        deviceInfoLabel.Text = LocalizedStrings.Text147();
        deviceListLabel.Text = LocalizedStrings.Text141();
        totalMemoryCaptionLabel.Text = LocalizedStrings.Text146();
        freeMemoryCaptionLabel.Text = LocalizedStrings.Text145();
        deviceCountCaptionLabel.Text = LocalizedStrings.Text144();
        brandCaptionLabel.Text = LocalizedStrings.Text148();
        modelCaptionLabel.Text = LocalizedStrings.Text150();
        typeCaptionLabel.Text = LocalizedStrings.Text152();
        codeFormatCaptionLabel.Text = LocalizedStrings.Text149();
        memoryCaptionLabel.Text = LocalizedStrings.Text151();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent()
    {
        titleLabel = new AutoHeightLabel();
        descriptionLabel = new AutoHeightLabel();
        deviceListLabel = new AutoHeightLabel();
        deviceInfoLabel = new AutoHeightLabel();
        deviceListBox = new DarkListBox();
        detailsPanel = new System.Windows.Forms.Panel();
        memoryValueLabel = new System.Windows.Forms.Label();
        codeFormatValueLabel = new System.Windows.Forms.Label();
        modelValueLabel = new System.Windows.Forms.Label();
        typeValueLabel = new System.Windows.Forms.Label();
        brandValueLabel = new System.Windows.Forms.Label();
        memoryCaptionLabel = new System.Windows.Forms.Label();
        codeFormatCaptionLabel = new System.Windows.Forms.Label();
        modelCaptionLabel = new System.Windows.Forms.Label();
        typeCaptionLabel = new System.Windows.Forms.Label();
        brandCaptionLabel = new System.Windows.Forms.Label();
        memoryPanel = new System.Windows.Forms.Panel();
        deviceCountValueLabel = new System.Windows.Forms.Label();
        freeMemoryValueLabel = new System.Windows.Forms.Label();
        totalMemoryValueLabel = new System.Windows.Forms.Label();
        deviceCountCaptionLabel = new System.Windows.Forms.Label();
        freeMemoryCaptionLabel = new System.Windows.Forms.Label();
        totalMemoryCaptionLabel = new System.Windows.Forms.Label();
        detailsPanel.SuspendLayout();
        memoryPanel.SuspendLayout();
        SuspendLayout();
        titleLabel.AutoSize = true;
        titleLabel.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 24f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)0);
        titleLabel.Location = new System.Drawing.Point(60, 25);
        titleLabel.Name = ResourceStrings.DecodeString(1055513163);
        titleLabel.Size = new System.Drawing.Size(139, 29);
        titleLabel.TabIndex = 0;
        titleLabel.Text = ResourceStrings.DecodeString(1055513163);
        descriptionLabel.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 16f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)0);
        descriptionLabel.Location = new System.Drawing.Point(63, 60);
        descriptionLabel.Name = ResourceStrings.DecodeString(1055513182);
        descriptionLabel.Size = new System.Drawing.Size(678, 19);
        descriptionLabel.TabIndex = 1;
        descriptionLabel.Text = ResourceStrings.DecodeString(1055513182);
        deviceListLabel.AutoSize = true;
        deviceListLabel.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 16f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)0);
        deviceListLabel.Location = new System.Drawing.Point(61, 160);
        deviceListLabel.Name = ResourceStrings.DecodeString(1055514363);
        deviceListLabel.Size = new System.Drawing.Size(84, 19);
        deviceListLabel.TabIndex = 2;
        deviceListLabel.Text = ResourceStrings.DecodeString(1055514363);
        deviceInfoLabel.AutoSize = true;
        deviceInfoLabel.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 16f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)0);
        deviceInfoLabel.Location = new System.Drawing.Point(321, 160);
        deviceInfoLabel.Name = ResourceStrings.DecodeString(1055514313);
        deviceInfoLabel.Size = new System.Drawing.Size(108, 19);
        deviceInfoLabel.TabIndex = 3;
        deviceInfoLabel.Text = ResourceStrings.DecodeString(1055514313);
        deviceListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        deviceListBox.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 15f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)0);
        deviceListBox.FormattingEnabled = true;
        deviceListBox.ItemHeight = 18;
        deviceListBox.Location = new System.Drawing.Point(64, 192);
        deviceListBox.Name = ResourceStrings.DecodeString(1055514275);
        deviceListBox.Size = new System.Drawing.Size(208, 270);
        deviceListBox.TabIndex = 4;
        deviceListBox.SelectedIndexChanged += new System.EventHandler(this.DeviceListBox_SelectedIndexChanged);
        detailsPanel.BackColor = System.Drawing.Color.DimGray;
        detailsPanel.Controls.Add(memoryValueLabel);
        detailsPanel.Controls.Add(codeFormatValueLabel);
        detailsPanel.Controls.Add(modelValueLabel);
        detailsPanel.Controls.Add(typeValueLabel);
        detailsPanel.Controls.Add(brandValueLabel);
        detailsPanel.Controls.Add(memoryCaptionLabel);
        detailsPanel.Controls.Add(codeFormatCaptionLabel);
        detailsPanel.Controls.Add(modelCaptionLabel);
        detailsPanel.Controls.Add(typeCaptionLabel);
        detailsPanel.Controls.Add(brandCaptionLabel);
        detailsPanel.Location = new System.Drawing.Point(321, 306);
        detailsPanel.Name = ResourceStrings.DecodeString(1055514289);
        detailsPanel.Size = new System.Drawing.Size(334, 156);
        detailsPanel.TabIndex = 5;
        memoryValueLabel.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 16f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)0);
        memoryValueLabel.ForeColor = System.Drawing.Color.White;
        memoryValueLabel.Location = new System.Drawing.Point(163, 122);
        memoryValueLabel.Name = ResourceStrings.DecodeString(1055514246);
        memoryValueLabel.Size = new System.Drawing.Size(168, 19);
        memoryValueLabel.TabIndex = 9;
        memoryValueLabel.Text = ResourceStrings.DecodeString(1055514246);
        codeFormatValueLabel.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 16f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)0);
        codeFormatValueLabel.ForeColor = System.Drawing.Color.White;
        codeFormatValueLabel.Location = new System.Drawing.Point(163, 95);
        codeFormatValueLabel.Name = ResourceStrings.DecodeString(1055514265);
        codeFormatValueLabel.Size = new System.Drawing.Size(168, 19);
        codeFormatValueLabel.TabIndex = 8;
        codeFormatValueLabel.Text = ResourceStrings.DecodeString(1055514265);
        modelValueLabel.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 16f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)0);
        modelValueLabel.ForeColor = System.Drawing.Color.White;
        modelValueLabel.Location = new System.Drawing.Point(163, 68);
        modelValueLabel.Name = ResourceStrings.DecodeString(1055514482);
        modelValueLabel.Size = new System.Drawing.Size(168, 19);
        modelValueLabel.TabIndex = 7;
        modelValueLabel.Text = ResourceStrings.DecodeString(1055514482);
        typeValueLabel.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 16f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)0);
        typeValueLabel.ForeColor = System.Drawing.Color.White;
        typeValueLabel.Location = new System.Drawing.Point(163, 40);
        typeValueLabel.Name = ResourceStrings.DecodeString(1055514437);
        typeValueLabel.Size = new System.Drawing.Size(168, 19);
        typeValueLabel.TabIndex = 6;
        typeValueLabel.Text = ResourceStrings.DecodeString(1055514437);
        brandValueLabel.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 16f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)0);
        brandValueLabel.ForeColor = System.Drawing.Color.White;
        brandValueLabel.Location = new System.Drawing.Point(163, 10);
        brandValueLabel.Name = ResourceStrings.DecodeString(1055514462);
        brandValueLabel.Size = new System.Drawing.Size(168, 19);
        brandValueLabel.TabIndex = 5;
        brandValueLabel.Text = ResourceStrings.DecodeString(1055514462);
        memoryCaptionLabel.AutoSize = true;
        memoryCaptionLabel.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 16f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)0);
        memoryCaptionLabel.ForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
        memoryCaptionLabel.Location = new System.Drawing.Point(6, 122);
        memoryCaptionLabel.Name = ResourceStrings.DecodeString(1055514416);
        memoryCaptionLabel.Size = new System.Drawing.Size(95, 19);
        memoryCaptionLabel.TabIndex = 4;
        memoryCaptionLabel.Text = ResourceStrings.DecodeString(1055514416);
        codeFormatCaptionLabel.AutoSize = true;
        codeFormatCaptionLabel.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 16f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)0);
        codeFormatCaptionLabel.ForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
        codeFormatCaptionLabel.Location = new System.Drawing.Point(6, 95);
        codeFormatCaptionLabel.Name = ResourceStrings.DecodeString(1055514375);
        codeFormatCaptionLabel.Size = new System.Drawing.Size(75, 19);
        codeFormatCaptionLabel.TabIndex = 3;
        codeFormatCaptionLabel.Text = ResourceStrings.DecodeString(1055514375);
        modelCaptionLabel.AutoSize = true;
        modelCaptionLabel.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 16f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)0);
        modelCaptionLabel.ForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
        modelCaptionLabel.Location = new System.Drawing.Point(6, 68);
        modelCaptionLabel.Name = ResourceStrings.DecodeString(1055514388);
        modelCaptionLabel.Size = new System.Drawing.Size(86, 19);
        modelCaptionLabel.TabIndex = 2;
        modelCaptionLabel.Text = ResourceStrings.DecodeString(1055514388);
        typeCaptionLabel.AutoSize = true;
        typeCaptionLabel.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 16f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)0);
        typeCaptionLabel.ForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
        typeCaptionLabel.Location = new System.Drawing.Point(6, 40);
        typeCaptionLabel.Name = ResourceStrings.DecodeString(1055514603);
        typeCaptionLabel.Size = new System.Drawing.Size(72, 19);
        typeCaptionLabel.TabIndex = 1;
        typeCaptionLabel.Text = ResourceStrings.DecodeString(1055514603);
        brandCaptionLabel.AutoSize = true;
        brandCaptionLabel.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 16f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)0);
        brandCaptionLabel.ForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
        brandCaptionLabel.Location = new System.Drawing.Point(6, 10);
        brandCaptionLabel.Name = ResourceStrings.DecodeString(1055514616);
        brandCaptionLabel.Size = new System.Drawing.Size(80, 19);
        brandCaptionLabel.TabIndex = 0;
        brandCaptionLabel.Text = ResourceStrings.DecodeString(1055514616);
        memoryPanel.BackColor = System.Drawing.Color.DimGray;
        memoryPanel.Controls.Add(deviceCountValueLabel);
        memoryPanel.Controls.Add(freeMemoryValueLabel);
        memoryPanel.Controls.Add(totalMemoryValueLabel);
        memoryPanel.Controls.Add(deviceCountCaptionLabel);
        memoryPanel.Controls.Add(freeMemoryCaptionLabel);
        memoryPanel.Controls.Add(totalMemoryCaptionLabel);
        memoryPanel.Location = new System.Drawing.Point(321, 192);
        memoryPanel.Name = ResourceStrings.DecodeString(1055514574);
        memoryPanel.Size = new System.Drawing.Size(334, 106);
        memoryPanel.TabIndex = 6;
        deviceCountValueLabel.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 16f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)0);
        deviceCountValueLabel.ForeColor = System.Drawing.Color.White;
        deviceCountValueLabel.Location = new System.Drawing.Point(163, 66);
        deviceCountValueLabel.Name = ResourceStrings.DecodeString(1055514528);
        deviceCountValueLabel.Size = new System.Drawing.Size(168, 19);
        deviceCountValueLabel.TabIndex = 5;
        deviceCountValueLabel.Text = ResourceStrings.DecodeString(1055514528);
        freeMemoryValueLabel.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 16f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)0);
        freeMemoryValueLabel.ForeColor = System.Drawing.Color.White;
        freeMemoryValueLabel.Location = new System.Drawing.Point(163, 38);
        freeMemoryValueLabel.Name = ResourceStrings.DecodeString(1055514498);
        freeMemoryValueLabel.Size = new System.Drawing.Size(168, 19);
        freeMemoryValueLabel.TabIndex = 4;
        freeMemoryValueLabel.Text = ResourceStrings.DecodeString(1055514498);
        totalMemoryValueLabel.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 16f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)0);
        totalMemoryValueLabel.ForeColor = System.Drawing.Color.White;
        totalMemoryValueLabel.Location = new System.Drawing.Point(163, 10);
        totalMemoryValueLabel.Name = ResourceStrings.DecodeString(1055514523);
        totalMemoryValueLabel.Size = new System.Drawing.Size(168, 19);
        totalMemoryValueLabel.TabIndex = 3;
        totalMemoryValueLabel.Text = ResourceStrings.DecodeString(1055514523);
        deviceCountCaptionLabel.AutoSize = true;
        deviceCountCaptionLabel.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 16f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)0);
        deviceCountCaptionLabel.ForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
        deviceCountCaptionLabel.Location = new System.Drawing.Point(6, 66);
        deviceCountCaptionLabel.Name = ResourceStrings.DecodeString(1055506549);
        deviceCountCaptionLabel.Size = new System.Drawing.Size(140, 19);
        deviceCountCaptionLabel.TabIndex = 2;
        deviceCountCaptionLabel.Text = ResourceStrings.DecodeString(1055506549);
        freeMemoryCaptionLabel.AutoSize = true;
        freeMemoryCaptionLabel.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 16f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)0);
        freeMemoryCaptionLabel.ForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
        freeMemoryCaptionLabel.Location = new System.Drawing.Point(6, 38);
        freeMemoryCaptionLabel.Name = ResourceStrings.DecodeString(1055506515);
        freeMemoryCaptionLabel.Size = new System.Drawing.Size(111, 19);
        freeMemoryCaptionLabel.TabIndex = 1;
        freeMemoryCaptionLabel.Text = ResourceStrings.DecodeString(1055506515);
        totalMemoryCaptionLabel.AutoSize = true;
        totalMemoryCaptionLabel.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 16f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)0);
        totalMemoryCaptionLabel.ForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
        totalMemoryCaptionLabel.Location = new System.Drawing.Point(6, 10);
        totalMemoryCaptionLabel.Name = ResourceStrings.DecodeString(1055506468);
        totalMemoryCaptionLabel.Size = new System.Drawing.Size(143, 19);
        totalMemoryCaptionLabel.TabIndex = 0;
        totalMemoryCaptionLabel.Text = ResourceStrings.DecodeString(1055506468);
        AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(memoryPanel);
        Controls.Add(detailsPanel);
        Controls.Add(deviceListBox);
        Controls.Add(deviceInfoLabel);
        Controls.Add(deviceListLabel);
        Controls.Add(descriptionLabel);
        Controls.Add(titleLabel);
        Location = new System.Drawing.Point(3, 2);
        Name = ResourceStrings.DecodeString(1055506434);
        Size = new System.Drawing.Size(841, 556);
        detailsPanel.ResumeLayout(false);
        detailsPanel.PerformLayout();
        memoryPanel.ResumeLayout(false);
        memoryPanel.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }

    private void DeviceListBox_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        if (deviceListBox.SelectedIndex != -1)
        {
            ConfigTool_Lib.Device.IRDevice irDevice = (ConfigTool_Lib.Device.IRDevice)deviceListBox.SelectedItem;
            brandValueLabel.Text = irDevice.Brand;
            typeValueLabel.Text = irDevice.Type;
            modelValueLabel.Text = irDevice.Model;
            codeFormatValueLabel.Text = irDevice.IrCodeFormat;
            memoryValueLabel.Text = irDevice.IrMemory.ToString() + ResourceStrings.DecodeString(1055506459);
        }
    }
    private void ClearDetails()
    {
        brandValueLabel.Text = ResourceStrings.DecodeString(1055506660);
        typeValueLabel.Text = ResourceStrings.DecodeString(1055506660);
        modelValueLabel.Text = ResourceStrings.DecodeString(1055506660);
        codeFormatValueLabel.Text = ResourceStrings.DecodeString(1055506660);
        memoryValueLabel.Text = ResourceStrings.DecodeString(1055506674);
    }
    public void LoadDevices(System.Collections.Generic.List<ConfigTool_Lib.Device.DeviceBase> devices, uint totalMemory, uint freeMemory)
    {
        deviceListBox.Items.Clear();
        foreach (ConfigTool_Lib.Device.DeviceBase dev in devices)
        {
            if (dev is ConfigTool_Lib.Device.IRDevice)
            {
                deviceListBox.Items.Add(dev);
            }
        }
        deviceCountValueLabel.Text = deviceListBox.Items.Count.ToString();
        totalMemoryValueLabel.Text = totalMemory.ToString() + ResourceStrings.DecodeString(1055506459);
        freeMemoryValueLabel.Text = freeMemory.ToString() + ResourceStrings.DecodeString(1055506459);
        if (deviceListBox.Items.Count == 0)
        {
            ClearDetails();
            return;
        }
        deviceListBox.SelectedIndex = 0;
    }
}
