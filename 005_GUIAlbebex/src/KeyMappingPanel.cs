/*
 * Runs a WinForms panel where a user builds or edits an IRMixDevice. A base IR device is picked in
 * one combo box, and a target IR device or the macro list in the other. Target keys or macro
 * devices are then dragged onto the base device's keys in the source key panel. The working state
 * lives in mixDevice and targetDevice: the combo handlers fill these fields, and after each change
 * RefreshMappedKeys and UpdateSaveButtonState redraw the source panel and the save button. Picking
 * an appended TextValue entry sets a request flag and raises createRequested, and a later
 * UpdateSelection call rebuilds both combos and reselects. Saving raises mappingSaved with the mix
 * device and clears the working state.
 */
using ConfigTool_Lib;
using ConfigTool_Lib.Device;
using ConfigTool_Lib.Keys;
using ConfigTool_Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;

public sealed partial class KeyMappingPanel : BasePanel {
    /// <summary>
    /// Mapping under construction. It is null until a base device is chosen or EditMixDevice runs,
    /// and null again after a save, ResetState or ResetToNewDevice; most handlers return early or
    /// only reset labels while it is null.
    /// </summary>
    private IRMixDevice mixDevice;
    /// <summary>
    /// IR device whose keys the target panel shows and whose functions are copied in drops and in
    /// restore-default. Choosing the macro entry leaves the previous value in place.
    /// </summary>
    private IRDevice targetDevice;
    /// <summary>
    /// Records that the base combo raised the create request, so UpdateSelection knows which combo
    /// should select the newly created device.
    /// </summary>
    private bool baseDeviceCreateRequested;
    private bool targetDeviceCreateRequested;
    /// <summary>
    /// Area around the last mouse-down on the macro list; a drag starts only once the pointer
    /// leaves it.
    /// </summary>
    private Rectangle dragBox;
    /// <summary>
    /// While true, OnBaseDeviceSelectedIndexChanged ignores selection changes, so UpdateSelection
    /// can restore the base combo without rebasing mixDevice or redrawing the source panel.
    /// </summary>
    private bool suppressBaseSelection;
    private CreateRequestedHandler createRequested;
    private MappingSavedHandler mappingSaved;
    private IContainer components;
    private RemoteControlPanel sourceKeyPanel;
    private RemoteControlPanel targetKeyPanel;
    private AutoHeightLabel deviceTypeLabel;
    private AutoHeightLabel nameLabel;
    private AutoHeightLabel keyLabel;
    private Panel namePanel;
    private Panel keyInfoPanel;
    private AutoHeightLabel restoreMappingLabel;
    private ImageButton2 restoreMappingButton;
    private AutoHeightLabel restoreDefaultLabel;
    private AutoHeightLabel deleteLabel;
    private ImageButton2 restoreDefaultButton;
    private ImageButton2 saveButton;
    private AutoHeightLabel outputFunctionValueLabel;
    private AutoHeightLabel systemKeyValueLabel;
    private AutoHeightLabel deviceValueLabel;
    private AutoHeightLabel outputFunctionLabel;
    private AutoHeightLabel systemKeyLabel;
    private AutoHeightLabel buttonInfoLabel;
    private DarkTextBox nameTextBox;
    private DarkComboBox baseDeviceComboBox;
    private DarkComboBox targetDeviceComboBox;
    private AutoHeightLabel nameConflictLabel;
    private DarkListBox macroListBox;
    private DarkTextBox baseDeviceTextBox;
    /// <summary>
    /// Text of the TextValue item appended to both combos; selecting that item raises the create
    /// request.
    /// </summary>
    private string defaultDeviceText = "默认设备";
    private string customDeviceText = "自定义设备";
    /// <summary>
    /// Text of the extra TextValue item in the target combo. OnTargetDeviceSelectedIndexChanged
    /// tells it apart from the other TextValue item by comparing ToString against this field, so
    /// the two texts must differ.
    /// </summary>
    private string macroText = "宏";
    private string unmappedText = "未映射";
    private string selectPromptText = "--请选择--";
    private string selectButtonPromptText = "--请选择按钮--";
    private string deleteButtonText = string.Empty;
    private string editButtonText = string.Empty;
    private string deleteLabelText = string.Empty;
    private string editLabelText = string.Empty;
    private PanelMode panelMode = PanelMode.Create;
    /// <summary>
    /// Set to false whenever the save button is enabled or a mapping is made, even while an empty
    /// name keeps the button disabled, and back to true after a save or when there is no mix
    /// device. Callers read it through IsSaveEnabled.
    /// </summary>
    private bool saveEnabled = true;
    
    /// <summary>
    /// InitializeComponent must run first, because every control field is null until it does. The
    /// localized strings then replace the texts set by the designer.
    /// </summary>
    public KeyMappingPanel() {
        this.InitializeComponent();
        this.nameTextBox.Text = LocalizedStrings.Text168();
        this.nameConflictLabel.Text = LocalizedStrings.Text166();
        this.deviceTypeLabel.Text = LocalizedStrings.Text157();
        this.nameLabel.Text = LocalizedStrings.Text165();
        this.keyLabel.Text = LocalizedStrings.Text162();
        this.buttonInfoLabel.Text = LocalizedStrings.Text167();
        this.outputFunctionLabel.Text = LocalizedStrings.Text164();
        this.systemKeyLabel.Text = LocalizedStrings.Text163();
        this.restoreMappingLabel.Text = LocalizedStrings.Text161();
        this.restoreMappingButton.Text = LocalizedStrings.Text156();
        this.restoreDefaultLabel.Text = LocalizedStrings.Text158();
        this.restoreDefaultButton.Text = LocalizedStrings.Text153();
        this.deleteLabel.Text = LocalizedStrings.Text159();
        this.saveButton.Text = LocalizedStrings.Text154();
        this.sourceKeyPanel.ClearSelection();
        this.targetKeyPanel.ClearSelection();
        // The read-only base text box sits exactly over the combo, and EditMixDevice swaps which
        // of the two is visible.
        this.baseDeviceTextBox.Location = this.baseDeviceComboBox.Location;
        this.baseDeviceTextBox.Visible = false;
        // This replaces the field's initializer text with the same localized string the name box
        // starts with, which ResetToNewDevice writes back into the name box.
        this.customDeviceText = LocalizedStrings.Text168();
        this.deleteButtonText = LocalizedStrings.Text154();
        this.editButtonText = LocalizedStrings.Text155();
        this.deleteLabelText = LocalizedStrings.Text159();
        this.editLabelText = LocalizedStrings.Text160();
    }
    
    /// <summary>
    /// Enters edit mode for an existing mix device. The base device is shown in a text box instead
    /// of the combo, so it cannot be changed, and the source panel shows the device's current
    /// mappings.
    /// </summary>
    public void EditMixDevice(IRMixDevice device, System.Collections.Generic.List<DeviceBase> devices) {
        this.panelMode = PanelMode.Edit;
        this.PopulateDeviceLists(devices, false);
        IRDevice baseDevice = device.BaseDevice;
        // Setting SelectedIndex raises OnBaseDeviceSelectedIndexChanged. That handler may create
        // or rebase mixDevice, which is then replaced two steps later.
        for (int index = 0; (index < this.baseDeviceComboBox.Items.Count); index = (index + 1)) {
                if ((this.baseDeviceComboBox.Items[index] is IRDevice && this.baseDeviceComboBox.Items[index].Equals(baseDevice)))
                {
                    this.baseDeviceComboBox.SelectedIndex = index;
                    break;
                }
        }
        // mixDevice is replaced with a new IRMixDevice built from the passed device; later mapping
        // calls go to this instance.
        this.mixDevice = new IRMixDevice(device);
        this.sourceKeyPanel.ClearSelection();
        this.sourceKeyPanel.AssignBlueKeys(this.mixDevice.BaseDevice.GetMainAndMappedMRKeys());
        this.sourceKeyPanel.SelectAssignedKeys(this.mixDevice.GetMappedMRKeys());
        this.targetKeyPanel.ClearSelection();
        // Setting the name raises OnNameTextChanged. This can enable the save button and clear
        // saveEnabled when the device already has mappings, but the DisableButton call at the end
        // still leaves the button disabled.
        this.nameTextBox.Text = device.Name;
        this.deviceValueLabel.Text = this.selectButtonPromptText;
        this.outputFunctionValueLabel.Text = this.unmappedText;
        this.systemKeyValueLabel.Text = this.selectPromptText;
        this.macroListBox.Visible = false;
        this.targetKeyPanel.Visible = true;
        this.baseDeviceTextBox.Text = baseDevice.Name;
        this.baseDeviceTextBox.Visible = true;
        this.baseDeviceComboBox.Visible = false;
        this.deleteLabel.Text = this.editLabelText;
        this.saveButton.Text = this.editButtonText;
        this.restoreMappingButton.EnableButton();
        this.restoreDefaultButton.DisableButton();
        this.saveButton.DisableButton();
    }
    
    /// <summary>
    /// Finishes a create request raised from either combo. It is meant to be called with the
    /// refreshed device list and the device just created. When neither request flag is set, it
    /// changes nothing.
    /// </summary>
    public void UpdateSelection(System.Collections.Generic.List<DeviceBase> devices, DeviceBase device) {
        IRDevice baseDevice = null;
        // The base device is captured before the combos are cleared, so the target-request branch
        // can reselect it afterwards.
        if ((this.mixDevice != null)) {
            baseDevice = this.mixDevice.BaseDevice;
        }
        if (this.baseDeviceCreateRequested) {
            // The flag is cleared even when the new device is not an IRDevice; in that case both
            // lists stay as they were.
            this.baseDeviceCreateRequested = false;
            if ((device is IRDevice)) {
                this.baseDeviceComboBox.Items.Clear();
                this.targetDeviceComboBox.Items.Clear();
                foreach (DeviceBase item in devices) {
                    if ((item is IRDevice)) {
                        this.baseDeviceComboBox.Items.Add(item);
                        this.targetDeviceComboBox.Items.Add(item);
                    }
                }
                this.baseDeviceComboBox.Items.Add(new TextValue(this.defaultDeviceText));
                this.targetDeviceComboBox.Items.Add(new TextValue(this.defaultDeviceText));
                this.targetDeviceComboBox.Items.Add(new TextValue(this.macroText));
                // This selection is not suppressed, so the base handler runs and builds or rebases
                // mixDevice onto the new device.
                for (int baseIndex = 0; (baseIndex < this.baseDeviceComboBox.Items.Count); baseIndex = (baseIndex + 1)) {
                    if (this.baseDeviceComboBox.Items[baseIndex].Equals(device))
                    {
                        this.baseDeviceComboBox.SelectedIndex = baseIndex;
                        break;
                    }
                }
                // Reselecting the previous target item raises the target handler again, which
                // redraws the target panel's keys.
                for (int targetIndex = 0; (targetIndex < this.targetDeviceComboBox.Items.Count); targetIndex = (targetIndex + 1)) {
                    if (this.targetDeviceComboBox.Items[targetIndex].Equals(this.targetDevice))
                    {
                        this.targetDeviceComboBox.SelectedIndex = targetIndex;
                        break;
                    }
                }
            }
        }
        if (this.targetDeviceCreateRequested) {
            this.targetDeviceCreateRequested = false;
            if ((device is IRDevice)) {
                this.baseDeviceComboBox.Items.Clear();
                this.targetDeviceComboBox.Items.Clear();
                foreach (DeviceBase item in devices) {
                    if ((item is IRDevice)) {
                        this.baseDeviceComboBox.Items.Add(item);
                        this.targetDeviceComboBox.Items.Add(item);
                    }
                }
                this.baseDeviceComboBox.Items.Add(new TextValue(this.defaultDeviceText));
                this.targetDeviceComboBox.Items.Add(new TextValue(this.defaultDeviceText));
                this.targetDeviceComboBox.Items.Add(new TextValue(this.macroText));
                // The loop bound is the base combo's count, which is one less than the target
                // combo's count because of the extra macro item. Only the IRDevice items and the
                // first TextValue item are checked.
                for (int targetIndex = 0; (targetIndex < this.baseDeviceComboBox.Items.Count); targetIndex = (targetIndex + 1)) {
                    if (this.targetDeviceComboBox.Items[targetIndex].Equals(device))
                    {
                        this.targetDeviceComboBox.SelectedIndex = targetIndex;
                        break;
                    }
                }
                // Restores the earlier base selection silently, so the mapping keeps its base
                // device and the source panel is not redrawn.
                this.suppressBaseSelection = true;
                for (int baseIndex = 0; (baseIndex < this.baseDeviceComboBox.Items.Count); baseIndex = (baseIndex + 1)) {
                    if (this.baseDeviceComboBox.Items[baseIndex].Equals(baseDevice))
                    {
                        this.baseDeviceComboBox.SelectedIndex = baseIndex;
                        break;
                    }
                }
                this.suppressBaseSelection = false;
            }
        }
    }
    
    /// <summary>
    /// Enters create mode with no mix device. A mix device is built only when a base device is
    /// later selected.
    /// </summary>
    public void ResetToNewDevice(System.Collections.Generic.List<DeviceBase> devices, bool nameConflict) {
        this.panelMode = PanelMode.Create;
        this.PopulateDeviceLists(devices, nameConflict);
        // mixDevice is cleared before the name is set, so the TextChanged handler takes the
        // no-device path: it disables save and sets saveEnabled to true.
        this.mixDevice = null;
        this.saveButton.DisableButton();
        this.nameTextBox.Text = this.customDeviceText;
        this.deviceValueLabel.Text = this.selectButtonPromptText;
        this.outputFunctionValueLabel.Text = this.unmappedText;
        this.systemKeyValueLabel.Text = this.selectPromptText;
        this.macroListBox.Visible = false;
        this.targetKeyPanel.Visible = true;
        this.sourceKeyPanel.ClearSelection();
        this.targetKeyPanel.ClearSelection();
        this.baseDeviceTextBox.Visible = false;
        this.baseDeviceComboBox.Visible = true;
        this.deleteLabel.Text = this.deleteLabelText;
        this.saveButton.Text = this.deleteButtonText;
        this.restoreDefaultButton.EnableButton();
    }
    
    /// <summary>
    /// Rebuilds all three lists from devices. IRDevice entries go into both combos, and MacroDevice
    /// entries go into the macro list. The base combo gets one TextValue item and the target combo
    /// gets two.
    /// </summary>
    private void PopulateDeviceLists(System.Collections.Generic.List<DeviceBase> devices, bool nameConflict) {
        // Clearing a combo resets its SelectedIndex to -1. The selection handlers return early on
        // -1.
        this.baseDeviceComboBox.Items.Clear();
        this.targetDeviceComboBox.Items.Clear();
        this.macroListBox.Items.Clear();
        foreach (DeviceBase device in devices) {
            if ((device is IRDevice)) {
                this.baseDeviceComboBox.Items.Add(device);
                this.targetDeviceComboBox.Items.Add(device);
            }
            if ((device is MacroDevice)) {
                this.macroListBox.Items.Add(device);
            }
        }
        this.baseDeviceComboBox.Items.Add(new TextValue(this.defaultDeviceText));
        this.targetDeviceComboBox.Items.Add(new TextValue(this.defaultDeviceText));
        this.targetDeviceComboBox.Items.Add(new TextValue(this.macroText));
        this.nameConflictLabel.Visible = nameConflict;
    }
    
    /// <summary>
    /// Redraws the source panel after mappings change. Mapped keys are shown as selected, and the
    /// base device's remaining keys are shown blue. Example: base keys A, B and C with B mapped
    /// give B selected and A and C blue.
    /// </summary>
    private void RefreshMappedKeys() {
        System.Collections.Generic.List<MRKeyValue> keysList = new System.Collections.Generic.List<MRKeyValue>();
        keysList = this.mixDevice.BaseDevice.GetMainAndMappedMRKeys();
        foreach (MRKeyValue mrKey1 in this.mixDevice.GetMappedMRKeys()) {
            if (keysList.Contains(mrKey1))
            {
                // List.Remove drops only the first matching entry, so a key listed twice by the
                // base device stays blue once.
                keysList.Remove(mrKey1);
            }
        }
        this.sourceKeyPanel.ClearSelection();
        this.sourceKeyPanel.SelectAssignedKeys(this.mixDevice.GetMappedMRKeys());
        this.sourceKeyPanel.AssignBlueKeys(keysList);
        // Save also needs a name, as UpdateSaveButtonState checks.
        if ((this.mixDevice.GetMappedMRKeys().Count > 0)) {
            this.UpdateSaveButtonState();
            // This runs after UpdateSaveButtonState, so saveEnabled ends false whenever a mapping
            // exists, even if an empty name keeps the button disabled.
            this.saveEnabled = false;
        }
    }
    
    /// <summary>
    /// The button is enabled only when a mix device exists, it has at least one mapped key, and the
    /// name text is non-empty. Every other case disables it.
    /// </summary>
    private void UpdateSaveButtonState() {
        if ((this.mixDevice != null)) {
            if ((this.mixDevice.GetMappedMRKeys().Count > 0)) {
                if ((this.nameTextBox.Text == string.Empty)) {
                    this.saveButton.DisableButton();
                }
                else {
                    this.saveButton.EnableButton();
                    this.saveEnabled = false;
                }
            }
            else {
                this.saveButton.DisableButton();
            }
        }
        else {
            this.saveButton.DisableButton();
            this.saveEnabled = true;
        }
    }
    
    public PanelMode GetPanelMode() {
        return this.panelMode;
    }
    
    public bool IsSaveEnabled() {
        return this.saveEnabled;
    }
    
    public void SetSaveEnabled(bool enabled) {
        this.saveEnabled = enabled;
    }
    
    /// <summary>
    /// Adds the handler without a lock. It combines the handler into a snapshot of the field, and
    /// CompareExchange stores the result only if the field still holds that snapshot. If another
    /// thread changed the field in between, the loop retries with the value it returned.
    /// </summary>
    public void AddCreateRequestedHandler(CreateRequestedHandler handler) {
        CreateRequestedHandler temp = this.createRequested;
        CreateRequestedHandler temp2;
        do {
            temp2 = temp;
            CreateRequestedHandler combined = ((CreateRequestedHandler)(System.Delegate.Combine(temp2, handler)));
            temp = System.Threading.Interlocked.CompareExchange( ref this.createRequested, combined, temp2);
        } while ((temp != temp2));
    }
    
    /// <summary>
    /// Removes the handler with the same snapshot-and-retry loop. Removing a handler that is not
    /// subscribed leaves the list as it is, and removing the last handler leaves the field null.
    /// </summary>
    public void RemoveCreateRequestedHandler(CreateRequestedHandler handler) {
        CreateRequestedHandler temp = this.createRequested;
        CreateRequestedHandler temp2;
        do {
            temp2 = temp;
            CreateRequestedHandler remaining = ((CreateRequestedHandler)(System.Delegate.Remove(temp2, handler)));
            temp = System.Threading.Interlocked.CompareExchange( ref this.createRequested, remaining, temp2);
        } while ((temp != temp2));
    }
    
    /// <summary>
    /// Adds a save handler with the same lock-free compare-and-retry loop as the create-request
    /// handlers.
    /// </summary>
    public void AddMappingSavedHandler(MappingSavedHandler handler) {
        MappingSavedHandler temp = this.mappingSaved;
        MappingSavedHandler temp2;
        do {
            temp2 = temp;
            MappingSavedHandler combined = ((MappingSavedHandler)(System.Delegate.Combine(temp2, handler)));
            temp = System.Threading.Interlocked.CompareExchange( ref this.mappingSaved, combined, temp2);
        } while ((temp != temp2));
    }
    
    /// <summary>
    /// Removes a save handler with the same lock-free loop. The field becomes null when no handlers
    /// remain.
    /// </summary>
    public void RemoveMappingSavedHandler(MappingSavedHandler handler) {
        MappingSavedHandler temp = this.mappingSaved;
        MappingSavedHandler temp2;
        do {
            temp2 = temp;
            MappingSavedHandler remaining = ((MappingSavedHandler)(System.Delegate.Remove(temp2, handler)));
            temp = System.Threading.Interlocked.CompareExchange( ref this.mappingSaved, remaining, temp2);
        } while ((temp != temp2));
    }
    
    private void OnBaseDeviceSelectedIndexChanged(object sender, EventArgs e) {
        // Clearing the items or rebuilding the list fires this handler with no selection, so those
        // changes are ignored here.
        if ((this.baseDeviceComboBox.SelectedIndex == -1)) {
            return;
        }
        if (this.suppressBaseSelection) {
            return;
        }
        // In this combo, the only TextValue item is the create-device entry. Picking it hands
        // control to the createRequested subscribers and, later, to UpdateSelection.
        if ((this.baseDeviceComboBox.SelectedItem.GetType() == typeof(TextValue))) {
            this.baseDeviceCreateRequested = true;
            if ((this.createRequested != null)) {
                this.createRequested();
            }
        }
        else {
            if ((this.mixDevice == null)) {
                // The first real base selection creates the mix device and takes its name from the
                // text box as it is at that moment. OnSaveButtonClick overwrites that name anyway.
                this.mixDevice = new IRMixDevice(this.nameTextBox.Text, ((IRDevice)(this.baseDeviceComboBox.SelectedItem)));
            }
            else {
                this.mixDevice.BaseDevice = ((IRDevice)(this.baseDeviceComboBox.SelectedItem));
            }
            this.sourceKeyPanel.ClearSelection();
            // All of the base device's keys are shown blue first, and then the keys already mapped
            // in the mix device are marked as selected.
            this.sourceKeyPanel.AssignBlueKeys(this.mixDevice.BaseDevice.GetMainAndMappedMRKeys());
            this.sourceKeyPanel.SelectAssignedKeys(this.mixDevice.GetMappedMRKeys());
        }
    }
    
    private void OnTargetDeviceSelectedIndexChanged(object sender, EventArgs e) {
        if ((this.targetDeviceComboBox.SelectedIndex == -1)) {
            return;
        }
        if ((this.targetDeviceComboBox.SelectedItem.GetType() == typeof(TextValue))) {
            TextValue textValue = ((TextValue)(this.targetDeviceComboBox.SelectedItem));
            // The two TextValue items are told apart only by their display text.
            if ((textValue.ToString() == this.macroText)) {
                this.targetKeyPanel.Visible = false;
                this.macroListBox.Visible = true;
                // Restore-default copies keys from targetDevice, so it is disabled while the macro
                // list replaces the target key panel.
                this.restoreDefaultButton.DisableButton();
            }
            else {
                this.targetDeviceCreateRequested = true;
                this.targetKeyPanel.Visible = true;
                this.macroListBox.Visible = false;
                this.restoreDefaultButton.EnableButton();
                if ((this.createRequested != null)) {
                    this.createRequested();
                }
            }
        }
        else {
            this.targetKeyPanel.Visible = true;
            this.macroListBox.Visible = false;
            this.restoreDefaultButton.EnableButton();
            DeviceBase device = ((DeviceBase)(this.targetDeviceComboBox.SelectedItem));
            // Only IRDevice items become the target. The device lists filled into this combo
            // contain only IRDevice items and TextValue items.
            if ((device is IRDevice)) {
                this.targetDevice = ((IRDevice)(device));
                this.targetKeyPanel.ClearSelection();
                this.targetKeyPanel.AssignRedKeys(this.targetDevice.GetMainAndMappedMRKeys());
            }
        }
    }
    
    /// <summary>
    /// Save requires mixDevice to be set. The button is enabled only in that state, because
    /// UpdateSaveButtonState disables it whenever mixDevice is null.
    /// </summary>
    private void OnSaveButtonClick(object sender, EventArgs e) {
        this.mixDevice.Name = this.nameTextBox.Text;
        this.saveEnabled = true;
        if ((this.mappingSaved != null)) {
            this.mappingSaved(this.mixDevice);
        }
        // This clears the same fields as ResetState. The combos, panels and panel mode keep their
        // current state.
        this.mixDevice = null;
        this.targetDevice = null;
        this.baseDeviceCreateRequested = false;
        this.targetDeviceCreateRequested = false;
    }
    
    private void OnSourceKeyClicked(object sender, MRKeyValue key) {
        if ((this.mixDevice == null)) {
            this.deviceValueLabel.Text = this.selectButtonPromptText;
            this.outputFunctionValueLabel.Text = this.unmappedText;
            this.systemKeyValueLabel.Text = this.selectPromptText;
            return;
        }
        // While the toggle-mode restore button is checked, a click restores the key's mapping
        // instead of showing its details. The redraw here colors all base keys blue before marking
        // the mapped ones.
        if (this.restoreMappingButton.IsChecked()) {
            this.mixDevice.RestoreMRKeyMapping(key);
            this.sourceKeyPanel.ClearSelection();
            this.sourceKeyPanel.AssignBlueKeys(this.mixDevice.BaseDevice.GetMainAndMappedMRKeys());
            this.sourceKeyPanel.SelectAssignedKeys(this.mixDevice.GetMappedMRKeys());
            this.UpdateSaveButtonState();
            return;
        }
        // Item1 is the device the key maps to, or null when the key is unmapped. Item2 is the
        // function text. When Item1 is a device type not handled below, the labels keep their
        // previous text.
        Tuple<DeviceBase, string> function = this.mixDevice.GetFunction(key);
        if ((function.Item1 != null)) {
            if (((function.Item1 is RFDevice) 
                        || (function.Item1 is IRDevice))) {
                this.deviceValueLabel.Text = function.Item1.Name;
                this.outputFunctionValueLabel.Text = function.Item2;
                this.systemKeyValueLabel.Text = EnumUtil.GetMyEnumDescription(key);
            }
            if ((function.Item1 is MacroDevice)) {
                // For a macro, the macro's name is shown as the output function, and the device
                // label shows fixed text.
                this.deviceValueLabel.Text = "宏设备";
                this.outputFunctionValueLabel.Text = function.Item1.Name;
                this.systemKeyValueLabel.Text = EnumUtil.GetMyEnumDescription(key);
            }
        }
        else {
            this.deviceValueLabel.Text = this.mixDevice.Name;
            this.outputFunctionValueLabel.Text = this.unmappedText;
            this.systemKeyValueLabel.Text = this.selectPromptText;
        }
    }
    
    /// <summary>
    /// Relies on targetDevice being set, whose keys the target panel shows. Without a base device,
    /// and so without mixDevice, the drop is ignored, as device drops are.
    /// </summary>
    private void OnSourceKeyDropped(object sender, MRKeyValue key, MRKeyValue droppedKey) {
        if ((this.mixDevice == null)) {
            return;
        }
        string functionName = this.targetDevice.GetFunction(droppedKey);
        this.mixDevice.SetMapping(key, this.targetDevice, functionName);
        this.RefreshMappedKeys();
    }
    
    /// <summary>
    /// Only updates the info labels; it never changes a mapping. An empty function name from the
    /// target device is shown as unmapped.
    /// </summary>
    private void OnTargetKeyClicked(object sender, MRKeyValue key) {
        if ((this.targetDevice != null)) {
            this.deviceValueLabel.Text = this.targetDevice.Name;
            string functionName = this.targetDevice.GetFunction(key);
            if ((functionName != string.Empty)) {
                this.outputFunctionValueLabel.Text = functionName;
            }
            else {
                this.outputFunctionValueLabel.Text = this.unmappedText;
            }
            this.systemKeyValueLabel.Text = EnumUtil.GetMyEnumDescription(key);
        }
        else {
            this.deviceValueLabel.Text = this.selectButtonPromptText;
            this.outputFunctionValueLabel.Text = this.unmappedText;
            this.systemKeyValueLabel.Text = this.selectPromptText;
        }
    }
    
    /// <summary>
    /// Only MacroDevice drops change anything. Other device types are ignored.
    /// </summary>
    private void OnSourceDeviceDropped(object sender, MRKeyValue key, DeviceBase device) {
        if ((this.mixDevice == null)) {
            return;
        }
        if ((device is MacroDevice)) {
            this.mixDevice.SetMapping(key, ((MacroDevice)(device)));
            System.Collections.Generic.List<MRKeyValue> keysList = new System.Collections.Generic.List<MRKeyValue>();
            // Unlike RefreshMappedKeys, the keys left blue here come from the mix device's own
            // main keys rather than the base device's main-and-mapped keys.
            keysList = this.mixDevice.GetMainMRKeys();
            foreach (MRKeyValue mappedKey in this.mixDevice.GetMappedMRKeys()) {
                if (keysList.Contains(mappedKey))
                {
                    keysList.Remove(mappedKey);
                }
            }
            this.sourceKeyPanel.ClearSelection();
            this.sourceKeyPanel.SelectAssignedKeys(this.mixDevice.GetMappedMRKeys());
            this.sourceKeyPanel.AssignBlueKeys(keysList);
            if ((this.mixDevice.GetMappedMRKeys().Count > 0)) {
                this.UpdateSaveButtonState();
                // As in RefreshMappedKeys, saveEnabled is cleared after the button update whenever
                // a mapping exists.
                this.saveEnabled = false;
            }
        }
    }
    
    private void OnNameTextChanged(object sender, EventArgs e) {
        this.UpdateSaveButtonState();
    }
    
    private void OnMacroListMouseDown(object sender, MouseEventArgs e) {
        Size dragSize = SystemInformation.DragSize;
        // Centers a box the size of the system drag threshold on the press point. If DragSize is 4
        // by 4, a press at 100,50 gives a box from 98,48 with size 4 by 4.
        this.dragBox = new Rectangle(new Point((e.X - (dragSize.Width / 2)), (e.Y - (dragSize.Height / 2))), dragSize);
    }
    
    private void OnMacroListMouseMove(object sender, MouseEventArgs e) {
        if ((this.macroListBox.SelectedItem == null)) {
            return;
        }
        // A drag starts only when the left button is held and the pointer has left the box around
        // the press point, so an ordinary click does not start a drag.
        if ((((e.Button & MouseButtons.Left) 
                    == MouseButtons.Left) 
                    && ((this.dragBox != Rectangle.Empty) 
                    && this.dragBox.Contains(e.X, e.Y) != true))) {
            // The drag payload carries the list box as its State and the selected macro as its
            // Device.
            DeviceContext context = new DeviceContext();
            context.State = this.macroListBox;
            context.Device = ((DeviceBase)(this.macroListBox.SelectedItem));
            // DoDragDrop returns only when the drag ends, so restore mode is switched off after
            // the drop has been handled.
            this.macroListBox.DoDragDrop(context, DragDropEffects.Move);
            this.restoreMappingButton.SetChecked(false);
        }
    }
    
    /// <summary>
    /// Turns restore mode off after a drag from the target panel ends, so the next click on a
    /// source key shows that key's details instead of restoring its mapping.
    /// </summary>
    private void OnTargetDragEnded() {
        this.restoreMappingButton.SetChecked(false);
    }
    
    /// <summary>
    /// Maps each target key onto the same key of the mix device, using the target's own function
    /// name for that key. For example, target key K with function F becomes mapping K to the target
    /// device with F. Nothing happens without both a mix device and a target device.
    /// </summary>
    private void OnRestoreDefaultClick(object sender, EventArgs e) {
        if (((this.mixDevice != null) 
                    && (this.targetDevice != null))) {
            System.Collections.Generic.List<MRKeyValue> keys = this.targetDevice.GetMainAndMappedMRKeys();
            foreach (MRKeyValue key in keys) {
                this.mixDevice.SetMapping(key, this.targetDevice, this.targetDevice.GetIRFunction(key).FunctionName);
            }
            this.RefreshMappedKeys();
        }
    }
    
    /// <summary>
    /// Clears the working mapping, the target device and both request flags without touching any
    /// controls.
    /// </summary>
    internal void ResetState() {
        this.mixDevice = null;
        this.targetDevice = null;
        this.baseDeviceCreateRequested = false;
        this.targetDeviceCreateRequested = false;
    }
    
    protected override void Dispose(bool disposing) {
        if ((disposing && (this.components != null))) {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
    
    /// <summary>
    /// Creates and lays out the controls and wires their events. These include the name text box,
    /// both combos, the save and restore-default clicks, the source panel's click and both drop
    /// handlers, the target panel's click and drag-end handlers, and the macro list's mouse
    /// handlers. The restore-mapping button is set to toggle mode and has no click handler; only
    /// its checked state is read.
    /// </summary>
    private void InitializeComponent() {
        this.namePanel = new System.Windows.Forms.Panel();
        this.nameTextBox = new DarkTextBox();
        this.keyInfoPanel = new System.Windows.Forms.Panel();
        this.outputFunctionValueLabel = new AutoHeightLabel();
        this.systemKeyValueLabel = new AutoHeightLabel();
        this.deviceValueLabel = new AutoHeightLabel();
        this.outputFunctionLabel = new AutoHeightLabel();
        this.systemKeyLabel = new AutoHeightLabel();
        this.buttonInfoLabel = new AutoHeightLabel();
        this.baseDeviceTextBox = new DarkTextBox();
        this.targetKeyPanel = new RemoteControlPanel();
        this.macroListBox = new DarkListBox();
        this.nameConflictLabel = new AutoHeightLabel();
        this.targetDeviceComboBox = new DarkComboBox();
        this.baseDeviceComboBox = new DarkComboBox();
        this.saveButton = new ImageButton2();
        this.restoreDefaultButton = new ImageButton2();
        this.deleteLabel = new AutoHeightLabel();
        this.restoreDefaultLabel = new AutoHeightLabel();
        this.restoreMappingButton = new ImageButton2();
        this.restoreMappingLabel = new AutoHeightLabel();
        this.keyLabel = new AutoHeightLabel();
        this.nameLabel = new AutoHeightLabel();
        this.deviceTypeLabel = new AutoHeightLabel();
        this.sourceKeyPanel = new RemoteControlPanel();
        this.namePanel.SuspendLayout();
        this.keyInfoPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // namePanel
        // 
        this.namePanel.BackColor = System.Drawing.Color.DimGray;
        this.namePanel.Controls.Add(this.nameTextBox);
        this.namePanel.Location = new System.Drawing.Point(581, 45);
        this.namePanel.Name = "zn";
        this.namePanel.Size = new System.Drawing.Size(227, 29);
        this.namePanel.TabIndex = 7;
        // 
        // nameTextBox
        // 
        this.nameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.nameTextBox.Font = new System.Drawing.Font("SimHei", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
        this.nameTextBox.Location = new System.Drawing.Point(3, 4);
        this.nameTextBox.Name = "aab";
        this.nameTextBox.Size = new System.Drawing.Size(221, 20);
        this.nameTextBox.TabIndex = 0;
        this.nameTextBox.Text = "--请输入--";
        this.nameTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.nameTextBox.TextChanged += new System.EventHandler(this.OnNameTextChanged);
        // 
        // keyInfoPanel
        // 
        this.keyInfoPanel.BackColor = System.Drawing.Color.DimGray;
        this.keyInfoPanel.Controls.Add(this.outputFunctionValueLabel);
        this.keyInfoPanel.Controls.Add(this.systemKeyValueLabel);
        this.keyInfoPanel.Controls.Add(this.deviceValueLabel);
        this.keyInfoPanel.Controls.Add(this.outputFunctionLabel);
        this.keyInfoPanel.Controls.Add(this.systemKeyLabel);
        this.keyInfoPanel.Controls.Add(this.buttonInfoLabel);
        this.keyInfoPanel.Location = new System.Drawing.Point(581, 82);
        this.keyInfoPanel.Name = "zo";
        this.keyInfoPanel.Size = new System.Drawing.Size(227, 81);
        this.keyInfoPanel.TabIndex = 8;
        // 
        // outputFunctionValueLabel
        // 
        this.outputFunctionValueLabel.AutoSize = true;
        this.outputFunctionValueLabel.Font = new System.Drawing.Font("SimHei", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.outputFunctionValueLabel.ForeColor = System.Drawing.Color.White;
        this.outputFunctionValueLabel.Location = new System.Drawing.Point(122, 53);
        this.outputFunctionValueLabel.Name = "zv";
        this.outputFunctionValueLabel.Size = new System.Drawing.Size(79, 17);
        this.outputFunctionValueLabel.TabIndex = 5;
        this.outputFunctionValueLabel.Text = "未映射";
        // 
        // systemKeyValueLabel
        // 
        this.systemKeyValueLabel.AutoSize = true;
        this.systemKeyValueLabel.Font = new System.Drawing.Font("SimHei", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.systemKeyValueLabel.ForeColor = System.Drawing.Color.White;
        this.systemKeyValueLabel.Location = new System.Drawing.Point(122, 32);
        this.systemKeyValueLabel.Name = "zw";
        this.systemKeyValueLabel.Size = new System.Drawing.Size(80, 17);
        this.systemKeyValueLabel.TabIndex = 4;
        this.systemKeyValueLabel.Text = "--请选择--";
        // 
        // deviceValueLabel
        // 
        this.deviceValueLabel.AutoSize = true;
        this.deviceValueLabel.Font = new System.Drawing.Font("SimHei", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.deviceValueLabel.ForeColor = System.Drawing.Color.White;
        this.deviceValueLabel.Location = new System.Drawing.Point(122, 12);
        this.deviceValueLabel.Name = "zx";
        this.deviceValueLabel.Size = new System.Drawing.Size(66, 17);
        this.deviceValueLabel.TabIndex = 3;
        this.deviceValueLabel.Text = "默认设备";
        // 
        // outputFunctionLabel
        // 
        this.outputFunctionLabel.AutoSize = true;
        this.outputFunctionLabel.Font = new System.Drawing.Font("SimHei", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.outputFunctionLabel.ForeColor = System.Drawing.Color.CornflowerBlue;
        this.outputFunctionLabel.Location = new System.Drawing.Point(6, 53);
        this.outputFunctionLabel.Name = "zy";
        this.outputFunctionLabel.Size = new System.Drawing.Size(109, 17);
        this.outputFunctionLabel.TabIndex = 2;
        this.outputFunctionLabel.Text = "输出功能按键:";
        // 
        // systemKeyLabel
        // 
        this.systemKeyLabel.AutoSize = true;
        this.systemKeyLabel.Font = new System.Drawing.Font("SimHei", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.systemKeyLabel.ForeColor = System.Drawing.Color.Red;
        this.systemKeyLabel.Location = new System.Drawing.Point(6, 32);
        this.systemKeyLabel.Name = "zz";
        this.systemKeyLabel.Size = new System.Drawing.Size(110, 17);
        this.systemKeyLabel.TabIndex = 1;
        this.systemKeyLabel.Text = "系统原始按键:";
        // 
        // buttonInfoLabel
        // 
        this.buttonInfoLabel.AutoSize = true;
        this.buttonInfoLabel.Font = new System.Drawing.Font("SimHei", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.buttonInfoLabel.ForeColor = System.Drawing.Color.White;
        this.buttonInfoLabel.Location = new System.Drawing.Point(7, 12);
        this.buttonInfoLabel.Name = "aaa";
        this.buttonInfoLabel.Size = new System.Drawing.Size(96, 17);
        this.buttonInfoLabel.TabIndex = 0;
        this.buttonInfoLabel.Text = "按钮信息";
        // 
        // baseDeviceTextBox
        // 
        this.baseDeviceTextBox.Font = new System.Drawing.Font("SimHei", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.baseDeviceTextBox.Location = new System.Drawing.Point(34, 0);
        this.baseDeviceTextBox.Name = "aag";
        this.baseDeviceTextBox.Size = new System.Drawing.Size(217, 26);
        this.baseDeviceTextBox.TabIndex = 22;
        // 
        // targetKeyPanel
        // 
        this.targetKeyPanel.Location = new System.Drawing.Point(314, 82);
        this.targetKeyPanel.Name = "zj";
        this.targetKeyPanel.Size = new System.Drawing.Size(145, 465);
        this.targetKeyPanel.TabIndex = 3;
        this.targetKeyPanel.AddDragEnded(new RemoteControlPanel.DragEndedHandler(this.OnTargetDragEnded));
        this.targetKeyPanel.AddKeyClicked(new RemoteControlPanel.KeyClickHandler(this.OnTargetKeyClicked));
        // 
        // macroListBox
        // 
        this.macroListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.macroListBox.Font = new System.Drawing.Font("SimHei", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.macroListBox.FormattingEnabled = true;
        this.macroListBox.ItemHeight = 17;
        this.macroListBox.Location = new System.Drawing.Point(311, 165);
        this.macroListBox.Name = "aaf";
        this.macroListBox.Size = new System.Drawing.Size(217, 272);
        this.macroListBox.TabIndex = 21;
        this.macroListBox.Visible = false;
        this.macroListBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMacroListMouseDown);
        this.macroListBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMacroListMouseMove);
        // 
        // nameConflictLabel
        // 
        this.nameConflictLabel.AutoSize = true;
        this.nameConflictLabel.Font = new System.Drawing.Font("SimHei", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
        this.nameConflictLabel.ForeColor = System.Drawing.Color.DarkRed;
        this.nameConflictLabel.Location = new System.Drawing.Point(467, 532);
        this.nameConflictLabel.Name = "aae";
        this.nameConflictLabel.Size = new System.Drawing.Size(112, 19);
        this.nameConflictLabel.TabIndex = 20;
        this.nameConflictLabel.Text = "名称冲突，请先修改名称！";
        this.nameConflictLabel.Visible = false;
        // 
        // targetDeviceComboBox
        // 
        this.targetDeviceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.targetDeviceComboBox.Font = new System.Drawing.Font("SimHei", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.targetDeviceComboBox.ForeColor = System.Drawing.Color.White;
        this.targetDeviceComboBox.FormattingEnabled = true;
        this.targetDeviceComboBox.SetSuppressMouseWheel(false);
        this.targetDeviceComboBox.Location = new System.Drawing.Point(311, 45);
        this.targetDeviceComboBox.Name = "aad";
        this.targetDeviceComboBox.Size = new System.Drawing.Size(217, 27);
        this.targetDeviceComboBox.TabIndex = 16;
        this.targetDeviceComboBox.SelectedIndexChanged += new System.EventHandler(this.OnTargetDeviceSelectedIndexChanged);
        // 
        // baseDeviceComboBox
        // 
        this.baseDeviceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.baseDeviceComboBox.Font = new System.Drawing.Font("SimHei", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.baseDeviceComboBox.ForeColor = System.Drawing.Color.White;
        this.baseDeviceComboBox.FormattingEnabled = true;
        this.baseDeviceComboBox.SetSuppressMouseWheel(false);
        this.baseDeviceComboBox.Location = new System.Drawing.Point(34, 45);
        this.baseDeviceComboBox.Name = "aac";
        this.baseDeviceComboBox.Size = new System.Drawing.Size(217, 27);
        this.baseDeviceComboBox.TabIndex = 15;
        this.baseDeviceComboBox.SelectedIndexChanged += new System.EventHandler(this.OnBaseDeviceSelectedIndexChanged);
        // 
        // saveButton
        // 
        this.saveButton.FlatAppearance.BorderSize = 0;
        this.saveButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
        this.saveButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
        this.saveButton.Font = new System.Drawing.Font("SimHei", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.saveButton.ForeColor = System.Drawing.Color.White;
        this.saveButton.Location = new System.Drawing.Point(581, 468);
        this.saveButton.Name = "zu";
        this.saveButton.Size = new System.Drawing.Size(142, 36);
        this.saveButton.TabIndex = 14;
        this.saveButton.Text = "按钮映射删除";
        this.saveButton.SetToggleMode(false);
        this.saveButton.SetChecked(false);
        this.saveButton.Click += new System.EventHandler(this.OnSaveButtonClick);
        // 
        // restoreDefaultButton
        // 
        this.restoreDefaultButton.FlatAppearance.BorderSize = 0;
        this.restoreDefaultButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
        this.restoreDefaultButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
        this.restoreDefaultButton.Font = new System.Drawing.Font("SimHei", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.restoreDefaultButton.ForeColor = System.Drawing.Color.White;
        this.restoreDefaultButton.Location = new System.Drawing.Point(581, 350);
        this.restoreDefaultButton.Name = "zt";
        this.restoreDefaultButton.Size = new System.Drawing.Size(142, 36);
        this.restoreDefaultButton.TabIndex = 13;
        this.restoreDefaultButton.Text = "还原系统映射";
        this.restoreDefaultButton.SetToggleMode(false);
        this.restoreDefaultButton.SetChecked(false);
        this.restoreDefaultButton.Click += new System.EventHandler(this.OnRestoreDefaultClick);
        // 
        // deleteLabel
        // 
        this.deleteLabel.AutoSize = true;
        this.deleteLabel.Font = new System.Drawing.Font("SimHei", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.deleteLabel.Location = new System.Drawing.Point(577, 446);
        this.deleteLabel.Name = "zs";
        this.deleteLabel.Size = new System.Drawing.Size(102, 19);
        this.deleteLabel.TabIndex = 12;
        this.deleteLabel.Text = "删除此映射：";
        // 
        // restoreDefaultLabel
        // 
        this.restoreDefaultLabel.AutoSize = true;
        this.restoreDefaultLabel.Font = new System.Drawing.Font("SimHei", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.restoreDefaultLabel.Location = new System.Drawing.Point(577, 328);
        this.restoreDefaultLabel.Name = "zr";
        this.restoreDefaultLabel.Size = new System.Drawing.Size(127, 19);
        this.restoreDefaultLabel.TabIndex = 11;
        this.restoreDefaultLabel.Text = "还原上一次映射：";
        // 
        // restoreMappingButton
        // 
        this.restoreMappingButton.FlatAppearance.BorderSize = 0;
        this.restoreMappingButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
        this.restoreMappingButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
        this.restoreMappingButton.Font = new System.Drawing.Font("SimHei", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.restoreMappingButton.ForeColor = System.Drawing.Color.White;
        this.restoreMappingButton.Location = new System.Drawing.Point(581, 228);
        this.restoreMappingButton.Name = "zq";
        this.restoreMappingButton.Size = new System.Drawing.Size(142, 36);
        this.restoreMappingButton.TabIndex = 10;
        this.restoreMappingButton.Text = "还原映射关系";
        this.restoreMappingButton.SetToggleMode(true);
        this.restoreMappingButton.SetChecked(false);
        // 
        // restoreMappingLabel
        // 
        this.restoreMappingLabel.AutoSize = true;
        this.restoreMappingLabel.Font = new System.Drawing.Font("SimHei", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.restoreMappingLabel.Location = new System.Drawing.Point(577, 206);
        this.restoreMappingLabel.Name = "zp";
        this.restoreMappingLabel.Size = new System.Drawing.Size(105, 19);
        this.restoreMappingLabel.TabIndex = 9;
        this.restoreMappingLabel.Text = "基础设备：";
        // 
        // keyLabel
        // 
        this.keyLabel.AutoSize = true;
        this.keyLabel.Font = new System.Drawing.Font("SimHei", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.keyLabel.Location = new System.Drawing.Point(577, 23);
        this.keyLabel.Name = "zm";
        this.keyLabel.Size = new System.Drawing.Size(58, 19);
        this.keyLabel.TabIndex = 6;
        this.keyLabel.Text = "按键：";
        // 
        // nameLabel
        // 
        this.nameLabel.AutoSize = true;
        this.nameLabel.Font = new System.Drawing.Font("SimHei", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.nameLabel.Location = new System.Drawing.Point(307, 23);
        this.nameLabel.Name = "zl";
        this.nameLabel.Size = new System.Drawing.Size(143, 19);
        this.nameLabel.TabIndex = 5;
        this.nameLabel.Text = "AP4映射组合的名称";
        // 
        // deviceTypeLabel
        // 
        this.deviceTypeLabel.AutoSize = true;
        this.deviceTypeLabel.Font = new System.Drawing.Font("SimHei", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.deviceTypeLabel.Location = new System.Drawing.Point(30, 23);
        this.deviceTypeLabel.Name = "zk";
        this.deviceTypeLabel.Size = new System.Drawing.Size(122, 19);
        this.deviceTypeLabel.TabIndex = 4;
        this.deviceTypeLabel.Text = "设备类型选择：";
        // 
        // sourceKeyPanel
        // 
        this.sourceKeyPanel.Location = new System.Drawing.Point(37, 82);
        this.sourceKeyPanel.Name = "zi";
        this.sourceKeyPanel.Size = new System.Drawing.Size(145, 465);
        this.sourceKeyPanel.TabIndex = 2;
        this.sourceKeyPanel.AddKeyClicked(new RemoteControlPanel.KeyClickHandler(this.OnSourceKeyClicked));
        this.sourceKeyPanel.AddKeyDropped(new RemoteControlPanel.KeyDropHandler(this.OnSourceKeyDropped));
        this.sourceKeyPanel.AddDeviceDropped(new RemoteControlPanel.DeviceDropHandler(this.OnSourceDeviceDropped));
        // 
        // KeyMappingPanel
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.baseDeviceTextBox);
        this.Controls.Add(this.targetKeyPanel);
        this.Controls.Add(this.macroListBox);
        this.Controls.Add(this.nameConflictLabel);
        this.Controls.Add(this.targetDeviceComboBox);
        this.Controls.Add(this.baseDeviceComboBox);
        this.Controls.Add(this.saveButton);
        this.Controls.Add(this.restoreDefaultButton);
        this.Controls.Add(this.deleteLabel);
        this.Controls.Add(this.restoreDefaultLabel);
        this.Controls.Add(this.restoreMappingButton);
        this.Controls.Add(this.restoreMappingLabel);
        this.Controls.Add(this.keyInfoPanel);
        this.Controls.Add(this.namePanel);
        this.Controls.Add(this.keyLabel);
        this.Controls.Add(this.nameLabel);
        this.Controls.Add(this.deviceTypeLabel);
        this.Controls.Add(this.sourceKeyPanel);
        this.Name = "bf";
        this.Size = new System.Drawing.Size(841, 556);
        this.namePanel.ResumeLayout(false);
        this.namePanel.PerformLayout();
        this.keyInfoPanel.ResumeLayout(false);
        this.keyInfoPanel.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    
    /// <summary>
    /// Receives the mix device at save time, after its name has been taken from the text box.
    /// </summary>
    public delegate void MappingSavedHandler(DeviceBase p0);
    
    /// <summary>
    /// Raised when a TextValue create-device entry is picked in either combo. A later
    /// UpdateSelection call acts on the request flag that this sets.
    /// </summary>
    public delegate void CreateRequestedHandler();
}
