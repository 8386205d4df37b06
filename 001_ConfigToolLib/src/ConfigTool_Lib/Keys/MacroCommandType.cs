using ConfigTool_Tools;

namespace ConfigTool_Lib.Keys
{
    /// <summary>
    /// Kind of a macro step. The names are stored in the XML of RF command sets
    /// (MacroKeymapItem.CommandType), and the values are the step codes of a macro row (see
    /// MacroDevice.GenerateMacro), so neither may change.
    /// </summary>
    public enum MacroCommandType : byte
    {
        [MyEnumDescription("IR command")]
        IRCommand = 0,
        [MyEnumDescription("Volume")]
        VolumeCommand = 1,
        [MyEnumDescription("Source")]
        SourceCommand = 2,
        [MyEnumDescription("RF command")]
        RFCommand = 3,
        [MyEnumDescription("Power on")]
        PowerOnRFCommand = 4
    }
}
