// Stand-in for the obfuscator's string decoder of ConfigTool_Lib, whose original is missing: it
// decodes nothing and returns the number itself as placeholder text (README, "Stand-ins").
using System.Globalization;

internal static class StringLookup
{
    public static string fg(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }
}
