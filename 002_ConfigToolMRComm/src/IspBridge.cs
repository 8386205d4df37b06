internal sealed partial class IspBridge
{
    /// <summary>
    /// Starts at zero until assigned. Being uint, it can be passed directly to the native range
    /// calls below, which all take their start address as uint.
    /// </summary>
    private uint startAddress;
    /// <summary>
    /// Starts at zero until assigned. Because the native methods are static, this field is not
    /// passed to them automatically, even though their end-address parameters share its name.
    /// </summary>
    private uint endAddress;
    /// <summary>
    /// Each declaration below binds a method to an export of AtJniIsp.dll by its EntryPoint string,
    /// so the C# name can differ from the export in casing and prefix. The DLL is loaded on the
    /// first call. A missing library or export shows up then as DllNotFoundException or
    /// EntryPointNotFoundException, not when the class is created. Since the class is sealed,
    /// protected makes these reachable only from inside it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispInit")]
    protected extern static int IspInit();
    /// <summary>
    /// A separate export from the one above. It takes no arguments and hands its int result back
    /// unchanged.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispInitNoCheck")]
    protected extern static int IspInitNoCheck();
    /// <summary>
    /// No CharSet is given, so string arguments here and below use the DllImport default, ANSI,
    /// when they are copied to native memory.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispSelectDevice")]
    protected extern static int IspSelectDevice(string deviceName);
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispSelectCommHardware")]
    protected extern static int IspSelectCommHardware(int hardware);
    /// <summary>
    /// The port name is passed as ANSI text. The baud rate is passed as a 64-bit unsigned value,
    /// because ulong is 64 bits on every platform.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispOpenRs232Port")]
    protected extern static int IspOpenRs232Port(string portName, ulong baudRate);
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispSyncTarget")]
    protected extern static int IspSyncTarget();
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispParseHexFile")]
    protected extern static int IspParseHexFile(string fileName);
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispParseElfFile")]
    protected extern static int IspParseElfFile(string fileName);
    /// <summary>
    /// The uint start and end addresses and the int mode are passed as they are. Nothing here
    /// checks that the start is not above the end.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispWriteHexFile")]
    protected extern static int IspWriteHexFile(uint startAddress, uint endAddress, string fileName, int mode);
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispBlankCheckMemory")]
    protected extern static int IspBlankCheckMemory();
    /// <summary>
    /// Takes an explicit uint address pair, unlike the parameterless blank check above.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispBlankCheckAddrRange")]
    protected extern static int IspBlankCheckAddrRange(uint startAddress, uint endAddress);
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispProgramDevice")]
    protected extern static int IspProgramDevice();
    /// <summary>
    /// Pairs an address range with a file name and an int mode, in the same order as the hex-file
    /// write above.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispReadAddrRange")]
    protected extern static int IspReadAddrRange(uint startAddress, uint endAddress, string fileName, int mode);
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispReadDevice")]
    protected extern static int IspReadDevice(uint startAddress, uint endAddress);
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispVerifyDevice")]
    protected extern static int IspVerifyDevice(uint startAddress, uint endAddress);
    /// <summary>
    /// No SetLastError is set on any of these imports, so Marshal.GetLastWin32Error does not
    /// reflect them. Status comes back only through their int results or this export.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispGetLastError")]
    protected extern static int IspGetLastError();
    /// <summary>
    /// Declared void, so the caller gets no status from this call.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispExit")]
    protected extern static void IspExit();
    /// <summary>
    /// Returns the progress as an int. It is paired with the reset export below, which also returns
    /// nothing.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispGetTaskCompletionPercent")]
    protected extern static int IspGetTaskCompletionPercent();
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispResetTaskCompletionPercent")]
    protected extern static void IspResetTaskCompletionPercent();
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispUpdateCmdsIds")]
    protected extern static int IspUpdateCmdsIds(int id);
    /// <summary>
    /// Takes three ints for channel, baud rate and mode, unlike the serial open above, which uses a
    /// string port and a 64-bit rate.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispOpenCanPort")]
    protected extern static int IspOpenCanPort(int channel, int baudRate, int mode);
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispOpenUsbPort")]
    protected extern static int IspOpenUsbPort();
    /// <summary>
    /// The node is marshaled as a single byte, so only values 0 to 255 can be passed.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispSelectCanNode")]
    protected extern static int IspSelectCanNode(byte node);
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispSelectMemory")]
    protected extern static int IspSelectMemory(int memory);
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispEraseDevice")]
    protected extern static int IspEraseDevice();
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispGetDeviceIndex")]
    protected extern static int IspGetDeviceIndex(string deviceName);
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispDataLog")]
    protected extern static void IspDataLog(string message);
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispSetDebugMode")]
    protected extern static void IspSetDebugMode(int mode);
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispExecCmd")]
    protected extern static int IspExecCmd(string command);
    /// <summary>
    /// The native result is marshaled into a managed string. Callers get a new string object, not
    /// the native buffer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispGetLastResult")]
    protected extern static string IspGetLastResult();
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispGetMemorySize")]
    protected extern static int IspGetMemorySize();
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispReadSignatureBytes")]
    protected extern static int IspReadSignatureBytes();
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispReadSpecialByte")]
    protected extern static int IspReadSpecialByte(int index);
    /// <summary>
    /// The fill value is passed as text, not as a number, together with the uint address pair.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispFillBufferAddrRange")]
    protected extern static int IspFillBufferAddrRange(uint startAddress, uint endAddress, string value);
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispProgramAddrRange")]
    protected extern static int IspProgramAddrRange(uint startAddress, uint endAddress, int mode);
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "flipReadDevice")]
    protected extern static int FlipReadDevice(uint startAddress, uint endAddress);
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "flipVerifyDevice")]
    protected extern static int FlipVerifyDevice(uint startAddress, uint endAddress);
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispSetSecurityLevel")]
    protected extern static int IspSetSecurityLevel(int level);
    /// <summary>
    /// The high and low parts come from two separate exports, each returned as its own int. Nothing
    /// here combines them.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispGetBufferAddrHi")]
    protected extern static int IspGetBufferAddrHi();
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispGetBufferAddrLo")]
    protected extern static int IspGetBufferAddrLo();
    /// <summary>
    /// Five arguments are passed in order: an int memory selector, a uint address, a 64-bit long
    /// value, a one-byte step and a text string.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispSerialize")]
    protected extern static int IspSerialize(int memory, uint address, long value, byte step, string text);
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispEnableFuseBit")]
    protected extern static int IspEnableFuseBit(int bit);
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispDisableFuseBit")]
    protected extern static int IspDisableFuseBit(int bit);
    /// <summary>
    /// The index is an int, while the value is marshaled as a single byte.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispWriteSpecialbyte")]
    protected extern static int IspWriteSpecialbyte(int index, byte value);
    /// <summary>
    /// Like IspGetLastResult, the native text is marshaled into a managed string.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispGetLastErrorMssg")]
    protected extern static string IspGetLastErrorMssg();
    /// <summary>
    /// Takes the int index of a message and returns its text as a managed string.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispGetErrorMssgFromIdx")]
    protected extern static string IspGetErrorMssgFromIdx(int index);
    /// <summary>
    /// This export and the three after it take no arguments and each return an int. Each RTS or DTR
    /// level has its own export, with no parameter to choose the level.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispSetRtsLow")]
    protected extern static int IspSetRtsLow();
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispSetRtsHigh")]
    protected extern static int IspSetRtsHigh();
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispSetDtrHigh")]
    protected extern static int IspSetDtrHigh();
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispSetDtrLow")]
    protected extern static int IspSetDtrLow();
    /// <summary>
    /// Both the mode and the value are plain ints passed unchanged.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispSetAutoIsp")]
    protected extern static int IspSetAutoIsp(int mode, int value);
    /// <summary>
    /// The mode is passed as an int and the address as a uint.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispEnterAppliMode")]
    protected extern static int IspEnterAppliMode(int mode, uint address);
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispInitOcd")]
    protected extern static int IspInitOcd(string name);
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispExitOcdProgrammer")]
    protected extern static void IspExitOcdProgrammer();
    /// <summary>
    /// Takes a path string and returns nothing, as the exit export above does.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispStartOcdProgrammer")]
    protected extern static void IspStartOcdProgrammer(string path);
    /// <summary>
    /// Takes no arguments and returns an int status.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("AtJniIsp.dll", EntryPoint = "ispRandomizeBuffer")]
    protected extern static int IspRandomizeBuffer();
    /// <summary>
    /// Starts as an empty string rather than null, so it can be read or concatenated before its
    /// first assignment without a null check.
    /// </summary>
    string message = string.Empty;
}
