/*
 * Moves a remote's configuration between a serial link, project files and in-memory lists of
 * devices and zones, and also flashes firmware and reads or writes device properties. ReadApdInfo
 * starts a chain of MRComm callbacks that reads the device config, APD keys, key remaps, IR code
 * addresses and IR codes in turn; setupDeviceConfig then turns these raw tables into devices and
 * zones. BuildImage works the other way: it packs devices and zones into byte tables and starts a
 * write chain, where each success handler sends the next table. Projects load through
 * MRComm.OpenOldProject, which feeds the same raw-table path, or else as XML through
 * setupConfigFromProject, and SaveProject writes the XML form. The byte tables, lists and error
 * state are shared fields that each read, load or build overwrites, and ClearState empties them.
 * Results reach callers only through eight delegate chains, each with add and remove methods and a
 * private method that raises it.
 */
using ConfigTool_Lib;
using ConfigTool_Lib.Device;
using ConfigTool_Lib.Infrared;
using ConfigTool_Lib.Keys;
using ConfigTool_Lib.Zone;
using ConfigTool_MRComm;
using ConfigTool_Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
internal sealed class DeviceController
{
	/// <summary>
	/// Raised by onCommEvent, which the constructor attaches to MRComm.OnClose; AddOpenedHandler
	/// and RemoveOpenedHandler edit this chain.
	/// </summary>
	private DeviceController.SimpleHandler commEventHandler;
	/// <summary>
	/// Read-chain progress (step 1..5 of 5), raised by the three-argument collectSendDataProgress.
	/// </summary>
	private DeviceController.ProgressHandler progressHandler;
	/// <summary>
	/// Connection status with a percentage, raised only from mRComm_OnOpen through the
	/// three-argument collectComError.
	/// </summary>
	private DeviceController.StatusHandler statusHandler;
	/// <summary>
	/// Receives OpenProject's outcome, with the project path as the message.
	/// </summary>
	private DeviceController.MessageHandler messageHandler;
	/// <summary>
	/// Receives the MRemoteProperties built in mrComm_OnReadAPDInfo, or null together with
	/// TransferFail.
	/// </summary>
	private DeviceController.PropertiesHandler propertiesHandler;
	/// <summary>
	/// Receives only the userpage write result, Success or Unknown, through
	/// collectSendUserpageProgress.
	/// </summary>
	private DeviceController.ErrorHandler errorHandler;
	/// <summary>
	/// Write-chain steps started by BuildImage; isCompleted is true only on the final step's
	/// success.
	/// </summary>
	private DeviceController.ResultHandler resultHandler;
	/// <summary>
	/// Firmware write and erase results with a 0..100 percentage, through collectFirmwareProgress.
	/// </summary>
	private DeviceController.CompletionHandler completionHandler;
	/// <summary>
	/// Image read by FlashFirmware; it is kept so that mrComm_OnEraseFlash can write it after an
	/// erase.
	/// </summary>
	private byte[] firmware;
	/// <summary>
	/// Set by setupDeviceConfig when a macro or mix device could not be rebuilt cleanly; it is read
	/// through HasWarnings.
	/// </summary>
	private bool hasWarnings;
	/// <summary>
	/// After setupDeviceConfig, index i holds the device whose APDIndex is i and the list has no
	/// nulls; setupConfigFromProject instead places devices at their saved APD index and can leave
	/// null slots.
	/// </summary>
	private List<DeviceBase> devices;
	private List<ZoneInfo> zones;
	private List<IRInfo> irInfos;
	/// <summary>
	/// Factory used to rebuild RF, IR, macro and mix devices from stored data.
	/// </summary>
	private DatabaseContext database;
	private byte[] apdInfo;
	/// <summary>
	/// When built by setupApdKeysAndIrCodeAddresses, this is 1015 bytes: a header, 24 device
	/// records, 8 zone records and a CRC16. When it comes from the device or an old project, it
	/// holds whatever bytes were received.
	/// </summary>
	private byte[] deviceConfig;
	/// <summary>
	/// IR memory image: each IR device's block laid out one after another from the shared base
	/// address.
	/// </summary>
	private byte[] irCodes;
	/// <summary>
	/// apdKeys flattened row by row into 24×64 = 1536 bytes; the fourth write step sends it.
	/// </summary>
	private byte[] apdKeysToSend;
	/// <summary>
	/// keyRemaps flattened the same way; the fifth write step sends it.
	/// </summary>
	private byte[] keyRemapsToSend;
	/// <summary>
	/// Address table sent first in the write chain: two ushorts, then 24×65 uints, 6244 bytes in
	/// all.
	/// </summary>
	private byte[] irCodeAddresses;
	/// <summary>
	/// When true, the write chain ends with DeleteTemplates as a sixth step.
	/// </summary>
	private bool templatesOnly;
	/// <summary>
	/// One row per IR device, in the order IR devices appear in devices. Column 0 holds the PWM
	/// info address, and column c (1..64) holds the code address for key value c-1. Zero means no
	/// address.
	/// </summary>
	private uint[,] addresses;
	/// <summary>
	/// Indexed by [APD slot, key value]: the key value sent after remapping, or the second
	/// GenerateMacro output for a macro slot. When built locally, 255 fills unused entries.
	/// </summary>
	private byte[,] keyRemaps;
	/// <summary>
	/// Indexed by [APD slot, key value]: the APD index that the key is routed to, or the first
	/// GenerateMacro output for a macro slot.
	/// </summary>
	private byte[,] apdKeys;
	private MRComm mrComm;
	/// <summary>
	/// Result of the last setupDeviceConfig. That method catches its own exceptions, so callers
	/// read this field afterwards.
	/// </summary>
	private LibErrorCode internalErrorCode;
	private MRemoteProperties deviceInfo;
	private Project project;
	/// <summary>
	/// Passed to every IRInfo created while decoding irCodes.
	/// </summary>
	private uint sn;
	/// <summary>
	/// Number of write-chain steps reported to resultHandler: 5, or 6 with templatesOnly.
	/// BuildImage sets it.
	/// </summary>
	private int totalProgress = 5;
	private string internalErrorMsg = string.Empty;
	/// <summary>
	/// Creates the MRComm for the given port and routes each of its events to one handler here;
	/// Connect calls its Open.
	/// </summary>
	public DeviceController(DatabaseContext database, string serialPort, uint sn)
	{
		this.database = database;
		this.mrComm = new MRComm(serialPort);
		this.mrComm.OnOpen += this.mRComm_OnOpen;
		// Closing the link runs the chain registered through AddOpenedHandler.
		this.mrComm.OnClose += this.onCommEvent;
		// ReadUserpage results therefore go to mrComm_OnReadAPDInfo and from there to
		// propertiesHandler.
		this.mrComm.OnReadUserpage += this.mrComm_OnReadAPDInfo;
		// ReadApdInfo results therefore start the five-step read chain in mrComm_OnReadUserpage.
		this.mrComm.OnReadAPDInfo += this.mrComm_OnReadUserpage;
		this.mrComm.OnReadAPDKeys += this.mrComm_OnReadAPDKeys;
		this.mrComm.OnReadAPDRemappedKeys += this.mRComm_OnReadAPDRemappedKeys;
		this.mrComm.OnReadIRCodeAddresses += this.mrComm_OnReadIRCodeAddresses;
		this.mrComm.OnReadIRCodes += this.mrComm_OnReadIRCodes;
		this.mrComm.OnDeleteTemplates += this.MrComm_OnDeleteTemplates;
		this.mrComm.OnWriteAPDInfo += this.mrComm_OnWriteAPDInfo;
		this.mrComm.OnWriteApdKeys += this.mrComm_OnWriteApdKeys;
		this.mrComm.OnWriteApdRemappedKeys += this.mrComm_OnWriteApdRemappedKeys;
		this.mrComm.OnWriteIrCodeAddresses += this.mrComm_OnWriteIrCodeAddresses;
		this.mrComm.OnWriteIrCodes += this.mRComm_OnWriteIrCodes;
		this.mrComm.OnWriteFirmware += this.mrComm_OnWriteFirmware;
		this.mrComm.OnEraseFlash += this.mrComm_OnEraseFlash;
		this.mrComm.OnWriteUserpage += this.mrComm_OnWriteUserpage;
		this.sn = sn;
	}
	/// <summary>
	/// Runs every SimpleHandler in commEventHandler, and does nothing when none is registered.
	/// </summary>
	private void onCommEvent()
	{
		if (this.commEventHandler != null)
		{
			this.commEventHandler();
		}
	}
	/// <summary>
	/// Lock-free add: it combines the handler into a new delegate and swaps it in with
	/// CompareExchange only if the field still holds the value it read. Otherwise it retries with
	/// the newer value, so concurrent adds and removes are not lost. Adding the same handler twice
	/// makes it run twice.
	/// </summary>
	public void AddOpenedHandler(DeviceController.SimpleHandler handler)
	{
		DeviceController.SimpleHandler current = this.commEventHandler;
		DeviceController.SimpleHandler previous;
		do
		{
			previous = current;
			DeviceController.SimpleHandler combined = (DeviceController.SimpleHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange<DeviceController.SimpleHandler>(ref this.commEventHandler, combined, previous);
		}
		while (current != previous);
	}
	/// <summary>
	/// Same retry loop with Delegate.Remove, which drops the last matching entry. A handler that is
	/// not registered leaves the chain unchanged.
	/// </summary>
	public void RemoveOpenedHandler(DeviceController.SimpleHandler handler)
	{
		DeviceController.SimpleHandler current = this.commEventHandler;
		DeviceController.SimpleHandler previous;
		do
		{
			previous = current;
			DeviceController.SimpleHandler removed = (DeviceController.SimpleHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange<DeviceController.SimpleHandler>(ref this.commEventHandler, removed, previous);
		}
		while (current != previous);
	}
	/// <summary>
	/// Same compare-and-swap loop as AddOpenedHandler, applied to the read-chain progress handlers.
	/// </summary>
	public void AddProgressHandler(DeviceController.ProgressHandler handler)
	{
		DeviceController.ProgressHandler current = this.progressHandler;
		DeviceController.ProgressHandler previous;
		do
		{
			previous = current;
			DeviceController.ProgressHandler combined = (DeviceController.ProgressHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange<DeviceController.ProgressHandler>(ref this.progressHandler, combined, previous);
		}
		while (current != previous);
	}
	/// <summary>
	/// Removes one registration from the read-chain progress chain with the same retry loop.
	/// </summary>
	public void RemoveProgressHandler(DeviceController.ProgressHandler handler)
	{
		DeviceController.ProgressHandler current = this.progressHandler;
		DeviceController.ProgressHandler previous;
		do
		{
			previous = current;
			DeviceController.ProgressHandler removed = (DeviceController.ProgressHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange<DeviceController.ProgressHandler>(ref this.progressHandler, removed, previous);
		}
		while (current != previous);
	}
	/// <summary>
	/// Raises progressHandler for the read chain. It reads the field once, so the null check and
	/// the call use the same chain.
	/// </summary>
	private void collectSendDataProgress(LibErrorCode libErrorCode, int fileIndex, int totalOfFiles)
	{
		DeviceController.ProgressHandler handler = this.progressHandler;
		if (handler != null)
		{
			handler(libErrorCode, fileIndex, totalOfFiles);
		}
	}
	/// <summary>
	/// Same compare-and-swap add, for connection status handlers.
	/// </summary>
	public void AddStatusHandler(DeviceController.StatusHandler handler)
	{
		DeviceController.StatusHandler current = this.statusHandler;
		DeviceController.StatusHandler previous;
		do
		{
			previous = current;
			DeviceController.StatusHandler combined = (DeviceController.StatusHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange<DeviceController.StatusHandler>(ref this.statusHandler, combined, previous);
		}
		while (current != previous);
	}
	/// <summary>
	/// Same compare-and-swap remove, for connection status handlers.
	/// </summary>
	public void RemoveStatusHandler(DeviceController.StatusHandler handler)
	{
		DeviceController.StatusHandler current = this.statusHandler;
		DeviceController.StatusHandler previous;
		do
		{
			previous = current;
			DeviceController.StatusHandler removed = (DeviceController.StatusHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange<DeviceController.StatusHandler>(ref this.statusHandler, removed, previous);
		}
		while (current != previous);
	}
	/// <summary>
	/// Raises statusHandler; only mRComm_OnOpen calls this overload.
	/// </summary>
	private void collectComError(LibErrorCode libErrorCode, bool isCompleted, int percentage)
	{
		if (this.statusHandler != null)
		{
			this.statusHandler(libErrorCode, isCompleted, percentage);
		}
	}
	/// <summary>
	/// Same compare-and-swap add, for the project-load message chain.
	/// </summary>
	public void AddMessageHandler(DeviceController.MessageHandler handler)
	{
		DeviceController.MessageHandler current = this.messageHandler;
		DeviceController.MessageHandler previous;
		do
		{
			previous = current;
			DeviceController.MessageHandler combined = (DeviceController.MessageHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange<DeviceController.MessageHandler>(ref this.messageHandler, combined, previous);
		}
		while (current != previous);
	}
	/// <summary>
	/// Same compare-and-swap remove, for the project-load message chain.
	/// </summary>
	public void RemoveMessageHandler(DeviceController.MessageHandler handler)
	{
		DeviceController.MessageHandler current = this.messageHandler;
		DeviceController.MessageHandler previous;
		do
		{
			previous = current;
			DeviceController.MessageHandler removed = (DeviceController.MessageHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange<DeviceController.MessageHandler>(ref this.messageHandler, removed, previous);
		}
		while (current != previous);
	}
	/// <summary>
	/// The two-argument overload raises messageHandler rather than statusHandler; OpenProject
	/// passes the file path as the message.
	/// </summary>
	private void collectComError(LibErrorCode libErrorCode, string message)
	{
		if (this.messageHandler != null)
		{
			this.messageHandler(libErrorCode, message);
		}
	}
	/// <summary>
	/// Same compare-and-swap add, for the properties chain.
	/// </summary>
	public void AddPropertiesHandler(DeviceController.PropertiesHandler handler)
	{
		DeviceController.PropertiesHandler current = this.propertiesHandler;
		DeviceController.PropertiesHandler previous;
		do
		{
			previous = current;
			DeviceController.PropertiesHandler combined = (DeviceController.PropertiesHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange<DeviceController.PropertiesHandler>(ref this.propertiesHandler, combined, previous);
		}
		while (current != previous);
	}
	/// <summary>
	/// Same compare-and-swap remove, for the properties chain.
	/// </summary>
	public void RemovePropertiesHandler(DeviceController.PropertiesHandler handler)
	{
		DeviceController.PropertiesHandler current = this.propertiesHandler;
		DeviceController.PropertiesHandler previous;
		do
		{
			previous = current;
			DeviceController.PropertiesHandler removed = (DeviceController.PropertiesHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange<DeviceController.PropertiesHandler>(ref this.propertiesHandler, removed, previous);
		}
		while (current != previous);
	}
	/// <summary>
	/// Raises propertiesHandler with the decoded properties, or with null on failure.
	/// </summary>
	private void collectReadApdInfos(LibErrorCode libErrorCode, MRemoteProperties remote)
	{
		if (this.propertiesHandler != null)
		{
			this.propertiesHandler(libErrorCode, remote);
		}
	}
	/// <summary>
	/// Same compare-and-swap add, for the userpage write result chain.
	/// </summary>
	public void AddErrorHandler(DeviceController.ErrorHandler handler)
	{
		DeviceController.ErrorHandler current = this.errorHandler;
		DeviceController.ErrorHandler previous;
		do
		{
			previous = current;
			DeviceController.ErrorHandler combined = (DeviceController.ErrorHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange<DeviceController.ErrorHandler>(ref this.errorHandler, combined, previous);
		}
		while (current != previous);
	}
	/// <summary>
	/// Same compare-and-swap remove, for the userpage write result chain.
	/// </summary>
	public void RemoveErrorHandler(DeviceController.ErrorHandler handler)
	{
		DeviceController.ErrorHandler current = this.errorHandler;
		DeviceController.ErrorHandler previous;
		do
		{
			previous = current;
			DeviceController.ErrorHandler removed = (DeviceController.ErrorHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange<DeviceController.ErrorHandler>(ref this.errorHandler, removed, previous);
		}
		while (current != previous);
	}
	/// <summary>
	/// Raises errorHandler; mrComm_OnWriteUserpage is its only caller.
	/// </summary>
	private void collectSendUserpageProgress(LibErrorCode libErrorCode)
	{
		if (this.errorHandler != null)
		{
			this.errorHandler(libErrorCode);
		}
	}
	/// <summary>
	/// Same compare-and-swap add, for the write-chain step chain.
	/// </summary>
	public void AddResultHandler(DeviceController.ResultHandler handler)
	{
		DeviceController.ResultHandler current = this.resultHandler;
		DeviceController.ResultHandler previous;
		do
		{
			previous = current;
			DeviceController.ResultHandler combined = (DeviceController.ResultHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange<DeviceController.ResultHandler>(ref this.resultHandler, combined, previous);
		}
		while (current != previous);
	}
	/// <summary>
	/// Same compare-and-swap remove, for the write-chain step chain.
	/// </summary>
	public void RemoveResultHandler(DeviceController.ResultHandler handler)
	{
		DeviceController.ResultHandler current = this.resultHandler;
		DeviceController.ResultHandler previous;
		do
		{
			previous = current;
			DeviceController.ResultHandler removed = (DeviceController.ResultHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange<DeviceController.ResultHandler>(ref this.resultHandler, removed, previous);
		}
		while (current != previous);
	}
	/// <summary>
	/// The four-argument overload raises resultHandler, unlike the three-argument one, which raises
	/// progressHandler.
	/// </summary>
	private void collectSendDataProgress(LibErrorCode libErrorCode, bool isCompleted, int fileIndex, int totalOfFiles)
	{
		if (this.resultHandler != null)
		{
			this.resultHandler(libErrorCode, isCompleted, fileIndex, totalOfFiles);
		}
	}
	/// <summary>
	/// Same compare-and-swap add, for the firmware chain.
	/// </summary>
	public void AddCompletedHandler(DeviceController.CompletionHandler handler)
	{
		DeviceController.CompletionHandler current = this.completionHandler;
		DeviceController.CompletionHandler previous;
		do
		{
			previous = current;
			DeviceController.CompletionHandler combined = (DeviceController.CompletionHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange<DeviceController.CompletionHandler>(ref this.completionHandler, combined, previous);
		}
		while (current != previous);
	}
	/// <summary>
	/// Same compare-and-swap remove, for the firmware chain.
	/// </summary>
	public void RemoveCompletedHandler(DeviceController.CompletionHandler handler)
	{
		DeviceController.CompletionHandler current = this.completionHandler;
		DeviceController.CompletionHandler previous;
		do
		{
			previous = current;
			DeviceController.CompletionHandler removed = (DeviceController.CompletionHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange<DeviceController.CompletionHandler>(ref this.completionHandler, removed, previous);
		}
		while (current != previous);
	}
	/// <summary>
	/// Raises completionHandler for firmware write and erase results.
	/// </summary>
	private void collectFirmwareProgress(LibErrorCode libErrorCode, bool isCompleted, int percentage)
	{
		if (this.completionHandler != null)
		{
			this.completionHandler(libErrorCode, isCompleted, percentage);
		}
	}
	/// <summary>
	/// The open result arrives later, through MRComm.OnOpen in mRComm_OnOpen.
	/// </summary>
	public void Connect()
	{
		this.mrComm.Open();
	}
	public void Disconnect()
	{
		this.mrComm.Close();
	}
	/// <summary>
	/// First tries MRComm.OpenOldProject. If it yields raw tables, they are loaded the same way the
	/// read chain loads them, and setupDeviceConfig's result code goes to messageHandler. Otherwise
	/// the file is read as an XML Project and rebuilt by setupConfigFromProject. Either way the
	/// outcome is reported, not thrown.
	/// </summary>
	public void OpenProject(string targetDevice, string projectFile, uint sn)
	{
		byte[] deviceConfig;
		byte[] irCodeAddresses;
		byte[] apdKeys;
		byte[] keyRemaps;
		byte[] irCodes;
		if (this.mrComm.OpenOldProject(targetDevice, projectFile, out deviceConfig, out irCodeAddresses, out apdKeys, out keyRemaps, out irCodes))
		{
			this.deviceConfig = deviceConfig;
			// These three must run before setupDeviceConfig, which reads addresses, keyRemaps and
			// apdKeys.
			this.setupIRCodeAddresses(irCodeAddresses);
			this.setupKeyRemaps(keyRemaps);
			this.setupApdKeys(apdKeys);
			this.irCodes = irCodes;
			// Passing true makes setupDeviceConfig accept config version 0 as well as 1.
			this.setupDeviceConfig(true);
			// internalErrorCode, not an exception, carries the result of the parse.
			this.collectComError(this.internalErrorCode, projectFile);
			return;
		}
		try
		{
			MyDebug.WriteLine("ConfigTool_Lib : OpenProject()");
			// The reader closes this stream when it is disposed, also when deserializing throws.
			FileStream fileStream = new FileStream(projectFile, FileMode.Open, FileAccess.Read);
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(Project));
			XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
			// DTD processing is refused and no resolver is set, so the XML cannot pull in external
			// entities or documents.
			xmlReaderSettings.DtdProcessing = DtdProcessing.Prohibit;
			xmlReaderSettings.XmlResolver = null;
			xmlReaderSettings.CloseInput = true;
			using (XmlReader xmlReader = XmlReader.Create(fileStream, xmlReaderSettings))
			{
				this.project = (Project)xmlSerializer.Deserialize(xmlReader);
			}
			fileStream.Close();
			MyDebug.WriteLine("ConfigTool_Lib : OpenProject() -> OpenRainbowProject Seialize OK");
			// setupConfigFromProject either returns true or throws. A LibException or any other
			// exception it raises lands in the catch below and is reported as FileError.
			if (this.setupConfigFromProject())
			{
				this.collectComError(LibErrorCode.Success, projectFile);
			}
			else
			{
				this.collectComError(LibErrorCode.FileError, projectFile);
			}
		}
		catch (Exception ex)
		{
			// On failure no project is kept, though devices and zones can hold what
			// setupConfigFromProject built before it threw.
			this.project = null;
			MyDebug.WriteLine("ConfigTool_Lib : OpenProject() -> exception :" + ex.Message);
			this.collectComError(LibErrorCode.FileError, projectFile);
		}
	}
	/// <summary>
	/// Builds a Project from the current zones and devices and writes it as XML; FileMode.Create
	/// replaces any existing file. A null zones or devices list (as ClearState leaves them) throws
	/// in the foreach, and this method catches nothing.
	/// </summary>
	public void SaveProject(string fileName)
	{
		Project project = new Project();
		foreach (ZoneInfo zoneInfo in this.zones)
		{
			ProjZones projZones = new ProjZones();
			projZones.Name = zoneInfo.Name;
			// Each zone keeps four hotkey slots as APD indexes, with -1 for an empty slot;
			// setupConfigFromProject reads -1 back as no device.
			projZones.Apds = new int[4];
			for (int i = 0; i < 4; i++)
			{
				DeviceBase hotkeyDevice = zoneInfo.GetHotkeyDevice(i);
				if (hotkeyDevice != null)
				{
					projZones.Apds[i] = hotkeyDevice.APDIndex;
				}
				else
				{
					projZones.Apds[i] = -1;
				}
			}
			project.zones.Add(projZones);
		}
		foreach (DeviceBase deviceBase in this.devices)
		{
			ProjDevices projDevices = new ProjDevices();
			projDevices.Apd = deviceBase.APDIndex;
			projDevices.Name = deviceBase.Name;
			projDevices.deviceID = new DeviceID(deviceBase.DeviceID);
			// CopyTo needs projDevices.Address to be at least as long as the device's address
			// bytes, or it throws.
			deviceBase.GetAddressBytes().CopyTo(projDevices.Address, 0);
			if (deviceBase is IRDevice)
			{
				IRDevice irdevice = (IRDevice)deviceBase;
				projDevices.Type = "IR";
				projDevices.SetOfCodes = irdevice.GetSetOfCodesID();
				projDevices.Mapping = new List<ProjFunctionMap>();
				// Only keys that have a main or mapped function are saved, so unmapped keys
				// produce no entries.
				foreach (MRKeyValue mrkeyValue in EnumUtil.GetValues<MRKeyValue>())
				{
					string mainFunction = irdevice.GetMainFunction(mrkeyValue);
					string mappedFunction = irdevice.GetMappedFunction(mrkeyValue);
					if (mainFunction != string.Empty || mappedFunction != string.Empty)
					{
						projDevices.Mapping.Add(new ProjFunctionMap
						{
							Key = mrkeyValue,
							Main = mainFunction,
							Map = mappedFunction
						});
					}
				}
			}
			// The type checks are separate ifs, so a device that matches several gets the type
			// string of the last match.
			if (deviceBase is RFDevice)
			{
				projDevices.Type = "RF";
			}
			if (deviceBase is RFMixDevice)
			{
				projDevices.Type = "RFMIX";
				RFMixDevice rfmixDevice = (RFMixDevice)deviceBase;
				foreach (MRKeyValue key in EnumUtil.GetValues<MRKeyValue>())
				{
					// Address byte 0 of a mix device is the APD index of its base device. Mapping
					// entries that point back at that base are left out.
					RFDevice rfdevice = (RFDevice)this.devices[rfmixDevice.GetAddressBytes()[0]];
					Tuple<DeviceBase, string> function = rfmixDevice.GetFunction(key);
					if (function.Item1 != null && function.Item1.APDIndex != rfdevice.APDIndex)
					{
						// Main stores the target's APD index as text; setupConfigFromProject
						// parses it back with int.Parse.
						projDevices.Mapping.Add(new ProjFunctionMap
						{
							Key = key,
							Main = function.Item1.APDIndex.ToString(),
							Map = function.Item2
						});
					}
				}
			}
			if (deviceBase is IRMixDevice)
			{
				projDevices.Type = "IRMIX";
				IRMixDevice irmixDevice = (IRMixDevice)deviceBase;
				foreach (MRKeyValue key in EnumUtil.GetValues<MRKeyValue>())
				{
					Tuple<DeviceBase, string> function2 = irmixDevice.GetFunction(key);
					if (function2.Item1 != null)
					{
						projDevices.Mapping.Add(new ProjFunctionMap
						{
							Key = key,
							Main = function2.Item1.APDIndex.ToString(),
							Map = function2.Item2
						});
					}
				}
			}
			if (deviceBase is MacroDevice)
			{
				projDevices.Type = "MACRO";
				MacroDevice macroDevice = (MacroDevice)deviceBase;
				byte[] info;
				byte[] array;
				// Only the first GenerateMacro output is saved, as Info; setupConfigFromProject
				// passes it to CreateMacroDevice.
				macroDevice.GenerateMacro(out info, out array);
				projDevices.Info = info;
				projDevices.Apd = macroDevice.APDIndex;
				projDevices.deviceID = macroDevice.DeviceID;
			}
			project.devices.Add(projDevices);
		}
		using (FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
		{
			new XmlSerializer(typeof(Project)).Serialize(fileStream, project);
			fileStream.Close();
		}
	}
	/// <summary>
	/// Reads the whole file into firmware, then either erases only or writes it. Write progress
	/// returns through mrComm_OnWriteFirmware. An unreadable file reports FileError at 0% through
	/// completionHandler and sends nothing.
	/// </summary>
	public void FlashFirmware(string firmwarePath, bool eraseOnly)
	{
		try
		{
			using (FileStream fileStream = new FileStream(firmwarePath, FileMode.Open, FileAccess.Read))
			{
				this.firmware = new byte[fileStream.Length];
				fileStream.Read(this.firmware, 0, (int)fileStream.Length);
			}
			// The erase result comes back in mrComm_OnEraseFlash.
			if (eraseOnly)
			{
				this.mrComm.EraseFlash();
			}
			else
			{
				this.mrComm.WriteFirmware(this.firmware);
			}
		}
		catch (Exception ex)
		{
			MyDebug.WriteLine("ConfigTool_Lib : WriteFirmware() : Open File Error : " + ex.Message);
			this.collectFirmwareProgress(LibErrorCode.FileError, false, 0);
		}
	}
	/// <summary>
	/// Disposes the MRComm created in the constructor; no new one is created here.
	/// </summary>
	public void ReleaseComm()
	{
		this.mrComm.Dispose();
	}
	/// <summary>
	/// The result returns through MRComm.OnReadUserpage, which the constructor routes to
	/// mrComm_OnReadAPDInfo and then to propertiesHandler.
	/// </summary>
	public void ReadUserpage()
	{
		this.mrComm.ReadUserpage();
	}
	/// <summary>
	/// Sends the serialized properties with a display code: 3 or 2 for the two listed panels, and 0
	/// for any other display. The result comes back through mrComm_OnWriteUserpage to errorHandler.
	/// </summary>
	public void WriteUserpage(MRemoteProperties mRemoteProperties)
	{
		byte[] data = mRemoteProperties.Serialize();
		byte b = 0;
		switch (mRemoteProperties.Display)
		{
		case MRemoteProperties.MRDisplay.LCD_RK024FH225:
			b = 3;
			break;
		case MRemoteProperties.MRDisplay.LCD_TM024HDH29:
			b = 2;
			break;
		}
		this.mrComm.WriteUserpage(data, b);
	}
	/// <summary>
	/// Starts the five-step read chain, because MRComm.OnReadAPDInfo is routed to
	/// mrComm_OnReadUserpage.
	/// </summary>
	public void ReadApdInfo()
	{
		this.mrComm.ReadAPDInfo();
	}
	/// <summary>
	/// Packs the current devices and zones into byte tables and issues the first write. Returning
	/// true only means the chain has started; each later step reports to resultHandler from its
	/// OnWrite handler.
	/// </summary>
	public bool BuildImage(bool templatesOnly)
	{
		if (!this.setupApdKeysAndIrCodeAddresses())
		{
			return false;
		}
		this.templatesOnly = templatesOnly;
		// templatesOnly adds DeleteTemplates after the remapped keys, so the step count becomes 6
		// instead of 5.
		if (this.templatesOnly)
		{
			this.totalProgress = 6;
		}
		else
		{
			this.totalProgress = 5;
		}
		// 2-byte version + 2-byte IR device count + 24×65 four-byte addresses = 4 + 6240 = 6244
		// bytes. setupIRCodeAddresses reads the same layout back.
		this.irCodeAddresses = new byte[6244];
		int num = 0;
		Tools.SetUshort(1, ref this.irCodeAddresses, ref num);
		ushort num2 = 0;
		// Counts IR devices the same way makeMKeyRemapArrary numbers them, so the count matches
		// the number of filled rows in addresses.
		foreach (DeviceBase deviceBase in this.devices)
		{
			if (deviceBase is IRDevice)
			{
				num2 += 1;
			}
		}
		Tools.SetUshort(num2, ref this.irCodeAddresses, ref num);
		for (uint num3 = 0u; num3 < 24u; num3 += 1u)
		{
			for (int i = 0; i < 65; i++)
			{
				Tools.SetUint(this.addresses[num3, i], ref this.irCodeAddresses, ref num);
			}
		}
		// Flattened row by row: slot j, key k lands at j×64 + k, so slot 2 key 5 goes to byte 133.
		this.apdKeysToSend = new byte[1536];
		int num4 = 0;
		for (int j = 0; j < 24; j++)
		{
			for (int k = 0; k < 64; k++)
			{
				this.apdKeysToSend[num4++] = this.apdKeys[j, k];
			}
		}
		this.keyRemapsToSend = new byte[1536];
		num4 = 0;
		for (int l = 0; l < 24; l++)
		{
			for (int m = 0; m < 64; m++)
			{
				this.keyRemapsToSend[num4++] = this.keyRemaps[l, m];
			}
		}
		// Only the first write is issued here; mrComm_OnWriteIrCodeAddresses continues with the IR
		// codes.
		this.mrComm.WriteIRCodeAddresses(this.irCodeAddresses);
		return true;
	}
	/// <summary>
	/// Drops every decoded and built table and both the device and zone lists, and resets warnings
	/// and error state. The MRComm link, database, serial number, loaded firmware, project, device
	/// properties and totalProgress are kept. GetDevices and GetZones return null until a read, a
	/// load or a Set call.
	/// </summary>
	internal void ClearState()
	{
		this.apdInfo = null;
		this.deviceConfig = null;
		this.irCodes = null;
		this.apdKeysToSend = null;
		this.keyRemapsToSend = null;
		this.irCodeAddresses = null;
		this.templatesOnly = false;
		this.addresses = null;
		this.keyRemaps = null;
		this.apdKeys = null;
		this.internalErrorCode = LibErrorCode.Success;
		this.internalErrorMsg = string.Empty;
		this.devices = null;
		this.zones = null;
		this.irInfos = null;
		this.hasWarnings = false;
	}
	public bool HasWarnings()
	{
		return this.hasWarnings;
	}
	/// <summary>
	/// Returns the live list, not a copy; SaveProject and BuildImage work on whatever the caller
	/// leaves in it.
	/// </summary>
	public List<DeviceBase> GetDevices()
	{
		return this.devices;
	}
	/// <summary>
	/// Stores the caller's list as it is. BuildImage indexes the 24-row key tables by each device's
	/// APDIndex, so an APDIndex of 24 or more throws there.
	/// </summary>
	public void SetDevices(List<DeviceBase> devices)
	{
		this.devices = devices;
	}
	public List<ZoneInfo> GetZones()
	{
		return this.zones;
	}
	/// <summary>
	/// Only the first 8 zones are written into the device config table that BuildImage sends.
	/// </summary>
	public void SetZones(List<ZoneInfo> zones)
	{
		this.zones = zones;
	}
	public List<IRInfo> GetIrInfos()
	{
		return this.irInfos;
	}
	public void SetIrInfos(List<IRInfo> irInfo)
	{
		this.irInfos = irInfo;
	}
	/// <summary>
	/// Reads back the table that BuildImage writes: it skips the version and IR count ushorts, then
	/// reads 24×65 uints row by row.
	/// </summary>
	private void setupIRCodeAddresses(byte[] irCodeAddresses)
	{
		this.addresses = new uint[24, 65];
		int num = 0;
		Tools.GetUshort(irCodeAddresses, ref num);
		Tools.GetUshort(irCodeAddresses, ref num);
		for (int i = 0; i < 24; i++)
		{
			for (int j = 0; j < 65; j++)
			{
				this.addresses[i, j] = Tools.GetUint(irCodeAddresses, ref num);
				// uint.MaxValue entries are stored as 0, the same value the build side uses for no
				// address.
				if (this.addresses[i, j] == 4294967295u)
				{
					this.addresses[i, j] = 0u;
				}
			}
		}
	}
	/// <summary>
	/// Copies a flat array into the 24×64 table row by row. Input shorter than 1536 bytes throws
	/// IndexOutOfRangeException, and bytes past 1536 are ignored.
	/// </summary>
	private void setupKeyRemaps(byte[] keyRemaps)
	{
		this.keyRemaps = new byte[24, 64];
		int num = 0;
		for (int i = 0; i < 24; i++)
		{
			for (int j = 0; j < 64; j++)
			{
				this.keyRemaps[i, j] = keyRemaps[num++];
			}
		}
	}
	/// <summary>
	/// Same row-by-row copy into apdKeys, with the same 1536-byte requirement.
	/// </summary>
	private void setupApdKeys(byte[] apdKeys)
	{
		this.apdKeys = new byte[24, 64];
		int num = 0;
		for (int i = 0; i < 24; i++)
		{
			for (int j = 0; j < 64; j++)
			{
				this.apdKeys[i, j] = apdKeys[num++];
			}
		}
	}
	/// <summary>
	/// Lays out each IR device's memory one after another from a fixed base, in device-list order,
	/// and numbers the IR devices 0, 1, 2 in IrDeviceAddress. Each block starts right after the
	/// previous one: with blocks of 100 and 60 bytes, the second starts at base + 100 and the third
	/// at base + 160. The result replaces irCodes.
	/// </summary>
	private void makeMKeyRemapArrary()
	{
		// setupDeviceConfig decodes irCodes from the same base, so built and decoded addresses
		// line up.
		uint address = 2147925092u;
		List<byte> list = new List<byte>();
		uint num = 0u;
		int num2 = 0;
		foreach (DeviceBase deviceBase in this.devices)
		{
			if (deviceBase is IRDevice)
			{
				IRDevice irdevice = (IRDevice)deviceBase;
				irdevice.IrDeviceAddress = (byte)num2;
				byte[] collection = irdevice.BuildIrMemory(address + num);
				list.AddRange(collection);
				num += (uint)collection.Length;
				num2++;
			}
		}
		this.irCodes = new byte[list.Count];
		Array.Copy(list.ToArray(), this.irCodes, list.Count);
	}
	/// <summary>
	/// Checks row apdIndexOfIr of addresses against the IRInfo at the same index. Column 0 must
	/// equal its PWM info flash address. Every other nonzero column must equal the flash address of
	/// one of its IR codes, which is then paired with key value column-1 in keyCode. An unknown key
	/// value returns false at once. An address with no matching code is logged, the scan continues,
	/// and false is returned at the end. An index past irInfos throws from the list indexer.
	/// </summary>
	private bool setupInfraredInfo(int apdIndexOfIr, List<IRInfo> irInfos, ref List<Tuple<MRKeyValue, IRCode>> keyCode)
	{
		if (this.addresses[apdIndexOfIr, 0] != irInfos[apdIndexOfIr].pwmInfo.FlashAddress)
		{
			MyDebug.WriteLine("Setup Infrared Info Failed");
			return false;
		}
		bool flag = false;
		for (int i = 1; i < this.addresses.GetLength(1); i++)
		{
			if (this.addresses[apdIndexOfIr, i] != 0u && this.addresses[apdIndexOfIr, i] != 4294967295u)
			{
				bool flag2 = false;
				// Every code with a matching address is added, so duplicate addresses in one
				// IRInfo give several pairs for the same key.
				foreach (IRCode irCode in irInfos[apdIndexOfIr].irCodes)
				{
					if (this.addresses[apdIndexOfIr, i] == irCode.FlashAddress)
					{
						flag2 = true;
						// Column i holds key value i-1, so column 1 is key value 0.
						MRKeyValue mrkeyValue = (MRKeyValue)((byte)(i - 1));
						if (!EnumUtil.Contains<MRKeyValue>(mrkeyValue))
						{
							MyDebug.WriteLine("ConfigTool_Lib : setupInfraredInfo() : Invalid MRKeyValues : {0}", new object[]
							{
								i - 1
							});
							return false;
						}
						Tuple<MRKeyValue, IRCode> item = new Tuple<MRKeyValue, IRCode>(mrkeyValue, irCode);
						keyCode.Add(item);
					}
				}
				if (!flag2)
				{
					MyDebug.WriteLine("ConfigTool_Lib : setupInfraredInfo() : Not found IRCode by address : {0}", new object[]
					{
						this.addresses[apdIndexOfIr, i].ToString("X")
					});
					flag = true;
				}
			}
		}
		return !flag;
	}
	/// <summary>
	/// Turns the raw tables (deviceConfig, irCodes, addresses, apdKeys and keyRemaps) into irInfos,
	/// devices and zones. It does not throw: LibException codes are kept, and any other exception
	/// becomes Unknown in internalErrorCode with its message. The 24 device records are read in
	/// three passes, so that RF and IR devices exist before macros, and both exist before mix
	/// devices that refer to them.
	/// </summary>
	private void setupDeviceConfig(bool isProject)
	{
		try
		{
			MyDebug.WriteLine("ConfigTool_Lib : setupDeviceConfig()");
			this.hasWarnings = false;
			this.zones = new List<ZoneInfo>();
			int num = 0;
			DeviceBase device;
			bool flag = false;
			this.devices = new List<DeviceBase>();
			this.zones = new List<ZoneInfo>();
			this.irInfos = new List<IRInfo>();
			// Shared IR memory base; each IRInfo is decoded at the base plus the bytes already
			// used by earlier ones.
			uint num2 = 2147925092u;
			uint num3 = 0u;
			// At most 24 IR data sets are decoded; a size of zero from Deserialize ends the list
			// early.
			for (int i = 0; i < 24; i++)
			{
				IRInfo irInfo = new IRInfo(this.sn);
				uint num4 = irInfo.Deserialize(this.irCodes, num2 + num3, ref num);
				if (num4 == 0u)
				{
					break;
				}
				num3 += num4;
				this.irInfos.Add(irInfo);
				MyDebug.WriteLine("ConfigTool_Lib : setupDeviceConfig() : IRDataSetItem : id = 0x{0:X}, Count = {1}", new object[]
				{
					irInfo.setOfCodesID,
					irInfo.irCodes.Count
				});
			}
			// num is reused as the read offset into deviceConfig.
			num = 0;
			MyDebug.WriteLine("ConfigTool_Lib : setupDeviceConfig() : Loaded IR Info Count = {0}", new object[]
			{
				this.irInfos.Count
			});
			ushort ushort2 = Tools.GetUshort(this.deviceConfig, ref num);
			this.internalErrorCode = LibErrorCode.Success;
			// Config from the device must be version 1, and config from a project may be 0 or 1.
			// Any other version skips the whole parse, leaving empty lists and
			// RainbowInvalidDeviceConfig.
			if (ushort2 != 1 && !isProject)
			{
				this.internalErrorCode = LibErrorCode.RainbowInvalidDeviceConfig;
			}
			if (isProject && ushort2 != 0 && ushort2 != 1)
			{
				this.internalErrorCode = LibErrorCode.RainbowInvalidDeviceConfig;
			}
			if (this.internalErrorCode != LibErrorCode.Success)
			{
				this.internalErrorMsg = "ConfigTool_Lib : setupDeviceConfig() : Invalid Version : " + ushort2 + "!!!";
				MyDebug.WriteLine(this.internalErrorMsg);
			}
			else
			{
				// Three header bytes follow. The first is the count the zone loop uses, and
				// setupApdKeysAndIrCodeAddresses writes zones.Count there; the other two are only
				// logged.
				byte @byte = Tools.GetByte(this.deviceConfig, ref num);
				byte byte2 = Tools.GetByte(this.deviceConfig, ref num);
				byte byte3 = Tools.GetByte(this.deviceConfig, ref num);
				MyDebug.WriteLine("ConfigTool_Lib : setupDeviceConfig() : DeviceCount = {0},  ZoneCount = {1}, softwareVersion = {2}", new object[]
				{
					@byte,
					byte2,
					byte3
				});
				int num5 = 0;
				// Slot j holds the device built from record j; null marks a record that produced
				// no device.
				DeviceBase[] array = new DeviceBase[24];
				// num stays at the first device record, so each pass restarts there with its own
				// cursor num6.
				int num6 = num;
				// Each record is 34 bytes: ushort manufacturer, ushort product, uint serial, 5
				// address bytes, a type byte and 20 name bytes.
				for (int j = 0; j < 24; j++)
				{
					DeviceID deviceID = new DeviceID();
					deviceID.ManufactorId = Tools.GetUshort(this.deviceConfig, ref num6);
					deviceID.ProductId = Tools.GetUshort(this.deviceConfig, ref num6);
					deviceID.SerialNo = Tools.GetUint(this.deviceConfig, ref num6);
					byte[] array2 = new byte[5];
					for (int i = 0; i < 5; i++)
					{
						array2[i] = Tools.GetByte(this.deviceConfig, ref num6);
					}
					// The type byte matches getDeviceType: 1 RF, 2 IR, 3 mix, 4 macro, and 0
					// builds a DummyDevice.
					byte byte4 = Tools.GetByte(this.deviceConfig, ref num6);
					if (byte4 != 0)
					{
						MyDebug.WriteLine("ConfigTool_Lib : setupDeviceConfig() : DeviceID : {0} , ReservedVal = {1}", new object[]
						{
							deviceID.ToString(),
							byte4
						});
					}
					byte[] array3 = new byte[20];
					for (int i = 0; i < 20; i++)
					{
						array3[i] = Tools.GetByte(this.deviceConfig, ref num6);
					}
					// This pass builds only types 0 to 2; types 3 and 4 stay null until later
					// passes.
					switch (byte4)
					{
					case 0:
						device = new DummyDevice();
						device.APDIndex = j;
						array[j] = device;
						break;
					case 1:
					{
						string name = StringUtil.GetString(array3);
						device = this.database.CreateRFDevice(name, deviceID);
						device.SetAddressBytes(array2);
						device.APDIndex = j;
						array[j] = device;
						break;
					}
					case 2:
					{
						string name = StringUtil.GetString(array3);
						List<Tuple<MRKeyValue, IRCode>> keyCode = new List<Tuple<MRKeyValue, IRCode>>();
						// num5 counts IR devices only, so the n-th IR record uses row n of
						// addresses and the n-th IRInfo, the order in which the build side writes
						// them.
						if (this.setupInfraredInfo(num5, this.irInfos, ref keyCode))
						{
							device = this.database.CreateInfraredDevice(name, this.irInfos[num5].setOfCodesID, keyCode, ref this.irInfos);
							device.APDIndex = j;
							num5++;
							array[j] = device;
						}
						else
						{
							// A failed IR device leaves its slot null and marks every IR device
							// for removal after the loop.
							flag = true;
						}
						break;
					}
					}
				}
				// One failure drops every IR device already built and clears irInfos, so the macro
				// and mix passes see no IR devices.
				if (flag)
				{
					for (int j = 0; j < 24; j++)
					{
						if (array[j] != null && array[j] is IRDevice)
						{
							array[j] = null;
						}
					}
					this.irInfos = new List<IRInfo>();
					num5 = 0;
				}
				// Second pass: macro records (type 4), built from their apdKeys row and the
				// devices made in the first pass.
				num6 = num;
				for (int j = 0; j < 24; j++)
				{
					DeviceID deviceID = new DeviceID();
					deviceID.ManufactorId = Tools.GetUshort(this.deviceConfig, ref num6);
					deviceID.ProductId = Tools.GetUshort(this.deviceConfig, ref num6);
					deviceID.SerialNo = Tools.GetUint(this.deviceConfig, ref num6);
					byte[] array2 = new byte[5];
					for (int i = 0; i < 5; i++)
					{
						array2[i] = Tools.GetByte(this.deviceConfig, ref num6);
					}
					byte byte5 = Tools.GetByte(this.deviceConfig, ref num6);
					byte[] array3 = new byte[20];
					for (int i = 0; i < 20; i++)
					{
						array3[i] = Tools.GetByte(this.deviceConfig, ref num6);
					}
					if (byte5 != 4)
					{
						continue;
					}
					string name = StringUtil.GetString(array3);
					byte[] keyRow = new byte[64];
					for (int i = 0; i < 64; i++)
					{
						keyRow[i] = this.apdKeys[j, i];
					}
					bool flag2 = false;
					// flag2 comes back true when the macro was built but did not check out; a null
					// result means it could not be built. Both cases set hasWarnings.
					device = this.database.CreateMacroDevice(name, keyRow, array, ref flag2);
					if (device != null)
					{
						device.APDIndex = j;
						array[j] = device;
						this.hasWarnings = (flag2 || this.hasWarnings);
						if (flag2)
						{
							MyDebug.WriteLine("Check Macro Device Failed : {0}", new object[]
							{
								name
							});
						}
					}
					else
					{
						this.hasWarnings = true;
						array[j] = null;
						MyDebug.WriteLine("Unknown Macro Device : {0}", new object[]
						{
							name
						});
					}
				}
				// Third pass: mix records (type 3). They need their address bytes plus their
				// apdKeys and keyRemaps rows, and they can refer to both plain and macro devices.
				num6 = num;
				for (int j = 0; j < 24; j++)
				{
					DeviceID deviceID = new DeviceID();
					deviceID.ManufactorId = Tools.GetUshort(this.deviceConfig, ref num6);
					deviceID.ProductId = Tools.GetUshort(this.deviceConfig, ref num6);
					deviceID.SerialNo = Tools.GetUint(this.deviceConfig, ref num6);
					byte[] array2 = new byte[5];
					for (int i = 0; i < 5; i++)
					{
						array2[i] = Tools.GetByte(this.deviceConfig, ref num6);
					}
					byte byte6 = Tools.GetByte(this.deviceConfig, ref num6);
					byte[] array3 = new byte[20];
					for (int i = 0; i < 20; i++)
					{
						array3[i] = Tools.GetByte(this.deviceConfig, ref num6);
					}
					if (byte6 != 3)
					{
						continue;
					}
					string name = StringUtil.GetString(array3);
					byte[] keyRow = new byte[64];
					for (int i = 0; i < 64; i++)
					{
						keyRow[i] = this.apdKeys[j, i];
					}
					byte[] remapRow = new byte[64];
					for (int i = 0; i < 64; i++)
					{
						remapRow[i] = this.keyRemaps[j, i];
					}
					bool flag3 = false;
					device = this.database.CreateMixDevice(name, array2, keyRow, remapRow, array, ref flag3);
					if (device != null)
					{
						device.APDIndex = j;
						array[j] = device;
						this.hasWarnings = (flag3 || this.hasWarnings);
						if (flag3)
						{
							MyDebug.WriteLine("Create Mix Device Failed : {0}", new object[]
							{
								name
							});
						}
					}
					else
					{
						this.hasWarnings = true;
						array[j] = null;
						MyDebug.WriteLine("Unknown Mix Device : {0}", new object[]
						{
							name
						});
					}
				}
				// Each macro gets a new list of all 24 slots, which now includes the mix devices,
				// still in record order.
				foreach (DeviceBase deviceBase in array)
				{
					if (deviceBase is MacroDevice)
					{
						((MacroDevice)deviceBase).SetDevices(Enumerable.ToList<DeviceBase>(array));
					}
				}
				// After the third pass num6 sits just past the device records (5 + 24×34 = 821),
				// where the 24-byte zone records begin: four hotkey slot bytes, then a 20-byte
				// name.
				for (int j = 0; j < (int)@byte; j++)
				{
					DeviceBase hotkey = null;
					DeviceBase hotkey2 = null;
					DeviceBase hotkey3 = null;
					DeviceBase hotkey4 = null;
					byte b2 = Tools.GetByte(this.deviceConfig, ref num6);
					// 255, or any index of 24 or more, leaves the hotkey empty; a valid index
					// whose slot is null also gives null.
					if (b2 != 255 && (int)b2 < array.Length)
					{
						hotkey = array[(int)b2];
					}
					b2 = Tools.GetByte(this.deviceConfig, ref num6);
					if (b2 != 255 && (int)b2 < array.Length)
					{
						hotkey2 = array[(int)b2];
					}
					b2 = Tools.GetByte(this.deviceConfig, ref num6);
					if (b2 != 255 && (int)b2 < array.Length)
					{
						hotkey3 = array[(int)b2];
					}
					b2 = Tools.GetByte(this.deviceConfig, ref num6);
					if (b2 != 255 && (int)b2 < array.Length)
					{
						hotkey4 = array[(int)b2];
					}
					byte[] array4 = new byte[20];
					for (int i = 0; i < 20; i++)
					{
						array4[i] = Tools.GetByte(this.deviceConfig, ref num6);
					}
					string name2 = StringUtil.GetString(array4);
					ZoneInfo zoneInfo = new ZoneInfo(name2);
					zoneInfo.SetHotkeyDevice(0, hotkey);
					zoneInfo.SetHotkeyDevice(1, hotkey2);
					zoneInfo.SetHotkeyDevice(2, hotkey3);
					zoneInfo.SetHotkeyDevice(3, hotkey4);
					this.zones.Add(zoneInfo);
				}
				// Compacts the slots: nulls and DummyDevices are removed and APDIndex is
				// renumbered from 0. With records RF, empty, IR, the list becomes RF at 0 and IR
				// at 1. Zones hold object references, so their hotkeys follow the new numbering.
				this.devices = new List<DeviceBase>();
				int num7 = 0;
				foreach (DeviceBase deviceBase2 in array)
				{
					if (deviceBase2 != null && !(deviceBase2 is DummyDevice))
					{
						deviceBase2.APDIndex = num7;
						this.devices.Add(deviceBase2);
						num7++;
					}
				}
				// Reached only after every pass, so a parse that throws part way keeps the
				// exception's code instead.
				this.internalErrorCode = LibErrorCode.Success;
				this.internalErrorMsg = string.Empty;
			}
		}
		catch (LibException ex)
		{
			this.internalErrorCode = ex.ErrorCode;
			this.internalErrorMsg = ex.Message;
		}
		catch (Exception message)
		{
			this.internalErrorCode = LibErrorCode.Unknown;
			this.internalErrorMsg = message.Message;
		}
	}
	/// <summary>
	/// Rebuilds devices and zones from the deserialized XML project and places each device at its
	/// saved APD index. It returns true or throws: LibException for bad indexes or mapping targets,
	/// and other exceptions for failed casts or parsing. OpenProject reports all of these as
	/// FileError. The passes go by type: IR and RF first, then macros, then IRMIX and RFMIX, which
	/// look up their base device and mapping targets by index.
	/// </summary>
	private bool setupConfigFromProject()
	{
		this.irInfos = new List<IRInfo>();
		this.devices = new List<DeviceBase>();
		this.zones = new List<ZoneInfo>();
		foreach (ProjDevices projDevices in this.project.devices)
		{
			if (projDevices.Type == "IR")
			{
				MyDebug.WriteLine("ConfigTool_Lib : setupConfigFromProject() : Load Device : {0}", new object[]
				{
					projDevices.Name
				});
				IRDevice irdevice = this.database.CreateInfraredDevice(projDevices.Name, projDevices.SetOfCodes, projDevices.Mapping, ref this.irInfos);
				irdevice.APDIndex = projDevices.Apd;
				irdevice.SetDeviceID(new DeviceID(projDevices.deviceID));
				// Pads with nulls up to the saved index: Apd 3 on an empty list adds four nulls
				// and the device goes to index 3. A negative Apd adds nothing and fails the range
				// check, which throws.
				while (this.devices.Count <= projDevices.Apd)
				{
					this.devices.Add(null);
				}
				if (projDevices.Apd >= 0 && projDevices.Apd < this.devices.Count)
				{
					this.devices[projDevices.Apd] = irdevice;
				}
				else
				{
					throw new LibException(LibErrorCode.RainbowInvalidProjectConfig, "Invalid APD#{0} for {1}", new object[]
					{
						projDevices.Apd,
						irdevice.Name
					});
				}
			}
			if (projDevices.Type == "RF")
			{
				MyDebug.WriteLine("ConfigTool_Lib : setupConfigFromProject() : Load Device : {0}", new object[]
				{
					projDevices.Name
				});
				RFDevice rfdevice = this.database.CreateRFDevice(projDevices.Name, projDevices.deviceID);
				projDevices.Address.CopyTo(rfdevice.GetAddressBytes(), 0);
				rfdevice.APDIndex = projDevices.Apd;
				while (this.devices.Count <= projDevices.Apd)
				{
					this.devices.Add(null);
				}
				if (projDevices.Apd >= 0 && projDevices.Apd < this.devices.Count)
				{
					this.devices[projDevices.Apd] = rfdevice;
				}
				else
				{
					throw new LibException(LibErrorCode.RainbowInvalidProjectConfig, "Invalid APD#{0} for {1}", new object[]
					{
						projDevices.Apd,
						rfdevice.Name
					});
				}
			}
		}
		foreach (ProjDevices projDevices2 in this.project.devices)
		{
			if (projDevices2.Type == "MACRO")
			{
				bool flag = false;
				MyDebug.WriteLine("ConfigTool_Lib : setupConfigFromProject() : Load Device : {0}", new object[]
				{
					projDevices2.Name
				});
				// The macro receives an array of the devices loaded so far; SetDevices after all
				// passes gives it the final list.
				MacroDevice macroDevice = this.database.CreateMacroDevice(projDevices2.Name, projDevices2.Info, this.devices.ToArray(), ref flag);
				macroDevice.APDIndex = projDevices2.Apd;
				while (this.devices.Count <= projDevices2.Apd)
				{
					this.devices.Add(null);
				}
				if (projDevices2.Apd >= 0 && projDevices2.Apd < this.devices.Count)
				{
					this.devices[projDevices2.Apd] = macroDevice;
				}
				else
				{
					throw new LibException(LibErrorCode.RainbowInvalidProjectConfig, "Invalid APD#{0} for {1}", new object[]
					{
						projDevices2.Apd,
						macroDevice.Name
					});
				}
			}
		}
		foreach (ProjDevices projDevices3 in this.project.devices)
		{
			if (projDevices3.Type == "IRMIX")
			{
				MyDebug.WriteLine("ConfigTool_Lib : setupConfigFromProject() : Load Device : {0}", new object[]
				{
					projDevices3.Name
				});
				// Address byte 0 is the APD index of the base IR device, as SaveProject writes it.
				// A slot that holds another device type makes the cast throw.
				IRMixDevice irmixDevice = new IRMixDevice(projDevices3.Name, (IRDevice)this.devices[projDevices3.Address[0]]);
				irmixDevice.APDIndex = projDevices3.Apd;
				foreach (ProjFunctionMap projFunctionMap in projDevices3.Mapping)
				{
					// Main is the target's APD index as text. Each mapping targets an IR device
					// with a function name, or a macro; any other slot content, including null,
					// throws RainbowInvalidProjectConfig.
					int index = int.Parse(projFunctionMap.Main);
					if (this.devices[index] is IRDevice)
					{
						// Mappings back to the mix device's own base device are skipped.
						if (index != irmixDevice.BaseDevice.APDIndex)
						{
							irmixDevice.SetMapping(projFunctionMap.Key, (IRDevice)this.devices[index], projFunctionMap.Map);
						}
					}
					else if (this.devices[index] is MacroDevice)
					{
						irmixDevice.SetMapping(projFunctionMap.Key, (MacroDevice)this.devices[index]);
					}
					else
					{
						throw new LibException(LibErrorCode.RainbowInvalidProjectConfig, "Unknown APD#" + index + " type for Key Mapping");
					}
				}
				while (this.devices.Count <= projDevices3.Apd)
				{
					this.devices.Add(null);
				}
				if (projDevices3.Apd >= 0 && projDevices3.Apd < this.devices.Count)
				{
					this.devices[projDevices3.Apd] = irmixDevice;
				}
				else
				{
					throw new LibException(LibErrorCode.RainbowInvalidProjectConfig, "Invalid APD#{0} for {1}", new object[]
					{
						projDevices3.Apd,
						irmixDevice.Name
					});
				}
			}
			if (projDevices3.Type == "RFMIX")
			{
				MyDebug.WriteLine("ConfigTool_Lib : setupConfigFromProject() : Load Device : {0}", new object[]
				{
					projDevices3.Name
				});
				// Same as IRMIX but with an RF base, and here no mapping is skipped for pointing
				// at the base.
				RFMixDevice rfmixDevice = new RFMixDevice(projDevices3.Name, (RFDevice)this.devices[projDevices3.Address[0]]);
				rfmixDevice.APDIndex = projDevices3.Apd;
				foreach (ProjFunctionMap projFunctionMap in projDevices3.Mapping)
				{
					int index = int.Parse(projFunctionMap.Main);
					if (this.devices[index] is IRDevice)
					{
						rfmixDevice.SetMapping(projFunctionMap.Key, (IRDevice)this.devices[index], projFunctionMap.Map);
					}
					else if (this.devices[index] is MacroDevice)
					{
						rfmixDevice.SetMapping(projFunctionMap.Key, (MacroDevice)this.devices[index]);
					}
					else
					{
						throw new LibException(LibErrorCode.RainbowInvalidProjectConfig, "Unknown APD#" + index + " type for rfdevice");
					}
				}
				while (this.devices.Count <= projDevices3.Apd)
				{
					this.devices.Add(null);
				}
				if (projDevices3.Apd >= 0 && projDevices3.Apd < this.devices.Count)
				{
					this.devices[projDevices3.Apd] = rfmixDevice;
				}
				else
				{
					throw new LibException(LibErrorCode.RainbowInvalidProjectConfig, "Invalid APD#{0} for {1}", new object[]
					{
						projDevices3.Apd,
						rfmixDevice.Name
					});
				}
			}
		}
		// Runs after every pass, so each macro also sees the mix devices and any null slots.
		foreach (DeviceBase deviceBase in this.devices)
		{
			if (deviceBase is MacroDevice)
			{
				((MacroDevice)deviceBase).SetDevices(this.devices);
			}
		}
		this.zones = new List<ZoneInfo>();
		MyDebug.WriteLine("ConfigTool_Lib : setupConfigFromProject() : zoneCount = " + this.project.zones.Count);
		foreach (ProjZones projZones in this.project.zones)
		{
			MyDebug.WriteLine("ConfigTool_Lib : setupConfigFromProject() : Load Zone : {0}", new object[]
			{
				projZones.Name
			});
			ZoneInfo zoneInfo = new ZoneInfo(projZones.Name);
			// -1 means no hotkey. An index past the list is logged and left empty instead of
			// failing the load, and an in-range index that points at a null slot also gives null.
			for (int k = 0; k < 4; k++)
			{
				if (projZones.Apds[k] != -1)
				{
					if (projZones.Apds[k] < this.devices.Count)
					{
						DeviceBase hotkey = this.devices[projZones.Apds[k]];
						zoneInfo.SetHotkeyDevice(k, hotkey);
					}
					else
					{
						MyDebug.WriteLine("ConfigTool_Lib : setupConfigFromProject() : Invalid APD ({0}) for device list (size = {1})", new object[]
						{
							projZones.Apds[k],
							this.devices.Count
						});
						zoneInfo.SetHotkeyDevice(k, null);
					}
				}
				else
				{
					zoneInfo.SetHotkeyDevice(k, null);
				}
			}
			this.zones.Add(zoneInfo);
		}
		return true;
	}
	/// <summary>
	/// Type byte for each device record, read back by setupDeviceConfig. Both mix kinds share 3,
	/// and any other class gives 255. The checks run in order, so a class matching an earlier test
	/// gets that code.
	/// </summary>
	private byte getDeviceType(DeviceBase device)
	{
		if (device is RFDevice)
		{
			return 1;
		}
		if (device is IRDevice)
		{
			return 2;
		}
		if (device is IRMixDevice)
		{
			return 3;
		}
		if (device is RFMixDevice)
		{
			return 3;
		}
		if (device is MacroDevice)
		{
			return 4;
		}
		return byte.MaxValue;
	}
	/// <summary>
	/// Builds every table that BuildImage sends: the IR memory through makeMKeyRemapArrary, the
	/// device config with its CRC, the IR address table and the per-slot key tables. It always
	/// returns true; bad input shows up as exceptions instead, such as 24 or more IR devices or an
	/// APDIndex of 24 or more.
	/// </summary>
	private bool setupApdKeysAndIrCodeAddresses()
	{
		this.irCodes = new byte[42907];
		this.addresses = new uint[24, 65];
		this.keyRemaps = new byte[24, 64];
		this.apdKeys = new byte[24, 64];
		// 5 header bytes + 24 device records × 34 + 8 zone records × 24 + 2 CRC bytes = 5 + 816 +
		// 192 + 2 = 1015.
		this.deviceConfig = new byte[1015];
		for (int i = 0; i < 24; i++)
		{
			for (int j = 0; j < 64; j++)
			{
				// 255 marks a key with no route or remap; slots without a device keep that value.
				this.keyRemaps[i, j] = byte.MaxValue;
				this.apdKeys[i, j] = byte.MaxValue;
			}
		}
		this.makeMKeyRemapArrary();
		int num = 0;
		Tools.SetUshort(1, ref this.deviceConfig, ref num);
		// The zone count goes first, and setupDeviceConfig uses that byte as the number of zone
		// records to read.
		Tools.SetByte((byte)this.zones.Count, ref this.deviceConfig, ref num);
		Tools.SetByte((byte)this.devices.Count, ref this.deviceConfig, ref num);
		Tools.SetByte(0, ref this.deviceConfig, ref num);
		for (int i = 0; i < 24; i++)
		{
			// Slots past the device count are zero-filled, which setupDeviceConfig reads as type
			// 0.
			if (i < this.devices.Count)
			{
				string text = "device raw dat : {";
				foreach (byte b in this.devices[i].GetAddressBytes())
				{
					text = text + ", 0x" + b.ToString("X");
				}
				text += "}";
				MyDebug.WriteLine("Saving Device {0} ({1}): {2}", new object[]
				{
					this.devices[i].Name,
					this.devices[i].DeviceID,
					text
				});
				Tools.SetUshort(this.devices[i].DeviceID.ManufactorId, ref this.deviceConfig, ref num);
				Tools.SetUshort(this.devices[i].DeviceID.ProductId, ref this.deviceConfig, ref num);
				Tools.SetUint(this.devices[i].DeviceID.SerialNo, ref this.deviceConfig, ref num);
				byte[] array2 = this.devices[i].GetAddressBytes();
				for (int j = 0; j < 5; j++)
				{
					Tools.SetByte(array2[j], ref this.deviceConfig, ref num);
				}
				Tools.SetByte(this.getDeviceType(this.devices[i]), ref this.deviceConfig, ref num);
				char[] array3 = new char[20];
				// Names are packed into 20 chars, and each char is cut to its low byte.
				StringUtil.GetChars(this.devices[i].Name, ref array3);
				for (int j = 0; j < 20; j++)
				{
					Tools.SetByte((byte)array3[j], ref this.deviceConfig, ref num);
				}
			}
			else
			{
				for (int j = 0; j < 34; j++)
				{
					this.deviceConfig[num++] = 0;
				}
			}
		}
		// There is room for 8 zones; any further zones are not stored in the table.
		for (int i = 0; i < 8; i++)
		{
			if (i < this.zones.Count)
			{
				for (int j = 0; j < 4; j++)
				{
					DeviceBase hotkeyDevice = this.zones[i].GetHotkeyDevice(j);
					if (hotkeyDevice != null)
					{
						Tools.SetByte((byte)hotkeyDevice.APDIndex, ref this.deviceConfig, ref num);
					}
					else
					{
						Tools.SetByte(byte.MaxValue, ref this.deviceConfig, ref num);
					}
				}
				char[] array4 = new char[20];
				StringUtil.GetChars(this.zones[i].Name, ref array4);
				for (int j = 0; j < 20; j++)
				{
					Tools.SetByte((byte)array4[j], ref this.deviceConfig, ref num);
				}
			}
			else
			{
				for (int j = 0; j < 24; j++)
				{
					this.deviceConfig[num++] = 0;
				}
			}
		}
		// The CRC16 covers the first 1013 bytes and is stored in the last two.
		num = this.deviceConfig.Length - 2;
		byte[] sourceArray = Enumerable.ToArray<byte>(Enumerable.Take<byte>(this.deviceConfig, this.deviceConfig.Length - 2));
		ushort value = Tools.CalculateCRC16(sourceArray);
		Tools.SetUshort(value, ref this.deviceConfig, ref num);
		for (int i = 0; i < 24; i++)
		{
			for (int j = 0; j < 65; j++)
			{
				this.addresses[i, j] = 0u;
			}
		}
		// Row num2 belongs to the num2-th IR device in list order, the same order
		// makeMKeyRemapArrary used for IrDeviceAddress and setupDeviceConfig uses when it reads
		// rows back.
		int num2 = 0;
		foreach (DeviceBase deviceBase in this.devices)
		{
			if (deviceBase is IRDevice)
			{
				IRDevice irdevice = (IRDevice)deviceBase;
				this.addresses[num2, 0] = irdevice.GetPwmInfoAddress();
				for (int j = 1; j < 65; j++)
				{
					// Column j holds key value j-1, as setupInfraredInfo expects when it reads the
					// table back.
					this.addresses[num2, j] = irdevice.GetIrCodeAddress((MRKeyValue)((byte)(j - 1)));
					MyDebug.WriteLine("ConfigTool_Lib : getIrCodeAddresses = " + this.addresses[num2, j].ToString("X"));
				}
				num2++;
			}
		}
		for (int i = 0; i < this.devices.Count; i++)
		{
			if (this.devices[i] is MacroDevice)
			{
				MacroDevice macroDevice = (MacroDevice)this.devices[i];
				byte[] array5;
				byte[] array6;
				bool flag = macroDevice.GenerateMacro(out array5, out array6);
				// A macro fills its two rows with GenerateMacro's outputs. A failed macro, or one
				// whose first output is longer than 64 bytes, leaves both rows at 255.
				if (flag && array5.Length <= 64)
				{
					int num3 = (array5.Length > 64) ? 64 : array5.Length;
					for (int j = 0; j < num3; j++)
					{
						this.apdKeys[macroDevice.APDIndex, j] = array5[j];
					}
					num3 = ((array6.Length > 64) ? 64 : array6.Length);
					for (int j = 0; j < num3; j++)
					{
						this.keyRemaps[macroDevice.APDIndex, j] = array6[j];
					}
				}
			}
			else
			{
				for (int j = 0; j < 64; j++)
				{
					// Every other device stores, for each key value 0..63, the APD index that the
					// key goes to and the key it is remapped to, both cut to a byte.
					byte b2 = (byte)this.devices[i].GetApdIndexForKey((MRKeyValue)((byte)j));
					MRKeyValue keyRemapped = this.devices[i].GetKeyRemapped((MRKeyValue)((byte)j));
					MyDebug.WriteLine("apd[{0}].KeyRemap[{1}] = {2} -> {3}", new object[]
					{
						this.devices[i].Name,
						b2,
						(MRKeyValue)((byte)j),
						keyRemapped
					});
					this.apdKeys[this.devices[i].APDIndex, j] = b2;
					this.keyRemaps[this.devices[i].APDIndex, j] = (byte)keyRemapped;
				}
			}
		}
		return true;
	}
	/// <summary>
	/// Maps MRComm's open result to a LibErrorCode on statusHandler. Success reports completed at
	/// 100. Every failure reports not completed at 0, and both port errors become
	/// CommunicationConnectError.
	/// </summary>
	private void mRComm_OnOpen(MRComm.CommError commErrorCode, string commErrorMsg)
	{
		MyDebug.WriteLine("ConfigTool_Lib : mRComm_OnOpen() : commErrorCode = " + commErrorCode);
		switch (commErrorCode)
		{
		case MRComm.CommError.Success:
			this.collectComError(LibErrorCode.Success, true, 100);
			return;
		case MRComm.CommError.PendingTimeOut:
		{
			float num = 0f;
			// Elapsed time over the total timeout: 2500 of 5000 ms gives 100/5000 × 2500 = 50.
			// Values past 100 are capped.
			num = 100f / (float)this.mrComm.PendingTimeoutMS * (float)this.mrComm.PendingTimeoutCurrentMS;
			if (num > 100f)
			{
				num = 100f;
			}
			this.collectComError(LibErrorCode.PendingCommunication, false, (int)num);
			return;
		}
		case MRComm.CommError.ModelMismatch:
			MyDebug.WriteLine(commErrorCode + " - " + commErrorMsg + "!!!");
			this.collectComError(LibErrorCode.DeviceInvalidModelType, false, 0);
			return;
		case MRComm.CommError.DeviceReadOnlyMode:
			MyDebug.WriteLine(commErrorCode + " - " + commErrorMsg + "!!!");
			this.collectComError(LibErrorCode.DeviceReadOnlyMode, false, 0);
			return;
		case MRComm.CommError.DeviceDoesNotSupportReadCmd:
			MyDebug.WriteLine(commErrorCode + " - " + commErrorMsg + "!!!");
			this.collectComError(LibErrorCode.DeviceDoesNotSupportCmd, false, 0);
			return;
		case MRComm.CommError.DeviceNotResponding:
			MyDebug.WriteLine(commErrorCode + " - " + commErrorMsg + "!!!");
			this.collectComError(LibErrorCode.DeviceNotResponding, false, 0);
			return;
		case MRComm.CommError.PortIsNotExisted:
		// A missing port and a port already in use give the same LibErrorCode.
		case MRComm.CommError.PortIsbeUsed:
			MyDebug.WriteLine(commErrorCode + " - " + commErrorMsg + "!!!");
			this.collectComError(LibErrorCode.CommunicationConnectError, false, 0);
			return;
		case MRComm.CommError.DeviceIsNotExisted:
			MyDebug.WriteLine(commErrorCode + " - " + commErrorMsg + "!!!");
			this.collectComError(LibErrorCode.DeviceNotFound, false, 0);
			return;
		default:
			MyDebug.WriteLine(commErrorCode + " - " + commErrorMsg + "!!!");
			this.collectComError(LibErrorCode.Unknown, false, 0);
			return;
		}
	}
	/// <summary>
	/// Read chain (MRComm.OnReadAPDInfo): APD info, APD keys, remapped keys, IR code addresses, IR codes, reported as
	/// steps 1..5. Each success starts the next read, and a failure stops the chain at that step.
	/// </summary>
	private void mrComm_OnReadUserpage(MRComm.CommError e, string s, byte[] userpageConfig)
	{
		if (e == MRComm.CommError.Success)
		{
			// The received config becomes deviceConfig, which setupDeviceConfig parses at the end
			// of the chain.
			this.deviceConfig = userpageConfig;
			// The next read is issued before progress is reported, so step 1 of 5 is announced
			// while step 2 is already under way.
			this.mrComm.ReadAPDKeys();
			this.collectSendDataProgress(LibErrorCode.PendingCommunication, 1, 5);
			return;
		}
		MyDebug.WriteLine(e + " - " + s + "!!!");
		// A failed step reports TransferFail with its step number, and nothing further is read.
		this.collectSendDataProgress(LibErrorCode.TransferFail, 1, 5);
	}
	/// <summary>
	/// Step 2: stores the flat keys in apdKeys and asks for the remapped keys. An exception, such
	/// as one from a short array in setupApdKeys, is reported as TransferFail at step 2.
	/// </summary>
	private void mrComm_OnReadAPDKeys(MRComm.CommError commErrorCode, string commErrorMsg, byte[] apdKeys)
	{
		try
		{
			if (commErrorCode == MRComm.CommError.Success)
			{
				this.setupApdKeys(apdKeys);
				this.mrComm.ReadAPDRemappedKeys();
				this.collectSendDataProgress(LibErrorCode.PendingCommunication, 2, 5);
			}
			else
			{
				MyDebug.WriteLine(commErrorCode + " - " + commErrorMsg + "!!!");
				this.collectSendDataProgress(LibErrorCode.TransferFail, 2, 5);
			}
		}
		catch (Exception ex)
		{
			MyDebug.WriteLine("ConfigTool_Lib : mrComm_OnReadAPDKeys Exception : " + ex.Message + " , StackTrace : " + ex.StackTrace);
			this.collectSendDataProgress(LibErrorCode.TransferFail, 2, 5);
		}
	}
	/// <summary>
	/// Step 3: stores the remaps in keyRemaps and asks for the IR code address table.
	/// </summary>
	private void mRComm_OnReadAPDRemappedKeys(MRComm.CommError e, string s, byte[] keysRemap)
	{
		try
		{
			if (e == MRComm.CommError.Success)
			{
				this.setupKeyRemaps(keysRemap);
				this.mrComm.ReadIRCodeAddresses();
				this.collectSendDataProgress(LibErrorCode.PendingCommunication, 3, 5);
			}
			else
			{
				MyDebug.WriteLine(e + " - " + s + "!!!");
				this.collectSendDataProgress(LibErrorCode.TransferFail, 3, 5);
			}
		}
		catch (Exception ex)
		{
			MyDebug.WriteLine("ConfigTool_Lib : mRComm_OnReadAPDRemappedKeys Exception : " + ex.Message + " , StackTrace : " + ex.StackTrace);
			this.collectSendDataProgress(LibErrorCode.TransferFail, 3, 5);
		}
	}
	/// <summary>
	/// Step 4: decodes the address table and asks for the IR codes. setupDeviceConfig later checks
	/// every IR device against these rows.
	/// </summary>
	private void mrComm_OnReadIRCodeAddresses(MRComm.CommError e, string s, byte[] irCodeAddresses)
	{
		try
		{
			if (e == MRComm.CommError.Success)
			{
				this.setupIRCodeAddresses(irCodeAddresses);
				this.mrComm.ReadIRCodes();
				this.collectSendDataProgress(LibErrorCode.PendingCommunication, 4, 5);
			}
			else
			{
				MyDebug.WriteLine(e + " - " + s + "!!!");
				this.collectSendDataProgress(LibErrorCode.TransferFail, 4, 5);
			}
		}
		catch (Exception ex)
		{
			MyDebug.WriteLine("ConfigTool_Lib : mRComm_OnReadIRCodeAddresses Exception : " + ex.Message + " , StackTrace : " + ex.StackTrace);
			this.collectSendDataProgress(LibErrorCode.TransferFail, 4, 5);
		}
	}
	/// <summary>
	/// Last step: with the IR codes in, every table is present and setupDeviceConfig runs.
	/// PendingCommunication 5 of 5 is reported first, then the final Success or parse error code at
	/// the same step.
	/// </summary>
	private void mrComm_OnReadIRCodes(MRComm.CommError e, string s, byte[] irCodes)
	{
		try
		{
			if (e == MRComm.CommError.Success)
			{
				this.irCodes = irCodes;
				this.collectSendDataProgress(LibErrorCode.PendingCommunication, 5, 5);
				this.setupDeviceConfig(false);
				if (this.internalErrorCode == LibErrorCode.Success)
				{
					this.collectSendDataProgress(LibErrorCode.Success, 5, 5);
				}
				else
				{
					this.collectSendDataProgress(this.internalErrorCode, 5, 5);
				}
			}
			else
			{
				MyDebug.WriteLine(e + " - " + s + "!!!");
				this.collectSendDataProgress(LibErrorCode.TransferFail, 5, 5);
			}
		}
		catch (Exception ex)
		{
			MyDebug.WriteLine("ConfigTool_Lib : mRComm_OnReadIRCodes Exception : " + ex.Message + " , StackTrace : " + ex.StackTrace);
			this.collectSendDataProgress(LibErrorCode.TransferFail, 5, 5);
		}
	}
	/// <summary>
	/// Receives ReadUserpage results, as wired in the constructor. On success it keeps the raw
	/// bytes and gives propertiesHandler an MRemoteProperties built from both arrays; on failure it
	/// gives null with TransferFail.
	/// </summary>
	private void mrComm_OnReadAPDInfo(MRComm.CommError e, string s, byte[] apdInfo, byte[] reservedApdInfos)
	{
		try
		{
			if (e == MRComm.CommError.Success)
			{
				this.apdInfo = apdInfo;
				this.deviceInfo = new MRemoteProperties(apdInfo, reservedApdInfos);
				this.collectReadApdInfos(LibErrorCode.Success, this.deviceInfo);
			}
			else
			{
				MyDebug.WriteLine(e + " - " + s + "!!!");
				this.collectReadApdInfos(LibErrorCode.TransferFail, null);
			}
		}
		catch (Exception ex)
		{
			MyDebug.WriteLine("ConfigTool_Lib : mrComm_OnReadAPDInfo Exception : " + ex.Message + " , StackTrace : " + ex.StackTrace);
			this.collectSendDataProgress(LibErrorCode.TransferFail, 5, 5);
		}
	}
	/// <summary>
	/// Write step 1 of totalProgress: with the addresses written, the IR codes go next. Every
	/// failing write step reports Unknown with isCompleted false and sends nothing further.
	/// </summary>
	private void mrComm_OnWriteIrCodeAddresses(MRComm.CommError e, string s)
	{
		if (e == MRComm.CommError.Success)
		{
			this.collectSendDataProgress(LibErrorCode.PendingCommunication, false, 1, this.totalProgress);
			this.mrComm.WriteIRCodes(this.irCodes);
			return;
		}
		MyDebug.WriteLine(e + " - " + s + "!!!");
		this.collectSendDataProgress(LibErrorCode.Unknown, false, 1, this.totalProgress);
	}
	/// <summary>
	/// Step 2: with the IR codes written, deviceConfig is sent next through WriteAPDInfo.
	/// </summary>
	private void mRComm_OnWriteIrCodes(MRComm.CommError e, string s)
	{
		if (e == MRComm.CommError.Success)
		{
			this.collectSendDataProgress(LibErrorCode.PendingCommunication, false, 2, this.totalProgress);
			this.mrComm.WriteAPDInfo(this.deviceConfig);
			return;
		}
		MyDebug.WriteLine(e + " - " + s + "!!!");
		this.collectSendDataProgress(LibErrorCode.Unknown, false, 2, this.totalProgress);
	}
	/// <summary>
	/// Step 3: next comes the flattened apdKeys table.
	/// </summary>
	private void mrComm_OnWriteAPDInfo(MRComm.CommError e, string s)
	{
		if (e == MRComm.CommError.Success)
		{
			this.collectSendDataProgress(LibErrorCode.PendingCommunication, false, 3, this.totalProgress);
			this.mrComm.WriteAPDKeys(this.apdKeysToSend);
			return;
		}
		MyDebug.WriteLine(e + " - " + s + "!!!");
		this.collectSendDataProgress(LibErrorCode.Unknown, false, 3, this.totalProgress);
	}
	/// <summary>
	/// Step 4: next comes the flattened keyRemaps table.
	/// </summary>
	private void mrComm_OnWriteApdKeys(MRComm.CommError e, string s)
	{
		if (e == MRComm.CommError.Success)
		{
			this.collectSendDataProgress(LibErrorCode.PendingCommunication, false, 4, this.totalProgress);
			this.mrComm.WriteAPDRemappedKeys(this.keyRemapsToSend);
			return;
		}
		MyDebug.WriteLine(e + " - " + s + "!!!");
		this.collectSendDataProgress(LibErrorCode.Unknown, false, 4, this.totalProgress);
	}
	/// <summary>
	/// Step 5 either completes the chain with Success and isCompleted true, or, with templatesOnly,
	/// reports 5 of 6 and deletes the templates.
	/// </summary>
	private void mrComm_OnWriteApdRemappedKeys(MRComm.CommError e, string s)
	{
		if (e == MRComm.CommError.Success)
		{
			if (this.templatesOnly)
			{
				MyDebug.WriteLine("ConfigTool_Lib : mRComm_OnWriteApdRemappedKeys() : TemplatesOnly");
				this.collectSendDataProgress(LibErrorCode.PendingCommunication, false, 5, this.totalProgress);
				this.mrComm.DeleteTemplates();
				return;
			}
			MyDebug.WriteLine("ConfigTool_Lib : mRComm_OnWriteApdRemappedKeys() : NO TemplatesOnly");
			this.collectSendDataProgress(LibErrorCode.Success, true, 5, this.totalProgress);
			return;
		}
		MyDebug.WriteLine(e + " - " + s + "!!!");
		this.collectSendDataProgress(LibErrorCode.Unknown, false, 5, this.totalProgress);
	}
	/// <summary>
	/// Step 6, reached only with templatesOnly; its success completes the chain.
	/// </summary>
	private void MrComm_OnDeleteTemplates(MRComm.CommError e, string s)
	{
		if (e == MRComm.CommError.Success)
		{
			MyDebug.WriteLine("ConfigTool_Lib : mRComm_OnDeleteTemplates Success");
			this.collectSendDataProgress(LibErrorCode.Success, true, 6, this.totalProgress);
			return;
		}
		MyDebug.WriteLine(e + " - " + s + "!!!");
		this.collectSendDataProgress(LibErrorCode.Unknown, false, 6, this.totalProgress);
	}
	/// <summary>
	/// Success reports 100 and completed. PendingTimeOut reports sizeHaveRead as a percentage of
	/// totalSize, so 16384 of 65536 bytes gives 25. Any other code reports Unknown at 0.
	/// </summary>
	private void mrComm_OnWriteFirmware(MRComm.CommError e, string s, uint sizeHaveRead, uint totalSize)
	{
		float num;
		switch (e)
		{
		case MRComm.CommError.Success:
			this.collectFirmwareProgress(LibErrorCode.Success, true, 100);
			return;
		case MRComm.CommError.PendingTimeOut:
			num = 100f / (float)totalSize * (float)sizeHaveRead;
			this.collectFirmwareProgress(LibErrorCode.PendingCommunication, false, (int)num);
			return;
		default:
			MyDebug.WriteLine(e + " - " + s + "!!!");
			this.collectFirmwareProgress(LibErrorCode.Unknown, false, 0);
			return;
		}
	}
	/// <summary>
	/// A failed erase reports Unknown at 0 and writes nothing.
	/// </summary>
	private void mrComm_OnEraseFlash(MRComm.CommError commErrorCode, string commErrorMsg)
	{
		if (commErrorCode != MRComm.CommError.Success)
		{
			this.collectFirmwareProgress(LibErrorCode.Unknown, false, 0);
			return;
		}
		// A successful erase goes on to write the loaded firmware. Without a loaded image it ends
		// as Unknown; an image too short for the flash ends as FileError, as in FlashFirmware.
		if (this.firmware != null)
		{
			try
			{
				this.mrComm.WriteFirmware(this.firmware);
			}
			catch (Exception ex)
			{
				MyDebug.WriteLine("ConfigTool_Lib : WriteFirmware() : " + ex.Message);
				this.collectFirmwareProgress(LibErrorCode.FileError, false, 0);
			}
			return;
		}
		this.collectFirmwareProgress(LibErrorCode.Unknown, false, 0);
	}
	/// <summary>
	/// Maps the userpage write result to Success or Unknown only; the message text is not passed
	/// on.
	/// </summary>
	private void mrComm_OnWriteUserpage(MRComm.CommError commErrorCode, string commErrorMsg)
	{
		if (commErrorCode == MRComm.CommError.Success)
		{
			this.collectSendUserpageProgress(LibErrorCode.Success);
			return;
		}
		this.collectSendUserpageProgress(LibErrorCode.Unknown);
	}
	/// <summary>
	/// Signature of commEventHandler, which onCommEvent raises for MRComm.OnClose.
	/// </summary>
	public delegate void SimpleHandler();
	/// <summary>
	/// fileIndex is the read-chain step and totalOfFiles is 5.
	/// </summary>
	public delegate void ProgressHandler(LibErrorCode libErrorCode, int fileIndex, int totalOfFiles);
	public delegate void StatusHandler(LibErrorCode libErrorCode, bool isCompleted, int percentage);
	public delegate void PropertiesHandler(LibErrorCode libErrorCode, MRemoteProperties remote);
	public delegate void MessageHandler(LibErrorCode libErrorCode, string message);
	public delegate void ErrorHandler(LibErrorCode libErrorCode);
	/// <summary>
	/// fileIndex is the write-chain step and totalOfFiles is totalProgress, 5 or 6.
	/// </summary>
	public delegate void ResultHandler(LibErrorCode libErrorCode, bool isCompleted, int fileIndex, int totalOfFiles);
	/// <summary>
	/// percentage runs from 0 to 100, and isCompleted is true only after the firmware write
	/// succeeds.
	/// </summary>
	public delegate void CompletionHandler(LibErrorCode libErrorCode, bool isCompleted, int percentage);
}
