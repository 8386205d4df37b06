/*
 * Runs ConfigToolLib's remote jobs end to end against an image file. The constructor writes a
 * blank image, points MR_STUB_IMAGE at it and builds a LibHarness with one firmware entry; Dispose
 * undoes all three. Each test starts a job through an ...A method, subscribes to its event and
 * lets harness.RunUntil pump events until the final answer arrives; Progress also waits for State
 * to return to None. Attach, RemoteProperties and direct byte edits set up and inspect the remote,
 * and Project renders devices and zones as text for line-by-line comparison.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ConfigTool_Lib;
using ConfigTool_Lib.Device;
using ConfigTool_Lib.Keys;
using ConfigTool_Tools;
using Xunit;

namespace ConfigTool.Tests
{
    /// <summary>
    /// The remote jobs as MainForm starts them: ConfigToolLib's worker runs each one as a chain of
    /// DeviceController steps against the stand-in remote (the image file named by MR_STUB_IMAGE),
    /// and its events reach the test through LibHarness, as they reach the GUI's thread. Needs
    /// MONO_IOMAP=all.
    /// </summary>
    [Collection("Remote")]
    public class RemoteJobsTests : IDisposable
    {
        /// <summary>The user page follows the 512 KiB flash in the image.</summary>
        private const int UserPage = 0x80000;
        /// <summary>
        /// Offset of the APD info table in the image; tests write an ID into its first record and
        /// clear 0x100 bytes from here to check erasing.
        /// </summary>
        private const int ApdInfo = 0x7FA00;
        /// <summary>
        /// A GUID-named folder per instance; it holds the image and the firmware file and is
        /// deleted in Dispose.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "remotejobs-" + Guid.NewGuid().ToString("N"));
        private readonly string image;
        /// <summary>
        /// Only a path: tests that need the firmware file write it themselves, so the missing-file
        /// test starts without one.
        /// </summary>
        private readonly string firmware;
        private readonly LibHarness harness;
        private readonly ConfigToolLib lib;

        public RemoteJobsTests()
        {
            JavaPlaceholder.OnPath();
            Directory.CreateDirectory(folder);
            image = Path.Combine(folder, "remote.bin");
            firmware = Path.Combine(folder, "firmware.bin");
            // Blank image of 0x80000 + 0x200 bytes, all 0xFF.
            File.WriteAllBytes(image, Enumerable.Repeat((byte)0xFF, UserPage + 0x200).ToArray());
            Environment.SetEnvironmentVariable("MR_STUB_IMAGE", image);
            // As MainForm builds them: one firmware per display, product IDs not checked.
            harness = new LibHarness(new MRemoteIDs(new List<FirmwareToProductID>
            {
                new FirmwareToProductID(MRemoteProperties.MRDisplay.LCD_RK024FH225, 0xFFFF, firmware, "1.2", "1.0"),
            }));
            lib = harness.Lib;
        }

        public void Dispose()
        {
            // The harness is disposed first, ending the library's worker before its image and
            // folder are removed.
            harness.Dispose();
            Environment.SetEnvironmentVariable("MR_STUB_IMAGE", null);
            Directory.Delete(folder, true);
        }

        /// <summary>A remote whose user page holds these properties and display code; its flash is blank.</summary>
        private void Attach(MRemoteProperties properties, byte display)
        {
            // The whole image is built fresh, so any earlier flash content is discarded.
            byte[] bytes = Enumerable.Repeat((byte)0xFF, UserPage + 0x200).ToArray();
            // The serialised properties go at the start of the user page, and the display code
            // goes at offset 0x1AF into it, the byte RemoteProperties reads back.
            properties.Serialize().CopyTo(bytes, UserPage);
            bytes[UserPage + 0x1AF] = display;
            File.WriteAllBytes(image, bytes);
        }

        private MRemoteProperties RemoteProperties()
        {
            byte[] bytes = File.ReadAllBytes(image);
            // Reads 43 bytes of serialised properties from the start of the user page, plus the
            // display byte as a one-element array.
            return new MRemoteProperties(bytes.Skip(UserPage).Take(43).ToArray(), new[] { bytes[UserPage + 0x1AF] });
        }

        /// <summary>
        /// Collects a job's progress events until one that is not a pending step and returns that
        /// one, once the library's State is None again (after a write it is reset only after the
        /// event is posted).
        /// </summary>
        private Tuple<LibErrorCode, int> Progress(List<Tuple<LibErrorCode, int>> events, Action job, string what)
        {
            // events is the list the test's own subscription fills; clearing it first keeps an
            // earlier job's answer from ending this wait.
            events.Clear();
            job();
            // Pending events carry progress; the first event of any other kind is the job's
            // result.
            harness.RunUntil(() => events.Any(e => e.Item1 != LibErrorCode.PendingCommunication), what);
            // Waiting here keeps the next job from starting while State is not yet None.
            Assert.True(SpinWait.SpinUntil(() => lib.State == ConfigToolLib.ConfigToolState.None, LibHarness.Bound), "state after " + what);
            // Returns the first non-pending event, e.g. (NoError, 100) after a complete write.
            return events.First(e => e.Item1 != LibErrorCode.PendingCommunication);
        }

        private void Load(SyviNix.APDs apds)
        {
            // The old project goes into a temp file, is loaded through LoadFileA, and the file is
            // deleted once the load has answered.
            string path = OldProjectFile.Write(apds);
            LibErrorCode? loaded = null;
            lib.OnLoadFile += (e, warnings, file) => loaded = e;
            lib.LoadFileA("SyviNix.dll", path);
            harness.RunUntil(() => loaded != null, "LoadFileA");
            File.Delete(path);
            Assert.Equal(LibErrorCode.NoError, loaded);
        }

        /// <summary>Each device with what the remote's tables hold of it (per key the APD index and key sent, IR function and code address; a macro's row), then each zone with its hotkey devices.</summary>
        private List<string> Project()
        {
            // One line per device: type name, name, APD index and the key table from Keys.
            var lines = lib.DeviceList.Select(d => d.GetType().Name + " " + d.Name + " " + d.APDIndex + ": " + Keys(d)).ToList();
            // Zone lines give the APD index of each of the four hotkeys and -1 for an empty one;
            // for example, a zone with only hotkey 3 set to a device at index 5 reads
            // "-1,-1,-1,5".
            lines.AddRange(lib.Zones.Select(z => "zone " + z.Name + ": " + string.Join(",", Enumerable.Range(0, 4).Select(i => z.GetHotkeyDevice(i) == null ? -1 : z.GetHotkeyDevice(i).APDIndex))));
            return lines;
        }

        private static string Keys(DeviceBase device)
        {
            // A macro is rendered as its generated key row in hex; the remap output is not used.
            if (device is MacroDevice)
            {
                ((MacroDevice)device).GenerateMacro(out byte[] row, out byte[] remap);
                return BitConverter.ToString(row);
            }
            IRDevice ir = device as IRDevice;
            // Every key from 0 to 63 appears as APD index/remapped key, plus the function and hex
            // IR code address for IR devices, so any difference after reading back shows in the
            // string comparison.
            return string.Join(" ", Enumerable.Range(0, 64).Select(k => (MRKeyValue)k).Select(k => device.GetApdIndexForKey(k) + "/" + device.GetKeyRemapped(k)
                + (ir == null ? string.Empty : "/" + ir.GetFunction(k) + "@" + ir.GetIrCodeAddress(k).ToString("X"))));
        }

        [Fact]
        public void PropertiesWrittenToABlankRemoteAreReadBackWithTheirFirmwareStatus()
        {
            LibErrorCode? written = null;
            lib.OnMRemoteWriteMRemoteProperties += e => written = e;
            // Manufacturer 0x1234, product 0x0042, serial 987654321, user page version 3 and
            // firmware 1.1, then two further fields and the name.
            lib.MRemoteWriteMRemotePropertiesA(new MRemoteProperties(0x1234, 0x0042, 987654321, 3, 1, 1, 7, true, "Living room"));
            harness.RunUntil(() => written != null, "MRemoteWriteMRemotePropertiesA");
            Assert.Equal(LibErrorCode.NoError, written);

            Tuple<LibErrorCode, MRemoteProperties, MRemoteIDs.Status> read = null;
            lib.OnGetMRemoteInformation += (e, p, s) => read = Tuple.Create(e, p, s);
            // A separate job reads the properties back and rates the firmware against the
            // harness's entry.
            lib.MRemoteUploadRemotePropertiesA();
            harness.RunUntil(() => read != null, "MRemoteUploadRemotePropertiesA");
            Assert.Equal(LibErrorCode.NoError, read.Item1);
            Assert.Equal(new object[] { "Living room", (byte)1, (byte)1, (ushort)0x1234, (ushort)0x0042, 987654321u },
                new object[] { read.Item2.Name, read.Item2.FwMajor, read.Item2.FwMinor, read.Item2.ManufactorId, read.Item2.ProductId, read.Item2.SerialNumber });
            // 1.1 lies between the minimum 1.0 and the current 1.2.
            Assert.Equal(MRemoteIDs.Status.FirmwareUpdatePossible, read.Item3);
        }

        [Fact]
        public void FirmwareStatusComparesTheWholeVersionWithTheFirmwareOfTheRemotesDisplay()
        {
            // As MainForm builds them: the 8 MB remote's firmware first, then the 32 MB one's,
            // which here accepts versions from 1.11 on.
            lib.MRemoteIDs = new MRemoteIDs(new List<FirmwareToProductID>
            {
                new FirmwareToProductID(MRemoteProperties.MRDisplay.LCD_TM024HDH29, 0xFFFF, firmware, "1.22", "1.22"),
                new FirmwareToProductID(MRemoteProperties.MRDisplay.LCD_RK024FH225, 0xFFFF, firmware, "2.11", "1.11"),
            });
            var statuses = new List<MRemoteIDs.Status>();
            lib.OnGetMRemoteInformation += (e, p, s) => statuses.Add(s);
            // Both passes use minor version 11, so major 2 gives 2.11 and major 1 gives 1.11.
            foreach (byte major in new byte[] { 2, 1 })
            {
                // Display code 3 is read back as LCD_RK024FH225, as the firmware update test's
                // Display check shows.
                Attach(new MRemoteProperties(0x1234, 0x0042, 1, 3, major, 11, 0, false, "Remote"), 3);
                int count = statuses.Count;
                lib.MRemoteUploadRemotePropertiesA();
                harness.RunUntil(() => statuses.Count > count, "MRemoteUploadRemotePropertiesA");
            }
            // 2.11 equals the LCD_RK024FH225 entry's current version, giving AllOK, and 1.11 is
            // its minimum, giving an update possible; against the first entry, 2.11 and 1.11 would
            // rate differently.
            Assert.Equal(new[] { MRemoteIDs.Status.AllOK, MRemoteIDs.Status.FirmwareUpdatePossible }, statuses.ToArray());
        }

        [Fact]
        public void DevicesAndZonesWrittenToTheRemoteAreReadBackIntoAnEmptyProject()
        {
            Attach(new MRemoteProperties(0x1234, 0x0042, 1, 3, 1, 2, 0, false, "Remote"), 3);
            // IR devices come from an old project (the IR database cannot open here).
            var apds = OldProjectFile.Empty();
            // TV takes IR row 0 with keys 0, 1 and 2; Receiver takes row 1 with keys 0 and 5, its
            // codes placed after TV's.
            OldProjectFile.AddIrDevice(apds, 0, "TV", 0, 1, 2);
            OldProjectFile.AddIrDevice(apds, 1, "Receiver", 0, 5);
            // Slot 2 is a mix on slot 0 whose key 5 sends key 5 of slot 1.
            OldProjectFile.AddIrMix(apds, 2, "TV mix", 0, 5, 1, 5);
            Load(apds);
            IRDevice tv = (IRDevice)lib.DeviceList[0];
            lib.DeleteZone(lib.Zones[0]);
            lib.CreateRFDevice("Beamer", "RF");
            // Index 3, because the three loaded devices come first and the new RF device follows
            // them.
            RFDevice beamer = (RFDevice)lib.DeviceList[3];
            var beamerMix = new RFMixDevice("Beamer mix", beamer);
            // Key 1 of the Beamer mix sends the TV's function on key 1.
            beamerMix.SetMapping((MRKeyValue)1, tv, tv.GetFunction((MRKeyValue)1));
            lib.AddDevice(beamerMix);
            MacroDevice movie = lib.CreateMacro("Movie");
            movie.CreateNewIRMacroCommandsForDevice(tv);
            movie.CreateNewRFCommandsForDevice(beamer);
            lib.AddDevice(movie);
            lib.AddNewZone("Living");
            lib.AddNewZone("Kitchen");
            lib.Zones[0].SetHotkeyDevice(0, tv);
            lib.Zones[0].SetHotkeyDevice(1, movie);
            lib.Zones[1].SetHotkeyDevice(3, beamerMix);

            var written = new List<Tuple<LibErrorCode, int>>();
            lib.OnMRDownloadDevicesProgress += (e, p) => written.Add(Tuple.Create(e, p));
            Assert.Equal(Tuple.Create(LibErrorCode.NoError, 100), Progress(written, lib.MRemoteDownloadDevicesA, "MRemoteDownloadDevicesA"));
            List<string> project = Project();
            // Six devices: three loaded, the Beamer, its mix and the macro.
            Assert.Equal(6, project.Count(l => !l.StartsWith("zone")));

            // Reset empties the project, so everything compared below comes from the remote.
            lib.Reset();
            Assert.Empty(lib.DeviceList);
            var read = new List<Tuple<LibErrorCode, int>>();
            lib.OnMRUploadDevicesProgress += (e, p, macroChanged) => read.Add(Tuple.Create(e, p));
            Assert.Equal(Tuple.Create(LibErrorCode.NoError, 100), Progress(read, lib.MRemoteUploadDevicesA, "MRemoteUploadDevicesA"));
            // Types, names, APD indexes, key tables and zones must all match what was written,
            // line by line.
            Assert.Equal(project, Project());
        }

        [Fact]
        public void WritingTheProjectMergesTheRemotesPairedRFDeviceAndThenWritesChangedProperties()
        {
            Attach(new MRemoteProperties(0x1234, 0x0042, 555, 3, 1, 2, 0, false, "Living room"), 3);
            lib.CreateRFDevice("Beamer", "RF");
            lib.AddNewZone("Living");
            var written = new List<Tuple<LibErrorCode, int>>();
            lib.OnMRDownloadDevicesProgress += (e, p) => written.Add(Tuple.Create(e, p));
            var read = new List<Tuple<LibErrorCode, int>>();
            lib.OnMRUploadDevicesProgress += (e, p, macroChanged) => read.Add(Tuple.Create(e, p));
            // The first write puts the Beamer and the zone onto the blank remote.
            Assert.Equal(Tuple.Create(LibErrorCode.NoError, 100), Progress(written, lib.MRemoteDownloadDevicesA, "MRemoteDownloadDevicesA"));
            // Reading the devices gives the project the remote's properties; the project renames it.
            Assert.Equal(Tuple.Create(LibErrorCode.NoError, 100), Progress(read, lib.MRemoteUploadDevicesA, "MRemoteUploadDevicesA"));
            // The rename and the new Radio device change only the project until MRemoteDownloadA
            // runs.
            lib.MRemoteSetName("Kitchen");
            lib.CreateRFDevice("Radio", "RF");
            // Meanwhile the remote pairs the Beamer: its record gets an ID (the 34-byte records
            // follow a 5-byte header; each starts with the ID and has the name at 14).
            byte[] bytes = File.ReadAllBytes(image);
            // These eight bytes go into the ID field of the first record, the Beamer's.
            new byte[] { 0xAB, 0xCD, 0x00, 0x07, 0, 0, 0, 9 }.CopyTo(bytes, ApdInfo + 5);
            File.WriteAllBytes(image, bytes);

            Assert.Equal(Tuple.Create(LibErrorCode.NoError, 100), Progress(written, lib.MRemoteDownloadA, "MRemoteDownloadA"));
            // The merge with what the remote held brought in something the project's device list
            // lacked.
            Assert.True(lib.MergeDiffersFromDeviceList);
            bytes = File.ReadAllBytes(image);
            // The paired ID is still in the image after the write, so the project's Beamer did not
            // overwrite it.
            Assert.Equal(new byte[] { 0xAB, 0xCD, 0x00, 0x07, 0, 0, 0, 9 }, bytes.Skip(ApdInfo + 5).Take(8));
            // Radio lies in the second record, at ApdInfo + 5 + 34, with its name 14 bytes further
            // on.
            Assert.Equal("Radio", new string(bytes.Skip(ApdInfo + 5 + 34 + 14).Take(5).Select(b => (char)b).ToArray()));
            MRemoteProperties remote = RemoteProperties();
            Assert.Equal("Kitchen", remote.Name);
            // The name comes from the project, while serial 555 stays as the remote held it.
            Assert.Equal(555u, remote.SerialNumber);
        }

        [Fact]
        public void FirmwareUpdateWritesTheFirmwareWithAndWithoutErasingAndKeepsThePropertiesOnTheRemote()
        {
            Attach(new MRemoteProperties(0x1234, 0x0042, 77, 2, 1, 1, 5, false, "Living room"), 3);
            // 0x69E00 bytes of firmware; only bytes from 0x8000 on are compared with the image.
            byte[] code = new byte[0x69E00];
            new Random(5).NextBytes(code);
            File.WriteAllBytes(firmware, code);
            var updates = new List<Tuple<LibErrorCode, int>>();
            lib.OnUpdateFirmware += (e, p) => updates.Add(Tuple.Create(e, p));

            Assert.Equal(Tuple.Create(LibErrorCode.NoError, 100), Progress(updates, () => lib.MRemoteUpdateFirmwareA(false), "MRemoteUpdateFirmwareA(false)"));
            // Without erasing, image bytes 0x8000 through 0x69DFF must equal the file's.
            Assert.Equal(code.Skip(0x8000), File.ReadAllBytes(image).Skip(0x8000).Take(0x69E00 - 0x8000));
            // A version 2 user page is raised to version 3 and written back.
            Assert.Equal(3, RemoteProperties().UserPageVersion);

            // Erasing also clears the tables beyond the firmware; the properties are written back.
            byte[] bytes = File.ReadAllBytes(image);
            // Zeroes 0x100 bytes of the APD info table, so only an erase can make them 0xFF again.
            Array.Clear(bytes, ApdInfo, 0x100);
            File.WriteAllBytes(image, bytes);
            // A different seed gives different firmware, so the second comparison cannot pass on
            // the first update's bytes.
            new Random(6).NextBytes(code);
            File.WriteAllBytes(firmware, code);
            Assert.Equal(Tuple.Create(LibErrorCode.NoError, 100), Progress(updates, () => lib.MRemoteUpdateFirmwareA(true), "MRemoteUpdateFirmwareA(true)"));
            bytes = File.ReadAllBytes(image);
            Assert.Equal(code.Skip(0x8000), bytes.Skip(0x8000).Take(0x69E00 - 0x8000));
            Assert.All(bytes.Skip(ApdInfo).Take(0x100), b => Assert.Equal(0xFF, b));
            MRemoteProperties remote = RemoteProperties();
            // The user page stays at version 3, and name, serial and display survive the erase.
            Assert.Equal(new object[] { (ushort)3, "Living room", 77u, MRemoteProperties.MRDisplay.LCD_RK024FH225 }, new object[] { remote.UserPageVersion, remote.Name, remote.SerialNumber, remote.Display });
        }

        [Fact]
        public void FirmwareUpdateWithoutTheFirmwareFileEndsInFileNotFoundFWAndWithAShortOneInFileError()
        {
            Attach(new MRemoteProperties(0x1234, 0x0042, 77, 3, 1, 1, 0, false, "Living room"), 3);
            var updates = new List<Tuple<LibErrorCode, int>>();
            lib.OnUpdateFirmware += (e, p) => updates.Add(Tuple.Create(e, p));
            // The firmware file does not exist yet, so the job ends in FileNotFoundFW.
            Assert.Equal(LibErrorCode.FileNotFoundFW, Progress(updates, () => lib.MRemoteUpdateFirmwareA(false), "MRemoteUpdateFirmwareA").Item1);
            // 0x8000 bytes, far shorter than the 0x69E00 a full firmware has.
            File.WriteAllBytes(firmware, new byte[0x8000]);
            updates.Clear();
            lib.MRemoteUpdateFirmwareA(true);
            // Waits for a FileError among the events rather than for the first final one, and
            // skips Progress's State wait.
            harness.RunUntil(() => updates.Any(e => e.Item1 == LibErrorCode.FileError), "MRemoteUpdateFirmwareA(true)");
        }

        [Fact]
        public void ConnectThenDisconnect()
        {
            Tuple<LibErrorCode, bool> connecting = null;
            // Pending events are progress reports; only the final one is kept.
            lib.OnMRConnectingProcess += (e, connected, percent) => { if (e != LibErrorCode.PendingCommunication) connecting = Tuple.Create(e, connected); };
            bool disconnected = false;
            lib.OnDisconnectMRemote += () => disconnected = true;
            lib.MRemoteConnectA();
            harness.RunUntil(() => connecting != null, "MRemoteConnectA");
            Assert.Equal(Tuple.Create(LibErrorCode.NoError, true), connecting);
            // MRConnected is true after a successful connect and must be false once the disconnect
            // event has arrived.
            Assert.True(lib.MRConnected);
            lib.MRemoteDisconnectA();
            harness.RunUntil(() => disconnected, "MRemoteDisconnectA");
            Assert.False(lib.MRConnected);
        }

        [Fact]
        public void ConnectWithoutRemoteEndsInAnErrorAfterTheWait()
        {
            // With the variable unset, the connect finds no remote image.
            Environment.SetEnvironmentVariable("MR_STUB_IMAGE", null);
            Tuple<LibErrorCode, bool> connecting = null;
            lib.OnMRConnectingProcess += (e, connected, percent) => { if (e != LibErrorCode.PendingCommunication) connecting = Tuple.Create(e, connected); };
            lib.MRemoteConnectA();
            harness.RunUntil(() => connecting != null, "MRemoteConnectA");
            // Any error other than NoError is accepted, but connected must be false.
            Assert.NotEqual(LibErrorCode.NoError, connecting.Item1);
            Assert.False(connecting.Item2);
        }
    }
}
