using System;
using System.Globalization;
using System.IO;
using ConfigTool_Tools;
using System.Configuration;
using Xunit;
using static ConfigTool.Tests.GuiHarness;

namespace ConfigTool.Tests
{
    /// <summary>
    /// The program's start settings: the language setting gives the texts' and pictures' culture,
    /// the logging setting sends MyDebug's lines into AppConfig's log file.
    /// </summary>
    [Collection("GUI")]
    public class SettingsTests
    {
        private static readonly ApplicationSettingsBase Settings =
            (ApplicationSettingsBase)Gui.GetType("GUI_Albebex.Properties.Settings").GetProperty("Default").GetValue(null);

        private static void ForgetAppConfig()
        {
            Gui.GetType("AppConfig").GetField("_instance", PrivateStatic).SetValue(null, null);
        }

        [Fact]
        public void GermanWithLoggingGivesGermanTextsAndALogFile()
        {
            // The German key is hidden text; its stand-in gives the text's number.
            Settings["Language"] = "1055510691";
            Settings["Logging"] = true;
            ForgetAppConfig();
            try
            {
                CallStatic("Program", "ApplySettings");

                Assert.Equal("de", ((CultureInfo)CallStatic("LocalizedStrings", "GetCulture")).Name);
                Assert.Equal("de", ((CultureInfo)CallStatic("ImageResources", "GetResourceCulture")).Name);
                string marker = "settings-" + Guid.NewGuid().ToString("N");
                MyDebug.WriteLine(marker);
                using (var reader = new StreamReader(new FileStream((string)CallStatic("AppConfig", "GetLogFilePath"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    Assert.Contains(marker, reader.ReadToEnd());
                }
            }
            finally
            {
                Settings["Language"] = "Auto";
                Settings["Logging"] = false;
                ForgetAppConfig();
            }
        }
    }
}
