// Stand-in for the obfuscator's string decoder, whose original is missing: it decodes nothing
// and hands the text back unchanged (README, "Stand-ins").
namespace ConfigTool_Tools
{
    internal static class CallerGuard
    {
        public static string ae(string text, uint key)
        {
            return text;
        }
    }
}
