namespace ConfigTool_Lib.Device
{
    /// <summary>
    /// Points a key at a macro; the macro itself is the function.
    /// </summary>
    public class MacroFunctionMap : FunctionMapBase
    {
        public MacroFunctionMap(MacroDevice device) : base(device)
        {
        }

        /// <summary>
        /// Copies only the reference; the macro is shared with the source map.
        /// </summary>
        public MacroFunctionMap(MacroFunctionMap map) : base(map.Device)
        {
        }
    }
}
