/*
 * Exercises ConfigToolLib's project jobs on one LibHarness per test. Device creation is observed
 * through the DeviceCreated and DeviceAdded events, collected in two lists. Macro, zone and mix
 * edits are synchronous calls checked right after they are made. Events that arrive later are run
 * with RunPosted or RunUntil before any assertion. Helpers build IR devices without codes, turn
 * macro steps into comparable strings, and load a project while recording its result; reflection
 * reads the internal address bytes and IR codes of loaded devices.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ConfigTool_Lib;
using ConfigTool_Lib.Device;
using ConfigTool_Lib.Infrared;
using ConfigTool_Lib.Keys;
using ConfigTool_Tools;
using Xunit;

namespace ConfigTool.Tests
{
    /// <summary>
    /// The project jobs of ConfigToolLib as the pages call them: devices, macros and zones edited on
    /// the GUI's thread, projects saved and loaded by the worker, every event coming through the
    /// SynchronizationContext (LibHarness). Needs MONO_IOMAP=all (SyviNix.dll is found by a
    /// backslash path).
    /// </summary>
    [Collection("Remote")]
    public class LibraryJobsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own library, worker
        /// and temporary folder, and Dispose removes them.
        /// </summary>
        private readonly LibHarness ui = new LibHarness();
        /// <summary>
        /// Holds each device that DeviceCreated reports. Load clears it, so after a load it lists
        /// only the loaded devices, in the order they were created.
        /// </summary>
        private readonly List<DeviceBase> created = new List<DeviceBase>();
        /// <summary>
        /// Holds each device DeviceAdded reports, including the null the library reports when it
        /// refuses a device.
        /// </summary>
        private readonly List<DeviceBase> added = new List<DeviceBase>();

        public LibraryJobsTests()
        {
            // The assertion runs inside the event, which executes on the thread calling RunUntil
            // or RunPosted, so a failed creation makes that call throw.
            Lib.DeviceCreated += (e, device) => { Assert.Equal(LibErrorCode.NoError, e); created.Add(device); };
            Lib.DeviceAdded += (e, device) => added.Add(device);
        }

        public void Dispose()
        {
            ui.Dispose();
        }

        private ConfigToolLib Lib
        {
            get { return ui.Lib; }
        }

        /// <summary>An IR device as the IR page adds it, function i on key i (without codes: nothing here sends one).</summary>
        private IRDevice AddIr(string name, params string[] functions)
        {
            // Functions carry no IR code; only names and key positions are used here.
            List<IRFunction> list = functions.Select(f => new IRFunction(f, null)).ToList();
            var device = new IRDevice(name, string.Empty, string.Empty, string.Empty, null, list, 0);
            // Function i goes on key i, so AddIr("TV", "Power", "Mute") puts Power on KEY_00 and
            // Mute on KEY_01; the edit test relies on this.
            device.SetFunctions(list.Select((f, i) => (MRCommandBase)new MRIRCommand((MRKeyValue)i, new IRFunctionMap(device, f))).ToList());
            Lib.AddDevice(device);
            return device;
        }

        private RFDevice AddRf(string name)
        {
            // Creation completes through a posted DeviceCreated event, so RunPosted must run it
            // before created.Last() can be this device.
            Lib.CreateRFDevice(name, "Device");
            ui.RunPosted();
            return (RFDevice)created.Last();
        }

        /// <summary>Replaces step <paramref name="index"/> by the command of its device that <paramref name="pick"/> chooses, as MacroStep does.</summary>
        private static void Choose(MacroDevice macro, int index, Func<MacroCommandBase, bool> pick)
        {
            // GetItem gives the step and the commands offered for its device; First throws when
            // pick matches none of them.
            macro.GetItem(index, out MacroCommandBase step, out List<MacroCommandBase> offered);
            macro.SetSelectedCommand(index, offered.First(pick));
        }

        private static string Describe(MacroCommandBase step)
        {
            // Turns a step into text such as "IR TV Mute x1 +0", meaning an IR step with 1 repeat
            // and delay 0; unlisted step types show their type name and device.
            switch (step)
            {
                case MacroIRCommand ir: return $"IR {ir.Device.Name} {ir.IrCommand.KeyText} x{ir.Repeats} +{ir.Delay}";
                case MacroVolumeCommand volume: return $"Volume {volume.Device.Name} {volume.Volume}";
                case MacroSourceCommand source: return $"Source {source.Device.Name} {source.SourceID}";
                case MacroRFCommand rf: return $"RF {rf.Device.Name} {rf.MrKey} {rf.Type}";
                default: return $"{step.GetType().Name} {step.Device.Name}";
            }
        }

        private static List<string> Steps(MacroDevice macro)
        {
            // Lists the descriptions in step order, so whole macros compare as lists of strings.
            return Enumerable.Range(0, macro.GetItemCount()).Select(i => { macro.GetItem(i, out MacroCommandBase step); return Describe(step); }).ToList();
        }

        private LibErrorCode Load(string file, out bool dataChanged)
        {
            created.Clear();
            LibErrorCode? loaded = null;
            bool changed = false;
            // The handler copies the load's error code and its warnings flag; the flag is returned
            // as dataChanged.
            Lib.OnLoadFile += (e, warnings, name) => { loaded = e; changed = warnings; };
            Lib.LoadFileA("SyviNix.dll", file);
            // LoadFileA runs on the worker, so the result exists only once the posted OnLoadFile
            // event has run.
            ui.RunUntil(() => loaded != null, "LoadFileA");
            dataChanged = changed;
            return loaded.Value;
        }

        [Fact]
        public void CreateRFDeviceTrimsTheNameTakesTheDefaultAndMakesItUnique()
        {
            // "  TV " is trimmed to "TV", the blank name takes the default "Device", and the
            // second "TV" becomes "TV 2".
            Lib.CreateRFDevice("  TV ", "Device");
            Lib.CreateRFDevice("   ", "Device");
            Lib.CreateRFDevice("TV", "Device");
            // Creation finishes on the worker, so the test waits for all three DeviceCreated and
            // DeviceAdded events.
            ui.RunUntil(() => created.Count == 3 && added.Count == 3, "CreateRFDevice");

            Assert.Equal(new[] { "TV", "Device", "TV 2" }, created.Select(d => d.Name));
            Assert.All(created, d => Assert.IsType<RFDevice>(d));
            // The same instances appear in the same order in created, added and DeviceList.
            Assert.Equal(created, added);
            Assert.Equal(created, Lib.DeviceList);
        }

        [Fact]
        public void MacroIsBuiltStepByStepAndLimitedTo8MacrosAnd24Devices()
        {
            IRDevice tv = AddIr("TV", "Power", "Mute");
            RFDevice amp = AddRf("Amp");
            MacroDevice macro = Lib.CreateMacro("Macro");
            // The steps start as [IR TV Power, Volume Amp 1, IR TV Power]; Choose then turns step
            // 2 into Mute.
            macro.CreateNewIRMacroCommandsForDevice(tv);
            macro.CreateNewRFCommandsForDevice(amp);
            macro.CreateNewIRMacroCommandsForDevice(tv);
            Choose(macro, 2, c => c.ToString() == "Mute");
            // Moving step 0 to position 2 gives [Volume Amp 1, IR TV Mute, IR TV Power], which the
            // next line asserts.
            macro.MoveAndSortItems(0, 2);
            Assert.Equal(new[] { "Volume Amp 1", "IR TV Mute x1 +0", "IR TV Power x1 +0" }, Steps(macro));
            macro.DeleteItem(1);
            Lib.AddDevice(macro);
            // "Macro" is already in DeviceList, so the new macro is named "Macro 2"; it is created
            // but never added.
            Assert.Equal("Macro 2", Lib.CreateMacro("Macro").Name);
            // The macro was added third, after TV and Amp, so renaming through DeviceList[2]
            // renames that same instance.
            Lib.DeviceList[2].Name = "Evening";
            ui.RunPosted();

            // created[0] is Amp from AddRf; IR devices added with AddDevice do not raise
            // DeviceCreated, so the macro is created[1].
            Assert.Same(macro, created[1]);
            Assert.Same(macro, added.Last());
            Assert.Equal(new[] { "TV", "Amp", "Evening" }, Lib.DeviceList.Select(d => d.Name));
            Assert.Equal(new[] { "Volume Amp 1", "IR TV Power x1 +0" }, Steps(macro));

            // With one macro in the list, the loop stops at 7: the limit is not reached at 7 and
            // is reached at 8.
            while (Lib.DeviceList.OfType<MacroDevice>().Count() < 7)
                Lib.AddDevice(Lib.CreateMacro("Macro"));
            Assert.False(Lib.MaxMacroReached());
            Lib.AddDevice(Lib.CreateMacro("Macro"));
            Assert.True(Lib.MaxMacroReached());
            // Eight macros plus TV and Amp make 10 devices; the device limit is not reached at 23
            // and is reached at 24.
            while (Lib.DeviceList.Count < 23)
                AddRf("RF");
            Assert.False(Lib.MaxDevicesReached());
            AddRf("RF");
            Assert.True(Lib.MaxDevicesReached());
            LibErrorCode refused = LibErrorCode.NoError;
            // A second handler records the error code of the next DeviceAdded; it runs alongside
            // the one that fills added.
            Lib.DeviceAdded += (e, device) => refused = e;
            // The 25th device is refused: DeviceAdded reports null with NoFreeZoneLeft, and the
            // list stays at 24.
            AddRf("One too many");
            Assert.Null(added.Last());
            Assert.Equal(LibErrorCode.NoFreeZoneLeft, refused);
            Assert.Equal(24, Lib.DeviceList.Count);
        }

        [Fact]
        public void ZonesAreAddedMovedDeletedAndLimitedTo8AndKeepTheirHotkeys()
        {
            RFDevice amp = AddRf("Amp");
            RFDevice tv = AddRf("TV");
            foreach (string name in new[] { "Zone 1", "Zone 2", "Zone 3" })
                Lib.AddNewZone(name);
            // Zone 1 gets TV on hotkey 0 and Amp on hotkey 3; these slots are followed through the
            // moves and deletes below.
            Lib.Zones[0].SetHotkeyDevice(0, tv);
            Lib.Zones[0].SetHotkeyDevice(3, amp);

            // Moving zone 0 to position 2 puts Zone 1 last, giving [Zone 2, Zone 3, Zone 1].
            Assert.True(Lib.MoveAndSort(0, 2));
            Assert.Equal(new[] { "Zone 2", "Zone 3", "Zone 1" }, Lib.Zones.Select(z => z.Name));
            Lib.DeleteZone(Lib.Zones[0]);
            Assert.Equal(new[] { "Zone 3", "Zone 1" }, Lib.Zones.Select(z => z.Name));
            Assert.Same(tv, Lib.Zones[1].GetHotkeyDevice(0));
            // Removing a device clears only the hotkeys that pointed at it: slot 3 becomes null
            // while TV stays on slot 0.
            Lib.RemoveDevice(amp);
            Assert.Null(Lib.Zones[1].GetHotkeyDevice(3));
            Assert.Same(tv, Lib.Zones[1].GetHotkeyDevice(0));

            while (Lib.Zones.Count < 7)
                Lib.AddNewZone("Zone");
            Assert.False(Lib.MaxZonesReached());
            Lib.AddNewZone("Zone 8");
            Assert.True(Lib.MaxZonesReached());
            // At eight zones, another AddNewZone leaves the count at 8.
            Lib.AddNewZone("Zone 9");
            Assert.Equal(8, Lib.Zones.Count);
        }

        [Fact]
        public void AffectedByDeletingListsTheMacrosAndMixesThatUseADeviceAndRemoveDeviceRemovesIt()
        {
            IRDevice tv = AddIr("TV", "Power", "Mute");
            RFDevice amp = AddRf("Amp");
            MacroDevice macro = Lib.CreateMacro("Macro");
            macro.CreateNewIRMacroCommandsForDevice(tv);
            macro.CreateNewRFCommandsForDevice(amp);
            Lib.AddDevice(macro);
            var tvMix = new IRMixDevice("TV mix", tv);
            tvMix.SetMapping(MRKeyValue.KEY_05, macro);
            tvMix.SetMapping(MRKeyValue.KEY_06, tv, "Mute");
            Lib.AddDevice(tvMix);
            var ampMix = new RFMixDevice("Amp mix", amp);
            ampMix.SetMapping(MRKeyValue.KEY_06, tv, "Mute");
            Lib.AddDevice(ampMix);
            RFDevice other = AddRf("Other");
            var emptyMix = new IRMixDevice("Empty mix", tv);
            Lib.AddDevice(emptyMix);
            var emptyRfMix = new RFMixDevice("Empty RF mix", amp);
            Lib.AddDevice(emptyRfMix);

            // TV is used by the macro's IR step, by tvMix as base and mapping, by ampMix's Mute
            // mapping, and by emptyMix as base only; results follow DeviceList order.
            Assert.Equal(new DeviceBase[] { macro, tvMix, ampMix, emptyMix }, Lib.AffectedByDeleting(tv));
            Assert.Equal(new DeviceBase[] { macro, ampMix, emptyRfMix }, Lib.AffectedByDeleting(amp));
            // The macro is affected only through tvMix's KEY_05 mapping.
            Assert.Equal(new DeviceBase[] { tvMix }, Lib.AffectedByDeleting(macro));
            Assert.Empty(Lib.AffectedByDeleting(other));

            // Removing Amp also removes ampMix and emptyRfMix, both built on it, and drops Amp's
            // step from the macro.
            Lib.RemoveDevice(amp);

            Assert.Equal(new DeviceBase[] { tv, macro, tvMix, other, emptyMix }, Lib.DeviceList);
            // The remaining devices are renumbered, so APDIndex runs 0 to 4 with no gaps.
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, Lib.DeviceList.Select(d => d.APDIndex));
            Assert.Equal(new[] { "IR TV Power x1 +0" }, Steps(macro));
        }

        [Fact]
        public void DevicesThePagesReplaceWithEditedCopiesAreBoundBeforeDeleting()
        {
            RFDevice amp = AddRf("Amp");
            MacroDevice macro = Lib.CreateMacro("Macro");
            macro.CreateNewRFCommandsForDevice(amp);
            Lib.AddDevice(macro);
            var mix = new RFMixDevice("Amp mix", amp);
            mix.SetMapping(MRKeyValue.KEY_05, macro);
            Lib.AddDevice(mix);
            macro.LastDevice = mix;

            // As MacroPage and DevicePanel put an edited copy in place of the device.
            var macroCopy = new MacroDevice(macro, Lib.DeviceList.ToArray());
            Lib.DeviceList[1] = macroCopy;
            // The mix maps the original macro, yet the copy in its place still reports the mix as
            // affected.
            Assert.Equal(new DeviceBase[] { mix }, Lib.AffectedByDeleting(macroCopy));
            var mixCopy = new RFMixDevice(mix);
            Lib.DeviceList[2] = mixCopy;
            // Removing the mix copy clears LastDevice on the macro copy, which the next line
            // asserts.
            Lib.RemoveDevice(mixCopy);
            Assert.Null(macroCopy.LastDevice);
        }

        [Fact]
        public void EditIRDeviceDropsTheMappingsOfAChangedFunctionInMixesAndMacros()
        {
            IRDevice tv = AddIr("TV", "Power", "Mute");
            IRDevice dvd = AddIr("DVD", "Play");
            RFDevice amp = AddRf("Amp");
            MacroDevice macro = Lib.CreateMacro("Macro");
            macro.CreateNewIRMacroCommandsForDevice(tv);
            macro.CreateNewIRMacroCommandsForDevice(tv);
            // The macro becomes [IR TV Power, IR TV Mute].
            Choose(macro, 1, c => c.ToString() == "Mute");
            Lib.AddDevice(macro);
            var dvdMix = new IRMixDevice("DVD mix", dvd);
            dvdMix.SetMapping(MRKeyValue.KEY_03, tv, "Power");
            dvdMix.SetMapping(MRKeyValue.KEY_04, tv, "Mute");
            Lib.AddDevice(dvdMix);
            var ampMix = new RFMixDevice("Amp mix", amp);
            ampMix.SetMapping(MRKeyValue.KEY_03, tv, "Power");
            Lib.AddDevice(ampMix);
            bool updated = false;
            Lib.DeviceUpdated += () => updated = true;

            var edited = new IRDevice(tv);
            // The edit puts Mute on KEY_00, where Power was before.
            Assert.True(edited.SetMappedFunction(MRKeyValue.KEY_00, "Mute"));
            Lib.EditIRDevice(tv, edited);
            // EditIRDevice completes through a posted DeviceUpdated event.
            ui.RunUntil(() => updated, "DeviceUpdated");

            Assert.Equal("Mute", tv.GetFunction(MRKeyValue.KEY_00));
            // The Power step is dropped and the Mute step kept.
            Assert.Equal(new[] { "IR TV Mute x1 +0" }, Steps(macro));
            // dvdMix loses its KEY_03 mapping to Power but keeps KEY_04 mapped to Mute.
            Assert.Null(dvdMix.GetFunction(MRKeyValue.KEY_03).Item1);
            Assert.Equal(Tuple.Create((DeviceBase)tv, "Mute"), dvdMix.GetFunction(MRKeyValue.KEY_04));
            // ampMix, whose only mapping was to Power, is no longer in DeviceList.
            Assert.Equal(new DeviceBase[] { tv, dvd, amp, macro, dvdMix }, Lib.DeviceList);
        }

        [Fact]
        public void SavedProjectLoadsBackInDependencyOrderWithItsRFDevicesMixesMacrosAndZones()
        {
            RFDevice amp = AddRf("Amp");
            amp.DeviceID.SerialNo = 4711;
            MacroDevice macro = Lib.CreateMacro("Evening");
            // The macro is added before TV, so the list order is Amp, Evening, TV, Amp mix, while
            // the macro's steps also use TV.
            Lib.AddDevice(macro);
            RFDevice tv = AddRf("TV");
            macro.CreateNewRFCommandsForDevice(amp);
            ((MacroVolumeCommand)Step(macro, 0)).Volume = 20;
            macro.CreateNewRFCommandsForDevice(tv);
            Choose(macro, 1, c => c is MacroSourceCommand && ((MacroSourceCommand)c).SourceID == MacroSourceCommand.SourceIds.Aux01);
            macro.CreateNewRFCommandsForDevice(amp);
            Choose(macro, 2, c => c is MacroRFCommand && ((MacroRFCommand)c).MrKey == MRKeyValue.KEY_07);
            macro.CreateNewRFCommandsForDevice(tv);
            Choose(macro, 3, c => c is MacroPowerOnRFCommand);
            var ampMix = new RFMixDevice("Amp mix", amp);
            ampMix.SetMapping(MRKeyValue.KEY_05, macro);
            Lib.AddDevice(ampMix);
            macro.LastDevice = ampMix;
            Lib.AddNewZone("Living");
            Lib.AddNewZone("Kitchen");
            Lib.Zones[0].SetHotkeyDevice(0, tv);
            Lib.Zones[0].SetHotkeyDevice(2, macro);
            List<string> steps = Steps(macro);
            string file = Path.Combine(ui.Folder, "project.xml");

            Lib.SaveProject(file);
            // Reset clears the library, so after loading, every device and zone is a new instance
            // that must be found again through DeviceList.
            Lib.Reset();
            Assert.Equal(LibErrorCode.NoError, Load(file, out bool dataChanged));

            Assert.False(dataChanged);
            // Loading creates devices before the macros that use them, and macros before the mixes
            // that map them.
            Assert.Equal(new[] { "Amp", "TV", "Evening", "Amp mix" }, created.Select(d => d.Name));
            Assert.Equal(new[] { "Amp", "Evening", "TV", "Amp mix" }, Lib.DeviceList.Select(d => d.Name));
            // DeviceList is rebuilt in saved APDIndex order, not in creation order.
            Assert.Equal(created.OrderBy(d => d.APDIndex), Lib.DeviceList);
            var loadedAmp = Assert.IsType<RFDevice>(Lib.DeviceList[0]);
            var loadedMacro = Assert.IsType<MacroDevice>(Lib.DeviceList[1]);
            var loadedTv = Assert.IsType<RFDevice>(Lib.DeviceList[2]);
            var loadedMix = Assert.IsType<RFMixDevice>(Lib.DeviceList[3]);
            Assert.Equal(4711u, loadedAmp.DeviceID.SerialNo);
            Assert.Equal(steps, Steps(loadedMacro));
            // Every loaded step points at a device of the loaded list.
            Assert.All(Enumerable.Range(0, 4), i => Assert.Contains(Step(loadedMacro, i).Device, Lib.DeviceList));
            Assert.Same(loadedMix, loadedMacro.LastDevice);
            Assert.Same(loadedAmp, loadedMix.BaseDevice);
            Assert.Same(loadedMacro, loadedMix.GetFunction(MRKeyValue.KEY_05).Item1);
            Assert.Equal(new[] { "Living", "Kitchen" }, Lib.Zones.Select(z => z.Name));
            // Hotkey slots are restored: TV on 0 and the macro on 2, with the other slots empty.
            Assert.Equal(new DeviceBase[] { loadedTv, null, loadedMacro, null }, Enumerable.Range(0, 4).Select(Lib.Zones[0].GetHotkeyDevice));
            Assert.Equal(new DeviceBase[] { null, null, null, null }, Enumerable.Range(0, 4).Select(Lib.Zones[1].GetHotkeyDevice));
        }

        private static MacroCommandBase Step(MacroDevice macro, int index)
        {
            macro.GetItem(index, out MacroCommandBase step);
            return step;
        }

        /// <summary>The five address bytes the remote stores for a device (the library keeps them internal).</summary>
        private static byte[] Address(DeviceBase device)
        {
            // Reflection on the internal method; the result is compared to the address bytes
            // written into the old project.
            return (byte[])typeof(DeviceBase).GetMethod("GetAddressBytes", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(device, null);
        }

        /// <summary>The code an IR device's key sends (IRFunction keeps it internal).</summary>
        private static IRCode Code(IRDevice device, MRKeyValue key)
        {
            return (IRCode)typeof(IRFunction).GetField("irCode", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(device.GetIRFunction(key));
        }

        [Fact]
        public void OldBinaryProjectGivesItsIRRFMixAndMacroDevicesWithTheirIRCodes()
        {
            // An old binary project with TV, Amp, a TV mix and a macro in slots 0 to 3.
            var apds = OldProjectFile.Empty();
            OldProjectFile.AddIrDevice(apds, 0, "TV", 0, 1, 2);
            OldProjectFile.AddRfDevice(apds, 1, "Amp", 0x1234, 0x5678, 42, new byte[] { 1, 2, 3, 4, 5 });
            OldProjectFile.AddIrMix(apds, 2, "TV mix", 0, 5, 3, 255);
            OldProjectFile.AddIrMix(apds, 2, "TV mix", 0, 6, 0, 1);
            // Then the mix; the TV's key 2 twice with delay 3; volume 20 on the amp; a step on the empty slot 5.
            OldProjectFile.AddMacro(apds, 3, "Evening", 2, 0x00, 2, 2, 3, 0x21, 20, 0x05, 1, 1, 0, 0xFF);
            string file = OldProjectFile.Write(apds);

            // The file is deleted even when the load fails; the checks after it read only the
            // library, not the file.
            try
            {
                Assert.Equal(LibErrorCode.NoError, Load(file, out bool dataChanged));
                // Loading an old binary project reports its data as changed.
                Assert.True(dataChanged);
            }
            finally
            {
                File.Delete(file);
            }

            // The macro is created before the mix that maps it, while DeviceList keeps the slot
            // order, with the mix in slot 2.
            Assert.Equal(new[] { "TV", "Amp", "Evening", "TV mix" }, created.Select(d => d.Name));
            Assert.Equal(new[] { "TV", "Amp", "TV mix", "Evening" }, Lib.DeviceList.Select(d => d.Name));
            var tv = Assert.IsType<IRDevice>(Lib.DeviceList[0]);
            var amp = Assert.IsType<RFDevice>(Lib.DeviceList[1]);
            var mix = Assert.IsType<IRMixDevice>(Lib.DeviceList[2]);
            var macro = Assert.IsType<MacroDevice>(Lib.DeviceList[3]);
            for (int key = 0; key < 3; key++)
            {
                // Each of TV's keys 0 to 2 carries a repeat code of {100 + key, 200}, for example
                // {101, 200} on key 1.
                Assert.Equal(new ushort[] { (ushort)(100 + key), 200 }, Code(tv, (MRKeyValue)key).RepeatCode);
            }
            Assert.Equal(new[] { 0, 1, 2 }, tv.GetMainMRKeys().Select(k => (int)k));
            Assert.Equal(new object[] { (ushort)0x1234, (ushort)0x5678, 42u }, new object[] { amp.DeviceID.ManufactorId, amp.DeviceID.ProductId, amp.DeviceID.SerialNo });
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, Address(amp));
            Assert.Same(tv, mix.BaseDevice);
            Assert.Same(macro, mix.GetFunction(MRKeyValue.KEY_05).Item1);
            Assert.Equal(Tuple.Create((DeviceBase)tv, tv.GetFunction(MRKeyValue.KEY_01)), mix.GetFunction(MRKeyValue.KEY_06));
            // Two steps load; the step on the empty slot yields none.
            Assert.Equal(new[] { "IR TV " + tv.GetFunction(MRKeyValue.KEY_02) + " x2 +3", "Volume Amp 20" }, Steps(macro));
            Assert.Same(mix, macro.LastDevice);
        }

        [Fact]
        public void MacroRowHoldsTheStepsInAtMost64Bytes()
        {
            IRDevice tv = AddIr("TV", "Power");
            RFDevice amp = AddRf("Amp");
            MacroDevice macro = Lib.CreateMacro("Macro");
            macro.ShowDeviceSelection = true;
            macro.CreateNewRFCommandsForDevice(amp);
            // One RF step and fifteen IR steps still fit in the 64-byte row.
            for (int i = 0; i < 15; i++)
                macro.CreateNewIRMacroCommandsForDevice(tv);

            Assert.False(macro.TooLong());
            Assert.True(macro.GenerateMacro(out byte[] row, out byte[] remap));
            Assert.Equal(64, row.Length);
            // The last byte of a row that fits is 0xFF, and every remap byte is 0xFF.
            Assert.Equal(0xFF, row[63]);
            Assert.All(remap, b => Assert.Equal(0xFF, b));

            // One more RF step makes the row 65 bytes long, so TooLong holds and GenerateMacro
            // returns false.
            macro.CreateNewRFCommandsForDevice(amp);
            Assert.True(macro.TooLong());
            Assert.False(macro.GenerateMacro(out row, out remap));
            Assert.Equal(65, row.Length);
        }

        [Fact]
        public void DisposeRightAfterConstructionStopsTheWorker()
        {
            // A plain SynchronizationContext and an immediate Dispose show that disposing does not
            // wait for the worker's start.
            var lib = new ConfigToolLib(new System.Threading.SynchronizationContext(), AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar),
                ui.Folder, Path.Combine(ui.Folder, "db1.sqlite"), Path.Combine(ui.Folder, "db2.sqlite"), null, 0);
            lib.Dispose();
        }

        [Fact]
        public void AVersion1UserPageReadsTheNewerFieldsAsOffAndItsNameEndsAtAnErasedByte()
        {
            byte[] page = new MRemoteProperties(0x1234, 0x5678, 0x9ABCDEF0, 3, 1, 2, 0x0102, true, "Living room remote 1").Serialize();
            // Byte 1 set to 1 makes this a version 1 page, and 0xFF at byte 20 ends the name.
            page[1] = 1;
            page[20] = 0xFF;
            var old = new MRemoteProperties(page, null);
            // Only the five characters stored before byte 20 are kept.
            Assert.Equal("Livin", old.Name);
            old.UpdateToV3();
            byte[] upgraded = old.Serialize();
            // After UpdateToV3, bytes 0 and 1 read 0, 3 and bytes 12 to 14 read 0, the newer
            // fields off.
            Assert.Equal(new byte[] { 0, 3 }, upgraded.Take(2));
            Assert.Equal(new byte[] { 0, 0, 0 }, upgraded.Skip(12).Take(3));
        }
    }
}
