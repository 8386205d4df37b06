namespace ConfigTool_Lib.Zone
{
    using ConfigTool_Lib.Device;

    /// <summary>
    /// A named zone of the remote with its four hotkey slots; an empty slot holds null.
    /// </summary>
    public class ZoneInfo
    {
        /// <summary>
        /// The remote stores four hotkeys per zone (slots 0 to 3); any other index throws.
        /// </summary>
        private DeviceBase[] hotkeyDevices = new DeviceBase[4];
        private string name;

        public ZoneInfo(string name)
        {
            this.name = name;
        }

        public DeviceBase GetHotkeyDevice(int index)
        {
            return this.hotkeyDevices[index];
        }

        public void SetHotkeyDevice(int index, DeviceBase device)
        {
            this.hotkeyDevices[index] = device;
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

        /// <summary>
        /// Lists and combo boxes show the zone by its name.
        /// </summary>
        public override string ToString()
        {
            return this.name;
        }
    }
}
