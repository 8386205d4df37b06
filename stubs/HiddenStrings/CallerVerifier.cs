// Stand-in for the missing half of the obfuscator's string decoder in SyviNix: it decodes
// nothing; y returns the text's number as its placeholder (README, "Stand-ins").
internal static partial class CallerVerifier {
    [System.Flags]
    internal enum CallerKind {
        RuntimeHandle = 1,
        Unknown = 2,
        ExternalAssembly = 4,
        SameAssembly = 8,
    }
    internal static string y(int id) {
        return id.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}
