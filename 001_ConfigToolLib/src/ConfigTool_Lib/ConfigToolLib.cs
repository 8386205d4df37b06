using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ConfigTool_Tools;
using ConfigTool_Lib.Device;
using ConfigTool_Lib.Infrared;
using ConfigTool_Lib.Keys;
using ConfigTool_Lib.Zone;

namespace ConfigTool_Lib
{
    /// <summary>
    /// ConfigToolLib
    /// </summary>
    public class ConfigToolLib
    {
        /// <summary>
        /// Name der Zone, die angelegt wird, wenn ein geladenes Projekt keine Zonen enthält
        /// </summary>
        internal static string defaultZoneName = "_H_2_4____________F1l_e___40n4me______#_a.lso4asldaSD_d~asasd_d";

        #region Delegates
        public delegate void DeviceAddedDel(LibErrorCode ErrorCode, DeviceBase NewDevice);
        public delegate void DeviceCreatedDel(LibErrorCode ErrorCode, DeviceBase NewDevices);
        public delegate void DeviceUpdatedDel();
        public delegate void OnDisconnectMRemoteDel();
        public delegate void OnGetBrandsDel(LibErrorCode ErrorCode, List<string> Brands);
        public delegate void OnGetDevicesDel(LibErrorCode ErrorCode, List<string> Devices);
        public delegate void OnGetMRemoteInformationDel(LibErrorCode ErrorCode, MRemoteProperties MrProperties, MRemoteIDs.Status status);
        public delegate void OnGetTypesDel(LibErrorCode ErrorCode, List<string> Types);
        public delegate void OnLoadFileDel(LibErrorCode ErrorCode, bool DataChangedOfErrors, string File);
        public delegate void OnMRConnectingProcessDel(LibErrorCode ErrorCode, bool connected, int percent);
        public delegate void OnMRDownloadDevicesProgressDel(LibErrorCode ErrorCode, int Percent);
        public delegate void OnMRUploadDevicesProgressDel(LibErrorCode ErrorCode, int Percent, bool MacroChanged);
        public delegate void OnMRemoteWriteMRemotePropertiesDel(LibErrorCode ErrorCode);
        public delegate void OnUpdateFirmwareDel(LibErrorCode ErrorCode, int Percent);
        #endregion

        /// <summary>
        /// Event wird aufgerufen wenn die Aufgabe "GetBrands" abgeschlossen wurde
        /// </summary>
        public event OnGetBrandsDel OnGetBrand;
        /// <summary>
        /// Every My* method posts to the UI context and skips the call when no context is set. The
        /// subscriber check runs on the UI thread when the post is delivered, not when the event is
        /// raised.
        /// </summary>
        private void MyOnGetBrand(LibErrorCode ErrorCode, List<string> Brands)
        {
            if (this.ViewContext != null)
            {
                this.ViewContext.Post(delegate
                {
                    if (this.OnGetBrand != null)
                        this.OnGetBrand(ErrorCode, Brands);
                }, null);
            }
        }
        /// <summary>
        /// Event wird aufgerufen wenn die Aufgabe "GetTypes" abgeschlossen wurde
        /// </summary>
        public event OnGetTypesDel OnGetTypes;
        private void MyOnGetTypes(LibErrorCode ErrorCode, List<string> Types)
        {
            if (this.ViewContext != null)
            {
                this.ViewContext.Post(delegate
                {
                    if (this.OnGetTypes != null)
                        this.OnGetTypes(ErrorCode, Types);
                }, null);
            }
        }
        /// <summary>
        /// Event wird aufgerufen wenn die Aufgabe "GetDevices" abgeschlossen wurde
        /// </summary>
        public event OnGetDevicesDel OnGetDevices;
        private void MyOnGetDevices(LibErrorCode ErrorCode, List<string> Devices)
        {
            if (this.ViewContext != null)
            {
                this.ViewContext.Post(delegate
                {
                    if (this.OnGetDevices != null)
                        this.OnGetDevices(ErrorCode, Devices);
                }, null);
            }
        }
        /// <summary>
        /// Event wird aufgerufen nachdem die Verbindung aufgebaut oder verweigert wird
        /// </summary>
        public event OnMRConnectingProcessDel OnMRConnectingProcess;
        private void MyOnMRConnectingProcess(LibErrorCode ErrorCode, bool connected, int percent)
        {
            if (this.ViewContext != null)
            {
                this.ViewContext.Post(delegate
                {
                    if (this.OnMRConnectingProcess != null)
                        this.OnMRConnectingProcess(ErrorCode, connected, percent);
                }, null);
            }
        }
        /// <summary>
        /// Event meldet den Fortschritt beim Lesen der Geräte von der Maus Remote
        /// </summary>
        public event OnMRUploadDevicesProgressDel OnMRUploadDevicesProgress;
        private void MyOnMRUploadDevicesProgress(LibErrorCode ErrorCode, int percent, bool MacroChanged)
        {
            if (this.ViewContext != null)
            {
                this.ViewContext.Post(delegate
                {
                    if (this.OnMRUploadDevicesProgress != null)
                        this.OnMRUploadDevicesProgress(ErrorCode, percent, MacroChanged);
                }, null);
            }
        }
        /// <summary>
        /// Event wird aufgerufen nachdem die Maus Remote Informationen geschrieben wurden
        /// </summary>
        public event OnMRemoteWriteMRemotePropertiesDel OnMRemoteWriteMRemoteProperties;
        private void MyOnMRemoteWriteMRemoteProperties(LibErrorCode ErrorCode)
        {
            if (this.ViewContext != null)
            {
                this.ViewContext.Post(delegate
                {
                    if (this.OnMRemoteWriteMRemoteProperties != null)
                        this.OnMRemoteWriteMRemoteProperties(ErrorCode);
                }, null);
            }
        }
        /// <summary>
        /// Event meldet den Fortschritt beim Schreiben der Geräte zur Maus Remote
        /// </summary>
        public event OnMRDownloadDevicesProgressDel OnMRDownloadDevicesProgress;
        private void MyOnMRDownloadDevicesProgress(LibErrorCode ErrorCode, int percent)
        {
            if (this.ViewContext != null)
            {
                this.ViewContext.Post(delegate
                {
                    if (this.OnMRDownloadDevicesProgress != null)
                        this.OnMRDownloadDevicesProgress(ErrorCode, percent);
                }, null);
            }
        }

        /// <summary>
        /// Event wird aufgerufen nachdem Maus Remote Informationen aufgerufen wurden
        /// </summary>
        public event OnGetMRemoteInformationDel OnGetMRemoteInformation;
        private void MyOnGetMRemoteInformation(LibErrorCode ErrorCode, MRemoteProperties information, MRemoteIDs.Status status)
        {
            if (this.ViewContext != null)
            {
                this.ViewContext.Post(delegate
                {
                    if (this.OnGetMRemoteInformation != null)
                        this.OnGetMRemoteInformation(ErrorCode, information, status);
                }, null);
            }
        }


        /// <summary>
        /// Event wird aufgerufen nachdem sämtliche Einstellungen geladen wurden
        /// </summary>
        public event OnLoadFileDel OnLoadFile;
        private void MyOnLoadFile(LibErrorCode ErrorCode, bool DataChangedOfErrors, string File)
        {
            if (this.ViewContext != null)
            {
                this.ViewContext.Post(delegate
                {
                    if (this.OnLoadFile != null)
                        this.OnLoadFile(ErrorCode, DataChangedOfErrors, File);
                }, null);
            }
        }

        /// <summary>
        /// Event wird aufgerufen nachdem ein neues Geräte erzeugt wurde.
        /// </summary>
        public event DeviceCreatedDel DeviceCreated;
        private void MyDeviceCreated(LibErrorCode ErrorCode, DeviceBase NewDevices)
        {
            if (this.ViewContext != null)
            {
                this.ViewContext.Post(delegate
                {
                    if (this.DeviceCreated != null)
                        this.DeviceCreated(ErrorCode, NewDevices);
                }, null);
            }
        }
        /// <summary>
        /// Event wird aufgerufen nachdem das Gerät in die DeviceList transferiert wurde
        /// </summary>
        public event DeviceAddedDel DeviceAdded;
        private void MyDeviceAdded(LibErrorCode ErrorCode, DeviceBase NewDevice)
        {
            if (ViewContext != null)
            {
                this.ViewContext.Post(delegate
                {
                    if (DeviceAdded != null)
                        DeviceAdded(ErrorCode, NewDevice);
                }, null);
            }
        }


        /// <summary>
        /// Event wird aufgerufen nachdem ein neues Update geladen wurde
        /// </summary>
        public event OnUpdateFirmwareDel OnUpdateFirmware;
        private void MyOnUpdateFirmware(LibErrorCode ErrorCode, int Percent)
        {
            if (this.ViewContext != null)
            {
                this.ViewContext.Post(delegate
                {
                    if (this.OnUpdateFirmware != null)
                        this.OnUpdateFirmware(ErrorCode, Percent);
                }, null);
            }
        }

        /// <summary>
        /// Event wird aufgerufen nachdem die Verbindung zur Maus Remote erfolgreich getrennt wurde
        /// </summary>
        public event OnDisconnectMRemoteDel OnDisconnectMRemote;

        /// <summary>
        /// Event wird aufgerufen nachdem sich die Geräteliste geändert hat
        /// </summary>
        public event DeviceUpdatedDel DeviceUpdated;
        /// <summary>
        /// Aufruf des Events bzw. Rückcall an das Programm
        /// </summary>
        private void MyDeviceUpdated()
        {
            if (ViewContext != null)
            {
                this.ViewContext.Post(delegate
                {
                    if (DeviceUpdated != null)
                        DeviceUpdated();
                }, null);
            }
        }

        #region Variablen 
        /// <summary>
        /// Parameter für die nächste Aufgabe des Arbeitsthreads
        /// </summary>
        List<object> Variables = new List<object>();
        /// <summary>
        /// Sperrobjekt für Aufgabe und Parameter
        /// </summary>
        private object syncRoot = new object();
        /// <summary>
        /// Nächste Aufgabe für den Arbeitsthread
        /// </summary>
        private ServiceCommand actionQueue;
        /// <summary>
        /// Action einer Funktion in der Queue bei der eine Abarbeitung erforderlich ist
        /// </summary>
        enum ServiceCommand
        {
            /// <summary>
            /// Keine Action vorhanden
            /// </summary>
            NoAction = 0,
            /// <summary>
            /// Task: GetBrands
            /// </summary>
            GetBrands = 1,
            /// <summary>
            /// Task: GetTypes
            /// </summary>
            GetTypes = 2,
            /// <summary>
            /// Task: GetDevices
            /// </summary>
            GetDevices = 3,
            /// <summary>
            /// Task: CreateDevice
            /// </summary>
            CreateDevice = 4,
            /// <summary>
            /// Task: Mouseremote connect
            /// </summary>
            MRemoteConnect = 5,
            /// <summary>
            /// Task: Mouseremote disconnect
            /// </summary>
            MRemoteDisconnect = 6,
            /// <summary>
            /// Task: Read MouseRemote Properties
            /// </summary>
            MRemoteUploadProperties = 7,
            /// <summary>
            /// Task: Write MouseRemote Properties
            /// </summary>
            MRemoteWriteProperties = 8,
            /// <summary>
            /// Task: Read Data from MouseRemote
            /// </summary>
            MRemoteUploadDevices = 9,
            /// <summary>
            /// Task: Write devices to MouseRemote
            /// </summary>
            WriteDevicesToMRemote = 10,
            /// <summary>
            /// Task: Load , Open a INI file (ProjectLoadingDll, ProjectLoadingFile)
            /// </summary>
            LoadFile = 11,
            /// <summary>
            /// Task: update firmware in MouseRemote
            /// </summary>
            MRemoteUpdateFirmware = 12
        }
        /// <summary>
        /// Solange true läuft der Arbeitsthread
        /// </summary>
        private bool actionRun = true;
        /// <summary>
        /// Zustand der laufenden Aufgabe
        /// </summary>
        public enum ConfigToolState
        {
            /// <summary>
            /// Keine (Task) wird ausgeführt
            /// </summary>
            None = 0,
            /// <summary>
            /// Maus Remote Informationen holen
            /// </summary>
            UploadMRemoteProps = 1,
            /// <summary>
            /// Maus Remote Informationen schreiben (NTC)
            /// </summary>
            WriteMRemoteProps = 2,
            /// <summary>
            /// Geräte Informationen von der Maus Remote holen
            /// </summary>
            UploadFromMRemote = 3,
            /// <summary>
            /// Geräte Informationen an die Maus Remote senden 
            /// </summary>
            DownloadToMRemote = 4,
            /// <summary>
            /// Firmware auf der Maus Remote updaten
            /// </summary>
            UpdateFirmware = 5,
            /// <summary>
            /// Geräte Informationen an die Maus Remote senden
            /// </summary> 
            WriteDevicesToMRemote = 6
        }
        /// <summary>
        /// Die Informationen der zuletzt verbundenen Maus Remote
        /// </summary>
        private MRemoteProperties mRemoteConnect;
        /// <summary>
        /// Gerätedaten sollen beim Schreiben aktualisiert werden
        /// </summary>
        private bool firmwareRefreshTrigger;
        /// <summary>
        /// Beim Firmware Update wird der Flash gelöscht
        /// </summary>
        private bool firmwareDeleteFlash;
        /// <summary>
        /// Maus Remote Informationen des Projektes
        /// </summary>
        private MRemoteProperties mRProperties;
        /// <summary>
        /// Shows if the Mouse Remote is connected
        /// </summary>
        private bool mrConnected = false;
        private ConfigToolState state;
        private DeviceStore deviceList;
        private SynchronizationContext ViewContext;
        private DatabaseContext ioService;
        private DeviceController handler;
        private MRemoteIDs mrConfig;

        #region Mouse remote Devices
       
        /// <summary>
        /// Maus Remote Informationen, die noch zur Maus Remote geschrieben werden müssen
        /// </summary>
        private MRemoteProperties mrInfosWithLastKey;

        #endregion

        private List<IRInfo> firmwareAware = new List<IRInfo>();
        private Thread configToolThread;
        #endregion

        #region Constructor / Destructor 
        /// <summary>
        /// Constructors
        /// </summary>
        /// <param name="ViewContext"></param>
        /// <param name="InstallDirectory"></param>
        /// <param name="TemporaryFolder"></param>
        /// <param name="FilePathDB1"></param>
        /// <param name="FilePathDB2"></param>
        /// <param name="mRemoteIds"></param>
        /// <param name="IRPauseCorrectMS"></param>
        public ConfigToolLib(SynchronizationContext ViewContext, string InstallDirectory, string TemporaryFolder, string FilePathDB1, string FilePathDB2, MRemoteIDs mRemoteIds, uint IRPauseCorrectMS)
        {
            // The install directory is set before the worker starts because the worker opens its
            // databases relative to it.
            PathFinder.CurrentPath = InstallDirectory;
            MyDebug.WriteLine("InstallDirectory: {0}", InstallDirectory);
            this.ViewContext = ViewContext;
            this.mrConfig = mRemoteIds;
            deviceList = new DeviceStore();
            this.actionRun = true;
            configToolThread = new Thread(ConfigToolThread);
            // The arguments travel as a string array, and the order must match the unpacking at
            // the start of ConfigToolThread.
            configToolThread.Start(new string[4] { TemporaryFolder, FilePathDB1, FilePathDB2, IRPauseCorrectMS.ToString() });
            System.Diagnostics.Stopwatch timeout = new System.Diagnostics.Stopwatch();
            timeout.Reset();
            timeout.Start();
            // This busy-waits up to one second for the worker to become alive. It spins without
            // sleeping and throws TimeoutException if the thread has not started by then.
            while (configToolThread.IsAlive == false)
            {
                if (timeout.ElapsedMilliseconds > 1000)
                {
                    throw new TimeoutException("Starting Thread Timeout!");
                }
            }
        }
        /// <summary>
        /// Verhindert dass das Programm hängen bleibt
        /// </summary>
        public void Dispose()
        {
            // The worker is told to stop first. The handler is only created on the worker thread,
            // so it is disconnected and released after the worker has ended, if it exists by then.
            lock (syncRoot)
            {
                actionRun = false;
            }
            if(configToolThread != null && configToolThread.ThreadState != System.Threading.ThreadState.Unstarted)
            {
                try
                {
                    // The worker gets 300 ms, more than ten 30 ms idle polls, to notice actionRun
                    // == false. After that it is aborted and joined without a limit.
                    if(configToolThread.Join(300) == false)
                    {
                        configToolThread.Abort();
                        configToolThread.Join();
                    }
                }
                catch (Exception)
                {

                }
            }
            if (this.handler != null)
            {
                this.handler.Disconnect();
                this.handler.ReleaseComm();
            }
        }

        #endregion

        #region interface functions
        /// <summary>
        /// Ersetzt Textvariablen mit Informationen
        /// </summary>
        /// <param name="Enumeration">z.B. FunctionText.Key1On</param>
        /// <param name="Text">Replace the Values in Events with this Text</param>
        /// <param name="deviceId">DeviceID</param>
        public void SetTextReplacement(Enum Enumeration, string Text, DeviceID deviceId)
        {
            TextReplacer.SetReplacement(Enumeration, Text, deviceId);
        }
        /// <summary>
        /// Ersetzt Textvariablen mit Informationen
        /// </summary>
        /// <param name="Enumeration">z.B. FunctionText.Key1On</param>
        /// <param name="Text">Replace the Values in Events with this Text</param>
        public void SetTextReplacement(Enum Enumeration, string Text)
        {
            TextReplacer.SetReplacement(Enumeration, Text, DeviceID.DummyID());
        }
        /// <summary>
        /// Ersetzt Text welcher in Namen auftauchen
        /// </summary>
        /// <param name="Text"></param>
        public void SetVolumeTextReplacement(string Text)
        {
            TextReplacer.SetReplacement(Text);
        }
        /// <summary>
        /// Ersetzt Text welcher in Namen auftauchen
        /// </summary>
        /// <param name="Text"></param>
        public void SetPowerOnRFTextReplacement(string Text)
        {
            TextReplacer.SetReplacementPowerOnRF(Text);
        }

        #endregion

        #region interface functions async
        /// <summary>
        /// Liest alle "Brands" (z.B. "TV") aus der Datenbank und meldet sie über OnGetBrand
        /// </summary>
        private void GetBrands()
        {
            try
            {
                List<string> brands = ioService.GetMRDatabase();
                MyOnGetBrand(LibErrorCode.NoError, brands);
            }
            catch (LibException ex)
            {
                MyOnGetBrand(ex.ErrorCode, null);
            }
            catch (Exception)
            {
                MyOnGetBrand(LibErrorCode.DatabaseReadError, null);
            }
        }
        /// <summary>
        /// Liest alle "Brands"(z.B. "TV") aus der Datenbank aus
        /// </summary>
        public void GetBrandsA()
        {

            // Only one request slot exists: a call made before the worker picks up the previous
            // request replaces it, along with its parameters.
            lock (syncRoot)
            {
                actionQueue = ServiceCommand.GetBrands;
                Variables.Clear();
            }
        }
        /// <summary>
        /// Liest die Typen einer Marke aus der Datenbank und meldet sie über OnGetTypes
        /// </summary>
        /// <param name="v"></param>
        private void GetTypes(List<object> v)
        {
            string Brand = (string)v[0];
            try
            {
                List<string> types = ioService.GetMRDatabase(Brand);
                MyOnGetTypes(LibErrorCode.NoError, types);
            }
            catch (LibException ex)
            {
                MyOnGetTypes(ex.ErrorCode, null);
            }
            catch (Exception)
            {
                MyOnGetTypes(LibErrorCode.DatabaseReadError, null);
            }
        }
        /// <summary>
        /// Liest alle "Types" (z.B. "LG") aus, welche im Feld "Brand" der Datenbank vorhanden sind.
        /// </summary>
        /// <param name="brand">Die ausgelesene Typeninformation wird abhängig des übergebenen "Brands" angelegt. Textformat: "{TV}"</param>
        public void GetTypesA(string brand)
        {
            lock (syncRoot)
            {
                actionQueue = ServiceCommand.GetTypes;
                Variables.Clear();
                Variables.Add(brand);
            }
        }
        /// <summary>
        /// Liest die Geräte einer Marke und eines Typs aus der Datenbank und meldet sie über OnGetDevices
        /// </summary>
        /// <param name="v"></param>
        private void GetDevices(List<object> v)
        {
            string Brand = (string)v[0];
            string Type = (string)v[1];
            try
            {
                List<string> devices = ioService.GetMRDatabase(Brand, Type);
                MyOnGetDevices(LibErrorCode.NoError, devices);
            }
            catch (LibException ex)
            {
                MyOnGetDevices(ex.ErrorCode, null);
            }
            catch (Exception)
            {
                MyOnGetDevices(LibErrorCode.DatabaseReadError, null);
            }
        }
        /// <summary>
        /// Liest alle "Devices" aus, welche in der Datenbank zu einem "Brand" und einem "Type" vorhanden sind. 
        /// </summary>
        /// <param name="brand">Feldinformation "Brand" im Format: "{TV}"</param>
        /// <param name="type">Feldinformation "Type"</param>
        public void GetDevicesA(string brand, string type)
        {
            lock (syncRoot)
            {
                actionQueue = ServiceCommand.GetDevices;
                Variables.Clear();
                Variables.Add(brand);
                Variables.Add(type);
            }
        }
        /// <summary>
        /// Lädt ein Projekt aus einer Datei
        /// </summary>
        /// <param name="ProjectLoadingDll"></param>
        /// <param name="filepath"></param>
        public void LoadFileA(string ProjectLoadingDll, string filepath)
        {
            lock (syncRoot)
            {
                this.actionQueue = ServiceCommand.LoadFile;
                this.Variables.Clear();
                this.Variables.Add(ProjectLoadingDll);
                this.Variables.Add(filepath);
            }
        }

        /// <summary>
        /// Versucht die Maus Remote anzusprechen. Es wird ein Event, dazu aufgerufen
        /// </summary>
        public void MRemoteConnectA()
        {

            // state is written outside the lock, while the worker thread reads and changes it in
            // its handlers.
            state = ConfigToolState.None;
            lock (syncRoot)
            {
                actionQueue = ServiceCommand.MRemoteConnect;
            }
        }
        /// <summary>
        /// Die Verbindung zur Media Remote trennen
        /// </summary>
        public void MRemoteDisconnectA()
        {
            lock (syncRoot)
            {
                actionQueue = ServiceCommand.MRemoteDisconnect;
            }
        }

        /// <summary>
        /// Holt die Geräte Informationen von der Maus Remote ab
        /// </summary>
        public void MRemoteUploadRemotePropertiesA()
        {
            // Like the other device operations, this only queues a connect; the recorded state
            // picks the follow-up in MRConnectingProcess.
            state = ConfigToolState.UploadMRemoteProps;
            lock (syncRoot)
            {
                actionQueue = ServiceCommand.MRemoteConnect;
            }
        }
        /// <summary>
        /// Holt die Geräte Informationen von der Maus Remote ab
        /// </summary>
        public void MRemoteUploadDevicesA()
        {
            state = ConfigToolState.UploadFromMRemote;
            lock (syncRoot)
            {
                actionQueue = ServiceCommand.MRemoteConnect;
            }
        }
        /// <summary>
        /// Schickt die Konfiguration an die Maus Remote
        /// </summary>
        public void MRemoteDownloadA()
        {
            state = ConfigToolState.DownloadToMRemote;
            lock (syncRoot)
            {
                // Variables is cleared here; the refresh trigger is read later, when the device
                // write is queued.
                firmwareRefreshTrigger = true;
                Variables.Clear();
                actionQueue = ServiceCommand.MRemoteConnect;
            }
        }
        /// <summary>
        /// Schickt die Konfiguration an die Maus Remote ohne NTC Schreibzugriff
        /// </summary>
        public void MRemoteDownloadDevicesA()
        {
            state = ConfigToolState.WriteDevicesToMRemote;
            lock (syncRoot)
            {
                firmwareRefreshTrigger = true;
                Variables.Clear();
                actionQueue = ServiceCommand.MRemoteConnect;
            }
        }

        /// <summary>
        /// Überträgt eine neue Firmware und speichert die Konfiguration ab
        /// </summary>
        public void MRemoteUpdateFirmwareA(bool deleteFlash)
        {
            state = ConfigToolState.UpdateFirmware;
            lock (syncRoot)
            {
                firmwareDeleteFlash = deleteFlash;
                actionQueue = ServiceCommand.MRemoteConnect;
            }
        }

        public void MRemoteUpdateFirmwareA(MRemoteProperties mrProperties, bool deleteFlash)
        {
            state = ConfigToolState.UpdateFirmware;
            lock (syncRoot)
            {
                mRProperties = mrProperties;
                firmwareDeleteFlash = deleteFlash;
                actionQueue = ServiceCommand.MRemoteConnect;
            }
        }

        public void MRemoteUpdateFirmwareA(ushort ManufactorId, ushort ProductId, uint Serial, ushort UserpageVersion, byte FWMajor, byte FWMinor, ushort CapabilitiesID, bool ShowTimeInCradle, string Name)
        {
            state = ConfigToolState.UpdateFirmware;
            lock (syncRoot)
            {
                this.mRProperties = new MRemoteProperties(ManufactorId, ProductId, Serial, UserpageVersion, FWMajor, FWMinor, CapabilitiesID, ShowTimeInCradle, Name);
                // With explicit properties from this overload, the flash is always erased.
                this.firmwareDeleteFlash = true;
                actionQueue = ServiceCommand.MRemoteConnect;
            }
        }
        /// <summary>
        /// Schreibt Remote Informationen in die Maus Remote
        /// </summary>
        /// <param name="MRProperties">Maus Remote Informationen</param>
        public void MRemoteWriteMRemotePropertiesA(MRemoteProperties MRProperties)
        {
            state = ConfigToolState.WriteMRemoteProps;
            lock (syncRoot)
            {
                mrInfosWithLastKey = MRProperties;
                actionQueue = ServiceCommand.MRemoteConnect;
            }
        }

        public void MRemoteSetName(string name)
        {
            if(this.mRProperties != null)
            {
                this.mRProperties.Name = name;
            }
        }

        public string MRemoteGetName()
        {
            if (this.mRProperties != null)
            {
                return this.mRProperties.Name;
            }
            return String.Empty;
        }
        #endregion

        #region interface functions Device and Zones

        /// <summary>
        /// Legt ein neues IR Gerät an und meldet es über DeviceCreated
        /// </summary>
        /// <param name="v"></param>
        private void CreateIRDevice(List<object> v)
        {
            string Brand = (string)v[0];
            string Type = (string)v[1];
            string Device = (string)v[2];
            IRDevice newDevice;
            LibErrorCode errorCode;
            try
            {
                List<DeviceBase> d = deviceList.GetDevices();
                List<string> names = d.ConvertAll<string>(x => x.Name);
                // The name is built from brand, the NameForDevices separator and device, then made
                // unique among all device names with a limit of 20.
                string devName = StringUtil.GetNewName(names, Brand + Constants.NameForDevices + Device, 20);
                newDevice = ioService.CreateNewIR(devName, Brand, Type, Device, ref this.firmwareAware);
                if (newDevice != null)
                    errorCode = LibErrorCode.NoError;
                else
                    errorCode = LibErrorCode.CannotCreateNewDevice;
            }
            catch (LibException ex)
            {
                newDevice = null;
                errorCode = ex.ErrorCode;
            }
            catch (Exception)
            {
                newDevice = null;
                errorCode = LibErrorCode.CannotCreateNewDevice;
            }
            MyDeviceCreated(errorCode, newDevice);
        }
        /// <summary>
        /// Asynchroner call to create a new IR Device
        /// </summary>
        /// <param name="brand">Brand Selection</param>
        /// <param name="type">Tpye Selection</param>
        /// <param name="device">Device select</param>
        public void CreateIRDeviceA(string brand, string type, string device)
        {
            lock (syncRoot)
            {
                actionQueue = ServiceCommand.CreateDevice;
                Variables.Clear();
                Variables.Add(brand);
                Variables.Add(type);
                Variables.Add(device);
            }
        }
        /// <summary>
        /// Legt ein neues RF Gerät an und fügt es hinzu
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="DefaultName"></param>
        public void CreateRFDevice(string Name, string DefaultName)
        {
            // Only spaces are trimmed; a name that becomes empty gets DefaultName.
            while (Name.StartsWith(" "))
                Name = Name.TrimStart(' ');
            while (Name.EndsWith(" "))
                Name = Name.TrimEnd(' ');
            if (Name == string.Empty)
            {
                Name = DefaultName;
            }
            List<string> d;
            lock (syncRoot)
            {
                d = this.deviceList.GetDevices().ConvertAll<string>(x => x.Name);
            }
            // The device list is read and the device created in two separate lock sections, so a
            // device added in between can still end with the same name.
            Name = StringUtil.GetNewName(d, Name, 20);
            RFDevice device;
            lock(syncRoot)
            {
                device = this.ioService.CreateNewRF(Name);
            }
            AddDevice(device);
            this.MyDeviceCreated(LibErrorCode.NoError, device);
        }
        /// <summary>
        /// Legt ein neues Makro an
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        public MacroDevice CreateMacro(string Name)
        {
            List<string> d = new List<string>();
            lock (syncRoot)
            {
                foreach (DeviceBase itm in this.deviceList.GetDevices())
                {
                    if (itm is MacroDevice)
                        d.Add(itm.Name);
                }
            }
            // Uniqueness is checked only against macro names, unlike RF devices, which are checked
            // against all device names.
            Name = StringUtil.GetUniqueName(d, Name, 20);
            MacroDevice device;
            lock (syncRoot)
            {
                device = this.ioService.CreateNewMacro(Name);
            }
            MyDeviceCreated(LibErrorCode.NoError, device);
            return device;
        }
        /// <summary>
        /// Zeigt welche Geräte davon betroffen sind, wenn das Geräte gelöscht wird
        /// </summary>
        /// <param name="device">Geräte welche Verknüpfungen auflösen gelöscht werden</param>
        /// <returns>Liste derLearn Button der RF ; Liste IRMix und Macros</returns>
        public List<DeviceBase> AffectedByDeleting(DeviceBase device)
        {
            List<DeviceBase> affectedList = null;
            lock (syncRoot)
            {
                affectedList = this.deviceList.AffectedByDeleting(device);
            }
            return affectedList;
        }
        /// <summary>
        /// Fügt ein Geräte hinzu
        /// </summary>
        /// <param name="device">Geräte welches hinzugefügt werden soll</param>
        public void AddDevice(DeviceBase device)
        {
            lock (syncRoot)
            {
                // Add returning false is reported as NoFreeZoneLeft with a null device.
                if (this.deviceList.Add(device))
                {
                    MyDeviceAdded(LibErrorCode.NoError, device);
                }
                else
                {
                    MyDeviceAdded(LibErrorCode.NoFreeZoneLeft, null);
                }
            }
        }
        /// <summary>
        /// Löscht ein Geräte aus der DeviceList
        /// </summary>
        /// <param name="device"></param>
        public void RemoveDevice(DeviceBase device)
        {
            lock (syncRoot)
            {
                this.deviceList.Remove(device);
            }
        }
        /// <summary>
        /// Shows if the merged List is different to the device list 
        /// (Device changes could be changed). Usefull after Use of Edit Device. 
        /// </summary>
        public bool MergeDiffersFromDeviceList
        {
            get
            {
                return this.deviceList.Differs();
            }
        }
        /// <summary>
        /// Shows if a free device slot is availible
        /// </summary>
        /// <returns>Returns true if maximum number of devices is reached</returns>
        public bool MaxDevicesReached()
        {
            bool MaxDevicesReached = false;
            lock (syncRoot)
            {
                // 24 is the device limit, counting every device kind, macros and mixes included.
                if (this.deviceList.GetDevices().Count >= 24)
                {
                    MaxDevicesReached = true;
                }
            }
            return MaxDevicesReached;
        }
        /// <summary>
        /// Checks for maximum struct for macros in EEProm
        /// </summary>
        /// <returns></returns>
        public bool MaxMacroReached()
        {
            int counter = 0;
            lock (syncRoot)
            {
                foreach (DeviceBase item in this.deviceList.GetDevices())
                {
                    if(item is MacroDevice)
                    {
                        counter ++;
                    }
                }
            }
            // The macro limit is 8; reaching the general device limit also blocks new macros.
            if (counter >= 8)
            {
                return(true);
            }
            return this.MaxDevicesReached();
        }
        /// <summary>
        /// Shows if a free zone is availible
        /// </summary>
        /// <returns>Returns true if no free zone is availible</returns>
        public bool MaxZonesReached()
        {
            bool MaxZonesReached = false;
            lock (syncRoot)
            {
                // Compared with == 8, so a zone count above 8 is not reported as full.
                if (this.deviceList.GetZones().Count == 8)
                {
                    MaxZonesReached = true;
                }
            }
            return MaxZonesReached;
        }

        /// <summary>
        /// Eine Zone wird hinzugefügt
        /// </summary>
        /// <param name="Name">Zonennamen mit "Zone "</param>
        public void AddNewZone(string Name)
        {
            this.deviceList.Add(Name);
        }
        /// <summary>
        /// Löscht die zugewiesene Zone. Es findet keine Überprüfung der Vorhandensein der Zone statt
        /// </summary>
        /// <param name="zone">Welche Zone?</param>
        public void DeleteZone(ZoneInfo zone)
        {
            this.deviceList.Remove(zone);
        }
        /// <summary>
        /// Verschiebt die Zone zu einem bestimmten Index
        /// </summary>
        /// <param name="fromIndex">Von welchem Index</param>
        /// <param name="toIndex">Auf welchen Index</param>
        /// <returns>Gibt false zurück, wenn beide Indizes gleich sind</returns>
        public bool MoveAndSort(int fromIndex, int toIndex)
        {
            if (fromIndex == toIndex)
                return false;
            if (fromIndex < toIndex)
            {
                // Neighbouring swaps move the zone step by step, e.g. from 1 to 4 swaps (1,2),
                // (2,3), (3,4); the zones in between each move one place towards fromIndex.
                for (int i = fromIndex; i < toIndex; i++)
                {
                    this.deviceList.SwapZones(i, i+1);
                }
            }
            else
            {
                for (int i = fromIndex; i > toIndex; i--)
                {
                    this.deviceList.SwapZones(i-1, i);
                }
            }
            return true;
        }
        /// <summary>
        /// The current setup will be cleared / Resets the Project for a total new configuration
        /// </summary>
        public void Reset()
        {
            this.mRProperties = null;
            this.state = ConfigToolState.None;
            this.mrConnected = false;
            this.firmwareAware = new List<IRInfo>();
            this.deviceList.RemoveAll();
        }
        /// <summary>
        /// Lädt die Geräte erneut
        /// </summary>
        public void Reload()
        {
            this.deviceList.LoadDevicesA();
        }

        /// <summary>
        /// Takes the merged device list as the new default Device list
        /// </summary>
        public void SetMergedDeviceListAsDefault()
        {
            this.deviceList.UseNewerDevicesAsDefault();

            this.MyDeviceUpdated();
        }


        /// <summary>
        /// Saves the current setup to a Filepath
        /// </summary>
        /// <param name="filepath"></param>
        public void SaveProject(string filepath)
        {
            handler.SetDevices(deviceList.GetDevices());
            handler.SetZones(deviceList.GetZones());
            handler.SetIrInfos(firmwareAware);
            handler.SaveProject(filepath);
        }
        /// <summary>
        /// Edits a selected IR Device
        /// App modifies the Button assignment
        /// </summary>
        /// <param name="oldDevice">Cloned Device, cannot be found in Device List</param>
        /// <param name="newDevice">New assignment for the IR Device</param>
        public void EditIRDevice(IRDevice oldDevice, IRDevice newDevice)
        {
            foreach (MRKeyValue keyNo in EnumUtil.GetValues<MRKeyValue>())
            {
                string oldFunc = oldDevice.GetFunction(keyNo);
                string newFunc = newDevice.GetFunction(keyNo);

            //Checking Buttons
                if (oldFunc != newFunc)
                {
                    foreach(DeviceBase device in this.deviceList.GetDevices())
                    {
                        if (device is IRMixDevice)
                            ((IRMixDevice)device).RemoveMappingsForFunction(oldDevice, oldFunc);

                        if (device is RFMixDevice)
                            ((RFMixDevice)device).RemoveMappingsForFunction(oldDevice, oldFunc);

                        if (device is MacroDevice)
                            ((MacroDevice)device).RemoveMappingsForFunction(oldDevice, oldFunc);
                    }

                    if (newFunc != string.Empty)
                        MyDebug.WriteLine("Old IR Function: {0} uses {1}, new function uses: {2}", keyNo, oldFunc, newFunc);
                    else
                        MyDebug.WriteLine("Old IR Function: {0} uses {1}", keyNo, oldFunc);
                }
            }
            List<DeviceBase> DeviceToDelete = new List<DeviceBase>();
            foreach (DeviceBase device in this.deviceList.GetDevices())
            {
                // Devices left removable after the mappings are removed are deleted. The list is
                // collected first so the device list is not changed while it is being enumerated.
                if (device.CanBeRemoved())
                    DeviceToDelete.Add(device);
            }
            foreach (DeviceBase device in DeviceToDelete)
            {
                this.RemoveDevice(device);
            }

            List<MRCommandBase> functions = newDevice.GetFunctions();
            // The new functions go onto oldDevice, the instance in the list, not onto newDevice.
            oldDevice.SetFunctions(functions);
            if (DeviceToDelete.Count > 0)
                this.MyDeviceUpdated();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Zustand der laufenden Aufgabe
        /// </summary>
        public ConfigToolState State
        {
            get
            {
                return this.state;
            }
        }

        /// <summary>
        /// List over all Devices and virtual Devices
        /// </summary>
        public List<DeviceBase> DeviceList
        {
            get
            {
                return this.deviceList.GetDevices();
            }
        }
        /// <summary>
        /// Retrieve the list of all zones in the setup
        /// </summary>
        public List<ZoneInfo> Zones
        {
            get
            {
                return this.deviceList.GetZones();
            }
        }

        /// <summary>
        /// Die Informationen zur letzten Verbindungen zur Maus Remote
        /// </summary>
        public MRemoteProperties ConnectedMRemote
        {
            get
            {
                return this.mRemoteConnect;
            }
        }
        /// <summary>
        /// Shows if the Mouse Remote is connected to the PC/Config Tool
        /// </summary>
        public bool MRConnected
        {
            get { return mrConnected; }
        }
        /// <summary>
        /// The IR Mouse Remote memory / total number of Bytes
        /// </summary>
        public uint IRMemoryTotal
        {
            get
            {
                // Total IR memory is a fixed 42907 bytes.
                return 42907u;
            }
        }
        /// <summary>
        /// All devices which are actually used for IR / total number of Bytes used
        /// </summary>
        public uint IRMemoryAllocated
        {
            get
            {
                uint allocated = 0;
                foreach (DeviceBase device in this.deviceList.GetDevices())
                {
                    if (device is IRDevice)
                    {
                        IRDevice irDevice = (IRDevice)device;
                        // Each IR device counts its IR memory plus 8 bytes, e.g. two devices of
                        // 1000 bytes give 2016.
                        allocated += irDevice.IrMemory + 8u;
                    }
                }
                return allocated;
            }
        }
        /// <summary>
        /// Sets the MRemoteIDs
        /// </summary>
        public MRemoteIDs MRemoteIDs
        {
            set
            {
                lock(syncRoot)
                {
                    this.mrConfig = value;
                }
            }
        }
        #endregion

        #region Auswertung Events

        #region Results of Event from IoService
        /// <summary>
        /// Response from MouseRemote ConnectingProcess
        /// </summary>
        /// <param name="ErrorCode"></param>
        /// <param name="connected"></param>
        /// <param name="percent"></param>
        private void MRConnectingProcess(LibErrorCode ErrorCode, bool connected, int percent)
        {
            // The flag is set before the UI event is posted, so a handler reading MRConnected
            // already sees the new value.
            this.mrConnected = connected;
            this.MyOnMRConnectingProcess(ErrorCode, connected, percent);
            switch (ErrorCode)
            {
                case LibErrorCode.NoError:
                    if (this.mrConnected == true)
                    {
                        // state selects the follow-up after a successful connect. The public *A
                        // methods that ask for a device operation all queue MRemoteConnect first
                        // and record their goal in state, and this switch continues from there.
                        switch (this.state)
                        {
                            case ConfigToolState.None:
                                break;
                            case ConfigToolState.UploadMRemoteProps:
                            case ConfigToolState.UploadFromMRemote:
                            case ConfigToolState.DownloadToMRemote:
                            // Upload, download and firmware update all read the userpage
                            // properties first; OnMRConnectUploadProperties then branches on state
                            // again.
                            case ConfigToolState.UpdateFirmware:
                                lock (syncRoot)
                                {
                                    this.actionQueue = ServiceCommand.MRemoteUploadProperties;
                                }
                                break;
                            case ConfigToolState.WriteMRemoteProps:
                                lock (syncRoot)
                                {
                                    this.Variables.Clear();
                                    this.Variables.Add(this.mrInfosWithLastKey);
                                    this.actionQueue = ServiceCommand.MRemoteWriteProperties;
                                }
                                break;
                            // Writing devices only skips the properties read: the device list is
                            // merged with what the handler holds and handed back for writing, and
                            // mrInfosWithLastKey is cleared so the write is not followed by a
                            // properties write.
                            case ConfigToolState.WriteDevicesToMRemote:
                                this.mrInfosWithLastKey = null;
                                // As for the download after reading, the devices read are merged
                                // into the list before the devices and zones to write are handed
                                // to the handler.
                                this.deviceList.ReplaceDevices(this.handler.GetDevices());
                                this.handler.SetDevices(this.deviceList.GetDevicesToWrite());
                                this.handler.SetZones(this.deviceList.GetZonesToWrite());
                                this.handler.SetIrInfos(this.firmwareAware);
                                lock (syncRoot)
                                {
                                    this.Variables.Clear();
                                    this.Variables.Add(firmwareRefreshTrigger);
                                    this.actionQueue = ServiceCommand.WriteDevicesToMRemote;
                                }
                                break;
                        }
                    }
                    break;
                // MouseRemoteNotFound keeps state, so a later successful connect continues the
                // pending operation. Every other error drops it.
                case LibErrorCode.MouseRemoteNotFound:
                    break;
                default:
                    this.state = ConfigToolState.None;
                    break;
            }
        }

        /// <summary>
        /// Auswertung der von der Maus Remote gelesenen Informationen abhängig vom Zustand
        /// </summary>
        /// <param name="ErrorCode"></param>
        /// <param name="mrInfoByMRemote"></param>
        private void OnMRConnectUploadProperties(LibErrorCode ErrorCode, MRemoteProperties mrInfoByMRemote)
        {
            // On any read error state is reset, and subscribers get null properties together with
            // Status.AllOK, so the status alone does not tell success from failure.
            if (ErrorCode == LibErrorCode.NoError)
            {
                mRemoteConnect = mrInfoByMRemote;
                string swVersionByMRemote = mrInfoByMRemote.FwMajor.ToString() + "." + mrInfoByMRemote.FwMinor.ToString();
                MRemoteIDs.Status status = MRemoteIDs.Status.AllOK;
                // Without an MRemoteIDs configuration the status stays AllOK, so every follow-up
                // below is allowed.
                if (this.mrConfig != null)
                {
                    status = this.mrConfig.GetStatus(mrInfoByMRemote.FwMajor, mrInfoByMRemote.FwMinor, mrInfoByMRemote.ManufactorId, mrInfoByMRemote.ProductId, mrInfoByMRemote.Display);
                    MyDebug.WriteLine("MRemoteFW: {0}, {1}, {2}", swVersionByMRemote, EnumUtil.GetMyEnumDescription(status), this.mrConfig.CheckPIDMID);
                }
                else
                {
                    MyDebug.WriteLine("last known FW Version: {0}", swVersionByMRemote);
                }
                switch (this.state)
                {
                    // Case order does not matter in C#. WriteMRemoteProps and any state not listed
                    // send no event here.
                    case ConfigToolState.WriteMRemoteProps:break;
                    default: break;
                    case ConfigToolState.None:
                    case ConfigToolState.UploadMRemoteProps:
                        this.MyOnGetMRemoteInformation(ErrorCode, mrInfoByMRemote, status);
                        break;
                    case ConfigToolState.UploadFromMRemote:
                        this.mRProperties = mrInfoByMRemote;
                        // The device read goes on only if the firmware is usable (AllOK or update
                        // possible). In any other case state is reset, but the information event
                        // is still raised, so the UI can show why.
                        if (status == MRemoteIDs.Status.AllOK || status == MRemoteIDs.Status.FirmwareUpdatePossible)
                        {
                            lock (syncRoot)
                            {
                                this.actionQueue = ServiceCommand.MRemoteUploadDevices;
                            }
                        }
                        else
                        {
                            this.state = ConfigToolState.None;
                        }
                        this.MyOnGetMRemoteInformation(ErrorCode, mrInfoByMRemote, status);
                        break;
                    case ConfigToolState.DownloadToMRemote:
                        // With no project properties loaded, the remote's own properties are used,
                        // so the compare below is equal and no properties write is scheduled.
                        if (this.mRProperties == null)
                        {
                            this.mRProperties = mrInfoByMRemote;
                        }
                        this.mrInfosWithLastKey = null;
                        // If project and remote differ, the project properties are written after
                        // the devices, keeping the remote's manufacturer, product and serial IDs.
                        // Because mrInfosWithLastKey points at mRProperties and is not a copy,
                        // these IDs are also copied into the project properties.
                        if (!this.mRProperties.IsEqual(mrInfoByMRemote))
                        {
                            this.mrInfosWithLastKey = this.mRProperties;
                            this.mrInfosWithLastKey.ManufactorId = mrInfoByMRemote.ManufactorId;
                            this.mrInfosWithLastKey.ProductId = mrInfoByMRemote.ProductId;
                            this.mrInfosWithLastKey.SerialNumber = mrInfoByMRemote.SerialNumber;
                        }
                        if (status == MRemoteIDs.Status.AllOK || status == MRemoteIDs.Status.FirmwareUpdatePossible)
                        {
                            lock (syncRoot)
                            {
                                this.actionQueue = ServiceCommand.MRemoteUploadDevices;
                            }
                        }
                        else
	                    {
                            this.state = ConfigToolState.None;
                            this.MyOnGetMRemoteInformation(ErrorCode, mrInfoByMRemote, status);
	                    }
                        break;
                    case ConfigToolState.UpdateFirmware:
                        this.mrInfosWithLastKey = null;
                        if (this.mRProperties != null)
                        {
                            if (this.mRProperties.IsEqual(mrInfoByMRemote) || this.firmwareDeleteFlash)
                            {
                                // Userpage versions 1 and 2 are always raised to version 3 and
                                // written back. Version 3 is written only when the flash is
                                // erased, because erasing loses the stored properties. Versions
                                // outside 1–3 leave mrInfosWithLastKey null.
                                switch (this.mRProperties.UserPageVersion)
                                {
                                    case 1:
                                    case 2:
                                        this.mRProperties.UpdateToV3();
                                        this.mrInfosWithLastKey = this.mRProperties; 
                                        break;
                                    case 3:
                                        if(this.firmwareDeleteFlash)
                                        {
                                            this.mrInfosWithLastKey = this.mRProperties; 
                                        }
                                        else
                                        {
                                            this.mrInfosWithLastKey = null;
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                // The project properties differ from the remote and the flash is
                                // kept, so the project properties are written after flashing,
                                // raised to version 3 first if needed.
                                switch (this.mRProperties.UserPageVersion)
                                {
                                    case 1:
                                    case 2: this.mRProperties.UpdateToV3(); 
                                        break;
                                }
                                this.mrInfosWithLastKey = this.mRProperties; 
                            }
                        }
                        else
                        {
                            // With no project loaded, the remote's own properties are the only
                            // source. They are written back when they need an upgrade or when the
                            // flash is erased.
                            switch (mrInfoByMRemote.UserPageVersion)
                            {
                                    case 1:
                                    case 2:
                                    mrInfoByMRemote.UpdateToV3();
                                    this.mrInfosWithLastKey = mrInfoByMRemote; 
                                    break;
                                default:
                                    if(this.firmwareDeleteFlash)
                                        this.mrInfosWithLastKey = mrInfoByMRemote;
                                    else
                                        this.mrInfosWithLastKey = null;
                                    break;
                            }
                        }
                        lock (syncRoot)
                        {
                            Variables.Clear();
                            try
                            {   MRemoteProperties newInfos = this.mrInfosWithLastKey == null ? mrInfoByMRemote : this.mrInfosWithLastKey;
                                FirmwareToProductID firmware = mrConfig.FirmwareToProductId.Find(delegate(FirmwareToProductID itm)
                                {
                                    // ProductID 0xFFFF in the list acts as a wildcard that matches
                                    // any product with the same display. Find returns the first
                                    // match, so list order decides between a wildcard entry and an
                                    // exact one.
                                    return itm.Display == newInfos.Display && (itm.ProductID == 0xFFFF || itm.ProductID == newInfos.ProductId); 
                                });
                                if(firmware != null)
                                {
                                    MyDebug.WriteLine("Firmware: {0} will be loaded! (productId:{1}, display:{2})", firmware.Firmware, newInfos.ProductId, newInfos.Display);
                                    // A missing image file ends the operation at once: state is
                                    // reset and the queue is cleared while still under the lock,
                                    // so no queued step runs.
                                    if(File.Exists(firmware.Firmware) == false)
                                    {
                                        this.state = ConfigToolState.None;
                                        this.actionQueue = ServiceCommand.NoAction;
                                        this.MyOnUpdateFirmware(LibErrorCode.FileNotFoundFW, 0);
                                    }
                                    else
                                    {
                                        this.Variables.Add(firmware.Firmware);
                                        this.Variables.Add(this.firmwareDeleteFlash);
                                        this.actionQueue = ServiceCommand.MRemoteUpdateFirmware;
                                    }
                                }
                                else
                                {
                                    MyDebug.WriteLine("Firmware for display {0} and productId {1} is not in list {2}...", newInfos.ProductId, newInfos.Display, mrConfig.ToString());
                                    this.state = ConfigToolState.None;
                                    this.actionQueue = ServiceCommand.NoAction;
                                    this.MyOnUpdateFirmware(LibErrorCode.ErrorFileNotFound, 0);
                                }
                            }
                            catch (Exception ex)
                            {
                                MyDebug.WriteLine("Exception was found with ex.Message: " + ex.Message);
                                this.MyOnUpdateFirmware(LibErrorCode.DatabaseReadError, 0);
                            }
                        }
                        break;
                }
            }
            else
            {
                this.state = ConfigToolState.None;
                this.MyOnGetMRemoteInformation(ErrorCode, null, MRemoteIDs.Status.AllOK);
            }
        }

        /// <summary>
        /// Zwingender Event von einigen States (z.B. ReadProperties, Upload MRemote, Download MRemote, Firmware Update)
        /// </summary>
        /// <param name="ErrorCode"></param>
        private void RestartOnError(LibErrorCode ErrorCode)
        {
            MyDebug.WriteLine("Restart On Error, state: {0}, errorCode: {1}", this.state, ErrorCode);
            // Progress 100 is reported with the error so that progress displays close; the error
            // code tells success from failure.
            switch (this.state)
            {
                case ConfigToolState.UpdateFirmware:
                    this.state = ConfigToolState.None;
                    this.MyOnUpdateFirmware(ErrorCode, 100);
                    break;
                case ConfigToolState.DownloadToMRemote:
                    this.state = ConfigToolState.None;
                    this.MyOnMRDownloadDevicesProgress(ErrorCode, 100);
                    break;
                case ConfigToolState.WriteMRemoteProps:
                    this.state = ConfigToolState.None;
                    this.MyOnMRemoteWriteMRemoteProperties(ErrorCode);
                    break;
                default:
                    this.state = ConfigToolState.None;
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Ein Projekt wurde geladen
        /// </summary>
        /// <param name="ErrorCode"></param>
        /// <param name="file"></param>
        private void ioSMROnUploadFinished(LibErrorCode ErrorCode, string file)
        {
            bool macroUis = false;
            if(ErrorCode == LibErrorCode.NoError)
            {
                // The handler's devices, zones and IR infos become the project, then the handler
                // state is cleared.
                this.deviceList.SetData(this.handler.GetDevices(), this.handler.GetZones());
                this.firmwareAware = this.handler.GetIrInfos();
                // A project without zones gets one zone with the internal default name, so at
                // least one zone always exists after loading.
                if (this.deviceList.GetZones().Count == 0)
                {
                    MyDebug.WriteLine("Empty List!");
                    this.deviceList.GetZones().Add( new ZoneInfo(ConfigToolLib.defaultZoneName));
                }
                // The warning flag is read before ClearState resets it and reported to OnLoadFile
                // as DataChangedOfErrors. It stays false when loading failed.
                macroUis = this.handler.HasWarnings();
                this.handler.ClearState();
                // Created events go out in dependency order: plain IR/RF devices, then macros,
                // then IR mixes, then RF mixes. The later kinds can refer to the earlier ones, so
                // the UI knows every target before a device that uses it.
                foreach (DeviceBase device in this.deviceList.GetDevices())
                {
                    if(device is IRDevice || device is RFDevice)
                        MyDeviceCreated(LibErrorCode.NoError, device);
                }
                foreach (DeviceBase device in this.deviceList.GetDevices())
                {
                    if(device is MacroDevice)
                        MyDeviceCreated(LibErrorCode.NoError, device);
                }
                foreach (DeviceBase device in this.deviceList.GetDevices())
                {
                    if(device is IRMixDevice)
                        MyDeviceCreated(LibErrorCode.NoError, device);
                }
                foreach (DeviceBase device in this.deviceList.GetDevices())
                {
                    if(device is RFMixDevice)
                        MyDeviceCreated(LibErrorCode.NoError, device);
                }
            }
            MyOnLoadFile(ErrorCode, macroUis, file);
        }

        /// <summary>
        /// Bsp: DownloadToMRemote
        /// </summary>
        /// <param name="ErrorCode"></param>
        /// <param name="Numerator"></param>
        /// <param name="Denominator"></param>
        private void MRUploadDevicesProgress(LibErrorCode ErrorCode, int Numerator, int Denominator)
        {
            switch (state)
            {
                default: break;
                case ConfigToolState.None:
                case ConfigToolState.UploadFromMRemote:
                    switch (ErrorCode)
                    {
                        default:
                            this.state = ConfigToolState.None;
                            break;
                        case LibErrorCode.MouseRemoteNotFound:
                            break;
                        case LibErrorCode.NoError:
                            this.deviceList.SetData(handler.GetDevices(), handler.GetZones());
                            this.firmwareAware = handler.GetIrInfos();
                            this.state = ConfigToolState.None;
                            break;
                    }
                    break;
                case ConfigToolState.DownloadToMRemote:
                    switch (ErrorCode)
                    {
                        default:
                            this.state = ConfigToolState.None;
                            break;
                        // A cancelled read still goes on to write, using the device list merged
                        // with whatever the handler read.
                        case LibErrorCode.NoError:
                        case LibErrorCode.DownloadCancelled:
                            this.deviceList.ReplaceDevices(this.handler.GetDevices());
                            this.handler.SetDevices(this.deviceList.GetDevicesToWrite());
                            this.handler.SetZones(this.deviceList.GetZonesToWrite());
                            this.handler.SetIrInfos(this.firmwareAware);
                            lock (syncRoot)
                            {
                                Variables.Clear();
                                Variables.Add(firmwareRefreshTrigger);
                                this.actionQueue = ServiceCommand.WriteDevicesToMRemote;
                            }
                            break;
                        // If no data file is found on the remote, the merge is done against an
                        // empty list, so only the project devices are written.
                        case LibErrorCode.ErrorFileNotFound:
                            this.deviceList.ReplaceDevices(new List<DeviceBase>());
                            this.handler.SetDevices(this.deviceList.GetDevicesToWrite());
                            this.handler.SetZones(this.deviceList.GetZonesToWrite());
                            this.handler.SetIrInfos(this.firmwareAware);
                            lock (syncRoot)
                            {
                                Variables.Clear();
                                Variables.Add(firmwareRefreshTrigger);
                                this.actionQueue = ServiceCommand.WriteDevicesToMRemote;
                            }
                            break;
                        case LibErrorCode.MouseRemoteNotFound:
                            break;
                    }
                    break;
            }
            // The percentage is computed as float and truncated, e.g. 3 of 7 gives 42.857 and
            // reports 42. A zero Denominator makes it infinity or NaN, and the int cast of that
            // value has no defined result.
            float progress = 100.0f / Denominator * Numerator;
            this.MyOnMRUploadDevicesProgress(ErrorCode, (int)progress, this.handler.HasWarnings());
        }

        /// <summary>
        /// Fortschritt beim Schreiben der Geräte zur Maus Remote
        /// </summary>
        /// <param name="ErrorCode"></param>
        /// <param name="SendDatatomrc"></param>
        /// <param name="Numerator"></param>
        /// <param name="Denominator"></param>
        private void MRDownloadDevicesProgress(LibErrorCode ErrorCode, bool SendDatatomrc, int Numerator, int Denominator)
        {
            switch (ErrorCode)
            {
                case LibErrorCode.NoError:
                    if (SendDatatomrc)
                    {
                        MyDebug.WriteLine("On Device Information's are sended to Mouse Remote!");
                        // After the devices are written, pending properties are written first and
                        // the finished event is held back. The progress event is not sent on this
                        // path.
                        if(mrInfosWithLastKey != null)
                        {
                            MyDebug.WriteLine("FW Update will be Halted to MOUSE REMOTE");
                            lock(syncRoot)
                            {
                                Variables.Clear();
                                Variables.Add(this.mrInfosWithLastKey);
                                actionQueue = ServiceCommand.MRemoteWriteProperties;
                            }
                            return;
                        }
                        MyOnMRDownloadDevicesProgress(ErrorCode, 100);
                        this.state = ConfigToolState.None;
                        return;
                    }
                    this.state = ConfigToolState.None;
                    break;
                case LibErrorCode.MouseRemoteNotFound:
                    break;
                default:
                    state = ConfigToolState.None;
                    break;
            }
            // Same truncated percentage as for the device read; it is reported on error paths and
            // on non-final success steps.
            float progress = 100.0f / Denominator * Numerator;
            MyOnMRDownloadDevicesProgress(ErrorCode, (int)progress);
        }

        /// <summary>
        /// Fortschritt des Firmware Updates
        /// </summary>
        /// <param name="ErrorCode"></param>
        /// <param name="Finished"></param>
        /// <param name="Percent"></param>
        private void MRUpdateFirmwareProgress(LibErrorCode ErrorCode, bool Finished, int Percent)
        {
            switch (ErrorCode)
            {
                case LibErrorCode.NoError:
                    // Only the final success step acts. Progress steps in between are not
                    // forwarded, so the UI sees NoError only at completion, or at the properties
                    // write that follows.
                    if (Finished)
                    {
                        MyDebug.WriteLine("Set Mouse Remote Information!");
                        if (this.mrInfosWithLastKey != null)
                        {
                            MyDebug.WriteLine("FW Update during WRITE MOUSE REMOTE");
                            lock(syncRoot)
                            {
                                Variables.Clear();
                                Variables.Add(this.mrInfosWithLastKey);
                                actionQueue = ServiceCommand.MRemoteWriteProperties;
                            }
                        }
                        else
                        {
                            MyOnUpdateFirmware(ErrorCode, Percent);
                        }
                    }
                    break;
                default:
                    MyOnUpdateFirmware(ErrorCode, Percent);
                    break;
            }
        }

        /// <summary>
        /// Die Verbindung zur Maus Remote wurde getrennt
        /// </summary>
        private void OnMRDisconnect()
        {
            mrConnected = false;
            // The disconnect event is posted like the others; mrConnected is already false when
            // the UI handler runs.
            if (this.ViewContext != null)
            {
                this.ViewContext.Post(delegate
                {
                    if (this.OnDisconnectMRemote != null)
                        this.OnDisconnectMRemote();
                }, null);
            }
        }
        #endregion
        
        #region threading
        /// <summary>
        /// Arbeitsthread, der die Aufgaben abarbeitet
        /// </summary>
        /// <param name="v">Temporärer Ordner, Datenbankpfade und IR Pausenkorrektur</param>
        private void ConfigToolThread(object v)
        {
            // The constructor packs temporary folder, base database path, macro database path and
            // IR pause correction as strings in this order; the pause value goes back through
            // UInt32.Parse, so it always round-trips from the uint given to the constructor.
            string TemporaryFolder = ((String[])v)[0];
            string filePathBase = ((String[])v)[1];
            string filePathMacros = ((String[])v)[2];
            uint IRPauseCorrectMS = UInt32.Parse(((String[])v)[3]);

            try
            {
                ServiceCommand task = ServiceCommand.NoAction;
                bool run = true;
                List<object> par = new List<object>();
                // The database context and device controller are created on this thread, so they
                // do not exist until the first pass of the loop. SaveProject uses the handler
                // without a null check.
                this.ioService = new DatabaseContext(filePathBase, filePathMacros, IRPauseCorrectMS);
                this.deviceList.RemoveAll();

                handler = new DeviceController(this.ioService, TemporaryFolder, IRPauseCorrectMS);
                // These handlers are the steps of the connection state machine. Each one may queue
                // the next ServiceCommand, so a single public call such as MRemoteDownloadA runs
                // as a chain of several worker passes.
                handler.AddStatusHandler(new DeviceController.StatusHandler(this.MRConnectingProcess));
                handler.AddPropertiesHandler(new DeviceController.PropertiesHandler(this.OnMRConnectUploadProperties));
                handler.AddMessageHandler(new DeviceController.MessageHandler(this.ioSMROnUploadFinished));
                handler.AddProgressHandler(new DeviceController.ProgressHandler(this.MRUploadDevicesProgress));
                handler.AddResultHandler(new DeviceController.ResultHandler(this.MRDownloadDevicesProgress));
                handler.AddCompletedHandler(new DeviceController.CompletionHandler(this.MRUpdateFirmwareProgress));
                handler.AddErrorHandler(new DeviceController.ErrorHandler(this.RestartOnError));
                handler.AddOpenedHandler(new DeviceController.SimpleHandler(this.OnMRDisconnect));

                while (true)
                {
                    // Task, parameters and the run flag are taken together under the lock, and the
                    // slot is reset to NoAction. A request posted before the worker reads the slot
                    // replaces the earlier one, so only the last request since the previous pass
                    // is executed.
                    lock (syncRoot)
                    {
                        run = actionRun;
                        task = actionQueue;
                        actionQueue = ServiceCommand.NoAction;
                        par.Clear();
                        // The parameters are copied into a local list so callers can clear or
                        // refill Variables for the next request while this task is still running.
                        par.AddRange(Variables.ToArray());
                    }

                    // The run flag is read only here, between tasks. A long handler call is not
                    // interrupted by Dispose, which is why Dispose falls back to Abort.
                    if (run == false)
                        break;

                    switch (task)
                    {
                        #region Hauptaufgaben
                        case ServiceCommand.NoAction:
                            #region NoAction
                            {
                                // With nothing queued the loop polls every 30 ms, so a new request
                                // starts after about 30 ms at most once the current task is done.
                                Thread.Sleep(30);
                            }
                            #endregion
                            break;
                        case ServiceCommand.GetBrands:
                            #region GetBrands
                            {
                                this.GetBrands();
                            }
                            #endregion
                            break;
                        case ServiceCommand.GetTypes:
                            #region GetTypes
                            {
                                this.GetTypes(par);
                            }
                            #endregion
                            break;
                        case ServiceCommand.GetDevices:
                            #region GetDevices
                            {
                                this.GetDevices(par);
                            }
                            #endregion
                            break;
                        case ServiceCommand.CreateDevice:
                            #region CreateDevice
                            {
                                this.CreateIRDevice(par);
                            }
                            #endregion
                            break;
                        case ServiceCommand.MRemoteConnect:
                            #region MRemoteConnect
                            {
                                handler.Connect();
                            }
                            #endregion
                            break;
                        case ServiceCommand.MRemoteDisconnect:
                            #region MRemoteDisconnect
                            {
                                handler.Disconnect();
                            }
                            #endregion
                            break;
                        case ServiceCommand.MRemoteUploadProperties:
                            #region MRemoteReadProperties
                            {
                                handler.ReadUserpage();
                            }
                            #endregion
                            break;
                        case ServiceCommand.MRemoteUploadDevices:
                            #region MRemoteUploadDevices
                            {
                                this.handler.ReadApdInfo();
                            }
                            #endregion
                            break;
                        case ServiceCommand.LoadFile:
                            #region LoadFile
                            {
                                this.handler.OpenProject((string)par[0], (string)par[1], IRPauseCorrectMS);
                            }
                            #endregion
                            break;
                        case ServiceCommand.WriteDevicesToMRemote:
                            #region WriteDevicesToMRemote
                            {
                                this.handler.BuildImage((bool)par[0]);
                            }
                            #endregion
                            break;
                        case ServiceCommand.MRemoteUpdateFirmware:
                            #region MRemoteUpdateFirmware
                            {
                                this.handler.FlashFirmware((string)par[0], (bool)par[1]);
                            }
                            #endregion
                            break;
                        #endregion
                        #region Nebenaufgaben
                        case ServiceCommand.MRemoteWriteProperties:
                            #region MRemoteWriteProperties
                            {
                                handler.WriteUserpage((MRemoteProperties)par[0]);
                            }
                            #endregion
                            break;
                        #endregion
                    }
                }
            }
            catch (ThreadAbortException)
            {
            }
        }
        #endregion
    }
}
