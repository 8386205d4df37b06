namespace ConfigTool_MRComm
{
    /// <summary>
    /// Formate für die Debug-Ausgaben
    /// </summary>
    internal static class CMDLineInterpreter
    {
        /// <summary>
        /// Formatstring für eine Adresse als Hexzahl (uint.ToString)
        /// </summary>
        public const string Hex = "X";
    }
}
