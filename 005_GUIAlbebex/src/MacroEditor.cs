/*
 * Edits a single macro. LoadMacro or LoadNewMacro builds a working MacroDevice from the given
 * device and device list, then fills the name box, the step panel and the target-device combo.
 * After loading, checkCreateButton decides whether the create button is enabled. While isLoading
 * is set, handlers fired by those programmatic updates leave the ready flag alone. Later user
 * changes to the target device or the step count clear the flag, and a create click sets it and
 * hands the working macro to the registered MacroChangedHandlers.
 */
using ConfigTool_Lib.Device;
using ConfigTool_Lib.Keys;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class MacroEditor : BasePanel
{
	/// <summary>
	/// Listeners receive the editor's working macro, not the device object that was passed to
	/// LoadMacro.
	/// </summary>
	public delegate void MacroChangedHandler(MacroDevice activeMacro);

	/// <summary>
	/// In INITALIZE mode, tbMacroName_TextChanged keeps a fixed prefix at the start of the name. In
	/// PREDEV mode the text is left as typed.
	/// </summary>
	private enum EditMode
	{
		PREDEV,
		INITALIZE
	}

	private IContainer components;

	private AutoHeightLabel lbMacroName;

	private ImageButton2 btCreateMacro;

	private AutoHeightLabel lbMacroList;

	private MacroPanel macroPanel;

	private DarkTextBox tbMacroName;

	private DarkComboBox cbTargetDeviceSelect;

	private AutoHeightLabel lbSpacePassword;

	private AutoHeightLabel lbErrorMacroList;

	private AutoHeightLabel lbHeader1;

	private AutoHeightLabel lbHeader2;

	private AutoHeightLabel lbHeader3;

	private AutoHeightLabel lbHeader4;

	private AutoHeightLabel lbHeader5;

	private AutoHeightLabel lbNoDevice;

	/// <summary>
	/// Working macro built in LoadMacroCore. Name and target-device changes are written to it, and
	/// it is the value passed on a create click.
	/// </summary>
	private MacroDevice activeMacro;

	private bool allowPasswordInput;

	private MacroEditor.MacroChangedHandler macroSetChanged;

	private bool isLoading;

	private string nameKeyboard = string.Empty;

	private string nameDevice = string.Empty;

	private string nameMiddle = string.Empty;

	private string nameAutoDevice = string.Empty;

	private string nameClear = string.Empty;

	private string nameAdd = string.Empty;

	/// <summary>
	/// Ready flag returned by IsReady. Loading and create clicks set it, and user changes to the
	/// target device or the step count clear it.
	/// </summary>
	private bool isNameEdit = true;

	private MacroEditor.EditMode nameEditMode = MacroEditor.EditMode.INITALIZE;

	public MacroEditor()
	{
		this.InitializeComponent();
		this.lbSpacePassword.Text = LocalizedStrings.Text048();
		this.lbErrorMacroList.Text = LocalizedStrings.Text047();
		this.lbMacroName.Text = LocalizedStrings.Text049();
		this.lbHeader1.Text = LocalizedStrings.Text053();
		this.lbHeader2.Text = LocalizedStrings.Text043();
		this.lbHeader3.Text = LocalizedStrings.Text041();
		this.lbHeader4.Text = string.Empty;
		this.lbHeader5.Text = string.Empty;
		this.lbMacroList.Text = LocalizedStrings.Text044();
		this.lbErrorMacroList.Text = LocalizedStrings.Text047();
		this.lbSpacePassword.Text = LocalizedStrings.Text048();
		this.btCreateMacro.Text = LocalizedStrings.Text039();
		this.nameDevice = LocalizedStrings.Text051();
		this.nameMiddle = LocalizedStrings.Text052();
		this.nameAutoDevice = LocalizedStrings.Text040();
		this.nameClear = LocalizedStrings.Text045();
		this.nameKeyboard = LocalizedStrings.Text042();
		this.nameAdd = LocalizedStrings.Text046();
		this.lbNoDevice.Text = LocalizedStrings.Text050();
		// The step panel reports the current command type, so SetNameText can relabel the fourth
		// and fifth column headers.
		this.macroPanel.AddCommandTypeHandler(new MacroPanel.CommandTypeHandler(this.SetNameText));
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
		this.lbHeader5 = new AutoHeightLabel();
		this.lbHeader4 = new AutoHeightLabel();
		this.lbHeader3 = new AutoHeightLabel();
		this.lbHeader2 = new AutoHeightLabel();
		this.lbHeader1 = new AutoHeightLabel();
		this.lbErrorMacroList = new AutoHeightLabel();
		this.lbSpacePassword = new AutoHeightLabel();
		this.cbTargetDeviceSelect = new DarkComboBox();
		this.tbMacroName = new DarkTextBox();
		this.macroPanel = new MacroPanel();
		this.lbMacroList = new AutoHeightLabel();
		this.lbMacroName = new AutoHeightLabel();
		this.btCreateMacro = new ImageButton2();
		this.lbNoDevice = new AutoHeightLabel();
		this.SuspendLayout();
		this.lbHeader5.AutoSize = true;
		this.lbHeader5.Font = new Font("\u30e1\u30a4\u30ea\u30aa", 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.lbHeader5.Location = new Point(697, 101);
		this.lbHeader5.Name = ResourceStrings.DecodeString(1055507389);
		this.lbHeader5.Size = new Size(70, 19);
		this.lbHeader5.TabIndex = 34;
		this.lbHeader5.Text = ResourceStrings.DecodeString(1055507389);
		this.lbHeader4.AutoSize = true;
		this.lbHeader4.Font = new Font("\u30e1\u30a4\u30ea\u30aa", 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.lbHeader4.Location = new Point(598, 101);
		this.lbHeader4.Name = ResourceStrings.DecodeString(1055507341);
		this.lbHeader4.Size = new Size(78, 19);
		this.lbHeader4.TabIndex = 33;
		this.lbHeader4.Text = ResourceStrings.DecodeString(1055507341);
		this.lbHeader3.AutoSize = true;
		this.lbHeader3.Font = new Font("\u30e1\u30a4\u30ea\u30aa", 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.lbHeader3.Location = new Point(381, 101);
		this.lbHeader3.Name = ResourceStrings.DecodeString(1055507554);
		this.lbHeader3.Size = new Size(98, 19);
		this.lbHeader3.TabIndex = 32;
		this.lbHeader3.Text = ResourceStrings.DecodeString(1055507554);
		this.lbHeader2.AutoSize = true;
		this.lbHeader2.Font = new Font("\u30e1\u30a4\u30ea\u30aa", 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.lbHeader2.Location = new Point(134, 101);
		this.lbHeader2.Name = ResourceStrings.DecodeString(1055513638);
		this.lbHeader2.Size = new Size(77, 19);
		this.lbHeader2.TabIndex = 31;
		this.lbHeader2.Text = ResourceStrings.DecodeString(1055513638);
		this.lbHeader1.AutoSize = true;
		this.lbHeader1.Font = new Font("\u30e1\u30a4\u30ea\u30aa", 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.lbHeader1.Location = new Point(67, 101);
		this.lbHeader1.Name = ResourceStrings.DecodeString(1055507441);
		this.lbHeader1.Size = new Size(61, 19);
		this.lbHeader1.TabIndex = 30;
		this.lbHeader1.Text = ResourceStrings.DecodeString(1055507441);
		this.lbErrorMacroList.AutoSize = true;
		this.lbErrorMacroList.Font = new Font("\u30e1\u30a4\u30ea\u30aa", 16f, FontStyle.Regular, GraphicsUnit.Pixel);
		this.lbErrorMacroList.ForeColor = Color.DarkRed;
		this.lbErrorMacroList.Location = new Point(290, 458);
		this.lbErrorMacroList.Name = ResourceStrings.DecodeString(1055507568);
		this.lbErrorMacroList.Size = new Size(128, 19);
		this.lbErrorMacroList.TabIndex = 29;
		this.lbErrorMacroList.Text = ResourceStrings.DecodeString(1055507568);
		this.lbErrorMacroList.Visible = false;
		this.lbSpacePassword.AutoSize = true;
		this.lbSpacePassword.Font = new Font("\u30e1\u30a4\u30ea\u30aa", 16f, FontStyle.Regular, GraphicsUnit.Pixel);
		this.lbSpacePassword.ForeColor = Color.DarkRed;
		this.lbSpacePassword.Location = new Point(67, 510);
		this.lbSpacePassword.Name = ResourceStrings.DecodeString(1055513827);
		this.lbSpacePassword.Size = new Size(112, 19);
		this.lbSpacePassword.TabIndex = 28;
		this.lbSpacePassword.Text = ResourceStrings.DecodeString(1055513827);
		this.lbSpacePassword.Visible = false;
		this.cbTargetDeviceSelect.DropDownStyle = ComboBoxStyle.DropDownList;
		this.cbTargetDeviceSelect.Font = new Font("\u30e1\u30a4\u30ea\u30aa", 15f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.cbTargetDeviceSelect.ForeColor = Color.White;
		this.cbTargetDeviceSelect.FormattingEnabled = true;
		this.cbTargetDeviceSelect.SetSuppressMouseWheel(false);
		this.cbTargetDeviceSelect.Location = new Point(71, 480);
		this.cbTargetDeviceSelect.Name = ResourceStrings.DecodeString(1055507531);
		this.cbTargetDeviceSelect.Size = new Size(201, 27);
		this.cbTargetDeviceSelect.TabIndex = 27;
		this.cbTargetDeviceSelect.SelectedIndexChanged += new EventHandler(this.cbTargetDeviceSelect_SelectedIndexChanged);
		this.tbMacroName.Font = new Font("\u30e1\u30a4\u30ea\u30aa", 15f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.tbMacroName.Location = new Point(71, 67);
		this.tbMacroName.Name = ResourceStrings.DecodeString(1055514208);
		this.tbMacroName.Size = new Size(201, 26);
		this.tbMacroName.TabIndex = 26;
		this.tbMacroName.TextChanged += new EventHandler(this.tbMacroName_TextChanged);
		this.macroPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
		this.macroPanel.AutoScroll = true;
		this.macroPanel.Location = new Point(71, 123);
		this.macroPanel.Name = "page2MacroDetail";
		this.macroPanel.Size = new Size(710, 332);
		this.macroPanel.TabIndex = 25;
		this.macroPanel.AddStepCountHandler(new MacroPanel.StepCountChangedHandler(this.macroPanel_StepCountChanged));
		this.lbMacroList.AutoSize = true;
		this.lbMacroList.Font = new Font("\u30e1\u30a4\u30ea\u30aa", 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.lbMacroList.Location = new Point(63, 458);
		this.lbMacroList.Name = ResourceStrings.DecodeString(1055507515);
		this.lbMacroList.Size = new Size(104, 19);
		this.lbMacroList.TabIndex = 24;
		this.lbMacroList.Text = ResourceStrings.DecodeString(1055507515);
		this.lbMacroName.AutoSize = true;
		this.lbMacroName.Font = new Font("\u30e1\u30a4\u30ea\u30aa", 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.lbMacroName.Location = new Point(63, 35);
		this.lbMacroName.Name = ResourceStrings.DecodeString(1055514187);
		this.lbMacroName.Size = new Size(100, 19);
		this.lbMacroName.TabIndex = 22;
		this.lbMacroName.Text = ResourceStrings.DecodeString(1055514187);
		this.btCreateMacro.FlatAppearance.BorderSize = 0;
		this.btCreateMacro.FlatAppearance.MouseDownBackColor = Color.Transparent;
		this.btCreateMacro.FlatAppearance.MouseOverBackColor = Color.Transparent;
		this.btCreateMacro.Font = new Font("\u30e1\u30a4\u30ea\u30aa", 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.btCreateMacro.ForeColor = Color.White;
		this.btCreateMacro.Location = new Point(639, 480);
		this.btCreateMacro.Name = ResourceStrings.DecodeString(1055514064);
		this.btCreateMacro.Size = new Size(142, 36);
		this.btCreateMacro.TabIndex = 20;
		this.btCreateMacro.Text = ResourceStrings.DecodeString(1055514064);
		this.btCreateMacro.SetToggleMode(false);
		this.btCreateMacro.SetChecked(false);
		this.btCreateMacro.Click += new EventHandler(this.btCreateMacro_Click);
		this.lbNoDevice.AutoSize = true;
		this.lbNoDevice.Font = new Font("\u30e1\u30a4\u30ea\u30aa", 16f, FontStyle.Regular, GraphicsUnit.Pixel);
		this.lbNoDevice.ForeColor = Color.DarkRed;
		this.lbNoDevice.Location = new Point(316, 69);
		this.lbNoDevice.Name = ResourceStrings.DecodeString(1055507468);
		this.lbNoDevice.Size = new Size(102, 19);
		this.lbNoDevice.TabIndex = 35;
		this.lbNoDevice.Text = ResourceStrings.DecodeString(1055507468);
		this.lbNoDevice.Visible = false;
		base.AutoScaleDimensions = new SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.Controls.Add(this.lbNoDevice);
		base.Controls.Add(this.lbHeader5);
		base.Controls.Add(this.lbHeader4);
		base.Controls.Add(this.lbHeader3);
		base.Controls.Add(this.lbHeader2);
		base.Controls.Add(this.lbHeader1);
		base.Controls.Add(this.lbErrorMacroList);
		base.Controls.Add(this.lbSpacePassword);
		base.Controls.Add(this.cbTargetDeviceSelect);
		base.Controls.Add(this.tbMacroName);
		base.Controls.Add(this.macroPanel);
		base.Controls.Add(this.lbMacroList);
		base.Controls.Add(this.lbMacroName);
		base.Controls.Add(this.btCreateMacro);
		base.Name = "TabPageMacroMain";
		base.Size = new Size(839, 552);
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	/// <summary>
	/// IR commands label both extra columns and volume commands only the fourth. The RF, power-on
	/// RF and source types clear both, and any other type leaves the headers as they were.
	/// </summary>
	private void SetNameText(MacroCommandType type)
	{
		switch (type)
		{
		case MacroCommandType.IRCommand:
			this.lbHeader4.Text = this.nameDevice;
			this.lbHeader5.Text = this.nameKeyboard;
			return;
		case MacroCommandType.PowerOnRFCommand:
			this.lbHeader4.Text = string.Empty;
			this.lbHeader5.Text = string.Empty;
			return;
		case MacroCommandType.RFCommand:
			this.lbHeader4.Text = string.Empty;
			this.lbHeader5.Text = string.Empty;
			return;
		case MacroCommandType.SourceCommand:
			this.lbHeader4.Text = string.Empty;
			this.lbHeader5.Text = string.Empty;
			return;
		case MacroCommandType.VolumeCommand:
			this.lbHeader4.Text = this.nameMiddle;
			this.lbHeader5.Text = string.Empty;
			return;
		default:
			return;
		}
	}

	public void LoadMacro(List<DeviceBase> deviceList, MacroDevice device, bool isNewMacro)
	{
		// The mode is set before loading, so filling the name box during the load already adds the
		// prefix.
		this.allowPasswordInput = isNewMacro;
		this.nameEditMode = MacroEditor.EditMode.INITALIZE;
		this.LoadMacroCore(deviceList, device);
		// Writes the name back to the caller's device, including any prefix that
		// tbMacroName_TextChanged added.
		device.Name = this.tbMacroName.Text;
		if (deviceList.Count == 0)
		{
			this.lbNoDevice.Visible = true;
			return;
		}
		this.lbNoDevice.Visible = false;
	}

	public bool IsReady()
	{
		return this.isNameEdit;
	}

	public void SetReady(bool value)
	{
		this.isNameEdit = value;
	}

	/// <summary>
	/// The button is enabled only when every check passes: allowPasswordInput is false, TooLong()
	/// is false, there is at least one step, and the name has two or more characters.
	/// </summary>
	private void checkCreateButton()
	{
		bool flag = true;
		if (this.allowPasswordInput)
		{
			flag = false;
			this.lbSpacePassword.Visible = true;
		}
		else
		{
			this.lbSpacePassword.Visible = false;
		}
		if (this.activeMacro.TooLong())
		{
			flag = false;
			this.lbErrorMacroList.Visible = true;
		}
		else
		{
			this.lbErrorMacroList.Visible = false;
		}
		if (this.macroPanel.GetStepCount() == 0)
		{
			flag = false;
		}
		// An empty name, or one of exactly one character, blocks saving.
		if (this.tbMacroName.Text.Length <= 1)
		{
			flag = false;
		}
		if (flag)
		{
			this.btCreateMacro.EnableButton();
			return;
		}
		this.btCreateMacro.DisableButton();
	}

	private void cbTargetDeviceSelect_SelectedIndexChanged(object sender, EventArgs e)
	{
		// Entries with a Tag are concrete devices. The two fixed entries have no Tag and are told
		// apart by their string form.
		if (this.cbTargetDeviceSelect.SelectedItem is TextValue)
		{
			TextValue deviceSelectItem = (TextValue)this.cbTargetDeviceSelect.SelectedItem;
			if (deviceSelectItem.Tag != null)
			{
				this.activeMacro.LastDevice = (DeviceBase)deviceSelectItem.Tag;
			}
			else
			{
				string a = this.cbTargetDeviceSelect.SelectedItem.ToString();
				if (a == this.nameAutoDevice)
				{
					// The automatic entry clears the remembered device, while the clear entry sets
					// ShowDeviceSelection instead.
					this.activeMacro.LastDevice = null;
				}
				if (a == this.nameClear)
				{
					this.activeMacro.ShowDeviceSelection = true;
				}
			}
		}
		// Selections made by LoadMacroCore do not count as user edits.
		if (!this.isLoading)
		{
			this.isNameEdit = false;
		}
	}

	public void AddMacroChangedHandler(MacroEditor.MacroChangedHandler d)
	{
		// Delegate.Combine builds a multicast list, so a handler added twice runs twice per create
		// click.
		this.macroSetChanged = (MacroEditor.MacroChangedHandler)Delegate.Combine(this.macroSetChanged, d);
	}

	public void RemoveMacroChangedHandler(MacroEditor.MacroChangedHandler d)
	{
		this.macroSetChanged = (MacroEditor.MacroChangedHandler)Delegate.Remove(this.macroSetChanged, d);
	}

	private void btCreateMacro_Click(object sender, EventArgs e)
	{
		this.isNameEdit = true;
		if (this.macroSetChanged != null)
		{
			this.macroSetChanged(this.activeMacro);
		}
	}

	private void macroPanel_StepCountChanged()
	{
		if (!this.isLoading)
		{
			this.isNameEdit = false;
		}
		this.checkCreateButton();
	}

	private void LoadMacroCore(List<DeviceBase> deviceList, MacroDevice device)
	{
		// The flag must be set before any control is touched, because setting the name, the steps
		// and the combo selection all fire handlers.
		this.isLoading = true;
		MacroDevice macro = new MacroDevice(device, deviceList.ToArray());
		// activeMacro must be assigned before tbMacroName.Text is set, because the TextChanged
		// handler writes the name into it.
		this.activeMacro = macro;
		this.isNameEdit = true;
		this.tbMacroName.Text = this.activeMacro.Name;
		this.macroPanel.LoadMacro(deviceList, macro);
		this.cbTargetDeviceSelect.Items.Clear();
		// Index 0 is the automatic entry and index 1 the clear entry. Device entries follow, with
		// MacroDevice instances skipped.
		this.cbTargetDeviceSelect.Items.Add(new TextValue(this.nameAutoDevice));
		this.cbTargetDeviceSelect.Items.Add(new TextValue(this.nameClear));
		foreach (DeviceBase current in deviceList)
		{
			if (!(current is MacroDevice))
			{
				TextValue deviceSelectItem = new TextValue(this.nameAdd + current.Name);
				deviceSelectItem.Tag = current;
				this.cbTargetDeviceSelect.Items.Add(deviceSelectItem);
			}
		}
		// Each selection fires cbTargetDeviceSelect_SelectedIndexChanged, which writes the choice
		// back to activeMacro. For example, if LastDevice matches no Tag, the code falls back to
		// index 0, and the handler then sets LastDevice to null.
		if (this.activeMacro.ShowDeviceSelection)
		{
			this.cbTargetDeviceSelect.SelectedIndex = 1;
		}
		else if (this.activeMacro.LastDevice != null)
		{
			bool flag = false;
			foreach (object current2 in this.cbTargetDeviceSelect.Items)
			{
				if (current2 is TextValue)
				{
					TextValue deviceSelectItem2 = (TextValue)current2;
					if (deviceSelectItem2.Tag != null && deviceSelectItem2.Tag.Equals(this.activeMacro.LastDevice))
					{
						this.cbTargetDeviceSelect.SelectedItem = deviceSelectItem2;
						flag = true;
						break;
					}
				}
			}
			if (!flag)
			{
				this.cbTargetDeviceSelect.SelectedIndex = 0;
			}
		}
		else
		{
			this.cbTargetDeviceSelect.SelectedIndex = 0;
		}
		this.checkCreateButton();
		this.isLoading = false;
	}

	internal void LoadNewMacro(List<DeviceBase> deviceList, MacroDevice device)
	{
		this.nameEditMode = MacroEditor.EditMode.PREDEV;
		this.LoadMacroCore(deviceList, device);
	}

	private void tbMacroName_TextChanged(object sender, EventArgs e)
	{
		// Assigning Text re-fires this handler. On that call the text already starts with the
		// prefix, so nothing is prepended again. The caret is then moved to the end so typing
		// continues after the inserted prefix.
		if (this.nameEditMode == MacroEditor.EditMode.INITALIZE && !this.tbMacroName.Text.StartsWith(ResourceStrings.DecodeString(1055510793)))
		{
			this.tbMacroName.Text = ResourceStrings.DecodeString(1055510793) + this.tbMacroName.Text;
			this.tbMacroName.Select(this.tbMacroName.Text.Length, 0);
		}
		this.activeMacro.Name = this.tbMacroName.Text;
		this.checkCreateButton();
	}
}
