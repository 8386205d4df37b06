/// <summary>
/// MainForm's part for the macro page: the texts that the library's macro steps show.
/// </summary>
public sealed partial class MainForm
{
    /// <summary>
    /// Volume and power-on steps take their text from the library (LibGUIStrings), which gets it
    /// only from here, so this runs once after the library is created and before a macro is
    /// loaded. RF keys and sources have no GUI text and keep their enum descriptions.
    /// </summary>
    private void SetMacroTextReplacements()
    {
        _cToolLib.SetVolumeTextReplacement(LocalizedStrings.Text020());
        _cToolLib.SetPowerOnRFTextReplacement(LocalizedStrings.Text019());
    }
}
