using System;
using ConfigTool_Tools;

namespace ConfigTool_Lib
{
    /// <summary>
    /// The remote's own properties as its user page holds them, plus the display type from the
    /// separate display-info cell.
    /// </summary>
    /// <remarks>
    /// User page layout (big-endian, as Tools reads and writes):
    ///   0  ushort  user page version (1, 2 or 3)
    ///   2  ushort  manufacturer ID
    ///   4  ushort  product ID
    ///   6  uint    serial number
    ///  10  byte    firmware major
    ///  11  byte    firmware minor
    ///  12  ushort  capabilities ID       (version 2 and later; read as 0 before)
    ///  14  byte    show time in cradle   (version 3; 1 = on; read as off before)
    ///  15  20 x    name, one byte a character, filled with 0
    /// 35 bytes in all; MRComm fills the rest of its 43-byte area with 0. A name ends at the first
    /// 0 or 0xFF (erased) byte.
    /// The display-info cell holds 3 for LCD_RK024FH225 and 2 for LCD_TM024HDH29; every other
    /// value (0, or 0xFF when never written) reads as LCD_Unknown.
    /// </remarks>
    public class MRemoteProperties
    {
        /// <summary>
        /// The values are the codes of the display-info cell.
        /// </summary>
        public enum MRDisplay : byte
        {
            [MyEnumDescription("Unknown display")]
            LCD_Unknown = 0,
            [MyEnumDescription("TM024HDH29")]
            LCD_TM024HDH29 = 2,
            [MyEnumDescription("RK024FH225")]
            LCD_RK024FH225 = 3
        }

        private const int NameLength = 20;
        private const int NameOffset = 15;
        private const int PageLength = NameOffset + NameLength;

        private ushort userPageVersion;
        private ushort manufactorId;
        private ushort productId;
        private uint serialNumber;
        private byte fwMajor;
        private byte fwMinor;
        private ushort capabilitiesId;
        private bool showTimeInCradle;
        private string name;
        private MRDisplay display = MRDisplay.LCD_Unknown;

        public MRemoteProperties(ushort ManufactorId, ushort ProductId, uint Serial, ushort UserpageVersion, byte FWMajor, byte FWMinor, ushort CapabilitiesID, bool ShowTimeInCradle, string Name)
        {
            this.manufactorId = ManufactorId;
            this.productId = ProductId;
            this.serialNumber = Serial;
            this.userPageVersion = UserpageVersion;
            this.fwMajor = FWMajor;
            this.fwMinor = FWMinor;
            this.capabilitiesId = CapabilitiesID;
            this.showTimeInCradle = ShowTimeInCradle;
            this.name = Name;
        }

        /// <summary>
        /// Reads the user page as Serialize writes it. userPage must hold at least 35 bytes;
        /// displayByte may be null or empty (display unknown).
        /// </summary>
        public MRemoteProperties(byte[] userPage, byte[] displayByte)
        {
            int index = 0;
            this.userPageVersion = Tools.GetUshort(userPage, ref index);
            this.manufactorId = Tools.GetUshort(userPage, ref index);
            this.productId = Tools.GetUshort(userPage, ref index);
            this.serialNumber = Tools.GetUint(userPage, ref index);
            this.fwMajor = Tools.GetByte(userPage, ref index);
            this.fwMinor = Tools.GetByte(userPage, ref index);
            ushort capabilities = Tools.GetUshort(userPage, ref index);
            byte showTime = Tools.GetByte(userPage, ref index);
            this.capabilitiesId = (this.userPageVersion >= 2) ? capabilities : (ushort)0;
            this.showTimeInCradle = this.userPageVersion >= 3 && showTime == 1;
            char[] chars = new char[NameLength];
            int length = 0;
            while (length < NameLength && userPage[NameOffset + length] != 0 && userPage[NameOffset + length] != 0xFF)
            {
                chars[length] = (char)userPage[NameOffset + length];
                length++;
            }
            this.name = new string(chars, 0, length);
            if (displayByte != null && displayByte.Length > 0)
            {
                if (displayByte[0] == (byte)MRDisplay.LCD_RK024FH225)
                {
                    this.display = MRDisplay.LCD_RK024FH225;
                }
                else if (displayByte[0] == (byte)MRDisplay.LCD_TM024HDH29)
                {
                    this.display = MRDisplay.LCD_TM024HDH29;
                }
            }
        }

        /// <summary>
        /// The user page in the layout above (35 bytes). Characters are cut to one byte each and
        /// the name to 20 of them.
        /// </summary>
        public byte[] Serialize()
        {
            byte[] data = new byte[PageLength];
            int index = 0;
            Tools.SetUshort(this.userPageVersion, ref data, ref index);
            Tools.SetUshort(this.manufactorId, ref data, ref index);
            Tools.SetUshort(this.productId, ref data, ref index);
            Tools.SetUint(this.serialNumber, ref data, ref index);
            Tools.SetByte(this.fwMajor, ref data, ref index);
            Tools.SetByte(this.fwMinor, ref data, ref index);
            Tools.SetUshort(this.capabilitiesId, ref data, ref index);
            Tools.SetByte((byte)(this.showTimeInCradle ? 1 : 0), ref data, ref index);
            string text = (this.name != null) ? this.name : string.Empty;
            for (int i = 0; i < NameLength && i < text.Length; i++)
            {
                data[NameOffset + i] = (byte)text[i];
            }
            return data;
        }

        /// <summary>
        /// Equal when both would write the same user page and have the same display.
        /// </summary>
        public bool IsEqual(MRemoteProperties other)
        {
            if (other == null || this.display != other.display)
            {
                return false;
            }
            byte[] mine = this.Serialize();
            byte[] theirs = other.Serialize();
            for (int i = 0; i < mine.Length; i++)
            {
                if (mine[i] != theirs[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Raises a version 1 or 2 page to version 3; the fields those versions lack already hold
        /// their defaults (capabilities 0, time in cradle off).
        /// </summary>
        public void UpdateToV3()
        {
            this.userPageVersion = 3;
        }

        public byte FwMajor
        {
            get
            {
                return this.fwMajor;
            }
        }

        public byte FwMinor
        {
            get
            {
                return this.fwMinor;
            }
        }

        public ushort ManufactorId
        {
            get
            {
                return this.manufactorId;
            }
            set
            {
                this.manufactorId = value;
            }
        }

        public ushort ProductId
        {
            get
            {
                return this.productId;
            }
            set
            {
                this.productId = value;
            }
        }

        public uint SerialNumber
        {
            get
            {
                return this.serialNumber;
            }
            set
            {
                this.serialNumber = value;
            }
        }

        public ushort UserPageVersion
        {
            get
            {
                return this.userPageVersion;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public MRDisplay Display
        {
            get
            {
                return this.display;
            }
        }
    }
}
