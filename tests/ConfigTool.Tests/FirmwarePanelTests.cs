/*
 * Builds an old project with two IR devices and one IR mix, opens it in a main window, and drives
 * the IR page through GuiHarness's reflection helpers, which reach private fields, buttons and
 * handlers by name. Each test goes through WithIrPage, which creates the project, switches to the
 * IR tab and then hands the page and the loaded ConfigToolLib to the test's steps. The tests
 * switch views with the page's side-menu buttons and check results on the library's device list as
 * well as in the controls. The "GUI" collection makes xUnit run these tests one after another with
 * the other GUI tests, so a message left open by one test would still be open in the next.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ConfigTool_Lib;
using ConfigTool_Lib.Device;
using ConfigTool_Lib.Keys;
using ConfigTool_Tools;
using SyviNix;
using Xunit;
using static ConfigTool.Tests.GuiHarness;

namespace ConfigTool.Tests
{
    /// <summary>
    /// The IR page (FirmwarePanel) of the real main window under Xvfb, on IR devices of an old
    /// binary project, since the IR database cannot open here: TV sends on Key 00 and Key 01, DVD
    /// on Key 02 and Key 03, and the mix on TV sends TV's Key 00 function on Key 05.
    /// </summary>
    [Collection("GUI")]
    public class FirmwarePanelTests
    {
        /// <summary>
        /// Opens the old project in a new main window and clicks the IR page's tab.
        /// </summary>
        private static void WithIrPage(Action<FirmwarePanel, ConfigToolLib> steps)
        {
            APDs apds = OldProjectFile.Empty();
            OldProjectFile.AddIrDevice(apds, 0, "TV", 0, 1);
            OldProjectFile.AddIrDevice(apds, 1, "DVD", 2, 3);
            OldProjectFile.AddIrMix(apds, 2, "Mix", 0, 5, 0, 0);
            WithOldProject(apds, (form, lib) =>
            {
                // Assert.Single fails on zero mixes as well as on more than one, so this proves
                // that the mix survived loading, which the Key 05 checks in later tests rely on.
                Assert.Single(lib.DeviceList.OfType<IRMixDevice>());

                // Tab index 2 is the IR page; the Visible check confirms the click reached it
                // before any test step runs.
                ClickTab(form, 2);
                FirmwarePanel page = Field<FirmwarePanel>(form, "_UCUpdateMenu");
                Assert.True(page.Visible);
                steps(page, lib);
            });
        }

        /// <summary>
        /// The button's field name is built from the number, so 3 gives "button3". The tests use 2
        /// for the creation lists, 3 for the device list and 4 for a new mix.
        /// </summary>
        private static void ClickMenu(FirmwarePanel page, int button)
        {
            Click(Field<SideMenu>(page, "sideMenu"), "button" + button);
        }

        [Fact]
        public void TheListShowsTheIrDevicesWithTheirMemory()
        {
            WithIrPage((page, lib) =>
            {
                ClickMenu(page, 3);

                IrDevicePanel info = Field<IrDevicePanel>(page, "irDeviceInfo");
                ListBox list = Field<ListBox>(info, "deviceListBox");
                // Only the two IR devices are listed, in project order; the IR mix does not
                // appear.
                Assert.Equal(new[] { "TV", "DVD" }, list.Items.Cast<DeviceBase>().Select(d => d.Name));
                IRDevice tv = (IRDevice)list.SelectedItem;
                Assert.Equal("TV", tv.Name);
                // A memory above zero means the StartsWith checks below compare a real number.
                // StartsWith allows the labels to carry text after the number.
                Assert.True(tv.IrMemory > 0);
                Assert.StartsWith(tv.IrMemory.ToString(), Field<Label>(info, "memoryValueLabel").Text);
                Assert.StartsWith(lib.IRMemoryTotal.ToString(), Field<Label>(info, "totalMemoryValueLabel").Text);
                // The free memory shown is total minus allocated, so a total of 100 with 30
                // allocated must give a label starting with "70".
                Assert.StartsWith((lib.IRMemoryTotal - lib.IRMemoryAllocated).ToString(), Field<Label>(info, "freeMemoryValueLabel").Text);
                // The count is 2 because only TV and DVD are counted, not the mix.
                Assert.Equal("2", Field<Label>(info, "deviceCountValueLabel").Text);
            });
        }

        [Fact]
        public void RenamingAnIrDeviceRenamesItInTheProject()
        {
            WithIrPage((page, lib) =>
            {
                // The device form is already showing when the page opens, so no menu click is
                // needed. Index 1 in its list is DVD.
                DeviceForm devices = Field<DeviceForm>(page, "deviceForm");
                Assert.True(devices.Visible);
                Field<ListBox>(devices, "deviceListBox").SelectedIndex = 1;
                Field<TextBox>(devices, "nameTextBox").Text = "Blu-ray";
                Field<Button>(devices, "renameButton").PerformClick();

                // The rename must reach the library's device and keep its position; the list entry
                // must show the new name too.
                Assert.Equal(new[] { "TV", "Blu-ray" }, lib.DeviceList.OfType<IRDevice>().Select(d => d.Name));
                Assert.Equal("Blu-ray", Field<ListBox>(devices, "deviceListBox").Items[1].ToString());
            });
        }

        [Fact]
        public void SavingAChangedKeyEditsTheDeviceAndDropsTheMixMappingOfTheOldFunction()
        {
            WithIrPage((page, lib) =>
            {
                IRDevice tv = lib.DeviceList.OfType<IRDevice>().First();
                string oldFunction = tv.GetFunction(MRKeyValue.KEY_00);
                string newFunction = tv.GetFunction(MRKeyValue.KEY_01);
                // This ties the mix's Key 05 to TV's old Key 00 function, so the check after Save
                // shows that the mapping was actually dropped rather than never present.
                Assert.Equal(oldFunction, lib.DeviceList.OfType<IRMixDevice>().Single().GetFunction(MRKeyValue.KEY_05).Item2);

                DeviceForm devices = Field<DeviceForm>(page, "deviceForm");
                Field<ListBox>(devices, "deviceListBox").SelectedItem = tv;
                Field<Button>(devices, "selectButton").PerformClick();
                KeyMappingPanel2 keys = Field<KeyMappingPanel2>(page, "keyMapping");
                Assert.True(keys.Visible);

                // The function name dragged from the list onto Key 00 of the remote.
                CallPrivate(keys, "OnTextDropped", Field<RemoteControlPanel>(keys, "remoteControl"), MRKeyValue.KEY_00, newFunction);
                // The drop changes only the editor's copy; the device keeps its old function until
                // Save is clicked.
                Assert.Equal(oldFunction, tv.GetFunction(MRKeyValue.KEY_00));
                Field<Button>(keys, "btn_Save").PerformClick();

                Assert.Equal(newFunction, tv.GetFunction(MRKeyValue.KEY_00));
                // This passes whether Save removed the whole mix or only its Key 05 mapping; it
                // demands only that no mix still sends the old function there.
                Assert.DoesNotContain(lib.DeviceList.OfType<IRMixDevice>(), mix => mix.GetFunction(MRKeyValue.KEY_05).Item2 == oldFunction);
                // After Save the page returns to the device form.
                Assert.True(devices.Visible);

                // Key 01 dragged back onto the function list is a change too: leaving asks first.
                Field<ListBox>(devices, "deviceListBox").SelectedItem = tv;
                Field<Button>(devices, "selectButton").PerformClick();
                // KeyValueContext is internal to the GUI assembly, so it is created through a
                // non-public constructor and filled by reflection.
                object key = Activator.CreateInstance(GuiHarness.Gui.GetType("KeyValueContext"), true);
                key.GetType().GetField("KeyValue").SetValue(key, MRKeyValue.KEY_01);
                Drop(Field<ListBox>(keys, "lbx_Mapping"), key, Point.Empty);
                // Leaving through the side menu with an unsaved change must raise a question
                // first.
                ClickMenu(page, 3);
                Assert.True(InfoPanel.IsOpen(), "no question before the change is dropped");
                // btnSecond is the answer that stays; the key editor must remain visible.
                Click(InfoPanelInstance(), "btnSecond");
                Assert.True(keys.Visible);
            });
        }

        [Fact]
        public void ANewIrMixMapsTwoKeysOfAnotherDevice()
        {
            WithIrPage((page, lib) =>
            {
                ClickMenu(page, 4);
                KeyMappingPanel mixPanel = Field<KeyMappingPanel>(page, "mixMapping");
                RemoteControlPanel source = Field<RemoteControlPanel>(mixPanel, "sourceKeyPanel");
                TextBox name = Field<TextBox>(mixPanel, "nameTextBox");
                Button save = Field<Button>(mixPanel, "saveButton");
                // DVD's keys dragged from the target panel onto TV's keys: one dropped before TV is
                // chosen is ignored, and without a name Save adds nothing.
                Field<ComboBox>(mixPanel, "targetDeviceComboBox").SelectedIndex = 1;
                CallPrivate(mixPanel, "OnSourceKeyDropped", source, MRKeyValue.KEY_04, MRKeyValue.KEY_02);
                Field<ComboBox>(mixPanel, "baseDeviceComboBox").SelectedIndex = 0;
                name.Text = string.Empty;
                CallPrivate(mixPanel, "OnSourceKeyDropped", source, MRKeyValue.KEY_00, MRKeyValue.KEY_02);
                save.PerformClick();
                Assert.Single(lib.DeviceList.OfType<IRMixDevice>());
                name.Text = "TV+DVD";
                CallPrivate(mixPanel, "OnSourceKeyDropped", source, MRKeyValue.KEY_01, MRKeyValue.KEY_03);
                save.PerformClick();

                // The new mix is awaited for up to WaitMs rather than checked at once.
                Assert.True(UiThread.WaitFor(() => lib.DeviceList.Any(d => d.Name == "TV+DVD"), WaitMs), "the mix is not added");
                IRMixDevice created = (IRMixDevice)lib.DeviceList.Single(d => d.Name == "TV+DVD");
                IRDevice dvd = lib.DeviceList.OfType<IRDevice>().Single(d => d.Name == "DVD");
                Assert.Equal("TV", created.BaseDevice.Name);
                Assert.Equal(Tuple.Create<DeviceBase, string>(dvd, dvd.GetFunction(MRKeyValue.KEY_02)), created.GetFunction(MRKeyValue.KEY_00));
                Assert.Equal(Tuple.Create<DeviceBase, string>(dvd, dvd.GetFunction(MRKeyValue.KEY_03)), created.GetFunction(MRKeyValue.KEY_01));
                // A count of 2 (Key 00 and Key 01) confirms that the early Key 04 drop was
                // ignored.
                Assert.Equal(2, created.GetMappedMRKeys().Count);
            });
        }

        [Fact]
        public void TheCreationListsShowTheDatabaseError()
        {
            WithIrPage((page, lib) =>
            {
                // Button 2 opens the creation lists, which read from the IR database; the database
                // cannot open here.
                ClickMenu(page, 2);

                Assert.True(UiThread.WaitFor(InfoPanel.IsOpen, WaitMs), "no message");
                object message = InfoPanelInstance();
                // The program's data or database error text (Text094); its stand-in gives the text's number.
                Assert.Equal("1055521582", Field<Label>(message, "lblLoading").Text);
                // After the error, the creation form shows its path label and an empty model list.
                ItemSelectionForm creation = Field<ItemSelectionForm>(page, "itemSelection");
                Assert.True(Field<Label>(creation, "label_path").Visible);
                Assert.Empty(Field<ListBox>(creation, "listModels").Items);
                // The timed message closes by itself; no later test may find it open.
                Assert.True(UiThread.WaitFor(() => !InfoPanel.IsOpen(), WaitMs), "the message stays open");
            });
        }
    }
}
