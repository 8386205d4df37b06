/*
 * Holds what every device shares: its name, its DeviceID, an APD index, a 5-byte address and a
 * list of key commands. The virtual key, removal and address methods return neutral defaults
 * (empty key lists, false, 0xff, MRKEY_INVALID, five 0xff bytes), and subclasses override them.
 * Callers read the address through GetAddressBytes, which goes through the overridable getAddress
 * instead of the stored address field.
 */
namespace ConfigTool_Lib.Device
{
    using ConfigTool_Lib.Keys;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;

    public class DeviceBase
    {
        /// <summary>
        /// -1 means that no APD index has been assigned; it stays -1 until the APDIndex setter is
        /// called.
        /// </summary>
        private int m_APDIndex = -1;
        /// <summary>
        /// Subclasses fill this list; the copy constructor leaves it empty through this
        /// initializer, so copying the commands is up to the subclass.
        /// </summary>
        protected List<ConfigTool_Lib.Keys.MRCommandBase> commandList = new List<ConfigTool_Lib.Keys.MRCommandBase>();
        private string m_name;
        private DeviceID m_deviceID;
        protected byte[] address;

        public DeviceBase(string Name, DeviceID deviceId)
        {
            this.m_deviceID = deviceId;
            this.m_name = Name;
            this.address = new byte[5];
        }

        /// <summary>
        /// The name, the index and the address bytes are copied, but the DeviceID object is shared
        /// with the source and the command list starts empty.
        /// </summary>
        public DeviceBase(DeviceBase dev)
        {
            this.m_name = dev.m_name;
            this.m_APDIndex = dev.m_APDIndex;
            this.m_deviceID = dev.m_deviceID;
            this.address = new byte[dev.address.Length];
            dev.address.CopyTo(this.address, 0);
        }

        public virtual bool AffectedByDeletingDevice(DeviceBase device)
        {
            return false;
        }

        public virtual bool CanBeRemoved()
        {
            return false;
        }

        public virtual void DeleteDependenciesToDevice(DeviceBase device)
        {
        }

        /// <summary>
        /// Five bytes, matching the length of the address field; a subclass returns its own layout.
        /// </summary>
        protected virtual byte[] getAddress()
        {
            return new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff };
        }

        /// <summary>
        /// 0xff stands for "no APD index for this key" and is the same value IRDevice returns for
        /// keys that have no function.
        /// </summary>
        public virtual int GetApdIndexForKey(MRKeyValue key)
        {
            return 0xff;
        }

        public virtual MRKeyValue GetKeyRemapped(MRKeyValue key)
        {
            return MRKeyValue.MRKEY_INVALID;
        }

        public virtual List<MRKeyValue> GetMainAndMappedMRKeys()
        {
            return new List<MRKeyValue>();
        }

        public virtual List<MRKeyValue> GetMainMRKeys()
        {
            return new List<MRKeyValue>();
        }

        public virtual List<MRKeyValue> GetMappedMRKeys()
        {
            return new List<MRKeyValue>();
        }

        /// <summary>
        /// Goes through the virtual getAddress, so the result follows the subclass layout and can
        /// differ from what SetAddressBytes stored.
        /// </summary>
        internal byte[] GetAddressBytes()
        {
            return this.getAddress();
        }

        internal void SetDeviceID(DeviceID id)
        {
            this.m_deviceID = id;
        }

        /// <summary>
        /// Keeps the caller's array itself, not a copy, so later changes to that array show up
        /// here.
        /// </summary>
        internal void SetAddressBytes(byte[] _address)
        {
            this.address = _address;
        }

        public override string ToString()
        {
            return this.Name;
        }

        public string Name
        {
            get
            {
                return this.m_name;
            }
            set
            {
                // The stored name is the assigned value after StringUtil.dd with 20, so it can
                // differ from what was assigned; the constructors skip this step and keep the name
                // exactly as given.
                this.m_name = value;
                this.m_name = StringUtil.dd(this.m_name, 20);
            }
        }

        public int APDIndex
        {
            get
            {
                return this.m_APDIndex;
            }
            set
            {
                if (this.m_APDIndex != value)
                {
                    this.m_APDIndex = value;
                }
            }
        }

        /// <summary>
        /// Read-only to outside code; SetDeviceID is the internal way to replace it.
        /// </summary>
        public DeviceID DeviceID
        {
            get
            {
                return this.m_deviceID;
            }
        }
    }
}
