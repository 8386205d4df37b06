namespace ConfigTool_Lib.Keys
{
    /// <summary>
    /// Texts of the volume and power-on macro steps; the GUI sets them through
    /// ConfigToolLib.SetVolumeTextReplacement and SetPowerOnRFTextReplacement.
    /// </summary>
    internal static class LibGUIStrings
    {
        public static string Volume = "Volume";

        public static string PowerOn = "Power On";
    }
}
