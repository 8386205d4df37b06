using System.Collections.Generic;
using ConfigTool_Lib.Device;
using ConfigTool_Lib.Zone;

namespace ConfigTool_Lib
{
    /// <summary>
    /// Devices and zones of the project. A device's APD index is its position in the list, so
    /// the indices are renumbered whenever the list changes. At most 24 devices and 8 zones.
    /// Before a write the list is merged with the devices the remote holds (ReplaceDevices); the
    /// merged list is written and can be taken over into the project (UseNewerDevicesAsDefault).
    /// </summary>
    internal class DeviceStore
    {
        private const int MaxDevices = 24;
        private const int MaxZones = 8;

        private List<DeviceBase> devices = new List<DeviceBase>();
        private List<ZoneInfo> zones = new List<ZoneInfo>();
        /// <summary>
        /// The list merged with the remote's devices; null until ReplaceDevices runs.
        /// </summary>
        private List<DeviceBase> newerDevices = null;

        /// <summary>
        /// The live list: the GUI replaces edited devices in it directly.
        /// </summary>
        public List<DeviceBase> GetDevices()
        {
            return this.devices;
        }

        /// <summary>
        /// The live list.
        /// </summary>
        public List<ZoneInfo> GetZones()
        {
            return this.zones;
        }

        /// <summary>
        /// Appends the device with the next APD index; false when 24 devices exist.
        /// </summary>
        public bool Add(DeviceBase device)
        {
            if (this.devices.Count >= MaxDevices)
            {
                return false;
            }
            device.APDIndex = this.devices.Count;
            this.devices.Add(device);
            return true;
        }

        /// <summary>
        /// Appends a zone with this name unless 8 zones exist.
        /// </summary>
        public void Add(string zoneName)
        {
            if (this.zones.Count < MaxZones)
            {
                this.zones.Add(new ZoneInfo(zoneName));
            }
        }

        /// <summary>
        /// Removes the device and drops the other devices' uses of it. A device that used it and
        /// afterwards still depends on it (a mix on it as base) or holds nothing any more (a mix
        /// without mappings, a macro without steps) is removed the same way. Hotkey slots that
        /// held a removed device are emptied.
        /// </summary>
        public void Remove(DeviceBase device)
        {
            // Devices the GUI put in place of edited ones are bound first, while the APD indices
            // still match the positions.
            this.rebind();
            List<DeviceBase> removed = new List<DeviceBase>();
            removed.Add(device);
            for (int i = 0; i < removed.Count; i++)
            {
                DeviceBase gone = removed[i];
                List<DeviceBase> affected = this.affectedBy(gone);
                this.devices.Remove(gone);
                foreach (DeviceBase d in this.devices)
                {
                    d.DeleteDependenciesToDevice(gone);
                }
                foreach (DeviceBase d in affected)
                {
                    if (!removed.Contains(d) && (d.AffectedByDeletingDevice(gone) || d.CanBeRemoved()))
                    {
                        removed.Add(d);
                    }
                }
            }
            foreach (ZoneInfo zone in this.zones)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (removed.Contains(zone.GetHotkeyDevice(i)))
                    {
                        zone.SetHotkeyDevice(i, null);
                    }
                }
            }
            this.renumber(this.devices);
        }

        public void Remove(ZoneInfo zone)
        {
            this.zones.Remove(zone);
        }

        /// <summary>
        /// The other devices that report being affected by deleting this one; devices the GUI put
        /// in place of edited ones are bound first, as Remove does.
        /// </summary>
        public List<DeviceBase> AffectedByDeleting(DeviceBase device)
        {
            this.rebind();
            return this.affectedBy(device);
        }

        private List<DeviceBase> affectedBy(DeviceBase device)
        {
            List<DeviceBase> affected = new List<DeviceBase>();
            foreach (DeviceBase d in this.devices)
            {
                if (d != device && d.AffectedByDeletingDevice(device))
                {
                    affected.Add(d);
                }
            }
            return affected;
        }

        /// <summary>
        /// True when the merged list holds other devices than the project's list.
        /// </summary>
        public bool Differs()
        {
            if (this.newerDevices == null)
            {
                return false;
            }
            if (this.newerDevices.Count != this.devices.Count)
            {
                return true;
            }
            for (int i = 0; i < this.devices.Count; i++)
            {
                if (this.newerDevices[i] != this.devices[i])
                {
                    return true;
                }
            }
            return false;
        }

        public void SwapZones(int index1, int index2)
        {
            ZoneInfo zone = this.zones[index1];
            this.zones[index1] = this.zones[index2];
            this.zones[index2] = zone;
        }

        public void RemoveAll()
        {
            this.devices = new List<DeviceBase>();
            this.zones = new List<ZoneInfo>();
            this.newerDevices = null;
        }

        /// <summary>
        /// Drops the merged list; the project's list is written again as it is.
        /// </summary>
        public void LoadDevicesA()
        {
            this.newerDevices = null;
        }

        /// <summary>
        /// Takes over the merge: each RF device of the project that the merged list replaced gets
        /// the device ID and address of the remote's device. The project keeps its device objects,
        /// so mixes, macros and hotkeys stay bound to them.
        /// </summary>
        public void UseNewerDevicesAsDefault()
        {
            if (this.newerDevices == null)
            {
                return;
            }
            for (int i = 0; i < this.devices.Count && i < this.newerDevices.Count; i++)
            {
                if (this.newerDevices[i] != this.devices[i])
                {
                    this.devices[i].SetDeviceID(new DeviceID(this.newerDevices[i].DeviceID));
                    this.devices[i].SetAddressBytes((byte[])this.newerDevices[i].GetAddressBytes().Clone());
                }
            }
            this.newerDevices = null;
        }

        /// <summary>
        /// Merges what the remote holds into a copy of the project's list: an RF device of the
        /// project whose name an RF device on the remote carries is replaced by the remote's
        /// device when the remote's has another device ID or address (the remote pairs RF devices
        /// and keeps their IDs). Everything else is the project's. heldDevices is null when
        /// nothing was read from the remote.
        /// </summary>
        public void ReplaceDevices(List<DeviceBase> heldDevices)
        {
            this.newerDevices = new List<DeviceBase>(this.devices);
            if (heldDevices == null)
            {
                return;
            }
            for (int i = 0; i < this.newerDevices.Count; i++)
            {
                RFDevice own = this.newerDevices[i] as RFDevice;
                if (own == null)
                {
                    continue;
                }
                foreach (DeviceBase held in heldDevices)
                {
                    if (held is RFDevice && held != own && held.Name == own.Name)
                    {
                        if (!held.DeviceID.IsSame(own.DeviceID) || !sameBytes(held.GetAddressBytes(), own.GetAddressBytes()))
                        {
                            held.APDIndex = i;
                            this.newerDevices[i] = held;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The devices to write: the merged list, the project's list if nothing was merged.
        /// </summary>
        public List<DeviceBase> GetDevicesToWrite()
        {
            if (this.newerDevices != null)
            {
                return this.newerDevices;
            }
            return this.devices;
        }

        public List<ZoneInfo> GetZonesToWrite()
        {
            return this.zones;
        }

        /// <summary>
        /// Takes the devices and zones of a loaded project or of a read from the remote. Empty
        /// (null) slots are left out and the APD indices renumbered; the zones hold the devices
        /// themselves, so they stay right.
        /// </summary>
        public void SetData(List<DeviceBase> devices, List<ZoneInfo> zones)
        {
            this.devices = new List<DeviceBase>();
            foreach (DeviceBase device in devices)
            {
                if (device != null)
                {
                    this.devices.Add(device);
                }
            }
            this.renumber(this.devices);
            this.zones = new List<ZoneInfo>(zones);
            this.newerDevices = null;
        }

        private void renumber(List<DeviceBase> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                list[i].APDIndex = i;
            }
        }

        /// <summary>
        /// Points the mixes, macros and hotkeys at the devices in the list by the APD index of the
        /// devices they hold: the GUI puts an edited copy of a device in place of the device, and
        /// the copy has its APD index.
        /// </summary>
        private void rebind()
        {
            DeviceBase[] byApd = this.devices.ToArray();
            foreach (DeviceBase device in this.devices)
            {
                if (device is IRMixDevice)
                {
                    ((IRMixDevice)device).ReplaceDevicesByAPDIndex(byApd);
                }
                if (device is RFMixDevice)
                {
                    ((RFMixDevice)device).ReplaceDevicesByAPDIndex(byApd);
                }
                if (device is MacroDevice)
                {
                    ((MacroDevice)device).SetDevices(this.devices);
                }
            }
            foreach (ZoneInfo zone in this.zones)
            {
                for (int i = 0; i < 4; i++)
                {
                    DeviceBase hotkey = zone.GetHotkeyDevice(i);
                    if (hotkey != null && hotkey.APDIndex >= 0 && hotkey.APDIndex < byApd.Length)
                    {
                        zone.SetHotkeyDevice(i, byApd[hotkey.APDIndex]);
                    }
                }
            }
        }

        private static bool sameBytes(byte[] a, byte[] b)
        {
            if (a.Length != b.Length)
            {
                return false;
            }
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                {
                    return false;
                }
            }
            return true;
        }
    }
}
