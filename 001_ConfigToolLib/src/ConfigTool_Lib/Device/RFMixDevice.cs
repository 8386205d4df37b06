/*
 * Builds a remote-control device that lays key remappings over the RF device held in mc. The
 * inherited commandList holds MRIRCommand entries, and each one ties a remote key either to an IR
 * function on some device or to a macro device. Keys with no entry fall back to mc. SetMapping
 * adds or overwrites entries, while RestoreMRKeyMapping and the delete methods remove them. The
 * lookups GetFunction, GetApdIndexForKey and GetKeyRemapped check the entries before mc, and
 * getAddress turns the results into a five-byte address.
 */
using ConfigTool_Lib.Keys;
using ConfigTool_Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ConfigTool_Lib.Device
{
    public class RFMixDevice : DeviceBase
    {
        private RFDevice mc;

        /// <summary>
        /// Gets a fresh DeviceID of its own and keeps baseDevice as mc; it starts with no mappings,
        /// so every key resolves through mc until SetMapping is called.
        /// </summary>
        public RFMixDevice(string name, RFDevice baseDevice)
            : base(name, new DeviceID())
        {
            mc = baseDevice;
        }
      
        /// <summary>
        /// Copy constructor: mc is shared with the source device, but each MRIRCommand is copied
        /// into a new list, so changing mappings on the copy does not touch the source list.
        /// </summary>
        public RFMixDevice(RFMixDevice device)
            : base(device)
        {
            mc = device.mc;

            // Kopie von commandList anlegen
            commandList = new List<MRCommandBase>();
            foreach (MRCommandBase c in device.commandList)
            {
                // Only MRIRCommand entries are carried over; entries of any other command type are
                // not copied.
                if (c is MRIRCommand)
                {
                    commandList.Add(new MRIRCommand((MRIRCommand)c));
                }
            }           
        }


        public RFDevice BaseDevice
        {
            get { return mc; }
            set { mc = value; }
        }

  
      
        /// <summary>
        /// Main keys come first, then mapped keys, with no merging, so a key that mc already has
        /// and that is also remapped appears twice.
        /// </summary>
        public override List<MRKeyValue> GetMainAndMappedMRKeys()
        {
            List<MRKeyValue> keys = new List<MRKeyValue>();
            keys.AddRange(GetMainMRKeys());
            keys.AddRange(GetMappedMRKeys());
           
            return keys;
        }


        public override List<MRKeyValue> GetMainMRKeys()
        {
            return mc.GetMainMRKeys();
        }
        
        /// <summary>
        /// Lists the key of every MRIRCommand entry whatever it maps to, including entries whose
        /// mapping is null.
        /// </summary>
        public override List<MRKeyValue> GetMappedMRKeys()
        {
            List<MRKeyValue> keys = new List<MRKeyValue>();

            foreach (MRCommandBase c in commandList)
            {
                if (c is MRIRCommand)
                {
                    MRIRCommand d = (MRIRCommand)c;
                    keys.Add(d.MRKey);

                }
            }
            return keys;

        }

        /// <summary>
        /// Removes every entry whose mapped device equals dev and whose IR function is named func.
        /// Entries are first collected and then removed in one pass, so commandList is never
        /// changed while it is being indexed.
        /// </summary>
        internal void RemoveMappingsForFunction(IRDevice dev, string func)
        {
            List<MRIRCommand> CmdsToDelete = new List<MRIRCommand>();
         
            for (int i = 0; i < commandList.Count; i++)
            {
                if (commandList[i] is MRIRCommand &&
                    ((MRIRCommand)commandList[i]).MappedFunction.Device.Equals(dev))
                {
                    if (((IRFunctionMap)((MRIRCommand)commandList[i]).MappedFunction).IrFunction.FunctionName == func)
                    {
                        CmdsToDelete.Add((MRIRCommand)commandList[i]);
                    }

                }
            }


            commandList.RemoveAll(delegate(MRCommandBase c)
            {
                return CmdsToDelete.Contains(c);
            });
           

        }

        /// <summary>
        /// Points the first entry for this key at the macro device; if the key has no entry, a new
        /// one is appended. Entries made through SetMapping therefore stay at one per key.
        /// </summary>
        public void SetMapping(MRKeyValue mRKeyValue, MacroDevice mappedDev)
        {
            MacroFunctionMap mf = new MacroFunctionMap(mappedDev);

            foreach (MRCommandBase c in commandList)
            {
                if (c is MRIRCommand)
                {
                    MRIRCommand d = (MRIRCommand)c;
                    if (d.MRKey == mRKeyValue)
                    {
                        d.MappedFunction = mf;
                        return;
                    }
                }
            }

            MRIRCommand command = new MRIRCommand(mRKeyValue, null);
            command.MappedFunction = mf;
            commandList.Add(command);
   
        }

     

        /// <summary>
        /// Does nothing when the device has no function of that name, which leaves any mapping the
        /// key already has in place; otherwise it overwrites or appends just like the macro
        /// overload.
        /// </summary>
        public void SetMapping(MRKeyValue Droppedkey, IRDevice selectedMappedDevice, string function)
        {
            IRFunction FuncToMap = selectedMappedDevice.GetIRFunctionFromName(function);
            if (FuncToMap == null)
            {
                return;
            }
           
            IRFunctionMap fm = new IRFunctionMap(selectedMappedDevice, FuncToMap);

            foreach (MRCommandBase c in commandList)
            {
                if (c is MRIRCommand)
                {
                    MRIRCommand d =(MRIRCommand)c;
                    if (d.MRKey == Droppedkey)
                    {
                        d.MappedFunction = fm;
                        return;
                    }
                }
            }

             MRIRCommand command = new MRIRCommand(Droppedkey, null);
                command.MappedFunction = fm;
                commandList.Add(command);
            
        }


        

        /// <summary>
        /// Rebinds mc and each main and mapped function device to the instance in deviceList found
        /// at its own APDIndex. deviceList must therefore be indexed by APDIndex, and the slot for
        /// mc must hold an RFDevice or the cast throws.
        /// </summary>
        public void ReplaceDevicesByAPDIndex(DeviceBase[] deviceList)
        {
            int index = mc.APDIndex;
            mc = (RFDevice)deviceList[index];

            foreach (MRCommandBase c in commandList)
            {
                if (c is MRIRCommand)
                {
                    MRIRCommand d = (MRIRCommand)c;
                    if (d.MainFunction != null)
                    {
                        index = d.MainFunction.Device.APDIndex;
                        d.MainFunction.Device = deviceList[index];
                    }

                    if (d.MappedFunction != null)
                    {
                        index = d.MappedFunction.Device.APDIndex;
                        d.MappedFunction.Device = deviceList[index];
                    }
                }
            }
        }





        /// <summary>
        /// Returns the device and function name a key triggers. An IR mapping gives its device and
        /// function name, a macro mapping gives its device with an empty name, and a null mapping
        /// gives (null, ""). An unmapped key whose enum description is not empty gives (mc,
        /// description); any other key gives (null, "").
        /// </summary>
        public Tuple<DeviceBase,string> GetFunction(MRKeyValue Key)
        {
            foreach (MRCommandBase c in commandList)
            {
                if (c is MRIRCommand)
                {
                    MRIRCommand d = (MRIRCommand)c;
                    if (d.MRKey == Key)
                    {
                        string func = string.Empty;
                        DeviceBase dev = null;

                        if (d.MappedFunction is IRFunctionMap)
                        {
                            dev = d.MappedFunction.Device;
                            func=((IRFunctionMap)d.MappedFunction).IrFunction.FunctionName;
                        }
                        if(d.MappedFunction is MacroFunctionMap)
                        {
                            dev = d.MappedFunction.Device; 
                        }

                        return new Tuple<DeviceBase,string>(dev,func);
                    }
                }
            }

            string KeyName= EnumUtil.GetMyEnumDescription(Key);

            if (KeyName != string.Empty)
            {
                return new Tuple<DeviceBase,string>(mc,KeyName);
            }

            
            return new Tuple<DeviceBase,string>(null, string.Empty);
        }




        /// <summary>
        /// A mapped entry wins and yields the APD index of its mapped device; keys without an entry
        /// are answered by mc.
        /// </summary>
        public override int GetApdIndexForKey(MRKeyValue key)
        {
            foreach (MRCommandBase c in commandList)
            {
                if (c is MRIRCommand)
                {
                    MRIRCommand d = (MRIRCommand)c;
                    if (d.MRKey == key)
                    {
                        int index = d.MappedFunction.Device.APDIndex;
                        return index;

                    }
                }
            }

            return mc.GetApdIndexForKey(key);
                       
            
        }

        /// <summary>
        /// This is true when the base device is deleted. It is also true when a mapping points to
        /// the device being deleted.
        /// </summary>
        public override bool AffectedByDeletingDevice(DeviceBase device)
        {
            if (mc.Equals(device))
            {
                return true;
            }

            bool ok = false;
            // Entries with a null mapping are skipped, so they never count as depending on the
            // device.
            foreach (MRCommandBase c in commandList)
            {
                if (c is MRIRCommand)
                {
                    MRIRCommand d = (MRIRCommand)c;
                    if ((d.MappedFunction != null) &&
                        (d.MappedFunction.Device.Equals(device)))
                    {
                        ok = true;
                        break;
                    }
                }
            }
            return ok;
        }

        

        /// <summary>
        /// Deleting this device itself leaves the mappings alone; otherwise every entry mapped to
        /// the given device is collected and then removed.
        /// </summary>
        public override void DeleteDependenciesToDevice(DeviceBase device)
        {
            if (device == this)
            {
                return;
            }

            List<MRIRCommand> TempList = new List<MRIRCommand>();

            for (int i = 0; i < commandList.Count; i++)
            {
                if (commandList[i] is MRIRCommand && 
                    ((MRIRCommand)commandList[i]).MappedFunction.Device.Equals(device))
                {
                    TempList.Add((MRIRCommand)commandList[i]);
                }
               

            }
           
            commandList.RemoveAll(delegate(MRCommandBase c) 
            { 
                return TempList.Contains(c); 
            }
            );


                   
        }
       
        /// <summary>
        /// Any mapping at all, even one, keeps the device from being removed.
        /// </summary>
        public override bool CanBeRemoved()
        {
            if (commandList.Count != 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Example: a key mapped to IR function "Power" on an IR device returns the key that device
        /// assigns to "Power". A macro mapping gives MRKEY_INVALID, and a key with no entry or a
        /// null mapping is returned unchanged. Any exception, such as a non-MRIRCommand entry
        /// failing the foreach cast, is logged and also gives MRKEY_INVALID.
        /// </summary>
        public override MRKeyValue GetKeyRemapped(MRKeyValue key)
        {
            try
            {
                string FunctionName = string.Empty;
                IRDevice MappedDevice = null;

                foreach (MRIRCommand Command in commandList)
                {
                    if (Command.MRKey == key)
                    {
                        if (Command.MappedFunction == null)
                        {
                            break;
                        }

                        if (Command.MappedFunction is IRFunctionMap )
                        {
                            FunctionName = ((IRFunctionMap)Command.MappedFunction).IrFunction.FunctionName;
                            MappedDevice = (IRDevice)((IRFunctionMap)Command.MappedFunction).Device;
                        }
                        if (Command.MappedFunction is MacroFunctionMap)
                        {
                            return MRKeyValue.MRKEY_INVALID;
                        }

                        

                        break;
                    }
                }

                if (FunctionName != string.Empty && MappedDevice != null)
                {

                    return MappedDevice.GetAssignedKey(FunctionName);
                }

                return key;
            }
            catch (Exception e)
            {
                MyDebug.WriteLine("Error, while getting remapped key for MRKey{0}: {1}", key,e.Message);
                return MRKeyValue.MRKEY_INVALID;
            }
        }


        /// <summary>
        /// Drops every entry for the key, so afterwards GetFunction and GetApdIndexForKey resolve
        /// it through mc again.
        /// </summary>
        public void RestoreMRKeyMapping(MRKeyValue key)
        {
            List<MRIRCommand> TempList = new List<MRIRCommand>();

            for (int i = 0; i < commandList.Count; i++)
            {
                if (commandList[i] is MRIRCommand &&
                    ((MRIRCommand)commandList[i]).MRKey == key)
                {
                    TempList.Add((MRIRCommand)commandList[i]);
                }


            }

            commandList.RemoveAll(delegate(MRCommandBase c)
            {
                return TempList.Contains(c);
            });
            
        }

        #region private functions

        /// <summary>
        /// Byte 0 holds mc's APD index. Bytes 1 to 4 hold up to four distinct other APD indices,
        /// sorted ascending, and any unused byte stays 0xFF.
        /// </summary>
        protected override byte[] getAddress()
        {
            byte[] addr = new byte[5];

            for (int i = 0; i < 5; i++)
            {
                addr[i] = 0xFF;
            }

            addr[0] = (byte)mc.APDIndex;

            List<int> IndexList = new List<int>();

            

            // Example: mc has index 2 and keys reach devices 7, 3, 7 and 2. Index 2 is skipped,
            // {7,3,7} becomes {3,7}, and the address is {2,3,7,FF,FF}.
            foreach (MRKeyValue k in EnumUtil.GetValues<MRKeyValue>())
            {
                Tuple<DeviceBase,string> FunctionPair = GetFunction(k);
                if (FunctionPair.Item1 != null && FunctionPair.Item1.APDIndex != mc.APDIndex) //Device darf nicht duplikat steuern.
                {
                    IndexList.Add(FunctionPair.Item1.APDIndex);
                }
            }

            List<int> ListToSort = IndexList.Distinct().ToList<int>();
            ListToSort.Sort();

            // Stops after four indices; any further distinct devices are left out of the address.
            for (int i = 1; i < 5 && (i - 1) < ListToSort.Count; i++)
            {
                addr[i] = (byte)ListToSort[i - 1];
            }

            return addr;
        }
        #endregion
    }
}
