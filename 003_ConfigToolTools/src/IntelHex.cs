/*
 * Writes and reads Intel HEX text records, each held as one string in a list. BuildRecords,
 * reached through GenerateList, cuts a byte array into data records of up to 16 bytes, adds an
 * extended linear address record each time the 16-bit offset wraps, and ends with the end-of-file
 * line. The reading side takes fields out of a line at fixed character positions (length at 1,
 * address at 3, type at 7, data from 9), after the leading start character. GetMemoryFootprint and
 * GetDataOfCompleteHexfile walk a list while tracking the current upper address, so data can be
 * placed in a flat image. Hex fields that fail to parse read as 0 through ParseHexByte.
 */
namespace ConfigTool_Tools
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    public class IntelHex
    {
        public IntelHex()
        {
        }

        /// <summary>
        /// BuildRecords appends this line after the last data record.
        /// </summary>
        public static string EndOfFileRecord
        {
            get
            {
                return CallerGuard.ae("4SuSbSr6kgYFAh9MCwT_9MqDd0Zm", 3685132832U);
            }
        }

        /// <summary>
        /// Example with 50 bytes: one address record, data lines of 16, 16, 16 and 2 bytes at
        /// offsets 0x0000, 0x0010, 0x0020 and 0x0030, then the end line. Empty data gives just the
        /// address record and the end line.
        /// </summary>
        private static List<string> BuildRecords(byte[] data, uint startAddress)
        {
            List<string> list = new List<string>();
            ushort upperAddress = (ushort) (startAddress >> 0x10);
            ushort lowAddress = 0;
            // The upper 16 bits of startAddress go into the first address record, and each further
            // address record counts up from them; the data record offsets always start at 0.
            list.Add(BuildExtLinearAddressLine(upperAddress));
            for (uint i = 0; i < data.Length; i += 0x10)
            {
                // The buffer is always 16 bytes long, but only the first count bytes go into the
                // line.
                byte[] buffer = new byte[0x10];
                int count = 0;
                for (uint j = 0; j < 0x10; j++)
                {
                    if (data.Length <= (j + i))
                    {
                        break;
                    }
                    buffer[j] = data[(int) (j + i)];
                    count++;
                }
                list.Add(CalcDataLine(buffer, count, lowAddress));
                // A short chunk can only be the last one, so the loop stops there.
                if (count != 0x10)
                {
                    break;
                }
                // The 16-bit offset wraps to 0 after 4096 steps of 16, which triggers the next
                // upper address record.
                lowAddress = (ushort) (lowAddress + 0x10);
                if (lowAddress == 0)
                {
                    list.Add(BuildExtLinearAddressLine(++upperAddress));
                }
            }
            list.Add(EndOfFileRecord);
            return list;
        }

        /// <summary>
        /// Only the 32-bit address type with 16-byte alignment is produced; every other combination
        /// returns null, which callers must check for.
        /// </summary>
        public static List<string> GenerateList(byte[] fromBytes, Addresstype addressType, DataAlignment align, uint startaddress)
        {
            if ((addressType == Addresstype.int32) && (align == DataAlignment.align_16))
            {
                return BuildRecords(fromBytes, startaddress);
            }
            return null;
        }

        /// <summary>
        /// Example for upper part 0x0001: length 2, type 4 and bytes 0x00 and 0x01 sum to 7, so the
        /// checksum is 0xF9.
        /// </summary>
        private static string BuildExtLinearAddressLine(ushort upperAddress)
        {
            byte checksum = 0;
            CalcChecksum(0, 4, new byte[] {(byte) (upperAddress >> 8), (byte) upperAddress}, 2, ref checksum);
            return
                CallerGuard.ae("4SuSbSr6kgYFAh9MBwT_9MqDd0ZmBwMZOUO2SXDp5q4=", 598186754U) +
                ToHex((byte) (upperAddress >> 8)) + ToHex((byte) upperAddress) + ToHex(checksum);
        }

        /// <summary>
        /// The checksum is the two's complement of the low byte of the sum of length, both address
        /// bytes, type and the first length data bytes, so adding it to that sum gives 0 modulo
        /// 256. Byte arithmetic wraps on each add.
        /// </summary>
        private static void CalcChecksum(ushort address, byte recordType, byte[] data, int length, ref byte checksum)
        {
            byte sum = (byte) (address >> 8);
            sum += (byte) address;
            sum += recordType;
            for (int i = 0; i < length; i++)
            {
                sum += data[i];
            }
            sum += (byte) length;
            checksum = (byte) (~sum + 1);
        }

        /// <summary>
        /// PadLeft widens a one-character result to two characters, so every field keeps its fixed
        /// width.
        /// </summary>
        private static string ToHex(byte value)
        {
            return value.ToString(CallerGuard.ae("4SuSbSr6kgYFAh9MAQT55cI=", 3648011537U)).PadLeft(2, '0');
        }

        /// <summary>
        /// Only the first two characters of text are read. Shorter text, or characters that aren't
        /// hex digits, give 0 instead of an error, so a damaged line yields zeros rather than an
        /// exception.
        /// </summary>
        private static byte ParseHexByte(string text)
        {
            try
            {
                return byte.Parse((text.Length >= 2) ? text.Substring(0, 2) : "0", NumberStyles.AllowHexSpecifier);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Substring(1) skips the start character, so the length is read from characters 1-2 and
        /// each data byte from two characters starting at 9. A declared length longer than the data
        /// makes the loop read the checksum as data, and once a position passes the end of the
        /// string the method returns null.
        /// </summary>
        public static byte[] ExtractDatafield(string str)
        {
            try
            {
                byte[] buffer = new byte[ParseHexByte(str.Substring(1))];
                for (int i = 0; i < buffer.Length; i++)
                {
                    buffer[i] = ParseHexByte(str.Substring(9 + (2 * i)));
                }
                return buffer;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Packs each group of four bytes big-endian into one uint: bytes 12 34 56 78 give
        /// 0x12345678. An empty array gives an empty result, and a length not divisible by 4 gives
        /// null.
        /// </summary>
        public static uint[] Convert(byte[] datafield)
        {
            if ((datafield.Length%4) != 0)
            {
                return null;
            }
            uint[] numArray = new uint[datafield.Length/4];
            for (int i = 0; i < (datafield.Length/4); i++)
            {
                numArray[i] = (uint) (((datafield[i*4] << 0x18) | (datafield[i*4 + 1] << 0x10)) |
                                      ((datafield[i*4 + 2] << 8) | datafield[i*4 + 3]));
            }
            return numArray;
        }

        /// <summary>
        /// Finds the address record matching the upper 16 bits, then the first record whose address
        /// range brackets the lower 16 bits; the result may be shorter than length when the line
        /// ends first, and is null when the address lies in a gap after the line.
        /// </summary>
        public static byte[] GetDataFromAddress(List<string> hexfile, uint address, int length)
        {
            byte[] buffer = null;
            ushort upperAddress = (ushort) (address >> 0x10);
            bool found = false;
            int index = 0;
            while (index < hexfile.Count)
            {
                if ((GetType(hexfile[index]) == RecordType.ExtLinearAddressRecord_04) &&
                    (GetDataWord(hexfile[index], 0) == upperAddress))
                {
                    found = true;
                    break;
                }
                index++;
            }
            ushort lowAddress = (ushort) address;
            if (found)
            {
                for (int i = index; i < hexfile.Count; i++)
                {
                    if ((hexfile.Count > (i + 1)) && (GetAddress(hexfile[i]) <= lowAddress) &&
                        (GetAddress(hexfile[i + 1]) > lowAddress))
                    {
                        // Example: for address 0x00010025, lines at 0x0020 and 0x0030 select the
                        // 0x0020 line, so the offset is 5 and copying starts at that line's sixth
                        // byte.
                        ushort offset = (ushort) (lowAddress - GetAddress(hexfile[i]));
                        byte[] lineData = ExtractDatafield(hexfile[i]);
                        if (offset >= lineData.Length)
                        {
                            return null;
                        }
                        int count = Math.Min(lineData.Length - offset, length);
                        buffer = new byte[count];
                        Array.Copy(lineData, offset, buffer, 0, count);
                        return buffer;
                    }
                }
            }
            // Still null when no matching address record or no enclosing line was found.
            return buffer;
        }

        /// <summary>
        /// After the leading text come length, address high and low, type, data bytes and checksum,
        /// each as two hex characters. Example: one byte 0xAB at 0x0010 sums to 1+0x00+0x10+0+0xAB
        /// = 0xBC, so the checksum is 0x44.
        /// </summary>
        private static string BuildLine(byte[] data, byte recordType, int length, ushort address)
        {
            byte checksum = 0;
            CalcChecksum(address, recordType, data, length, ref checksum);
            string str = CallerGuard.ae("4SuSbSr6kgYFAh9MGgT_9MqDd0Zm", 2642869520U) + ToHex((byte) length);
            str += ToHex((byte) (address >> 8));
            str += ToHex((byte) address);
            str += ToHex(recordType);
            for (int i = 0; i < length; i++)
            {
                str += ToHex(data[i]);
            }
            return (str + ToHex(checksum));
        }

        public static string CalcDataLine(byte databyte, ushort lowaddress)
        {
            return CalcDataLine(new byte[] {databyte}, 1, lowaddress);
        }

        public static string CalcDataLine(byte[] datafield, int length, ushort lowaddress)
        {
            return BuildLine(datafield, 0, length, lowaddress);
        }

        /// <summary>
        /// Type digits that fail to parse read as 0 and so count as a data record; values above 5
        /// give unknown.
        /// </summary>
        public static RecordType GetType(string hexline)
        {
            switch (ParseHexByte(hexline.Substring(7, 2)))
            {
                case 0:
                    return RecordType.DataRecord_00;

                case 1:
                    return RecordType.EndOfFile_01;

                case 2:
                    return RecordType.ExtSegmentAddressRecord_02;

                case 3:
                    return RecordType.StartSegmentAddressRecord_03;

                case 4:
                    return RecordType.ExtLinearAddressRecord_04;

                case 5:
                    return RecordType.StartLinearAddressRecord_05;
            }
            return RecordType.unknown;
        }

        /// <summary>
        /// The address sits big-endian in characters 3-6, so the text 1234 gives 0x1234.
        /// </summary>
        public static ushort GetAddress(string hexline)
        {
            return (ushort) ((ParseHexByte(hexline.Substring(3, 2)) << 8) | ParseHexByte(hexline.Substring(5, 2)));
        }

        /// <summary>
        /// Recomputes the checksum from the parsed fields and compares it with the last two
        /// characters of the line. Any exception, including the one caused by null data from
        /// ExtractDatafield, counts as a failed check.
        /// </summary>
        public static bool AnalyseLine(string hexline)
        {
            try
            {
                byte[] buffer = ExtractDatafield(hexline);
                ushort address = GetAddress(hexline);
                byte recordType = ParseHexByte(hexline.Substring(7, 2));
                byte expected = ParseHexByte(hexline.Substring(hexline.Length - 2));
                byte checksum = 0;
                CalcChecksum(address, recordType, buffer, buffer.Length, ref checksum);
                if (expected != checksum)
                {
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// bytes is set only for data records; for other types, and on error, it keeps the caller's
        /// value.
        /// </summary>
        public static bool IsData(string str, ref uint bytes)
        {
            try
            {
                if (ParseHexByte(str.Substring(7, 2)) == 0)
                {
                    bytes = ParseHexByte(str.Substring(1, 2));
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Converts the whole record after the start character into bytes: length, two address
        /// bytes, type, n data bytes and checksum, n+5 bytes in all. A length of 2 therefore reads
        /// 7 bytes.
        /// </summary>
        public static byte[] ToByteArray(string str)
        {
            try
            {
                int length = (ParseHexByte(str.Substring(1, 2)) + 1) + 2;
                int capacity = length + 2;
                byte[] buffer = new byte[capacity];
                for (int i = 0; i < capacity; i++)
                {
                    buffer[i] = ParseHexByte(str.Substring(1 + (i*2), 2));
                }
                return buffer;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static byte GetDataByte(string hexline, int number)
        {
            return ParseHexByte(hexline.Substring(9 + (number*2), 2));
        }

        public static byte GetSize(string hexline)
        {
            return ParseHexByte(hexline.Substring(1, 2));
        }

        /// <summary>
        /// number counts 16-bit values, 4 characters each, from the start of the data field, high
        /// byte first. The address-record handlers read word 0 as the upper address part.
        /// </summary>
        public static ushort GetDataWord(string hexline, int number)
        {
            byte high = ParseHexByte(hexline.Substring(9 + (number*4), 2));
            return (ushort) ((high << 8) | ParseHexByte(hexline.Substring(11 + (number*4), 2)));
        }

        /// <summary>
        /// number counts 32-bit values, 8 characters each, from the start of the data field, read
        /// big-endian like Convert.
        /// </summary>
        public static uint GetDataDword(string hexline, int number)
        {
            byte byte0 = ParseHexByte(hexline.Substring(9 + (number*8), 2));
            byte byte1 = ParseHexByte(hexline.Substring(11 + (number*8), 2));
            byte byte2 = ParseHexByte(hexline.Substring(13 + (number*8), 2));
            byte byte3 = ParseHexByte(hexline.Substring(15 + (number*8), 2));
            return (uint) (((byte0 << 0x18) | (byte1 << 0x10)) | ((byte2 << 8) | byte3));
        }

        /// <summary>
        /// Pads a record whose data length isn't a multiple of 4 with zero bytes up to the next
        /// multiple, then rebuilds it with a new length and checksum while keeping its address and
        /// type; 5 data bytes become 8. Lines that are already aligned come back unchanged, and any
        /// failure gives an empty string.
        /// </summary>
        public static string FillUpTo4BytesAlign(string hexline)
        {
            try
            {
                byte[] buffer = ExtractDatafield(hexline);
                string str = hexline;
                if ((buffer.Length%4) != 0)
                {
                    ushort address = GetAddress(hexline);
                    byte recordType = ParseHexByte(hexline.Substring(7, 2));
                    byte[] datafield = new byte[((buffer.Length/4) + 1) * 4];
                    if ((datafield.Length%4) != 0)
                    {
                        return string.Empty;
                    }
                    for (int i = 0; i < datafield.Length; i++)
                    {
                        datafield[i] = 0;
                    }
                    for (int j = 0; j < buffer.Length; j++)
                    {
                        datafield[j] = buffer[j];
                    }
                    str = BuildLine(datafield, recordType, datafield.Length, address);
                }
                return str;
            }
            catch (Exception)
            {
            }
            return string.Empty;
        }

        /// <summary>
        /// Start becomes the lowest absolute address of any data byte and End one past the highest,
        /// where each data record's 16-bit address is added to the upper part set by the last
        /// address record. A list with no data records leaves Start at uint.MaxValue and End at 0.
        /// Example: after an 04 record holding 0x0001, a 16-byte line at 0x0020 covers 0x00010020
        /// up to 0x00010030.
        /// </summary>
        public static void GetMemoryFootprint(List<string> intelhexfile, ref uint StartAddress, ref uint EndAddress)
        {
            StartAddress = uint.MaxValue;
            EndAddress = 0;
            uint upper = 0;
            ushort address = 0;
            foreach (string str in intelhexfile)
            {
                RecordType type = GetType(str);
                switch(type)
                {
                    case RecordType.DataRecord_00:
                    {
                        address = GetAddress(str);
                        byte size = GetSize(str);
                        if (StartAddress > (uint) (upper + address))
                        {
                            StartAddress = (uint) (upper + address);
                        }
                        if (EndAddress < (uint) ((upper + address) + size))
                        {
                            EndAddress = (uint) ((upper + address) + size);
                            break;
                        }
                        break;
                    }
                    case RecordType.ExtSegmentAddressRecord_02:
                    {
                        // The segment base is the segment times 16.
                        upper = (uint) GetDataWord(str, 0)*0x10;
                        address = 0;
                        break;
                    }
                    case RecordType.ExtLinearAddressRecord_04:
                    {
                        upper = (uint) GetDataWord(str, 0) << 0x10;
                        address = 0;
                        break;
                    }
                    // Start address records (03, 05) hold no data and are ignored.
                    case RecordType.EndOfFile_01:
                    case RecordType.StartSegmentAddressRecord_03:
                    case RecordType.StartLinearAddressRecord_05:
                        break;

                    default:
                        // Because any unknown type throws here, GetDataOfCompleteHexfile stops
                        // before it allocates its image.
                        throw new Exception(
                            CallerGuard.ae("4SuSbSr6kgYFAh9MRAT40MKfeFthFoy3yHiB_unEgMrk", 190446429U) + type);
                }
            }
        }

        /// <summary>
        /// Builds a flat image from startAddress, and gaps stay zero; it depends on
        /// GetMemoryFootprint, which throws for an unknown record type before the loop here runs.
        /// </summary>
        public static byte[] GetDataOfCompleteHexfile(List<string> hexfile)
        {
            uint startAddress = 0;
            uint endAddress = 0;
            GetMemoryFootprint(hexfile, ref startAddress, ref endAddress);
            // The image is End minus Start bytes long, and each data record is copied to its
            // absolute address minus Start.
            byte[] array = new byte[(endAddress) - startAddress];
            uint upper = 0;
            ushort address = 0;
            foreach (string str in hexfile)
            {
                switch (GetType(str))
                {
                    case RecordType.DataRecord_00:
                    {
                        address = GetAddress(str);
                        byte[] bytes = ExtractDatafield(str);
                        int offset = (int) ((upper + address) - (long) startAddress);
                        Array.Copy(bytes, 0, array, offset, bytes.Length);
                        break;
                    }
                    case RecordType.ExtSegmentAddressRecord_02:
                    {
                        upper = (uint) GetDataWord(str, 0)*0x10;
                        break;
                    }
                    case RecordType.ExtLinearAddressRecord_04:
                    {
                        upper = (uint) GetDataWord(str, 0) << 0x10;
                        break;
                    }
                    // An unknown line would already have made GetMemoryFootprint throw.
                    case RecordType.unknown:
                        return null;
                }
            }
            return array;
        }

        /// <summary>
        /// GenerateList accepts only int32 together with align_16.
        /// </summary>
        public enum Addresstype
        {
            int32,
            int16,
            int8
        }

        public enum DataAlignment
        {
            align_8,
            align_16,
            align_32
        }

        /// <summary>
        /// Members 00 to 05 follow the record type codes as GetType maps them; unknown covers every
        /// other code.
        /// </summary>
        public enum RecordType
        {
            DataRecord_00,
            EndOfFile_01,
            ExtSegmentAddressRecord_02,
            StartSegmentAddressRecord_03,
            ExtLinearAddressRecord_04,
            StartLinearAddressRecord_05,
            unknown
        }
    }
}
