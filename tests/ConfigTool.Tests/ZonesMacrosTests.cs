/*
 * Drives the zones and macro pages of the real main window through their private controls, reached
 * with the GuiHarness helpers (Field, Click, Raise, Drop, ClickTab), and checks the effects on the
 * ConfigToolLib model. Each test goes through WithPage, which builds an old project with three
 * devices, opens it, selects a tab and then hands the window and library to the test's steps. The
 * zone test carries one zone list through every step, so each step relies on the list the one
 * before left. The macro tests build, edit and remove macros; InfoPanel questions are answered
 * with btnFirst to go on and btnSecond to keep things as they are.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ConfigTool_Lib;
using ConfigTool_Lib.Device;
using ConfigTool_Lib.Keys;
using ConfigTool_Lib.Zone;
using GUI_Albebex.PanelMacro;
using SyviNix;
using Xunit;
using static ConfigTool.Tests.GuiHarness;

namespace ConfigTool.Tests
{
    /// <summary>
    /// The zones page (ZonesPage) and the macro page (MacroPage) of the real main window under
    /// Xvfb, on an old binary project with the IR devices TV and DVD and the RF device Amp (the IR
    /// database cannot open here). Drops are handed to the controls' DragDrop as the drag ends.
    /// </summary>
    [Collection("GUI")]
    public class ZonesMacrosTests
    {
        /// <summary>
        /// Opens the old project in a new main window and clicks the tab of the page (4 zones,
        /// 5 macros).
        /// </summary>
        private static void WithPage(int tab, Action<MainForm, ConfigToolLib> steps)
        {
            // Two IR devices and one RF device; the tests find Amp with Single() over the RF
            // devices, so exactly one RF device must be added here.
            APDs apds = OldProjectFile.Empty();
            OldProjectFile.AddIrDevice(apds, 0, "TV", 0, 1);
            OldProjectFile.AddIrDevice(apds, 1, "DVD", 2, 3);
            OldProjectFile.AddRfDevice(apds, 2, "Amp", 0x10, 0x20, 1234, new byte[] { 1, 2, 3, 4, 5 });
            WithOldProject(apds, (form, lib) =>
            {
                // Fails early if any of the three devices did not load, instead of as a missing
                // device in a later step.
                Assert.Equal(3, lib.DeviceList.Count);

                // Tab 4 opens the zones page and tab 5 the macro page.
                ClickTab(form, tab);
                steps(form, lib);
            });
        }

        private static void ClickMenu(Control page, int button)
        {
            // The side menu's buttons are named button1, button2 and so on; on the zones page 1
            // shows the hotkey panel, 2 the zone selection and 3 the zone picker, and on the macro
            // page 2 opens the editor.
            Click(Field<SideMenu>(page, "subNavigation1"), "button" + button);
        }

        /// <summary>
        /// What the hotkey page drags: a device from its device list.
        /// </summary>
        private static object DeviceDrag(int listIndex, DeviceBase device)
        {
            // DragPayload is a non-public nested type, so it is made by reflection; passing true
            // to CreateInstance lets a non-public constructor be used, and a renamed field makes
            // GetField return null and SetValue throw.
            Type type = typeof(HotkeyConfigPanel).GetNestedType("DragPayload", BindingFlags.NonPublic);
            object payload = Activator.CreateInstance(type, true);
            // FromDevice marks the drag as coming from the device list, with SlotIndex as the row
            // it started on.
            type.GetField("Action").SetValue(payload, Enum.Parse(type.GetNestedType("DragAction"), "FromDevice"));
            type.GetField("SlotIndex").SetValue(payload, listIndex);
            type.GetField("Device").SetValue(payload, device);
            return payload;
        }

        [Fact]
        public void ZonesAreAddedRenamedGivenAHotkeyDeviceReorderedAndDeleted()
        {
            WithPage(4, (form, lib) =>
            {
                ZonesPage page = Field<ZonesPage>(form, "_UCSettings");
                Assert.True(page.Visible);
                // The new project starts with exactly one zone; Single() throws otherwise.
                string defaultZone = lib.Zones.Single().Name;

                ClickMenu(page, 3);
                ZonePicker picker = Field<ZonePicker>(page, "zonePicker");
                Assert.True(picker.Visible);
                foreach (string name in new[] { "Living", "Kitchen" })
                {
                    Field<TextBox>(picker, "tbName").Text = name;
                    Click(picker, "btSubmit");
                }
                Assert.Equal(new[] { defaultZone, "Living", "Kitchen" }, lib.Zones.Select(z => z.Name));
                // The picker's list shows all three zones, the default included.
                Assert.Equal(3, Field<ListBox>(picker, "listZones").Items.Count);

                ClickMenu(page, 1);
                HotkeyConfigPanel hotkeys = Field<HotkeyConfigPanel>(page, "hotkeyPanel");
                // Index 1 is "Living", the first added zone, which the rename turns into "Lounge".
                Field<ComboBox>(hotkeys, "comboBoxZone").SelectedIndex = 1;
                Field<TextBox>(hotkeys, "txtRenameZone").Text = "Lounge";
                FieldInfo changed = form.GetType().GetField("_projectChanged", Private);
                // The flag is cleared first, so the assert after the save proves that the save set
                // it.
                changed.SetValue(form, false);
                Click(hotkeys, "btnSave");
                Assert.Equal("Lounge", lib.Zones[1].Name);
                // The page hands the change of its hotkey view on to the main window.
                Assert.True((bool)changed.GetValue(form));

                // Amp dropped onto the P1 row of Lounge.
                RFDevice amp = lib.DeviceList.OfType<RFDevice>().Single();
                Label p1 = Field<Label>(hotkeys, "P1select_1");
                // No point is needed here; only the list box drop below depends on where it lands.
                Drop(p1, DeviceDrag(2, amp), Point.Empty);
                // Slot 1 is the P1 row the label belongs to.
                Assert.Same(amp, lib.Zones[1].GetHotkeyDevice(1));
                Assert.Equal("Amp", p1.Text);

                // The first row of the device list dropped onto the third moves zone 0 to index 2.
                ListBox devices = Field<ListBox>(hotkeys, "ListBoxDevice");
                // The drop aims 5 pixels into row 2, halfway down it, and is given in screen
                // coordinates as WinForms drag events use.
                Rectangle row = devices.GetItemRectangle(2);
                Drop(devices, DeviceDrag(0, lib.DeviceList[0]), devices.PointToScreen(new Point(row.X + 5, row.Y + row.Height / 2)));
                // Zones start as [default, Lounge, Kitchen]; moving row 0 to index 2 shifts the
                // other two up.
                Assert.Equal(new[] { "Lounge", "Kitchen", defaultZone }, lib.Zones.Select(z => z.Name));

                ClickMenu(page, 2);
                ZoneSelectionPanel selection = Field<ZoneSelectionPanel>(page, "zoneSelection");
                ListBox zones = Field<ListBox>(selection, "lstZones");
                // Index 1 is now Kitchen, and btnChange removes the selected zone.
                zones.SelectedIndex = 1;
                Click(selection, "btnChange");
                Assert.Equal(new[] { "Lounge", defaultZone }, lib.Zones.Select(z => z.Name));
                Assert.Equal(2, zones.Items.Count);

                // With every zone deleted the hotkey view has none: a device dropped onto a slot
                // and a slot dragged are ignored.
                ZoneInfo lounge = lib.Zones[0];
                // Index 0 is chosen both times because the list shrinks after each removal.
                for (int i = 0; i < 2; i++)
                {
                    zones.SelectedIndex = 0;
                    Click(selection, "btnChange");
                }
                Assert.Empty(lib.Zones);
                ClickMenu(page, 1);
                Drop(Field<Label>(hotkeys, "P2select_1"), DeviceDrag(2, amp), Point.Empty);
                Assert.Null(lounge.GetHotkeyDevice(2));
                // No assert follows: the test only needs a press and a 35-pixel move with the left
                // button on a slot to raise no exception when there is no zone.
                Raise(p1, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Raise(p1, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 40, 5, 0));
            });
        }

        [Fact]
        public void AMacroWithAnIrAndAnRfVolumeStepIsSavedOpenedRenamedAndRemoved()
        {
            WithPage(5, (form, lib) =>
            {
                MacroPage page = Field<MacroPage>(form, "_UCAbout");
                IRDevice tv = lib.DeviceList.OfType<IRDevice>().First();
                RFDevice amp = lib.DeviceList.OfType<RFDevice>().Single();

                ClickMenu(page, 2);
                MacroEditor editor = Field<MacroEditor>(page, "screen3");
                Assert.True(editor.Visible);
                MacroPanel panel = Field<MacroPanel>(editor, "macroPanel");
                // The title bar's info label works as the add-step button; each raised click
                // appends one step.
                Label addStep = Field<Label>(Field<TitleBar>(panel, "_titleBar"), "labelInfoText");
                Raise(addStep, "OnClick", EventArgs.Empty);
                Raise(addStep, "OnClick", EventArgs.Empty);
                List<MacroStep> steps = Field<List<MacroStep>>(panel, "_steps");
                Assert.Equal(2, steps.Count);

                // Step 2 on Amp starts with the volume, set to 5.
                Field<ComboBox>(steps[1], "cbDevice").SelectedItem = amp;
                // The repeat box holds strings; "5" is saved as a volume of 5.
                Field<ComboBox>(steps[1], "cbRepeat").SelectedItem = "5";
                // Step 2 dropped onto step 1.
                Drop(steps[0], steps[1], Point.Empty);
                Assert.False(editor.IsReady());
                Click(editor, "btCreateMacro");

                // The page tells of the new macro and goes back to the list.
                MacroListPanel list = Field<MacroListPanel>(page, "screen1");
                // WaitFor polls until the list is visible or WaitMs runs out, since the page
                // returns to it only after telling of the new macro.
                Assert.True(UiThread.WaitFor(() => list.Visible, WaitMs), "the page does not return to the list");
                MacroDevice macro = lib.DeviceList.OfType<MacroDevice>().Single();
                MacroCommandBase first;
                MacroCommandBase second;
                macro.GetItem(0, out first);
                macro.GetItem(1, out second);
                MacroVolumeCommand volume = Assert.IsType<MacroVolumeCommand>(first);
                Assert.Same(amp, volume.RfDevice);
                Assert.Equal(5, volume.Volume);
                Assert.Same(tv, Assert.IsType<MacroIRCommand>(second).IrDevice);

                ListBox macros = Field<ListBox>(list, "cbDevices");
                macros.SelectedItem = macro;
                Field<TextBox>(list, "tbName").Text = "Movie";
                // With a macro selected, bLogo gives it the name in tbName.
                Click(list, "bLogo");
                Assert.Equal("Movie", macro.Name);

                macros.SelectedItem = macro;
                // bTest opens the selected macro in the editor with its name and both steps.
                Click(list, "bTest");
                Assert.True(editor.Visible);
                TextBox macroName = Field<TextBox>(editor, "tbMacroName");
                Assert.Equal("Movie", macroName.Text);
                Assert.Equal(2, panel.GetStepCount());
                // Without a name the macro is not saved.
                macroName.Text = string.Empty;
                Click(editor, "btCreateMacro");
                Assert.True(editor.Visible);
                macroName.Text = "Movie";
                Click(editor, "btCreateMacro");
                // The edited copy replaces the macro in place.
                Assert.True(list.Visible);
                MacroDevice saved = lib.DeviceList.OfType<MacroDevice>().Single();
                // The saved macro is a new object that took the old one's place, not the old
                // object changed.
                Assert.NotSame(macro, saved);
                Assert.Equal(2, saved.GetItemCount());

                macros.SelectedItem = saved;
                // Here bSaveAndClose removes the macro with no question; the next test shows the
                // question when a mix uses the macro.
                Click(list, "bSaveAndClose");
                Assert.Empty(lib.DeviceList.OfType<MacroDevice>());
                Assert.Empty(macros.Items);
            });
        }

        [Fact]
        public void RemovingAMacroThatAMixUsesAsksAndOnlyYesRemovesIt()
        {
            WithPage(5, (form, lib) =>
            {
                MacroPage page = Field<MacroPage>(form, "_UCAbout");
                RFDevice amp = lib.DeviceList.OfType<RFDevice>().Single();
                // The macro and the mix are added through the library, not through the page.
                MacroDevice macro = lib.CreateMacro("Movie");
                lib.AddDevice(macro);
                RFMixDevice mix = new RFMixDevice("Amp mix", amp);
                // Mapping KEY_05 of the mix to the macro is what makes removing it ask first.
                mix.SetMapping(MRKeyValue.KEY_05, macro);
                lib.AddDevice(mix);
                // The page tells of the added macro, then shows its list again.
                Assert.True(UiThread.WaitFor(() => InfoPanel.IsOpen(), WaitMs), "the added macro is not told");
                Assert.True(UiThread.WaitFor(() => !InfoPanel.IsOpen(), WaitMs), "the message stays");

                MacroListPanel list = Field<MacroListPanel>(page, "screen1");
                ListBox macros = Field<ListBox>(list, "cbDevices");
                // The shared question panel is fetched before it opens, so its buttons can be
                // clicked.
                InfoPanel question = InfoPanelInstance();
                macros.SelectedItem = macro;
                Click(list, "bSaveAndClose");
                Assert.True(InfoPanel.IsOpen());
                // btnSecond declines, so the macro stays in the device list.
                Click(question, "btnSecond");
                Assert.Contains(macro, lib.DeviceList);

                macros.SelectedItem = macro;
                Click(list, "bSaveAndClose");
                // btnFirst confirms and the macro is removed from the library and the list.
                Click(question, "btnFirst");
                Assert.DoesNotContain(macro, lib.DeviceList);
                Assert.Empty(macros.Items);
            });
        }

        [Fact]
        public void LeavingAnUnsavedMacroAsksFirstAndYesGoesOnToTheTab()
        {
            WithPage(5, (form, lib) =>
            {
                MacroPage page = Field<MacroPage>(form, "_UCAbout");
                ZonesPage zonesPage = Field<ZonesPage>(form, "_UCSettings");
                ClickMenu(page, 2);
                MacroPanel panel = Field<MacroPanel>(Field<MacroEditor>(page, "screen3"), "macroPanel");
                // One step is added and left unsaved.
                Raise(Field<Label>(Field<TitleBar>(panel, "_titleBar"), "labelInfoText"), "OnClick", EventArgs.Empty);

                // With unsaved steps the switch to the zones tab is held back until the question
                // is answered.
                ClickTab(form, 4);
                Assert.True(InfoPanel.IsOpen());
                Assert.True(page.Visible);
                Assert.False(zonesPage.Visible);

                InfoPanel question = InfoPanelInstance();
                // btnFirst confirms leaving, and the held-back switch to the zones page completes.
                Click(question, "btnFirst");
                Assert.False(InfoPanel.IsOpen());
                Assert.True(zonesPage.Visible);
                Assert.False(page.Visible);
            });
        }
    }
}
