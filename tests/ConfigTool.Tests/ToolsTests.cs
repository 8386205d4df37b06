/*
 * Checks the file and data helpers without a window: Legacy.LoadMe turning an old project file
 * into five byte tables, IntelHex reading records into one byte array and writing bytes back as
 * records, and DistinctBy. The old project is built with OldProjectFile, written to a temporary
 * file and read back through LoadMe. The hex tests feed record lists and compare the resulting
 * bytes or the record count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ConfigTool_Tools;
using SyviNix;
using Xunit;

namespace ConfigTool.Tests
{
    public class ToolsTests
    {
        [Fact]
        public void LegacyLoadMeReturnsTheFiveTablesOfAnOldProject()
        {
            var apds = OldProjectFile.Empty();
            apds.apd_flash_g.u8_number_apds = 1;
            apds.apd_flash_g.apd_array[0].u8_mode = SyviNix.Strukturen_auf_MR.MRDefines.APDMode.MRAPDMODE_RF;
            apds.apd_flash_g.apd_array[0].psz_name = "TV".ToCharArray();
            string path = OldProjectFile.Write(apds);

            // The five out tables come back with fixed sizes, whatever the project's content, as
            // the length checks below expect.
            bool ok = new Legacy().LoadMe(path, out byte[] apdInfo, out byte[] irCodes, out byte[] apdKeys, out byte[] apdKeysRem, out byte[] irCodeKeys);

            Assert.True(ok);
            Assert.Equal(1013, apdInfo.Length);
            Assert.Equal(6244, irCodes.Length);
            Assert.Equal(1536, apdKeys.Length);
            Assert.Equal(1536, apdKeysRem.Length);
            Assert.Equal(85816, irCodeKeys.Length);
            // The test expects the entry count at byte 3, and the first entry, from byte 5 on,
            // with its mode at offset 13 and its name from offset 14.
            Assert.Equal(1, apdInfo[3]);
            Assert.Equal(1, apdInfo[5 + 13]);
            Assert.Equal((byte)'T', apdInfo[5 + 14]);
            File.Delete(path);
        }

        [Fact]
        public void LegacyLoadMeRefusesAFileThatIsNoOldProject()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "no project");

            bool ok = new Legacy().LoadMe(path, out byte[] apdInfo, out byte[] irCodes, out byte[] apdKeys, out byte[] apdKeysRem, out byte[] irCodeKeys);

            Assert.False(ok);
            // On failure the out tables stay null rather than empty.
            Assert.Null(apdInfo);
            Assert.Null(irCodeKeys);
            File.Delete(path);
        }

        [Fact]
        public void HexFileGivesTheBytesAtTheirAddressesWithGapsZeroAndIgnoresStartAddresses()
        {
            // The type 04 record sets the upper address to 0x0001, so the data lie at 0x10000 and
            // 0x10004; the type 03 and 05 records carry start addresses only.
            var hex = new List<string>
            {
                ":020000040001F9",
                ":0200000011AA43",
                ":0100040022D9",
                ":0400000300000000F9",
                ":0400000500000000F7",
                ":00000001FF",
            };

            byte[] data = IntelHex.GetDataOfCompleteHexfile(hex);

            // The array begins at the lowest data address, 0x10000, and the gap at 0x10002 and
            // 0x10003 is filled with zeros.
            Assert.Equal(new byte[] { 0x11, 0xAA, 0, 0, 0x22 }, data);
            // Four bytes are asked for at 0x10001, but only the one byte the record holds there
            // comes back, 0xAA; an address in the gap gives null.
            Assert.Equal(new byte[] { 0xAA }, IntelHex.GetDataFromAddress(hex, 0x10001, 4));
            Assert.Null(IntelHex.GetDataFromAddress(hex, 0x10003, 1));
        }

        [Fact]
        public void SegmentRecordPlacesDataAtSegmentTimesSixteen()
        {
            var hex = new List<string>
            {
                ":020000021000EC",
                ":02001000334477",
                ":020000020000FC",
                ":0100000055AA",
                ":00000001FF",
            };

            byte[] data = IntelHex.GetDataOfCompleteHexfile(hex);

            // 0x55 at 0x0000; 0x33 0x44 at 0x1000 * 16 + 0x10.
            Assert.Equal(0x10012, data.Length);
            Assert.Equal(0x55, data[0]);
            Assert.Equal(0x33, data[0x10010]);
            Assert.Equal(0x44, data[0x10011]);
        }

        [Fact]
        public void GeneratedRecordsOf16BytesNeedTheNextAddressRecordAfter64KiB()
        {
            // An address record, 4096 data records up to 0xFFF0, the next address record, the last
            // data record and the end-of-file record.
            List<string> lines = IntelHex.GenerateList(new byte[0x10010], IntelHex.Addresstype.int32, IntelHex.DataAlignment.align_16, 0x30000);

            // 0x10010 bytes make 4097 records of 16 bytes; with two address records and the end
            // record that gives 4100 lines, and index 4097 is the second address record.
            Assert.Equal(4100, lines.Count);
            Assert.Equal(lines[0].Length, lines[4097].Length);
        }

        [Fact]
        public void DistinctByKeepsTheFirstItemOfEachKeyANullKeyToo()
        {
            var items = new[] { Tuple.Create("a", 1), Tuple.Create((string)null, 2), Tuple.Create("a", 3), Tuple.Create((string)null, 4) };

            // A null key counts as a key of its own: the first items for "a" and null, 1 and 2,
            // are kept.
            Assert.Equal(new[] { 1, 2 }, items.DistinctBy(item => item.Item1).Select(item => item.Item2));
        }
    }
}
