using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using ConfigTool_Lib;
using Xunit;

namespace ConfigTool.Tests
{
    /// <summary>
    /// ConfigToolLib as MainForm holds it: its worker running, its events posted to this
    /// SynchronizationContext and run by RunUntil on the thread that waits, as a GUI message loop
    /// runs them. The constructor returns once the worker has set up (it answers a LoadFileA of a
    /// missing file), so the synchronous calls find its database context and device lists. The
    /// library sets PathFinder.CurrentPath: use it in [Collection("Remote")].
    /// </summary>
    internal sealed class LibHarness : SynchronizationContext, IDisposable
    {
        public static readonly TimeSpan Bound = TimeSpan.FromSeconds(30);
        public readonly ConfigToolLib Lib;
        /// <summary>A new temporary folder (the library's temporary folder), deleted by Dispose.</summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "lib-" + Guid.NewGuid().ToString("N"));
        private readonly BlockingCollection<Action> posts = new BlockingCollection<Action>();

        public LibHarness(MRemoteIDs ids = null)
        {
            Directory.CreateDirectory(Folder);
            string install = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            Lib = new ConfigToolLib(this, install, Folder, Path.Combine(Folder, "db1.sqlite"), Path.Combine(Folder, "db2.sqlite"), ids, 0);
            bool answered = false;
            ConfigToolLib.OnLoadFileDel ready = (e, warnings, file) => answered = true;
            Lib.OnLoadFile += ready;
            Lib.LoadFileA("SyviNix.dll", Path.Combine(Folder, "none"));
            RunUntil(() => answered, "the worker's start");
            Lib.OnLoadFile -= ready;
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            posts.Add(() => d(state));
        }

        /// <summary>Runs the posted events until done() holds; fails after Bound.</summary>
        public void RunUntil(Func<bool> done, string what)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Action post = null;
                TimeSpan left = Bound - watch.Elapsed;
                Assert.True(left > TimeSpan.Zero && posts.TryTake(out post, left), "no end of " + what);
                post();
            }
        }

        /// <summary>Runs the events posted so far.</summary>
        public void RunPosted()
        {
            Action post;
            while (posts.TryTake(out post))
            {
                post();
            }
        }

        public void Dispose()
        {
            Lib.Dispose();
            Directory.Delete(Folder, true);
        }
    }
}
