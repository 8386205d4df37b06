using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ConfigTool_Lib;
using ConfigTool_Lib.Device;
using ConfigTool_Lib.Keys;
using SyviNix;
using Xunit;
using static ConfigTool.Tests.GuiHarness;

namespace ConfigTool.Tests
{
    /// <summary>
    /// The RF page (DevicePanel) of the real main window under Xvfb: RF devices are created,
    /// renamed and deleted, and RF mix devices map IR functions and macros onto the keys of an RF
    /// device. The IR device comes from an old binary project (the IR database cannot open here).
    /// </summary>
    [Collection("GUI")]
    public class DevicePanelTests
    {
        /// <summary>
        /// Opens the project (a new one without a file) in a new main window, on the RF page.
        /// </summary>
        private static void WithDevicePage(string oldProject, Action<DevicePanel, ConfigToolLib> steps)
        {
            WithMainForm(form =>
            {
                DevicePanel page = Field<DevicePanel>(form, "_UCMenu");
                if (oldProject == null)
                {
                    CallPrivate(Field<ZoneInfoPanel>(form, "_UCCopyMemory"), "OnCreateProjectClick", null, EventArgs.Empty);
                }
                else
                {
                    CallPrivate(form, "OpenProject", oldProject);
                }
                Assert.True(UiThread.WaitFor(() => page.Visible, WaitMs), "the RF page does not open");
                steps(page, Field<ConfigToolLib>(form, "_cToolLib"));
            });
        }

        /// <summary>
        /// What a drag brings along (KeyValueContext, DeviceContext: internal to the program).
        /// </summary>
        private static object Context(string type, string valueField, object state, object value)
        {
            object context = Activator.CreateInstance(Gui.GetType(type), true);
            context.GetType().GetField("State").SetValue(context, state);
            context.GetType().GetField(valueField).SetValue(context, value);
            return context;
        }

        /// <summary>
        /// Drops the data on the middle of the key's field, as the end of a drag does.
        /// </summary>
        private static void Drop(RemoteControlPanel panel, MRKeyValue key, object data)
        {
            Rectangle field = (Rectangle)CallPrivate(panel, "GetKeyBounds", (int)key);
            GuiHarness.Drop(panel, data, panel.PointToScreen(new Point(field.X + field.Width / 2, field.Y + field.Height / 2)));
        }

        [Fact]
        public void AnRfDeviceIsCreatedRenamedAndDeletedAfterTheQuestionWhenAMacroUsesIt()
        {
            WithDevicePage(null, (page, lib) =>
            {
                DeviceSelectionForm selection = Field<DeviceSelectionForm>(page, "deviceSelection");
                ListBox list = Field<ListBox>(selection, "deviceListBox");

                Click(selection, "statusButton");
                Assert.True(UiThread.WaitFor(() => list.Items.Count == 1, WaitMs), "no RF device is listed");
                RFDevice rf = Assert.IsType<RFDevice>(lib.DeviceList.Single());
                // The default name is a hidden text; its stand-in gives the number.
                Assert.Equal("1055508086", rf.Name);

                list.SelectedItem = rf;
                Field<TextBox>(selection, "nameTextBox").Text = "Living room";
                Click(selection, "configureButton");
                Assert.Equal("Living room", rf.Name);
                Assert.Equal("Living room", list.Items[0].ToString());

                MacroDevice macro = lib.CreateMacro("Macro");
                macro.CreateNewRFCommandsForDevice(rf);
                lib.AddDevice(macro);
                // The macro page announces the new macro; the RF page takes no clicks meanwhile.
                Assert.True(UiThread.WaitFor(InfoPanel.IsOpen, WaitMs) && UiThread.WaitFor(() => !InfoPanel.IsOpen(), WaitMs), "the macro is not announced");
                list.SelectedItem = rf;
                Click(selection, "selectButton");
                Assert.True(InfoPanel.IsOpen(), "no question before deleting a device a macro uses");
                Assert.Contains(rf, lib.DeviceList);

                Click(InfoPanelInstance(), "btnFirst");
                Assert.DoesNotContain(rf, lib.DeviceList);
                Assert.Empty(list.Items);
            });
        }

        [Fact]
        public void AnRfMixMapsAnIrFunctionAndAMacroOntoTwoKeysAndIsEditedAgain()
        {
            APDs apds = OldProjectFile.Empty();
            OldProjectFile.AddRfDevice(apds, 0, "Remote", 1, 2, 3, new byte[] { 1, 2, 3, 4, 5 });
            OldProjectFile.AddIrDevice(apds, 1, "TV", 0, 1);
            // A macro that sends TV's Key 00 once.
            OldProjectFile.AddMacro(apds, 2, "Macro", 1, 0x01, 0, 1, 0, 0xFF);
            // A second remote with a mix of its own.
            OldProjectFile.AddRfDevice(apds, 3, "Remote 2", 4, 5, 6, new byte[] { 6, 7, 8, 9, 10 });
            OldProjectFile.AddIrMix(apds, 4, "Other", 3, 5, 1, 0);
            WithProjectFile(apds, path => WithDevicePage(path, (page, lib) =>
            {
                RFDevice rf = lib.DeviceList.OfType<RFDevice>().Single(d => d.Name == "Remote");
                IRDevice tv = lib.DeviceList.OfType<IRDevice>().Single();
                MacroDevice macro = lib.DeviceList.OfType<MacroDevice>().Single();
                RFMixDevice other = lib.DeviceList.OfType<RFMixDevice>().Single();

                Click(Field<SideMenu>(page, "sideMenu"), "button3");
                DeviceMappingForm mapping = Field<DeviceMappingForm>(page, "deviceMapping");
                Assert.True(mapping.Visible);
                ComboBox targets = Field<ComboBox>(mapping, "cmbTargetRF");
                RemoteControlPanel rfKeys = Field<RemoteControlPanel>(mapping, "pnlTargetRFSlot");
                RemoteControlPanel irKeys = Field<RemoteControlPanel>(mapping, "pnlMRKeys");
                // A key dropped before the remote is chosen is ignored; without a name Apply adds
                // nothing.
                TextBox name = Field<TextBox>(mapping, "txtDevice");
                name.Text = string.Empty;
                targets.SelectedItem = tv;
                Drop(rfKeys, MRKeyValue.KEY_13, Context("KeyValueContext", "KeyValue", irKeys, MRKeyValue.KEY_01));
                Field<ComboBox>(mapping, "cmbBaseDevice").SelectedItem = rf;
                Drop(rfKeys, MRKeyValue.KEY_10, Context("KeyValueContext", "KeyValue", irKeys, MRKeyValue.KEY_00));
                Click(mapping, "btnReset");
                targets.SelectedIndex = targets.Items.Count - 1;
                Drop(rfKeys, MRKeyValue.KEY_11, Context("DeviceContext", "Device", Field<ListBox>(mapping, "cmbBaseMacro"), macro));
                Click(mapping, "btnReset");
                Assert.Same(other, lib.DeviceList.OfType<RFMixDevice>().Single());
                name.Text = "Mix";
                Click(mapping, "btnReset");

                Assert.True(UiThread.WaitFor(() => lib.DeviceList.OfType<RFMixDevice>().Count() == 2, WaitMs), "the mix device is not added");
                RFMixDevice mix = lib.DeviceList.OfType<RFMixDevice>().Single(d => d.Name == "Mix");
                Assert.Equal("Mix", mix.Name);
                Assert.Same(rf, mix.BaseDevice);
                Assert.Equal(Tuple.Create<DeviceBase, string>(tv, tv.GetFunction(MRKeyValue.KEY_00)), mix.GetFunction(MRKeyValue.KEY_10));
                Assert.Same(macro, mix.GetFunction(MRKeyValue.KEY_11).Item1);

                // The message about the new mix closes by itself and brings the device list back.
                DeviceSelectionForm selection = Field<DeviceSelectionForm>(page, "deviceSelection");
                Assert.True(UiThread.WaitFor(() => selection.Visible, WaitMs), "the device list does not come back");
                Field<ListBox>(selection, "deviceListBox").SelectedItem = mix;
                Click(selection, "chooseButton");
                Assert.True(mapping.Visible);
                Assert.Equal(DeviceMappingForm.MappingMode.Edit, mapping.GetMappingMode());
                targets.SelectedItem = tv;
                Drop(rfKeys, MRKeyValue.KEY_12, Context("KeyValueContext", "KeyValue", irKeys, MRKeyValue.KEY_01));
                Click(mapping, "btnReset");

                RFMixDevice edited = lib.DeviceList.OfType<RFMixDevice>().Single(d => d.Name == "Mix");
                Assert.NotSame(mix, edited);
                Assert.Equal(new List<MRKeyValue> { MRKeyValue.KEY_10, MRKeyValue.KEY_11, MRKeyValue.KEY_12 }, edited.GetMappedMRKeys().OrderBy(k => k).ToList());
                Assert.Equal(tv.GetFunction(MRKeyValue.KEY_01), edited.GetFunction(MRKeyValue.KEY_12).Item2);
                Assert.Same(macro, edited.GetFunction(MRKeyValue.KEY_11).Item1);

                // Opening the other remote's mix leaves the mix just applied on its own remote.
                Field<ListBox>(selection, "deviceListBox").SelectedItem = other;
                Click(selection, "chooseButton");
                Assert.Same(rf, edited.BaseDevice);
            }));
        }
    }
}
