using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ConfigTool_Tools;
using Xunit;
using static ConfigTool.Tests.GuiHarness;

namespace ConfigTool.Tests
{
    /// <summary>
    /// The program's start settings, read from its config file: the language setting gives the
    /// texts' and pictures' culture, the logging setting sends MyDebug's lines into AppConfig's log
    /// file.
    /// </summary>
    [Collection("GUI")]
    public class SettingsTests
    {
        [Fact]
        public void GermanWithLoggingInTheConfigFileGivesGermanTextsAndALogFile()
        {
            // The program reads the config file beside its exe (Mono: the entry assembly's), so
            // it runs in a domain of its own beside this copy of the shipped file, with other
            // values. The German key is hidden text; its stand-in gives the number.
            string exe = Gui.Location;
            string config = File.ReadAllText(exe + ".config");
            File.WriteAllText(exe + ".config", config
                .Replace("<value>False</value>", "<value>True</value>")
                .Replace("<value>Auto</value>", "<value>1055510691</value>"));
            AppDomain domain = AppDomain.CreateDomain("settings", null, new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(exe) });
            try
            {
                domain.DoCallBack(CheckWhenStarted);
                Thread program = new Thread(() => domain.ExecuteAssembly(exe));
                program.SetApartmentState(ApartmentState.STA);
                program.Start();
                Assert.True(program.Join(WaitMs));

                Assert.Equal("de de", domain.GetData("cultures"));
                Assert.Contains((string)domain.GetData("marker"), (string)domain.GetData("log"));
            }
            finally
            {
                File.WriteAllText(exe + ".config", config);
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// Runs in the program's domain before it starts: once its window waits, logs a line, hands
        /// the cultures and the log file's text back, and quits.
        /// </summary>
        private static void CheckWhenStarted()
        {
            Application.Idle += (sender, e) =>
            {
                string marker = "settings-" + Guid.NewGuid().ToString("N");
                MyDebug.WriteLine(marker);
                AppDomain.CurrentDomain.SetData("cultures", ((CultureInfo)CallStatic("LocalizedStrings", "GetCulture")).Name
                    + " " + ((CultureInfo)CallStatic("ImageResources", "GetResourceCulture")).Name);
                AppDomain.CurrentDomain.SetData("marker", marker);
                using (var reader = new StreamReader(new FileStream((string)CallStatic("AppConfig", "GetLogFilePath"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    AppDomain.CurrentDomain.SetData("log", reader.ReadToEnd());
                }
                Application.Exit();
            };
        }
    }
}
