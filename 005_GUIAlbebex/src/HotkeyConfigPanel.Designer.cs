partial class HotkeyConfigPanel
{
    /// <summary> 
    /// 設計工具所需的變數。
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// 清除任何使用中的資源。
    /// </summary>
    /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region 元件設計工具產生的程式碼

    /// <summary> 
    /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
    /// 這個方法的內容。
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HotkeyConfigPanel));
        panelHotkey = new System.Windows.Forms.Panel();
        P3Panel = new System.Windows.Forms.Panel();
        P3select_1 = new System.Windows.Forms.Label();
        P3select = new System.Windows.Forms.Label();
        P3None = new System.Windows.Forms.Label();
        P2Panel = new System.Windows.Forms.Panel();
        P2select_1 = new System.Windows.Forms.Label();
        P2select = new System.Windows.Forms.Label();
        P2None = new System.Windows.Forms.Label();
        P1Panel = new System.Windows.Forms.Panel();
        P1select_1 = new System.Windows.Forms.Label();
        P1select = new System.Windows.Forms.Label();
        P1None = new System.Windows.Forms.Label();
        P4Panel = new System.Windows.Forms.Panel();
        P4select_1 = new System.Windows.Forms.Label();
        P4select = new System.Windows.Forms.Label();
        P4None = new System.Windows.Forms.Label();
        panelDeviceSplit = new System.Windows.Forms.PictureBox();
        ListBoxDevice = new DarkListBox();
        txtRenameZone = new DarkTextBox();
        comboBoxZone = new DarkComboBox();
        labelZoneSelect = new AutoHeightLabel();
        labelTitle = new AutoHeightLabel();
        labelHotkeyZone = new AutoHeightLabel();
        btnSave = new ImageButton2();
        labelHotkeys = new AutoHeightLabel();
        labelRenameZone = new AutoHeightLabel();
        panelHotkey.SuspendLayout();
        P3Panel.SuspendLayout();
        P2Panel.SuspendLayout();
        P1Panel.SuspendLayout();
        P4Panel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)panelDeviceSplit).BeginInit();
        this.SuspendLayout();
        // 
        // panelHotkey
        // 
        panelHotkey.BackColor = System.Drawing.Color.DimGray;
        panelHotkey.Controls.Add(P3Panel);
        panelHotkey.Controls.Add(P2Panel);
        panelHotkey.Controls.Add(P1Panel);
        panelHotkey.Controls.Add(P4Panel);
        panelHotkey.Location = new System.Drawing.Point(65, 193);
        panelHotkey.Name = "panelHotkey";
        panelHotkey.Size = new System.Drawing.Size(208, 165);
        panelHotkey.TabIndex = 6;
        // 
        // P3Panel
        // 
        P3Panel.AllowDrop = true;
        P3Panel.Controls.Add(P3select_1);
        P3Panel.Controls.Add(P3select);
        P3Panel.Controls.Add(P3None);
        P3Panel.Location = new System.Drawing.Point(0, 129);
        P3Panel.Name = "P3Panel";
        P3Panel.Size = new System.Drawing.Size(207, 26);
        P3Panel.TabIndex = 1;
        P3Panel.DragDrop += new System.Windows.Forms.DragEventHandler(OnHotkeyDragDrop);
        P3Panel.DragOver += new System.Windows.Forms.DragEventHandler(OnHotkeyDragOver);
        P3Panel.MouseDown += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseDown);
        P3Panel.MouseMove += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseMove);
        // 
        // P3select_1
        // 
        P3select_1.AllowDrop = true;
        P3select_1.AutoSize = true;
        P3select_1.Font = new System.Drawing.Font("Microsoft YaHei UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        P3select_1.ForeColor = System.Drawing.Color.White;
        P3select_1.Location = new System.Drawing.Point(73, 4);
        P3select_1.Name = "P3select_1";
        P3select_1.Size = new System.Drawing.Size(87, 19);
        P3select_1.TabIndex = 3;
        P3select_1.Text = "P3select_1";
        P3select_1.DragDrop += new System.Windows.Forms.DragEventHandler(OnHotkeyDragDrop);
        P3select_1.DragOver += new System.Windows.Forms.DragEventHandler(OnHotkeyDragOver);
        P3select_1.MouseDown += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseDown);
        P3select_1.MouseMove += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseMove);
        // 
        // P3select
        // 
        P3select.AllowDrop = true;
        P3select.AutoSize = true;
        P3select.Font = new System.Drawing.Font("Microsoft YaHei UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        P3select.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(165)))), ((int)(((byte)(240)))));
        P3select.Location = new System.Drawing.Point(53, 4);
        P3select.Name = "P3select";
        P3select.Size = new System.Drawing.Size(23, 19);
        P3select.TabIndex = 2;
        P3select.Text = "P3";
        P3select.DragDrop += new System.Windows.Forms.DragEventHandler(OnHotkeyDragDrop);
        P3select.DragOver += new System.Windows.Forms.DragEventHandler(OnHotkeyDragOver);
        P3select.MouseDown += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseDown);
        P3select.MouseMove += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseMove);
        // 
        // P3None
        // 
        P3None.AllowDrop = true;
        P3None.AutoSize = true;
        P3None.Font = new System.Drawing.Font("Microsoft YaHei UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        P3None.ForeColor = System.Drawing.Color.White;
        P3None.Location = new System.Drawing.Point(4, 4);
        P3None.Name = "P3None";
        P3None.Size = new System.Drawing.Size(53, 19);
        P3None.TabIndex = 1;
        P3None.Text = "Hotkey";
        P3None.DragDrop += new System.Windows.Forms.DragEventHandler(OnHotkeyDragDrop);
        P3None.DragOver += new System.Windows.Forms.DragEventHandler(OnHotkeyDragOver);
        P3None.MouseDown += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseDown);
        P3None.MouseMove += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseMove);
        // 
        // P2Panel
        // 
        P2Panel.AllowDrop = true;
        P2Panel.Controls.Add(P2select_1);
        P2Panel.Controls.Add(P2select);
        P2Panel.Controls.Add(P2None);
        P2Panel.Location = new System.Drawing.Point(0, 90);
        P2Panel.Name = "P2Panel";
        P2Panel.Size = new System.Drawing.Size(207, 26);
        P2Panel.TabIndex = 1;
        P2Panel.DragDrop += new System.Windows.Forms.DragEventHandler(OnHotkeyDragDrop);
        P2Panel.DragOver += new System.Windows.Forms.DragEventHandler(OnHotkeyDragOver);
        P2Panel.MouseDown += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseDown);
        P2Panel.MouseMove += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseMove);
        // 
        // P2select_1
        // 
        P2select_1.AllowDrop = true;
        P2select_1.AutoSize = true;
        P2select_1.Font = new System.Drawing.Font("Microsoft YaHei UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        P2select_1.ForeColor = System.Drawing.Color.White;
        P2select_1.Location = new System.Drawing.Point(73, 4);
        P2select_1.Name = "P2select_1";
        P2select_1.Size = new System.Drawing.Size(86, 19);
        P2select_1.TabIndex = 3;
        P2select_1.Text = "P2select_1";
        P2select_1.DragDrop += new System.Windows.Forms.DragEventHandler(OnHotkeyDragDrop);
        P2select_1.DragOver += new System.Windows.Forms.DragEventHandler(OnHotkeyDragOver);
        P2select_1.MouseDown += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseDown);
        P2select_1.MouseMove += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseMove);
        // 
        // P2select
        // 
        P2select.AllowDrop = true;
        P2select.AutoSize = true;
        P2select.Font = new System.Drawing.Font("Microsoft YaHei UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        P2select.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(165)))), ((int)(((byte)(240)))));
        P2select.Location = new System.Drawing.Point(53, 4);
        P2select.Name = "P2select";
        P2select.Size = new System.Drawing.Size(22, 19);
        P2select.TabIndex = 2;
        P2select.Text = "P2";
        P2select.DragDrop += new System.Windows.Forms.DragEventHandler(OnHotkeyDragDrop);
        P2select.DragOver += new System.Windows.Forms.DragEventHandler(OnHotkeyDragOver);
        P2select.MouseDown += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseDown);
        P2select.MouseMove += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseMove);
        // 
        // P2None
        // 
        P2None.AllowDrop = true;
        P2None.AutoSize = true;
        P2None.Font = new System.Drawing.Font("Microsoft YaHei UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        P2None.ForeColor = System.Drawing.Color.White;
        P2None.Location = new System.Drawing.Point(4, 4);
        P2None.Name = "P2None";
        P2None.Size = new System.Drawing.Size(53, 19);
        P2None.TabIndex = 1;
        P2None.Text = "Hotkey";
        P2None.DragDrop += new System.Windows.Forms.DragEventHandler(OnHotkeyDragDrop);
        P2None.DragOver += new System.Windows.Forms.DragEventHandler(OnHotkeyDragOver);
        P2None.MouseDown += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseDown);
        P2None.MouseMove += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseMove);
        // 
        // P1Panel
        // 
        P1Panel.AllowDrop = true;
        P1Panel.Controls.Add(P1select_1);
        P1Panel.Controls.Add(P1select);
        P1Panel.Controls.Add(P1None);
        P1Panel.Location = new System.Drawing.Point(0, 50);
        P1Panel.Name = "P1Panel";
        P1Panel.Size = new System.Drawing.Size(207, 26);
        P1Panel.TabIndex = 1;
        P1Panel.DragDrop += new System.Windows.Forms.DragEventHandler(OnHotkeyDragDrop);
        P1Panel.DragOver += new System.Windows.Forms.DragEventHandler(OnHotkeyDragOver);
        P1Panel.MouseDown += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseDown);
        P1Panel.MouseMove += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseMove);
        // 
        // P1select_1
        // 
        P1select_1.AllowDrop = true;
        P1select_1.AutoSize = true;
        P1select_1.Font = new System.Drawing.Font("Microsoft YaHei UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        P1select_1.ForeColor = System.Drawing.Color.White;
        P1select_1.Location = new System.Drawing.Point(73, 4);
        P1select_1.Name = "P1select_1";
        P1select_1.Size = new System.Drawing.Size(86, 19);
        P1select_1.TabIndex = 3;
        P1select_1.Text = "P1select_1";
        P1select_1.DragDrop += new System.Windows.Forms.DragEventHandler(OnHotkeyDragDrop);
        P1select_1.DragOver += new System.Windows.Forms.DragEventHandler(OnHotkeyDragOver);
        P1select_1.MouseDown += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseDown);
        P1select_1.MouseMove += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseMove);
        // 
        // P1select
        // 
        P1select.AllowDrop = true;
        P1select.AutoSize = true;
        P1select.Font = new System.Drawing.Font("Microsoft YaHei UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        P1select.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(165)))), ((int)(((byte)(240)))));
        P1select.Location = new System.Drawing.Point(53, 4);
        P1select.Name = "P1select";
        P1select.Size = new System.Drawing.Size(22, 19);
        P1select.TabIndex = 2;
        P1select.Text = "P1";
        P1select.DragDrop += new System.Windows.Forms.DragEventHandler(OnHotkeyDragDrop);
        P1select.DragOver += new System.Windows.Forms.DragEventHandler(OnHotkeyDragOver);
        P1select.MouseDown += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseDown);
        P1select.MouseMove += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseMove);
        // 
        // P1None
        // 
        P1None.AllowDrop = true;
        P1None.AutoSize = true;
        P1None.Font = new System.Drawing.Font("Microsoft YaHei UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        P1None.ForeColor = System.Drawing.Color.White;
        P1None.Location = new System.Drawing.Point(4, 4);
        P1None.Name = "P1None";
        P1None.Size = new System.Drawing.Size(53, 19);
        P1None.TabIndex = 1;
        P1None.Text = "Hotkey";
        P1None.DragDrop += new System.Windows.Forms.DragEventHandler(OnHotkeyDragDrop);
        P1None.DragOver += new System.Windows.Forms.DragEventHandler(OnHotkeyDragOver);
        P1None.MouseDown += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseDown);
        P1None.MouseMove += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseMove);
        // 
        // P4Panel
        // 
        P4Panel.AllowDrop = true;
        P4Panel.Controls.Add(P4select_1);
        P4Panel.Controls.Add(P4select);
        P4Panel.Controls.Add(P4None);
        P4Panel.Location = new System.Drawing.Point(0, 9);
        P4Panel.Name = "P4Panel";
        P4Panel.Size = new System.Drawing.Size(207, 26);
        P4Panel.TabIndex = 0;
        P4Panel.DragDrop += new System.Windows.Forms.DragEventHandler(OnHotkeyDragDrop);
        P4Panel.DragOver += new System.Windows.Forms.DragEventHandler(OnHotkeyDragOver);
        P4Panel.MouseDown += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseDown);
        P4Panel.MouseMove += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseMove);
        // 
        // P4select_1
        // 
        P4select_1.AllowDrop = true;
        P4select_1.AutoSize = true;
        P4select_1.Font = new System.Drawing.Font("Microsoft YaHei UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        P4select_1.ForeColor = System.Drawing.Color.White;
        P4select_1.Location = new System.Drawing.Point(73, 4);
        P4select_1.Name = "P4select_1";
        P4select_1.Size = new System.Drawing.Size(86, 19);
        P4select_1.TabIndex = 2;
        P4select_1.Text = "P4select_1";
        P4select_1.DragDrop += new System.Windows.Forms.DragEventHandler(OnHotkeyDragDrop);
        P4select_1.DragOver += new System.Windows.Forms.DragEventHandler(OnHotkeyDragOver);
        P4select_1.MouseDown += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseDown);
        P4select_1.MouseMove += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseMove);
        // 
        // P4select
        // 
        P4select.AllowDrop = true;
        P4select.AutoSize = true;
        P4select.Font = new System.Drawing.Font("Microsoft YaHei UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        P4select.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(165)))), ((int)(((byte)(240)))));
        P4select.Location = new System.Drawing.Point(53, 4);
        P4select.Name = "P4select";
        P4select.Size = new System.Drawing.Size(22, 19);
        P4select.TabIndex = 1;
        P4select.Text = "P4";
        P4select.DragDrop += new System.Windows.Forms.DragEventHandler(OnHotkeyDragDrop);
        P4select.DragOver += new System.Windows.Forms.DragEventHandler(OnHotkeyDragOver);
        P4select.MouseDown += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseDown);
        P4select.MouseMove += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseMove);
        // 
        // P4None
        // 
        P4None.AllowDrop = true;
        P4None.AutoSize = true;
        P4None.Font = new System.Drawing.Font("Microsoft YaHei UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        P4None.ForeColor = System.Drawing.Color.White;
        P4None.Location = new System.Drawing.Point(4, 4);
        P4None.Name = "P4None";
        P4None.Size = new System.Drawing.Size(53, 19);
        P4None.TabIndex = 0;
        P4None.Text = "Hotkey";
        P4None.DragDrop += new System.Windows.Forms.DragEventHandler(OnHotkeyDragDrop);
        P4None.DragOver += new System.Windows.Forms.DragEventHandler(OnHotkeyDragOver);
        P4None.MouseDown += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseDown);
        P4None.MouseMove += new System.Windows.Forms.MouseEventHandler(OnHotkeyMouseMove);
        // 
        // panelDeviceSplit
        // 
        panelDeviceSplit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        panelDeviceSplit.Image = ImageResources.BitmapResource31();
        panelDeviceSplit.Location = new System.Drawing.Point(65, 370);
        panelDeviceSplit.Name = "panelDeviceSplit";
        panelDeviceSplit.Size = new System.Drawing.Size(208, 165);
        panelDeviceSplit.TabIndex = 10;
        panelDeviceSplit.TabStop = false;
        // 
        // ListBoxDevice
        // 
        ListBoxDevice.AllowDrop = true;
        ListBoxDevice.BorderStyle = System.Windows.Forms.BorderStyle.None;
        ListBoxDevice.Font = new System.Drawing.Font("Microsoft YaHei UI", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        ListBoxDevice.FormattingEnabled = true;
        ListBoxDevice.ItemHeight = 17;
        ListBoxDevice.Location = new System.Drawing.Point(323, 192);
        ListBoxDevice.Name = "ListBoxDevice";
        ListBoxDevice.Size = new System.Drawing.Size(208, 170);
        ListBoxDevice.TabIndex = 13;
        ListBoxDevice.DragDrop += new System.Windows.Forms.DragEventHandler(OnDeviceDragDrop);
        ListBoxDevice.DragOver += new System.Windows.Forms.DragEventHandler(OnDeviceDragOver);
        ListBoxDevice.MouseDown += new System.Windows.Forms.MouseEventHandler(OnDeviceMouseDown);
        ListBoxDevice.MouseMove += new System.Windows.Forms.MouseEventHandler(OnDeviceMouseMove);
        // 
        // txtRenameZone
        // 
        txtRenameZone.Font = new System.Drawing.Font("Microsoft YaHei UI", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        txtRenameZone.Location = new System.Drawing.Point(321, 89);
        txtRenameZone.Name = "txtRenameZone";
        txtRenameZone.Size = new System.Drawing.Size(208, 26);
        txtRenameZone.TabIndex = 12;
        txtRenameZone.TextChanged += new System.EventHandler(OnTextChanged);
        // 
        // comboBoxZone
        // 
        comboBoxZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        comboBoxZone.Font = new System.Drawing.Font("Microsoft YaHei UI", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        comboBoxZone.ForeColor = System.Drawing.Color.White;
        comboBoxZone.FormattingEnabled = true;
        comboBoxZone.SetSuppressMouseWheel(false);
        comboBoxZone.Location = new System.Drawing.Point(65, 89);
        comboBoxZone.Name = "comboBoxZone";
        comboBoxZone.Size = new System.Drawing.Size(208, 27);
        comboBoxZone.TabIndex = 11;
        comboBoxZone.SelectedIndexChanged += new System.EventHandler(OnZoneTextChanged);
        // 
        // labelZoneSelect
        // 
        labelZoneSelect.AutoSize = true;
        labelZoneSelect.Font = new System.Drawing.Font("Microsoft YaHei UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        labelZoneSelect.Location = new System.Drawing.Point(321, 160);
        labelZoneSelect.Name = "labelZoneSelect";
        labelZoneSelect.Size = new System.Drawing.Size(84, 19);
        labelZoneSelect.TabIndex = 9;
        labelZoneSelect.Text = "labelZoneSelect";
        // 
        // labelTitle
        // 
        labelTitle.AutoSize = true;
        labelTitle.Font = new System.Drawing.Font("Microsoft YaHei UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        labelTitle.Location = new System.Drawing.Point(61, 64);
        labelTitle.Name = "labelTitle";
        labelTitle.Size = new System.Drawing.Size(65, 19);
        labelTitle.TabIndex = 8;
        labelTitle.Text = "labelTitle";
        // 
        // labelHotkeyZone
        // 
        labelHotkeyZone.AutoSize = true;
        labelHotkeyZone.Font = new System.Drawing.Font("Microsoft YaHei UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        labelHotkeyZone.Location = new System.Drawing.Point(61, 160);
        labelHotkeyZone.Name = "labelHotkeyZone";
        labelHotkeyZone.Size = new System.Drawing.Size(85, 19);
        labelHotkeyZone.TabIndex = 5;
        labelHotkeyZone.Text = "Hotkey Zone";
        // 
        // btnSave
        // 
        btnSave.FlatAppearance.BorderSize = 0;
        btnSave.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
        btnSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
        btnSave.Font = new System.Drawing.Font("Microsoft YaHei UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        btnSave.Location = new System.Drawing.Point(582, 89);
        btnSave.Name = "btnSave";
        btnSave.Size = new System.Drawing.Size(142, 36);
        btnSave.TabIndex = 4;
        btnSave.Text = "btnSave";
        btnSave.SetToggleMode(false);
        btnSave.SetChecked(false);
        btnSave.Click += new System.EventHandler(OnRenameZone);
        // 
        // labelHotkeys
        // 
        labelHotkeys.AutoSize = true;
        labelHotkeys.Font = new System.Drawing.Font("Microsoft YaHei UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        labelHotkeys.Location = new System.Drawing.Point(321, 64);
        labelHotkeys.Name = "labelHotkeys";
        labelHotkeys.Size = new System.Drawing.Size(100, 19);
        labelHotkeys.TabIndex = 1;
        labelHotkeys.Text = "labelHotkeys";
        // 
        // labelRenameZone
        // 
        labelRenameZone.AutoSize = true;
        labelRenameZone.Font = new System.Drawing.Font("Microsoft YaHei UI", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        labelRenameZone.Location = new System.Drawing.Point(39, 25);
        labelRenameZone.Name = "labelRenameZone";
        labelRenameZone.Size = new System.Drawing.Size(139, 29);
        labelRenameZone.TabIndex = 0;
        labelRenameZone.Text = "labelRenameZone";
        //
        // HotkeyConfigPanel
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(ListBoxDevice);
        Controls.Add(txtRenameZone);
        Controls.Add(comboBoxZone);
        Controls.Add(panelDeviceSplit);
        Controls.Add(labelZoneSelect);
        Controls.Add(labelTitle);
        Controls.Add(panelHotkey);
        Controls.Add(labelHotkeyZone);
        Controls.Add(btnSave);
        Controls.Add(labelHotkeys);
        Controls.Add(labelRenameZone);
        Location = new System.Drawing.Point(3, 2);
        Name = "HotkeyConfigPanel";
        Size = new System.Drawing.Size(839, 552);
        panelHotkey.ResumeLayout(false);
        P3Panel.ResumeLayout(false);
        P3Panel.PerformLayout();
        P2Panel.ResumeLayout(false);
        P2Panel.PerformLayout();
        P1Panel.ResumeLayout(false);
        P1Panel.PerformLayout();
        P4Panel.ResumeLayout(false);
        P4Panel.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)panelDeviceSplit).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Panel panelHotkey;
    private System.Windows.Forms.Panel P3Panel;
    private System.Windows.Forms.Panel P2Panel;
    private System.Windows.Forms.Panel P1Panel;
    private System.Windows.Forms.Panel P4Panel;
    private System.Windows.Forms.Label P3select;
    private System.Windows.Forms.Label P3None;
    private System.Windows.Forms.Label P2select;
    private System.Windows.Forms.Label P2None;
    private System.Windows.Forms.Label P1select;
    private System.Windows.Forms.Label P1None;
    private System.Windows.Forms.Label P4select;
    private System.Windows.Forms.Label P4None;
    private System.Windows.Forms.PictureBox panelDeviceSplit;
    private DarkComboBox comboBoxZone;
    private AutoHeightLabel labelZoneSelect;
    private AutoHeightLabel labelRenameZone;
    private AutoHeightLabel labelHotkeys;
    private AutoHeightLabel labelTitle;
    private AutoHeightLabel labelHotkeyZone;
    private DarkTextBox txtRenameZone;
    private DarkListBox ListBoxDevice;
    private System.Windows.Forms.Label P3select_1;
    private System.Windows.Forms.Label P2select_1;
    private System.Windows.Forms.Label P1select_1;
    private System.Windows.Forms.Label P4select_1;
    private ImageButton2 btnSave;
}
