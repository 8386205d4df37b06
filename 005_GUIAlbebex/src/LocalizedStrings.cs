using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

[GeneratedCode( "System.Resources.Tools.StronglyTypedResourceBuilder" , "4.0.0.0" )]
[DebuggerNonUserCode]
internal sealed class LocalizedStrings {
    private static ResourceManager resourceManager;
    private static CultureInfo resourceCulture;

    internal LocalizedStrings() {
    }

    internal static ResourceManager GetResourceManager() {
        if( ReferenceEquals( resourceManager , null ) ) {
            resourceManager = new ResourceManager( ResourceStrings.DecodeString( 1055510410 ) , typeof( LocalizedStrings ).Assembly );
        }
        return resourceManager;
    }

    internal static CultureInfo GetCulture() {
        return resourceCulture;
    }

    internal static void SetCulture(CultureInfo culture) {
        resourceCulture = culture;
    }

    private static string GetText(int key) {
        return GetResourceManager().GetString( ResourceStrings.DecodeString( key ) , resourceCulture );
    }

    internal static string Text001() { return GetText( 1055518825 ); }
    internal static string Text002() { return GetText( 1055518794 ); }
    internal static string Text003() { return GetText( 1055518758 ); }
    internal static string Text004() { return GetText( 1055518783 ); }
    internal static string Text005() { return GetText( 1055518741 ); }
    internal static string Text006() { return GetText( 1055518963 ); }
    internal static string Text007() { return GetText( 1055518926 ); }
    internal static string Text008() { return GetText( 1055518890 ); }
    internal static string Text009() { return GetText( 1055518855 ); }
    internal static string Text010() { return GetText( 1055518877 ); }
    internal static string Text011() { return GetText( 1055519099 ); }
    internal static string Text012() { return GetText( 1055519062 ); }
    internal static string Text013() { return GetText( 1055519030 ); }
    internal static string Text014() { return GetText( 1055518994 ); }
    internal static string Text015() { return GetText( 1055519212 ); }
    internal static string Text016() { return GetText( 1055519179 ); }
    internal static string Text017() { return GetText( 1055519141 ); }
    internal static string Text018() { return GetText( 1055519105 ); }
    internal static string Text019() { return GetText( 1055519130 ); }
    internal static string Text020() { return GetText( 1055519341 ); }
    internal static string Text021() { return GetText( 1055519303 ); }
    internal static string Text022() { return GetText( 1055519265 ); }
    internal static string Text023() { return GetText( 1055519295 ); }
    internal static string Text024() { return GetText( 1055519259 ); }
    internal static string Text025() { return GetText( 1055519469 ); }
    internal static string Text026() { return GetText( 1055519434 ); }
    internal static string Text027() { return GetText( 1055519392 ); }
    internal static string Text028() { return GetText( 1055519420 ); }
    internal static string Text029() { return GetText( 1055519380 ); }
    internal static string Text030() { return GetText( 1055519601 ); }
    internal static string Text031() { return GetText( 1055519561 ); }
    internal static string Text032() { return GetText( 1055519521 ); }
    internal static string Text033() { return GetText( 1055519549 ); }
    internal static string Text034() { return GetText( 1055519518 ); }
    internal static string Text035() { return GetText( 1055519733 ); }
    internal static string Text036() { return GetText( 1055519702 ); }
    internal static string Text037() { return GetText( 1055519666 ); }
    internal static string Text038() { return GetText( 1055519628 ); }
    internal static string Text039() { return GetText( 1055519848 ); }
    internal static string Text040() { return GetText( 1055519809 ); }
    internal static string Text041() { return GetText( 1055519778 ); }
    internal static string Text042() { return GetText( 1055519807 ); }
    internal static string Text043() { return GetText( 1055519770 ); }
    internal static string Text044() { return GetText( 1055519990 ); }
    internal static string Text045() { return GetText( 1055519958 ); }
    internal static string Text046() { return GetText( 1055519874 ); }
    internal static string Text047() { return GetText( 1055520100 ); }
    internal static string Text048() { return GetText( 1055520074 ); }
    internal static string Text049() { return GetText( 1055520037 ); }
    internal static string Text050() { return GetText( 1055520006 ); }
    internal static string Text051() { return GetText( 1055520225 ); }
    internal static string Text052() { return GetText( 1055520198 ); }
    internal static string Text053() { return GetText( 1055520167 ); }
    internal static string Text054() { return GetText( 1055520189 ); }
    internal static string Text055() { return GetText( 1055520149 ); }
    internal static string Text056() { return GetText( 1055520374 ); }
    internal static string Text057() { return GetText( 1055520339 ); }
    internal static string Text058() { return GetText( 1055520303 ); }
    internal static string Text059() { return GetText( 1055520260 ); }
    internal static string Text060() { return GetText( 1055520482 ); }
    internal static string Text061() { return GetText( 1055520452 ); }
    internal static string Text062() { return GetText( 1055520416 ); }
    internal static string Text063() { return GetText( 1055520388 ); }
    internal static string Text064() { return GetText( 1055520612 ); }
    internal static string Text065() { return GetText( 1055520589 ); }
    internal static string Text066() { return GetText( 1055520566 ); }
    internal static string Text067() { return GetText( 1055520533 ); }
    internal static string Text068() { return GetText( 1055520757 ); }
    internal static string Text069() { return GetText( 1055520721 ); }
    internal static string Text070() { return GetText( 1055520691 ); }
    internal static string Text071() { return GetText( 1055520654 ); }
    internal static string Text072() { return GetText( 1055520873 ); }
    internal static string Text073() { return GetText( 1055520845 ); }
    internal static string Text074() { return GetText( 1055520828 ); }
    internal static string Text075() { return GetText( 1055521001 ); }
    internal static string Text076() { return GetText( 1055520977 ); }
    internal static string Text077() { return GetText( 1055520959 ); }
    internal static string Text078() { return GetText( 1055521126 ); }
    internal static string Text079() { return GetText( 1055521095 ); }
    internal static string Text080() { return GetText( 1055521075 ); }
    internal static string Text081() { return GetText( 1055521049 ); }
    internal static string Text082() { return GetText( 1055521218 ); }
    internal static string Text083() { return GetText( 1055521186 ); }
    internal static string Text084() { return GetText( 1055521162 ); }
    internal static string Text085() { return GetText( 1055521385 ); }
    internal static string Text086() { return GetText( 1055521353 ); }
    internal static string Text087() { return GetText( 1055521327 ); }
    internal static string Text088() { return GetText( 1055521306 ); }
    internal static string Text089() { return GetText( 1055521475 ); }
    internal static string Text090() { return GetText( 1055521445 ); }
    internal static string Text091() { return GetText( 1055521416 ); }
    internal static string Text092() { return GetText( 1055521642 ); }
    internal static string Text093() { return GetText( 1055521608 ); }
    internal static string Text094() { return GetText( 1055521582 ); }
    internal static string Text095() { return GetText( 1055521549 ); }
    internal static string Text096() { return GetText( 1055521783 ); }
    internal static string Text097() { return GetText( 1055521750 ); }
    internal static string Text098() { return GetText( 1055521726 ); }
    internal static string Text099() { return GetText( 1055521888 ); }
    internal static string Text100() { return GetText( 1055521919 ); }
    internal static string Text101() { return GetText( 1055521880 ); }
    internal static string Text102() { return GetText( 1055521841 ); }
    internal static string Text103() { return GetText( 1055521807 ); }
    internal static string Text104() { return GetText( 1055522029 ); }
    internal static string Text105() { return GetText( 1055522003 ); }
    internal static string Text106() { return GetText( 1055521965 ); }
    internal static string Text107() { return GetText( 1055521931 ); }
    internal static string Text108() { return GetText( 1055522147 ); }
    internal static string Text109() { return GetText( 1055522169 ); }
    internal static string Text110() { return GetText( 1055522132 ); }
    internal static string Text111() { return GetText( 1055522096 ); }
    internal static string Text112() { return GetText( 1055522056 ); }
    internal static string Text113() { return GetText( 1055522279 ); }
    internal static string Text114() { return GetText( 1055522240 ); }
    internal static string Text115() { return GetText( 1055522271 ); }
    internal static string Text116() { return GetText( 1055522232 ); }
    internal static string Text117() { return GetText( 1055522203 ); }
    internal static string Text118() { return GetText( 1055522427 ); }
    internal static string Text119() { return GetText( 1055522389 ); }
    internal static string Text120() { return GetText( 1055522352 ); }
    internal static string Text121() { return GetText( 1055522323 ); }
    internal static string Text122() { return GetText( 1055522544 ); }
    internal static string Text123() { return GetText( 1055522515 ); }
    internal static string Text124() { return GetText( 1055522483 ); }
    internal static string Text125() { return GetText( 1055522463 ); }
    internal static string Text126() { return GetText( 1055522678 ); }
    internal static string Text127() { return GetText( 1055522636 ); }
    internal static string Text128() { return GetText( 1055522596 ); }
    internal static string Text129() { return GetText( 1055522562 ); }
    internal static string Text130() { return GetText( 1055522588 ); }
    internal static string Text131() { return GetText( 1055522808 ); }
    internal static string Text132() { return GetText( 1055522778 ); }
    internal static string Text133() { return GetText( 1055522737 ); }
    internal static string Text134() { return GetText( 1055522701 ); }
    internal static string Text135() { return GetText( 1055514734 ); }
    internal static string Text136() { return GetText( 1055514696 ); }
    internal static string Text137() { return GetText( 1055514661 ); }
    internal static string Text138() { return GetText( 1055514627 ); }
    internal static string Text139() { return GetText( 1055514857 ); }
    internal static string Text140() { return GetText( 1055514835 ); }
    internal static string Text141() { return GetText( 1055514793 ); }
    internal static string Text142() { return GetText( 1055514756 ); }
    internal static string Text143() { return GetText( 1055514976 ); }
    internal static string Text144() { return GetText( 1055515000 ); }
    internal static string Text145() { return GetText( 1055514968 ); }
    internal static string Text146() { return GetText( 1055514935 ); }
    internal static string Text147() { return GetText( 1055514903 ); }
    internal static string Text148() { return GetText( 1055515126 ); }
    internal static string Text149() { return GetText( 1055515085 ); }
    internal static string Text150() { return GetText( 1055515051 ); }
    internal static string Text151() { return GetText( 1055515015 ); }
    internal static string Text152() { return GetText( 1055515235 ); }
    internal static string Text153() { return GetText( 1055515257 ); }
    internal static string Text154() { return GetText( 1055515226 ); }
    internal static string Text155() { return GetText( 1055515195 ); }
    internal static string Text156() { return GetText( 1055515161 ); }
    internal static string Text157() { return GetText( 1055515383 ); }
    internal static string Text158() { return GetText( 1055515350 ); }
    internal static string Text159() { return GetText( 1055515318 ); }
    internal static string Text160() { return GetText( 1055515290 ); }
    internal static string Text161() { return GetText( 1055515519 ); }
    internal static string Text162() { return GetText( 1055515480 ); }
    internal static string Text163() { return GetText( 1055515443 ); }
    internal static string Text164() { return GetText( 1055515405 ); }
    internal static string Text165() { return GetText( 1055515629 ); }
    internal static string Text166() { return GetText( 1055515602 ); }
    internal static string Text167() { return GetText( 1055515567 ); }
    internal static string Text168() { return GetText( 1055515529 ); }
    internal static string Text169() { return GetText( 1055515744 ); }
    internal static string Text170() { return GetText( 1055515768 ); }
    internal static string Text171() { return GetText( 1055515735 ); }
    internal static string Text172() { return GetText( 1055515694 ); }
    internal static string Text173() { return GetText( 1055515653 ); }
    internal static string Text174() { return GetText( 1055515873 ); }
    internal static string Text175() { return GetText( 1055515897 ); }
    internal static string Text176() { return GetText( 1055515860 ); }
    internal static string Text177() { return GetText( 1055515827 ); }
    internal static string Text178() { return GetText( 1055515790 ); }
    internal static string Text179() { return GetText( 1055516006 ); }
    internal static string Text180() { return GetText( 1055516031 ); }
    internal static string Text181() { return GetText( 1055515993 ); }
    internal static string Text182() { return GetText( 1055515960 ); }
    internal static string Text183() { return GetText( 1055515926 ); }
    internal static string Text184() { return GetText( 1055516148 ); }
    internal static string Text185() { return GetText( 1055516122 ); }
    internal static string Text186() { return GetText( 1055516087 ); }
    internal static string Text187() { return GetText( 1055516051 ); }
    internal static string Text188() { return GetText( 1055516272 ); }
    internal static string Text189() { return GetText( 1055516246 ); }
    internal static string Text190() { return GetText( 1055516211 ); }
    internal static string Text191() { return GetText( 1055516170 ); }
    internal static string Text192() { return GetText( 1055516394 ); }
    internal static string Text193() { return GetText( 1055516357 ); }
    internal static string Text194() { return GetText( 1055516321 ); }
    internal static string Text195() { return GetText( 1055516349 ); }
    internal static string Text196() { return GetText( 1055516319 ); }
    internal static string Text197() { return GetText( 1055516528 ); }
    internal static string Text198() { return GetText( 1055516491 ); }
    internal static string Text199() { return GetText( 1055516452 ); }
    internal static string Text200() { return GetText( 1055516423 ); }
    internal static string Text201() { return GetText( 1055516640 ); }
    internal static string Text202() { return GetText( 1055516609 ); }
    internal static string Text203() { return GetText( 1055516578 ); }
    internal static string Text204() { return GetText( 1055516600 ); }
    internal static string Text205() { return GetText( 1055516571 ); }
    internal static string Text206() { return GetText( 1055516795 ); }
    internal static string Text207() { return GetText( 1055516761 ); }
    internal static string Text208() { return GetText( 1055516720 ); }
    internal static string Text209() { return GetText( 1055516686 ); }
    internal static string Text210() { return GetText( 1055516907 ); }
    internal static string Text211() { return GetText( 1055516871 ); }
    internal static string Text212() { return GetText( 1055516892 ); }
    internal static string Text213() { return GetText( 1055516858 ); }
    internal static string Text214() { return GetText( 1055516813 ); }
    internal static string Text215() { return GetText( 1055517028 ); }
    internal static string Text216() { return GetText( 1055517045 ); }
    internal static string Text217() { return GetText( 1055517003 ); }
    internal static string Text218() { return GetText( 1055516964 ); }
    internal static string Text219() { return GetText( 1055516991 ); }
    internal static string Text220() { return GetText( 1055516948 ); }
    internal static string Text221() { return GetText( 1055517160 ); }
    internal static string Text222() { return GetText( 1055517123 ); }
    internal static string Text223() { return GetText( 1055517151 ); }
    internal static string Text224() { return GetText( 1055517105 ); }
    internal static string Text225() { return GetText( 1055517067 ); }
    internal static string Text226() { return GetText( 1055517283 ); }
    internal static string Text227() { return GetText( 1055517306 ); }
    internal static string Text228() { return GetText( 1055517275 ); }
    internal static string Text229() { return GetText( 1055517232 ); }
    internal static string Text230() { return GetText( 1055517197 ); }
    internal static string Text231() { return GetText( 1055517412 ); }
    internal static string Text232() { return GetText( 1055517432 ); }
    internal static string Text233() { return GetText( 1055517394 ); }
    internal static string Text234() { return GetText( 1055517347 ); }
    internal static string Text235() { return GetText( 1055517317 ); }
    internal static string Text236() { return GetText( 1055517342 ); }
    internal static string Text237() { return GetText( 1055517553 ); }
    internal static string Text238() { return GetText( 1055517517 ); }
    internal static string Text239() { return GetText( 1055517480 ); }
    internal static string Text240() { return GetText( 1055517503 ); }
    internal static string Text241() { return GetText( 1055517459 ); }
    internal static string Text242() { return GetText( 1055517671 ); }
    internal static string Text243() { return GetText( 1055517691 ); }
    internal static string Text244() { return GetText( 1055517646 ); }
}
