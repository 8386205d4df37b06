/*
 * Identifies a device by a 16-bit manufacturer id, a 16-bit product id and a 32-bit serial number.
 * A new instance is all zero, and DummyID builds the fixed placeholder 0xfffe/0xfffe/0xfffffffe.
 * IsSame compares all three values, and IsDummy compares against a freshly built placeholder.
 */
namespace ConfigTool_Lib.Device
{
    public class DeviceID
    {
        private ushort manufactorId;
        private ushort productId;
        private uint serialNo;

        public DeviceID()
        {
            this.manufactorId = 0;
            this.productId = 0;
            this.serialNo = 0;
        }

        /// <summary>
        /// DeviceID is a class, so this constructor is how a caller gets an independent copy
        /// instead of a second reference.
        /// </summary>
        public DeviceID(DeviceID id)
        {
            this.manufactorId = id.manufactorId;
            this.productId = id.productId;
            this.serialNo = id.serialNo;
        }

        public static DeviceID DummyID()
        {
            DeviceID did = new DeviceID();
            did.manufactorId = 0xfffe;
            did.productId = 0xfffe;
            did.serialNo = 0xfffffffe;
            return did;
        }

        public bool IsDummy()
        {
            // Builds a new placeholder on each call and compares values, so any instance holding
            // those three numbers counts as a dummy, not just the object returned by DummyID.
            return this.IsSame(DummyID());
        }

        /// <summary>
        /// Compares values, not references; passing null throws a NullReferenceException.
        /// </summary>
        public bool IsSame(DeviceID id)
        {
            return (((this.manufactorId == id.manufactorId) && (this.productId == id.productId)) && (this.serialNo == id.serialNo));
        }

        public override string ToString()
        {
            // The three values are passed to the looked-up format string in this order:
            // manufacturer, product, serial.
            return string.Format(StringLookup.fg(-2096327271), this.manufactorId, this.productId, this.serialNo);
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

        public uint SerialNo
        {
            get
            {
                return this.serialNo;
            }
            set
            {
                this.serialNo = value;
            }
        }
    }
}
