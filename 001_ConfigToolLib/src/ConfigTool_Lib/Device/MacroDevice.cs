namespace ConfigTool_Lib.Device
{
    using ConfigTool_Lib.Keys;
    using ConfigTool_Tools;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A macro: steps that the remote runs one after the other when the macro's slot is triggered
    /// (as a hotkey or from a key of a mix device), each an IR command of an IR device or an RF
    /// command (key, volume, source, power on) of an RF device, and the device the remote turns to
    /// afterwards.
    /// </summary>
    /// <remarks>
    /// The whole macro lives in its 64-byte APD key row (GenerateMacro), which is also what a
    /// project stores and what the remote gives back; unused bytes are 0xFF:
    /// byte 0 is the device after the macro: its APD index, 0xFE for the device selection, 0xFF
    /// for none (the editor's automatic choice). Then one record per step, whose
    /// first byte is the step code (MacroCommandType) in bits 5 to 7 and the APD index of the
    /// step's device in bits 0 to 4:
    ///   IRCommand        code, key, repeats, delay   (4 bytes)
    ///   VolumeCommand    code, volume                (2 bytes)
    ///   SourceCommand    code, source id             (2 bytes)
    ///   RFCommand        code, key, power type       (3 bytes)
    ///   PowerOnRFCommand code                        (1 byte)
    /// A code byte of 0xFF (or the end of the row) ends the steps. Example: a macro that presses
    /// key 5 of the IR device in slot 2 three times with delay 1 and then sets the volume of the
    /// RF device in slot 0 to 20, with no device afterwards, is FF 02 05 03 01 20 14 FF ...
    /// </remarks>
    public class MacroDevice : DeviceBase
    {
        /// <summary>
        /// Header byte: no device after the macro.
        /// </summary>
        private const byte LastDeviceNone = 0xFF;
        /// <summary>
        /// Header byte: the remote shows its device selection after the macro.
        /// </summary>
        private const byte LastDeviceSelection = 0xFE;
        private const byte RowEnd = 0xFF;
        private const int RowLength = 64;
        /// <summary>
        /// The step code takes the top three bits, which leaves 0 to 31 for the APD index.
        /// </summary>
        private const int ApdIndexMask = 0x1F;
        private const int CodeShift = 5;

        private List<MacroCommandBase> items = new List<MacroCommandBase>();
        private DeviceBase lastDevice;
        private bool showDeviceSelection;
        /// <summary>
        /// APD index of the device after the macro as read from a row; the device may be a mix
        /// device that is created after the macro, so SetDevices resolves it. -1 when nothing is
        /// pending.
        /// </summary>
        private int lastDeviceIndex = -1;

        public MacroDevice(string name) : base(name, new DeviceID())
        {
        }

        /// <summary>
        /// Copies the steps into new command objects (devices and IR commands stay shared) and
        /// then hands the copy the device list, as SetDevices does.
        /// </summary>
        public MacroDevice(MacroDevice device, DeviceBase[] devices) : base(device)
        {
            foreach (MacroCommandBase item in device.items)
            {
                this.items.Add(CopyCommand(item));
            }
            this.lastDevice = device.lastDevice;
            this.showDeviceSelection = device.showDeviceSelection;
            this.lastDeviceIndex = device.lastDeviceIndex;
            this.SetDevices(new List<DeviceBase>(devices));
        }

        /// <summary>
        /// Rebuilds a macro from its key row (see the remarks of the class). devices is indexed by
        /// APD index. A step whose device is missing or of the wrong kind, or whose values are not
        /// valid, is left out and sets hasIssues; an unknown step code ends the reading and sets it
        /// too. The device after the macro is resolved later by SetDevices.
        /// </summary>
        internal MacroDevice(string name, byte[] keyRow, DeviceBase[] devices, ref bool hasIssues) : base(name, new DeviceID())
        {
            int index = 0;
            byte header = keyRow[index++];
            if (header == LastDeviceSelection)
            {
                this.showDeviceSelection = true;
            }
            else if (header != LastDeviceNone)
            {
                this.lastDeviceIndex = header;
            }
            while (index < keyRow.Length && keyRow[index] != RowEnd)
            {
                byte code = keyRow[index];
                MacroCommandType type = (MacroCommandType)(code >> CodeShift);
                int apdIndex = code & ApdIndexMask;
                int length = StepLength(type);
                if (length == 0 || index + length > keyRow.Length)
                {
                    MyDebug.WriteLine("MacroDevice {0}: invalid step 0x{1:X2} at byte {2}", name, code, index);
                    hasIssues = true;
                    break;
                }
                DeviceBase device = (apdIndex < devices.Length) ? devices[apdIndex] : null;
                MacroCommandBase command = ReadStep(type, device, keyRow, index + 1);
                if (command != null)
                {
                    this.items.Add(command);
                }
                else
                {
                    MyDebug.WriteLine("MacroDevice {0}: step {1} for APD {2} dropped", name, type, apdIndex);
                    hasIssues = true;
                }
                index += length;
            }
        }

        #region steps

        public int GetItemCount()
        {
            return this.items.Count;
        }

        public void GetItem(int index, out MacroCommandBase command)
        {
            command = this.items[index];
        }

        /// <summary>
        /// Gives the step and every command its device offers. The step object itself stands in
        /// the list in place of the command it equals (or at the end when none does), so a list
        /// box can select it by reference.
        /// </summary>
        public void GetItem(int index, out MacroCommandBase command, out List<MacroCommandBase> commands)
        {
            MacroCommandBase step = this.items[index];
            commands = GetCommands(step.Device);
            int position = commands.FindIndex(delegate (MacroCommandBase c) { return IsSameCommand(c, step); });
            if (position >= 0)
            {
                commands[position] = step;
            }
            else
            {
                commands.Add(step);
            }
            command = step;
        }

        /// <summary>
        /// Appends a step with the first IR command of the device; a device without commands adds
        /// nothing.
        /// </summary>
        public void CreateNewIRMacroCommandsForDevice(IRDevice device)
        {
            this.AddFirstCommand(device);
        }

        /// <summary>
        /// Appends a step with the first RF command of the device's command set.
        /// </summary>
        public void CreateNewRFCommandsForDevice(RFDevice device)
        {
            this.AddFirstCommand(device);
        }

        /// <summary>
        /// Replaces the step with the first command of the newly chosen device; a device without
        /// commands leaves the step as it is.
        /// </summary>
        public void ChangeToNewDeviceOnIndex(int index, DeviceBase device)
        {
            List<MacroCommandBase> commands = GetCommands(device);
            if (commands.Count > 0)
            {
                this.items[index] = commands[0];
            }
        }

        public void SetSelectedCommand(int index, MacroCommandBase command)
        {
            this.items[index] = command;
        }

        /// <summary>
        /// Moves the step at fromIndex to toIndex; the steps in between move one place towards
        /// fromIndex. Moving 0 to 2 turns A,B,C into B,C,A.
        /// </summary>
        public void MoveAndSortItems(int fromIndex, int toIndex)
        {
            MacroCommandBase item = this.items[fromIndex];
            this.items.RemoveAt(fromIndex);
            this.items.Insert(toIndex, item);
        }

        public void DeleteItem(int index)
        {
            this.items.RemoveAt(index);
        }

        /// <summary>
        /// The device the remote turns to after the macro; null when it turns to none. Setting it
        /// ends ShowDeviceSelection, because a macro row holds only one of the two.
        /// </summary>
        public DeviceBase LastDevice
        {
            get
            {
                return this.lastDevice;
            }
            set
            {
                this.lastDevice = value;
                this.showDeviceSelection = false;
                this.lastDeviceIndex = -1;
            }
        }

        /// <summary>
        /// The remote shows its device selection after the macro. Setting it clears LastDevice.
        /// </summary>
        public bool ShowDeviceSelection
        {
            get
            {
                return this.showDeviceSelection;
            }
            set
            {
                this.showDeviceSelection = value;
                if (value)
                {
                    this.lastDevice = null;
                    this.lastDeviceIndex = -1;
                }
            }
        }

        #endregion

        #region row

        /// <summary>
        /// True when the steps do not fit into the 64-byte key row.
        /// </summary>
        public bool TooLong()
        {
            bool complete;
            return this.BuildRow(out complete).Count > RowLength;
        }

        /// <summary>
        /// Builds the key row (see the remarks of the class), padded with 0xFF to 64 bytes, and a
        /// remap row of 64 x 0xFF (a macro remaps no key). Returns false when the steps do not fit,
        /// in which case keyRow holds all of them and is longer than 64, or when a device has no
        /// APD index that fits (that step, or the device after the macro, is left out).
        /// </summary>
        public bool GenerateMacro(out byte[] keyRow, out byte[] remapRow)
        {
            bool complete;
            List<byte> row = this.BuildRow(out complete);
            remapRow = new byte[RowLength];
            for (int i = 0; i < RowLength; i++)
            {
                remapRow[i] = RowEnd;
            }
            if (row.Count > RowLength)
            {
                keyRow = row.ToArray();
                return false;
            }
            while (row.Count < RowLength)
            {
                row.Add(RowEnd);
            }
            keyRow = row.ToArray();
            return complete;
        }

        /// <summary>
        /// Gives the macro the list of all devices, indexed by APD index, and binds the macro to
        /// the devices in it: each step to the device at its device's APD index when that one is
        /// of the step's kind (an IR step then takes that device's command for the same key, if it
        /// has one), and the device after the macro to the one at its APD index. A device after
        /// the macro that was read from a row is taken from the list now; an index outside the
        /// list, an empty slot or a macro leaves none. References that find no fitting entry stay
        /// as they are.
        /// </summary>
        public void SetDevices(List<DeviceBase> devices)
        {
            if (this.lastDeviceIndex >= 0)
            {
                DeviceBase device = (this.lastDeviceIndex < devices.Count) ? devices[this.lastDeviceIndex] : null;
                if (device is DummyDevice || device is MacroDevice)
                {
                    device = null;
                }
                this.lastDevice = device;
                this.lastDeviceIndex = -1;
            }
            else if (this.lastDevice != null && this.lastDevice.APDIndex >= 0 && this.lastDevice.APDIndex < devices.Count)
            {
                DeviceBase device = devices[this.lastDevice.APDIndex];
                if (device != null && !(device is DummyDevice) && !(device is MacroDevice))
                {
                    this.lastDevice = device;
                }
            }
            foreach (MacroCommandBase item in this.items)
            {
                int apdIndex = item.Device.APDIndex;
                if (apdIndex < 0 || apdIndex >= devices.Count || devices[apdIndex] == item.Device)
                {
                    continue;
                }
                if (item is MacroIRCommand && devices[apdIndex] is IRDevice)
                {
                    MacroIRCommand irCommand = (MacroIRCommand)item;
                    IRDevice irDevice = (IRDevice)devices[apdIndex];
                    MRIRCommand command = irDevice.GetIRCommand(irCommand.IrCommand.MRKey);
                    if (command != null)
                    {
                        irCommand.IrCommand = command;
                    }
                    item.Device = irDevice;
                }
                else if (!(item is MacroIRCommand) && devices[apdIndex] is RFDevice)
                {
                    item.Device = devices[apdIndex];
                }
            }
        }

        private List<byte> BuildRow(out bool complete)
        {
            complete = true;
            List<byte> row = new List<byte>();
            if (this.showDeviceSelection)
            {
                row.Add(LastDeviceSelection);
            }
            else if (this.lastDevice != null)
            {
                if (this.lastDevice.APDIndex >= 0 && this.lastDevice.APDIndex < LastDeviceSelection)
                {
                    row.Add((byte)this.lastDevice.APDIndex);
                }
                else
                {
                    row.Add(LastDeviceNone);
                    complete = false;
                }
            }
            else
            {
                row.Add(LastDeviceNone);
            }
            foreach (MacroCommandBase item in this.items)
            {
                int apdIndex = item.Device.APDIndex;
                if (apdIndex < 0 || apdIndex > ApdIndexMask)
                {
                    complete = false;
                    continue;
                }
                MacroCommandType type = CommandType(item);
                row.Add((byte)(((int)type << CodeShift) | apdIndex));
                switch (type)
                {
                    case MacroCommandType.IRCommand:
                        MacroIRCommand irCommand = (MacroIRCommand)item;
                        row.Add((byte)irCommand.IrCommand.MRKey);
                        row.Add((byte)irCommand.Repeats);
                        row.Add((byte)irCommand.Delay);
                        break;
                    case MacroCommandType.VolumeCommand:
                        row.Add((byte)((MacroVolumeCommand)item).Volume);
                        break;
                    case MacroCommandType.SourceCommand:
                        row.Add((byte)((MacroSourceCommand)item).SourceID);
                        break;
                    case MacroCommandType.RFCommand:
                        MacroRFCommand rfCommand = (MacroRFCommand)item;
                        row.Add((byte)rfCommand.MrKey);
                        row.Add((byte)rfCommand.Type);
                        break;
                }
            }
            return row;
        }

        /// <summary>
        /// Bytes of a step record including its code byte; 0 for a code that names no step.
        /// </summary>
        private static int StepLength(MacroCommandType type)
        {
            switch (type)
            {
                case MacroCommandType.IRCommand:
                    return 4;
                case MacroCommandType.VolumeCommand:
                case MacroCommandType.SourceCommand:
                    return 2;
                case MacroCommandType.RFCommand:
                    return 3;
                case MacroCommandType.PowerOnRFCommand:
                    return 1;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Builds one step from the bytes after its code byte, or null when the device or a value
        /// does not fit the step.
        /// </summary>
        private static MacroCommandBase ReadStep(MacroCommandType type, DeviceBase device, byte[] row, int index)
        {
            if (type == MacroCommandType.IRCommand)
            {
                IRDevice irDevice = device as IRDevice;
                if (irDevice == null)
                {
                    return null;
                }
                MRIRCommand irCommand = irDevice.GetIRCommand((MRKeyValue)row[index]);
                int repeats = row[index + 1];
                int delay = row[index + 2];
                if (irCommand == null || repeats < MacroIRCommand.MinRepeats || repeats > MacroIRCommand.MaxRepeats || delay < MacroIRCommand.MinDelay || delay > MacroIRCommand.MaxDelay)
                {
                    return null;
                }
                MacroIRCommand command = new MacroIRCommand(irDevice, irCommand);
                command.Repeats = repeats;
                command.Delay = delay;
                return command;
            }
            RFDevice rfDevice = device as RFDevice;
            if (rfDevice == null)
            {
                return null;
            }
            switch (type)
            {
                case MacroCommandType.VolumeCommand:
                    int volume = row[index];
                    if (volume < MacroVolumeCommand.MinMacroVolume || volume > MacroVolumeCommand.MaxMacroVolume)
                    {
                        return null;
                    }
                    return new MacroVolumeCommand(rfDevice, volume);
                case MacroCommandType.SourceCommand:
                    MacroSourceCommand.SourceIds sourceId = (MacroSourceCommand.SourceIds)row[index];
                    if (sourceId == MacroSourceCommand.SourceIds.NoSource || !EnumUtil.Contains<MacroSourceCommand.SourceIds>(sourceId))
                    {
                        return null;
                    }
                    return new MacroSourceCommand(rfDevice, sourceId);
                case MacroCommandType.RFCommand:
                    MRKeyValue key = (MRKeyValue)row[index];
                    MacroCommandBase.MacroType powerType = (MacroCommandBase.MacroType)row[index + 1];
                    if (key == MRKeyValue.MRKEY_INVALID || !EnumUtil.Contains<MRKeyValue>(key) || !EnumUtil.Contains<MacroCommandBase.MacroType>(powerType))
                    {
                        return null;
                    }
                    return new MacroRFCommand(rfDevice, key, powerType);
                default:
                    return new MacroPowerOnRFCommand(rfDevice);
            }
        }

        private static MacroCommandType CommandType(MacroCommandBase command)
        {
            if (command is MacroIRCommand)
            {
                return MacroCommandType.IRCommand;
            }
            if (command is MacroVolumeCommand)
            {
                return MacroCommandType.VolumeCommand;
            }
            if (command is MacroSourceCommand)
            {
                return MacroCommandType.SourceCommand;
            }
            if (command is MacroRFCommand)
            {
                return MacroCommandType.RFCommand;
            }
            if (command is MacroPowerOnRFCommand)
            {
                return MacroCommandType.PowerOnRFCommand;
            }
            throw new Exception("Unknown macro command: " + command.GetType().ToString());
        }

        #endregion

        #region commands of a device

        /// <summary>
        /// New command objects for everything the device offers: for an IR device one per distinct
        /// function (GetFirstUniqueFunctions), for an RF device the entries of its RF command set
        /// in their order (volume at 1, sources, keys without power type, power on). Other devices
        /// offer nothing.
        /// </summary>
        private static List<MacroCommandBase> GetCommands(DeviceBase device)
        {
            List<MacroCommandBase> commands = new List<MacroCommandBase>();
            if (device is IRDevice)
            {
                IRDevice irDevice = (IRDevice)device;
                foreach (MRCommandBase function in irDevice.GetFirstUniqueFunctions())
                {
                    if (function is MRIRCommand)
                    {
                        commands.Add(new MacroIRCommand(irDevice, (MRIRCommand)function));
                    }
                }
            }
            if (device is RFDevice)
            {
                RFDevice rfDevice = (RFDevice)device;
                foreach (MacroKeymapItem item in KeymapLoader.GetRFMacroCommands(rfDevice).Items)
                {
                    switch (item.CommandType)
                    {
                        case MacroCommandType.VolumeCommand:
                            commands.Add(new MacroVolumeCommand(rfDevice, MacroVolumeCommand.MinMacroVolume));
                            break;
                        case MacroCommandType.SourceCommand:
                            commands.Add(new MacroSourceCommand(rfDevice, item.SourceId));
                            break;
                        case MacroCommandType.RFCommand:
                            commands.Add(new MacroRFCommand(rfDevice, item.KeyValue, MacroCommandBase.MacroType.NoPowerKey));
                            break;
                        case MacroCommandType.PowerOnRFCommand:
                            commands.Add(new MacroPowerOnRFCommand(rfDevice));
                            break;
                    }
                }
            }
            return commands;
        }

        /// <summary>
        /// Two commands are the same entry of a device's command list when they are of one kind
        /// and, for IR, name the same function, for a source the same source, for an RF key the
        /// same key.
        /// </summary>
        private static bool IsSameCommand(MacroCommandBase a, MacroCommandBase b)
        {
            if (a is MacroIRCommand && b is MacroIRCommand)
            {
                return ((MacroIRCommand)a).IrCommand.KeyText == ((MacroIRCommand)b).IrCommand.KeyText;
            }
            if (a is MacroSourceCommand && b is MacroSourceCommand)
            {
                return ((MacroSourceCommand)a).SourceID == ((MacroSourceCommand)b).SourceID;
            }
            if (a is MacroRFCommand && b is MacroRFCommand)
            {
                return ((MacroRFCommand)a).MrKey == ((MacroRFCommand)b).MrKey;
            }
            return (a is MacroVolumeCommand && b is MacroVolumeCommand) || (a is MacroPowerOnRFCommand && b is MacroPowerOnRFCommand);
        }

        private void AddFirstCommand(DeviceBase device)
        {
            List<MacroCommandBase> commands = GetCommands(device);
            if (commands.Count > 0)
            {
                this.items.Add(commands[0]);
            }
        }

        private static MacroCommandBase CopyCommand(MacroCommandBase command)
        {
            if (command is MacroIRCommand)
            {
                MacroIRCommand irCommand = (MacroIRCommand)command;
                MacroIRCommand copy = new MacroIRCommand(irCommand.IrDevice, irCommand.IrCommand);
                copy.Repeats = irCommand.Repeats;
                copy.Delay = irCommand.Delay;
                return copy;
            }
            if (command is MacroVolumeCommand)
            {
                return new MacroVolumeCommand((MacroVolumeCommand)command);
            }
            if (command is MacroSourceCommand)
            {
                return new MacroSourceCommand((MacroSourceCommand)command);
            }
            if (command is MacroRFCommand)
            {
                return new MacroRFCommand((MacroRFCommand)command);
            }
            if (command is MacroPowerOnRFCommand)
            {
                return new MacroPowerOnRFCommand((MacroPowerOnRFCommand)command);
            }
            throw new Exception("Unknown macro command: " + command.GetType().ToString());
        }

        #endregion

        #region dependencies

        /// <summary>
        /// Drops every IR step that runs the named function of the device.
        /// </summary>
        internal void RemoveMappingsForFunction(IRDevice device, string functionName)
        {
            this.items.RemoveAll(delegate (MacroCommandBase item)
            {
                return item is MacroIRCommand && item.Device.Equals(device) && ((MacroIRCommand)item).IrCommand.KeyText == functionName;
            });
        }

        /// <summary>
        /// True when a step runs on the device. A device after the macro alone does not count:
        /// deleting it only leaves the macro without one (DeleteDependenciesToDevice).
        /// </summary>
        public override bool AffectedByDeletingDevice(DeviceBase device)
        {
            foreach (MacroCommandBase item in this.items)
            {
                if (item.Device.Equals(device))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Drops the steps of the device, and the device after the macro if it is that one. A
        /// macro never drops anything because of itself.
        /// </summary>
        public override void DeleteDependenciesToDevice(DeviceBase device)
        {
            if ((object)device == (object)this)
            {
                return;
            }
            this.items.RemoveAll(delegate (MacroCommandBase item) { return item.Device.Equals(device); });
            if (this.lastDevice != null && this.lastDevice.Equals(device))
            {
                this.lastDevice = null;
            }
        }

        /// <summary>
        /// Removable once it has no steps left.
        /// </summary>
        public override bool CanBeRemoved()
        {
            return this.items.Count == 0;
        }

        #endregion
    }
}
