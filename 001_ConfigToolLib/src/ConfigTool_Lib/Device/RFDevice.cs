namespace ConfigTool_Lib.Device
{
    using ConfigTool_Lib.Keys;
    using ConfigTool_Tools;
    using System.Collections.Generic;

    /// <summary>
    /// Radio device: the remote sends every key of its row unchanged to the receiver at the
    /// device's five-byte address.
    /// </summary>
    public class RFDevice : DeviceBase
    {
        public RFDevice(string name, DeviceID deviceId) : base(name, deviceId)
        {
        }

        /// <summary>
        /// Hands out the device's own address array, not a copy, so bytes copied into the result
        /// (as a project load does) become the device's address.
        /// </summary>
        protected override byte[] getAddress()
        {
            return this.address;
        }

        /// <summary>
        /// Every key is handled by the device itself.
        /// </summary>
        public override int GetApdIndexForKey(MRKeyValue key)
        {
            return this.APDIndex;
        }

        /// <summary>
        /// The key is sent as it is, so no key is remapped.
        /// </summary>
        public override MRKeyValue GetKeyRemapped(MRKeyValue key)
        {
            return key;
        }

        /// <summary>
        /// The 64 key slots of a device row (values 0 to 63), in enum order.
        /// </summary>
        public override List<MRKeyValue> GetMainMRKeys()
        {
            List<MRKeyValue> list = new List<MRKeyValue>();
            foreach (MRKeyValue key in EnumUtil.GetValues<MRKeyValue>())
            {
                if ((byte)key < 64)
                {
                    list.Add(key);
                }
            }
            return list;
        }
    }
}
