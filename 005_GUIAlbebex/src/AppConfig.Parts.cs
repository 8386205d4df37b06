using System.Reflection;

internal sealed partial class AppConfig
{
    /// <summary>
    /// The two languages the program ships texts for; every other setting falls back to English.
    /// </summary>
    internal enum LanguageKind
    {
        English,
        German,
    }

    /// <summary>
    /// Built on first use, so every setting is read once per process.
    /// </summary>
    internal static AppConfig GetInstance()
    {
        if (_instance == null)
        {
            _instance = new AppConfig();
        }
        return _instance;
    }

    /// <summary>
    /// Version of the program as the assembly carries it.
    /// </summary>
    internal static string GetVersion()
    {
        return Assembly.GetExecutingAssembly().GetName().Version.ToString();
    }

    /// <summary>
    /// Date text of the base database, or the default text when the file was not found.
    /// </summary>
    internal static string GetDb1Date()
    {
        return GetInstance()._db1Date;
    }

    internal static string GetDb2Date()
    {
        return GetInstance()._db2Date;
    }

    /// <summary>
    /// Firmware versions this program brings along (8 MB and 32 MB remote), shown beside the
    /// version of the connected remote.
    /// </summary>
    internal static string fs()
    {
        return GetInstance()._currentFW8MB + "/" + GetInstance()._currentFW32MB;
    }

    /// <summary>
    /// Name of the remote, used as the window title.
    /// </summary>
    internal static string GetRemoteName()
    {
        return GetInstance()._remoteAlbebex;
    }

    internal static LanguageKind GetLanguage()
    {
        return GetInstance()._languageSet;
    }

    internal static string GetLogFilePath()
    {
        return GetInstance()._logFilePath;
    }

    /// <summary>
    /// Folder the project files are opened from and saved to.
    /// </summary>
    internal static string GetWorkFolder()
    {
        return GetInstance()._workFolder;
    }

    /// <summary>
    /// Folder for the files the library writes while it talks to the remote.
    /// </summary>
    internal static string GetUpdateFolder()
    {
        return GetInstance()._updateFolder;
    }

    internal static string GetFilePathDB1()
    {
        return GetInstance()._filePathLocalDB1;
    }

    internal static string GetFilePathDB2()
    {
        return GetInstance()._filePathLocalDB2;
    }

    internal static uint GetIRPauseCorrect()
    {
        return GetInstance()._irPauseCorrect;
    }

    internal static string GetFirmware8MB()
    {
        return GetInstance()._filePath8MB;
    }

    internal static string GetFirmware32MB()
    {
        return GetInstance()._filePath32MB;
    }

    internal static string GetCurrentFW8MB()
    {
        return GetInstance()._currentFW8MB;
    }

    internal static string GetCurrentFW32MB()
    {
        return GetInstance()._currentFW32MB;
    }

    internal static string GetMinFW8MB()
    {
        return GetInstance()._minFW8MB;
    }

    internal static string GetMinFW32MB()
    {
        return GetInstance()._minFW32MB;
    }
}
