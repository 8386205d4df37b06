/*
 * Models a device that mixes infrared functions: a base IRDevice supplies the default key set, and
 * commandList holds per-key overrides that point a remote key at a function of another IR device
 * or at a macro. Lookups (GetFunction, GetApdIndexForKey, GetKeyRemapped) check the override
 * commands first and fall back to the base device when no command matches the key. SetMapping,
 * RestoreMRKeyMapping and the removal methods edit commandList, and getAddress packs the base
 * device's APD index with those of the distinct other devices that commands map to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ConfigTool_Lib.Keys;
using ConfigTool_Tools;

namespace ConfigTool_Lib.Device
{
    public partial class IRMixDevice : DeviceBase
    {

        /// <summary>
        /// Base device that supplies the default keys and functions. The parameterless constructor
        /// leaves it null, so BaseDevice must be set before any lookup, ReplaceDevicesByAPDIndex or
        /// getAddress call dereferences it.
        /// </summary>
        private IRDevice lh;

        public IRMixDevice()
            : base(string.Empty, new DeviceID())
        {
        }

        public IRMixDevice(string name, IRDevice baseDevice)
            : base(name, new DeviceID())
        {
            this.lh = baseDevice;
        }

        /// <summary>
        /// Copy constructor: every command is cloned through the MRIRCommand copy constructor, so
        /// editing the copy's mappings does not touch the source list, while the base device
        /// reference is shared.
        /// </summary>
        public IRMixDevice(IRMixDevice device)
            : base((DeviceBase)device)
        {
            this.lh = device.lh;
            this.commandList = new List<MRCommandBase>();
            foreach (MRCommandBase command in device.commandList)
            {
                if (command is MRIRCommand)
                {
                    MRIRCommand mrirCommand = (MRIRCommand)command;
                    this.commandList.Add((MRCommandBase)new MRIRCommand(mrirCommand));
                }
                else
                    throw new Exception(StringLookup.fg(-2096329203) + command.GetType().ToString());
            }
        }

        public IRDevice BaseDevice
        {
            get
            {
                return this.lh;
            }
            set
            {
                this.lh = value;
            }
        }

        /// <summary>
        /// Main keys come first, then mapped keys; a key that is both a main key and overridden
        /// appears twice in the result.
        /// </summary>
        public override List<MRKeyValue> GetMainAndMappedMRKeys()
        {
            List<MRKeyValue> mrKeyValueList = new List<MRKeyValue>();
            mrKeyValueList.AddRange((IEnumerable<MRKeyValue>)this.GetMainMRKeys());
            mrKeyValueList.AddRange((IEnumerable<MRKeyValue>)this.GetMappedMRKeys());
            return mrKeyValueList;
        }

        public override List<MRKeyValue> GetMainMRKeys()
        {
            return this.lh.GetMainMRKeys();
        }

        /// <summary>
        /// Keys are returned in commandList order, with one entry per MRIRCommand and duplicates
        /// kept.
        /// </summary>
        public override List<MRKeyValue> GetMappedMRKeys()
        {
            List<MRKeyValue> mrKeyValueList = new List<MRKeyValue>();
            using (List<MRCommandBase>.Enumerator enumerator = this.commandList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    MRCommandBase current = enumerator.Current;
                    if (current is MRIRCommand)
                    {
                        MRIRCommand mrirCommand = (MRIRCommand)current;
                        mrKeyValueList.Add(mrirCommand.MRKey);
                    }
                }
            }
            return mrKeyValueList;
        }

        /// <summary>
        /// The first command whose key matches wins and yields the APD index of the device its
        /// mapped function points at; only unmatched keys use the base device's index.
        /// </summary>
        public override int GetApdIndexForKey(MRKeyValue key)
        {
            using (List<MRCommandBase>.Enumerator enumerator = this.commandList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    MRCommandBase current = enumerator.Current;
                    if (current is MRIRCommand)
                    {
                        MRIRCommand mrirCommand = (MRIRCommand)current;
                        if ((MRKeyValue)mrirCommand.MRKey == key)
                            return mrirCommand.MappedFunction.Device.APDIndex;
                    }
                }
            }
            return this.lh.GetApdIndexForKey(key);
        }

        /// <summary>
        /// Resolves the key through GetFunction: an IR device result is turned back into that
        /// device's key for the function name, while a macro, no device or any exception gives
        /// MRKEY_INVALID.
        /// </summary>
        public override MRKeyValue GetKeyRemapped(MRKeyValue key)
        {
            try
            {
                Tuple<DeviceBase, string> function = this.GetFunction(key);
                if (function.Item1 != null)
                {
                    if (function.Item1 is IRDevice)
                    {
                        IRDevice irDevice = (IRDevice)function.Item1;
                        return irDevice.GetAssignedKey(function.Item2);
                    }
                    else if (function.Item1 is MacroDevice)
                        return MRKeyValue.MRKEY_INVALID;
                }
            }
            catch (Exception ex)
            {
                // Failures are logged with the key and the exception message instead of being
                // rethrown, so callers only ever see MRKEY_INVALID.
                MyDebug.WriteLine(StringLookup.fg(-2096320582), (object)key, (object)ex.Message);
            }
            return MRKeyValue.MRKEY_INVALID;
        }

        /// <summary>
        /// Replaces the mapping of the first command already bound to DroppedKey; only when no
        /// command matches is a new command appended, so repeated drops on one key do not add
        /// duplicates.
        /// </summary>
        public void SetMapping(MRKeyValue DroppedKey, MacroDevice macro)
        {
            MacroFunctionMap macroFunctionMap = new MacroFunctionMap(macro);
            using (List<MRCommandBase>.Enumerator enumerator = this.commandList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    MRCommandBase current = enumerator.Current;
                    if (current is MRIRCommand)
                    {
                        MRIRCommand mrirCommand = (MRIRCommand)current;
                        if ((MRKeyValue)mrirCommand.MRKey == DroppedKey)
                        {
                            mrirCommand.MappedFunction = macroFunctionMap;
                            return;
                        }
                    }
                }
            }
            MRIRCommand newCommand = new MRIRCommand(DroppedKey, (IRFunctionMap)null);
            newCommand.MappedFunction = macroFunctionMap;
            this.commandList.Add((MRCommandBase)newCommand);
        }

        /// <summary>
        /// If the function name is not found on selectedMappedDevice the method returns without
        /// changing anything; otherwise it overwrites or appends exactly like the macro overload.
        /// </summary>
        public void SetMapping(MRKeyValue Droppedkey, IRDevice selectedMappedDevice, string function)
        {
            IRFunction functionFromName = selectedMappedDevice.GetIRFunctionFromName(function);
            if (functionFromName == null)
                return;
            IRFunctionMap irFunctionMap = new IRFunctionMap(selectedMappedDevice, functionFromName);
            using (List<MRCommandBase>.Enumerator enumerator = this.commandList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    MRCommandBase current = enumerator.Current;
                    if (current is MRIRCommand)
                    {
                        MRIRCommand mrirCommand = (MRIRCommand)current;
                        if ((MRKeyValue)mrirCommand.MRKey == Droppedkey)
                        {
                            mrirCommand.MappedFunction = irFunctionMap;
                            return;
                        }
                    }
                }
            }
            MRIRCommand newCommand = new MRIRCommand(Droppedkey, (IRFunctionMap)null);
            newCommand.MappedFunction = irFunctionMap;
            this.commandList.Add((MRCommandBase)newCommand);
        }

        /// <summary>
        /// deviceList is indexed by APD index. The base device and each command's main and mapped
        /// devices are re-pointed to the entry at their current APDIndex, so every index in use
        /// must be within the array and the entry at the base index must be an IRDevice or the cast
        /// throws.
        /// </summary>
        public void ReplaceDevicesByAPDIndex(DeviceBase[] deviceList)
        {
            int apdIndex = this.lh.APDIndex;
            this.lh = (IRDevice)deviceList[apdIndex];
            using (List<MRCommandBase>.Enumerator enumerator = this.commandList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    MRCommandBase current = enumerator.Current;
                    if (current is MRIRCommand)
                    {
                        MRIRCommand mrirCommand = (MRIRCommand)current;
                        if (mrirCommand.MainFunction != null)
                        {
                            int index = mrirCommand.MainFunction.Device.APDIndex;
                            mrirCommand.MainFunction.Device = deviceList[index];
                        }
                        if (mrirCommand.MappedFunction != null)
                        {
                            int index = mrirCommand.MappedFunction.Device.APDIndex;
                            mrirCommand.MappedFunction.Device = deviceList[index];
                        }
                    }
                }
            }
        }

        internal void RemoveMappingsForFunction(IRDevice device, string functionName)
        {
            int index;
            IRMixDevice.FunctionCommandSet functionCommandSet = new IRMixDevice.FunctionCommandSet();
            functionCommandSet.MatchedCommands = new List<MRIRCommand>();
            // Matches are gathered in a first pass, and RemoveAll runs only after the scan, so
            // commandList is not changed while it is being indexed.
            for (index = 0; index < this.commandList.Count; ++index)
            {
                if (this.commandList[index] is MRIRCommand && ((MRIRCommand)this.commandList[index]).MappedFunction.Device.Equals((object)device) && ((IRFunctionMap)((MRIRCommand)this.commandList[index]).MappedFunction).IrFunction.FunctionName == functionName)
                    functionCommandSet.MatchedCommands.Add((MRIRCommand)this.commandList[index]);
            }
            this.commandList.RemoveAll(new Predicate<MRCommandBase>(functionCommandSet.lk));
        }

        /// <summary>
        /// Override commands are checked first. An IRFunctionMap gives its device and function
        /// name, a MacroFunctionMap gives its device with an empty name, and any other mapping
        /// gives (null, "").
        /// </summary>
        public Tuple<DeviceBase, string> GetFunction(MRKeyValue Key)
        {
            foreach (MRCommandBase command in this.commandList)
            {
                if (command is MRIRCommand)
                {
                    MRIRCommand mrirCommand = (MRIRCommand)command;
                    if ((MRKeyValue)mrirCommand.MRKey == Key)
                    {
                        string Key1 = string.Empty;
                        DeviceBase Value = (DeviceBase)null;
                        if (mrirCommand.MappedFunction is IRFunctionMap)
                        {
                            Value = mrirCommand.MappedFunction.Device;
                            Key1 = ((IRFunctionMap)mrirCommand.MappedFunction).IrFunction.FunctionName;
                        }
                        if (mrirCommand.MappedFunction is MacroFunctionMap)
                            Value = mrirCommand.MappedFunction.Device;
                        return new Tuple<DeviceBase, string>(Value, Key1);
                    }
                }
            }
            // Without an override the base device is asked; an empty name from it means the key
            // has no function, giving (null, "").
            string function = this.lh.GetFunction(Key);
            if (function != string.Empty)
                return new Tuple<DeviceBase, string>((DeviceBase)this.lh, function);
            return new Tuple<DeviceBase, string>((DeviceBase)null, string.Empty);
        }

        /// <summary>
        /// Removing every command bound to the key makes later lookups fall back to the base
        /// device's own handling of that key.
        /// </summary>
        public void RestoreMRKeyMapping(MRKeyValue key)
        {
            int index;
            IRMixDevice.KeyCommandSet keyCommandSet = new IRMixDevice.KeyCommandSet();
            keyCommandSet.MatchedCommands = new List<MRIRCommand>();
            for (index = 0; index < this.commandList.Count; ++index)
            {
                if (this.commandList[index] is MRIRCommand && ((MRIRCommand)this.commandList[index]).MRKey == key)
                    keyCommandSet.MatchedCommands.Add((MRIRCommand)this.commandList[index]);
            }
            this.commandList.RemoveAll(new Predicate<MRCommandBase>(keyCommandSet.lm));
        }

        /// <summary>
        /// Deleting the base device always counts as affecting this device. Otherwise the result is
        /// true when a mapped command points to the given device.
        /// </summary>
        public override bool AffectedByDeletingDevice(DeviceBase device)
        {
            // Commands whose MappedFunction is null are skipped, and the scan stops at the first
            // command that points at the device.
            if (this.lh.Equals((object)device))
                return true;
            bool flag = false;
            foreach (MRCommandBase command in this.commandList)
            {
                if (command is MRIRCommand)
                {
                    MRIRCommand mrirCommand = (MRIRCommand)command;
                    if (mrirCommand.MappedFunction != null && mrirCommand.MappedFunction.Device.Equals((object)device))
                    {
                        flag = true;
                        break;
                    }
                }
            }
            return flag;
        }

        public override void DeleteDependenciesToDevice(DeviceBase device)
        {
            int index;
            IRMixDevice.DeviceCommandSet deviceCommandSet = new IRMixDevice.DeviceCommandSet();
            // A request to drop dependencies on this device itself returns at once without
            // touching commandList.
            if ((object)device == (object)this)
                return;
            deviceCommandSet.MatchedCommands = new List<MRIRCommand>();
            for (index = 0; index < this.commandList.Count; ++index)
            {
                if (this.commandList[index] is MRIRCommand && ((MRIRCommand)this.commandList[index]).MappedFunction.Device.Equals((object)device))
                    deviceCommandSet.MatchedCommands.Add((MRIRCommand)this.commandList[index]);
            }
            this.commandList.RemoveAll(new Predicate<MRCommandBase>(deviceCommandSet.lo));
        }

        /// <summary>
        /// The device can be removed only while it holds no commands at all.
        /// </summary>
        public override bool CanBeRemoved()
        {
            if (this.commandList.Count != 0)
                return false;
            return true;
        }

        /// <summary>
        /// Builds a five-byte address: byte 0 is the base device's APD index and bytes 1 to 4 hold
        /// the distinct APD indexes of other mapped devices in ascending order, with unused bytes
        /// left at 0xFF. For example, with base index 2 and commands mapped to devices 5, 3, 5 and
        /// 2, the result is 2, 3, 5, 0xFF, 0xFF.
        /// </summary>
        protected override byte[] getAddress()
        {
            byte[] numArray = new byte[5];
            for (int index = 0; index < numArray.Length; ++index)
                numArray[index] = (byte)0xFF;
            numArray[0] = (byte)this.lh.APDIndex;
            List<int> list1 = new List<int>();
            foreach (MRCommandBase command in this.commandList)
            {
                if (command is MRIRCommand)
                {
                    MRIRCommand mrirCommand = (MRIRCommand)command;
                    if (mrirCommand.MappedFunction.Device.APDIndex != this.lh.APDIndex)
                        list1.Add(mrirCommand.MappedFunction.Device.APDIndex);
                }
            }
            List<int> list2 = list1.Distinct<int>().ToList<int>();
            list2.Sort();
            // The loop stops after four entries, so a fifth or later distinct device index is left
            // out of the address.
            for (int index = 1; index < 5 && index - 1 < list2.Count; ++index)
                numArray[index] = (byte)list2[index - 1];
            return numArray;
        }

        private sealed partial class FunctionCommandSet
        {
            /// <summary>
            /// Filled by RemoveMappingsForFunction with the commands that map the given device's
            /// named function, before the RemoveAll call.
            /// </summary>
            public List<MRIRCommand> MatchedCommands;

            public FunctionCommandSet()
            {
            }
        }

        private sealed partial class KeyCommandSet
        {
            /// <summary>
            /// Filled by RestoreMRKeyMapping with the commands bound to the given key, before the
            /// RemoveAll call.
            /// </summary>
            public List<MRIRCommand> MatchedCommands;

            public KeyCommandSet()
            {
            }
        }

        private sealed partial class DeviceCommandSet
        {
            /// <summary>
            /// Filled by DeleteDependenciesToDevice with the commands whose mapped function points
            /// at the given device, before the RemoveAll call.
            /// </summary>
            public List<MRIRCommand> MatchedCommands;

            public DeviceCommandSet()
            {
            }
        }
    }
}
