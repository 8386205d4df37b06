using System;
using System.IO;
using System.Security;
using Microsoft.Win32;

/// <summary>
/// Checks of Java and the registry before Flip is started. The setting found last is kept in
/// name and value; isSet tells whether it was found.
/// </summary>
internal sealed partial class ProgrammerOptions
{
    /// <summary>
    /// Ergebnis eines Registry-Zugriffs
    /// </summary>
    internal enum RegistryStatus
    {
        OK,
        NoPermission,
        ReadOnly,
        Error,
    }

    // Schlüssel der installierten Java-Laufzeitumgebung
    private const string JavaSoftKey = "SOFTWARE\\JavaSoft\\Java Runtime Environment";
    // Schlüssel der System-Umgebungsvariablen
    private const string EnvironmentKey = "SYSTEM\\CurrentControlSet\\Control\\Session Manager\\Environment";

    /// <summary>
    /// Java ist installiert, wenn java im PATH liegt oder unter JavaSoft eingetragen ist
    /// </summary>
    public bool DetectJava()
    {
        try
        {
            string pathVariable = Environment.GetEnvironmentVariable("PATH") ?? string.Empty;
            foreach (string folder in pathVariable.Split(Path.PathSeparator))
            {
                if (folder.Length == 0)
                    continue;
                if (File.Exists(Path.Combine(folder, "java.exe")) || File.Exists(Path.Combine(folder, "java")))
                    return true;
            }
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(JavaSoftKey))
            {
                return key != null;
            }
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// liest die Java-Version aus der Registry; unter 64-Bit-Windows steht ein 32-Bit-Java in der
    /// 32-Bit-Ansicht (Wow6432Node), ein 64-Bit-Java in der 64-Bit-Ansicht
    /// </summary>
    public RegistryStatus Detect3264BitWin_and_JavaVersion()
    {
        try
        {
            RegistryView[] views = Environment.Is64BitOperatingSystem
                ? new RegistryView[] { RegistryView.Registry64, RegistryView.Registry32 }
                : new RegistryView[] { RegistryView.Registry32 };
            isSet = false;
            foreach (RegistryView view in views)
            {
                using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
                using (RegistryKey key = baseKey.OpenSubKey(JavaSoftKey))
                {
                    string version = key == null ? null : key.GetValue("CurrentVersion") as string;
                    if (version != null)
                    {
                        name = view == RegistryView.Registry64 ? "Java64" : "Java32";
                        value = version;
                        isSet = true;
                        break;
                    }
                }
            }
            return RegistryStatus.OK;
        }
        catch (Exception iException)
        {
            return _ToStatus(iException);
        }
    }

    /// <summary>
    /// bestimmt aus der Registry, ob das Betriebssystem 32 oder 64 Bit hat, und merkt sich den
    /// passenden Treiber-Ordner von Flip
    /// </summary>
    public RegistryStatus Detect3264BitOS(string flipBasePath)
    {
        try
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(EnvironmentKey))
            {
                string architecture = key == null ? null : key.GetValue("PROCESSOR_ARCHITECTURE") as string;
                bool is64Bit = architecture == null ? Environment.Is64BitOperatingSystem : architecture.EndsWith("64");
                name = is64Bit ? "x64" : "x86";
                value = flipBasePath + (is64Bit ? "\\Flip\\driver_x64" : "\\Flip\\driver_x86");
                isSet = true;
            }
            return RegistryStatus.OK;
        }
        catch (Exception iException)
        {
            return _ToStatus(iException);
        }
    }

    /// <summary>
    /// vergisst die gefundene Einstellung
    /// </summary>
    public RegistryStatus Close()
    {
        isSet = false;
        name = string.Empty;
        value = string.Empty;
        return RegistryStatus.OK;
    }

    private static RegistryStatus _ToStatus(Exception iException)
    {
        if (iException is SecurityException)
            return RegistryStatus.NoPermission;
        if (iException is UnauthorizedAccessException)
            return RegistryStatus.ReadOnly;
        return RegistryStatus.Error;
    }
}
