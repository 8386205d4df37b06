using System;
using System.IO;

namespace ConfigTool.Tests
{
    /// <summary>
    /// MRComm only looks for Java before it opens the remote, never runs it: a placeholder at the
    /// end of PATH stands for an installed one where the machine has none.
    /// </summary>
    internal static class JavaPlaceholder
    {
        static JavaPlaceholder()
        {
            string javaFolder = Path.Combine(Path.GetTempPath(), "mrcomm-java");
            Directory.CreateDirectory(javaFolder);
            File.WriteAllText(Path.Combine(javaFolder, "java"), string.Empty);
            Environment.SetEnvironmentVariable("PATH", Environment.GetEnvironmentVariable("PATH") + Path.PathSeparator + javaFolder);
        }

        /// <summary>Puts the placeholder on PATH once per process.</summary>
        public static void OnPath()
        {
        }
    }
}
