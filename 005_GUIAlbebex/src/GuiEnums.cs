/// <summary>
/// Which of the start screen's four buttons was clicked (ZoneInfoPanel).
/// </summary>
public enum ButtonCommand
{
    ExistProject,
    AdditionalInfo,
    CreateProject,
    ModuleConfig,
}

/// <summary>
/// Whether KeyMappingPanel creates a new mix device or edits an existing one.
/// </summary>
public enum PanelMode
{
    Create,
    Edit,
}

/// <summary>
/// Whether KeyMappingPanel2 shows the IR keys or the mapped RF keys.
/// </summary>
public enum KeyMode
{
    modeIR,
    modeRF,
}
