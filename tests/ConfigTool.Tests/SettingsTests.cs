using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using ConfigTool_Tools;
using System.Configuration;
using Xunit;

namespace ConfigTool.Tests
{
    /// <summary>
    /// The program's start settings: the language setting gives the texts' and pictures' culture,
    /// the logging setting sends MyDebug's lines into AppConfig's log file.
    /// </summary>
    [Collection("GUI")]
    public class SettingsTests
    {
        private static readonly Assembly Gui = typeof(MainForm).Assembly;
        private static readonly ApplicationSettingsBase Settings =
            (ApplicationSettingsBase)Gui.GetType("GUI_Albebex.Properties.Settings").GetProperty("Default").GetValue(null);

        private static object Call(string type, string method)
        {
            return Gui.GetType(type).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        private static void ForgetAppConfig()
        {
            Gui.GetType("AppConfig").GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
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
                Call("Program", "ApplySettings");

                Assert.Equal("de", ((CultureInfo)Call("LocalizedStrings", "GetCulture")).Name);
                Assert.Equal("de", ((CultureInfo)Call("ImageResources", "GetResourceCulture")).Name);
                string marker = "settings-" + Guid.NewGuid().ToString("N");
                MyDebug.WriteLine(marker);
                using (var reader = new StreamReader(new FileStream((string)Call("AppConfig", "GetLogFilePath"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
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
