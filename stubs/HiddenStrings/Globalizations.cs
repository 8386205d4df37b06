// Stand-in for MRComm's text class Globalizations, whose texts are missing: each member returns
// its own name and decodes nothing (README, "Stand-ins").
namespace ConfigTool_MRComm
{
    internal static class Globalizations
    {
        public static string _123456789 { get { return nameof(_123456789); } }
        public static string _12345678910 { get { return nameof(_12345678910); } }
        public static string MyExceptionTexts_31 { get { return nameof(MyExceptionTexts_31); } }
        public static string MyExceptionTexts_45 { get { return nameof(MyExceptionTexts_45); } }
        public static string MyExceptionTexts_47 { get { return nameof(MyExceptionTexts_47); } }
        public static string MyExceptionTexts_53 { get { return nameof(MyExceptionTexts_53); } }
    }
}
