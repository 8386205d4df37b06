// Stand-in for the obfuscator's string decoder of GUI_Albebex, whose original is missing: it decodes
// nothing and returns the number itself as placeholder text (README, "Stand-ins").
using System.Globalization;

internal static class ResourceStrings
{
    public static string DecodeString(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }
}
