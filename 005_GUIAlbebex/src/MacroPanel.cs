/*
 * A scrollable WinForms panel that shows a macro as a vertical list of MacroStep rows, one per
 * item held by a MacroDevice, with a TitleBar below the last row that adds a new step when
 * clicked. LoadMacro must run before any step interaction, because it sets the device list and
 * macro device that AddNewCommand and every step handler read. Each step raises events (delete,
 * move, device, command, repeat, delay, select), and the panel turns them into calls on the
 * MacroDevice at index Number - 1, so _steps order, step numbering and the device's item order
 * must stay aligned. MovePlusSignDown renumbers and repositions the rows after every structural
 * change. Three delegate fields tell the owner about the selected command type, changes in step
 * count and skipped IR devices.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ConfigTool_Lib.Device;
using ConfigTool_Lib.Keys;
using GUI_Albebex.PanelMacro;

public sealed class MacroPanel : Panel
{
    #region Variables
    /// <summary>
    /// Created in InitializeComponent and disposed in Dispose when disposing is true.
    /// </summary>
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Multicast delegate maintained by AddCommandTypeHandler and RemoveCommandTypeHandler. It is
    /// invoked with a command type whenever a row is filled, selected or switched to another kind
    /// of command.
    /// </summary>
    private CommandTypeHandler _commandTypeHandler;  // Event distributor
    /// <summary>
    /// The constructor does not add it to Controls. LoadMacro does, so it becomes visible only
    /// after the first load. MovePlusSignDown keeps it directly below the last row.
    /// </summary>
    private TitleBar _titleBar; // Adds a new step when clicked

    /// <summary>
    /// Filled by LoadMacro with RF devices and with those IR devices that have at least one unique
    /// function. The same list instance is handed to every step as its DeviceList, and
    /// AddNewCommand creates new commands for element 0.
    /// </summary>
    private List<DeviceBase> _allDevices; // Contains all Devices
    /// <summary>
    /// The macro model: item i belongs to _steps[i], which has Number i + 1.
    /// </summary>
    private MacroDevice _macroDevice; // The device where the macro commands will be written in

    /// <summary>
    /// Invoked only from CheckCountChanged, and only when the number of steps differs from
    /// _oldAmount.
    /// </summary>
    private StepCountChangedHandler _stepCountChangedHandler; // Event
    /// <summary>
    /// Invoked at most once per LoadMacro call, after the rows are built, when an IR device was
    /// filtered out.
    /// </summary>
    private NoIrDevicesHandler _noIrDevicesHandler;
    /// <summary>
    /// Rows in display order. Index i must match macro device item i, because the handlers address
    /// the device by step Number - 1.
    /// </summary>
    private List<MacroStep> _steps = new List<MacroStep>(); // Saving the steps
    /// <summary>
    /// -1 is never a real count, so the first CheckCountChanged after construction or after each
    /// LoadMacro always fires, even for zero steps.
    /// </summary>
    private int _oldAmount = -1; // used to detect if the commandlist changed 
    #endregion

    public MacroPanel() : base()
    {
        InitializeComponent();
        Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
        Size = new System.Drawing.Size(710, 352);
        // Rows beyond the fixed height become reachable by scrolling, which is why
        // MovePlusSignDown offsets positions by AutoScrollPosition.
        AutoScroll = true;
        _titleBar = new TitleBar();
        // Clicking the title bar runs AddNewCommand.
        _titleBar.AddClickHandler(new TitleBar.VoidAction(AddNewCommand));
        _titleBar.Location = new System.Drawing.Point(0, 0);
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
        this.components = new System.ComponentModel.Container();
    }

    #region Events

    /// <summary>
    /// Event to the MainForm to detect when the user selects another command. The value is the type
    /// of the command. 
    /// </summary>
    public void AddCommandTypeHandler(CommandTypeHandler eventHandler)
    {
        // Lock-free subscription. The loop reads the current delegate, combines the new handler
        // into it, and publishes the result only if the field still holds the snapshot. If another
        // thread changed the field in between, CompareExchange returns the newer value and the
        // loop retries with it.
        CommandTypeHandler _handler = _commandTypeHandler;
        CommandTypeHandler _snapshot;
        do
        {
            _snapshot = _handler;
            CommandTypeHandler _newv = (CommandTypeHandler)System.Delegate.Combine(_snapshot, eventHandler);
            _handler = System.Threading.Interlocked.CompareExchange<CommandTypeHandler>(
                ref _commandTypeHandler, _newv, _snapshot);
        } while (_handler != _snapshot);
    }

    /// <summary>
    /// Removes a handler for the command type event.
    /// </summary>
    public void RemoveCommandTypeHandler(CommandTypeHandler eventHandler)
    {
        // Same compare-and-swap loop with Delegate.Remove. Removing a handler that is not
        // subscribed leaves the list unchanged, and removing the last one leaves the field null.
        CommandTypeHandler _handler = _commandTypeHandler;
        CommandTypeHandler _snapshot;
        do
        {
            _snapshot = _handler;
            CommandTypeHandler _newv = (CommandTypeHandler)System.Delegate.Remove(_snapshot, eventHandler);
            _handler = System.Threading.Interlocked.CompareExchange<CommandTypeHandler>(
                ref _commandTypeHandler, _newv, _snapshot);
        } while (_handler != _snapshot);
    }

    /// <summary>
    /// Event to the MainForm to detect when the number of steps changes.
    /// </summary>
    public void AddStepCountHandler(StepCountChangedHandler eventHandler)
    {
        // Same compare-and-swap subscription loop as AddCommandTypeHandler, applied to the step
        // count delegate.
        StepCountChangedHandler _handler = _stepCountChangedHandler;
        StepCountChangedHandler _snapshot;
        do
        {
            _snapshot = _handler;
            StepCountChangedHandler _newv = (StepCountChangedHandler)System.Delegate.Combine(_snapshot, eventHandler);
            _handler = System.Threading.Interlocked.CompareExchange<StepCountChangedHandler>(
                ref _stepCountChangedHandler, _newv, _snapshot);
        } while (_handler != _snapshot);
    }

    /// <summary>
    /// Removes a handler for the step count event.
    /// </summary>
    public void RemoveStepCountHandler(StepCountChangedHandler eventHandler)
    {
        // Same compare-and-swap removal loop, applied to the step count delegate.
        StepCountChangedHandler _handler = _stepCountChangedHandler;
        StepCountChangedHandler _snapshot;
        do
        {
            _snapshot = _handler;
            StepCountChangedHandler _newv = (StepCountChangedHandler)System.Delegate.Remove(_snapshot, eventHandler);
            _handler = System.Threading.Interlocked.CompareExchange<StepCountChangedHandler>(
                ref _stepCountChangedHandler, _newv, _snapshot);
        } while (_handler != _snapshot);
    }

    /// <summary>
    /// Event to the MainForm raised when an IR device without usable functions was skipped.
    /// </summary>
    public void AddNoIrDevicesHandler(NoIrDevicesHandler eventHandler)
    {
        // Same compare-and-swap subscription loop, applied to the skipped IR device delegate.
        NoIrDevicesHandler _handler = _noIrDevicesHandler;
        NoIrDevicesHandler _snapshot;
        do
        {
            _snapshot = _handler;
            NoIrDevicesHandler _newv = (NoIrDevicesHandler)System.Delegate.Combine(_snapshot, eventHandler);
            _handler = System.Threading.Interlocked.CompareExchange<NoIrDevicesHandler>(
                ref _noIrDevicesHandler, _newv, _snapshot);
        } while (_handler != _snapshot);
    }

    /// <summary>
    /// Removes a handler for the skipped IR device event.
    /// </summary>
    public void RemoveNoIrDevicesHandler(NoIrDevicesHandler eventHandler)
    {
        // Same compare-and-swap removal loop, applied to the skipped IR device delegate.
        NoIrDevicesHandler _handler = _noIrDevicesHandler;
        NoIrDevicesHandler _snapshot;
        do
        {
            _snapshot = _handler;
            NoIrDevicesHandler _newv = (NoIrDevicesHandler)System.Delegate.Remove(_snapshot, eventHandler);
            _handler = System.Threading.Interlocked.CompareExchange<NoIrDevicesHandler>(
                ref _noIrDevicesHandler, _newv, _snapshot);
        } while (_handler != _snapshot);
    }
    #endregion

    #region Member

    /// <summary>
    /// Adds a new command to the current device.
    /// </summary>
    private void AddNewCommand()
    {
        // With no usable device there is nothing to build a command for, so the click is ignored
        // and no row is added.
        if (_allDevices.Count == 0)
        {
            return;
        }
        // New commands always go to the first device in the list. The IR and RF checks are
        // separate ifs, chosen by the runtime type of that device.
        if (_allDevices[0] is IRDevice)
        {
            _macroDevice.CreateNewIRMacroCommandsForDevice((IRDevice)_allDevices[0]);
        }
        if (_allDevices[0] is RFDevice)
        {
            _macroDevice.CreateNewRFCommandsForDevice((RFDevice)_allDevices[0]);
        }

        _macroDevice.GetItemCount();
        MacroCommandBase command;
        List<MacroCommandBase> commands;
        // The device's last item is read back as the new command, together with the list of
        // commands offered for its device, and used to fill the new row.
        _macroDevice.GetItem(_macroDevice.GetItemCount() - 1, out command, out commands);
        // CreateNewPanel appends the row to _steps, wires its events and selects it.
        MacroStep panel = CreateNewPanel(command, commands);
        // Rows and the title bar are repositioned before the new control is added, so the row
        // appears at its slot and the title bar drops below it.
        MovePlusSignDown();
        this.Controls.Add(panel);
        // Scrolls to the bottom so the new row is visible.
        VerticalScroll.Value = VerticalScroll.Maximum;
        CheckCountChanged();
    }

    /// <summary>
    /// Moves a step to the position of another step and refreshes all steps.
    /// </summary>
    private void Move_Panel(MacroStep step, MacroStep otherStep)
    {
        // Both rows are found by a linear search. An index stays -1 if its row is not in _steps,
        // and then nothing is changed.
        int stepIndex = -1;
        int otherIndex = -1;
        for (int i = 0; i < _steps.Count; i++)
        {
            if (step.Equals(_steps[i]))
            {
                stepIndex = i;
                break;
            }
        }
        for (int i = 0; i < _steps.Count; i++)
        {
            if (otherStep.Equals(_steps[i]))
            {
                otherIndex = i;
                break;
            }
        }
        if (stepIndex != -1 && otherIndex != -1)
        {
            // The target index goes first and the dragged row's index second. For example,
            // dropping step 3 onto step 1 calls MoveAndSortItems(0, 2).
            _macroDevice.MoveAndSortItems(otherIndex, stepIndex);
            MacroCommandBase command;
            List<MacroCommandBase> commands;
            // The row controls are not moved. Each one is refilled with the device item now at its
            // index, so the display follows the reordered model. The loop indexes _steps by the
            // device's count, which relies on both having the same length.
            for (int i = 0; i < _macroDevice.GetItemCount(); i++)
            {
                _macroDevice.GetItem(i, out command, out commands);
                SetPanel(_steps[i], command, commands);
            }
        }
    }

    /// <summary>
    /// Deletes a step from the overview and from the macro device.
    /// </summary>
    private void DeletePanel(MacroStep step)
    {
        for (int i = 0; i < _steps.Count; i++)
        {
            if (step.Equals(_steps[i]))
            {
                // The device item at the same index is deleted, keeping model and rows aligned.
                _macroDevice.DeleteItem(i);
                this.Controls.Remove(step);
                // Released once the step's own selection event, which called this, has returned.
                BeginInvoke(new MethodInvoker(step.Dispose));
                _steps.RemoveAt(i);
                // Renumbers and moves the rows that follow up by one slot. For example, deleting
                // step 2 of 4 turns the old steps 3 and 4 into steps 2 and 3.
                MovePlusSignDown();
                break;
            }
        }
        // Runs even when the row was not found; it raises the event only if the count actually
        // changed.
        CheckCountChanged();
    }

    /// <summary>
    /// Loads the macro of the given device and creates a step for each command.
    /// IR devices without functions are skipped.
    /// </summary>
    public void LoadMacro(List<DeviceBase> devices, MacroDevice macroDevice)
    {
        // Resetting to -1 makes the step count event fire after every load, even when the count
        // equals the previous macro's count.
        _oldAmount = -1;
        _allDevices = new List<DeviceBase>();
        bool deviceSkipped = false;
        foreach (DeviceBase device in devices)
        {
            // IR devices are kept only if GetFirstUniqueFunctions is non-empty, and a rejected one
            // sets the skipped flag. RF devices are always kept. Devices of any other type are
            // dropped without setting the flag.
            if (device is IRDevice)
            {
                IRDevice irDevice = (IRDevice)device;
                if (irDevice.GetFirstUniqueFunctions().Count > 0)
                {
                    _allDevices.Add(device);
                }
                else
                {
                    deviceSkipped = true;
                }
            }
            if (device is RFDevice)
            {
                _allDevices.Add(device);
            }
        }
        _macroDevice = macroDevice;
        // Old panels are released and dropped. CreateNewPanel below rebuilds _steps in device
        // order.
        foreach (MacroStep step in _steps)
        {
            step.Dispose();
        }
        _steps.Clear();

        int amount = _macroDevice.GetItemCount();
        MacroCommandBase command;
        List<MacroCommandBase> commands;
        // One row per device item, in item order, so each row gets Number i + 1 and matches item
        // i.
        for (int i = 0; i < amount; i++)
        {
            _macroDevice.GetItem(i, out command, out commands);
            CreateNewPanel(command, commands);
        }
        // Positions are set before the rows join Controls.
        MovePlusSignDown();
        // Layout is suspended while the controls are replaced, and ResumeLayout(false) resumes it
        // without forcing an immediate layout pass.
        SuspendLayout();
        // Removes the previous, already disposed rows and the title bar before the new set is
        // added.
        Controls.Clear();
        Controls.AddRange(_steps.ToArray());
        Controls.Add(_titleBar);
        VerticalScroll.Value = VerticalScroll.Maximum;
        ResumeLayout(false);
        CheckCountChanged();
        // Raised after the step count event, at most once per load, no matter how many IR devices
        // were skipped.
        if (deviceSkipped && _noIrDevicesHandler != null)
        {
            _noIrDevicesHandler();
        }
    }

    /// <summary>
    /// Create a new step for the overview.
    /// </summary>
    private MacroStep CreateNewPanel(MacroCommandBase command, List<MacroCommandBase> commands)
    {
        MacroStep step = new MacroStep();
        // Every row shares the same _allDevices instance rather than a copy.
        step.DeviceList = _allDevices;
        // Provisional number based on the current count. MovePlusSignDown assigns the final one
        // from the row's index.
        step.Number = _steps.Count + 1;
        // The row is filled before this panel subscribes to its events, so anything the row raises
        // while being filled reaches none of this panel's handlers.
        SetPanel(step, command, commands);

        // Register the events for the overview steps
        step.DeleteMe += new MacroStep.DeleteMeHandler(DeletePanel);
        step.Moved += new MacroStep.MovedHandler(Move_Panel);
        step.DeviceChanged += new MacroStep.DeviceChangedHandler(DeviceChanged);
        step.CommandChanged += new MacroStep.CommandChangedHandler(CommandChanged);
        step.RepeatChanged += new MacroStep.RepeatChangedHandler(RepeatChanged);
        step.DelayChanged += new MacroStep.DelayChangedHandler(DelayChanged);
        step.OnSelected += new MacroStep.SelectedHandler(StepSelected);
        _steps.Add(step);
        // Selects the step on creation
        step.Selected = true;
        return step;
    }

    /// <summary>
    /// Event handler when a step in the overview is clicked. 
    /// </summary>
    private void StepSelected(MacroStep _step)
    {
        // Keeps a single selection by clearing the flag on every other row.
        foreach (MacroStep step in _steps)
        {
            if (!step.Equals(_step))
            {
                step.Selected = false;
            }
        }
        if (_commandTypeHandler != null)
        {
            // Reports the kind of the selected row's command to the owner.
            _commandTypeHandler(_step.SelectedCommand);
        }
    }

    /// <summary>
    /// Set The Delay from a Step to the macro device.
    /// </summary>
    private void DelayChanged(MacroStep _step, string _delay)
    {
        MacroCommandBase _selectedCommand;
        _macroDevice.GetItem(_step.Number - 1, out _selectedCommand);
        // The item is cast straight to MacroIRCommand, because SetPanel gives a delay list only to
        // IR rows.
        MacroIRCommand _selectedIRCommand = (MacroIRCommand)_selectedCommand;
        // Delay is stored as the zero-based position of the chosen text in DelayList. The third
        // entry gives 2, and text missing from the list gives the list length.
        int _counter = 0;
        foreach (string _s in MacroIRCommand.DelayList())
        {
            if (_delay == _s)
            {
                break;
            }
            _counter++;
        }
        _selectedIRCommand.Delay = _counter;
    }

    /// <summary>
    /// Set the repeat or the volume from a Step to the macro device.
    /// </summary>
    private void RepeatChanged(MacroStep _step, string _repeat)
    {
        MacroCommandBase _selectectedCommand;
        _macroDevice.GetItem(_step.Number - 1, out _selectectedCommand);
        if (_selectectedCommand is MacroIRCommand)
        {
            MacroIRCommand _selectedIRCommand = (MacroIRCommand)_selectectedCommand;
            // Repeats is one-based: the first entry gives 1 and the third gives 3. SetPanel
            // subtracts 1 to turn it back into a list index.
            int _counter = 1;
            foreach (string _s in MacroIRCommand.RepeatList())
            {
                if (_repeat == _s)
                {
                    break;
                }
                _counter++;
            }
            _selectedIRCommand.Repeats = _counter;
        }
        if (_selectectedCommand is MacroVolumeCommand)
        {
            MacroVolumeCommand _selectedIRCommand = (MacroVolumeCommand)_selectectedCommand;
            _selectedIRCommand.Volume = Int32.Parse(_repeat);
        }
    }

    /// <summary>
    /// Set or refresh the command in the Step and in the macrodevice.
    /// </summary>
    private void CommandChanged(MacroStep _step, MacroCommandBase command)
    {
        MacroCommandBase _selectedCommand;
        // The command currently stored for this row. It is compared with the new one to decide
        // whether the kind or key really changed.
        _macroDevice.GetItem(_step.Number - 1, out _selectedCommand);


        if (command is MacroIRCommand)
        {
            MacroIRCommand _selectedIRCommand = (MacroIRCommand)command;

            if (_selectedCommand is MacroIRCommand)
            {
                MacroIRCommand _oldCommand = (MacroIRCommand)_selectedCommand;
                // Choosing the same IR command again returns early, keeping its delay and repeats
                // and skipping SetSelectedCommand.
                if (_oldCommand.IrCommand.Equals(_selectedIRCommand.IrCommand))
                {
                    return;
                }
            }
            // A different IR command starts with delay 0 and one repeat, and both boxes are reset
            // to their first entry, at index 0.
            _selectedIRCommand.Delay = 0;
            _selectedIRCommand.Repeats = 1;
            _step.SetRepeat(MacroIRCommand.RepeatList(), _selectedIRCommand.Repeats - 1);
            _step.SetDelay(MacroIRCommand.DelayList(), _selectedIRCommand.Delay);
            if (_commandTypeHandler != null)
            {
                _commandTypeHandler(MacroCommandType.IRCommand);
            }
        }
        if (command is MacroVolumeCommand)
        {
            MacroVolumeCommand _selectedIRCommand = (MacroVolumeCommand)command;
            // Any volume command replacing a volume command returns early, so the stored one and
            // its volume are kept.
            if (_selectedCommand is MacroVolumeCommand)
            {
                return;
            }
            // Volume 1 maps to index 0 of VolumeList.
            _selectedIRCommand.Volume = 1;
            _step.SetRepeat(MacroVolumeCommand.VolumeList(), _selectedIRCommand.Volume - 1);
            _step.SetDelay(null, 0);
            if (_commandTypeHandler != null)
            {
                _commandTypeHandler(MacroCommandType.VolumeCommand);
            }
        }

        if (command is MacroRFCommand)
        {
            MacroRFCommand _selectedRFCommand = (MacroRFCommand)command;
            if (_selectedCommand is MacroRFCommand)
            {
                MacroRFCommand _oldRFCommand = (MacroRFCommand)_selectedCommand;
                // An RF command with the same MrKey as the stored one is treated as unchanged.
                if (_selectedRFCommand.MrKey == _oldRFCommand.MrKey)
                {
                    return;
                }
            }
            _step.SetRepeat(null, 0);
            _step.SetDelay(null, 0);
            if (_commandTypeHandler != null)
            {
                _commandTypeHandler(MacroCommandType.RFCommand);
            }
        }
        if (command is MacroSourceCommand)
        {
            MacroSourceCommand _selectedRFCommand = (MacroSourceCommand)command;
            if (_selectedCommand is MacroSourceCommand)
            {
                MacroSourceCommand _oldRFCommand = (MacroSourceCommand)_selectedCommand;
                // A source command with the same SourceID as the stored one is treated as
                // unchanged.
                if (_selectedRFCommand.SourceID == _oldRFCommand.SourceID)
                {
                    return;
                }
            }
            _step.SetRepeat(null, 0);
            _step.SetDelay(null, 0);
            if (_commandTypeHandler != null)
            {
                _commandTypeHandler(MacroCommandType.SourceCommand);
            }
        }

        if (command is MacroPowerOnRFCommand)
        {
            if (_selectedCommand is MacroPowerOnRFCommand)
            {
                return;
            }
            _step.SetRepeat(null, 0);
            _step.SetDelay(null, 0);
            if (_commandTypeHandler != null)
            {
                _commandTypeHandler(MacroCommandType.PowerOnRFCommand);
            }
        }
        // Reached only when no branch returned early. The new command replaces the item at this
        // row's index.
        _macroDevice.SetSelectedCommand((_step.Number - 1), command);
    }

    /// <summary>
    /// A new device is selected, the command in the macro device is the 
    /// first command of the new device.
    /// </summary>
    private void DeviceChanged(MacroStep step, DeviceBase selecteddDevice)
    {
        // The model swaps the device at this index and chooses its command. Both the command and
        // the device's command list are then read back to refill the row.
        _macroDevice.ChangeToNewDeviceOnIndex(step.Number - 1, selecteddDevice);
        MacroCommandBase _selectedCommand;
        List<MacroCommandBase> _commandsOnNewDevice;
        _macroDevice.GetItem(step.Number - 1, out _selectedCommand, out _commandsOnNewDevice);
        SetPanel(step, _selectedCommand, _commandsOnNewDevice);
    }

    /// <summary>
    /// Set the values in the steps. Here are the devices and commands and the values added.
    /// </summary>
    private void SetPanel(MacroStep _step, MacroCommandBase _command, List<MacroCommandBase> _commandsOnNewDevice)
    {
        // The IR branch returns early, while the other kinds are separate ifs. A command of none
        // of these types leaves the row untouched and raises no event.
        if (_command is MacroIRCommand)
        {
            MacroIRCommand _irCommand = (MacroIRCommand)_command;
            _step.SetSelectedDevice(_irCommand.IrDevice);
            _step.SetCommands(_commandsOnNewDevice, _command);
            // Repeats - 1 turns the one-based count into a list index. Delay is already an index.
            _step.SetRepeat(MacroIRCommand.RepeatList(), _irCommand.Repeats - 1);
            _step.SetDelay(MacroIRCommand.DelayList(), _irCommand.Delay);
            if (_commandTypeHandler != null)
            {
                _commandTypeHandler(MacroCommandType.IRCommand);
            }
            return;
        }
        if (_command is MacroRFCommand)
        {
            MacroRFCommand _rfCommand = (MacroRFCommand)_command;
            _step.SetSelectedDevice(_rfCommand.RfDevice);
            _step.SetCommands(_commandsOnNewDevice, _command);
            // Kinds other than IR and volume get null lists, which clears the repeat and delay
            // boxes.
            _step.SetRepeat(null, 0);
            _step.SetDelay(null, 0);
            if (_commandTypeHandler != null)
            {
                _commandTypeHandler(MacroCommandType.RFCommand);
            }
        }
        if (_command is MacroVolumeCommand)
        {
            MacroVolumeCommand _rfCommand = (MacroVolumeCommand)_command;
            _step.SetSelectedDevice(_rfCommand.RfDevice);
            _step.SetCommands(_commandsOnNewDevice, _command);
            // Volume uses the repeat box with a one-based value, so volume 1 selects index 0.
            _step.SetRepeat(MacroVolumeCommand.VolumeList(), _rfCommand.Volume - 1);
            _step.SetDelay(null, 0);
            if (_commandTypeHandler != null)
            {
                _commandTypeHandler(MacroCommandType.VolumeCommand);
            }
        }
        if (_command is MacroSourceCommand)
        {
            MacroSourceCommand _rfCommand = (MacroSourceCommand)_command;
            _step.SetSelectedDevice(_rfCommand.RfDevice);
            _step.SetCommands(_commandsOnNewDevice, _command);
            _step.SetRepeat(null, 0);
            _step.SetDelay(null, 0);
            if (_commandTypeHandler != null)
            {
                _commandTypeHandler(MacroCommandType.SourceCommand);
            }
        }
        if (_command is MacroPowerOnRFCommand)
        {
            MacroPowerOnRFCommand _rfCommand = (MacroPowerOnRFCommand)_command;
            _step.SetSelectedDevice(_rfCommand.RfDevice);
            _step.SetCommands(_commandsOnNewDevice, _command);
            _step.SetRepeat(null, 0);
            _step.SetDelay(null, 0);
            if (_commandTypeHandler != null)
            {
                _commandTypeHandler(MacroCommandType.PowerOnRFCommand);
            }
        }
    }

    /// <summary>
    /// Relocates and renumbers all steps and places the title bar below them.
    /// </summary>
    private void MovePlusSignDown()
    {
        for (int i = 0; i < _steps.Count; i++)
        {
            // AutoScrollPosition.Y is zero or negative once scrolled. Adding it turns a content
            // position into a client position. For example, row index 2 with an offset of -100 is
            // placed at 2 × StepHeight - 100.
            _steps[i].Location = new System.Drawing.Point(0,
            MacroStep.StepHeight * i + AutoScrollPosition.Y);
            // Keeps Number equal to index + 1, which every change handler uses to address the
            // device.
            _steps[i].Number = i + 1;
        }
        // The title bar sits one row below the last step, or at the top when there are no steps.
        _titleBar.Location = new System.Drawing.Point(0,
            MacroStep.StepHeight * _steps.Count + AutoScrollPosition.Y);
    }

    /// <summary>
    /// Check if the commmands changes, if so the event for the mainform is invocated.
    /// </summary>
    private void CheckCountChanged()
    {
        // The owner is notified only when the count differs from the last reported value, so
        // repeated calls with the same count are silent.
        if (_steps.Count != _oldAmount)
        {
            _oldAmount = _steps.Count;
            if (_stepCountChangedHandler != null)
            {
                _stepCountChangedHandler();
            }
        }
    }

    /// <summary>
    /// Return the amount of commands.
    /// </summary>
    public int GetStepCount()
    {
        // Counts rows in _steps, which stays equal to the device's item count while the two are
        // aligned.
        return _steps.Count;
    }
    #endregion

    /// <summary>
    /// Receives the command kind whenever a row is filled, selected or switched to another kind of
    /// command.
    /// </summary>
    public delegate void CommandTypeHandler(MacroCommandType commandType);
    public delegate void NoIrDevicesHandler();
    public delegate void StepCountChangedHandler();
}
