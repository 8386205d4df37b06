using System;
using System.Collections.Generic;
using ConfigTool_Lib.Device;
using ConfigTool_Lib.Infrared;
using ConfigTool_Lib.Keys;
using ConfigTool_Tools;

/// <summary>
/// Creates the devices that need no IR database: new RF devices and macros, and the devices
/// rebuilt from the tables of the remote or of a binary project (DeviceController.setupDeviceConfig).
/// </summary>
internal sealed partial class DatabaseContext {
    /// <summary>
    /// A new RF device; its IDs stay 0 until the remote has paired it.
    /// </summary>
    public RFDevice CreateNewRF(string name) {
        return new RFDevice(name, new DeviceID());
    }

    public MacroDevice CreateNewMacro(string name) {
        return new MacroDevice(name);
    }

    public RFDevice CreateRFDevice(string name, DeviceID id) {
        return new RFDevice(name, id);
    }

    /// <summary>
    /// A macro from its key row (the row GenerateMacro writes); steps whose device is missing set
    /// warnings.
    /// </summary>
    public MacroDevice CreateMacroDevice(string name, byte[] keyRow, DeviceBase[] devices, ref bool warnings) {
        return new MacroDevice(name, keyRow, devices, ref warnings);
    }

    /// <summary>
    /// An IR device from the codes read off the remote. Its IRInfo is the one of irInfos with this
    /// set of codes that holds the codes. Names of the functions are not stored on the remote:
    /// each code becomes one function named after the first key that sends it.
    /// </summary>
    public IRDevice CreateInfraredDevice(string name, uint setOfCodes, List<Tuple<MRKeyValue, IRCode>> keyCode, ref List<IRInfo> irInfos) {
        IRInfo irInfo = irInfos.Find(delegate (IRInfo info) {
            return info.setOfCodesID == setOfCodes && keyCode.TrueForAll(delegate (Tuple<MRKeyValue, IRCode> k) { return info.irCodes.Contains(k.Item2); });
        });
        List<IRFunction> functions = new List<IRFunction>();
        List<Tuple<MRKeyValue, IRFunction>> keyFunctions = new List<Tuple<MRKeyValue, IRFunction>>();
        foreach (Tuple<MRKeyValue, IRCode> k in keyCode) {
            IRFunction function = functions.Find(delegate (IRFunction f) { return f.irCode == k.Item2; });
            if (function == null) {
                function = new IRFunction(EnumUtil.GetMyEnumDescription(k.Item1), k.Item2);
                functions.Add(function);
            }
            keyFunctions.Add(new Tuple<MRKeyValue, IRFunction>(k.Item1, function));
        }
        IRDevice device = new IRDevice(name, string.Empty, string.Empty, string.Empty, irInfo, functions, this.selectedModel);
        List<MRCommandBase> commands = new List<MRCommandBase>();
        foreach (Tuple<MRKeyValue, IRFunction> k in keyFunctions) {
            commands.Add(new MRIRCommand(k.Item1, new IRFunctionMap(device, k.Item2)));
        }
        device.SetFunctions(commands);
        return device;
    }

    /// <summary>
    /// A mix device from its table record. address[0] is the APD index of the base device, an IR
    /// device for an IR mix and an RF device for an RF mix. For each key keyRow holds the APD index
    /// of the device the key sends to (255: none) and remapRow the key of that device: a mapping
    /// is made for every key that goes to another device than the base, or to another function of
    /// the IR base. A target that is missing or has no function on that key sets warnings and is
    /// left out. Without a usable base the result is null.
    /// </summary>
    public DeviceBase CreateMixDevice(string name, byte[] address, byte[] keyRow, byte[] remapRow, DeviceBase[] devices, ref bool warnings) {
        DeviceBase baseDevice = address[0] < devices.Length ? devices[address[0]] : null;
        IRMixDevice irMix = null;
        RFMixDevice rfMix = null;
        if (baseDevice is IRDevice) {
            irMix = new IRMixDevice(name, (IRDevice)baseDevice);
        }
        else if (baseDevice is RFDevice) {
            rfMix = new RFMixDevice(name, (RFDevice)baseDevice);
        }
        else {
            return null;
        }
        for (int i = 0; i < keyRow.Length; i++) {
            if (keyRow[i] == byte.MaxValue) {
                continue;
            }
            MRKeyValue key = (MRKeyValue)((byte)i);
            DeviceBase target = keyRow[i] < devices.Length ? devices[keyRow[i]] : null;
            if (target is MacroDevice) {
                if (irMix != null) {
                    irMix.SetMapping(key, (MacroDevice)target);
                }
                else {
                    rfMix.SetMapping(key, (MacroDevice)target);
                }
            }
            else if (target is IRDevice) {
                IRDevice irTarget = (IRDevice)target;
                string function = irTarget.GetFunction((MRKeyValue)remapRow[i]);
                if (function == string.Empty) {
                    warnings = true;
                }
                else if (irMix != null) {
                    // The base device sends its own function on its own key without a mapping.
                    if (irTarget != baseDevice || function != irTarget.GetFunction(key)) {
                        irMix.SetMapping(key, irTarget, function);
                    }
                }
                else {
                    rfMix.SetMapping(key, irTarget, function);
                }
            }
            else if (target != baseDevice) {
                warnings = true;
            }
        }
        if (irMix != null) {
            return irMix;
        }
        return rfMix;
    }
}

// Namespaces DatabaseContext.cs imports that nothing in the library fills.
namespace ConfigTool_Lib.Buttons { }
namespace ConfigTool_Lib.Exceptions { }
namespace ConfigTool_Lib.Conditions { }
namespace ConfigTool_Lib.Settings { }
namespace ConfigTool_Lib.Parsers { }
