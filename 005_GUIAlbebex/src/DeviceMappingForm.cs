/*
 * Builds or edits an RF mix device by pairing keys of a base RF remote with functions of IR
 * devices or with macros. ShowDeviceList opens Add mode with no mix device, and ShowRfMixDevice
 * opens Edit mode on a copy of an existing one. Picking a base remote in cmbBaseDevice creates or
 * rebases _mixDevice. Drops onto pnlTargetRFSlot and the Reload button then add mappings to it and
 * repaint the slot keys. The apply button (btnReset) stores the name and raises mixDeviceChanged.
 * Picking a browse entry sets _isBrowsing and raises rfNoneSelected or irNoneSelected, and the
 * next SelectDevices call rebuilds the matching list and selects the new device.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ConfigTool_Lib.Device;
using ConfigTool_Lib.Keys;
using ConfigTool_Tools;
using System.Drawing;

public sealed partial class DeviceMappingForm : BasePanel
{
    /// <summary>
    /// Signatures of the three private events below; outside code subscribes through the Add and
    /// Remove method pairs.
    /// </summary>
    public delegate void MixDeviceChangedHandler(DeviceBase device);
    public delegate void IrNoneSelectedHandler();
    public delegate void RfNoneSelectedHandler();

    /// <summary>
    /// Null in Add mode until a base RF remote is picked; most handlers return early or only reset
    /// labels while it is null.
    /// </summary>
    RFMixDevice _mixDevice;
    /// <summary>
    /// Set only when a real IR device is picked in cmbTargetRF; key drops, Reload and the key info
    /// labels need it to be non-null.
    /// </summary>
    IRDevice selectedIR;
    /// <summary>
    /// Set when a browse entry is picked; SelectDevices acts only while it is set and clears it, so
    /// each browse request allows one list refresh.
    /// </summary>
    bool _isBrowsing;
    /// <summary>
    /// Rectangle of the system drag size centred on the last mouse-down in the macro list; it
    /// starts as Rectangle.Empty, which HandleMacroMove treats as no press yet.
    /// </summary>
    Rectangle dragBoxFromMouseDown;

    private event RfNoneSelectedHandler rfNoneSelected;
    private event IrNoneSelectedHandler irNoneSelected;
    private event MixDeviceChangedHandler mixDeviceChanged;

    /// <summary>
    /// Localized texts, filled in the constructor; HandleCmbTargetRF tells the macro browse entry
    /// from the IR one by comparing its text with MACRO_BROWSE.
    /// </summary>
    string RF_BROWSE = "";
    string IR_BROWSE = "";
    string DEFAULT_DEVICE_NAME = "";
    string MACRO_BROWSE = "";
    string RF_FUNCTION = "";
    string RF_BUTTON = "";
    string RF_DEVICE = "";
    string MRKEY_LABEL_ADD = string.Empty;
    string MRKEY_LABEL_EDIT = string.Empty;
    string APPLY_TEXT_ADD = string.Empty;
    string APPLY_TEXT_EDIT = string.Empty;

    /// <summary>
    /// Stays Add until ShowRfMixDevice switches it to Edit; ShowDeviceList sets it back to Add.
    /// </summary>
    MappingMode _mappingMode = MappingMode.Add;
    /// <summary>
    /// False while there are unapplied mappings, even while an empty name keeps apply disabled.
    /// True after apply, or when there is no mix device.
    /// </summary>
    bool _commitAllowed = true;

    public DeviceMappingForm()
    {
        // Must run first, because every later line reads or writes controls it creates.
        InitializeComponent();

        lblFunctionValue.Text = LocalizedStrings.Text194();
        lblMixFunction.Text = LocalizedStrings.Text185();
        lblNoneRFDevice.Text = LocalizedStrings.Text193();
        lblRFMixName.Text = LocalizedStrings.Text190();
        lblTargetRFButton.Text = LocalizedStrings.Text195();
        lblTargetRF.Text = LocalizedStrings.Text192();
        lblTargetRFName.Text = LocalizedStrings.Text191();
        lblRestore.Text = LocalizedStrings.Text189();
        btnRestore.Text = LocalizedStrings.Text182();
        lblReload.Text = LocalizedStrings.Text186();
        btnReload.Text = LocalizedStrings.Text179();
        lblMRKeyButton.Text = LocalizedStrings.Text187();
        btnReset.Text = LocalizedStrings.Text180();
        pnlTargetRFSlot.ClearSelection();
        pnlMRKeys.ClearSelection();
        // The read-only text box sits where the base combobox is, so in Edit mode it takes the
        // combobox's place and the base remote cannot be changed.
        txtTargetRFName.Location = cmbBaseDevice.Location;
        txtTargetRFName.Visible = false;

        RF_BROWSE = LocalizedStrings.Text184();
        IR_BROWSE = LocalizedStrings.Text183();
        DEFAULT_DEVICE_NAME = LocalizedStrings.Text197();
        MACRO_BROWSE = LocalizedStrings.Text196();
        RF_DEVICE = LocalizedStrings.Text231();
        RF_FUNCTION = LocalizedStrings.Text232();
        RF_BUTTON = LocalizedStrings.Text233();
        MRKEY_LABEL_ADD = LocalizedStrings.Text187();
        MRKEY_LABEL_EDIT = LocalizedStrings.Text188();
        APPLY_TEXT_ADD = LocalizedStrings.Text180();
        APPLY_TEXT_EDIT = LocalizedStrings.Text181();
    }

    /// <summary>
    /// Opens Edit mode: the lists are refilled, the base remote is selected, which runs
    /// HandleCmbBaseDevice on the copy, and the slot panel shows main keys in blue and mapped keys
    /// in red.
    /// </summary>
    public void ShowRfMixDevice(RFMixDevice device, List<DeviceBase> deviceList)
    {
        _mappingMode = MappingMode.Edit;

        FillDeviceLists(deviceList, false);

        RFDevice rfDev = device.BaseDevice;
        // Built before the base selection, so the SelectedIndexChanged handler sets the base of
        // this copy and not of the mix device last applied, which is in the device list.
        _mixDevice = new RFMixDevice(device);
        for (int i = 0; i < cmbBaseDevice.Items.Count; i++)
        {
            // The type check skips the trailing browse entry; with no match the selection stays at
            // -1 after the refill, and the base handler does not run.
            if (cmbBaseDevice.Items[i] is RFDevice && cmbBaseDevice.Items[i].Equals(rfDev))
            {
                cmbBaseDevice.SelectedIndex = i;
                break;
            }
        }
        pnlTargetRFSlot.ClearSelection();
        pnlTargetRFSlot.AssignBlueKeys(_mixDevice.GetMainMRKeys());
        pnlTargetRFSlot.AssignRedKeys(_mixDevice.GetMappedMRKeys());
        pnlMRKeys.ClearSelection();
        txtDevice.Text = device.Name;
        lblButton.Text = RF_DEVICE;
        lblFunction.Text = RF_FUNCTION;
        lblDevice.Text = RF_BUTTON;

        cmbBaseMacro.Visible = false;
        pnlMRKeys.Visible = true;

        txtTargetRFName.Text = rfDev.Name;
        txtTargetRFName.Visible = true;

        cmbBaseDevice.Visible = false;
        lblMRKeyButton.Text = MRKEY_LABEL_EDIT;
        btnReset.Text = APPLY_TEXT_EDIT;

        // Apply stays disabled until a change is made. Reload stays disabled until an IR device is
        // picked. Setting the name above counts as no change, so nothing waits to be applied.
        btnRestore.EnableButton();
        btnReset.DisableButton();
        btnReload.DisableButton();
        _commitAllowed = true;
    }

    /// <summary>
    /// Answers a browse request with an updated device list. Only the list matching the type of
    /// selectDevice is rebuilt; for any other type the call only clears the flag.
    /// </summary>
    public void SelectDevices( List< DeviceBase > deviceList, DeviceBase selectDevice )
    {
        if( !_isBrowsing )
        {
            return;
        }
        // Cleared before the lists change, so a repeated call for the same request returns at the
        // check above.
        _isBrowsing = false;

        if( selectDevice is RFDevice )
        {
            // Clearing leaves SelectedIndex at -1, and HandleCmbBaseDevice returns early on -1, so
            // only the match below reaches its real work.
            cmbBaseDevice.Items.Clear( );
            foreach( DeviceBase device in deviceList )
            {
                if( device is RFDevice )
                {
                    cmbBaseDevice.Items.Add( device );
                }
            }
            // The browse entry is added after the devices so it stays the last item, as in
            // FillDeviceLists.
            cmbBaseDevice.Items.Add( new TextValue( RF_BROWSE ) );

            for( int i = 0; i < cmbBaseDevice.Items.Count; i++ )
            {
                if( cmbBaseDevice.Items[ i ].Equals( selectDevice ) )
                {
                    cmbBaseDevice.SelectedIndex = i;
                    break;
                }
            }
        }

        if( selectDevice is IRDevice )
        {
            cmbTargetRF.Items.Clear( );
            foreach( DeviceBase device in deviceList )
            {
                if( device is IRDevice )
                {
                    cmbTargetRF.Items.Add( device );
                }
            }
            cmbTargetRF.Items.Add( new TextValue( IR_BROWSE ) );
            cmbTargetRF.Items.Add( new TextValue( MACRO_BROWSE ) );

            for( int i = 0; i < cmbTargetRF.Items.Count; i++ )
            {
                if( cmbTargetRF.Items[ i ].Equals( selectDevice ) )
                {
                    cmbTargetRF.SelectedIndex = i;
                    break;
                }
            }
        }
    }

    public void ShowDeviceList(List<DeviceBase> deviceList, bool isRF_Added)
    {
        _mappingMode = MappingMode.Add;

        FillDeviceLists( deviceList, isRF_Added );

        _mixDevice = null;
        btnReset.DisableButton();
        txtDevice.Text = DEFAULT_DEVICE_NAME;
        lblButton.Text = RF_DEVICE;
        lblFunction.Text = RF_FUNCTION;
        lblDevice.Text = RF_BUTTON;

        cmbBaseMacro.Visible = false;
        pnlMRKeys.Visible = true;
        pnlTargetRFSlot.ClearSelection();
        pnlMRKeys.ClearSelection();

        txtTargetRFName.Visible = false;
        cmbBaseDevice.Visible = true;

        lblMRKeyButton.Text = MRKEY_LABEL_ADD;
        btnReset.Text = APPLY_TEXT_ADD;
        btnReload.EnableButton();
    }

    /// <summary>
    /// Base RF remotes and macros are collected in one pass and IR devices in a second; the RF list
    /// ends with its browse entry, and the IR list ends with the IR browse entry followed by the
    /// macro browse entry. isRFAdded only toggles lblFunctionValue.
    /// </summary>
    private void FillDeviceLists( List< DeviceBase > deviceList, bool isRFAdded )
    {
        cmbBaseDevice.Items.Clear( );
        cmbTargetRF.Items.Clear( );
        cmbBaseMacro.Items.Clear( );

        foreach( var device in deviceList )
        {
            if( device is RFDevice )
            {
                cmbBaseDevice.Items.Add( device );
            }
            if( device is MacroDevice )
            {
                cmbBaseMacro.Items.Add( device );
            }
        }
        cmbBaseDevice.Items.Add( new TextValue( RF_BROWSE ) );

        foreach( var device in deviceList )
        {
            if( device is IRDevice )
            {
                cmbTargetRF.Items.Add( device );
            }
        }

        cmbTargetRF.Items.Add( new TextValue( IR_BROWSE ) );
        cmbTargetRF.Items.Add( new TextValue( MACRO_BROWSE ) );

        lblFunctionValue.Visible = isRFAdded;
    }

    /// <summary>
    /// Blue keys are the main keys minus the mapped ones: main {A, B, C} with mapped {B} gives red
    /// {B} and blue {A, C}.
    /// </summary>
    private void RefreshMappedKeys()
    {
        List<MRKeyValue> keyList = _mixDevice.GetMainMRKeys();
        foreach (MRKeyValue mrMappedKey in _mixDevice.GetMappedMRKeys())
        {
            if (keyList.Contains(mrMappedKey))
            {
                keyList.Remove(mrMappedKey);
            }
        }

        pnlTargetRFSlot.ClearSelection();
        pnlTargetRFSlot.AssignRedKeys(_mixDevice.GetMappedMRKeys());
        pnlTargetRFSlot.AssignBlueKeys(keyList);
        // With no mapping at all, neither the apply button nor _commitAllowed is touched here.
        if (_mixDevice.GetMappedMRKeys().Count > 0)
        {
            // Apply also needs a name, as chk_NextButton checks.
            chk_NextButton();
            _commitAllowed = false;
        }
    }

    /// <summary>
    /// Apply is enabled only with a mix device, at least one mapping and a non-empty name. With no
    /// mix device the flag becomes true. With no mapping or an empty name the button is disabled
    /// and the flag is left as it is. Otherwise the button is enabled and the flag becomes false.
    /// </summary>
    private void chk_NextButton()
    {
        if (_mixDevice != null)
        {
            if (_mixDevice.GetMappedMRKeys().Count > 0)
            {
                if (txtDevice.Text == string.Empty)
                {
                    btnReset.DisableButton();
                    return;
                }
                btnReset.EnableButton();
                _commitAllowed = false;
                return;
            }
            btnReset.DisableButton();
            return;
        }
        btnReset.DisableButton();
        _commitAllowed = true;
    }

    public MappingMode GetMappingMode()
    {
        return _mappingMode;
    }

    /// <summary>
    /// Outside code reads and overrides the flag here; inside the form it turns false when mappings
    /// are added and true on apply.
    /// </summary>
    public bool IsCommitAllowed()
    {
        return _commitAllowed;
    }

    public void SetCommitAllowed(bool commitAllowed)
    {
        _commitAllowed = commitAllowed;
    }

    /// <summary>
    /// The events are private, so subscribing and unsubscribing only go through these pairs.
    /// </summary>
    public void AddRfNoneSelected(RfNoneSelectedHandler handler)
    {
        rfNoneSelected += handler;
    }

    public void RemoveRfNoneSelected(RfNoneSelectedHandler handler)
    {
        rfNoneSelected -= handler;
    }

    public void AddIrNoneSelected(IrNoneSelectedHandler handler)
    {
        irNoneSelected += handler;
    }

    public void RemoveIrNoneSelected(IrNoneSelectedHandler handler)
    {
        irNoneSelected -= handler;
    }

    public void AddMixDeviceChanged(MixDeviceChangedHandler handler)
    {
        mixDeviceChanged += handler;
    }

    public void RemoveMixDeviceChanged(MixDeviceChangedHandler handler)
    {
        mixDeviceChanged -= handler;
    }

    #region Handle event

    #region combobox

    private void HandleCmbBaseDevice( object sender, EventArgs e )
    {
        // -1 is reached when the items are cleared during a refill.
        if( cmbBaseDevice.SelectedIndex == -1 )
        {
            return;
        }

        // A browse entry leaves the combobox on that entry until SelectDevices selects the device
        // it returns.
        if( cmbBaseDevice.SelectedItem.GetType( ) == typeof( TextValue ) )
        {
            _isBrowsing = true;
            // Without a subscriber the flag still stays set, so the next SelectDevices call would
            // still act.
            if( rfNoneSelected != null )
            {
                rfNoneSelected( );
                return;
            }
        }
        else
        {
            if( _mixDevice == null )
            {
                // The name is taken from txtDevice at creation; apply copies the text again, so
                // later edits are kept.
                _mixDevice = new RFMixDevice( txtDevice.Text, ( RFDevice ) cmbBaseDevice.SelectedItem );
            }
            else
            {
                // Rebasing keeps the same object and its mappings, then the slot panel is
                // repainted for the new base.
                _mixDevice.BaseDevice = ( RFDevice ) cmbBaseDevice.SelectedItem;
            }
            pnlTargetRFSlot.ClearSelection();
            pnlTargetRFSlot.AssignBlueKeys(_mixDevice.GetMainMRKeys());
            pnlTargetRFSlot.AssignRedKeys(_mixDevice.GetMappedMRKeys());
        }
    }

    /// <summary>
    /// The macro browse entry swaps the key panel for the macro list and disables Reload. The IR
    /// browse entry raises irNoneSelected. A real IR device becomes selectedIR and its keys are
    /// painted red on pnlMRKeys.
    /// </summary>
    private void HandleCmbTargetRF( object sender, EventArgs e )
    {
        if( cmbTargetRF.SelectedIndex == -1 )
        {
            return;
        }

        if( cmbTargetRF.SelectedItem.GetType( ) == typeof( TextValue ) )
        {
            TextValue selectedItem = ( TextValue ) cmbTargetRF.SelectedItem;

            if( selectedItem.ToString( ) == MACRO_BROWSE )
            {
                pnlMRKeys.Visible = false;
                cmbBaseMacro.Visible = true;
                btnReload.DisableButton();
                return;
            }

            _isBrowsing = true;
            pnlMRKeys.Visible = true;
            cmbBaseMacro.Visible = false;
            btnReload.EnableButton();
            if( irNoneSelected != null )
            {
                irNoneSelected( );
                return;
            }
        }
        else
        {
            pnlMRKeys.Visible = true;
            cmbBaseMacro.Visible = false;
            btnReload.EnableButton();
            DeviceBase device = ( DeviceBase ) cmbTargetRF.SelectedItem;
            if( device is IRDevice )
            {
                selectedIR = ( IRDevice ) device;
                pnlMRKeys.ClearSelection();
                pnlMRKeys.AssignRedKeys(selectedIR.GetMainAndMappedMRKeys());
            }
        }
    }

    private void HandleSelectedMacroChanged( object sender, EventArgs e )
    {
    }
    #endregion

    /// <summary>
    /// Passes the form's own _mixDevice object to subscribers after storing the current name and
    /// marking the work as applied.
    /// </summary>
    private void HandleBtnReset( object sender, EventArgs e )
    {
        _mixDevice.Name = txtDevice.Text;
        _commitAllowed = true;
        if (mixDeviceChanged != null)
            mixDeviceChanged(_mixDevice);
    }

    /// <summary>
    /// Copies every main and mapped key of the IR device onto the same key of the mix device with
    /// that key's IR function name; for example, the IR key Power maps base key Power to the IR
    /// Power function.
    /// </summary>
    private void HandleBtnReload( object sender, EventArgs e )
    {
        if (_mixDevice != null && selectedIR != null)
        {
            List<MRKeyValue> keyList = selectedIR.GetMainAndMappedMRKeys();
            foreach (MRKeyValue mrKey in keyList)
            {
                _mixDevice.SetMapping(mrKey, selectedIR, selectedIR.GetIRFunction(mrKey).FunctionName);
            }
            RefreshMappedKeys();
        }
    }

    /// <summary>
    /// Shows the IR device name, the key's function and the key description; an empty function
    /// falls back to the placeholder. With no IR device picked, all three labels are reset.
    /// </summary>
    private void OnSelectedMRKeyChanged( object sender, MRKeyValue mrKeyValue )
    {
        if( selectedIR != null )
        {
            lblButton.Text = selectedIR.Name;
            string function = selectedIR.GetFunction( mrKeyValue );
            if( function != string.Empty )
            {
                lblFunction.Text = function;
            }
            else
            {
                lblFunction.Text = RF_FUNCTION;
            }
            lblDevice.Text = EnumUtil.GetMyEnumDescription( mrKeyValue );
            return;
        }
        lblButton.Text = RF_DEVICE;
        lblFunction.Text = RF_FUNCTION;
        lblDevice.Text = RF_BUTTON;
    }

    private void OnSourceMRKeyChanged( object sender, MRKeyValue selectedSourceMRKey )
    {
        if( _mixDevice == null )
        {
            lblButton.Text = RF_DEVICE;
            lblFunction.Text = RF_FUNCTION;
            lblDevice.Text = RF_BUTTON;
            return;
        }
        // While the restore toggle is checked, a click on a slot key restores that key's mapping
        // instead of showing it, then repaints and re-checks apply.
        if (btnRestore.IsChecked())
        {
            _mixDevice.RestoreMRKeyMapping(selectedSourceMRKey);
            pnlTargetRFSlot.ClearSelection();
            pnlTargetRFSlot.AssignBlueKeys(_mixDevice.GetMainMRKeys());
            pnlTargetRFSlot.AssignRedKeys(_mixDevice.GetMappedMRKeys());
            chk_NextButton();
            return;
        }
        // A null device in the result means the key has no mapping, so the mix device's own name
        // and the placeholders are shown.
        Tuple<DeviceBase, string> tuple = _mixDevice.GetFunction(selectedSourceMRKey);
        if (tuple.Item1 != null)
        {
            if (tuple.Item1 is RFDevice || tuple.Item1 is IRDevice)
            {
                lblButton.Text = tuple.Item1.Name;
                lblFunction.Text = tuple.Item2;
                lblDevice.Text = EnumUtil.GetMyEnumDescription(selectedSourceMRKey);
            }
            if (tuple.Item1 is MacroDevice)
            {
                // Macros have no per-key function, so the function label shows the macro's name.
                lblButton.Text = "Macro";
                lblFunction.Text = tuple.Item1.Name;
                lblDevice.Text = EnumUtil.GetMyEnumDescription(selectedSourceMRKey);
                return;
            }
        }
        else
        {
            lblButton.Text = _mixDevice.Name;
            lblFunction.Text = RF_FUNCTION;
            lblDevice.Text = RF_BUTTON;
        }
    }

    private void OnMappingSet(object sender, MRKeyValue sourceMRKey, MRKeyValue receiverMRKey)
    {
        // Ignored until both a base remote and an IR device are chosen.
        if (_mixDevice == null || selectedIR == null)
        {
            return;
        }

        // receiverMRKey names the IR key whose function is looked up; sourceMRKey is the
        // base-remote key that receives it.
        string function = selectedIR.GetFunction(receiverMRKey);
        _mixDevice.SetMapping(sourceMRKey, selectedIR, function);
        RefreshMappedKeys();
    }

    /// <summary>
    /// Handles a device dropped on a slot key; only macros are mapped, and any other device type is
    /// ignored. Unlike the key drop, no IR device is needed.
    /// </summary>
    private void OnMappingSet(object sender, MRKeyValue sourceMRKey, DeviceBase device)
    {
        if (_mixDevice == null)
        {
            return;
        }

        if (device is MacroDevice)
        {
            _mixDevice.SetMapping(sourceMRKey, (MacroDevice)device);
            List<MRKeyValue> keyList = _mixDevice.GetMainMRKeys();
            foreach (MRKeyValue mrMappedKey in _mixDevice.GetMappedMRKeys())
            {
                if (keyList.Contains(mrMappedKey))
                {
                    keyList.Remove(mrMappedKey);
                }
            }

            pnlTargetRFSlot.ClearSelection();
            pnlTargetRFSlot.AssignRedKeys(_mixDevice.GetMappedMRKeys());
            pnlTargetRFSlot.AssignBlueKeys(keyList);
            if (_mixDevice.GetMappedMRKeys().Count > 0)
            {
                chk_NextButton();
                _commitAllowed = false;
            }
        }
    }

    private void txtDevice_TextChanged(object sender, EventArgs e)
    {
        // Each name edit re-checks apply, so clearing the name disables it while mappings exist.
        chk_NextButton();
    }

    private void HandleMacroDown( object sender, MouseEventArgs e )
    {
        var dragSize = SystemInformation.DragSize;
        // With a drag size of 4 by 4 and a press at (10, 20), the box spans from (8, 18) with size
        // 4 by 4.
        dragBoxFromMouseDown = new Rectangle( new Point( e.X - ( dragSize.Width / 2 ),
                                                         e.Y - ( dragSize.Height / 2 ) ),
                                              dragSize );
    }

    private void HandleMacroMove( object sender, MouseEventArgs e )
    {
        if( cmbBaseMacro.SelectedItem == null )
            return;
        // A drag starts only with the left button held, a macro selected and the pointer outside
        // the press box.
        if( ( e.Button & MouseButtons.Left ) == MouseButtons.Left &&
            dragBoxFromMouseDown != Rectangle.Empty &&
            !dragBoxFromMouseDown.Contains( e.X, e.Y ) )
        {
            // The payload carries the macro list as State and the dragged macro as Device.
            DeviceContext data = new DeviceContext();
            data.State = cmbBaseMacro;
            data.Device = (DeviceBase)cmbBaseMacro.SelectedItem;
            cmbBaseMacro.DoDragDrop(data, DragDropEffects.Move);
            // DoDragDrop returns only after the drop ends, so the restore toggle is unchecked
            // after each macro drag.
            btnRestore.SetChecked(false);
        }
    }

    /// <summary>
    /// Raised by pnlMRKeys when a key drag ends; unchecking restore means the next slot click shows
    /// mapping info instead of restoring a key.
    /// </summary>
    private void OnDragEnded()
    {
        btnRestore.SetChecked(false);
    }
    #endregion
}
