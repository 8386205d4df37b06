using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ConfigTool_Lib;
using ConfigTool_Lib.Device;
using ConfigTool_Tools;

//Page of the IR devices: list, creation from the IR database, key assignment and IR mix devices
public sealed class FirmwarePanel : BasePanel
{
	#region Delegates

	public delegate void ResultHandler(object p0);

	#endregion

	#region private members - don't use directly

	private ConfigToolLib lib;
	private DeviceForm deviceForm;
	private ItemSelectionForm itemSelection;
	private IrDevicePanel irDeviceInfo;
	private KeyMappingPanel mixMapping;
	private KeyMappingPanel2 keyMapping;
	private IRDevice editedDevice;
	private IRMixDevice editedMixDevice;
	private string selectedBrand = string.Empty;
	private bool creationRequested;
	private bool deviceCreateSubmitted;
	private bool mixDeviceRequested;
	private ResultHandler onResult;
	private IContainer components;
	private SideMenu sideMenu;
	private Panel contentPanel;

	private string unsavedChangesMessage = string.Empty;

	#endregion

	public FirmwarePanel(ConfigToolLib configLib)
	{
		InitializeComponent();

		lib = configLib;
		sideMenu.SetMenuButton(SideMenu.MenuItem.MenuButton1, LocalizedStrings.Text003(), true, true);
		sideMenu.SetMenuButton(SideMenu.MenuItem.MenuButton2, LocalizedStrings.Text004(), true, false);
		sideMenu.SetMenuButton(SideMenu.MenuItem.MenuButton3, LocalizedStrings.Text005(), true, false);
		sideMenu.SetMenuButton(SideMenu.MenuItem.MenuButton4, LocalizedStrings.Text006(), true, false);
		sideMenu.SetMenuButton(SideMenu.MenuItem.MenuButton5, LocalizedStrings.Text018(), true, false);

		// The database lists arrive one after the other: brands, then the types of the chosen
		// brand, then the devices of brand and type.
		lib.OnGetBrand += new ConfigToolLib.OnGetBrandsDel(OnBrandsRead);
		lib.OnGetTypes += new ConfigToolLib.OnGetTypesDel(OnTypesRead);
		lib.OnGetDevices += new ConfigToolLib.OnGetDevicesDel(OnDevicesRead);
		lib.DeviceCreated += new ConfigToolLib.DeviceCreatedDel(OnDeviceCreated);
		lib.DeviceAdded += new ConfigToolLib.DeviceAddedDel(OnDeviceAdded);
		lib.DeviceUpdated += new ConfigToolLib.DeviceUpdatedDel(RefreshDeviceList);

		deviceForm = new DeviceForm();
		deviceForm.AddDeviceSelected(new DeviceForm.DeviceSelectedHandler(EditDevice));
		deviceForm.AddDeviceActivated(new DeviceForm.DeviceActivatedHandler(DeleteDevice));
		deviceForm.AddDeviceRenamed(new DeviceForm.DeviceRenamedHandler(RenameDevice));
		deviceForm.Visible = true;

		itemSelection = new ItemSelectionForm();
		itemSelection.AddFirstItemSelectedHandler(new ItemSelectionForm.FirstItemSelectedHandler(OnBrandSelected));
		itemSelection.AddSecondItemSelectedHandler(new ItemSelectionForm.SecondItemSelectedHandler(OnTypeSelected));
		itemSelection.AddSubmitHandler(new ItemSelectionForm.SubmitHandler(OnCreateSubmitted));
		itemSelection.Visible = false;

		irDeviceInfo = new IrDevicePanel();
		irDeviceInfo.Visible = false;

		keyMapping = new KeyMappingPanel2();
		keyMapping.AddMainKeysChangedHandler(new KeyMappingPanel2.MainKeysChangedHandler(OnNewDeviceSaved));
		keyMapping.AddMappedKeysChangedHandler(new KeyMappingPanel2.MappedKeysChangedHandler(OnDeviceKeysSaved));
		keyMapping.RegisterHandler(new BasePanel.BaseHandler(OnChildChanged));
		keyMapping.Visible = false;

		mixMapping = new KeyMappingPanel();
		mixMapping.AddCreateRequestedHandler(new KeyMappingPanel.CreateRequestedHandler(RequestMixIrDevice));
		mixMapping.AddMappingSavedHandler(new KeyMappingPanel.MappingSavedHandler(OnMixDeviceSaved));
		mixMapping.Visible = false;

		// All child views share contentPanel, and only their Visible flags decide which one shows.
		contentPanel.Controls.Add(deviceForm);
		contentPanel.Controls.Add(itemSelection);
		contentPanel.Controls.Add(irDeviceInfo);
		contentPanel.Controls.Add(keyMapping);
		contentPanel.Controls.Add(mixMapping);

		unsavedChangesMessage = LocalizedStrings.Text230();
	}

	//forwards changes of the child panels
	private void OnChildChanged()
	{
		RaiseHandler();
	}

	//shows one child view and hides the others
	private void ShowView(Control view)
	{
		deviceForm.Visible = view == deviceForm;
		itemSelection.Visible = view == itemSelection;
		irDeviceInfo.Visible = view == irDeviceInfo;
		keyMapping.Visible = view == keyMapping;
		mixMapping.Visible = view == mixMapping;
		OverlayPanel.Hide();
	}

	#region IR database and creation

	//shows an error of the IR database with the program's text for a data or database error
	private void ShowError(LibErrorCode code)
	{
		InfoPanel.ShowMessage(this, LocalizedStrings.Text094(), 2000, null, null);
	}

	private void OnBrandsRead(LibErrorCode code, List<string> brands)
	{
		// Without the database the warning stays under the lists and OK stays locked.
		if (code != LibErrorCode.NoError)
		{
			itemSelection.SetWarningVisible(true);
			ShowError(code);
			return;
		}
		itemSelection.SetWarningVisible(false);
		itemSelection.FillFirstList(brands);
	}

	private void OnTypesRead(LibErrorCode code, List<string> types)
	{
		if (code != LibErrorCode.NoError)
		{
			ShowError(code);
			return;
		}
		itemSelection.FillSecondList(types);
	}

	private void OnDevicesRead(LibErrorCode code, List<string> devices)
	{
		if (code != LibErrorCode.NoError)
		{
			ShowError(code);
			return;
		}
		itemSelection.FillThirdList(devices);
	}

	private void OnBrandSelected(string brand)
	{
		selectedBrand = brand;
		lib.GetTypesA(brand);
	}

	private void OnTypeSelected(string type)
	{
		lib.GetDevicesA(selectedBrand, type);
	}

	private void OnCreateSubmitted(string brand, string type, string device)
	{
		deviceCreateSubmitted = true;
		lib.CreateIRDeviceA(brand, type, device);
	}

	//a new IR device from the database is shown with its keys; it joins the project on save
	private void OnDeviceCreated(LibErrorCode code, DeviceBase device)
	{
		// A loaded project reports each of its devices as created too; only the answer to the
		// submitted creation is taken here.
		if (deviceCreateSubmitted == false)
		{
			return;
		}
		if (code != LibErrorCode.NoError)
		{
			deviceCreateSubmitted = false;
			ShowError(code);
			return;
		}
		if (device is IRDevice)
		{
			deviceCreateSubmitted = false;
			// The IR mode checks the memory left for the new device and starts unsaved.
			keyMapping.SetMode(KeyMode.modeIR);
			keyMapping.LoadDevice((IRDevice)device, lib.IRMemoryTotal, lib.IRMemoryAllocated);
			ShowView(keyMapping);
		}
	}

	//save of a new IR device
	private void OnNewDeviceSaved(DeviceBase device)
	{
		lib.AddDevice(device);
	}

	//called when a device is added to the project
	private void OnDeviceAdded(LibErrorCode code, DeviceBase device)
	{
		// An IR device asked for by the mix view goes back to it as the chosen device.
		if (device is IRDevice)
		{
			OnChildChanged();
			if (mixDeviceRequested == true)
			{
				mixDeviceRequested = false;
				mixMapping.UpdateSelection(lib.DeviceList, device);
				sideMenu.SelectMenuButton(SideMenu.MenuItem.MenuButton4);
				ShowView(mixMapping);
			}
			else
			{
				SelectMenu(SideMenu.MenuItem.MenuButton1, true);
			}
		}
		if (device is IRMixDevice)
		{
			OnChildChanged();
			SelectMenu(SideMenu.MenuItem.MenuButton1, true);
		}
	}

	//the mix view asks for a new IR device; the next added IR device is handed back to it
	private void RequestMixIrDevice()
	{
		mixDeviceRequested = true;
		sideMenu.SelectMenuButton(SideMenu.MenuItem.MenuButton2);
		ShowCreationView();
	}

	private void ShowCreationView()
	{
		ShowView(itemSelection);
		lib.GetBrandsA();
	}

	//the creation view is shown, now or when the page shows next (IR device asked for by the RF page)
	public void ShowDeviceCreation()
	{
		creationRequested = true;
		if (this.Visible == true)
		{
			creationRequested = false;
			SelectMenu(SideMenu.MenuItem.MenuButton2, true);
		}
	}

	#endregion

	#region Device list: edit, delete, rename

	private void RefreshDeviceList()
	{
		deviceForm.LoadDevices(lib.DeviceList);
		irDeviceInfo.LoadDevices(lib.DeviceList, lib.IRMemoryTotal, lib.IRMemoryTotal - lib.IRMemoryAllocated);
	}

	private void RenameDevice(DeviceBase device, string name)
	{
		device.Name = name;
		OnChildChanged();
		deviceForm.LoadDevices(lib.DeviceList);
	}

	//opens the key assignment of an IR device or the mapping of an IR mix device
	private void EditDevice(DeviceBase device)
	{
		if (device is IRDevice)
		{
			// The RF mode works on a copy; the device in the list changes only on save.
			editedDevice = (IRDevice)device;
			keyMapping.SetMode(KeyMode.modeRF);
			keyMapping.LoadDevice(editedDevice, lib.IRMemoryTotal, lib.IRMemoryAllocated);
			ShowView(keyMapping);
		}
		if (device is IRMixDevice)
		{
			editedMixDevice = (IRMixDevice)device;
			mixMapping.EditMixDevice(editedMixDevice, lib.DeviceList);
			sideMenu.SelectMenuButton(SideMenu.MenuItem.MenuButton4);
			ShowView(mixMapping);
		}
	}

	//save of the edited copy: mappings of changed functions are dropped from mixes and macros
	private void OnDeviceKeysSaved(DeviceBase device)
	{
		lib.EditIRDevice(editedDevice, (IRDevice)device);
		OnChildChanged();
		SelectMenu(SideMenu.MenuItem.MenuButton1, true);
	}

	//new mix device is appended, an edited one replaces its entry
	private void OnMixDeviceSaved(DeviceBase value)
	{
		switch (mixMapping.GetPanelMode())
		{
			case PanelMode.Create:
				lib.AddDevice(value);
				break;
			case PanelMode.Edit:
				for (int i = 0; i < lib.DeviceList.Count; i++)
				{
					if (lib.DeviceList[i].Equals(editedMixDevice))
					{
						lib.DeviceList[i] = value;
						OnChildChanged();
						break;
					}
				}
				SelectMenu(SideMenu.MenuItem.MenuButton1, true);
				break;
			default:
				break;
		}
	}

	//callback of the delete question
	private void OnDeleteConfirmed(DialogResult res, object obj)
	{
		if (res == DialogResult.Yes)
		{
			lib.RemoveDevice((DeviceBase)obj);
			OnChildChanged();
			deviceForm.LoadDevices(lib.DeviceList);
		}
	}

	//deletes the device, asking first when macros or mixes use it
	private void DeleteDevice(DeviceBase device)
	{
		List<DeviceBase> affectedDevices = lib.AffectedByDeleting(device);
		bool macroAffected = false;
		bool mixAffected = false;

		foreach (DeviceBase affected in affectedDevices)
		{
			if (affected is MacroDevice)
			{
				macroAffected = true;
			}
			if (affected is RFMixDevice || affected is IRMixDevice)
			{
				mixAffected = true;
			}
		}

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
		OnChildChanged();
		deviceForm.LoadDevices(lib.DeviceList);
	}

	#endregion

	#region Menu and leave guard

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

	//callback if unsaved entry could exist
	private void OnDiscardConfirmed(DialogResult res, object obj)
	{
		if (res == DialogResult.Yes)
		{
			keyMapping.SetKeysEnabled(true);
			mixMapping.SetSaveEnabled(true);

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

	//check if the key assignment or the mix mapping holds unsaved changes
	public bool ConfirmDiscardChanges(object value)
	{
		// Returns false whenever the question is shown; the answer arrives in OnDiscardConfirmed.
		if (keyMapping.AreKeysEnabled() == false || mixMapping.IsSaveEnabled() == false)
		{
			InfoPanel.ShowMessage(this, unsavedChangesMessage, MessageBoxButtons.YesNo, new InfoPanel.ResultCallback(OnDiscardConfirmed), value);
			return false;
		}
		return true;
	}

	//called if another window is accessed from menu window
	private void SelectMenu(SideMenu.MenuItem value)
	{
		SelectMenu(value, false);
	}

	//called if another window is accessed from menu window
	private void SelectMenu(SideMenu.MenuItem value, bool forceNextWindow)
	{
		if (InfoPanel.IsOpen() == true)
		{
			return;
		}
		if (ConfirmDiscardChanges(value) == false)
		{
			return;
		}
		if (forceNextWindow == false)
		{
			if (sideMenu.GetSelectedMenuButton() == value)
			{
				return;
			}
		}

		switch (value)
		{
			case SideMenu.MenuItem.MenuButton1:
				sideMenu.SelectMenuButton(SideMenu.MenuItem.MenuButton1);
				deviceForm.LoadDevices(lib.DeviceList);
				ShowView(deviceForm);
				break;

			case SideMenu.MenuItem.MenuButton2:
				sideMenu.SelectMenuButton(SideMenu.MenuItem.MenuButton2);
				ShowCreationView();
				break;

			case SideMenu.MenuItem.MenuButton3:
				sideMenu.SelectMenuButton(SideMenu.MenuItem.MenuButton3);
				irDeviceInfo.LoadDevices(lib.DeviceList, lib.IRMemoryTotal, lib.IRMemoryTotal - lib.IRMemoryAllocated);
				ShowView(irDeviceInfo);
				break;

			case SideMenu.MenuItem.MenuButton4:
				sideMenu.SelectMenuButton(SideMenu.MenuItem.MenuButton4);
				mixMapping.ResetToNewDevice(lib.DeviceList, lib.MaxDevicesReached());
				ShowView(mixMapping);
				break;

			// This hides all child views and shows the overlay over contentPanel instead.
			case SideMenu.MenuItem.MenuButton5:
				sideMenu.SelectMenuButton(SideMenu.MenuItem.MenuButton5);
				ShowView(null);
				OverlayPanel.Show(contentPanel);
				break;

			default:
				break;
		}
	}

	//overriden method to return children
	public override Control GetVisibleControl()
	{
		foreach (Control view in new Control[] { deviceForm, itemSelection, irDeviceInfo, keyMapping, mixMapping })
		{
			if (view.Visible == true)
			{
				return view;
			}
		}
		return base.GetVisibleControl();
	}

	//overriden to return content
	public override Control GetContentControl()
	{
		return contentPanel;
	}

	//showing the page starts with the device list, or with the creation when it was asked for
	protected override void OnVisibleChanged(EventArgs evPara2)
	{
		if (this.Visible == true)
		{
			if (creationRequested == true)
			{
				creationRequested = false;
				SelectMenu(SideMenu.MenuItem.MenuButton2, true);
			}
			else
			{
				SelectMenu(SideMenu.MenuItem.MenuButton1, true);
			}
		}

		base.OnVisibleChanged(evPara2);
	}

	#endregion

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
		// FirmwarePanel
		// 
		this.AutoScaleDimensions = new SizeF(6F, 13F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.Controls.Add(this.contentPanel);
		this.Controls.Add(this.sideMenu);
		this.Name = "FirmwarePanel";
		this.Size = new Size(1017, 556);
		this.ResumeLayout(false);
	}
}
