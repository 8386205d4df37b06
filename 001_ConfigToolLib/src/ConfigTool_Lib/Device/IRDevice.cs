/*
 * Models an infrared device through a list of IRFunctions (a name plus an IR code) and a command
 * list that ties remote keys to them. Each MRIRCommand holds a main function, a mapped function or
 * both. RestoreMRKeyMapping rebuilds the main functions from the keymap for the device's brand,
 * type and model, and SetMappedFunction overrides single keys. Lookups prefer the mapped function
 * over the main one. BuildIrMemory writes a header, PWM settings and the codes of all assigned
 * keys into one byte image, setting flash addresses as it goes; IrMemory builds the same image at
 * address 0 to measure its size. The command-list methods cast every entry to MRIRCommand, so the
 * list must hold only that type.
 */
namespace ConfigTool_Lib.Device
{
    using ConfigTool_Lib;
    using ConfigTool_Lib.Infrared;
    using ConfigTool_Lib.Keys;
    using ConfigTool_Tools;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Xml.Serialization;

    [XmlRoot("DeviceBase")]
    public class IRDevice : DeviceBase
    {
        private string m_brand;
        private string m_type;
        private string m_model;
        private uint m_IrPauseCorrect;
        /// <summary>
        /// Every function the device can send; the command list points into this list through
        /// IRFunctionMap objects.
        /// </summary>
        private List<IRFunction> irFunctions;
        private IRInfo m_irInfo;

        /// <summary>
        /// RestoreMRKeyMapping runs last because it needs the brand, type, model and function list
        /// already set; the DeviceID is a new all-zero one.
        /// </summary>
        public IRDevice(string name, string brand, string type, string model, IRInfo IrInfo, List<IRFunction> irFunctions, uint IrPauseCorrect) : base(name, new DeviceID())
        {
            this.irFunctions = irFunctions;
            this.m_irInfo = IrInfo;
            this.m_brand = brand;
            this.m_type = type;
            this.m_model = model;
            this.m_IrPauseCorrect = IrPauseCorrect;
            this.RestoreMRKeyMapping();
        }

        /// <summary>
        /// Commands are copied one by one through the MRIRCommand copy constructor, and any other
        /// command type throws. The function list is a new list holding the same IRFunction objects
        /// as the source.
        /// </summary>
        public IRDevice(IRDevice device) : base((DeviceBase) device)
        {
            this.commandList = new List<ConfigTool_Lib.Keys.MRCommandBase>();
            foreach (ConfigTool_Lib.Keys.MRCommandBase base2 in device.commandList)
            {
                if (base2 is MRIRCommand)
                {
                    MRIRCommand item = (MRIRCommand) base2;
                    this.commandList.Add(new MRIRCommand(item));
                }
                else
                {
                    throw new Exception(StringLookup.fg(-2096329203) + base2.GetType().ToString());
                }
            }
            this.irFunctions = new List<IRFunction>();
            this.irFunctions.AddRange(device.irFunctions);
            this.m_irInfo = device.m_irInfo;
            this.m_brand = device.m_brand;
            this.m_type = device.m_type;
            this.m_model = device.m_model;
            this.m_IrPauseCorrect = device.m_IrPauseCorrect;
        }

        /// <summary>
        /// For each command with this key, a command that also has a main function only loses its
        /// mapping. The first command with no main function is removed, and the method returns at
        /// once, because removing inside the foreach would make the next step of the loop throw.
        /// </summary>
        public void DeleteMappedMRKey(MRKeyValue mRKeyValue)
        {
            foreach (MRIRCommand command in this.commandList)
            {
                if (command.MRKey == mRKeyValue)
                {
                    if (command.MainFunction != null)
                    {
                        command.MappedFunction = null;
                    }
                    else
                    {
                        this.commandList.Remove(command);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Removes only the first command with this key, whether it holds a main or a mapped
        /// function; the break right after Remove keeps the foreach from continuing over a changed
        /// list.
        /// </summary>
        public void DeleteMRKey(MRKeyValue mRKeyValue)
        {
            foreach (MRIRCommand command in this.commandList)
            {
                if (command.MRKey == mRKeyValue)
                {
                    this.commandList.Remove(command);
                    break;
                }
            }
        }

        /// <summary>
        /// Compares the name against each command's ToString() and returns the key of the first
        /// match, or MRKEY_INVALID if none matches.
        /// </summary>
        public MRKeyValue GetAssignedKey(string irFunction)
        {
            foreach (MRIRCommand command in this.commandList)
            {
                if (irFunction == command.ToString())
                {
                    return command.MRKey;
                }
            }
            return MRKeyValue.MRKEY_INVALID;
        }

        public List<string> GetAllPossibleFunctions()
        {
            List<string> list = new List<string>();
            foreach (IRFunction function in this.irFunctions)
            {
                list.Add(function.FunctionName);
            }
            return list;
        }

        /// <summary>
        /// A key with no function (GetFunction returns empty) gets 0xff; otherwise the device's
        /// APDIndex is returned, which is still -1 if none was set.
        /// </summary>
        public override int GetApdIndexForKey(MRKeyValue key)
        {
            if (this.GetFunction(key) == string.Empty)
            {
                return 0xff;
            }
            return this.APDIndex;
        }

        /// <summary>
        /// Works on a shallow copy, so the device's own list is untouched. For each entry, later
        /// entries with the same KeyText are removed, scanning from the end so that RemoveAt never
        /// shifts an index still to be visited. Example: key texts A, B, A, C, B give A, B, C, with
        /// the first occurrence of each kept.
        /// </summary>
        public List<ConfigTool_Lib.Keys.MRCommandBase> GetFirstUniqueFunctions()
        {
            List<ConfigTool_Lib.Keys.MRCommandBase> list = new List<ConfigTool_Lib.Keys.MRCommandBase>(this.commandList);
            for (int i = 0; i < list.Count; i++)
            {
                for (int j = list.Count - 1; j > i; j--)
                {
                    if (list[i].KeyText == list[j].KeyText)
                    {
                        list.RemoveAt(j);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the live list, not a copy, so a caller's changes alter the device.
        /// </summary>
        public List<ConfigTool_Lib.Keys.MRCommandBase> GetFunctions()
        {
            return this.commandList;
        }

        /// <summary>
        /// Uses the first command with this key, preferring its mapped function; returns null if no
        /// command has the key.
        /// </summary>
        public IRFunction GetIRFunction(MRKeyValue key)
        {
            foreach (MRIRCommand command in this.commandList)
            {
                if (command.MRKey == key)
                {
                    if (command.MappedFunction != null)
                    {
                        return ((IRFunctionMap) command.MappedFunction).IrFunction;
                    }
                    return ((IRFunctionMap) command.MainFunction).IrFunction;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches on code data through DataEquals; the first function in list order wins, and an
        /// empty string means no match.
        /// </summary>
        internal string GetFunctionNameForCode(IRCode IRData)
        {
            foreach (IRFunction function in this.irFunctions)
            {
                if (function.irCode.DataEquals(IRData))
                {
                    return function.FunctionName;
                }
            }
            return string.Empty;
        }

        public IRFunction GetIRFunctionFromName(string FunctionName)
        {
            foreach (IRFunction function in this.irFunctions)
            {
                if (function.FunctionName == FunctionName)
                {
                    return function;
                }
            }
            return null;
        }

        /// <summary>
        /// Byte 0 is the IR device address, and byte 1 is the pause correction if it fits in a
        /// byte, otherwise 0 (for example 300 gives 0). Bytes 2 to 4 stay 0.
        /// </summary>
        protected override byte[] getAddress()
        {
            byte[] buffer = new byte[5];
            buffer[0] = this.IrDeviceAddress;
            if ((this.m_IrPauseCorrect >= 0) && (this.m_IrPauseCorrect <= 0xff))
            {
                buffer[1] = (byte) this.m_IrPauseCorrect;
            }
            else
            {
                buffer[1] = 0;
            }
            return buffer;
        }

        public ConfigTool_Lib.Keys.MRIRCommand GetIRCommand(MRKeyValue key)
        {
            foreach (MRIRCommand command in this.commandList)
            {
                if (command.MRKey == key)
                {
                    return command;
                }
            }
            return null;
        }

        /// <summary>
        /// Reports the mapped function's code address if there is one, else the main function's. A
        /// matching command with neither function is skipped, and 0 is returned when nothing
        /// matches.
        /// </summary>
        public uint GetIrCodeAddress(MRKeyValue key)
        {
            foreach (MRIRCommand command in this.commandList)
            {
                if (command.MRKey == key)
                {
                    if (command.MappedFunction != null)
                    {
                        return ((IRFunctionMap) command.MappedFunction).IrFunction.irCode.FlashAddress;
                    }
                    if (command.MainFunction != null)
                    {
                        return ((IRFunctionMap) command.MainFunction).IrFunction.irCode.FlashAddress;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Only commands with a main function count, so an empty string can mean either that the
        /// key is absent or that it holds only a mapped function.
        /// </summary>
        public string GetMainFunction(MRKeyValue key)
        {
            foreach (MRIRCommand command in this.commandList)
            {
                if ((command.MRKey == key) && (command.MainFunction != null))
                {
                    return ((IRFunctionMap) command.MainFunction).IrFunction.FunctionName;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Mapped keys follow the main keys, so a key with both functions appears twice.
        /// </summary>
        public override List<MRKeyValue> GetMainAndMappedMRKeys()
        {
            List<MRKeyValue> list = new List<MRKeyValue>();
            list.AddRange(this.GetMainMRKeys());
            list.AddRange(this.GetMappedMRKeys());
            return list;
        }

        public override List<MRKeyValue> GetMainMRKeys()
        {
            List<MRKeyValue> list = new List<MRKeyValue>();
            foreach (MRIRCommand command in this.commandList)
            {
                if (command.MainFunction != null)
                {
                    list.Add(command.MRKey);
                }
            }
            return list;
        }

        public override List<MRKeyValue> GetMappedMRKeys()
        {
            List<MRKeyValue> list = new List<MRKeyValue>();
            foreach (MRIRCommand command in this.commandList)
            {
                if (command.MappedFunction != null)
                {
                    list.Add(command.MRKey);
                }
            }
            return list;
        }

        /// <summary>
        /// Only commands with a mapped function count; an empty string means that the key has no
        /// mapping.
        /// </summary>
        public string GetMappedFunction(MRKeyValue key)
        {
            foreach (MRIRCommand command in this.commandList)
            {
                if ((command.MRKey == key) && (command.MappedFunction != null))
                {
                    return ((IRFunctionMap) command.MappedFunction).IrFunction.FunctionName;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Mapped function first, then main; the empty string for an absent key is what
        /// GetApdIndexForKey tests for.
        /// </summary>
        public string GetFunction(MRKeyValue key)
        {
            foreach (MRIRCommand command in this.commandList)
            {
                if (command.MRKey == key)
                {
                    if (command.MappedFunction != null)
                    {
                        return ((IRFunctionMap) command.MappedFunction).IrFunction.FunctionName;
                    }
                    return ((IRFunctionMap) command.MainFunction).IrFunction.FunctionName;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// BuildIrMemory sets this to its start address plus 8, so the value reflects the last
        /// build, including the one done by IrMemory.
        /// </summary>
        public uint GetPwmInfoAddress()
        {
            return this.m_irInfo.pwmInfo.FlashAddress;
        }

        /// <summary>
        /// Clears every command, including user mappings, then adds one command per keymap entry
        /// with a main function. The chosen function is the first one in irFunctions order whose
        /// name appears in the entry's Functions array, so the device's function order decides, not
        /// the keymap's. Example: Functions {"Power", "PowerOn"} with irFunctions [PowerOn, Power]
        /// picks PowerOn. Entries that match no function add no command.
        /// </summary>
        public void RestoreMRKeyMapping()
        {
            this.commandList.Clear();
            IRKeymap irKeymap = KeymapLoader.GetIRKeymap(this.m_brand, this.m_type, this.m_model);
            foreach (IRKeymapData data in irKeymap.Mapping)
            {
                int index;
                int num2;
                bool flag = false;
                for (index = 0; index < this.irFunctions.Count; index++)
                {
                    for (num2 = 0; num2 < data.Functions.Length; num2++)
                    {
                        if (this.irFunctions[index].FunctionName == data.Functions[num2])
                        {
                            flag = true;
                            break;
                        }
                    }
                    if (flag)
                    {
                        break;
                    }
                }
                if (flag)
                {
                    IRFunctionMap irFMap = new IRFunctionMap(this, this.irFunctions[index]);
                    MRIRCommand item = new MRIRCommand(data.MRKey, irFMap);
                    this.commandList.Add(item);
                }
            }
        }

        /// <summary>
        /// Returns false and leaves the commands unchanged if no function has this name. Otherwise
        /// the mapping is set on the first command for the key, or on a new command with no main
        /// function.
        /// </summary>
        public bool SetMappedFunction(MRKeyValue Key, string FunctionName)
        {
            IRFunctionMap map = null;
            IRFunction iRFunctionFromName = this.GetIRFunctionFromName(FunctionName);
            if (iRFunctionFromName == null)
            {
                return false;
            }
            map = new IRFunctionMap(this, iRFunctionFromName);
            foreach (MRIRCommand command in this.commandList)
            {
                if (command.MRKey == Key)
                {
                    command.MappedFunction = map;
                    return true;
                }
            }
            MRIRCommand command1 = new MRIRCommand(Key, null);
            command1.MappedFunction = map;
            this.commandList.Add(command1);
            return true;
        }

        /// <summary>
        /// Takes the caller's list by reference; its entries must be MRIRCommand because the other
        /// methods cast to that type.
        /// </summary>
        public void SetFunctions(List<ConfigTool_Lib.Keys.MRCommandBase> newList)
        {
            this.commandList = newList;
        }

        internal uint GetSetOfCodesID()
        {
            return this.m_irInfo.setOfCodesID;
        }

        /// <summary>
        /// Writes the section id 0xabcd, the command count and the set-of-codes id, then the PWM
        /// block, whose address is set to start + 8. The format byte is 1 for raw codes, 2 for RC5,
        /// 3 for RC5X, 4 for RC6 and RC6-16A, and 0 for anything else. Codes follow from start +
        /// 20. The count is the number of commands, while codes are written only for keys that
        /// resolve to a function.
        /// </summary>
        internal byte[] BuildIrMemory(uint bootloaderStart)
        {
            ushort sect_ID = 0xabcd;
            List<byte> list = new List<byte>();
            byte num3 = 0;
            switch (this.m_irInfo.pwmInfo.formatID)
            {
                case IRCode.IRFormat.RawOscillatedCode:
                case IRCode.IRFormat.RawUnmodulatedCode:
                    num3 = 1;
                    break;

                case IRCode.IRFormat.RC5Code:
                    num3 = 2;
                    break;

                case IRCode.IRFormat.RC5XCode:
                    num3 = 3;
                    break;

                case IRCode.IRFormat.RC6Code:
                case IRCode.IRFormat.RC616ACode:
                    num3 = 4;
                    break;
            }
            uint num4 = 20;
            list.AddRange(Tools.GetBytes(sect_ID));
            list.AddRange(Tools.GetBytes((ushort) this.GetFunctions().Count));
            list.AddRange(Tools.GetBytes(this.m_irInfo.setOfCodesID));
            this.m_irInfo.pwmInfo.FlashAddress = bootloaderStart + 8;
            list.Add(num3);
            list.Add(this.m_irInfo.pwmInfo.channelPrescaler);
            list.AddRange(Tools.GetBytes(this.m_irInfo.pwmInfo.onePeriodUS));
            list.AddRange(Tools.GetBytes(this.m_irInfo.pwmInfo.pwmPeriod));
            list.AddRange(Tools.GetBytes(this.m_irInfo.pwmInfo.pwmDutyCycle));
            // Keys are visited in enum order, which fixes the order of codes in the image. Each
            // code's address is the running offset; for example, a first code of 6 bytes sits at
            // start + 20 and the next one at start + 26.
            foreach (MRKeyValue value2 in EnumUtil.GetValues<MRKeyValue>())
            {
                IRCode code;
                IRFunction iRFunction = this.GetIRFunction(value2);
                if (iRFunction != null)
                {
                    code = iRFunction.irCode;
                    code.FlashAddress = bootloaderStart + num4;
                    MyDebug.WriteLine(StringLookup.fg(-2096329002) + code.FlashAddress.ToString(StringLookup.fg(-2096329050)));
                    byte[] collection = code.Serialize();
                    list.AddRange(collection);
                    num4 += (uint) collection.Length;
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Builds the image at address 0 and subtracts 8, the part before the PWM block. Reading
        /// this property reruns the build, so the PWM address becomes 8 and the codes get addresses
        /// relative to 0. Any exception during the build gives 0.
        /// </summary>
        public uint IrMemory
        {
            get
            {
                try
                {
                    byte[] irEepromList = this.BuildIrMemory(0);
                    return (uint)(irEepromList.Length - 8);
                }
                catch (Exception)
                {
                    return 0;
                }
            }
        }

        public byte IrDeviceAddress { get; set; }

        /// <summary>
        /// Shows the description of the PWM info's format enum value.
        /// </summary>
        public string IrCodeFormat
        {
            get
            {
                return EnumUtil.GetMyEnumDescription(this.m_irInfo.pwmInfo.formatID);
            }
        }

        public string Brand
        {
            get
            {
                return this.m_brand;
            }
        }

        public string Type
        {
            get
            {
                return this.m_type;
            }
        }

        public string Model
        {
            get
            {
                return this.m_model;
            }
        }
    }
}
