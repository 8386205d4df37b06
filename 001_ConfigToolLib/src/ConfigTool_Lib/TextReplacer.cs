using System;
using ConfigTool_Lib.Device;
using ConfigTool_Lib.Keys;

namespace ConfigTool_Lib
{
    /// <summary>
    /// Takes the texts the GUI gives for enum values (e.g. the name of a source on one RF device)
    /// and for the volume and power-on macro steps. The enum texts are read back through
    /// CodeLib.GetTagsStatic.
    /// </summary>
    internal static class TextReplacer
    {
        /// <summary>
        /// A second text for the same value and the same device ID replaces the first.
        /// </summary>
        public static void SetReplacement(Enum Enumeration, string Text, DeviceID deviceId)
        {
            CodeLib.tags.RemoveAll(delegate (Tuple<Enum, string, DeviceID> t)
            {
                return t.Item1.Equals(Enumeration) && t.Item3.IsSame(deviceId);
            });
            CodeLib.tags.Add(new Tuple<Enum, string, DeviceID>(Enumeration, Text, deviceId));
        }

        public static void SetReplacement(string Text)
        {
            LibGUIStrings.Volume = Text;
        }

        public static void SetReplacementPowerOnRF(string Text)
        {
            LibGUIStrings.PowerOn = Text;
        }
    }
}
