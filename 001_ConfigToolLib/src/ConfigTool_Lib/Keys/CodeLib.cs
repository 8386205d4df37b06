using System;
using System.Collections.Generic;
using ConfigTool_Lib.Device;

namespace ConfigTool_Lib.Keys
{
    /// <summary>
    /// The texts set through TextReplacer.SetReplacement, one entry per enum value and device ID.
    /// </summary>
    internal static class CodeLib
    {
        internal static List<Tuple<Enum, string, DeviceID>> tags = new List<Tuple<Enum, string, DeviceID>>();

        /// <summary>
        /// The entries whose value is of enum type T, in the order they were set.
        /// </summary>
        public static List<Tuple<T, string, DeviceID>> GetTagsStatic<T>()
        {
            List<Tuple<T, string, DeviceID>> list = new List<Tuple<T, string, DeviceID>>();
            foreach (Tuple<Enum, string, DeviceID> t in tags)
            {
                if (t.Item1 is T)
                {
                    list.Add(new Tuple<T, string, DeviceID>((T)(object)t.Item1, t.Item2, t.Item3));
                }
            }
            return list;
        }
    }
}
