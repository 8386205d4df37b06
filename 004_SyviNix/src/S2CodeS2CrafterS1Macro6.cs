internal static partial class CallerVerifier {
    private static int seed;
    private static byte[] primaryData;
    private static short marker;
    private static CallerVerifier.IntStringTable stringCache;
    private static byte[] secondaryData;
    private static int offset;
    private static CallerVerifier.CallerKind callerKind;
    private static int position;
    private static CallerVerifier.BinaryStreamReader reader;
    /// <summary>
    /// Runs once, when the type is first touched. It finds the method that triggered
    /// initialization, sorts that method's declaring type into one of four cases, and folds a
    /// constant for that case into hash. The result is then added into seed. The stack walk depends
    /// on this initializer having its own frame, which is why inlining is turned off.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static CallerVerifier() {
        int frameIndex, mixB;
        System.Reflection.MethodBase callerMethod;
        System.Diagnostics.StackTrace trace;
        int hash;
        // mixA and mixB are fixed, so every hash term depends only on which branches run, not on
        // any input data.
        int mixA = 702989579;
        mixB = 1149630246 + mixA;
        // Capacity 2 doubles to 4, and the IntStringTable constructor rounds that up to its
        // minimum of 16 buckets.
        stringCache = new CallerVerifier.IntStringTable(2);
        frameIndex = 1;
        // Skipping one frame drops the initializer's own frame, and false skips file and line
        // lookup. frameIndex then returns to 0, so GetFrame picks the caller. GetFrame gives null
        // if the stack has no such frame, and the next lines allow for that.
        trace = new System.Diagnostics.StackTrace(frameIndex, false);
        frameIndex--;
        System.Diagnostics.StackFrame frame = trace.GetFrame(frameIndex);
        // The prefix chains are plain integer arithmetic: -~x is x + 1, ~-x is x - 1, and ~~x is
        // x.
        hash = -~~-~-~-~-~(1923722870 - mixA ^ mixB) ^ -~-~~-(-~~(mixA + 1425154273 + mixB));
        callerMethod = frame == null ? null : frame.GetMethod();
        if (frame != null) {
            hash ^= -~-~~-(-~~(-1391361733 - mixA ^ mixB));
        }
        System.Type callerType = callerMethod == null ? null : callerMethod.DeclaringType;
        // This comparison comes first and works when callerType is null. The null branch must come
        // before the Assembly branch, because reading .Assembly on null would throw.
        if (callerType == typeof(System.RuntimeMethodHandle)) {
            callerKind = CallerVerifier.CallerKind.RuntimeHandle | callerKind;
            // frameIndex is 0 by this point, so adding it changes nothing.
            hash ^= mixA + 1739358699 + mixB + frameIndex;
        } else if (callerType == null) {
            callerKind |= CallerVerifier.CallerKind.Unknown;
            hash ^= ~-(-~~-~-~((mixA ^ 1200287347) - mixB));
        } else if (callerType.Assembly != typeof(CallerVerifier).Assembly) {
            callerKind |= CallerVerifier.CallerKind.ExternalAssembly;
            hash ^= -425428029 - mixA + mixB;
        } else {
            callerKind = CallerVerifier.CallerKind.SameAssembly | callerKind;
            hash ^= -~-~~-(-~~-~(mixA + 1149606210 - mixB)) - frameIndex;
        }
        // seed is still at its default of zero, so after this line it equals hash.
        seed = hash + seed;
    }
    /// <summary>
    /// Reads little-endian integers from a stream through a 4-byte scratch buffer. Its byte order
    /// is the reverse of the big-endian conv helpers below.
    /// </summary>
    private sealed class BinaryStreamReader {
        private System.IO.Stream stream;
        private byte[] buffer;
        public BinaryStreamReader(System.IO.Stream input) {
            stream = input;
            buffer = new byte[4];
        }
        public System.IO.Stream GetBaseStream() {
            return stream;
        }
        /// <summary>
        /// Byte 0 is the low byte, so the stream bytes 0x34, 0x12 give 0x1234.
        /// </summary>
        public short ReadInt16() {
            FillBuffer(2);
            return (short)(buffer[0] | buffer[1] << 8);
        }
        public int ReadInt32() {
            FillBuffer(4);
            // Byte 3 moves into the sign bit, so the bytes 01 00 00 80 give a negative int.
            return buffer[0] | buffer[1] << 8 | buffer[2] << 16 | buffer[3] << 24;
        }
        private void ThrowEndOfStream() {
            throw new System.IO.EndOfStreamException();
        }
        /// <summary>
        /// length must not exceed the 4-byte buffer. A one-byte request uses ReadByte, which
        /// returns -1 at end of stream. Longer requests loop, because Stream.Read may return fewer
        /// bytes than asked. A read of 0 before the buffer is full raises EndOfStreamException, so
        /// a caller never sees a half-filled value.
        /// </summary>
        private void FillBuffer(int length) {
            int total = 0;
            int read = 0;
            if (length == 1) {
                read = stream.ReadByte();
                if (read == -1) {
                    ThrowEndOfStream();
                }
                buffer[0] = (byte)read;
                return;
            }
            do {
                read = stream.Read(buffer, total, length - total);
                if (read == 0) {
                    ThrowEndOfStream();
                }
                total += read;
            } while (total < length);
        }
        /// <summary>
        /// The field is cleared before Close, so a second Dispose finds null and does nothing.
        /// </summary>
        public void Dispose() {
            System.IO.Stream current = stream;
            stream = null;
            if (current != null) {
                current.Close();
            }
            buffer = null;
        }
        /// <summary>
        /// Unlike FillBuffer, running out of data is not an error here; the array comes back
        /// shorter. Asking for 10 bytes from a stream holding 6: the first Read returns 6, the next
        /// returns 0, the loop breaks, and a 6-byte copy is returned. A length of 0 returns an
        /// empty array.
        /// </summary>
        public byte[] ReadBytes(int length) {
            if (length < 0) {
                throw new System.ArgumentOutOfRangeException();
            }
            byte[] result = new byte[length];
            int total = 0;
            do {
                // length counts down as bytes arrive, so each Read asks only for the bytes still
                // missing, starting at offset total.
                int read = stream.Read(result, total, length);
                if (read == 0) {
                    break;
                }
                total += read;
                length -= read;
            } while (length > 0);
            if (total != result.Length) {
                byte[] trimmed = new byte[total];
                System.Buffer.BlockCopy(result, 0, trimmed, 0, total);
                result = trimmed;
            }
            return result;
        }
    }
    /// <summary>
    /// An int-keyed string map using open addressing with linear probing. The bucket count is
    /// always a power of two, so key &amp; (size - 1) gives the home slot, and a null Value marks a
    /// free slot. Entries are never removed.
    /// </summary>
    internal sealed class IntStringTable {
        private CallerVerifier.IntStringTable.Bucket[] buckets;
        private int count;
        public IntStringTable() {
            buckets = new CallerVerifier.IntStringTable.Bucket[16];
        }
        /// <summary>
        /// Doubles the requested capacity, then takes the smallest power of two no lower than 16
        /// that covers it. For example, 20 becomes 40 and then 64. If the shifting overflows to a
        /// negative size, the loop stops and the size falls back to 16.
        /// </summary>
        public IntStringTable(int capacity) {
            int size = 16;
            capacity <<= 1;
            for (; size < capacity && size > 0; size <<= 1) {
            }
            if (size < 0) {
                size = 16;
            }
            buckets = new CallerVerifier.IntStringTable.Bucket[size];
        }
        public int GetCount() {
            return count;
        }
        /// <summary>
        /// Doubles the bucket array and re-inserts each occupied slot, probing from its new home
        /// slot. count is rebuilt from the entries actually copied. If doubling overflows, the old
        /// table is kept as it is.
        /// </summary>
        private void Grow() {
            CallerVerifier.IntStringTable.Bucket[] oldBuckets = buckets;
            int oldSize = oldBuckets.Length;
            int newSize = oldSize * 2;
            if (newSize <= 0) {
                return;
            }
            CallerVerifier.IntStringTable.Bucket[] newBuckets = new CallerVerifier.IntStringTable.Bucket[newSize];
            int newCount = 0;
            for (int i = 0; i < oldSize; i++) {
                string value = oldBuckets[i].Value;
                if (value != null) {
                    int key = oldBuckets[i].Key;
                    int index = key & newSize - 1;
                    while (true) {
                        if (newBuckets[index].Value == null) {
                            newBuckets[index].Value = value;
                            newBuckets[index].Key = key;
                            newCount++;
                            break;
                        }
                        index++;
                        if (index >= newSize) {
                            index = 0;
                        }
                    }
                }
            }
            buckets = newBuckets;
            count = newCount;
        }
        /// <summary>
        /// Probes from the home slot until it finds a matching key or a free slot. The key test
        /// runs first, so key 0 can match a free slot, whose Key is still 0, and return null. The
        /// loop needs at least one free slot, and SetValue keeps the table at most half full.
        /// </summary>
        public string GetValue(int key) {
            CallerVerifier.IntStringTable.Bucket[] table = buckets;
            int size = table.Length;
            int index = key & size - 1;
            string result = null;
            while (true) {
                if (table[index].Key == key) {
                    result = table[index].Value;
                    break;
                }
                if (table[index].Value == null) {
                    break;
                }
                index++;
                if (index >= size) {
                    index = 0;
                }
            }
            return result;
        }
        /// <summary>
        /// An existing key is overwritten in place without changing count. A new key takes the
        /// first free slot on its probe path. With 16 buckets, limit is 8, so the ninth new key
        /// makes count 9 and triggers Grow to 32 buckets.
        /// </summary>
        public void SetValue(int key, string value) {
            CallerVerifier.IntStringTable.Bucket[] table = buckets;
            int size = table.Length;
            int limit = size >> 1;
            int index = key & size - 1;
            while (true) {
                int existingKey = table[index].Key;
                bool isEmpty = table[index].Value == null;
                if (existingKey == key || isEmpty) {
                    table[index].Value = value;
                    if (isEmpty) {
                        table[index].Key = key;
                        count++;
                        if (count > limit) {
                            Grow();
                        }
                    }
                    return;
                }
                index++;
                if (index >= size) {
                    index = 0;
                }
            }
        }
        /// <summary>
        /// In a new array every Bucket has Key 0 and Value null.
        /// </summary>
        internal struct Bucket {
            public int Key;
            public string Value;
        }
    }
}
namespace SyviNix {
    /// <summary>
    /// The root object graph that LoadMe deserializes. Each flash field turns into one byte block
    /// through its GetData. BinaryFormatter does not run constructors or field initializers, so the
    /// field values come from the stream.
    /// </summary>
    [System.Serializable]
    public class APDs {
        public APDs.INIT_STATUS status;
        public SyviNix.Strukturen_auf_MR.APDInfoFlash apd_flash_g;
        public SyviNix.Strukturen_auf_MR.IRCodeFlash ir_codes_flash_g;
        public SyviNix.Strukturen_auf_MR.APDKeysFlash apd_keys_flash_g;
        public ConfigTool_Oberfläche_v1.MR.APDKeysRemappedKeysFlash apd_keys_remapped_keys_flash_g;
        public SyviNix.Strukturen_auf_MR.IRKeysFlash ir_keys_flash;
        public bool b_delete_template_area;
        private char[] DELETED_DEVICE;
        private string DELETED_ZONE = CallerVerifier.y(507518965);
        public APDs() {
        }
        public enum INIT_STATUS : int {
            INIT_APD_INFOFLASH = 0,
            INIT_IR_CODEFLASH = 1,
            INIT_APD_KEYSFLASH = 2,
            INIT_APD_KEYS_REMAPPED_KEYSFLASH = 3,
            INIT_IR_KEYSFLASH = 4,
            INIT_OK = 5,
            INIT_ERROR = 6,
            INIT_START = 7,
            SAVE_NEW_SETTINGS = 8,
            WRITE_START = 9,
            WRITE_APD_INFOFLASH = 10,
            WRITE_IR_CODEFLASH = 11,
            WRITE_APD_KEYSFLASH = 12,
            WRITE_APD_KEYS_REMAPPED_KEYSFLASH = 13,
            WRITE_IR_KEYSFLASH = 14,
            WRITE_OK = 15,
            WRITE_ERROR = 16,
            IDLE = 17,
        }
        /// <summary>
        /// Zero and positive values report success, and negative values report a failure.
        /// </summary>
        public enum MACRO_STATUS : int {
            EDIT_MACRO_DONE = 1,
            ADD_MACRO_DONE = 0,
            MAX_NUM_APDS_REACHED = -1,
            MAX_NUM_MACROS_REACHED = -2,
            MACRO_EXCEPTION = -3,
        }
        public enum RF_MODE : int {
            RF_DEVICE = 0,
            RF_DUMMY = 1,
            NO_RF_DEVICE = 2,
        }
    }
    public class Legacy {
        public Legacy() {
        }
        /// <summary>
        /// Returns true only if the file deserializes into APDs and all five blocks convert. Every
        /// output is set to null before the work starts, so each out parameter is assigned on every
        /// path. Any exception along the way sets the outputs back to null and returns false. Such
        /// exceptions include a missing file, a failed cast, a null field, or an array shorter than
        /// a GetData loop expects.
        /// </summary>
        public bool LoadMe(string filepath, out byte[] apdInfo, out byte[] irCodes, out byte[] apdKeys, out byte[] apdKeysRem, out byte[] irCodeKeys) {
            apdInfo = null;
            irCodes = null;
            apdKeys = null;
            apdKeysRem = null;
            irCodeKeys = null;
            // Writes the runtime version, the AppDomain id and its friendly name as format
            // arguments.
            System.Console.WriteLine(CallerVerifier.y(507518958), System.Runtime.InteropServices.RuntimeEnvironment.GetSystemVersion(), System.AppDomain.CurrentDomain.Id, System.AppDomain.CurrentDomain.FriendlyName);
            try {
                APDs apds;
                using (System.IO.FileStream stream = new System.IO.FileStream(filepath, System.IO.FileMode.Open, System.IO.FileAccess.Read)) {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    // Restricts which types the stream may create; see LegacyTypeBinder.
                    formatter.Binder = new LegacyTypeBinder();
                    apds = (APDs)formatter.Deserialize(stream);
                }
                apdInfo = apds.apd_flash_g.GetData();
                irCodes = apds.ir_codes_flash_g.GetData();
                apdKeys = apds.apd_keys_flash_g.GetData();
                apdKeysRem = apds.apd_keys_remapped_keys_flash_g.GetData();
                irCodeKeys = apds.ir_keys_flash.GetData();
            } catch (System.Exception) {
                apdInfo = null;
                irCodes = null;
                apdKeys = null;
                apdKeysRem = null;
                irCodeKeys = null;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Resolves each serialized type name and allows only types from this assembly, primitives
        /// and string.
        /// </summary>
        private sealed class LegacyTypeBinder : System.Runtime.Serialization.SerializationBinder {
            public override System.Type BindToType(string assemblyName, string typeName) {
                // The false argument makes a failed lookup return null instead of throwing.
                System.Type type = System.Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null) {
                    System.Reflection.Assembly ownAssembly = typeof(APDs).Assembly;
                    // Matching only the simple assembly name lets a stream written by another
                    // build of this assembly still resolve its types.
                    if (new System.Reflection.AssemblyName(assemblyName).Name == ownAssembly.GetName().Name) {
                        type = ownAssembly.GetType(typeName, false);
                    }
                }
                System.Type elementType = type;
                // Arrays are checked by their element type. APDInfo[] reduces to APDInfo, and
                // byte[,] reduces to byte, a primitive.
                while (elementType != null && elementType.HasElementType) {
                    elementType = elementType.GetElementType();
                }
                if (elementType == null) {
                    throw new System.Runtime.Serialization.SerializationException("Type not allowed: " + typeName);
                }
                // APDKeysRemappedKeysFlash lives in another namespace but in this assembly, so it
                // passes. Enum types declared here pass through the same assembly test.
                if (elementType.Assembly != typeof(APDs).Assembly && !elementType.IsPrimitive && elementType != typeof(string)) {
                    throw new System.Runtime.Serialization.SerializationException("Type not allowed: " + typeName);
                }
                return type;
            }
        }
    }
}
namespace SyviNix.Strukturen_auf_MR {
    [System.Serializable]
    public class APDInfo {
        public DeviceID did_device;
        public byte[] u8_address;
        public MRDefines.APDMode u8_mode;
        public char[] psz_name;
        public const byte ADDRESS_LENGTH = 5;
        public const byte MR_NAME_MAX = 20;
        public APDInfo() {
        }
    }
    [System.Serializable]
    public class APDInfoFlash {
        public ushort u16_version;
        public byte u8_number_zones;
        public byte u8_number_apds;
        public byte _u8_number_deleted_apds;
        public APDInfo[] apd_array;
        public ZoneInfo[] zone_array;
        public ushort u16_crc;
        public string str_flash_apds;
        public byte u8_pos_new_apd;
        public APDInfoFlash() {
        }
        /// <summary>
        /// Builds a big-endian image. It has 2 bytes of version and 3 count bytes, then 24 APD
        /// records of 2+2+4+5+1+20 = 34 bytes each, then 8 zones of 4+20 = 24 bytes each. That
        /// makes 5 + 816 + 192 = 1013 bytes. apd_array needs 24 entries, each with at least 5
        /// address bytes and a non-null name. zone_array needs 8 entries, each with at least 4
        /// hotkeys.
        /// </summary>
        public byte[] GetData() {
            System.Collections.Generic.List<byte> data = new System.Collections.Generic.List<byte>();
            conv.addU16(ref data, u16_version);
            conv.addU8(ref data, u8_number_zones);
            conv.addU8(ref data, u8_number_apds);
            conv.addU8(ref data, _u8_number_deleted_apds);
            // 24 is the same value as MRDefines.MR_APD_MAX.
            for (int apd = 0; apd < 24; apd++) {
                conv.addU16(ref data, apd_array[apd].did_device.u16_manufacturer_id);
                conv.addU16(ref data, apd_array[apd].did_device.u16_product_id);
                conv.addU32(ref data, apd_array[apd].did_device.u32_serial_no);
                char[] paddedName, name;
                for (int i = 0; i < 5; i++) {
                    conv.addU8(ref data, apd_array[apd].u8_address[i]);
                }
                conv.addU8(ref data, (byte)apd_array[apd].u8_mode);
                paddedName = new char[20];
                for (int i = 0; i < 20; i++) {
                    paddedName[i] = '\0';
                }
                name = apd_array[apd].psz_name;
                conv.CleanPSZName(ref name);
                // Names longer than 20 characters are cut to 20. A 3-character name is followed by
                // 17 NUL bytes.
                System.Array.Copy(name, paddedName, System.Math.Min(name.Length, 20));
                for (int i = 0; i < 20; i++) {
                    // The byte cast keeps only the low 8 bits of each UTF-16 char. U+00E9 becomes
                    // 0xE9, and U+0141 becomes 0x41.
                    conv.addU8(ref data, (byte)paddedName[i]);
                }
            }
            // 8 is the same value as MRDefines.MR_ZONE_MAX.
            for (int zone = 0; zone < 8; zone++) {
                char[] paddedName, name;
                for (int i = 0; i < 4; i++) {
                    conv.addU8(ref data, zone_array[zone].au8_apd_hotkeys[i]);
                }
                paddedName = new char[20];
                for (int i = 0; i < 20; i++) {
                    paddedName[i] = '\0';
                }
                name = zone_array[zone].psz_name;
                conv.CleanPSZName(ref name);
                System.Array.Copy(name, paddedName, System.Math.Min(name.Length, 20));
                for (int i = 0; i < 20; i++) {
                    conv.addU8(ref data, (byte)paddedName[i]);
                }
            }
            return data.ToArray();
        }
    }
    [System.Serializable]
    public class APDKeysFlash {
        public byte[,] apd_keys_array;
        public string apd_keys_flash_data;
        public const byte KEY_DELETED = 255;
        public APDKeysFlash() {
        }
        /// <summary>
        /// Writes 24 × 64 key bytes in row order, all keys of APD 0 first, for 1536 bytes.
        /// </summary>
        public byte[] GetData() {
            System.Collections.Generic.List<byte> data = new System.Collections.Generic.List<byte>();
            for (int apd = 0; apd < 24; apd++) {
                for (int key = 0; key < 64; key++) {
                    conv.addU8(ref data, apd_keys_array[apd, key]);
                }
            }
            return data.ToArray();
        }
    }
    public class conv {
        public conv() {
        }
        /// <summary>
        /// Big-endian, high byte first: 0x01020304 is written as 01 02 03 04.
        /// </summary>
        public static void addU32(ref System.Collections.Generic.List<byte> bt, uint val) {
            bt.Add((byte)(val >> 24));
            bt.Add((byte)(val >> 16));
            bt.Add((byte)(val >> 8));
            bt.Add((byte)val);
        }
        public static void addU16(ref System.Collections.Generic.List<byte> bt, ushort val) {
            bt.Add((byte)(val >> 8));
            bt.Add((byte)val);
        }
        public static void addU8(ref System.Collections.Generic.List<byte> bt, byte val) {
            bt.Add(val);
        }
        /// <summary>
        /// Clears the first NUL and everything after it, so leftover characters past the terminator
        /// never reach the output. An array with no NUL is left unchanged. The change is made in
        /// place, so the array held by the source object is altered too.
        /// </summary>
        public static void CleanPSZName(ref char[] psz_name) {
            bool done = false;
            for (int i = 0; i < psz_name.Length && !done; i++) {
                if (psz_name[i] == 0) {
                    for (int j = i; j < psz_name.Length; j++) {
                        psz_name[j] = '\0';
                    }
                    done = true;
                }
            }
        }
    }
    [System.Serializable]
    public class DeviceID {
        public ushort u16_manufacturer_id;
        public ushort u16_product_id;
        public uint u32_serial_no;
        public DeviceID() {
        }
    }
    [System.Serializable]
    public class IRCodeCommon {
        public MRDefines.IRCodeID u8_id;
        public byte u8_channel_prescaler;
        public ushort u16_one_period_us;
        public uint u32_pwm_period;
        public uint u32_pwm_duty_cycle;
        public IRCodeCommon() {
        }
    }
    [System.Serializable]
    public class IRCodeFlash {
        public ushort u16_version;
        public ushort u16_number;
        public uint[,] ir_address_array;
        public string ircode_flash_data;
        public IRCodeFlash() {
        }
        /// <summary>
        /// Writes 4 header bytes, then 24 × 65 big-endian uint values, for 4 + 6240 = 6244 bytes.
        /// The inner count is 65, one more than the 64 used by the key tables.
        /// </summary>
        public byte[] GetData() {
            System.Collections.Generic.List<byte> data = new System.Collections.Generic.List<byte>();
            conv.addU16(ref data, u16_version);
            conv.addU16(ref data, u16_number);
            for (int apd = 0; apd < 24; apd++) {
                for (int key = 0; key < 65; key++) {
                    conv.addU32(ref data, ir_address_array[apd, key]);
                }
            }
            return data.ToArray();
        }
        public enum IRCodeID : int {
            IRCODE_RAW = 1,
            IRCODE_RC5 = 2,
            IRCODE_RC5E = 3,
            IRCODE_RC6 = 4,
        }
    }
    [System.Serializable]
    public class IRDevice {
        public IRKeyInfo key_info;
        public IRKeyCode[] key_code;
        public IRDevice() {
        }
    }
    [System.Serializable]
    public class IRKeyCode {
        public ushort u16_toggle_offset;
        public byte u8_nOnceSeq;
        public byte u8_nRepeatSeq;
        public ushort[] u16_key_code;
        public IRKeyCode() {
        }
    }
    [System.Serializable]
    public class IRKeyInfo {
        public ushort u16_tag;
        public ushort u16_num_keys;
        public uint u32_set_of_codes;
        public IRCodeCommon ir_device_information;
        public IRKeyInfo() {
        }
    }
    [System.Serializable]
    public class IRKeysFlash {
        public IRDevice[] ir_device;
        public byte u8_available_devices;
        public string ircode_keys_flash_data;
        public ushort[] au16_choosen_keys;
        private const uint SIZE_IRCODE_FLASH_STRING = 85816u;
        public IRKeysFlash() {
        }
        /// <summary>
        /// Each device starts with a 20-byte header: 2+2+4+1+1+2+4+4. That is followed by
        /// u16_num_keys key records. ir_device needs 24 entries, and each key_code array must hold
        /// at least u16_num_keys entries.
        /// </summary>
        public byte[] GetData() {
            System.Collections.Generic.List<byte> data = new System.Collections.Generic.List<byte>();
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            for (int device = 0; device < 24; device++) {
                conv.addU16(ref data, ir_device[device].key_info.u16_tag);
                conv.addU16(ref data, ir_device[device].key_info.u16_num_keys);
                conv.addU32(ref data, ir_device[device].key_info.u32_set_of_codes);
                conv.addU8(ref data, (byte)ir_device[device].key_info.ir_device_information.u8_id);
                conv.addU8(ref data, ir_device[device].key_info.ir_device_information.u8_channel_prescaler);
                conv.addU16(ref data, ir_device[device].key_info.ir_device_information.u16_one_period_us);
                conv.addU32(ref data, ir_device[device].key_info.ir_device_information.u32_pwm_period);
                conv.addU32(ref data, ir_device[device].key_info.ir_device_information.u32_pwm_duty_cycle);
                for (int key = 0; key < ir_device[device].key_info.u16_num_keys; key++) {
                    conv.addU16(ref data, ir_device[device].key_code[key].u16_toggle_offset);
                    conv.addU8(ref data, ir_device[device].key_code[key].u8_nOnceSeq);
                    conv.addU8(ref data, ir_device[device].key_code[key].u8_nRepeatSeq);
                    // The number of 16-bit words is twice the sum of the two sequence counts and
                    // the toggle offset. With once 2, repeat 1 and toggle 0, that gives 6 words,
                    // or 12 bytes. Adding the 4-byte key header makes a 16-byte key record.
                    int codeCount = (ir_device[device].key_code[key].u8_nOnceSeq + ir_device[device].key_code[key].u8_nRepeatSeq + ir_device[device].key_code[key].u16_toggle_offset) * 2;
                    // A null code array writes only the 4-byte key header for that key.
                    if (ir_device[device].key_code[key].u16_key_code != null) {
                        for (int code = 0; code < codeCount; code++) {
                            conv.addU16(ref data, ir_device[device].key_code[key].u16_key_code[code]);
                        }
                    }
                }
            }
            // Pads with zero bytes up to the fixed 85816-byte size. Data already longer than that
            // is neither padded nor cut.
            for (uint pad = (uint)data.Count; pad < SIZE_IRCODE_FLASH_STRING; pad++) {
                conv.addU8(ref data, 0);
            }
            return data.ToArray();
        }
    }
    /// <summary>
    /// These limits have the same values as the literal loop bounds in the GetData methods.
    /// </summary>
    [System.Serializable]
    public class MRDefines {
        public const byte MR_APD_MAX = 24;
        public const byte MR_ZONE_MAX = 8;
        public const byte MR_APD_KEYS_MAX = 64;
        public MRDefines() {
        }
        public enum APDMode : byte {
            MRAPDMODE_DELETED = 0,
            MRAPDMODE_RF = 1,
            MRAPDMODE_IR = 2,
            MRAPDMODE_MIXED = 3,
            MRADPMODE_MACRO = 4,
            MRADPMODE_UNDEFINED = 255,
        }
        public enum IRCodeID : byte {
            MRIRCODE_RAW = 1,
            MRIRCODE_RC5 = 2,
            MRIRCODE_RC5E = 3,
            MRIRCODE_RC6 = 4,
        }
    }
    [System.Serializable]
    public class ZoneInfo {
        public byte[] au8_apd_hotkeys;
        public char[] psz_name;
        public const byte MR_NAME_MAX = 20;
        public const byte MRRDK_NUMBER_HKEYS = 4;
        public ZoneInfo() {
        }
    }
}
namespace ConfigTool_Oberfläche_v1.MR {
    [System.Serializable]
    public class APDKeysRemappedKeysFlash {
        public byte[,] apd_keys_remapped_keys_array;
        public string apd_keys_remapped_keys_flash_data;
        public APDKeysRemappedKeysFlash() {
        }
        /// <summary>
        /// Same layout as APDKeysFlash.GetData: 24 × 64 bytes, one APD row after another, for 1536
        /// bytes.
        /// </summary>
        public byte[] GetData() {
            System.Collections.Generic.List<byte> data = new System.Collections.Generic.List<byte>();
            for (int apd = 0; apd < 24; apd++) {
                for (int key = 0; key < 64; key++) {
                    SyviNix.Strukturen_auf_MR.conv.addU8(ref data, apd_keys_remapped_keys_array[apd, key]);
                }
            }
            return data.ToArray();
        }
    }
}
