using System;
using System.Collections.Generic;
using System.Text;

namespace ConfigTool_Lib
{
    /// <summary>
    /// Name helpers for devices and zones. The remote keeps a name in 20 bytes, one byte a
    /// character, padded with zeros.
    /// </summary>
    internal static class StringUtil
    {
        /// <summary>
        /// A name for a new device; same rule as GetUniqueName.
        /// </summary>
        public static string GetNewName(List<string> names, string name, int maxLength)
        {
            return GetUniqueName(names, name, maxLength);
        }

        /// <summary>
        /// Returns the name cut to maxLength when no entry of names equals it. Otherwise a number
        /// is appended, starting at 2, and the name is cut so that name and number fit maxLength:
        /// "Macro" with "Macro" and "Macro 2" taken gives "Macro 3". Comparison is exact
        /// (case-sensitive).
        /// </summary>
        public static string GetUniqueName(List<string> names, string name, int maxLength)
        {
            string newName = dd(name, maxLength);
            int number = 2;
            while (names.Contains(newName))
            {
                string suffix = " " + number.ToString();
                newName = dd(name, maxLength - suffix.Length) + suffix;
                number++;
            }
            return newName;
        }

        /// <summary>
        /// The characters up to the first zero byte, each byte taken as one character.
        /// </summary>
        public static string GetString(byte[] bytes)
        {
            StringBuilder text = new StringBuilder();
            foreach (byte b in bytes)
            {
                if (b == 0)
                {
                    break;
                }
                text.Append((char)b);
            }
            return text.ToString();
        }

        /// <summary>
        /// Fills chars with the text, cut to its length, and pads the rest with zeros. A text of
        /// the full length leaves no terminating zero.
        /// </summary>
        public static void GetChars(string text, ref char[] chars)
        {
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (i < text.Length) ? text[i] : '\0';
            }
        }

        /// <summary>
        /// Cuts the text to at most maxLength characters.
        /// </summary>
        public static string dd(string text, int maxLength)
        {
            if (text.Length > maxLength)
            {
                return text.Substring(0, maxLength);
            }
            return text;
        }
    }
}
