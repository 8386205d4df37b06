using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ConfigTool_Lib;
using Xunit;
using static ConfigTool.Tests.GuiHarness;

namespace ConfigTool.Tests
{
    /// <summary>
    /// The remote pages of the real main window (MainPanel, MainPanel2, ProgressPanel) against the
    /// stand-in remote, the image file named by MR_STUB_IMAGE. The user's clicks are the pages' own
    /// buttons; between the steps the test thread waits, so the UI thread runs the library's events.
    /// </summary>
    [Collection("GUI")]
    public class RemotePagesTests : IDisposable
    {
        private const int JobMs = 25000;
        private const int UserPage = 0x80000;
        private readonly string image = Path.Combine(Path.GetTempPath(), "RemotePagesTests_" + Guid.NewGuid().ToString("N") + ".img");
        private MainForm form;

        /// <summary>
        /// A remote with firmware 1.22 (the program's current and minimum version) or 1.firmwareMinor, and
        /// the 8 MB display (display code 2 at 0x1AF of the user page) and no device data: its flash
        /// is erased.
        /// </summary>
        private void WriteRemote(string name, byte firmwareMinor = 22)
        {
            byte[] bytes = Enumerable.Repeat((byte)0xFF, UserPage + 0x200).ToArray();
            byte[] page = new MRemoteProperties(0x42, 0x1234, 4711, 3, 1, firmwareMinor, 0, false, name).Serialize();
            Array.Copy(page, 0, bytes, UserPage, page.Length);
            bytes[UserPage + 0x1AF] = 2;
            File.WriteAllBytes(image, bytes);
        }

        private void OpenMainForm()
        {
            Environment.SetEnvironmentVariable("MR_STUB_IMAGE", image);
            JavaPlaceholder.OnPath();
            UiThread.Run(() =>
            {
                form = NewMainForm();
                form.Show();
            });
            Assert.True(WaitOnUi(() => Field<object>(Lib, "handler") != null, JobMs), "the library's worker did not start");
        }

        public void Dispose()
        {
            if (form != null)
            {
                UiThread.Run(() =>
                {
                    SetField(form, "_mrTaskIsOpen", false);
                    CloseMainForm(form);
                });
            }
            Environment.SetEnvironmentVariable("MR_STUB_IMAGE", null);
            File.Delete(image);
        }

        private ConfigToolLib Lib
        {
            get { return Field<ConfigToolLib>(form, "_cToolLib"); }
        }

        /// <summary>
        /// Polls the condition on the UI thread; between the polls its message loop runs.
        /// </summary>
        private static bool WaitOnUi(Func<bool> condition, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                bool done = false;
                UiThread.Run(() => done = condition());
                if (done)
                {
                    return true;
                }
                Thread.Sleep(50);
            }
            return false;
        }

        /// <summary>
        /// Clicks a button of a page as the user does: the page is brought up by MainForm and the
        /// view by the page's side menu first.
        /// </summary>
        private void Click(string pageField, string menuButton, Func<Control, Control> view, string button)
        {
            UiThread.Run(() =>
            {
                Control page = Field<Control>(form, pageField);
                CallPrivate(form, "ShowPage", page);
                SideMenu menu = Field<SideMenu>(page, pageField == "_UCRemote" ? "panelMenu" : "sideMenu");
                Field<Button>(menu, menuButton).PerformClick();
                Field<Button>(view(page), button).PerformClick();
            });
        }

        private void RefreshRemote()
        {
            Click("_UCClearMemory", "button2", page => Field<Control>(page, "messagePanel"), "btnRefresh");
        }

        /// <summary>
        /// ProgressPanel's button after an error. The picture button has no PerformClick; its click
        /// is raised as a mouse click does.
        /// </summary>
        private void Retry()
        {
            UiThread.Run(() => Raise(Field<PictureBox>(Field<ProgressPanel>(form, "_UCQuickUpdater"), "picBoxRight"), "OnClick", EventArgs.Empty));
        }

        /// <summary>
        /// Waits until the job ran out: ProgressPanel gone on success, or showing its error.
        /// Returns the error text, null on success.
        /// </summary>
        private string JobEnd(int milliseconds)
        {
            ProgressPanel progress = Field<ProgressPanel>(form, "_UCQuickUpdater");
            Assert.True(WaitOnUi(() => !Field<bool>(form, "_mrTaskIsOpen"), milliseconds), "the remote job does not end");
            string error = null;
            UiThread.Run(() => error = progress.Visible ? Field<Label>(progress, "lblStatus").Text : null);
            return error;
        }

        /// <summary>A remote as delivered: the stand-in's empty image file.</summary>
        private void DeliveredRemote()
        {
            File.WriteAllBytes(image, new byte[0]);
        }

        [Fact]
        public void ReadingTheDeliveredRemoteShowsItRunningItsVersion()
        {
            DeliveredRemote();
            OpenMainForm();

            RefreshRemote();

            Assert.Null(JobEnd(JobMs));
            UiThread.Run(() =>
            {
                MainPanel page = Field<MainPanel>(form, "_UCClearMemory");
                // The details view opens for a running remote only (firmware status AllOK).
                Field<Button>(Field<SideMenu>(page, "sideMenu"), "button3").PerformClick();
                DetailsView details = Field<DetailsView>(page, "detailsView");
                Assert.True(details.Visible);
                Assert.Equal(string.Empty, Field<Label>(details, "lbInfoIDV").Text);
                string separator = (string)Gui.GetType("ResourceStrings").GetMethod("DecodeString").Invoke(null, new object[] { 1055508159 });
                Assert.Equal("1" + separator + "22", Field<Label>(details, "lbdispensorIDV").Text);
            });
        }

        [Fact]
        public void RenamingTheRemoteWritesTheNewNameButNoEmptyName()
        {
            DeliveredRemote();
            OpenMainForm();
            // Reading the devices makes the remote's properties the project's.
            Click("_UCRemote", "button1", page => Field<Control>(page, "panelConfirm"), "cancelButton");
            Assert.Null(JobEnd(JobMs));

            NameDisplayPanel names = null;
            UiThread.Run(() => names = Field<NameDisplayPanel>(Field<MainPanel>(form, "_UCClearMemory"), "nameDisplayPanel"));
            UiThread.Run(() => Field<TextBox>(names, "txtName").Text = "Renamed");
            Click("_UCClearMemory", "button1", page => Field<Control>(page, "nameDisplayPanel"), "btnWrite");
            UiThread.Run(() => Field<TextBox>(names, "txtName").Text = string.Empty);
            Click("_UCClearMemory", "button1", page => Field<Control>(page, "nameDisplayPanel"), "btnWrite");
            RefreshRemote();
            Assert.Null(JobEnd(JobMs));

            // Read back as a restarted program would: its own information read.
            RefreshRemote();
            Assert.Null(JobEnd(JobMs));
            UiThread.Run(() => Assert.Equal("Renamed", Field<TextBox>(names, "txtName").Text));
        }

        [Fact]
        public void WritingTheProjectToTheDeliveredRemoteAndReadingItBackIntoANewProject()
        {
            DeliveredRemote();
            OpenMainForm();
            UiThread.Run(() =>
            {
                Lib.Reset();
                Lib.CreateRFDevice("Beamer", "RF");
                Lib.CreateRFDevice("Screen", "RF");
            });
            // Writing is offered once the remote is known, one without a name too.
            RefreshRemote();
            Assert.Null(JobEnd(JobMs));

            Click("_UCRemote", "button1", page => Field<Control>(page, "panelConfirm"), "confirmButton");
            Assert.Null(JobEnd(JobMs));

            UiThread.Run(() => Lib.Reset());
            Click("_UCRemote", "button1", page => Field<Control>(page, "panelConfirm"), "cancelButton");
            Assert.Null(JobEnd(JobMs));
            UiThread.Run(() => Assert.Equal(new[] { "Beamer", "Screen" }, Lib.DeviceList.Select(device => device.Name).ToArray()));
        }

        [Fact]
        public void WritingTheProjectToABlankRemoteSucceedsWhenRetriedWithoutTheRead()
        {
            WriteRemote("Remote1");
            OpenMainForm();
            UiThread.Run(() => Lib.CreateRFDevice("Written RF", "RF"));
            RefreshRemote();
            Assert.Null(JobEnd(JobMs));

            Click("_UCRemote", "button1", page => Field<Control>(page, "panelConfirm"), "confirmButton");
            // A blank remote's tables have no valid version: the read before the write fails, and
            // the panel's button then writes without reading.
            Assert.NotNull(JobEnd(JobMs));
            Retry();
            Assert.Null(JobEnd(JobMs));
            Assert.Equal(1, File.ReadAllBytes(image)[0x7FA01]);
        }

        [Fact]
        public void FirmwareUpdateWritesTheFirmwareFileToTheRemoteButARetryOnATooNewFirmwareDoesNot()
        {
            // Firmware 1.23 is newer than the program's current one.
            WriteRemote("Remote1", 23);
            OpenMainForm();
            // The firmware file the settings name for the 8 MB remote, beside the program.
            string firmware = (string)CallStatic("AppConfig", "GetFirmware8MB");
            string folder = Path.GetDirectoryName(firmware.Replace('\\', '/'));
            Directory.CreateDirectory(folder);
            byte[] bytes = new byte[0x8000 + 400896];
            new Random(7).NextBytes(bytes);
            File.WriteAllBytes(firmware, bytes);
            try
            {
                // The retry after a too new firmware looks the remote up again and flashes nothing.
                RefreshRemote();
                string error = JobEnd(JobMs);
                Assert.NotNull(error);
                Retry();
                Assert.Equal(error, JobEnd(JobMs));
                Assert.True(File.ReadAllBytes(image).Take(UserPage).All(b => b == 0xFF), "the retry flashed the remote");
                UiThread.Run(() => Field<Button>(form, "buttonCancel").PerformClick());

                WriteRemote("Remote1");
                RefreshRemote();
                Assert.Null(JobEnd(JobMs));

                Click("_UCClearMemory", "button3", page => Field<Control>(page, "detailsView"), "btnNext");
                Assert.Null(JobEnd(JobMs));

                byte[] flash = File.ReadAllBytes(image);
                Assert.True(bytes.Skip(0x8000).SequenceEqual(flash.Skip(0x8000).Take(400896)), "the flash does not hold the firmware");
            }
            finally
            {
                File.Delete(firmware);
                Directory.Delete(folder);
            }
        }

        [Fact]
        public void WithNoRemoteThePageShowsTheErrorAndTheProgramStaysUsable()
        {
            OpenMainForm();

            RefreshRemote();

            // MRComm waits up to 30 s for a remote to appear.
            Assert.NotNull(JobEnd(45000));
            UiThread.Run(() =>
            {
                Assert.True(Field<ProgressPanel>(form, "_UCQuickUpdater").Visible);
                Field<Button>(form, "buttonCancel").PerformClick();
                Assert.False(Field<ProgressPanel>(form, "_UCQuickUpdater").Visible);
                ClickTab(form, 3);
                Assert.True(Field<Control>(form, "_UCMenu").Visible);
            });
        }
    }
}
