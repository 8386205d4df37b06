namespace ConfigTool_Lib
{
    internal static class Constants
    {
        /// <summary>
        /// Separator between brand and device in the name of a new IR device.
        /// </summary>
        public const string NameForDevices = " ";
    }
}
