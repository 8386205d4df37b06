/*
 * Hosts three child views (device list, device info and mapping form) in a content panel beside a
 * side menu, and switches between them when a menu button is chosen. Library events and child
 * callbacks mostly end in reloading the device list from the library through LoadDevices, which is
 * also told whether the maximum device count is reached. Changes reported by the children are
 * passed on through RaiseHandler. The irDeviceRequested flag links RequestIrDevice, DeviceAdded
 * and OnVisibleChanged: while it is set, showing the panel does not reset it to the list, so the
 * next added IR device can open the mapping view. Menu switches go through ConfirmDiscardChanges,
 * which can postpone a switch until the user answers a Yes/No message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ConfigTool_Lib;
using ConfigTool_Lib.Device;
using ConfigTool_Tools;

//Root-Window of EasyCreator
public sealed class DevicePanel : BasePanel
{
	#region Delegates and Events

	public delegate void ResultHandler(object p0);

	public delegate void StateChangedHandler();

	#endregion

	#region private members - don't use directly

	/// <summary>
	/// Invoked only by RequestIrDevice; subscribers are added through AddChangedHandler.
	/// </summary>
	private StateChangedHandler onStateChanged;
	/// <summary>
	/// Set by RequestIrDevice and cleared by DeviceAdded or HideAndReset; while true,
	/// OnVisibleChanged does not switch to the device list.
	/// </summary>
	private bool irDeviceRequested;

	private ConfigToolLib lib;
	private DeviceSelectionForm deviceSelection;
	/// <summary>
	/// Mix device opened by EditMixDevice; in edit mode OnMixDeviceChanged replaces the list entry
	/// equal to it.
	/// </summary>
	private RFMixDevice editedMixDevice;
	private int editedDeviceIndex;
	private DeviceInfoPanel deviceInfo;
	private DeviceMappingForm deviceMapping;
	/// <summary>
	/// Receives the value given to ConfirmDiscardChanges when the user agrees to discard and that
	/// value is not a side menu item.
	/// </summary>
	private ResultHandler onResult;
	private IContainer components;
	private SideMenu sideMenu;
	private Panel contentPanel;

	private string mixCreatedMessage = string.Empty;
	private string unsavedChangesMessage = string.Empty;

	#endregion

	public DevicePanel(ConfigToolLib configLib)
	{
		// Must run first, because sideMenu and contentPanel are created there and used below.
		InitializeComponent();

		lib = configLib;
		sideMenu.SetMenuButton(SideMenu.MenuItem.MenuButton1, LocalizedStrings.Text009(), true, true);
		sideMenu.SetMenuButton(SideMenu.MenuItem.MenuButton2, LocalizedStrings.Text010(), true, false);
		sideMenu.SetMenuButton(SideMenu.MenuItem.MenuButton3, LocalizedStrings.Text011(), true, false);
		// Button 4 gets empty text and false for both flags, and SelectMenu has no case for it.
		sideMenu.SetMenuButton(SideMenu.MenuItem.MenuButton4, string.Empty, false, false);
		sideMenu.SetMenuButton(SideMenu.MenuItem.MenuButton5, LocalizedStrings.Text018(), true, false);

		// Load and upload completion both go to OnLibOperationDone overloads, which reload the
		// list only on LibErrorCode.OK.
		lib.OnLoadFile += new ConfigToolLib.OnLoadFileDel(OnLibOperationDone);
		lib.OnMRUploadDevicesProgress += new ConfigToolLib.OnMRUploadDevicesProgressDel(OnLibOperationDone);
		lib.DeviceUpdated += new ConfigToolLib.DeviceUpdatedDel(RefreshDeviceList);

		// The rename and configured callbacks of the list view go to the two ApplyDeviceName
		// overloads, its delete request goes to DeleteDevice and its chosen device goes to
		// EditMixDevice.
		deviceSelection = new DeviceSelectionForm();
		deviceSelection.AddStatusHandler(new DeviceSelectionForm.StatusHandler(ApplyDeviceName));
		deviceSelection.AddDeviceSelectedHandler(new DeviceSelectionForm.DeviceSelectedHandler(DeleteDevice));
		deviceSelection.AddDeviceChosenHandler(new DeviceSelectionForm.DeviceChosenHandler(EditMixDevice));
		deviceSelection.AddDeviceConfiguredHandler(new DeviceSelectionForm.DeviceConfiguredHandler(ApplyDeviceName));
		deviceSelection.RegisterHandler(new BasePanel.BaseHandler(OnChildChanged));
		// The list is the first view shown; info and mapping start hidden.
		deviceSelection.Visible = true;

		deviceInfo = new DeviceInfoPanel();
		deviceInfo.Visible = false;

		deviceMapping = new DeviceMappingForm();
		deviceMapping.Visible = false;
		// The mapping form reports new or edited mix devices to OnMixDeviceChanged, and its "none"
		// choices to CreateDefaultRfDevice and RequestIrDevice.
		deviceMapping.AddMixDeviceChanged(new DeviceMappingForm.MixDeviceChangedHandler(OnMixDeviceChanged));
		deviceMapping.AddRfNoneSelected(new DeviceMappingForm.RfNoneSelectedHandler(CreateDefaultRfDevice));
		deviceMapping.AddIrNoneSelected(new DeviceMappingForm.IrNoneSelectedHandler(RequestIrDevice));
		deviceMapping.RegisterHandler(new BasePanel.BaseHandler(OnChildChanged));

		contentPanel.Controls.Add(deviceSelection);
		contentPanel.Controls.Add(deviceInfo);
		contentPanel.Controls.Add(deviceMapping);

		mixCreatedMessage = LocalizedStrings.Text237();
		unsavedChangesMessage = LocalizedStrings.Text230();
	}

	//forwards changes of the child panels
	private void OnChildChanged()
	{
		RaiseHandler();
	}

	//Method is used, when a device name is changed
	private void ApplyDeviceName(DeviceBase device, string newname)
	{
		// Renames in place, raises the change, then reloads the list so the new name appears.
		device.Name = newname;
		OnChildChanged();
		deviceSelection.LoadDevices(lib.DeviceList, lib.MaxDevicesReached());
	}

	/// <summary>
	/// Lock-free add: read the current delegate, combine, and store only if the field still holds
	/// what was read; if another thread changed it in between, the loop retries with the new value.
	/// </summary>
	public void AddChangedHandler(StateChangedHandler value)
	{
		StateChangedHandler oldEventval;
		StateChangedHandler newEventval;

		do
		{
			oldEventval = onStateChanged;
			newEventval = (StateChangedHandler)Delegate.Combine(oldEventval, value);
		}
		while ((object)System.Threading.Interlocked.CompareExchange(ref onStateChanged, newEventval, oldEventval) != (object)oldEventval);
	}

	/// <summary>
	/// Same compare-and-swap loop as AddChangedHandler, removing instead of combining.
	/// </summary>
	public void RemoveChangedHandler(StateChangedHandler value)
	{
		StateChangedHandler oldEventval;
		StateChangedHandler newEventval;

		do
		{
			oldEventval = onStateChanged;
			newEventval = (StateChangedHandler)Delegate.Remove(oldEventval, value);
		}
		while ((object)System.Threading.Interlocked.CompareExchange(ref onStateChanged, newEventval, oldEventval) != (object)oldEventval);
	}

	//an IR device is requested, the next added IR device is shown for mapping
	private void RequestIrDevice()
	{
		// The flag makes DeviceAdded treat the next added device as the answer to this request,
		// and it stops OnVisibleChanged from resetting the panel to the list.
		irDeviceRequested = true;
		if (onStateChanged != null)
		{
			onStateChanged();
		}
	}

	//device UC requests new design
	private void CreateDefaultRfDevice()
	{
		// Both name arguments are the same decoded resource string.
		lib.CreateRFDevice(ResourceStrings.DecodeString(1055508086), ResourceStrings.DecodeString(1055508086));
	}

	//Callback after the message about a new mix device was closed
	private void OnMixDeviceMessageClosed(DialogResult res, object obj)
	{
		// Forced, so the list is reloaded and shown even if its menu button is already selected.
		SelectMenu(SideMenu.MenuItem.MenuButton1, true);
	}

	//called when a new device is made
	public void DeviceAdded(DeviceBase obj)
	{
		// Any added device clears the flag, but only an IRDevice switches views; a device of
		// another type ends the request with no further action.
		if (irDeviceRequested == true)//create RF from IR
		{
			irDeviceRequested = false;
			if (obj is IRDevice)
			{
				deviceMapping.SelectDevices(lib.DeviceList, obj);
				deviceSelection.LoadDevices(lib.DeviceList, lib.MaxDevicesReached());
				OnChildChanged();

				// The view switches come after Visible is set, so they override the device list
				// and its side menu item that OnVisibleChanged selects when the panel becomes
				// visible. The flag was already cleared above, so that handler does not skip the
				// list.
				this.Visible = true;
				deviceMapping.Visible = true;
				deviceSelection.Visible = false;
				deviceInfo.Visible = false;
				sideMenu.SelectMenuButton(SideMenu.MenuItem.MenuButton3);
			}
		}
		else
		{
			// With no IR request pending, RF devices are preselected in the mapping form and
			// listed, and mix devices bring up a message whose closing returns the panel to the
			// list.
			if (obj is RFDevice)
			{
				OnChildChanged();
				deviceMapping.SelectDevices(lib.DeviceList, obj);
				deviceSelection.LoadDevices(lib.DeviceList, lib.MaxDevicesReached());
			}
			if (obj is RFMixDevice)
			{
				OnChildChanged();
				InfoPanel.ShowMessage(this, mixCreatedMessage, 2000, new InfoPanel.ResultCallback(OnMixDeviceMessageClosed), null);
			}
		}
	}

	//refreshes the device list after the library finished loading
	private void OnLibOperationDone(LibErrorCode code, int value, bool flag)
	{
		// Other error codes leave the list as it was.
		if (code == LibErrorCode.OK)
		{
			deviceSelection.LoadDevices(lib.DeviceList, lib.MaxDevicesReached());
		}
	}

	//refreshes the device list after the library finished uploading
	private void OnLibOperationDone(LibErrorCode code, bool flag, string text)
	{
		if (code == LibErrorCode.OK)
		{
			deviceSelection.LoadDevices(lib.DeviceList, lib.MaxDevicesReached());
		}
	}

	private void RefreshDeviceList()
	{
		deviceSelection.LoadDevices(lib.DeviceList, lib.MaxDevicesReached());
	}

	//creates a new RF device with the given name
	private void ApplyDeviceName(string name)
	{
		// This overload creates a new RF device with the given name rather than renaming one; its
		// second argument is the same decoded string that CreateDefaultRfDevice uses.
		lib.CreateRFDevice(name, ResourceStrings.DecodeString(1055508086));
	}

	//callback of the delete question
	private void OnDeleteConfirmed(DialogResult res, object obj)
	{
		// obj is the device that DeleteDevice passed to ShowMessage; any answer other than Yes
		// keeps the device.
		if (res == DialogResult.Yes)
		{
			lib.RemoveDevice((DeviceBase)obj);
			RaiseHandler();
			deviceSelection.LoadDevices(lib.DeviceList, lib.MaxDevicesReached());
		}
	}

	//toplevel device UC requests deleting device
	private void DeleteDevice(DeviceBase device)
	{
		// The devices affected by the deletion decide which warning is shown. For example, a macro
		// plus an IR mix device gives the combined message, while an empty list deletes the device
		// at once without asking.
		List<DeviceBase> affectedDevices = lib.AffectedByDeleting(device);
		bool macroAffected = false;
		bool mixAffected = false;

		foreach (DeviceBase affected in affectedDevices)
		{
			if (affected is MacroDevice)
			{
				macroAffected = true;
			}
			if (affected is RFMixDevice)
			{
				mixAffected = true;
			}
			if (affected is IRMixDevice)
			{
				mixAffected = true;
			}
		}

		// Each warning hands the delete to OnDeleteConfirmed and returns, so the removal below
		// runs only when no macro or mix device is affected.
		if (macroAffected && mixAffected)
		{
			InfoPanel.ShowMessage(this, LocalizedStrings.Text229(), MessageBoxButtons.YesNo, new InfoPanel.ResultCallback(OnDeleteConfirmed), device);
			return;
		}
		if (macroAffected)
		{
			InfoPanel.ShowMessage(this, LocalizedStrings.Text226(), MessageBoxButtons.YesNo, new InfoPanel.ResultCallback(OnDeleteConfirmed), device);
			return;
		}
		if (mixAffected)
		{
			InfoPanel.ShowMessage(this, LocalizedStrings.Text236(), MessageBoxButtons.YesNo, new InfoPanel.ResultCallback(OnDeleteConfirmed), device);
			return;
		}

		lib.RemoveDevice(device);
		RaiseHandler();
		deviceSelection.LoadDevices(lib.DeviceList, lib.MaxDevicesReached());
	}

	//called if a mix device is chosen to edit its key mappings
	private void EditMixDevice(DeviceBase device)
	{
		bool found = false;

		// Only RF mix devices open the mapping view; other types, and devices with no Equals match
		// in the library list, are ignored.
		if (device is RFMixDevice)
		{
			for (int i = 0; i < lib.DeviceList.Count; i++)
			{
				if (lib.DeviceList[i].Equals(device))
				{
					editedDeviceIndex = i;
					found = true;
					break;
				}
			}

			if (found)
			{
				// Kept so that OnMixDeviceChanged can find the entry to replace after editing.
				editedMixDevice = (RFMixDevice)device;
				deviceSelection.Visible = false;
				deviceMapping.ShowRfMixDevice((RFMixDevice)device, lib.DeviceList);
				deviceMapping.Visible = true;
				sideMenu.SelectMenuButton(SideMenu.MenuItem.MenuButton3);
			}
		}
	}

	//new design created, it will be appended to the device list
	private void OnMixDeviceChanged(DeviceBase value)
	{
		// Add mode appends the device to the library. Edit mode replaces the entry equal to
		// editedMixDevice, raising the change only if a match is found, then forces a return to
		// the list. Other modes do nothing.
		switch (deviceMapping.GetMappingMode())
		{
			case DeviceMappingForm.MappingMode.Add:
				lib.AddDevice(value);
				break;
			case DeviceMappingForm.MappingMode.Edit:
				for (int i = 0; i < lib.DeviceList.Count; i++)
				{
					if (lib.DeviceList[i].Equals(editedMixDevice))
					{
						lib.DeviceList[i] = value;
						RaiseHandler();
						break;
					}
				}
				SelectMenu(SideMenu.MenuItem.MenuButton1, true);
				break;
			default:
				break;
		}
	}

	//called if another window is accessed from menu window
	private void SelectMenu(SideMenu.MenuItem value)
	{
		// Unforced, and wired to the side menu, so clicking the button that is already selected
		// does nothing.
		SelectMenu(value, false);
	}

	public void AddResultHandler(ResultHandler value)
	{
		ResultHandler oldEventval;
		ResultHandler newEventval;

		do
		{
			oldEventval = onResult;
			newEventval = (ResultHandler)Delegate.Combine(oldEventval, value);
		}
		while ((object)System.Threading.Interlocked.CompareExchange(ref onResult, newEventval, oldEventval) != (object)oldEventval);
	}

	public void RemoveResultHandler(ResultHandler value)
	{
		ResultHandler oldEventval;
		ResultHandler newEventval;

		do
		{
			oldEventval = onResult;
			newEventval = (ResultHandler)Delegate.Remove(oldEventval, value);
		}
		while ((object)System.Threading.Interlocked.CompareExchange(ref onResult, newEventval, oldEventval) != (object)oldEventval);
	}

	//callback if unsaved entry could exist
	private void OnDiscardConfirmed(DialogResult res, object obj)
	{
		if (res == DialogResult.Yes)
		{
			// Committing is allowed again first, so the ConfirmDiscardChanges call inside
			// SelectMenu passes instead of asking a second time.
			deviceMapping.SetCommitAllowed(true);

			// A menu item means the request came from SelectMenu; any other value is handed to the
			// onResult subscribers.
			if (obj is SideMenu.MenuItem)
			{
				SelectMenu((SideMenu.MenuItem)obj, true);
			}
			else
			{
				if (onResult != null)
				{
					onResult(obj);
				}
			}
		}
	}

	//check if all inputs are made
	public bool ConfirmDiscardChanges(object value)
	{
		// While the mapping form has uncommitted input, this shows a Yes/No question and returns
		// false; the pending action then runs only later, in OnDiscardConfirmed.
		if (deviceMapping.IsCommitAllowed() == false)
		{
			InfoPanel.ShowMessage(this, unsavedChangesMessage, MessageBoxButtons.YesNo, new InfoPanel.ResultCallback(OnDiscardConfirmed), value);
			return false;
		}
		return true;
	}

	//called if another window is accessed from menu window
	private void SelectMenu(SideMenu.MenuItem value, bool forceNextWindow)
	{
		// Menu switches are ignored while a message is open.
		if (InfoPanel.IsOpen() == true)
		{
			return;
		}

		if (ConfirmDiscardChanges(value) == false)
		{
			return;
		}

		// An unforced selection of the current button is ignored, for example clicking the list
		// button while the list is shown.
		if (forceNextWindow == false)//functionality to check if same click occured
		{
			if (sideMenu.GetSelectedMenuButton() == value)
			{
				return;
			}
		}

		// Each view case selects its button, loads data into one child, shows it, hides the others
		// and hides the overlay. Button 5 instead shows the overlay over the content panel with
		// all three children hidden.
		switch (value)
		{
			case SideMenu.MenuItem.MenuButton1:
				sideMenu.SelectMenuButton(SideMenu.MenuItem.MenuButton1);
				deviceSelection.LoadDevices(lib.DeviceList, lib.MaxDevicesReached());
				deviceSelection.Visible = true;

				deviceInfo.Visible = false;
				deviceMapping.Visible = false;
				OverlayPanel.Hide();
				break;

			case SideMenu.MenuItem.MenuButton2:
				sideMenu.SelectMenuButton(SideMenu.MenuItem.MenuButton2);
				deviceInfo.LoadRfDevices(lib.DeviceList);
				deviceInfo.Visible = true;

				deviceSelection.Visible = false;
				deviceMapping.Visible = false;
				OverlayPanel.Hide();
				break;

			case SideMenu.MenuItem.MenuButton3:
				sideMenu.SelectMenuButton(SideMenu.MenuItem.MenuButton3);
				deviceMapping.ShowDeviceList(lib.DeviceList, lib.MaxDevicesReached());
				deviceMapping.Visible = true;

				deviceSelection.Visible = false;
				deviceInfo.Visible = false;
				OverlayPanel.Hide();
				break;

			case SideMenu.MenuItem.MenuButton5:
				sideMenu.SelectMenuButton(SideMenu.MenuItem.MenuButton5);
				OverlayPanel.Show(contentPanel);

				deviceSelection.Visible = false;
				deviceInfo.Visible = false;
				deviceMapping.Visible = false;
				break;

			default:
				break;
		}
	}

	//overriden method to return children
	public override Control GetVisibleControl()
	{
		// Checked in this order, so if several children were visible, the list wins over info, and
		// info over mapping.
		if (deviceSelection.Visible == true)
		{
			return deviceSelection;
		}
		else if (deviceInfo.Visible == true)
		{
			return deviceInfo;
		}
		else if (deviceMapping.Visible == true)
		{
			return deviceMapping;
		}
		else
		{
			return base.GetVisibleControl();
		}
	}

	//overriden to return content
	public override Control GetContentControl()
	{
		return contentPanel;
	}

	//first activation of form shows the device list
	protected override void OnVisibleChanged(EventArgs evPara2)
	{
		// Showing the panel resets it to the device list unless an IR device request is pending;
		// in that case DeviceAdded chooses the view.
		if (this.Visible == true)
		{
			if (irDeviceRequested != true)
			{
				irDeviceRequested = false;
				SelectMenu(SideMenu.MenuItem.MenuButton1, true);
			}
		}

		base.OnVisibleChanged(evPara2);
	}

	//method prepares form for new usage
	internal void HideAndReset()
	{
		// Clearing the flag means that the next time the panel is shown, OnVisibleChanged returns
		// it to the device list.
		irDeviceRequested = false;
		this.Visible = false;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Designer layout: a side menu 176 pixels wide, with the content panel to its right taking the
	/// remaining 841 of the 1017 width. Menu selections go to the unforced SelectMenu.
	/// </summary>
	private void InitializeComponent()
	{
		contentPanel = new Panel();
		sideMenu = new SideMenu();
		this.SuspendLayout();
		// 
		// contentPanel
		// 
		this.contentPanel.Location = new Point(176, 0);
		this.contentPanel.Name = ResourceStrings.DecodeString(1055513406);
		this.contentPanel.Size = new Size(841, 556);
		this.contentPanel.TabIndex = 1;
		// 
		// sideMenu
		// 
		this.sideMenu.Location = new Point(0, 0);
		this.sideMenu.Name = ResourceStrings.DecodeString(1055513362);
		this.sideMenu.Size = new Size(176, 556);
		this.sideMenu.TabIndex = 0;
		this.sideMenu.AddMenuSelectedHandler(new SideMenu.MenuSelectedHandler(SelectMenu));
		// 
		// DevicePanel
		// 
		this.AutoScaleDimensions = new SizeF(6F, 13F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.Controls.Add(this.contentPanel);
		this.Controls.Add(this.sideMenu);
		this.Name = ResourceStrings.DecodeString(1055508033);
		this.Size = new Size(1017, 556);
		this.ResumeLayout(false);
	}
}
