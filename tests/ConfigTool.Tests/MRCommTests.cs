/*
 * Exercises MRComm end to end against a remote image file. The constructor writes an all-0xFF
 * image into a fresh temporary folder and points MR_STUB_IMAGE at it; Dispose clears the variable
 * and deletes the folder. Each test builds a nested Remote, which subscribes a handler to every
 * MRComm event and queues each final answer. Commands then go out one at a time through Do, which
 * waits up to Bound for the next queued answer and checks its event name and error. Tests that
 * read the image afterwards, or delete or unset it, check what reached flash or how MRComm reports
 * a missing remote.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using ConfigTool_MRComm;
using ConfigTool_Tools;
using Xunit;

namespace ConfigTool.Tests
{
    /// <summary>
    /// MRComm against the stand-in remote (libAtJniIsp.so, image file named by MR_STUB_IMAGE),
    /// driven as DeviceController drives it: every event subscribed once, then one command at a
    /// time, each awaited through its event. Needs MONO_IOMAP=all (MRComm builds paths with
    /// backslashes).
    /// </summary>
    [Collection("Remote")]
    public class MRCommTests : IDisposable
    {
        /// <summary>
        /// Upper wait for any single answer, so that Do and Open fail with a message instead of
        /// hanging when no event arrives within 40 seconds.
        /// </summary>
        private static readonly TimeSpan Bound = TimeSpan.FromSeconds(40);
        /// <summary>
        /// Same layout as RemoteJobsTests uses: 0x80000 bytes of flash followed by a 0x200-byte
        /// user page, 524800 bytes in all.
        /// </summary>
        private const int ImageSize = 0x80000 + 0x200;
        /// <summary>
        /// Each test instance gets its own GUID-named folder, so runs never share an image; Dispose
        /// deletes it recursively.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "mrcomm-" + Guid.NewGuid().ToString("N"));
        private readonly string image;
        /// <summary>
        /// The fixed seed 7 makes the random data from Bytes the same on every run, so a failure
        /// repeats.
        /// </summary>
        private readonly Random random = new Random(7);

        public MRCommTests()
        {
            JavaPlaceholder.OnPath();
            Directory.CreateDirectory(folder);
            image = Path.Combine(folder, "remote.bin");
            // A blank image with every byte 0xFF, the value EraseFlashLeavesTheFlashBlank expects
            // after an erase.
            File.WriteAllBytes(image, Enumerable.Repeat((byte)0xFF, ImageSize).ToArray());
            // The variable is process-wide, so the Remote collection keeps this class from running
            // in parallel with RemoteJobsTests, which sets the same variable.
            Environment.SetEnvironmentVariable("MR_STUB_IMAGE", image);
            // TrimEnd drops the trailing separator BaseDirectory usually carries, e.g.
            // "/out/tests/" becomes "/out/tests".
            PathFinder.CurrentPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
        }

        public void Dispose()
        {
            // Cleared so that the variable does not outlive this instance's image; the recursive
            // delete then removes the image and anything MRComm wrote into the folder.
            Environment.SetEnvironmentVariable("MR_STUB_IMAGE", null);
            Directory.Delete(folder, true);
        }

        /// <summary>An MRComm with every event subscribed; each final answer is queued as (event, error, data...).</summary>
        private sealed class Remote : IDisposable
        {
            /// <summary>
            /// Public so that tests can add subscribers of their own or call members that answer
            /// through out parameters, such as OpenOldProject.
            /// </summary>
            public readonly MRComm Comm;
            /// <summary>
            /// A thread-safe queue filled from whichever thread raises the events and drained by Do
            /// and Open. Each entry holds the event name, then the error if the event has one, then
            /// its data.
            /// </summary>
            private readonly BlockingCollection<object[]> answers = new BlockingCollection<object[]>();

            public Remote(string temporaryFolder)
            {
                Comm = new MRComm(temporaryFolder);
                // Pending answers are dropped, so only the final result of an open reaches the
                // queue; OnWriteFirmware below does the same with its progress reports.
                Comm.OnOpen += (e, s) => { if (e != MRComm.CommError.Pending) answers.Add(new object[] { "Open", e }); };
                // OnClose carries no error, so its entry has length 1 and Do skips the error check
                // for it.
                Comm.OnClose += () => answers.Add(new object[] { "Close" });
                // page and display become entries 2 and 3; the read-back test compares them with
                // the written user page and a one-byte display array.
                Comm.OnReadUserpage += (e, s, page, display) => answers.Add(new object[] { "ReadUserpage", e, page, display });
                Comm.OnReadAPDInfo += (e, s, d) => answers.Add(new object[] { "ReadAPDInfo", e, d });
                Comm.OnReadAPDKeys += (e, s, d) => answers.Add(new object[] { "ReadAPDKeys", e, d });
                Comm.OnReadAPDRemappedKeys += (e, s, d) => answers.Add(new object[] { "ReadAPDRemappedKeys", e, d });
                Comm.OnReadIRCodeAddresses += (e, s, d) => answers.Add(new object[] { "ReadIRCodeAddresses", e, d });
                Comm.OnReadIRCodes += (e, s, d) => answers.Add(new object[] { "ReadIRCodes", e, d });
                Comm.OnWriteUserpage += (e, s) => answers.Add(new object[] { "WriteUserpage", e });
                Comm.OnWriteAPDInfo += (e, s) => answers.Add(new object[] { "WriteAPDInfo", e });
                Comm.OnWriteApdKeys += (e, s) => answers.Add(new object[] { "WriteApdKeys", e });
                Comm.OnWriteApdRemappedKeys += (e, s) => answers.Add(new object[] { "WriteApdRemappedKeys", e });
                Comm.OnWriteIrCodeAddresses += (e, s) => answers.Add(new object[] { "WriteIrCodeAddresses", e });
                Comm.OnWriteIrCodes += (e, s) => answers.Add(new object[] { "WriteIrCodes", e });
                Comm.OnEraseFlash += (e, s) => answers.Add(new object[] { "EraseFlash", e });
                Comm.OnDeleteTemplates += (e, s) => answers.Add(new object[] { "DeleteTemplates", e });
                Comm.OnWriteFirmware += (e, s, current, size) => { if (e != MRComm.CommError.Pending) answers.Add(new object[] { "WriteFirmware", e }); };
            }

            /// <summary>Sends the command and returns the data of the expected event after checking its name and error (NoError unless given).</summary>
            public object[] Do(Action<MRComm> command, string expectedEvent, MRComm.CommError expectedError = MRComm.CommError.NoError)
            {
                // The command is issued on the caller's thread, but its answer may come from
                // another thread, hence the blocking TryTake below.
                command(Comm);
                // TryTake returns the oldest entry, so an earlier answer still queued would be
                // checked against the wrong event; tests therefore keep one command outstanding at
                // a time.
                Assert.True(answers.TryTake(out object[] answer, Bound), "no answer to " + expectedEvent);
                Assert.Equal(expectedEvent, answer[0]);
                // Only a Close entry has length 1.
                if (answer.Length > 1)
                    Assert.Equal(expectedError, answer[1]);
                return answer;
            }

            /// <summary>
            /// Returns the final open error instead of asserting it, so that tests can expect
            /// either NoError or MRemoteNotConnected; the entry's event name is not checked.
            /// </summary>
            public MRComm.CommError Open()
            {
                Comm.Open();
                Assert.True(answers.TryTake(out object[] answer, Bound), "no answer to Open");
                return (MRComm.CommError)answer[1];
            }

            public void Dispose()
            {
                Comm.Dispose();
            }
        }

        /// <summary>
        /// Random data for an inclusive address range: for example, start 0x10 and end 0x1F give 16
        /// bytes.
        /// </summary>
        private byte[] Bytes(uint start, uint end)
        {
            byte[] data = new byte[end - start + 1];
            random.NextBytes(data);
            return data;
        }

        [Fact]
        public void OpenWithABlankRemoteAttachedSucceeds()
        {
            using (var remote = new Remote(folder))
            {
                Assert.Equal(MRComm.CommError.NoError, remote.Open());
            }
        }

        [Fact]
        public void OpenWithoutRemoteEndsInMRemoteNotConnected()
        {
            // With the variable unset, the open finds no remote; the Dispose method clears it
            // again anyway.
            Environment.SetEnvironmentVariable("MR_STUB_IMAGE", null);
            using (var remote = new Remote(folder))
            {
                Assert.Equal(MRComm.CommError.MRemoteNotConnected, remote.Open());
            }
        }

        [Fact]
        public void EveryMemoryAreaReadsBackWhatWasWrittenAlsoThroughANewMRComm()
        {
            // One random buffer per memory area, each exactly as long as its inclusive address
            // range.
            byte[] userpage = Bytes(MRComm.StartAddress_UserPage, MRComm.EndAddress_UserPage);
            byte[] apdInfo = Bytes(MRComm.StartAddress_ApdInfo, MRComm.EndAddress_ApdInfo);
            byte[] apdKeys = Bytes(MRComm.StartAddress_ApdKeys, MRComm.EndAddress_ApdKeys);
            byte[] remapped = Bytes(MRComm.StartAddress_ApdKeysRemapped, MRComm.EndAddress_ApdKeysRemapped);
            byte[] addresses = Bytes(MRComm.StartAddress_IRCodeAddresses, MRComm.EndAddress_IRCodeAddresses);
            byte[] irCodes = Bytes(MRComm.StartAddress_IrCodes, MRComm.EndAddress_IrCodes);
            using (var remote = new Remote(folder))
            {
                Assert.Equal(MRComm.CommError.NoError, remote.Open());
                // 0x1A is the display byte written with the user page; ReadUserpage returns it in
                // entry 3 as a one-element array.
                remote.Do(c => c.WriteUserpage(userpage, 0x1A), "WriteUserpage");
                remote.Do(c => c.WriteAPDInfo(apdInfo), "WriteAPDInfo");
                remote.Do(c => c.WriteAPDKeys(apdKeys), "WriteApdKeys");
                remote.Do(c => c.WriteAPDRemappedKeys(remapped), "WriteApdRemappedKeys");
                remote.Do(c => c.WriteIRCodeAddresses(addresses), "WriteIrCodeAddresses");
                remote.Do(c => c.WriteIRCodes(irCodes), "WriteIrCodes");
                object[] page = remote.Do(c => c.ReadUserpage(), "ReadUserpage");
                Assert.Equal(userpage, (byte[])page[2]);
                Assert.Equal(new byte[] { 0x1A }, (byte[])page[3]);
            }
            // A second MRComm on the same image shows that the data reached the file, not just
            // state held by the first instance.
            using (var remote = new Remote(folder))
            {
                Assert.Equal(MRComm.CommError.NoError, remote.Open());
                object[] page = remote.Do(c => c.ReadUserpage(), "ReadUserpage");
                Assert.Equal(userpage, (byte[])page[2]);
                Assert.Equal(new byte[] { 0x1A }, (byte[])page[3]);
                Assert.Equal(apdInfo, (byte[])remote.Do(c => c.ReadAPDInfo(), "ReadAPDInfo")[2]);
                Assert.Equal(apdKeys, (byte[])remote.Do(c => c.ReadAPDKeys(), "ReadAPDKeys")[2]);
                Assert.Equal(remapped, (byte[])remote.Do(c => c.ReadAPDRemappedKeys(), "ReadAPDRemappedKeys")[2]);
                Assert.Equal(addresses, (byte[])remote.Do(c => c.ReadIRCodeAddresses(), "ReadIRCodeAddresses")[2]);
                Assert.Equal(irCodes, (byte[])remote.Do(c => c.ReadIRCodes(), "ReadIRCodes")[2]);
            }
        }

        [Fact]
        public void EraseFlashLeavesTheFlashBlank()
        {
            using (var remote = new Remote(folder))
            {
                Assert.Equal(MRComm.CommError.NoError, remote.Open());
                // Zeroes are written first, so the all-0xFF check below can pass only if the erase
                // rewrote these bytes.
                remote.Do(c => c.WriteAPDKeys(new byte[MRComm.Size_ApdKeys]), "WriteApdKeys");
                remote.Do(c => c.EraseFlash(), "EraseFlash");
                byte[] apdKeys = (byte[])remote.Do(c => c.ReadAPDKeys(), "ReadAPDKeys")[2];
                Assert.All(apdKeys, b => Assert.Equal(0xFF, b));
            }
        }

        [Fact]
        public void WriteFirmwarePutsEveryByteFrom0x8000To0x69DFFIntoFlash()
        {
            // 0x69E00 bytes, covering addresses 0 through 0x69DFF.
            byte[] firmware = Bytes(0, 0x69DFF);
            using (var remote = new Remote(folder))
            {
                Assert.Equal(MRComm.CommError.NoError, remote.Open());
                remote.Do(c => c.WriteFirmware(firmware), "WriteFirmware");
            }
            // Read after the using block, so MRComm is disposed before the image is inspected.
            byte[] flash = File.ReadAllBytes(image);
            // Only bytes from 0x8000 on are compared, 0x69E00 - 0x8000 = 0x61E00 of them; the
            // first 0x8000 bytes of the buffer are not checked against the image.
            Assert.Equal(firmware.Skip(0x8000), flash.Skip(0x8000).Take(0x69E00 - 0x8000));
        }

        [Fact]
        public void OpenOldProjectReturnsTheFiveTablesOfAnOldProjectFile()
        {
            // One APD count, one key entry, one remapped entry and one IR address are set off
            // their defaults, so each table differs from an empty project.
            var apds = OldProjectFile.Empty();
            apds.apd_flash_g.u8_number_apds = 1;
            apds.apd_keys_flash_g.apd_keys_array[0, 1] = 7;
            apds.apd_keys_remapped_keys_flash_g.apd_keys_remapped_keys_array[0, 2] = 9;
            apds.ir_codes_flash_g.ir_address_array[0, 3] = 0x6BC64;
            string path = OldProjectFile.Write(apds);
            using (var remote = new Remote(folder))
            {
                // OpenOldProject answers through out parameters rather than an event, so nothing
                // is queued and no Open is needed.
                Assert.True(remote.Comm.OpenOldProject("SyviNix.dll", path, out byte[] apdInfo, out byte[] irCodes, out byte[] apdKeys, out byte[] apdKeysRem, out byte[] irCodeKeys));
                // Each returned table must equal the GetData bytes of the matching structure that
                // was serialised.
                Assert.Equal(apds.apd_flash_g.GetData(), apdInfo);
                Assert.Equal(apds.ir_codes_flash_g.GetData(), irCodes);
                Assert.Equal(apds.apd_keys_flash_g.GetData(), apdKeys);
                Assert.Equal(apds.apd_keys_remapped_keys_flash_g.GetData(), apdKeysRem);
                Assert.Equal(apds.ir_keys_flash.GetData(), irCodeKeys);
            }
            // The project file was written to the system temp folder, outside this test's folder,
            // so it is deleted here.
            File.Delete(path);
        }

        [Fact]
        public void CloseRaisesOnCloseAndEndsTheLinkUntilTheNextOpen()
        {
            using (var remote = new Remote(folder))
            {
                Assert.Equal(MRComm.CommError.NoError, remote.Open());
                remote.Do(c => c.Close(), "Close");
                // After Close, a command still answers through its event, but with NotOpened.
                remote.Do(c => c.ReadUserpage(), "ReadUserpage", MRComm.CommError.NotOpened);
                // A new Open on the same MRComm instance restores the link.
                Assert.Equal(MRComm.CommError.NoError, remote.Open());
                remote.Do(c => c.ReadUserpage(), "ReadUserpage");
            }
        }

        [Fact]
        public void DeleteTemplatesReportsAWriteThatFailed()
        {
            using (var remote = new Remote(folder))
            {
                Assert.Equal(MRComm.CommError.NoError, remote.Open());
                remote.Do(c => c.DeleteTemplates(), "DeleteTemplates");
                // The remote is unplugged.
                File.Delete(image);
                // With the image file deleted, the delete's write fails and the answer carries
                // FlipError.
                remote.Do(c => c.DeleteTemplates(), "DeleteTemplates", MRComm.CommError.FlipError);
            }
        }

        [Fact]
        public void EverySubscriberHearsTheEventAndOneThatThrowsStopsNoLaterCommand()
        {
            using (var remote = new Remote(folder))
            {
                var opened = new BlockingCollection<MRComm.CommError>();
                // A second OnOpen subscriber, added after Remote's own, must also receive the
                // final open result.
                remote.Comm.OnOpen += (e, s) => { if (e != MRComm.CommError.Pending) opened.Add(e); };
                Assert.Equal(MRComm.CommError.NoError, remote.Open());
                Assert.True(opened.TryTake(out MRComm.CommError error, Bound), "the second subscriber heard nothing");
                Assert.Equal(MRComm.CommError.NoError, error);

                // This throwing handler is added after Remote's queuing handler, so the answer is
                // queued first; the following command must still be answered.
                remote.Comm.OnReadAPDInfo += (e, s, d) => { throw new InvalidOperationException(); };
                remote.Do(c => c.ReadAPDInfo(), "ReadAPDInfo");
                remote.Do(c => c.ReadAPDKeys(), "ReadAPDKeys");
            }
        }
    }
}
