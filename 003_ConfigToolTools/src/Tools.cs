namespace ConfigTool_Tools
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Byte helpers for the remote's tables. Values are big-endian, as SyviNix's conv writes the
    /// same tables; the index moves on past what was read or written.
    /// </summary>
    public static class Tools
    {
        public static ushort GetUshort(byte[] data, ref int index)
        {
            ushort value = (ushort) ((data[index] << 8) | data[index + 1]);
            index += 2;
            return value;
        }

        public static uint GetUint(byte[] data, ref int index)
        {
            uint value = ((uint) data[index] << 24) | ((uint) data[index + 1] << 16) |
                         ((uint) data[index + 2] << 8) | data[index + 3];
            index += 4;
            return value;
        }

        public static byte GetByte(byte[] data, ref int index)
        {
            return data[index++];
        }

        public static void SetUshort(ushort value, ref byte[] data, ref int index)
        {
            data[index++] = (byte) (value >> 8);
            data[index++] = (byte) value;
        }

        public static void SetUint(uint value, ref byte[] data, ref int index)
        {
            data[index++] = (byte) (value >> 24);
            data[index++] = (byte) (value >> 16);
            data[index++] = (byte) (value >> 8);
            data[index++] = (byte) value;
        }

        public static void SetByte(byte value, ref byte[] data, ref int index)
        {
            data[index++] = value;
        }

        public static byte[] GetBytes(ushort value)
        {
            return new byte[] { (byte) (value >> 8), (byte) value };
        }

        public static byte[] GetBytes(uint value)
        {
            return new byte[] { (byte) (value >> 24), (byte) (value >> 16), (byte) (value >> 8), (byte) value };
        }

        /// <summary>
        /// CRC-16/CCITT (polynomial 0x1021, start value 0xFFFF) over all bytes.
        /// </summary>
        public static ushort CalculateCRC16(byte[] data)
        {
            ushort crc = 0xFFFF;
            foreach (byte b in data)
            {
                crc ^= (ushort) (b << 8);
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 0x8000) != 0 ? (ushort) ((crc << 1) ^ 0x1021) : (ushort) (crc << 1);
                }
            }
            return crc;
        }

        /// <summary>
        /// Two hex digits a byte, no separators.
        /// </summary>
        public static string ByteArrayToString(byte[] data)
        {
            StringBuilder text = new StringBuilder(data.Length * 2);
            foreach (byte b in data)
            {
                text.Append(b.ToString("X2"));
            }
            return text.ToString();
        }

        /// <summary>
        /// True when every path, appended to the folder, names an existing file.
        /// </summary>
        public static bool TestFilesExists(string folder, List<string> relativePaths)
        {
            foreach (string path in relativePaths)
            {
                if (!File.Exists(folder + path))
                {
                    return false;
                }
            }
            return true;
        }
    }

    public static class HexParser
    {
        /// <summary>
        /// The value of a word of hex digits, such as "01A4".
        /// </summary>
        public static ushort hex2num(string hex)
        {
            return Convert.ToUInt16(hex, 16);
        }
    }
}
