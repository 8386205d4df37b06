sealed partial class DeviceMappingForm
{
    /// <summary> 
    /// 필수 디자이너 변수입니다.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// 사용 중인 모든 리소스를 정리합니다.
    /// </summary>
    /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
    protected override void Dispose( bool disposing )
    {
        if( disposing && ( components != null ) )
        {
            components.Dispose( );
        }
        base.Dispose( disposing );
    }

    #region 구성 요소 디자이너에서 생성한 코드

    /// <summary> 
    /// 디자이너 지원에 필요한 메서드입니다. 
    /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
    /// </summary>
    private void InitializeComponent()
    {
        this.pnlRFDevice = new System.Windows.Forms.Panel();
        this.lblFunction = new AutoHeightLabel();
        this.lblDevice = new AutoHeightLabel();
        this.lblButton = new AutoHeightLabel();
        this.lblTargetRFName = new AutoHeightLabel();
        this.lblTargetRF = new AutoHeightLabel();
        this.lblTargetRFButton = new AutoHeightLabel();
        this.pnlDevice = new System.Windows.Forms.Panel();
        this.txtDevice = new DarkTextBox();
        this.txtTargetRFName = new DarkTextBox();
        this.pnlMRKeys = new RemoteControlPanel();
        this.cmbBaseMacro = new DarkListBox();
        this.lblFunctionValue = new AutoHeightLabel();
        this.cmbTargetRF = new DarkComboBox();
        this.cmbBaseDevice = new DarkComboBox();
        this.btnReset = new ImageButton2();
        this.btnReload = new ImageButton2();
        this.lblMRKeyButton = new AutoHeightLabel();
        this.lblReload = new AutoHeightLabel();
        this.btnRestore = new ImageButton2();
        this.lblRestore = new AutoHeightLabel();
        this.lblRFMixName = new AutoHeightLabel();
        this.lblNoneRFDevice = new AutoHeightLabel();
        this.lblMixFunction = new AutoHeightLabel();
        this.pnlTargetRFSlot = new RemoteControlPanel();
        this.pnlRFDevice.SuspendLayout();
        this.pnlDevice.SuspendLayout();
        this.SuspendLayout();
        // 
        // pnlRFDevice
        // 
        this.pnlRFDevice.BackColor = System.Drawing.Color.DimGray;
        this.pnlRFDevice.Controls.Add(this.lblFunction);
        this.pnlRFDevice.Controls.Add(this.lblDevice);
        this.pnlRFDevice.Controls.Add(this.lblButton);
        this.pnlRFDevice.Controls.Add(this.lblTargetRFName);
        this.pnlRFDevice.Controls.Add(this.lblTargetRF);
        this.pnlRFDevice.Controls.Add(this.lblTargetRFButton);
        this.pnlRFDevice.Location = new System.Drawing.Point(581, 85);
        this.pnlRFDevice.Name = "pnlRFDevice";
        this.pnlRFDevice.Size = new System.Drawing.Size(227, 81);
        this.pnlRFDevice.TabIndex = 23;
        // 
        // lblFunction
        // 
        this.lblFunction.AutoSize = true;
        this.lblFunction.Font = new System.Drawing.Font("Cambria", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lblFunction.ForeColor = System.Drawing.Color.White;
        this.lblFunction.Location = new System.Drawing.Point(122, 53);
        this.lblFunction.Name = "lblFunction";
        this.lblFunction.Size = new System.Drawing.Size(79, 17);
        this.lblFunction.TabIndex = 5;
        this.lblFunction.Text = "lblFunction";
        // 
        // lblDevice
        // 
        this.lblDevice.AutoSize = true;
        this.lblDevice.Font = new System.Drawing.Font("Cambria", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lblDevice.ForeColor = System.Drawing.Color.White;
        this.lblDevice.Location = new System.Drawing.Point(122, 32);
        this.lblDevice.Name = "lblDevice";
        this.lblDevice.Size = new System.Drawing.Size(80, 17);
        this.lblDevice.TabIndex = 4;
        this.lblDevice.Text = "lblDevice";
        // 
        // lblButton
        // 
        this.lblButton.AutoSize = true;
        this.lblButton.Font = new System.Drawing.Font("Cambria", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lblButton.ForeColor = System.Drawing.Color.White;
        this.lblButton.Location = new System.Drawing.Point(122, 12);
        this.lblButton.Name = "lblButton";
        this.lblButton.Size = new System.Drawing.Size(66, 17);
        this.lblButton.TabIndex = 3;
        this.lblButton.Text = "lblButton";
        // 
        // lblTargetRFName
        // 
        this.lblTargetRFName.AutoSize = true;
        this.lblTargetRFName.Font = new System.Drawing.Font("Cambria", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lblTargetRFName.ForeColor = System.Drawing.Color.CornflowerBlue;
        this.lblTargetRFName.Location = new System.Drawing.Point(6, 53);
        this.lblTargetRFName.Name = "lblTargetRFName";
        this.lblTargetRFName.Size = new System.Drawing.Size(109, 17);
        this.lblTargetRFName.TabIndex = 2;
        this.lblTargetRFName.Text = "lblTargetRFName";
        // 
        // lblTargetRF
        // 
        this.lblTargetRF.AutoSize = true;
        this.lblTargetRF.Font = new System.Drawing.Font("Cambria", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lblTargetRF.ForeColor = System.Drawing.Color.Red;
        this.lblTargetRF.Location = new System.Drawing.Point(6, 32);
        this.lblTargetRF.Name = "lblTargetRF";
        this.lblTargetRF.Size = new System.Drawing.Size(110, 17);
        this.lblTargetRF.TabIndex = 1;
        this.lblTargetRF.Text = "lblTargetRF";
        // 
        // lblTargetRFButton
        // 
        this.lblTargetRFButton.AutoSize = true;
        this.lblTargetRFButton.Font = new System.Drawing.Font("Cambria", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lblTargetRFButton.ForeColor = System.Drawing.Color.White;
        this.lblTargetRFButton.Location = new System.Drawing.Point(7, 12);
        this.lblTargetRFButton.Name = "lblTargetRFButton";
        this.lblTargetRFButton.Size = new System.Drawing.Size(96, 17);
        this.lblTargetRFButton.TabIndex = 0;
        this.lblTargetRFButton.Text = "lblTargetRFButton";
        // 
        // pnlDevice
        // 
        this.pnlDevice.BackColor = System.Drawing.Color.DimGray;
        this.pnlDevice.Controls.Add(this.txtDevice);
        this.pnlDevice.Location = new System.Drawing.Point(581, 48);
        this.pnlDevice.Name = "pnlDevice";
        this.pnlDevice.Size = new System.Drawing.Size(227, 29);
        this.pnlDevice.TabIndex = 22;
        // 
        // txtDevice
        // 
        this.txtDevice.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.txtDevice.Font = new System.Drawing.Font("Cambria", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
        this.txtDevice.Location = new System.Drawing.Point(3, 4);
        this.txtDevice.Name = "txtDevice";
        this.txtDevice.Size = new System.Drawing.Size(221, 20);
        this.txtDevice.TabIndex = 0;
        this.txtDevice.Text = "txtDevice";
        this.txtDevice.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.txtDevice.TextChanged += new System.EventHandler(this.txtDevice_TextChanged);
        // 
        // txtTargetRFName
        // 
        this.txtTargetRFName.Font = new System.Drawing.Font("Cambria", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.txtTargetRFName.Location = new System.Drawing.Point(34, 3);
        this.txtTargetRFName.Name = "txtTargetRFName";
        this.txtTargetRFName.ReadOnly = true;
        this.txtTargetRFName.Size = new System.Drawing.Size(217, 26);
        this.txtTargetRFName.TabIndex = 35;
        // 
        // pnlMRKeys
        // 
        this.pnlMRKeys.Location = new System.Drawing.Point(314, 85);
        this.pnlMRKeys.Name = "pnlMRKeys";
        this.pnlMRKeys.Size = new System.Drawing.Size(145, 465);
        this.pnlMRKeys.TabIndex = 18;
        this.pnlMRKeys.AddDragEnded(new RemoteControlPanel.DragEndedHandler(this.OnDragEnded));
        this.pnlMRKeys.AddKeyClicked(new RemoteControlPanel.KeyClickHandler(this.OnSelectedMRKeyChanged));
        // 
        // cmbBaseMacro
        // 
        this.cmbBaseMacro.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.cmbBaseMacro.Font = new System.Drawing.Font("Cambria", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.cmbBaseMacro.FormattingEnabled = true;
        this.cmbBaseMacro.ItemHeight = 17;
        this.cmbBaseMacro.Location = new System.Drawing.Point(311, 154);
        this.cmbBaseMacro.Name = "cmbBaseMacro";
        this.cmbBaseMacro.Size = new System.Drawing.Size(217, 272);
        this.cmbBaseMacro.TabIndex = 34;
        this.cmbBaseMacro.SelectedIndexChanged += new System.EventHandler(this.HandleSelectedMacroChanged);
        this.cmbBaseMacro.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HandleMacroDown);
        this.cmbBaseMacro.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HandleMacroMove);
        // 
        // lblFunctionValue
        // 
        this.lblFunctionValue.AutoSize = true;
        this.lblFunctionValue.Font = new System.Drawing.Font("Cambria", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
        this.lblFunctionValue.ForeColor = System.Drawing.Color.DarkRed;
        this.lblFunctionValue.Location = new System.Drawing.Point(467, 535);
        this.lblFunctionValue.Name = "lblFunctionValue";
        this.lblFunctionValue.Size = new System.Drawing.Size(112, 19);
        this.lblFunctionValue.TabIndex = 32;
        this.lblFunctionValue.Text = "lblFunctionValue";
        this.lblFunctionValue.Visible = false;
        // 
        // cmbTargetRF
        // 
        this.cmbTargetRF.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbTargetRF.Font = new System.Drawing.Font("Cambria", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.cmbTargetRF.ForeColor = System.Drawing.Color.White;
        this.cmbTargetRF.FormattingEnabled = true;
        this.cmbTargetRF.SetSuppressMouseWheel(false);
        this.cmbTargetRF.Location = new System.Drawing.Point(311, 48);
        this.cmbTargetRF.Name = "cmbTargetRF";
        this.cmbTargetRF.Size = new System.Drawing.Size(217, 27);
        this.cmbTargetRF.TabIndex = 31;
        this.cmbTargetRF.SelectedIndexChanged += new System.EventHandler(this.HandleCmbTargetRF);
        // 
        // cmbBaseDevice
        // 
        this.cmbBaseDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbBaseDevice.Font = new System.Drawing.Font("Cambria", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.cmbBaseDevice.ForeColor = System.Drawing.Color.White;
        this.cmbBaseDevice.FormattingEnabled = true;
        this.cmbBaseDevice.SetSuppressMouseWheel(false);
        this.cmbBaseDevice.Location = new System.Drawing.Point(34, 48);
        this.cmbBaseDevice.Name = "cmbBaseDevice";
        this.cmbBaseDevice.Size = new System.Drawing.Size(217, 27);
        this.cmbBaseDevice.TabIndex = 30;
        this.cmbBaseDevice.SelectedIndexChanged += new System.EventHandler(this.HandleCmbBaseDevice);
        // 
        // btnReset
        // 
        this.btnReset.FlatAppearance.BorderSize = 0;
        this.btnReset.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
        this.btnReset.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
        this.btnReset.Font = new System.Drawing.Font("Cambria", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.btnReset.ForeColor = System.Drawing.Color.White;
        this.btnReset.Location = new System.Drawing.Point(581, 471);
        this.btnReset.Name = "btnReset";
        this.btnReset.Size = new System.Drawing.Size(142, 36);
        this.btnReset.TabIndex = 29;
        this.btnReset.Text = "btnReset";
        this.btnReset.SetToggleMode(false);
        this.btnReset.SetChecked(false);
        this.btnReset.Click += new System.EventHandler(this.HandleBtnReset);
        // 
        // btnReload
        // 
        this.btnReload.FlatAppearance.BorderSize = 0;
        this.btnReload.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
        this.btnReload.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
        this.btnReload.Font = new System.Drawing.Font("Cambria", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.btnReload.ForeColor = System.Drawing.Color.White;
        this.btnReload.Location = new System.Drawing.Point(581, 353);
        this.btnReload.Name = "btnReload";
        this.btnReload.Size = new System.Drawing.Size(142, 36);
        this.btnReload.TabIndex = 28;
        this.btnReload.Text = "btnReload";
        this.btnReload.SetToggleMode(false);
        this.btnReload.SetChecked(false);
        this.btnReload.Click += new System.EventHandler(this.HandleBtnReload);
        // 
        // lblMRKeyButton
        // 
        this.lblMRKeyButton.AutoSize = true;
        this.lblMRKeyButton.Font = new System.Drawing.Font("Cambria", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lblMRKeyButton.Location = new System.Drawing.Point(577, 449);
        this.lblMRKeyButton.Name = "lblMRKeyButton";
        this.lblMRKeyButton.Size = new System.Drawing.Size(102, 19);
        this.lblMRKeyButton.TabIndex = 27;
        this.lblMRKeyButton.Text = "lblMRKeyButton";
        // 
        // lblReload
        // 
        this.lblReload.AutoSize = true;
        this.lblReload.Font = new System.Drawing.Font("Cambria", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lblReload.Location = new System.Drawing.Point(577, 331);
        this.lblReload.Name = "lblReload";
        this.lblReload.Size = new System.Drawing.Size(127, 19);
        this.lblReload.TabIndex = 26;
        this.lblReload.Text = "lblReload";
        // 
        // btnRestore
        // 
        this.btnRestore.FlatAppearance.BorderSize = 0;
        this.btnRestore.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
        this.btnRestore.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
        this.btnRestore.Font = new System.Drawing.Font("Cambria", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.btnRestore.ForeColor = System.Drawing.Color.White;
        this.btnRestore.Location = new System.Drawing.Point(581, 231);
        this.btnRestore.Name = "btnRestore";
        this.btnRestore.Size = new System.Drawing.Size(142, 36);
        this.btnRestore.TabIndex = 25;
        this.btnRestore.Text = "btnRestore";
        this.btnRestore.SetToggleMode(true);
        this.btnRestore.SetChecked(false);
        // 
        // lblRestore
        // 
        this.lblRestore.AutoSize = true;
        this.lblRestore.Font = new System.Drawing.Font("Cambria", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lblRestore.Location = new System.Drawing.Point(577, 209);
        this.lblRestore.Name = "lblRestore";
        this.lblRestore.Size = new System.Drawing.Size(105, 19);
        this.lblRestore.TabIndex = 24;
        this.lblRestore.Text = "lblRestore";
        // 
        // lblRFMixName
        // 
        this.lblRFMixName.AutoSize = true;
        this.lblRFMixName.Font = new System.Drawing.Font("Cambria", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lblRFMixName.Location = new System.Drawing.Point(577, 26);
        this.lblRFMixName.Name = "lblRFMixName";
        this.lblRFMixName.Size = new System.Drawing.Size(58, 19);
        this.lblRFMixName.TabIndex = 21;
        this.lblRFMixName.Text = "lblRFMixName";
        // 
        // lblNoneRFDevice
        // 
        this.lblNoneRFDevice.AutoSize = true;
        this.lblNoneRFDevice.Font = new System.Drawing.Font("Cambria", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lblNoneRFDevice.Location = new System.Drawing.Point(307, 26);
        this.lblNoneRFDevice.Name = "lblRFDevice";
        this.lblNoneRFDevice.Size = new System.Drawing.Size(130, 19);
        this.lblNoneRFDevice.TabIndex = 20;
        this.lblNoneRFDevice.Text = "lblRFDevice";
        // 
        // lblMixFunction
        // 
        this.lblMixFunction.AutoSize = true;
        this.lblMixFunction.Font = new System.Drawing.Font("Cambria", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lblMixFunction.Location = new System.Drawing.Point(30, 26);
        this.lblMixFunction.Name = "lblBaseDevice";
        this.lblMixFunction.Size = new System.Drawing.Size(109, 19);
        this.lblMixFunction.TabIndex = 19;
        this.lblMixFunction.Text = "lblBaseDevice";
        // 
        // pnlTargetRFSlot
        // 
        this.pnlTargetRFSlot.Location = new System.Drawing.Point(37, 85);
        this.pnlTargetRFSlot.Name = "pnlTargetRFSlot";
        this.pnlTargetRFSlot.Size = new System.Drawing.Size(145, 465);
        this.pnlTargetRFSlot.TabIndex = 17;
        this.pnlTargetRFSlot.AddKeyClicked(new RemoteControlPanel.KeyClickHandler(this.OnSourceMRKeyChanged));
        this.pnlTargetRFSlot.AddKeyDropped(new RemoteControlPanel.KeyDropHandler(this.OnMappingSet));
        this.pnlTargetRFSlot.AddDeviceDropped(new RemoteControlPanel.DeviceDropHandler(this.OnMappingSet));
        // 
        // ConfigurationNoneRF
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.txtTargetRFName);
        this.Controls.Add(this.pnlMRKeys);
        this.Controls.Add(this.cmbBaseMacro);
        this.Controls.Add(this.lblFunctionValue);
        this.Controls.Add(this.cmbTargetRF);
        this.Controls.Add(this.cmbBaseDevice);
        this.Controls.Add(this.btnReset);
        this.Controls.Add(this.btnReload);
        this.Controls.Add(this.lblMRKeyButton);
        this.Controls.Add(this.lblReload);
        this.Controls.Add(this.btnRestore);
        this.Controls.Add(this.lblRestore);
        this.Controls.Add(this.pnlRFDevice);
        this.Controls.Add(this.pnlDevice);
        this.Controls.Add(this.lblRFMixName);
        this.Controls.Add(this.lblNoneRFDevice);
        this.Controls.Add(this.lblMixFunction);
        this.Controls.Add(this.pnlTargetRFSlot);
        this.Name = "ConfigurationNoneRF";
        this.Size = new System.Drawing.Size(839, 580);
        this.pnlRFDevice.ResumeLayout(false);
        this.pnlRFDevice.PerformLayout();
        this.pnlDevice.ResumeLayout(false);
        this.pnlDevice.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion

    private ImageButton2 btnReset;
    private ImageButton2 btnReload;
    private AutoHeightLabel lblMRKeyButton;
    private AutoHeightLabel lblReload;
    private ImageButton2 btnRestore;
    private AutoHeightLabel lblRestore;
    private System.Windows.Forms.Panel pnlRFDevice;
    private AutoHeightLabel lblFunction;
    private AutoHeightLabel lblDevice;
    private AutoHeightLabel lblButton;
    private AutoHeightLabel lblTargetRFName;
    private AutoHeightLabel lblTargetRF;
    private AutoHeightLabel lblTargetRFButton;
    private System.Windows.Forms.Panel pnlDevice;
    private DarkTextBox txtDevice;
    private AutoHeightLabel lblRFMixName;
    private AutoHeightLabel lblNoneRFDevice;
    private AutoHeightLabel lblMixFunction;
    private RemoteControlPanel pnlMRKeys;
    private RemoteControlPanel pnlTargetRFSlot;
    private DarkComboBox cmbBaseDevice;
    private DarkComboBox cmbTargetRF;
    private AutoHeightLabel lblFunctionValue;
    private DarkListBox cmbBaseMacro;
    private DarkTextBox txtTargetRFName;
}
