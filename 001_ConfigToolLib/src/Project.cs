using ConfigTool_Lib.Device;
using ConfigTool_Lib.Keys;
using System.Collections.Generic;

/// <summary>
/// A project file as DeviceController.SaveProject writes it and OpenProject reads it back with
/// XmlSerializer: the devices with their APD index, then the zones.
/// </summary>
public class Project
{
	public List<ProjDevices> devices = new List<ProjDevices>();
	public List<ProjZones> zones = new List<ProjZones>();
}

/// <summary>
/// One device of a project. Type is "IR", "RF", "IRMIX", "RFMIX" or "MACRO"; SetOfCodes belongs to
/// IR devices, Info holds a macro's key row, Mapping the keys of IR and mix devices (Main is a
/// function name for IR devices and the APD index of the target for mix devices).
/// </summary>
public class ProjDevices
{
	public int Apd;
	public string Name;
	public string Type;
	public DeviceID deviceID;
	public byte[] Address;
	public uint SetOfCodes;
	public byte[] Info;
	public List<ProjFunctionMap> Mapping;

	public ProjDevices()
	{
		this.Address = new byte[5];
		this.Mapping = new List<ProjFunctionMap>();
	}
}

/// <summary>
/// One zone: its name and the APD indices of its four hotkey devices, -1 for an empty slot.
/// </summary>
public class ProjZones
{
	public string Name;
	public int[] Apds;
}

public class ProjFunctionMap
{
	public MRKeyValue Key;
	public string Main;
	public string Map;
}
