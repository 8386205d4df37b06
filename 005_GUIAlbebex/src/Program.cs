using System;
using System.Globalization;
using System.Windows.Forms;
using ConfigTool_Tools;

internal static class Program
{
    /// <summary>
    /// Texts and pictures take the language AppConfig settled on; logging goes to AppConfig's log
    /// file only when the setting asks for it. Both are set before the first window is built.
    /// </summary>
    [STAThread]
    private static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        CultureInfo culture;
        if (AppConfig.GetLanguage() == AppConfig.LanguageKind.German)
        {
            culture = new CultureInfo("de");
        }
        else
        {
            culture = new CultureInfo("en");
        }
        LocalizedStrings.SetCulture(culture);
        ImageResources.SetResourceCulture(culture);

        if (GUI_Albebex.Properties.Settings.Default.Logging)
        {
            MyDebug.SetLogging(AppConfig.GetLogFilePath());
        }

        Application.Run(new MainForm());
    }
}
