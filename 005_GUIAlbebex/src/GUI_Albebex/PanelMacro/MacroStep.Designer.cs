namespace GUI_Albebex.PanelMacro
{
    using ConfigTool_Lib;
    using ConfigTool_Lib.Keys;
    using System.Drawing;
    using System.Windows.Forms;
    partial class MacroStep : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private DarkComboBox cbDevice;
        private DarkComboBox cbCommand;
        private DarkComboBox cbRepeat;
        private DarkComboBox cbDelay;
        private AutoHeightLabel lbStepNumber;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.cbDelay = new DarkComboBox();
            this.cbRepeat = new DarkComboBox();
            this.cbCommand = new DarkComboBox();
            this.cbDevice = new DarkComboBox();
            this.lbStepNumber = new AutoHeightLabel();
            this.SuspendLayout();
            // 
            // cbDelay
            // 
            this.cbDelay.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbDelay.Font = new Font("Segoe UI", 15F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.cbDelay.ForeColor = Color.White;
            this.cbDelay.FormattingEnabled = true;
            this.cbDelay.SetSuppressMouseWheel(false);
            this.cbDelay.Location = new Point(608, 4);
            this.cbDelay.Name = "cbDelay";
            this.cbDelay.Size = new Size(65, 27);
            this.cbDelay.TabIndex = 8;
            this.cbDelay.SelectedIndexChanged += new global::System.EventHandler(this.cbDelay_SelectedIndexChanged);
            this.cbDelay.Click += new global::System.EventHandler(this.MacroStep_Click);
            // 
            // cbRepeat
            // 
            this.cbRepeat.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbRepeat.Font = new Font("Segoe UI", 15F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.cbRepeat.ForeColor = Color.White;
            this.cbRepeat.FormattingEnabled = true;
            this.cbRepeat.SetSuppressMouseWheel(false);
            this.cbRepeat.Location = new Point(539, 4);
            this.cbRepeat.Name = "cbRepeat";
            this.cbRepeat.Size = new Size(50, 27);
            this.cbRepeat.TabIndex = 7;
            this.cbRepeat.SelectedIndexChanged += new global::System.EventHandler(this.cbRepeat_SelectedIndexChanged);
            this.cbRepeat.Click += new global::System.EventHandler(this.MacroStep_Click);
            // 
            // cbCommand
            // 
            this.cbCommand.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbCommand.Font = new Font("Segoe UI", 15F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.cbCommand.ForeColor = Color.White;
            this.cbCommand.FormattingEnabled = true;
            this.cbCommand.SetSuppressMouseWheel(false);
            this.cbCommand.Location = new Point(305, 4);
            this.cbCommand.Name = "cbCommand";
            this.cbCommand.Size = new Size(208, 27);
            this.cbCommand.TabIndex = 6;
            this.cbCommand.SelectedIndexChanged += new global::System.EventHandler(this.cbCommand_SelectedIndexChanged);
            this.cbCommand.Click += new global::System.EventHandler(this.MacroStep_Click);
            // 
            // cbDevice
            // 
            this.cbDevice.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbDevice.Font = new Font("Segoe UI", 15F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.cbDevice.ForeColor = Color.White;
            this.cbDevice.FormattingEnabled = true;
            this.cbDevice.SetSuppressMouseWheel(true);
            this.cbDevice.Location = new Point(56, 4);
            this.cbDevice.Name = "cbDevice";
            this.cbDevice.Size = new Size(234, 27);
            this.cbDevice.TabIndex = 5;
            this.cbDevice.SelectedIndexChanged += new global::System.EventHandler(this.cbDevice_SelectedIndexChanged);
            this.cbDevice.Click += new global::System.EventHandler(this.MacroStep_Click);
            // 
            // lbStepNumber
            // 
            this.lbStepNumber.BackColor = Color.DimGray;
            this.lbStepNumber.Font = new Font("Segoe UI", 16F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.lbStepNumber.ForeColor = Color.White;
            this.lbStepNumber.Location = new Point(7, 4);
            this.lbStepNumber.MinimumSize = new Size(32, 25);
            this.lbStepNumber.Name = "lbStepNumber";
            this.lbStepNumber.Size = new Size(32, 25);
            this.lbStepNumber.TabIndex = 9;
            this.lbStepNumber.Text = "0";
            this.lbStepNumber.TextAlign = ContentAlignment.MiddleCenter;
            this.lbStepNumber.Paint += new PaintEventHandler(this.lbStepNumber_Paint);
            this.lbStepNumber.Click += new global::System.EventHandler(this.MacroStep_Click);
            // 
            // MacroStep
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Gray;
            this.Controls.Add(this.lbStepNumber);
            this.Controls.Add(this.cbDelay);
            this.Controls.Add(this.cbRepeat);
            this.Controls.Add(this.cbCommand);
            this.Controls.Add(this.cbDevice);
            this.Name = "MacroStep";
            this.Size = new Size(690, 32);
            this.Click += new global::System.EventHandler(this.MacroStep_Click);
            this.DragDrop += new DragEventHandler(this.CustomControl_DragDrop);
            this.DragOver += new DragEventHandler(this.CustomControl_DragOver);
            this.MouseDown += new MouseEventHandler(this.CustomControl_MouseDown);
            this.MouseMove += new MouseEventHandler(this.CustomControl_MouseMove);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
