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
