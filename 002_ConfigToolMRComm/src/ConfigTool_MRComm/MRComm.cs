/*
 * Reads and writes the memory areas of a USB device through the Flip bridge (IspBridge), and can
 * load an old project file through a legacy assembly. Each public Read, Write, Erase, Open or
 * Close method only checks and converts its input. It then stores one command in _NextMethod under
 * _syncObject. A single worker thread (_ThreadLoop) takes that command, runs the matching private
 * helper, and raises the matching event on the worker thread. Helpers share their result through
 * _LastErrorCode, _LastErrorString and _Output, which _Read, _Write and _Erase fill and the caller
 * reads right after. Open must report NoError before reads and erases work, because only _PollFlip
 * sets _CommunicationOpened; Dispose ends the worker.
 */
using System;
using System.Threading;
using System.Diagnostics;                   //für Stopwatch
using System.Collections.Generic;           //für List
using System.IO;
using System.Management;
using System.Reflection;
using ConfigTool_Tools;                     //eigene Library für Hilfsfunktionen

namespace ConfigTool_MRComm
{
    /// <summary>
    /// Klasse für die Kommunikation über Flip
    /// </summary>
    public partial class MRComm
    {
        #region Enums
        /// <summary>
        /// Result code passed as the first argument of every event except OnClose. Success and
        /// PendingTimeOut share the numeric values of NoError and Pending, so comparisons treat
        /// each pair as equal and a switch can list only one name of each pair.
        /// </summary>
        public enum CommError
        {
            /// <summary>
            /// Kein Fehler
            /// </summary>
            NoError,
            /// <summary>
            /// Java wurde auf PC nicht erkannt
            /// </summary>
            JavaNotInstalled,
            /// <summary>
            /// Das Übertragungsprogramm Flip wurde im Verzeichnis nicht gefunden
            /// </summary>
            FlipNotFound,
            /// <summary>
            /// Registry konnte nicht gelesen werden
            /// </summary>
            RegistryError,
            /// <summary>
            /// Registry ist schreibgeschützt
            /// </summary>
            RegistryReadOnly,
            /// <summary>
            /// Keine Rechte die Registry zu ändern
            /// </summary>
            RegistryNoPermission,
            /// <summary>
            /// Fehler beim Ausführen des Flip-Kommandos
            /// </summary>
            FlipError,
            /// <summary>
            /// die Kommunikation wurde noch nicht geöffnet
            /// </summary>
            NotOpened,
            /// <summary>
            /// konnte empfangene Daten nicht verarbeiten
            /// </summary>
            ParsingData,
            /// <summary>
            /// läuft gerade
            /// </summary>
            Pending,
            /// <summary>
            /// Zeitüberschreitung
            /// </summary>
            Timeout,
            /// <summary>
            /// Warten auf mRemote-Verbindungsaufbau
            /// </summary>
            MRemoteNotConnected,
            /// <summary>
            /// Fehler beim Schreiben auf dem Gerät
            /// </summary>
            WriteError,
            /// <summary>
            /// Gerät hat ein anderes Modell
            /// </summary>
            ModelMismatch,
            /// <summary>
            /// Gerät kann nur gelesen werden
            /// </summary>
            DeviceReadOnlyMode,
            /// <summary>
            /// Gerät unterstützt den Lesebefehl nicht
            /// </summary>
            DeviceDoesNotSupportReadCmd,
            /// <summary>
            /// Gerät antwortet nicht
            /// </summary>
            DeviceNotResponding,
            /// <summary>
            /// Schnittstelle existiert nicht
            /// </summary>
            PortIsNotExisted,
            /// <summary>
            /// Schnittstelle wird schon benutzt
            /// </summary>
            PortIsbeUsed,
            /// <summary>
            /// Gerät existiert nicht
            /// </summary>
            DeviceIsNotExisted,
            /// <summary>
            /// = NoError
            /// </summary>
            Success = NoError,
            /// <summary>
            /// = Pending
            /// </summary>
            PendingTimeOut = Pending,


        }
        #endregion
        #region Delegates
        /// <summary>
        /// Event signatures. Every one except OnClose carries a CommError and a message; in the
        /// helpers below the message is empty whenever the code is NoError or Pending.
        /// </summary>
        public delegate void OnCloseDel();
        public delegate void OnDeleteTemplatesDel(CommError ErrorCode, string LastError);
        public delegate void OnEraseFlashDel(CommError ErrorCode, string LastError);
        public delegate void OnOpenDel(CommError ErrorCode, string LastError);
        public delegate void OnReadAPDInfoDel(CommError ErrorCode, string LastError, byte[] data);
        public delegate void OnReadAPDKeysDel(CommError ErrorCode, string LastError, byte[] data);
        public delegate void OnReadAPDRemappedKeysDel(CommError ErrorCode, string LastError, byte[] data);
        public delegate void OnReadIRCodeAddressesDel(CommError ErrorCode, string LastError, byte[] data);
        public delegate void OnReadIRCodesDel(CommError ErrorCode, string LastError, byte[] data);
        /// <summary>
        /// dataUserPage holds the 43-byte userpage block and dataUserpageDisplay the separately
        /// read display-info cell; both are null when the first read fails.
        /// </summary>
        public delegate void OnReadUserpageDel(CommError ErrorCode, string LastError, byte[] dataUserPage, byte[] dataUserpageDisplay);
        public delegate void OnWriteAPDInfoDel(CommError ErrorCode, string LastError);
        public delegate void OnWriteApdKeysDel(CommError ErrorCode, string LastError);
        public delegate void OnWriteApdRemappedKeysDel(CommError ErrorCode, string LastError);
        /// <summary>
        /// During writing, current is the offset into the firmware image where the block started
        /// and size is 400895. After a failed block, they are the device address of that block and
        /// EndAddress_FlashMemory.
        /// </summary>
        public delegate void OnWriteFirmwareDel(CommError ErrorCode, string LastError, uint current, uint size);
        public delegate void OnWriteIrCodeAddressesDel(CommError ErrorCode, string LastError);
        public delegate void OnWriteIrCodesDel(CommError ErrorCode, string LastError);
        public delegate void OnWriteUserpageDel(CommError ErrorCode, string LastError);
        #endregion
        #region vars
        /// <summary>
        /// maximale Wartezeit in ms
        /// </summary>
        private int _PendingTimeout = 30000;
        /// <summary>
        /// gibt die Dauer an, wie lang der aktuelle Befehl gewartet wird. Kann &lt;= PendingTimeout sein
        /// </summary>
        private int _PendingTimeoutCurrent;

        /// <summary>
        /// Pfad der Flip-Dateien
        /// </summary>
        private string _FlipBasePath = string.Empty;

        // temporäre Dateien
        private string _flipFirmwareFolder = string.Empty;
        /// <summary>
        /// Full paths of temporary hex files, set in the constructor from temporaryFolder. Each
        /// read helper passes one of them to _Read, which has Flip dump into it, parses it and
        /// deletes it.
        /// </summary>
        private string _flipBootloaderFolder = string.Empty;
        private string _flipBootloaderOldFolder = string.Empty;
        private string _flipBootloaderNewFolder = string.Empty;
        private string _flipEraseFolder = string.Empty;
        private string _flipUserpageFolder = string.Empty;

        // zu schreibende Daten
        private string _apdInfoStr = string.Empty;
        /// <summary>
        /// Text queued by the Write methods, already padded and converted by
        /// Tools.ByteArrayToString. It is set under the lock together with the command, so a second
        /// Write of the same kind before the worker runs replaces the first.
        /// </summary>
        private string _irCodesStr = string.Empty;
        private string _apdKeysStr = string.Empty;
        private string _apdRemappedKeysStr = string.Empty;
        private string _irCodeAddressesStr = string.Empty;
        private string _userpageStr = string.Empty;
        private string _userpageDisplayInfoStr = string.Empty;
        /// <summary>
        /// The 400896-byte flash image cut out by WriteFirmware; _WriteFirmware sends it in
        /// 16384-byte blocks.
        /// </summary>
        private byte[] _firmwareData;

        // Ergebnis des letzten Zugriffs
        private CommError _LastErrorCode;
        /// <summary>
        /// Result of the last _Read, _Write or _Erase. Only worker-thread code sets these, and each
        /// helper reads them right after its call and before raising its event.
        /// </summary>
        private string _LastErrorString = string.Empty;
        /// <summary>
        /// Bytes parsed from the last dump; null whenever any step of the read failed.
        /// </summary>
        private byte[] _Output;
        #region Flip-Pfade
        /// <summary>
        /// Adressbereich der Firmware
        /// </summary>
        public const uint StartAddress_FlashMemory = 0x8000;  //32768
        /// <summary>
        /// Firmware span 0x8000 to 0x69DFF inclusive is 433663 - 32768 + 1 = 400896 bytes, the
        /// fixed size WriteFirmware copies and _WriteFirmware writes. The remapped keys area begins
        /// at the very next address, 0x69E00.
        /// </summary>
        public const uint EndAddress_FlashMemory = 0x69DFF;   //433663

        #region Userpage
        /// <summary>
        /// Userpage range 0x00 to 0x2A inclusive, 43 bytes, used by WriteUserpage, _Userpage_Write
        /// and _ReadUserpage.
        /// </summary>
        public const UInt32 StartAddress_UserPage = 0x00;
        public const UInt32 EndAddress_UserPage = 0x2A;
        /// <summary>
        /// Single userpage byte outside the block above; it is read and written on its own as a
        /// range whose start equals its end.
        /// </summary>
        public const uint Address_UserPageDisplayInfo = 0x1AF;
        #endregion


        #region Flashmemory
        /// <summary>
        /// Start-Adresse des Flashmemory
        /// </summary>
        public const UInt32 FLASH_AREA_START = 0x80000000;       //2147483648

        #region APDInfo
        /// <summary>
        /// Startadresse des APDInfo-Parameters
        /// </summary>
        public const UInt32 StartAddress_ApdInfo = 0x7FA00;      //522752
        /// <summary>
        /// The Size_ constants hold end minus start, one less than the byte count: 2 * 507 = 1014 =
        /// 0x7FDF6 - 0x7FA00. WriteAPDInfo computes the count itself as end - start + 1 = 1015.
        /// </summary>
        public const uint Size_ApdInfo = 2 * 507;
        /// <summary>
        /// End addresses are inclusive and are passed to Flip unchanged by _Read and _Write.
        /// </summary>
        public const uint EndAddress_ApdInfo = 0x7FDF6;        //523766 (inkl.)
        #endregion
        #region IRCodeAdresses
        /// <summary>
        /// Startadresse der Template-Position
        /// </summary>
        public const uint StartAddress_IRCodeAddresses = 0x6A400;     //435200
        /// <summary>
        /// 6243 = 0x6BC63 - 0x6A400, so the area holds 6244 bytes. It starts right after the
        /// remapped keys end at 0x6A3FF.
        /// </summary>
        public const uint Size_IrCodeAddresses = 6243;
        /// <summary>
        /// The IR codes area begins at the next byte, 0x6BC64.
        /// </summary>
        public const uint EndAddress_IRCodeAddresses = 0x6BC63;    //441443  (inkl)
        #endregion
        #region ApdKeys
        /// <summary>
        /// Startadresse der APDKeys
        /// </summary>
        public const uint StartAddress_ApdKeys = 0x7F400;        //521216  (inkl)
        /// <summary>
        /// Size_ApdKeys
        /// </summary>
        public const uint Size_ApdKeys = 1535;
        /// <summary>
        /// Endadresse der APDKeys
        /// </summary>
        public const uint EndAddress_ApdKeys = 0x7F9FF;        //522751
        #endregion
        #region RemmappedApdKeys
        /// <summary>
        /// Startadresse des RemappedKeys
        /// </summary>
        public const uint StartAddress_ApdKeysRemapped = 0x69E00;     //433664
        /// <summary>
        /// 1535 = 0x6A3FF - 0x69E00, so 1536 bytes, the same size as the APDKeys area.
        /// </summary>
        public const uint Size_ApdKeysRemapped = 1535;
        /// <summary>
        /// Endadresse des RemappedKeys
        /// </summary>
        public const uint EndAddress_ApdKeysRemapped = 0x6A3FF;    //435199
        #endregion

        #region IRCodes
        /// <summary>
        /// 42907 = 0x763FF - 0x6BC64; WriteIRCodes therefore accepts up to 42908 bytes.
        /// </summary>
        public const uint Size_IrCodes = 42907;
        /// <summary>
        /// irCodes
        /// </summary>
        public const uint StartAddress_IrCodes = 0x6BC64;      //441444
        /// <summary>
        /// The template area follows at 0x76400.
        /// </summary>
        public const uint EndAddress_IrCodes = 0x763FF;        //484351
        #endregion
        #region Templates
        /// <summary>
        /// Startadresse der Templates Bereich
        /// </summary>
        public const uint StartAddress_TemplateArea = 0x76400;    //484352
        /// <summary>
        /// 36863 = 0x7F3FF - 0x76400; _DeleteTemplates adds one to get the 36864 bytes it fills.
        /// APDKeys follows at 0x7F400 and APDInfo at 0x7FA00, so the areas from 0x69E00 upward lie
        /// end to end without gaps.
        /// </summary>
        public const uint Size_TemplateArea = 36863;
        /// <summary>
        /// Endadresse der Templates Bereich
        /// </summary>
        public const uint EndAddress_TemplateArea = 0x7F3FF;   //521215
        #endregion

        #endregion
        #endregion
        #endregion
        #region Events
        /// <summary>
        /// Raised by _PollFlip: with Pending after each wait step, then once with NoError or the
        /// error that ended the open.
        /// </summary>
        public event OnOpenDel OnOpen;
        /// <summary>
        /// Each helper calls its event directly on the worker thread, so every subscriber runs in
        /// turn and the worker goes on when they have returned; an exception from a subscriber
        /// ends only the current command (see _ThreadLoop).
        /// </summary>
        private void _ErrorEvent(CommError ErrorCode, string errorString)
        {
            if (this.OnOpen != null)
            {
                OnOpen(ErrorCode, errorString);
            }
        }
        /// <summary>
        /// Raised only by _Close, after _Options.Close has reported OK.
        /// </summary>
        public event OnCloseDel OnClose;
        private void _ErrorEvent()
        {
            if (this.OnClose != null)
            {
                OnClose();
            }
        }
        
        /// <summary>
        /// Raised once per ReadUserpage command.
        /// </summary>
        public event OnReadUserpageDel OnReadUserpage;
        private void _ErrorEvent(CommError ErrorCode, string errorString, byte[] dataUserPage, byte[] dataUserpageDisplay)
        {
            if (this.OnReadUserpage != null)
            {
                OnReadUserpage(ErrorCode, errorString, dataUserPage, dataUserpageDisplay);
            }
        }
        /// <summary>
        /// Raised by _ReadAPDInfo with the parsed bytes, or with null on any failure.
        /// </summary>
        public event OnReadAPDInfoDel OnReadAPDInfo;
        private void _ErrorEvent(CommError ErrorCode, string errorString, byte[] data)
        {
            if (this.OnReadAPDInfo != null)
            {
                OnReadAPDInfo(ErrorCode, errorString, data);
            }
        }
        /// <summary>
        /// Raised by _ReadIRCodeAdresses with the bytes of 0x6A400 to 0x6BC63, or null on failure.
        /// </summary>
        public event OnReadIRCodeAddressesDel OnReadIRCodeAddresses;
        private void _ErrorEvent2(CommError ErrorCode, string errorString, byte[] data)
        {
            if (this.OnReadIRCodeAddresses != null)
            {
                OnReadIRCodeAddresses(ErrorCode, errorString, data);
            }
        }
        /// <summary>
        /// Raised by _ReadAPDKeys with the bytes of 0x7F400 to 0x7F9FF, or null on failure.
        /// </summary>
        public event OnReadAPDKeysDel OnReadAPDKeys;
        private void _ErrorEvent3(CommError ErrorCode, string errorString, byte[] data)
        {
            if (this.OnReadAPDKeys != null)
            {
                OnReadAPDKeys(ErrorCode, errorString, data);
            }
        }
        /// <summary>
        /// Raised by _ReadAPDRemappedKeys with the bytes of 0x69E00 to 0x6A3FF, or null on failure.
        /// </summary>
        public event OnReadAPDRemappedKeysDel OnReadAPDRemappedKeys;
        private void _ErrorEvent4(CommError ErrorCode, string errorString, byte[] data)
        {
            if (this.OnReadAPDRemappedKeys != null)
            {
                OnReadAPDRemappedKeys(ErrorCode, errorString, data);
            }
        }
        /// <summary>
        /// Raised by _ReadIRCodes with the bytes of 0x6BC64 to 0x763FF, or null on failure.
        /// </summary>
        public event OnReadIRCodesDel OnReadIRCodes;
        private void _ErrorEvent5(CommError ErrorCode, string errorString, byte[] data)
        {
            if (this.OnReadIRCodes != null)
            {
                OnReadIRCodes(ErrorCode, errorString, data);
            }
        }
        /// <summary>
        /// Raised by _DeleteTemplates, through _WriteProjektOnDevice, after the 0xFF fill of the
        /// template area has been written or has failed.
        /// </summary>
        public event OnDeleteTemplatesDel OnDeleteTemplates;
        private void _WriteProjektOnDevice(CommError ErrorCode, string errorString)
        {
            if (this.OnDeleteTemplates != null)
            {
                OnDeleteTemplates(ErrorCode, errorString);
            }
        }
        /// <summary>
        /// Raised once per WriteAPDInfo command with the result of _Write.
        /// </summary>
        public event OnWriteAPDInfoDel OnWriteAPDInfo;
        private void _ErrorEvent2(CommError ErrorCode, string errorString)
        {
            if (this.OnWriteAPDInfo != null)
            {
                OnWriteAPDInfo(ErrorCode, errorString);
            }
        }
        /// <summary>
        /// Raised once per WriteIRCodeAddresses command with the result of _Write.
        /// </summary>
        public event OnWriteIrCodeAddressesDel OnWriteIrCodeAddresses;
        private void _ErrorEvent3(CommError ErrorCode, string errorString)
        {
            if (this.OnWriteIrCodeAddresses != null)
            {
                OnWriteIrCodeAddresses(ErrorCode, errorString);
            }
        }
        /// <summary>
        /// Raised once per WriteIRCodes command with the result of _Write.
        /// </summary>
        public event OnWriteIrCodesDel OnWriteIrCodes;
        private void _ErrorEvent4(CommError ErrorCode, string errorString)
        {
            if (this.OnWriteIrCodes != null)
            {
                OnWriteIrCodes(ErrorCode, errorString);
            }
        }
        /// <summary>
        /// Raised once per WriteAPDKeys command with the result of _Write.
        /// </summary>
        public event OnWriteApdKeysDel OnWriteApdKeys;
        private void _ErrorEvent5(CommError ErrorCode, string errorString)
        {
            if (this.OnWriteApdKeys != null)
            {
                OnWriteApdKeys(ErrorCode, errorString);
            }
        }
        /// <summary>
        /// Raised once per WriteAPDRemappedKeys command with the result of _Write.
        /// </summary>
        public event OnWriteApdRemappedKeysDel OnWriteApdRemappedKeys;
        private void _ErrorEvent6(CommError ErrorCode, string errorString)
        {
            if (this.OnWriteApdRemappedKeys != null)
            {
                OnWriteApdRemappedKeys(ErrorCode, errorString);
            }
        }
        /// <summary>
        /// Raised once per EraseFlash command; NotOpened if Open has not yet succeeded.
        /// </summary>
        public event OnEraseFlashDel OnEraseFlash;
        private void _ErrorEvent8(CommError ErrorCode, string errorString)
        {
            if (this.OnEraseFlash != null)
            {
                OnEraseFlash(ErrorCode, errorString);
            }
        }
        /// <summary>
        /// Raised once per block tried: Pending for each full 16384-byte block, NoError for the
        /// final shorter block, or the error code for a failing block, which also ends the write.
        /// </summary>
        public event OnWriteFirmwareDel OnWriteFirmware;
        private void _ErrorEvent9(CommError ErrorCode, string errorString, UInt32 current, UInt32 size)
        {
            if (this.OnWriteFirmware != null)
            {
                OnWriteFirmware(ErrorCode, errorString, current, size);
            }
        }
        /// <summary>
        /// Raised once per WriteUserpage command, with the first error or the result of the
        /// display-info write.
        /// </summary>
        public event OnWriteUserpageDel OnWriteUserpage;
        private void _ErrorEvent10(CommError ErrorCode, string errorString)
        {
            if (this.OnWriteUserpage != null)
            {
                OnWriteUserpage(ErrorCode, errorString);
            }
        }

        #endregion
        #region Properties
        /// <summary>
        /// Returns _PendingTimeout, 30000 ms as initialized, read under the same lock as the
        /// command slot.
        /// </summary>
        public int PendingTimeoutMS
        {
            get
            {
                int ret;
                lock (_syncObject)
                {
                    ret = _PendingTimeout;
                }
                return ret;
            }
        }
        /// <summary>
        /// Milliseconds _PollFlip has slept in the current Open. It is reset to 0 at the start and
        /// grows by 500, 400 or 800 per wait; for example, 3 device waits and 1 failed Flip start
        /// give 3 * 500 + 2 * 400 = 2300.
        /// </summary>
        public int PendingTimeoutCurrentMS
        {
            get
            {
                int ret;
                lock (_syncObject)
                {
                    ret = _PendingTimeoutCurrent;
                }
                return ret;
            }
        }
        #endregion
        #region thread
        // Objekt für lock()
        private object _syncObject = new object();
        // dieses Flag bestimmt ein weiteres Ausführen der Schleife, "false" löscht den Thread
        private bool _callMeLoop = true;
        // der Schleifen-Thread
        private Thread _MyThread = null;
        /// <summary>
        /// Single command slot. Public methods overwrite it under _syncObject and the worker takes
        /// and clears it, so of several requests made before the worker's next turn only the last
        /// one runs.
        /// </summary>
        private FlipCommand _NextMethod;
        // Prüfungen von Java und Registry
        private ProgrammerOptions _Options = null;
        // Schnittstelle zu Flip
        private IspBridge flipModule = null;
        /// <summary>
        /// True once Flip has been started by _PollFlip; reset by _Close only when the link was
        /// open.
        /// </summary>
        private bool _PollFlipFinished = false;

        /// <summary>
        /// gibt an, ob die Kommunikation geöffnet wurde.
        /// </summary>
        private bool _CommunicationOpened = false;

        #endregion

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="temporaryFolder"></param>
        public MRComm(string temporaryFolder)
        {
            // The worker is started first, so it already polls the command slot while the rest of
            // the constructor runs.
            _callMeLoop = true;

            _MyThread = new Thread(_ThreadLoop);
            _MyThread.Start();
            //warte, bis der Thread gestartet wurde und wirklich läuft, max. 1 Sek
            Stopwatch iStopwatch = new Stopwatch();
            iStopwatch.Reset();
            iStopwatch.Start();
            // Busy-waits without sleeping until the thread reports alive; if that takes over 1000
            // ms, a TimeoutException with a localized text is thrown.
            while (!_MyThread.IsAlive)
            {
                if (iStopwatch.ElapsedMilliseconds > 1000)
                {
                    throw new TimeoutException(Globalizations._123456789);
                }
            }
            // _Options is created after the worker starts; the worker only uses it once a PollFlip
            // or StopFlip command arrives.
            _Options = new ProgrammerOptions();

            // Paths are joined with a plain backslash, so a temporaryFolder ending in a backslash
            // yields a doubled one.
            _flipFirmwareFolder = temporaryFolder + "\\flip_firmware.hex";
            _flipBootloaderFolder = temporaryFolder + "\\flip_bootloader.hex";
            _flipBootloaderOldFolder = temporaryFolder + "\\flip_bootloader_old.hex";
            _flipBootloaderNewFolder = temporaryFolder + "\\flip_bootloader_new.hex";
            _flipEraseFolder = temporaryFolder + "\\flip_erase.hex";
            _flipUserpageFolder = temporaryFolder + "\\flip_Userpage.hex";

            // Base folder for the Flip, Flip2 and Flip3 subfolders checked by _PollFlip and for
            // the OS check.
            _FlipBasePath = PathFinder.CurrentPath + "\\thirdParty";
        }
        #region Open / Close


        /// <summary>
        /// Kommunikation öffnen.
        /// Flip öffnen und prüfen ob java installiert ist
        /// </summary>
        public void Open()
        {
            lock (_syncObject)
            {
                // Only queues the command; the outcome arrives later through OnOpen on the worker
                // thread.
                _NextMethod = FlipCommand.PollFlip;
            }
        }


        /// <summary>
        /// Userpage auslesen
        /// </summary>
        public void ReadUserpage()
        {
            lock (_syncObject)
            {
                // Result arrives through OnReadUserpage; without a successful Open it is NotOpened
                // with both arrays null.
                _NextMethod = FlipCommand.Userpage_Read;
            }
        }

        /// <summary>
        /// beendet die Kommunikation
        /// </summary>
        public void Close()
        {
            lock (_syncObject)
            {
                // StopFlip runs _Close, which stops Flip only if the link is open but always calls
                // _Options.Close and may raise OnClose.
                _NextMethod = FlipCommand.StopFlip;
            }
        }

        public void ReadAPDInfo()
        {
            lock (_syncObject)
            {
                // Result arrives through OnReadAPDInfo.
                _NextMethod = FlipCommand.APDInfo_Read;
            }
        }

        public void ReadIRCodeAddresses()
        {
            lock (_syncObject)
            {
                // Result arrives through OnReadIRCodeAddresses.
                _NextMethod = FlipCommand.IRCodeAdresses_Read;
            }
        }

        public void ReadIRCodes()
        {
            lock (_syncObject)
            {
                // Result arrives through OnReadIRCodes.
                _NextMethod = FlipCommand.IRCodes_Read;
            }
        }

        public void ReadAPDKeys()
        {
            lock (_syncObject)
            {
                // Result arrives through OnReadAPDKeys.
                _NextMethod = FlipCommand.APDKeys_Read;
            }
        }

        public void ReadAPDRemappedKeys()
        {
            lock (_syncObject)
            {
                // Result arrives through OnReadAPDRemappedKeys.
                _NextMethod = FlipCommand.APDRemappedKeys_Read;
            }
        }

        #endregion
        #region Write


        public void WriteAPDInfo(byte[] apdInfo)
        {
            // 0x7FDF6 - 0x7FA00 + 1 = 1015 bytes. A longer array throws LibException before
            // anything is queued, and null throws NullReferenceException on Length.
            UInt32 size = EndAddress_ApdInfo - StartAddress_ApdInfo + 1;
            //falsche Größe?
            if (apdInfo.Length > size)
                throw new LibException(LibErrorCode.TextOverload);
            else if (apdInfo.Length < size)
            {
                // Zero-pads a shorter array to 1015 bytes. Array.Resize creates a new array and
                // the parameter is not ref, so the caller's array stays as it was.
                Array.Resize<byte>(ref apdInfo, (int)size);
            }

            // Conversion runs on the calling thread, so the worker only sends text that is already
            // prepared.
            string apdInfoStr = Tools.ByteArrayToString(apdInfo);

            lock (_syncObject)
            {
                // Data and command are set inside one lock, so the worker never picks up the
                // command without its data.
                _apdInfoStr = apdInfoStr;
                _NextMethod = FlipCommand.APDInfo_Write;
            }
        }

        public void WriteIRCodeAddresses(byte[] irCodeAddresses)
        {
            // 0x6BC63 - 0x6A400 + 1 = 6244 bytes; longer input throws, shorter input is
            // zero-padded as in WriteAPDInfo.
            UInt32 size = EndAddress_IRCodeAddresses - StartAddress_IRCodeAddresses + 1;
            //falsche Größe?
            if (irCodeAddresses.Length > size)
                throw new LibException(LibErrorCode.TextOverload);
            else if (irCodeAddresses.Length < size)
            {
                Array.Resize<byte>(ref irCodeAddresses, (int)size);
            }

            string irCodeAddressesStr = Tools.ByteArrayToString(irCodeAddresses);

            lock (_syncObject)
            {
                _irCodeAddressesStr = irCodeAddressesStr;
                _NextMethod = FlipCommand.IRCodeAdresses_Write;
            }
        }

        public void WriteAPDKeys(byte[] apdKeys)
        {
            // 0x7F9FF - 0x7F400 + 1 = 1536 bytes; longer input throws, shorter input is
            // zero-padded.
            UInt32 size = EndAddress_ApdKeys - StartAddress_ApdKeys + 1;
            //falsche Größe?
            if (apdKeys.Length > size)
                throw new LibException(LibErrorCode.TextOverload);
            else if (apdKeys.Length < size)
            {
                Array.Resize<byte>(ref apdKeys, (int)size);
            }

            string apdKeysStr = Tools.ByteArrayToString(apdKeys);

            lock (_syncObject)
            {
                _apdKeysStr = apdKeysStr;
                _NextMethod = FlipCommand.APDKeys_Write;
            }
        }

        public void WriteAPDRemappedKeys(byte[] apdRemappedKeys)
        {
            // 0x6A3FF - 0x69E00 + 1 = 1536 bytes; longer input throws, shorter input is
            // zero-padded.
            UInt32 size = EndAddress_ApdKeysRemapped - StartAddress_ApdKeysRemapped + 1;
            //falsche Größe?
            if (apdRemappedKeys.Length > size)
                throw new LibException(LibErrorCode.TextOverload);
            else if (apdRemappedKeys.Length < size)
            {
                Array.Resize<byte>(ref apdRemappedKeys, (int)size);
            }

            string apdReampedKeysStr = Tools.ByteArrayToString(apdRemappedKeys);

            lock (_syncObject)
            {
                _apdRemappedKeysStr = apdReampedKeysStr;
                _NextMethod = FlipCommand.APDRemappedKeys_Write;
            }
        }

        public void WriteIRCodes(byte[] irCodes)
        {
            // 0x763FF - 0x6BC64 + 1 = 42908 bytes; longer input throws, shorter input is
            // zero-padded.
            UInt32 size = EndAddress_IrCodes - StartAddress_IrCodes + 1;
            //falsche Größe?
            if (irCodes.Length > size)
                throw new LibException(LibErrorCode.TextOverload);
            else if (irCodes.Length < size)
            {
                Array.Resize<byte>(ref irCodes, (int)size);
            }

            string irCodesStr = Tools.ByteArrayToString(irCodes);

            lock (_syncObject)
            {
                _irCodesStr = irCodesStr;
                _NextMethod = FlipCommand.IRCodes_Write;
            }
        }

        public void WriteFirmware(byte[] firmware)
        {
            // 400896 = EndAddress_FlashMemory - StartAddress_FlashMemory + 1, the flash span from
            // 0x8000 to 0x69DFF.
            int size = 400896;

            byte[] firmwareData = new byte[size];
            // The input is treated as a memory image indexed by address: bytes from offset 0x8000
            // onward are taken. The array must hold at least 0x8000 + 400896 = 433664 bytes or
            // Array.Copy throws; bytes beyond that are ignored.
            Array.Copy(firmware, StartAddress_FlashMemory, firmwareData, 0, size);

            lock (_syncObject)
            {
                _firmwareData = firmwareData;
                _NextMethod = FlipCommand.WriteFirmware;
            }
        }

        public void WriteUserpage(byte[] userpage, byte displayInfo)
        {
            // 0x2A - 0x00 + 1 = 43 bytes; longer input throws, shorter input is zero-padded.
            UInt32 size = EndAddress_UserPage - StartAddress_UserPage + 1;
            //falsche Größe?
            if (userpage.Length > size)
                throw new LibException(LibErrorCode.TextOverload);
            else if (userpage.Length < size)
            {
                Array.Resize<byte>(ref userpage, (int)size);
            }

            string userpageStr = Tools.ByteArrayToString(userpage);
            // displayInfo is converted as a one-byte array; _Userpage_Write writes it to 0x1AF
            // only after the main block succeeded.
            string userpageDisplayInfoStr = Tools.ByteArrayToString(new byte[] { displayInfo });


            lock (_syncObject)
            {
                _userpageStr = userpageStr;
                _userpageDisplayInfoStr = userpageDisplayInfoStr;
                _NextMethod = FlipCommand.Userpage_Write;
            }
        }
        #endregion
        #region Erase

        /// <summary>
        /// löscht das komplette Flashmemory
        /// </summary>
        public void EraseFlash()
        {
            lock (_syncObject)
            {
                // _Erase answers NotOpened until Open has reported NoError.
                _NextMethod = FlipCommand.EraseFlash;
            }
        }
        public void DeleteTemplates()
        {
            lock (_syncObject)
            {
                // Fills the template area with 0xFF through a normal write instead of erasing the
                // flash.
                _NextMethod = FlipCommand.DeleteTemplates;
            }
        }
        #endregion
        #region Open old Project
        /// <summary>
        /// Loads the given assembly from the application folder and calls
        /// SyviNix.Legacy.LoadMe by reflection. Any exception (missing file, missing type,
        /// wrong return type) gives false with all outputs null.
        /// </summary>
        public bool OpenOldProject(string legacyDll, string filepath, out byte[] apdInfo, out byte[] irCodes, out byte[] apdKeys, out byte[] apdKeysRem, out byte[] irCodeKeys)
        {
            try
            {
                // The out parameters must be assigned before anything can throw; the catch assigns
                // them again.
                apdInfo = null;
                irCodes = null;
                apdKeys = null;
                apdKeysRem = null;
                irCodeKeys = null;

                // legacyDll is resolved relative to the application folder; a missing or
                // unloadable file throws and ends in the catch.
                Assembly asm = Assembly.LoadFrom(PathFinder.CurrentPath + "\\" + legacyDll);
                Type type = asm.GetType("SyviNix.Legacy");
                object classInstance = Activator.CreateInstance(type);
                System.Reflection.MethodInfo MI1 = type.GetMethod("LoadMe");

                // Reflection writes the out and ref results of LoadMe back into this array, so
                // after the call slots 1 to 5 hold the loaded data; slot 0 stays the file path.
                object[] param = new object[] { filepath, apdInfo, irCodes, apdKeys, apdKeysRem, irCodeKeys };
                object obj = MI1.Invoke(classInstance, param);

                // A null or non-bool return value makes this cast throw, which the catch turns
                // into false.
                bool ret = (bool)obj;
                if (ret)
                {
                    MyDebug.WriteLine("Project opened");
                    // The slots are copied in the same order as the arguments above, so the order
                    // must match the LoadMe parameter list.
                    apdInfo = (byte[])param[1];
                    irCodes = (byte[])param[2];
                    apdKeys = (byte[])param[3];
                    apdKeysRem = (byte[])param[4];
                    irCodeKeys = (byte[])param[5];
                    return true;
                }
                else
                {
                    MyDebug.WriteLine("Project not opened");
                    return false;
                }
            }
            catch (Exception iException)
            {
                MyDebug.WriteLine("Not loaded: " + iException.Message);
                apdInfo = null;
                irCodes = null;
                apdKeys = null;
                apdKeysRem = null;
                irCodeKeys = null;
                return false;
            }


        }
        #endregion
        #region Thread-Routinen
        /// <summary>
        /// stoppt den Thread
        /// </summary>
        public void Dispose()
        {
            lock (_syncObject)
            {
                // The worker reads this flag only at the top of its loop. A command in progress,
                // such as a device wait of up to 20 s, therefore keeps running, and the Join below
                // times out.
                _callMeLoop = false;    //beendet den Thread-Loop
            }
            // Join on a thread that was never started would throw, so that case is skipped.
            if ((_MyThread != null) && (_MyThread.ThreadState != System.Threading.ThreadState.Unstarted))
            {
                try
                {
                    // Join(300) returns false while the worker is still busy. Abort then raises
                    // ThreadAbortException in it, which _ThreadLoop catches, and the second Join
                    // waits without a limit.
                    if (!_MyThread.Join(300))
                    {     //auf das Ende des Thread warten (max. 300ms)
                        _MyThread.Abort();  //Thread-Prozess abschießen
                        _MyThread.Join();
                    }
                }
                catch (Exception)
                {
                } //vielleicht wird ja schon aufgeräumt -> kein Problem
            }
        }

        private void _PollFlip()
        {
            // Reset before any check, so PendingTimeoutCurrentMS counts only this Open.
            _PendingTimeoutCurrent = 0;

            string iErrorString = string.Empty;
            #region java installed?
            // Each failed check raises OnOpen once with its code and returns; these early exits do
            // not close _Options.
            if (!_Options.DetectJava())
            {
                _ErrorEvent(CommError.JavaNotInstalled, string.Empty);
                return;
            }
            #endregion
            #region Flip vorhanden?
            // The first group is checked under the application folder itself; the later groups
            // under _FlipBasePath, which is that folder plus \thirdParty.
            List<string> testList = new List<string>();
            testList.AddRange(new string[]
                {
                    "\\thirdparty\\BootloadHID.jar",
                    "\\thirdparty\\commons-beanutils-1.7.0.jar",
                    "\\thirdparty\\commons-collections-2.1.jar",
                });
            if (!Tools.TestFilesExists(PathFinder.CurrentPath, testList))
            {
                _ErrorEvent(CommError.FlipNotFound, string.Empty);
                return;
            }
            #endregion
            #region Flip-Pfad belegen
            testList.Clear();
            testList.AddRange(new string[]
                {
                    "\\BootloadHID.exe",
                    "\\BootloadHID.jar",
                    "\\driver_x64\\WCID_installer_x86.exe",
                    "\\driver_x86\\WCID_installer_x64.exe",
                    "\\driver_x64\\Dpinst.exe",
                    "\\driver_x86\\Dpinst.exe"
                });
            if (!Tools.TestFilesExists(_FlipBasePath + "\\Flip", testList))
            {
                _ErrorEvent(CommError.FlipNotFound, string.Empty);
                return;
            }
            #endregion

            #region _FlipBasePath2
            testList.Clear();
            testList.AddRange(new string[]
            {
                "\\BootloadHID.exe",
                "\\BootloadHID.jar"
            });
            if (!Tools.TestFilesExists(_FlipBasePath + "\\Flip2", testList))
            {
                _ErrorEvent(CommError.FlipNotFound, string.Empty);
                return;
            }
            #endregion
            #region _FlipBasePath3
            testList.Clear();
            testList.AddRange(new string[]
            {
                "\\BootloadHID.jar",
                "\\driver_x64\\WCID_installer_x64_MC_Config.exe",
                "\\driver_x86\\WCID_installer_x86_MC_Config.exe",
                "\\driver_x64\\Dpinst_MC_Config.exe",
                "\\driver_x86\\Dpinst_MC_Config.exe"
            });
            if (!Tools.TestFilesExists(_FlipBasePath + "\\Flip3", testList))
            {
                _ErrorEvent(CommError.FlipNotFound, string.Empty);
                return;
            }
            #endregion

            #region detect Java-Arch
            // Registry problems stop the open with a matching code; OK and any other status let it
            // continue.
            ProgrammerOptions.RegistryStatus bitEigenschaftenJava = _Options.Detect3264BitWin_and_JavaVersion();

            switch (bitEigenschaftenJava)
            {
                case ProgrammerOptions.RegistryStatus.NoPermission:
                    _ErrorEvent(CommError.RegistryNoPermission, Globalizations.MyExceptionTexts_47);
                    return;
                case ProgrammerOptions.RegistryStatus.ReadOnly:
                    _ErrorEvent(CommError.RegistryReadOnly, Globalizations.MyExceptionTexts_47);
                    return;
                case ProgrammerOptions.RegistryStatus.Error:
                    _ErrorEvent(CommError.RegistryError, Globalizations.MyExceptionTexts_47);
                    return;
                case ProgrammerOptions.RegistryStatus.OK:
                default:
                    break;
            }
            #endregion
            #region detect OS-Bit
            // The same variable is reused for the OS check, which receives _FlipBasePath.
            bitEigenschaftenJava = _Options.Detect3264BitOS(_FlipBasePath);


            switch (bitEigenschaftenJava)
            {
                case ProgrammerOptions.RegistryStatus.NoPermission:
                    _ErrorEvent(CommError.RegistryNoPermission, Globalizations.MyExceptionTexts_31);
                    return;
                case ProgrammerOptions.RegistryStatus.ReadOnly:
                    _ErrorEvent(CommError.RegistryReadOnly, Globalizations.MyExceptionTexts_31);
                    return;
                case ProgrammerOptions.RegistryStatus.Error:
                    _ErrorEvent(CommError.RegistryError, Globalizations.MyExceptionTexts_31);
                    return;
                case ProgrammerOptions.RegistryStatus.OK:
                default:
                    break;
            }
            #endregion

            // Shared limit for the device search and the Flip start. The search sleeps 500 ms per
            // miss and gives up when the counter reaches 20000, which is the 40th miss after about
            // 20 s and 39 Pending events.
            UInt32 maxSize = 20000;     //max size in ms
            UInt32 factor = 500;           //count in ms

            #region warte auf Gerät
            int iCounter = 0;
            ManagementObjectSearcher usbSearcher = null;

            string searchScope = "root\\CIMV2";
            string searchStr = "SELECT * FROM Win32_USBHub";
            // The device is matched by its vendor/product id alone, so it is found on any USB port,
            // hub or PC.
            string searchStr2 = "USB\\VID_16C0&PID_05DF";
            bool found = false;

            do
            {
                // A new WMI query runs on each pass, so a device plugged in during the wait is
                // found on the next pass.
                usbSearcher = new ManagementObjectSearcher(searchScope, searchStr);
                foreach (ManagementObject iManagementObject in usbSearcher.Get())
                {
                    foreach (PropertyData iPropertie in iManagementObject.Properties)
                    {
                        // Only the DeviceID property is compared. The inner break leaves the
                        // property loop and the check below leaves the hub loop.
                        if (iPropertie.Name == "DeviceID" && ((string)iPropertie.Value).StartsWith(searchStr2))
                        {
                            found = true;
                            MyDebug.WriteLine("\t\tdevice found");
                            break;
                        }
                    }
                    if (found)
                        break;
                }
                if (!found)
                {
                    System.Threading.Thread.Sleep((int)factor);
                    iCounter += (int)factor;
                    _PendingTimeoutCurrent += (int)factor;
                    if (iCounter < maxSize)
                    {
                        MyDebug.WriteLine("\t\tdevice wait: " + iCounter);
                        _ErrorEvent(CommError.Pending, string.Empty);
                    }
                    else
                    {
                        MyDebug.WriteLine("\t\tdevice wait: max. Wartezeit für Gerätesuche!");
                        _ErrorEvent(CommError.MRemoteNotConnected, Globalizations.MyExceptionTexts_45);
                        // On this timeout only _Options.Close is called, not _Close, so OnClose is
                        // not raised.
                        _Options.Close();
                        return;
                    }

                }
            } while (!found);


            // The counter restarts for the Flip start, while _PendingTimeoutCurrent keeps adding
            // up across all waits.
            iCounter = 0;

            #endregion

            #region Flip-Javaprozess starten

            IspBridge.FlipStatus func;
            // Flip is started only when it is not running; later Open calls skip straight to
            // ConnectDevice until Close stops Flip and resets _PollFlipFinished.
            if (!_PollFlipFinished)
            {
                do
                {
                    func = flipModule.StartFlip();
                    if (func != IspBridge.FlipStatus.NoError)
                    {
                        // Each failed StartFlip costs two 400 ms sleeps with one Pending event
                        // each. The 50th sleep reaches 20000 and ends the open with Timeout,
                        // during the 25th failed attempt.
                        for (int i = 0; i < 2; i++)
                        {
                            System.Threading.Thread.Sleep(400);
                            iCounter += 400;
                            _PendingTimeoutCurrent += 400;
                            if (iCounter < maxSize)
                            {
                                MyDebug.WriteLine("\t\tF_Module waiting: " + iCounter);
                                _ErrorEvent(CommError.Pending, string.Empty);
                            }
                            else
                            {
                                MyDebug.WriteLine("\t\tF_Module waiting: max. Wartezeit überschritten!");
                                iErrorString = flipModule.returnStringOfError();
                                // _Close runs before the Timeout event, so subscribers see OnClose
                                // first whenever _Options.Close reports OK.
                                _Close();
                                _ErrorEvent(CommError.Timeout, iErrorString);
                                return;
                            }
                        }

                    }
                } while (func != IspBridge.FlipStatus.NoError);
            }

            // Set even if ConnectDevice or a later step fails. _Close resets it only when
            // _CommunicationOpened is true, which is not yet the case on a first open, so the next
            // Open then skips StartFlip.
            _PollFlipFinished = true;
            if (flipModule.ConnectDevice(Globalizations._12345678910) != IspBridge.FlipStatus.NoError)
            {
                iErrorString = flipModule.returnStringOfError();
                _Close();
                _ErrorEvent(CommError.FlipError, iErrorString);
                return;
            }


            #endregion
            #region auf Gerät warten

            // The mode is set once per open, before the device is polled.
            if (flipModule.SetMode(IspBridge.FlipMode.FlipJavaRts) != IspBridge.FlipStatus.NoError)
            {
                iErrorString = flipModule.returnStringOfError();
                _Close();
                _ErrorEvent(CommError.FlipError, iErrorString);
                return;
            }
            // PollDevice has its own limit of 10000 ms with 800 ms sleeps. Sleep 12 brings the
            // counter to 9600 and still raises Pending; sleep 13 reaches 10400 and ends with
            // Timeout, during the 7th failed poll.
            iCounter = 0;
            do
            {
                func = flipModule.PollDevice();
                if (func != IspBridge.FlipStatus.NoError)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        System.Threading.Thread.Sleep(800);
                        iCounter += 800;
                        _PendingTimeoutCurrent += 800;
                        if (iCounter < 10000)
                        {
                            MyDebug.WriteLine("\t\tF_Next waiting: " + iCounter);
                            _ErrorEvent(CommError.Pending, string.Empty);
                        }
                        else
                        {
                            MyDebug.WriteLine("\t\tF_Next waiting: max. Wartezeit überschritten!");
                            iErrorString = flipModule.returnStringOfError();
                            _Close();
                            _ErrorEvent(CommError.Timeout, iErrorString);
                            return;
                        }
                    }

                }
            } while (func != IspBridge.FlipStatus.NoError);

            MyDebug.WriteLine("\t\tF_Next finished! Fullsize: " + _PendingTimeoutCurrent);
            // The only place _CommunicationOpened is set; _Read and _Erase refuse to run until
            // then.
            _CommunicationOpened = true;
            _ErrorEvent(CommError.NoError, string.Empty);
            #endregion
        }

        /// <summary>
        /// Userpage auslesen
        /// </summary>
        private void _ReadUserpage()
        {
            //UserpageDump.hex mit Userpagebereich schreiben -> Daten auslesen
            _Read(IspBridge.FlipMemoryArea.UserPage, StartAddress_UserPage, EndAddress_UserPage, _flipFirmwareFolder);
            MyDebug.WriteLine("\t\tUserpageDump: " + _LastErrorCode + ", " + _LastErrorString);
            // If the block read failed, OnReadUserpage gets both arrays null and the display-info
            // read is skipped.
            if (_Output == null)
            {
                _ErrorEvent(_LastErrorCode, _LastErrorString, null, null);
                return;
            }
            // Keeps the first result, because the next _Read replaces _Output.
            byte[] userpageData = new byte[_Output.Length];
            _Output.CopyTo(userpageData, 0);

            //Userpage-Anzeige-Info auslesen
            _Read(IspBridge.FlipMemoryArea.UserPage, Address_UserPageDisplayInfo, Address_UserPageDisplayInfo, _flipFirmwareFolder);
            MyDebug.WriteLine("\t\tUserpageDump.hex frei: " + _LastErrorCode + ", " + _LastErrorString);

            // The event carries the status of the second read. If only that read failed,
            // userpageData is still passed, with a null display-info array.
            _ErrorEvent(_LastErrorCode, _LastErrorString, userpageData, _Output);

        }
        /// <summary>
        /// APDInfo auslesen
        /// </summary>
        private void _ReadAPDInfo()
        {
            // Each read helper passes one temp file path, which _Read deletes after parsing.
            _Read(IspBridge.FlipMemoryArea.Flash, StartAddress_ApdInfo, EndAddress_ApdInfo, _flipBootloaderFolder);
            MyDebug.WriteLine("\t\tAPDInfo Dump: " + _LastErrorCode + ", " + _LastErrorString);

            // _Output is null on any failure, so subscribers must check the code or the array
            // before use.
            _ErrorEvent(_LastErrorCode, _LastErrorString, _Output);
        }

        /// <summary>
        /// IRCodeAdresses auslesen
        /// </summary>
        private void _ReadIRCodeAdresses()
        {
            _Read(IspBridge.FlipMemoryArea.Flash, StartAddress_IRCodeAddresses, EndAddress_IRCodeAddresses, _flipBootloaderOldFolder);
            MyDebug.WriteLine("\t\tIrCodeAdresses Dump: " + _LastErrorCode + ", " + _LastErrorString);
            // Same pattern: the read result is handed on as it is, null on failure.
            _ErrorEvent2(_LastErrorCode, _LastErrorString, _Output);
        }
        /// <summary>
        /// IRCode auslesen
        /// </summary>
        private void _ReadIRCodes()
        {
            _Read(IspBridge.FlipMemoryArea.Flash, StartAddress_IrCodes, EndAddress_IrCodes, _flipUserpageFolder);
            MyDebug.WriteLine("\t\tIrCodes Dump: " + _LastErrorCode + ", " + _LastErrorString);
            // Same pattern for the 42908-byte IR code area.
            _ErrorEvent5(_LastErrorCode, _LastErrorString, _Output);
        }

        /// <summary>
        /// APDKeys auslesen
        /// </summary>
        private void _ReadAPDKeys()
        {
            _Read(IspBridge.FlipMemoryArea.Flash, StartAddress_ApdKeys, EndAddress_ApdKeys, _flipBootloaderNewFolder);
            MyDebug.WriteLine("\t\tAPD Keys Dump: " + _LastErrorCode + ", " + _LastErrorString);
            // Same pattern for the 1536-byte APDKeys area.
            _ErrorEvent3(_LastErrorCode, _LastErrorString, _Output);
        }

        /// <summary>
        /// ApdRemappedKeys auslesen
        /// </summary>
        private void _ReadAPDRemappedKeys()
        {
            _Read(IspBridge.FlipMemoryArea.Flash, StartAddress_ApdKeysRemapped, EndAddress_ApdKeysRemapped, _flipEraseFolder);
            MyDebug.WriteLine("\t\tAPD remapped Keys Dump: " + _LastErrorCode + ", " + _LastErrorString);
            // Same pattern for the 1536-byte remapped keys area.
            _ErrorEvent4(_LastErrorCode, _LastErrorString, _Output);
        }

        /// <summary>
        /// APDInfo schreiben
        /// </summary>
        private void _WriteAPDInfo()
        {
            // _Write reports FlipError with Flip's message if selecting memory, filling the buffer
            // or programming fails.
            _Write(IspBridge.FlipMemoryArea.Flash, StartAddress_ApdInfo, EndAddress_ApdInfo, _apdInfoStr);
            MyDebug.WriteLine("\t\tAPDInfo Write: " + _LastErrorCode + ", " + _LastErrorString);
            _ErrorEvent2(_LastErrorCode, _LastErrorString);
        }

        /// <summary>
        /// IRCodeAddresses schreiben
        /// </summary>
        private void _WriteIRCodeAddresses()
        {
            // The write covers 0x6A400 to 0x6BC63 with the text queued by WriteIRCodeAddresses.
            _Write(IspBridge.FlipMemoryArea.Flash, StartAddress_IRCodeAddresses, EndAddress_IRCodeAddresses, _irCodeAddressesStr);
            MyDebug.WriteLine("\t\tIrCodeAdresses Write: " + _LastErrorCode + ", " + _LastErrorString);
            _ErrorEvent3(_LastErrorCode, _LastErrorString);
        }
        /// <summary>
        /// IRCodes schreiben
        /// </summary>
        private void _WriteIRCodes()
        {
            // The write covers 0x6BC64 to 0x763FF with the text queued by WriteIRCodes.
            _Write(IspBridge.FlipMemoryArea.Flash, StartAddress_IrCodes, EndAddress_IrCodes, _irCodesStr);
            MyDebug.WriteLine("\t\tIrCodes Write: " + _LastErrorCode + ", " + _LastErrorString);
            _ErrorEvent4(_LastErrorCode, _LastErrorString);
        }

        /// <summary>
        /// APDKeys schreiben
        /// </summary>
        private void _WriteAPDKeys()
        {
            // The write covers 0x7F400 to 0x7F9FF with the text queued by WriteAPDKeys.
            _Write(IspBridge.FlipMemoryArea.Flash, StartAddress_ApdKeys, EndAddress_ApdKeys, _apdKeysStr);
            MyDebug.WriteLine("\t\tAPD Keys Write: " + _LastErrorCode + ", " + _LastErrorString);
            _ErrorEvent5(_LastErrorCode, _LastErrorString);
        }

        /// <summary>
        /// ApdRemappedKeys schreiben
        /// </summary>
        private void _WriteAPDRemappedKeys()
        {
            // The write covers 0x69E00 to 0x6A3FF with the text queued by WriteAPDRemappedKeys.
            _Write(IspBridge.FlipMemoryArea.Flash, StartAddress_ApdKeysRemapped, EndAddress_ApdKeysRemapped, _apdRemappedKeysStr);
            MyDebug.WriteLine("\t\tAPD Remapped Keys Write: " + _LastErrorCode + ", " + _LastErrorString);
            _ErrorEvent6(_LastErrorCode, _LastErrorString);
        }

        private void _EraseFlash()
        {
            // Gives NotOpened when Open has not yet succeeded; otherwise the result of Flip's
            // erase of the flash area.
            _Erase();
            MyDebug.WriteLine("\t\tFlash wurde gelöscht: " + _LastErrorCode + ", " + _LastErrorString);
            _ErrorEvent8(_LastErrorCode, _LastErrorString);
        }

        private void _Userpage_Write()
        {
            //programmiere die Userpage
            _Write(IspBridge.FlipMemoryArea.UserPage, StartAddress_UserPage, EndAddress_UserPage, _userpageStr);
            MyDebug.WriteLine("\t\tUserpage Write: " + _LastErrorCode + ", " + _LastErrorString);

            // The display-info cell is written only after the main block succeeded, so a failure
            // raises OnWriteUserpage once with the first error.
            if (_LastErrorCode != CommError.NoError)
            {
                _ErrorEvent10(_LastErrorCode, _LastErrorString);
                return;
            }
            //programmiere die DisplayInfo-Zelle
            _Write(IspBridge.FlipMemoryArea.UserPage, Address_UserPageDisplayInfo, Address_UserPageDisplayInfo, _userpageDisplayInfoStr);
            MyDebug.WriteLine("\t\tUserpageDisplayInfo Write: " + _LastErrorCode + ", " + _LastErrorString);
            // On success of the first write, this is the only OnWriteUserpage event of the
            // command.
            _ErrorEvent10(_LastErrorCode, _LastErrorString);

        }

        /// <summary>
        /// Vorlagen Bereich löschen
        /// </summary>
        private void _DeleteTemplates()
        {
            //bereite Vorlagen-Bereich vor
            System.Text.StringBuilder iSB = new System.Text.StringBuilder();
            iSB.Clear();

            // 36863 + 1 = 36864 bytes, each added as "FF", so the text is 73728 characters long
            // and covers 0x76400 to 0x7F3FF inclusive.
            uint numberOfBytes = Size_TemplateArea + 1;
            for (uint i = 0; i < numberOfBytes; i++)
            {
                iSB.Append("FF");
            }

            //schreibe die Templates
            _Write(IspBridge.FlipMemoryArea.Flash, StartAddress_TemplateArea, EndAddress_TemplateArea, iSB.ToString());
            MyDebug.WriteLine("\t\tTemplates Write: " + _LastErrorCode + ", " + _LastErrorString);
            // Subscribers of OnDeleteTemplates receive the result of this single write.
            _WriteProjektOnDevice(_LastErrorCode, _LastErrorString);
        }

        private void _WriteFirmware()
        {
            //Writes the firmware. The firmware is saved in "_firmwareData" variable
            int writeTransferSize = 16384;
            // The block buffer is allocated once at the full 16384 bytes and refilled by
            // Array.Copy on each pass.
            byte[] lineData = new byte[writeTransferSize];

            bool reducedSize = false;
            // iAddress walks the device flash from 0x8000; backwardAddress is the matching offset
            // into _firmwareData, always iAddress - 0x8000.
            UInt32 iAddress = StartAddress_FlashMemory;
            UInt32 backwardAddress = 0;
            do
            {
                // Worked example: after 24 full blocks iAddress is 32768 + 24 * 16384 = 425984,
                // and 433663 - 425984 = 7679 < 16384. The last block is therefore 7680 bytes, and
                // 24 * 16384 + 7680 = 400896.
                if ((EndAddress_FlashMemory - iAddress) < writeTransferSize)
                {
                    // The shortened size is 433663 (EndAddress_FlashMemory) minus the current
                    // address plus one, so the block written here ends at the end address.
                    writeTransferSize = (int)(433663 - iAddress + 1);
                    reducedSize = true;
                }

                //Daten kopieren

                Array.Copy(_firmwareData, backwardAddress, lineData, 0, writeTransferSize);
                string dataString = Tools.ByteArrayToString(lineData);

                // The end address is inclusive, iAddress + size - 1; for the first block that is
                // 32768 to 49151.
                _Write(IspBridge.FlipMemoryArea.Flash, iAddress, (UInt32)(iAddress + writeTransferSize - 1), dataString);

                //testen, ob fehlerhafte Rückmeldung kam
                if (_LastErrorCode != CommError.NoError)
                {
                    // A failed block reports its device address and the flash end address. Setting
                    // reducedSize stops the loop, so no later block is tried.
                    _ErrorEvent9(_LastErrorCode, _LastErrorString, iAddress, EndAddress_FlashMemory);
                    reducedSize = true;
                }
                else
                {
                    // Progress passes the offset where this block started, with 400895 as the last
                    // offset; the final, shorter block reports NoError instead of Pending.
                    if (!reducedSize)
                        _ErrorEvent9(CommError.Pending, _LastErrorString, backwardAddress, 400895);
                    else
                        _ErrorEvent9(CommError.NoError, _LastErrorString, backwardAddress, 400895);
                }
                MyDebug.WriteLine("\t\tFirmware Write: reducedSize=" + reducedSize + ", " +
                    "\t Write at 0x" + iAddress.ToString(CMDLineInterpreter.Hex) + "\t" +
                    "\t Error=" + _LastErrorCode + "\t" +
                    "\t Output=" + _LastErrorString);
                // Both counters advance by the same amount, keeping backwardAddress equal to
                // iAddress - 0x8000.
                backwardAddress += (UInt32)writeTransferSize;
                iAddress += (uint)writeTransferSize;
            } while (!reducedSize);
        }



        /// <summary>
        /// Schleife des Threads, arbeitet die angeforderten Befehle ab
        /// </summary>
        private void _ThreadLoop()
        {
            try
            {
                // The bridge is created on the worker, so every Flip call runs on this one thread,
                // one command at a time.
                flipModule = new IspBridge();
                bool callMeLoop = true;
                while (true)
                {
                    //prüfe, ob ein Befehl ansteht
                    FlipCommand method;
                    // Taking and clearing the slot in one lock makes each queued command run once.
                    // A command queued while another runs waits for the next turn.
                    lock (_syncObject)
                    {
                        callMeLoop = _callMeLoop;
                        method = _NextMethod;
                        _NextMethod = FlipCommand.NULL;
                    }
                    // The stop flag is checked before the command, so a command taken in the same
                    // turn as Dispose is dropped.
                    if (!callMeLoop)
                        return;

                    // An exception of an event subscriber ends only this command, not the thread.
                    try
                    {
                        switch (method)
                        {
                            case FlipCommand.NULL:
                                // Idle polling every 30 ms; a new command waits at most that long
                                // once no other command is running.
                                Thread.Sleep(30);
                                break;
                            case FlipCommand.PollFlip:
                                MyDebug.WriteLine("_PollFlip");
                                _PollFlip();
                                break;
                            case FlipCommand.Userpage_Read:
                                _ReadUserpage();
                                break;
                            case FlipCommand.APDInfo_Read:
                                _ReadAPDInfo();
                                break;
                            case FlipCommand.IRCodeAdresses_Read:
                                _ReadIRCodeAdresses();
                                break;
                            case FlipCommand.IRCodes_Read:
                                _ReadIRCodes();
                                break;
                            case FlipCommand.APDKeys_Read:
                                _ReadAPDKeys();
                                break;
                            case FlipCommand.APDRemappedKeys_Read:
                                _ReadAPDRemappedKeys();
                                break;
                            case FlipCommand.APDInfo_Write:
                                _WriteAPDInfo();
                                break;
                            case FlipCommand.IRCodeAdresses_Write:
                                _WriteIRCodeAddresses();
                                break;
                            case FlipCommand.IRCodes_Write:
                                _WriteIRCodes();
                                break;
                            case FlipCommand.APDKeys_Write:
                                _WriteAPDKeys();
                                break;
                            case FlipCommand.APDRemappedKeys_Write:
                                _WriteAPDRemappedKeys();
                                break;
                            case FlipCommand.EraseFlash:
                                _EraseFlash();
                                break;
                            case FlipCommand.Userpage_Write:
                                _Userpage_Write();
                                break;
                            case FlipCommand.DeleteTemplates:
                                _DeleteTemplates();
                                break;
                            case FlipCommand.StopFlip:
                                MyDebug.WriteLine("_StopFlip");
                                _Close();
                                break;
                            case FlipCommand.WriteFirmware:
                                MyDebug.WriteLine("_WriteFirmware");
                                _WriteFirmware();
                                break;
                        }
                    }
                    catch (Exception iException)
                    {
                        // Only logged. Events already raised by the command stand, but no further
                        // event follows for it.
                        MyDebug.WriteLine(method + ": " + iException.Message);
                    }
                }
            }
            catch (ThreadAbortException)
            {
                //der Thread wurde von außen abgeschossen, deswegen eine Fehlermeldung abfangen
            }

        }
        #endregion
        #region private Read / Write


        /// <summary>
        /// liest Daten in Flip aus und wird an die rufende Methode zurück gegeben
        /// </summary>
        /// <param name="memoryArea"></param>
        /// <param name="startPos"></param>
        /// <param name="endPos"></param>
        /// <param name="filepath"></param>
        private void _Read(IspBridge.FlipMemoryArea memoryArea, UInt32 startPos, UInt32 endPos, string filepath)
        {
            // Results are reset first, so a stale _Output from an earlier read is never reported
            // for this one.
            _LastErrorCode = CommError.NoError;
            _LastErrorString = string.Empty;
            _Output = null;

            if (!_CommunicationOpened)
            {
                _LastErrorCode = CommError.NotOpened;
                // NotOpened leaves Flip untouched; the text is a localized message.
                _LastErrorString = Globalizations.MyExceptionTexts_53;
                _Output = null;
                return;
            }

            //Speicherbereich wählen
            if (flipModule.SelectMemory(memoryArea) != IspBridge.FlipStatus.NoError)
            {
                _LastErrorString = flipModule.returnStringOfError();
                _LastErrorCode = CommError.FlipError;
                _Output = null;
                return;
            }


            //lese aus
            if (flipModule.ReadToFile(startPos, endPos, filepath) != IspBridge.FlipStatus.NoError)
            {
                _LastErrorString = flipModule.returnStringOfError();
                _LastErrorCode = CommError.FlipError;
                _Output = null;
                return;
            }

            //öffne die Output.hex und hole die Daten

            _protokolliereOutput(filepath, out _Output);
            //Datei löschen
            try
            {
                // A failed delete is ignored and does not change the result already stored by
                // _protokolliereOutput.
                File.Delete(filepath);
            }
            catch (Exception) { }
        }


        /// <summary>
        /// schreibt Daten ins Gerät
        /// </summary>
        /// <param name="memoryArea"></param>
        /// <param name="startPos"></param>
        /// <param name="endPos"></param>
        /// <param name="dataString"></param>
        private void _Write(IspBridge.FlipMemoryArea memoryArea, UInt32 startPos, UInt32 endPos, string dataString)
        {
            // Unlike _Read and _Erase, this method does not check _CommunicationOpened; the three
            // Flip steps decide the result.
            _LastErrorCode = CommError.NoError;
            _LastErrorString = string.Empty;

            //Speicherbereich wählen
            if (flipModule.SelectMemory(memoryArea) != IspBridge.FlipStatus.NoError)
            {
                _LastErrorString = flipModule.returnStringOfError();
                _LastErrorCode = CommError.FlipError;
                return;
            }
            //bearbeite die notwendigen Daten: Daten in den Speicher schreiben
            if (flipModule.FillBuffer(startPos, endPos, dataString) != IspBridge.FlipStatus.NoError)
            {
                _LastErrorString = flipModule.returnStringOfError();
                _LastErrorCode = CommError.FlipError;
                return;
            }
            //Daten schreiben
            if (flipModule.ProgramDevice() != IspBridge.FlipStatus.NoError)
            {
                _LastErrorString = flipModule.returnStringOfError();
                _LastErrorCode = CommError.FlipError;
                return;
            }

            // Set again at the end, so success always leaves NoError with an empty message.
            _LastErrorString = string.Empty;
            _LastErrorCode = CommError.NoError;
        }

        /// <summary>
        /// löscht den Flash-Speicher des Geräts
        /// </summary>
        private void _Erase()
        {
            _LastErrorCode = CommError.NoError;
            _LastErrorString = string.Empty;

            if (!_CommunicationOpened)
            {
                _LastErrorCode = CommError.NotOpened;
                _LastErrorString = Globalizations.MyExceptionTexts_53;
                return;
            }

            // The flash area is selected before erasing; the userpage is not touched here.
            if (flipModule.SelectMemory(IspBridge.FlipMemoryArea.Flash) != IspBridge.FlipStatus.NoError)
            {
                _LastErrorString = flipModule.returnStringOfError();
                _LastErrorCode = CommError.FlipError;
                return;
            }
            if (flipModule.EraseDevice() != IspBridge.FlipStatus.NoError)
            {
                _LastErrorString = flipModule.returnStringOfError();
                _LastErrorCode = CommError.FlipError;
            }
        }

        private void _Close()
        {
            // Flip is stopped only when the link was fully opened; then the link counts as closed and
            // the next Open starts Flip again. OnClose is raised only when closing the options
            // returns OK.
            if (_CommunicationOpened)
            {
                // The bridge is stopped first; the flags are then cleared so the next Open starts
                // Flip again.
                flipModule.StopFlip();
                _CommunicationOpened = false;
                _PollFlipFinished = false;
            }
            // _Options.Close runs whether or not the link was open.
            if (_Options.Close() != ProgrammerOptions.RegistryStatus.OK)
            {
                return;
            }
            _ErrorEvent();
        }
        #endregion
        #region private Read File
        /// <summary>
        /// liest den kompletten Inhalt einer Datei aus.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="lineData">gibt die Rohdaten nach dem Einlesen zurück.</param>
        private void _protokolliereOutput(string filename, out byte[] lineData)
        {
            List<string> fileContent = new List<string>();
            lineData = null;
            try
            {
                // The whole file is read line by line into a list, which
                // IntelHex.GetDataOfCompleteHexfile then turns into one byte array.
                using (StreamReader iSR = new StreamReader(filename))
                {
                    string line;
                    while ((line = iSR.ReadLine()) != null)
                    {
                        fileContent.Add(line);
                    }
                }
                lineData = IntelHex.GetDataOfCompleteHexfile(fileContent);

                // On success the status is set to NoError here, after _Read set it. Any exception
                // from opening, reading or parsing instead gives ParsingData with the exception
                // message and null data.
                _LastErrorCode = CommError.NoError;
                _LastErrorString = string.Empty;
            }
            catch (Exception iEx)
            {
                lineData = null;
                _LastErrorCode = CommError.ParsingData;
                _LastErrorString = iEx.Message;
                MyDebug.WriteLine(iEx.Message);
            }
        }
        #endregion
    }
}
