using System;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ConfigTool.Tests
{
    /// <summary>
    /// The GUI test classes run one after the other, never in parallel with each other.
    /// </summary>
    [CollectionDefinition("GUI", DisableParallelization = true)]
    public class GuiCollection
    {
    }

    /// <summary>
    /// One STA thread with a message loop for every window of the GUI tests (Mono's WinForms wants
    /// its windows on one thread). Each step and each wait is bounded.
    /// </summary>
    internal static class UiThread
    {
        private const int StepMs = 30000;

        private static readonly Control invoker;

        static UiThread()
        {
            ManualResetEvent ready = new ManualResetEvent(false);
            Control created = null;
            Thread thread = new Thread(() =>
            {
                created = new Control();
                created.CreateControl();
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            if (!ready.WaitOne(StepMs))
            {
                throw new TimeoutException("UI thread did not start");
            }
            invoker = created;
        }

        /// <summary>
        /// Runs the action on the UI thread and hands its failure back to the test.
        /// </summary>
        public static void Run(Action action)
        {
            Exception failure = null;
            IAsyncResult result = invoker.BeginInvoke(new MethodInvoker(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
            }));
            if (!result.AsyncWaitHandle.WaitOne(StepMs))
            {
                throw new TimeoutException("UI step did not finish");
            }
            invoker.EndInvoke(result);
            if (failure != null)
            {
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
        }

        /// <summary>
        /// Pumps messages on the UI thread until the condition holds or the time is up.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                {
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }
    }
}
