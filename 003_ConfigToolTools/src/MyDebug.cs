/*
 * Writes log lines to one file through a single shared instance. SetLogging has to be called
 * first: until it succeeds, WriteLine does nothing, and once an instance exists, later calls with
 * another file are ignored. Each line is prefixed with the calling type and method name when they
 * match a pattern. The writer is flushed after every line, so the file stays current.
 */
namespace ConfigTool_Tools
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Text.RegularExpressions;

    public class MyDebug
    {
        private static MyDebug instance;
        private StreamWriter writer;

        /// <summary>
        /// The file is replaced rather than appended to, and its first line includes the current
        /// local time.
        /// </summary>
        private MyDebug(string file)
        {
            this.writer = new StreamWriter(file, false);
            this.writer.WriteLine(CallerGuard.ae("",
                1089655794U) + DateTime.Now.ToString() + CallerGuard.ae("lH6nePpD94", 3992666003U));
        }

        /// <summary>
        /// StackFrame(2) skips Write and the WriteLine that called it, naming the method that asked
        /// to log. When the call came through the params overload of WriteLine, frame 2 is that
        /// overload instead.
        /// </summary>
        private void Write(string Text)
        {
            StackFrame frame = new StackFrame(2);
            string str = frame.GetMethod().DeclaringType.ToString();
            string str2 = frame.GetMethod().Name;
            string input = string.Empty;
            Regex regex = new Regex(CallerGuard.ae("",
                1148332308U));
            if (regex.IsMatch(str))
            {
                input = input + str;
            }
            if (regex.IsMatch(str2))
            {
                input = input + CallerGuard.ae("lpF25OQ8rhcBsg0DRTK", 3220186545U) + str2;
            }
            if (input != string.Empty)
            {
                input = input + CallerGuard.ae("jyc", 1308524147U);
            }
            this.writer.WriteLine(input + CallerGuard.ae("jrR4c8xXjc", 1808748987U) + Text + CallerGuard.ae("jrR4c8xXjc", 1808748987U));
            this.writer.Flush();
        }

        /// <summary>
        /// A constructor failure, such as a file that can't be opened, is swallowed and leaves
        /// logging off.
        /// </summary>
        public static void SetLogging(string file)
        {
            try
            {
                if (instance == null)
                {
                    instance = new MyDebug(file);
                }
            }
            catch (Exception)
            {
                instance = null;
            }
        }

        public static void WriteLine(string Text)
        {
            if (instance != null)
            {
                instance.Write(Text);
            }
        }

        public static void Assert(bool condition)
        {
        }

        /// <summary>
        /// The text is formatted even when logging is off, so a bad format string still throws.
        /// </summary>
        public static void WriteLine(string Text, params object[] args)
        {
            WriteLine(string.Format(Text, args));
        }
    }
}
