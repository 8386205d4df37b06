/*
 * Drives the real MainForm through GuiHarness: WithMainForm runs each test body against a shown
 * form, and Field and CallPrivate reach private fields and handlers by name, so renaming those
 * members breaks these tests. The tests check which page is visible after the start screen, tab
 * clicks, creating a project and opening a saved one. One test checks that closing the form ends
 * the library's worker thread.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ConfigTool_Lib;
using ConfigTool_Lib.Device;
using Xunit;
using static ConfigTool.Tests.GuiHarness;

namespace ConfigTool.Tests
{
    /// <summary>
    /// The real main window (GUI_Albebex) under Xvfb: start screen, tabs, new and opened projects,
    /// and the end of the library's worker when the window closes. All windows live on one STA
    /// thread (UiThread); each step waits a bounded time.
    /// </summary>
    [Collection("GUI")]
    public class MainFormTests
    {
        /// <summary>
        /// The library's worker builds its database context and device controller on its first
        /// pass; the synchronous calls need them.
        /// </summary>
        private static ConfigToolLib ReadyLibrary(MainForm form)
        {
            // The library's handler field stays null until its worker's first pass, so this polls
            // for up to WaitMs before callers make synchronous calls.
            ConfigToolLib lib = Field<ConfigToolLib>(form, "_cToolLib");
            Assert.True(UiThread.WaitFor(() => Field<object>(lib, "handler") != null, WaitMs), "the library's worker did not start");
            return lib;
        }

        private static Control[] Pages(MainForm form)
        {
            // Ordered to match the tabs: page i belongs to tab i + 1 passed to ClickTab and to
            // TabButtonId value i.
            return new Control[]
            {
                Field<Control>(form, "_UCRemote"), Field<Control>(form, "_UCUpdateMenu"), Field<Control>(form, "_UCMenu"),
                Field<Control>(form, "_UCSettings"), Field<Control>(form, "_UCAbout"), Field<Control>(form, "_UCClearMemory"),
            };
        }

        [Fact]
        public void MainWindowShowsTheStartScreen()
        {
            WithMainForm(form =>
            {
                Assert.True(Field<Control>(form, "_UCCopyMemory").Visible);
                Assert.All(Pages(form), page => Assert.False(page.Visible));
            });
        }

        [Fact]
        public void EachTabShowsItsPage()
        {
            WithMainForm(form =>
            {
                // A project is created first by invoking the start panel's click handler directly.
                CallPrivate(Field<ZoneInfoPanel>(form, "_UCCopyMemory"), "OnCreateProjectClick", null, EventArgs.Empty);
                TabBar tabBar = Field<TabBar>(form, "downloadControl");
                Control[] pages = Pages(form);
                // Walks from the last page to the first; after each click, exactly page i is
                // visible and the tab bar reports tab i.
                for (int i = pages.Length - 1; i >= 0; i--)
                {
                    ClickTab(form, i + 1);
                    // DoEvents lets the work queued by the click run before visibility is checked.
                    Application.DoEvents();
                    for (int j = 0; j < pages.Length; j++)
                    {
                        Assert.Equal(i == j, pages[j].Visible);
                    }
                    Assert.Equal((TabBar.TabButtonId)i, tabBar.GetSelectedTab());
                }
            });
        }

        [Fact]
        public void CreateProjectGivesAnEmptyProject()
        {
            WithMainForm(form =>
            {
                ConfigToolLib lib = ReadyLibrary(form);
                // A device left in the library must be gone after a project is created.
                lib.CreateRFDevice("Left over", "RF");
                Assert.NotEmpty(lib.DeviceList);

                CallPrivate(Field<ZoneInfoPanel>(form, "_UCCopyMemory"), "OnCreateProjectClick", null, EventArgs.Empty);

                Assert.Empty(lib.DeviceList);
                Assert.False(Field<Control>(form, "_UCCopyMemory").Visible);
                Assert.True(Field<Control>(form, "_UCMenu").Visible);
            });
        }

        [Fact]
        public void ExistProjectOnASavedProjectFillsTheDeviceList()
        {
            string file = Path.Combine(Path.GetTempPath(), "MainFormTests_" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                WithMainForm(form =>
                {
                    ConfigToolLib lib = ReadyLibrary(form);
                    lib.CreateRFDevice("Saved RF", "RF");
                    lib.SaveProject(file);
                    // Reset empties the library, so a filled list afterwards can only come from
                    // the file.
                    lib.Reset();

                    // The file dialog is the user's part; the command goes on with the chosen file.
                    CallPrivate(form, "OpenProject", file);

                    ListBox list = Field<ListBox>(Field<DeviceSelectionForm>(Field<DevicePanel>(form, "_UCMenu"), "deviceSelection"), "deviceListBox");
                    // The list is filled asynchronously, so it is polled for up to WaitMs.
                    Assert.True(UiThread.WaitFor(() => list.Items.Count == 1, WaitMs), "the device list stays empty");
                    Assert.Equal("Saved RF", ((DeviceBase)list.Items[0]).Name);
                    Assert.True(Field<Control>(form, "_UCMenu").Visible);
                });
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ClosingDisposesTheLibrarySoNoWorkerStays()
        {
            Thread worker = null;
            UiThread.Run(() =>
            {
                MainForm form = NewMainForm();
                form.Show();
                // The worker thread is read from the library's private field before the form
                // closes.
                worker = Field<Thread>(Field<ConfigToolLib>(form, "_cToolLib"), "configToolThread");
                Assert.True(worker.IsAlive);
                form.Close();
                Assert.True(form.IsDisposed);
            });
            // Joined off the UI thread: the worker must end within WaitMs once the form, and the
            // library with it, has closed.
            Assert.True(worker.Join(WaitMs), "the library's worker thread still runs");
        }
    }
}
