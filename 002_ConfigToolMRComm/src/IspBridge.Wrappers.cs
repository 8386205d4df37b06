/// <summary>
/// The managed wrappers MRComm calls. Each one calls the native entry points of AtJniIsp.dll
/// declared in IspBridge.cs; a native result of 0 means success, any other value an error whose
/// text returnStringOfError() fetches.
/// </summary>
internal sealed partial class IspBridge
{
    /// <summary>
    /// Result of a Flip call.
    /// </summary>
    internal enum FlipStatus
    {
        /// <summary>
        /// Flip meldet Erfolg (0)
        /// </summary>
        NoError = 0,
        /// <summary>
        /// Flip meldet einen Fehler (jeder andere Wert)
        /// </summary>
        Error,
    }

    /// <summary>
    /// Kommunikations-Hardware, über die Flip das Gerät erreicht (ispSelectCommHardware)
    /// </summary>
    internal enum FlipMode
    {
        FlipJavaRts = 0,
    }

    /// <summary>
    /// Speicherbereich des Geräts (ispSelectMemory)
    /// </summary>
    internal enum FlipMemoryArea
    {
        Flash = 0,
        UserPage = 1,
    }

    private static FlipStatus ToStatus(int result)
    {
        return result == 0 ? FlipStatus.NoError : FlipStatus.Error;
    }

    /// <summary>
    /// Flip starten
    /// </summary>
    public FlipStatus StartFlip()
    {
        return ToStatus(IspInit());
    }

    /// <summary>
    /// Gerätetyp wählen
    /// </summary>
    public FlipStatus ConnectDevice(string deviceName)
    {
        return ToStatus(IspSelectDevice(deviceName));
    }

    /// <summary>
    /// Kommunikations-Hardware wählen
    /// </summary>
    public FlipStatus SetMode(FlipMode mode)
    {
        return ToStatus(IspSelectCommHardware((int)mode));
    }

    /// <summary>
    /// Verbindung zum Gerät über USB öffnen; scheitert, solange kein Gerät antwortet
    /// </summary>
    public FlipStatus PollDevice()
    {
        return ToStatus(IspOpenUsbPort());
    }

    public FlipStatus SelectMemory(FlipMemoryArea memoryArea)
    {
        return ToStatus(IspSelectMemory((int)memoryArea));
    }

    /// <summary>
    /// liest den Adressbereich (inkl. Endadresse) des gewählten Speichers als Intel-Hex-Datei aus
    /// </summary>
    public FlipStatus ReadToFile(uint startAddress, uint endAddress, string fileName)
    {
        return ToStatus(IspReadAddrRange(startAddress, endAddress, fileName, 0));
    }

    /// <summary>
    /// füllt den Puffer im Adressbereich (inkl. Endadresse) mit den Bytes des Hex-Strings
    /// </summary>
    public FlipStatus FillBuffer(uint startAddress, uint endAddress, string hexData)
    {
        return ToStatus(IspFillBufferAddrRange(startAddress, endAddress, hexData));
    }

    /// <summary>
    /// schreibt den zuletzt gefüllten Puffer ins Gerät
    /// </summary>
    public FlipStatus ProgramDevice()
    {
        return ToStatus(IspProgramDevice());
    }

    /// <summary>
    /// löscht den gewählten Speicher
    /// </summary>
    public FlipStatus EraseDevice()
    {
        return ToStatus(IspEraseDevice());
    }

    /// <summary>
    /// Flip beenden
    /// </summary>
    public void StopFlip()
    {
        IspExit();
    }

    /// <summary>
    /// Text des letzten Flip-Fehlers
    /// </summary>
    public string returnStringOfError()
    {
        message = IspGetLastErrorMssg();
        return message;
    }
}
