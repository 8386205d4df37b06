using System;
using System.Globalization;
using System.Windows.Forms;
using ConfigTool_Tools;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        ApplySettings();
        Application.Run(new MainForm());
    }

    /// <summary>
    /// Texts and pictures take the language AppConfig settled on; logging goes to AppConfig's log
    /// file only when the setting asks for it. Both are set before the first window is built.
    /// </summary>
    private static void ApplySettings()
    {
        // The neutral cultures by their numbers (German 0x07, English 0x09): their names are the
        // hidden language keys AppConfig compares with.
        CultureInfo culture;
        if (AppConfig.GetLanguage() == AppConfig.LanguageKind.German)
        {
            culture = new CultureInfo(0x07);
        }
        else
        {
            culture = new CultureInfo(0x09);
        }
        LocalizedStrings.SetCulture(culture);
        ImageResources.SetResourceCulture(culture);

        if (GUI_Albebex.Properties.Settings.Default.Logging)
        {
            MyDebug.SetLogging(AppConfig.GetLogFilePath());
        }
    }
}
