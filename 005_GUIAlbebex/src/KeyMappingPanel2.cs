/*
 * Lets the user map functions of an IRDevice onto the keys of a remote control picture: function
 * names in a list box are dragged onto keys of the RemoteControlPanel, and key entries dragged
 * back onto the list are deleted from the mapping. SetMode must be called before LoadDevice,
 * because the mode decides whether the passed device itself or a new IRDevice built from it is
 * edited, whether the memory limit is checked, and which handler OnSaveClick notifies. Each edit
 * clears changesSaved and raises the base handler; Save sets the flag again and passes the device
 * on. After each change the keys are redrawn by clearing the selection, marking main keys red and
 * selecting mapped keys.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ConfigTool_Lib.Device;
using ConfigTool_Lib.Keys;
using ConfigTool_Tools;

public sealed partial class KeyMappingPanel2 : BasePanel
{
	//declare service routine
	public delegate void MainKeysChangedHandler(DeviceBase p0);
	public delegate void MappedKeysChangedHandler(DeviceBase p0);

	private IContainer components;
	private RemoteControlPanel remoteControl;
	private AutoHeightLabel tbx_Headline;
	private ListBox lbx_Mapping;
	private Panel panelHeadline;
	private AutoHeightLabel tbx_DeviceName;
	private Panel panelInfo;
	private Panel panelListHeadline;
	private AutoHeightLabel tbx_headline_functions;
	private Panel panelSmall;
	private AutoHeightLabel tbx_headline_actfunction;
	private AutoHeightLabel tbx_headline_actkey;
	private AutoHeightLabel tbx_actfunction;
	private AutoHeightLabel tbx_ActKey;
	private ImageButton2 btn_Save;
	private ImageButton2 btn_Reset;
	private AutoHeightLabel tbx_noSpace;
	/// <summary>
	/// Device being edited, set by LoadDevice to either the passed object or a new one built from
	/// it, depending on the mode.
	/// </summary>
	private IRDevice irDevice;
	/// <summary>
	/// Area around the mouse-down point; a drag starts only once the mouse leaves it. Empty when
	/// nothing was selected.
	/// </summary>
	private Rectangle dragBoxFromMouseDown;
	private MainKeysChangedHandler onMainKeysChanged;
	private MappedKeysChangedHandler onMappedKeysChanged;

	private string emptyFunctionText = string.Empty;
	private string emptyKeyText = string.Empty;
	private string saveTextIr = string.Empty;
	private string saveTextRf = string.Empty;

	/// <summary>
	/// False while there are unsaved edits; read through AreKeysEnabled.
	/// </summary>
	private bool changesSaved = true;

	/// <summary>
	/// Decides how LoadDevice behaves, the Save button text and which handler Save notifies.
	/// </summary>
	private KeyMode mode = KeyMode.modeIR;

	public KeyMappingPanel2()
	{
		InitializeComponent();

		// Set after InitializeComponent so these texts replace the designer texts.
		saveTextIr = LocalizedStrings.Text032();
		saveTextRf = LocalizedStrings.Text033();

		tbx_Headline.Text = LocalizedStrings.Text036();
		tbx_headline_actfunction.Text = LocalizedStrings.Text035();
		tbx_headline_functions.Text = LocalizedStrings.Text037();
		tbx_headline_actkey.Text = LocalizedStrings.Text038();
		btn_Reset.Text = LocalizedStrings.Text034();
		emptyFunctionText = LocalizedStrings.Text232();
		emptyKeyText = LocalizedStrings.Text233();
		tbx_actfunction.Text = emptyFunctionText;
		tbx_ActKey.Text = emptyKeyText;
		tbx_noSpace.Text = LocalizedStrings.Text023();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.lbx_Mapping = new ListBox();
		this.panelHeadline = new Panel();
		this.tbx_DeviceName = new AutoHeightLabel();
		this.panelInfo = new Panel();
		this.panelListHeadline = new Panel();
		this.tbx_headline_functions = new AutoHeightLabel();
		this.panelSmall = new Panel();
		this.tbx_actfunction = new AutoHeightLabel();
		this.tbx_ActKey = new AutoHeightLabel();
		this.tbx_headline_actfunction = new AutoHeightLabel();
		this.tbx_headline_actkey = new AutoHeightLabel();
		this.btn_Reset = new ImageButton2();
		this.btn_Save = new ImageButton2();
		this.tbx_Headline = new AutoHeightLabel();
		this.remoteControl = new RemoteControlPanel();
		this.tbx_noSpace = new AutoHeightLabel();
		this.panelHeadline.SuspendLayout();
		this.panelInfo.SuspendLayout();
		this.panelListHeadline.SuspendLayout();
		this.panelSmall.SuspendLayout();
		this.SuspendLayout();
		// 
		// lbx_Mapping
		// 
		this.lbx_Mapping.AllowDrop = true;
		this.lbx_Mapping.BackColor = Color.White;
		this.lbx_Mapping.BorderStyle = BorderStyle.None;
		this.lbx_Mapping.Font = new Font(ResourceStrings.DecodeString(1055511794), 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.lbx_Mapping.FormattingEnabled = true;
		this.lbx_Mapping.ItemHeight = 15;
		this.lbx_Mapping.Location = new Point(334, 197);
		this.lbx_Mapping.Margin = new Padding(3, 0, 3, 3);
		this.lbx_Mapping.Name = ResourceStrings.DecodeString(1055513762);
		this.lbx_Mapping.Size = new Size(240, 285);
		this.lbx_Mapping.TabIndex = 2;
		this.lbx_Mapping.DragDrop += new DragEventHandler(this.OnListDragDrop);
		this.lbx_Mapping.DragOver += new DragEventHandler(this.OnListDragOver);
		this.lbx_Mapping.MouseDown += new MouseEventHandler(this.OnListMouseDown);
		this.lbx_Mapping.MouseMove += new MouseEventHandler(this.OnListMouseMove);
		// 
		// panelHeadline
		// 
		this.panelHeadline.BackColor = Color.DimGray;
		this.panelHeadline.Controls.Add(this.tbx_DeviceName);
		this.panelHeadline.Location = new Point(334, 64);
		this.panelHeadline.Margin = new Padding(0);
		this.panelHeadline.Name = ResourceStrings.DecodeString(1055513790);
		this.panelHeadline.Size = new Size(240, 44);
		this.panelHeadline.TabIndex = 3;
		// 
		// tbx_DeviceName
		// 
		this.tbx_DeviceName.Font = new Font(ResourceStrings.DecodeString(1055511794), 14F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.tbx_DeviceName.ForeColor = Color.White;
		this.tbx_DeviceName.Location = new Point(2, 10);
		this.tbx_DeviceName.Name = ResourceStrings.DecodeString(1055513745);
		this.tbx_DeviceName.Size = new Size(234, 23);
		this.tbx_DeviceName.TabIndex = 0;
		this.tbx_DeviceName.Text = ResourceStrings.DecodeString(1055513745);
		this.tbx_DeviceName.TextAlign = ContentAlignment.MiddleCenter;
		// 
		// panelInfo
		// 
		this.panelInfo.BackColor = Color.White;
		this.panelInfo.Controls.Add(this.panelListHeadline);
		this.panelInfo.Controls.Add(this.panelSmall);
		this.panelInfo.Location = new Point(334, 64);
		this.panelInfo.Name = ResourceStrings.DecodeString(1055513962);
		this.panelInfo.Size = new Size(240, 134);
		this.panelInfo.TabIndex = 4;
		// 
		// panelListHeadline
		// 
		this.panelListHeadline.BackColor = Color.DimGray;
		this.panelListHeadline.Controls.Add(this.tbx_headline_functions);
		this.panelListHeadline.Location = new Point(0, 107);
		this.panelListHeadline.Margin = new Padding(0, 3, 0, 0);
		this.panelListHeadline.Name = ResourceStrings.DecodeString(1055513975);
		this.panelListHeadline.Size = new Size(240, 26);
		this.panelListHeadline.TabIndex = 5;
		// 
		// tbx_headline_functions
		// 
		this.tbx_headline_functions.AutoSize = true;
		this.tbx_headline_functions.Font = new Font(ResourceStrings.DecodeString(1055511794), 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.tbx_headline_functions.ForeColor = Color.White;
		this.tbx_headline_functions.Location = new Point(12, 4);
		this.tbx_headline_functions.Name = ResourceStrings.DecodeString(1055513938);
		this.tbx_headline_functions.Size = new Size(88, 17);
		this.tbx_headline_functions.TabIndex = 0;
		this.tbx_headline_functions.Text = ResourceStrings.DecodeString(1055513938);
		// 
		// panelSmall
		// 
		this.panelSmall.BackColor = Color.DimGray;
		this.panelSmall.Controls.Add(this.tbx_actfunction);
		this.panelSmall.Controls.Add(this.tbx_ActKey);
		this.panelSmall.Controls.Add(this.tbx_headline_actfunction);
		this.panelSmall.Controls.Add(this.tbx_headline_actkey);
		this.panelSmall.Location = new Point(0, 47);
		this.panelSmall.Margin = new Padding(0, 3, 0, 0);
		this.panelSmall.Name = ResourceStrings.DecodeString(1055513895);
		this.panelSmall.Size = new Size(240, 57);
		this.panelSmall.TabIndex = 4;
		// 
		// tbx_actfunction
		// 
		this.tbx_actfunction.AutoSize = true;
		this.tbx_actfunction.Font = new Font(ResourceStrings.DecodeString(1055511794), 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.tbx_actfunction.ForeColor = Color.White;
		this.tbx_actfunction.Location = new Point(103, 32);
		this.tbx_actfunction.Name = ResourceStrings.DecodeString(1055513918);
		this.tbx_actfunction.Size = new Size(54, 17);
		this.tbx_actfunction.TabIndex = 3;
		this.tbx_actfunction.Text = ResourceStrings.DecodeString(1055513918);
		// 
		// tbx_ActKey
		// 
		this.tbx_ActKey.AutoSize = true;
		this.tbx_ActKey.Font = new Font(ResourceStrings.DecodeString(1055511794), 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.tbx_ActKey.ForeColor = Color.White;
		this.tbx_ActKey.Location = new Point(104, 10);
		this.tbx_ActKey.Name = ResourceStrings.DecodeString(1055513865);
		this.tbx_ActKey.Size = new Size(48, 17);
		this.tbx_ActKey.TabIndex = 2;
		this.tbx_ActKey.Text = ResourceStrings.DecodeString(1055513865);
		// 
		// tbx_headline_actfunction
		// 
		this.tbx_headline_actfunction.AutoSize = true;
		this.tbx_headline_actfunction.ForeColor = Color.CornflowerBlue;
		this.tbx_headline_actfunction.Location = new Point(12, 35);
		this.tbx_headline_actfunction.Name = ResourceStrings.DecodeString(1055513883);
		this.tbx_headline_actfunction.Size = new Size(71, 13);
		this.tbx_headline_actfunction.TabIndex = 1;
		this.tbx_headline_actfunction.Text = ResourceStrings.DecodeString(1055513883);
		// 
		// tbx_headline_actkey
		// 
		this.tbx_headline_actkey.AutoSize = true;
		this.tbx_headline_actkey.ForeColor = Color.Red;
		this.tbx_headline_actkey.Location = new Point(12, 12);
		this.tbx_headline_actkey.Name = ResourceStrings.DecodeString(1055514095);
		this.tbx_headline_actkey.Size = new Size(65, 13);
		this.tbx_headline_actkey.TabIndex = 0;
		this.tbx_headline_actkey.Text = ResourceStrings.DecodeString(1055514095);
		// 
		// btn_Reset
		// 
		this.btn_Reset.FlatAppearance.BorderSize = 0;
		this.btn_Reset.FlatAppearance.MouseDownBackColor = Color.Transparent;
		this.btn_Reset.FlatAppearance.MouseOverBackColor = Color.Transparent;
		this.btn_Reset.Font = new Font(ResourceStrings.DecodeString(1055511794), 16F, FontStyle.Regular, GraphicsUnit.Pixel);
		this.btn_Reset.ForeColor = Color.White;
		this.btn_Reset.Location = new Point(529, 503);
		this.btn_Reset.Name = ResourceStrings.DecodeString(1055514050);
		this.btn_Reset.Size = new Size(142, 36);
		this.btn_Reset.TabIndex = 6;
		this.btn_Reset.Text = ResourceStrings.DecodeString(1055514050);
		this.btn_Reset.SetToggleMode(false);
		this.btn_Reset.SetChecked(false);
		this.btn_Reset.Click += new EventHandler(this.OnResetClick);
		// 
		// btn_Save
		// 
		this.btn_Save.FlatAppearance.BorderSize = 0;
		this.btn_Save.FlatAppearance.MouseDownBackColor = Color.Transparent;
		this.btn_Save.FlatAppearance.MouseOverBackColor = Color.Transparent;
		this.btn_Save.Font = new Font(ResourceStrings.DecodeString(1055511794), 16F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.btn_Save.ForeColor = Color.White;
		this.btn_Save.Location = new Point(677, 503);
		this.btn_Save.Name = ResourceStrings.DecodeString(1055514064);
		this.btn_Save.Size = new Size(142, 36);
		this.btn_Save.TabIndex = 5;
		this.btn_Save.Text = ResourceStrings.DecodeString(1055514064);
		this.btn_Save.SetToggleMode(false);
		this.btn_Save.SetChecked(false);
		this.btn_Save.Click += new EventHandler(this.OnSaveClick);
		// 
		// tbx_Headline
		// 
		this.tbx_Headline.AutoSize = true;
		this.tbx_Headline.Font = new Font(ResourceStrings.DecodeString(1055511794), 24F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.tbx_Headline.Location = new Point(66, 23);
		this.tbx_Headline.Name = ResourceStrings.DecodeString(1055513163);
		this.tbx_Headline.Size = new Size(139, 29);
		this.tbx_Headline.TabIndex = 1;
		this.tbx_Headline.Text = ResourceStrings.DecodeString(1055513163);
		// 
		// remoteControl
		// 
		this.remoteControl.Location = new Point(72, 64);
		this.remoteControl.Name = ResourceStrings.DecodeString(1055514018);
		this.remoteControl.Size = new Size(145, 465);
		this.remoteControl.TabIndex = 0;
		this.remoteControl.AddKeyClicked(new RemoteControlPanel.KeyClickHandler(this.OnKeyClicked));
		this.remoteControl.AddTextDropped(new RemoteControlPanel.TextDropHandler(this.OnTextDropped));
		// 
		// tbx_noSpace
		// 
		this.tbx_noSpace.AutoSize = true;
		this.tbx_noSpace.Font = new Font(ResourceStrings.DecodeString(1055511794), 16F, FontStyle.Regular, GraphicsUnit.Pixel);
		this.tbx_noSpace.ForeColor = Color.DarkRed;
		this.tbx_noSpace.Location = new Point(219, 513);
		this.tbx_noSpace.Name = ResourceStrings.DecodeString(1055514034);
		this.tbx_noSpace.Size = new Size(109, 19);
		this.tbx_noSpace.TabIndex = 7;
		this.tbx_noSpace.Text = ResourceStrings.DecodeString(1055514034);
		// 
		// KeyMappingPanel2
		// 
		this.AutoScaleDimensions = new SizeF(6F, 13F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.Controls.Add(this.tbx_noSpace);
		this.Controls.Add(this.btn_Reset);
		this.Controls.Add(this.btn_Save);
		this.Controls.Add(this.panelHeadline);
		this.Controls.Add(this.panelInfo);
		this.Controls.Add(this.lbx_Mapping);
		this.Controls.Add(this.tbx_Headline);
		this.Controls.Add(this.remoteControl);
		this.Name = ResourceStrings.DecodeString(1055513991);
		this.Size = new Size(841, 556);
		this.panelHeadline.ResumeLayout(false);
		this.panelInfo.ResumeLayout(false);
		this.panelListHeadline.ResumeLayout(false);
		this.panelListHeadline.PerformLayout();
		this.panelSmall.ResumeLayout(false);
		this.panelSmall.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	//methode returns if form has no unsaved entries
	public bool AreKeysEnabled()
	{
		return changesSaved;
	}

	//used for callback procedure propagates unsaved changes
	public void SetKeysEnabled(bool val)
	{
		changesSaved = val;
	}

	//mode is set to remote control or wheel
	public void SetMode(KeyMode mode)
	{
		// Any other value is stored as the mode but leaves the Save text unchanged.
		this.mode = mode;
		switch (this.mode)
		{
			case KeyMode.modeIR:
				btn_Save.Text = saveTextIr;
				break;
			case KeyMode.modeRF:
				btn_Save.Text = saveTextRf;
				break;
			default:
				break;
		}
	}

	//used to show remote control device from list
	public void LoadDevice(IRDevice o, uint maxRCdatasize, uint maxRFdatasize)
	{
		irDevice = null;
		lbx_Mapping.Items.Clear();

		// IR mode edits the passed device and starts as unsaved; RF mode edits a new IRDevice
		// built from o and starts as saved.
		switch (mode)
		{
			case KeyMode.modeIR:
				irDevice = o;
				changesSaved = false;
				// Save is disabled when the device's IR memory plus the RF data size exceeds the
				// RC limit; for example, 300 + 200 against 400 disables it, while 150 + 200 does
				// not.
				if (irDevice.IrMemory + maxRFdatasize > maxRCdatasize)
				{
					tbx_noSpace.Visible = true;
					btn_Save.DisableButton();
				}
				else
				{
					tbx_noSpace.Visible = false;
					btn_Save.EnableButton();
				}
				break;

			case KeyMode.modeRF:
				irDevice = new IRDevice(o);
				tbx_noSpace.Visible = false;
				btn_Save.EnableButton();
				changesSaved = true;
				break;
			default:
				break;
		}

		// The sorted function names fill the list and serve as drag sources.
		List<string> stringlist = irDevice.GetAllPossibleFunctions();
		stringlist.Sort();
		lbx_Mapping.Items.AddRange(stringlist.ToArray());

		tbx_DeviceName.Text = irDevice.Name;
		// Redraw order is clear, then mark main keys red, then select mapped keys; the same
		// sequence follows every change below.
		remoteControl.ClearSelection();
		remoteControl.AssignRedKeys(irDevice.GetMainMRKeys());
		remoteControl.SelectAssignedKeys(irDevice.GetMappedMRKeys());
	}

	//shows the function of the clicked key
	private void OnKeyClicked(object value1, MRKeyValue value2)
	{
		string function = irDevice.GetFunction(value2);
		// An empty result means the key has no function: the function label shows its placeholder,
		// and the key label does too when the key is KEY_NONE.
		if (function != string.Empty)
		{
			tbx_DeviceName.Text = irDevice.Name;
			tbx_actfunction.Text = function;
			tbx_ActKey.Text = EnumUtil.GetMyEnumDescription(value2);
		}
		else
		{
			tbx_DeviceName.Text = irDevice.Name;
			tbx_actfunction.Text = emptyFunctionText;
			if (value2 == MRKeyValue.KEY_NONE)
			{
				tbx_ActKey.Text = emptyKeyText;
			}
			else
			{
				tbx_ActKey.Text = EnumUtil.GetMyEnumDescription(value2);
			}
		}
	}

	//captures click on list entry
	private void OnListMouseDown(object value1, MouseEventArgs value2)
	{
		// With no list selection the drag box is cleared, so OnListMouseMove starts no drag.
		if (lbx_Mapping.SelectedIndex == -1)
		{
			dragBoxFromMouseDown = Rectangle.Empty;
			return;
		}

		// Remember the position of the mouse
		Size dragSize = SystemInformation.DragSize;
		// A box of the system drag size centered on the click; for example, a 4x4 size at (50,30)
		// covers x 48 to 52 and y 28 to 32.
		dragBoxFromMouseDown = new Rectangle(new Point(value2.X - (dragSize.Width / 2), value2.Y - (dragSize.Height / 2)), dragSize);
	}

	//maps the dropped function label to the key
	private void OnTextDropped(object value, MRKeyValue value2, string value3)
	{
		// Marks the panel unsaved and raises the handler before the dropped function is applied to
		// the key.
		changesSaved = false;
		RaiseHandler();
		irDevice.SetMappedFunction(value2, value3);
		remoteControl.ClearSelection();
		remoteControl.AssignRedKeys(irDevice.GetMainMRKeys());
		remoteControl.SelectAssignedKeys(irDevice.GetMappedMRKeys());
	}

	//captures drag and drop
	private void OnListDragOver(object value1, DragEventArgs value2)
	{
		// Every drag over the list is accepted as a move; OnListDragDrop decides what to act on.
		value2.Effect = DragDropEffects.Move;
	}

	//captures drop event
	private void OnListDragDrop(object value1, DragEventArgs value2)
	{
		// Only KeyValueContext data is handled, and its key is deleted from the mapping, which
		// marks the panel unsaved as a drop onto a key does.
		if (value2.Data.GetDataPresent(typeof(KeyValueContext)))
		{
			changesSaved = false;
			RaiseHandler();
			KeyValueContext returnvalue = (KeyValueContext)value2.Data.GetData(typeof(KeyValueContext));
			irDevice.DeleteMRKey(returnvalue.KeyValue);
			remoteControl.ClearSelection();
			remoteControl.AssignRedKeys(irDevice.GetMainMRKeys());
			remoteControl.SelectAssignedKeys(irDevice.GetMappedMRKeys());
		}
	}

	//reset mapping
	private void OnResetClick(object value1, EventArgs value2)
	{
		int unique1 = 0, unique2 = 0;

		RaiseHandler();
		// Distinct main and mapped keys are counted before the restore. Afterwards, only a change
		// in either count marks the panel unsaved (for example, 5 mapped keys before and 3 after);
		// otherwise changesSaved keeps its value.
		unique1 = irDevice.GetMainMRKeys().Distinct().ToList().Count;
		unique2 = irDevice.GetMappedMRKeys().Distinct().ToList().Count;

		irDevice.RestoreMRKeyMapping();
		remoteControl.ClearSelection();

		List<MRKeyValue> a = irDevice.GetMainMRKeys();
		List<MRKeyValue> b = irDevice.GetMappedMRKeys();

		remoteControl.AssignRedKeys(a);
		remoteControl.SelectAssignedKeys(b);

		if (unique1 != a.Distinct().ToList().Count)
		{
			changesSaved = false;
		}
		if (unique2 != b.Distinct().ToList().Count)
		{
			changesSaved = false;
		}
	}

	/// <summary>
	/// Same compare-and-swap loop for all four add and remove methods: read the delegate, combine
	/// or remove, and retry if another thread replaced it in the meantime.
	/// </summary>
	public void AddMainKeysChangedHandler(MainKeysChangedHandler value)
	{
		MainKeysChangedHandler oldEventval;
		MainKeysChangedHandler newEventval;

		do
		{
			oldEventval = onMainKeysChanged;
			newEventval = (MainKeysChangedHandler)Delegate.Combine(oldEventval, value);
		}
		while ((object)System.Threading.Interlocked.CompareExchange(ref onMainKeysChanged, newEventval, oldEventval) != (object)oldEventval);
	}

	public void RemoveMainKeysChangedHandler(MainKeysChangedHandler value)
	{
		MainKeysChangedHandler oldEventval;
		MainKeysChangedHandler newEventval;

		do
		{
			oldEventval = onMainKeysChanged;
			newEventval = (MainKeysChangedHandler)Delegate.Remove(oldEventval, value);
		}
		while ((object)System.Threading.Interlocked.CompareExchange(ref onMainKeysChanged, newEventval, oldEventval) != (object)oldEventval);
	}

	public void AddMappedKeysChangedHandler(MappedKeysChangedHandler value)
	{
		MappedKeysChangedHandler oldEventval;
		MappedKeysChangedHandler newEventval;

		do
		{
			oldEventval = onMappedKeysChanged;
			newEventval = (MappedKeysChangedHandler)Delegate.Combine(oldEventval, value);
		}
		while ((object)System.Threading.Interlocked.CompareExchange(ref onMappedKeysChanged, newEventval, oldEventval) != (object)oldEventval);
	}

	public void RemoveMappedKeysChangedHandler(MappedKeysChangedHandler value)
	{
		MappedKeysChangedHandler oldEventval;
		MappedKeysChangedHandler newEventval;

		do
		{
			oldEventval = onMappedKeysChanged;
			newEventval = (MappedKeysChangedHandler)Delegate.Remove(oldEventval, value);
		}
		while ((object)System.Threading.Interlocked.CompareExchange(ref onMappedKeysChanged, newEventval, oldEventval) != (object)oldEventval);
	}

	//send back last change
	private void OnSaveClick(object value1, EventArgs value2)
	{
		// Marked saved before notifying: in IR mode the main-keys handler gets the device, in RF
		// mode the mapped-keys handler; other modes notify nobody.
		changesSaved = true;
		if (mode == KeyMode.modeIR && onMainKeysChanged != null)
		{
			onMainKeysChanged(irDevice);
		}

		if (mode == KeyMode.modeRF && onMappedKeysChanged != null)
		{
			onMappedKeysChanged(irDevice);
		}
	}

	//method is done on list mouse move
	private void OnListMouseMove(object value1, MouseEventArgs value2)
	{
		// Start the drag-and-drop operation with the selected function.
		if (((value2.Button & MouseButtons.Left) == MouseButtons.Left) && (dragBoxFromMouseDown != Rectangle.Empty) && (!dragBoxFromMouseDown.Contains(value2.X, value2.Y)))
		{
			// The selected function's text is the drag payload.
			lbx_Mapping.DoDragDrop(lbx_Mapping.SelectedItem.ToString(), DragDropEffects.Move);
		}
	}

	//method resets the shown key and function
	protected override void OnVisibleChanged(EventArgs value1)
	{
		// Each time the panel is shown, the current key and function labels go back to their
		// placeholders.
		if (this.Visible == true)
		{
			tbx_actfunction.Text = emptyFunctionText;
			tbx_ActKey.Text = emptyKeyText;
		}

		base.OnVisibleChanged(value1);
	}
}
