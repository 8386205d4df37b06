using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using SyviNix;
using SyviNix.Strukturen_auf_MR;

namespace ConfigTool.Tests
{
    /// <summary>Writes an old binary project (a serialised SyviNix.APDs) as the old program saved it.</summary>
    public static class OldProjectFile
    {
        /// <summary>An empty project: every APD slot deleted, no zones, keys unassigned (255).</summary>
        public static APDs Empty()
        {
            var apds = new APDs
            {
                apd_flash_g = new APDInfoFlash { u16_version = 1, apd_array = new APDInfo[24], zone_array = new ZoneInfo[8] },
                ir_codes_flash_g = new IRCodeFlash { u16_version = 1, ir_address_array = new uint[24, 65] },
                apd_keys_flash_g = new APDKeysFlash { apd_keys_array = new byte[24, 64] },
                apd_keys_remapped_keys_flash_g = new ConfigTool_Oberfläche_v1.MR.APDKeysRemappedKeysFlash { apd_keys_remapped_keys_array = new byte[24, 64] },
                ir_keys_flash = new IRKeysFlash { ir_device = new SyviNix.Strukturen_auf_MR.IRDevice[24] },
            };
            for (int i = 0; i < 24; i++)
            {
                apds.apd_flash_g.apd_array[i] = new APDInfo
                {
                    did_device = new SyviNix.Strukturen_auf_MR.DeviceID(),
                    u8_address = new byte[5],
                    u8_mode = MRDefines.APDMode.MRAPDMODE_DELETED,
                    psz_name = new char[20],
                };
                apds.ir_keys_flash.ir_device[i] = new SyviNix.Strukturen_auf_MR.IRDevice
                {
                    key_info = new IRKeyInfo { ir_device_information = new IRCodeCommon() },
                    key_code = new IRKeyCode[0],
                };
                for (int k = 0; k < 64; k++)
                {
                    apds.apd_keys_flash_g.apd_keys_array[i, k] = 255;
                    apds.apd_keys_remapped_keys_flash_g.apd_keys_remapped_keys_array[i, k] = 255;
                }
            }
            for (int z = 0; z < 8; z++)
            {
                apds.apd_flash_g.zone_array[z] = new ZoneInfo { au8_apd_hotkeys = new byte[4], psz_name = new char[20] };
            }
            return apds;
        }

        /// <summary>
        /// Puts an IR device into APD slot <paramref name="slot"/> with one raw code on each of
        /// <paramref name="keys"/>. IR devices take the IR rows in the order they are added, and
        /// their codes lie back to back from the remote's IR code base address, as the remote
        /// lays them out.
        /// </summary>
        public static void AddIrDevice(APDs apds, int slot, string name, params byte[] keys)
        {
            SyviNix.Strukturen_auf_MR.IRDevice[] rows = apds.ir_keys_flash.ir_device;
            int row = 0;
            uint address = 2147925092u;
            for (; rows[row].key_info.u16_tag == 0xABCD; row++)
            {
                address += 20u + 8u * rows[row].key_info.u16_num_keys;
            }
            apds.apd_flash_g.apd_array[slot].u8_mode = MRDefines.APDMode.MRAPDMODE_IR;
            apds.apd_flash_g.apd_array[slot].psz_name = name.ToCharArray();
            apds.ir_codes_flash_g.ir_address_array[row, 0] = address + 8u;
            IRKeyCode[] codes = new IRKeyCode[keys.Length];
            for (int i = 0; i < keys.Length; i++)
            {
                codes[i] = new IRKeyCode { u8_nRepeatSeq = 1, u16_key_code = new ushort[] { (ushort)(100 + 10 * row + i), 200 } };
                apds.ir_codes_flash_g.ir_address_array[row, keys[i] + 1] = address + 20u + 8u * (uint)i;
            }
            rows[row] = new SyviNix.Strukturen_auf_MR.IRDevice
            {
                key_info = new IRKeyInfo
                {
                    u16_tag = 0xABCD,
                    u16_num_keys = (ushort)keys.Length,
                    u32_set_of_codes = (uint)(row + 1),
                    ir_device_information = new IRCodeCommon { u8_id = MRDefines.IRCodeID.MRIRCODE_RAW, u16_one_period_us = 26, u32_pwm_period = 458, u32_pwm_duty_cycle = 152 },
                },
                key_code = codes,
            };
        }

        /// <summary>
        /// Puts an IR mix device on <paramref name="baseSlot"/> into slot <paramref name="slot"/>,
        /// whose <paramref name="key"/> sends the function of <paramref name="targetKey"/> of the
        /// device in <paramref name="targetSlot"/>.
        /// </summary>
        public static void AddIrMix(APDs apds, int slot, string name, int baseSlot, byte key, int targetSlot, byte targetKey)
        {
            apds.apd_flash_g.apd_array[slot].u8_mode = MRDefines.APDMode.MRAPDMODE_MIXED;
            apds.apd_flash_g.apd_array[slot].psz_name = name.ToCharArray();
            apds.apd_flash_g.apd_array[slot].u8_address[0] = (byte)baseSlot;
            apds.apd_keys_flash_g.apd_keys_array[slot, key] = (byte)targetSlot;
            apds.apd_keys_remapped_keys_flash_g.apd_keys_remapped_keys_array[slot, key] = targetKey;
        }

        /// <summary>Puts an RF device with its device ID and five-byte address into slot <paramref name="slot"/>.</summary>
        public static void AddRfDevice(APDs apds, int slot, string name, ushort manufacturer, ushort product, uint serial, byte[] address)
        {
            APDInfo apd = apds.apd_flash_g.apd_array[slot];
            apd.u8_mode = MRDefines.APDMode.MRAPDMODE_RF;
            apd.psz_name = name.ToCharArray();
            apd.did_device = new SyviNix.Strukturen_auf_MR.DeviceID { u16_manufacturer_id = manufacturer, u16_product_id = product, u32_serial_no = serial };
            apd.u8_address = address;
        }

        /// <summary>Puts a macro into slot <paramref name="slot"/>: its key row holds the macro (header byte, then the steps).</summary>
        public static void AddMacro(APDs apds, int slot, string name, params byte[] row)
        {
            apds.apd_flash_g.apd_array[slot].u8_mode = MRDefines.APDMode.MRADPMODE_MACRO;
            apds.apd_flash_g.apd_array[slot].psz_name = name.ToCharArray();
            for (int k = 0; k < row.Length; k++)
            {
                apds.apd_keys_flash_g.apd_keys_array[slot, k] = row[k];
            }
        }

        public static string Write(APDs apds)
        {
            string path = Path.Combine(Path.GetTempPath(), "oldproject-" + Guid.NewGuid().ToString("N") + ".mrp");
            using (var stream = File.Create(path))
            {
                new BinaryFormatter().Serialize(stream, apds);
            }
            return path;
        }
    }
}
