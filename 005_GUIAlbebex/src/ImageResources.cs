/// <summary>
///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
/// </summary>
// このクラスは ResGen または Visual Studio のようなツールを使用して StronglyTypedResourceBuilder
// クラスを介して自動生成されました。
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal sealed class ImageResources {
    
    /// <summary>
    /// Holds the single ResourceManager shared by every bitmap accessor below. It stays null until
    /// GetResourceManager first runs and is never reset, so the base name and assembly chosen at
    /// creation apply for the rest of the process.
    /// </summary>
    private static global::System.Resources.ResourceManager resourceMan;

    /// <summary>
    /// This culture is passed to every GetObject lookup below. It stays null unless
    /// SetResourceCulture is called, and a null culture makes ResourceManager resolve each lookup
    /// against the current thread's UI culture at the moment of the call.
    /// </summary>
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    /// <summary>
    /// Instances carry no state, because every field and accessor is static. The constructor only
    /// allows the class to be instantiated, and the attribute silences the analysis warning that it
    /// is never called.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal ImageResources() {
    }

    /// <summary>
    ///   このクラスによって使用されているキャッシュされた ResourceManager インスタンスを返します。
    /// </summary>
    internal static global::System.Resources.ResourceManager GetResourceManager() {
        // The manager is created lazily on the first request and reused afterwards. Locating the
        // resource set in the assembly therefore happens once, not once per bitmap.
        if (object.ReferenceEquals(resourceMan, null)) {
            // The string returned by DecodeString becomes the resource base name.
            // typeof(ImageResources).Assembly ties the lookup to the assembly that contains this
            // class, and satellite assemblies for other cultures are searched relative to that
            // assembly.
            global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(ResourceStrings.DecodeString(1055509201), typeof(ImageResources).Assembly);
            // The field is assigned only after the constructor returns, so it never holds a
            // half-built manager. If the constructor throws, the field stays null and the next
            // call tries again.
            resourceMan = temp;
        }
        // Once the manager exists, every caller gets the same instance.
        return resourceMan;
    }

    /// <summary>
    /// Returns the value last stored by SetResourceCulture, or null if it was never called. Null
    /// means lookups follow the UI culture instead of a fixed one.
    /// </summary>
    internal static global::System.Globalization.CultureInfo GetResourceCulture() {
        return resourceCulture;
    }

    /// <summary>
    /// All later BitmapResourceNN calls use the new culture, because they read the field directly
    /// each time. Bitmaps already returned are not affected. Passing null restores lookup by the
    /// current UI culture.
    /// </summary>
    internal static void SetResourceCulture(global::System.Globalization.CultureInfo value) {
        resourceCulture = value;
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource01() {
        // The resource key is produced by DecodeString on every call and is not cached. GetObject
        // searches the given culture, then its parent cultures, then the neutral resources. For
        // example, with culture ja-JP it tries ja-JP, then ja, then the neutral set, and returns
        // the first match.
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509178), resourceCulture);
        // A missing entry makes GetObject return null, and the cast passes that null through, so
        // callers must handle a null bitmap. An entry stored as a different type makes the cast
        // throw InvalidCastException.
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource02() {
        // Each accessor differs from BitmapResource01 only in the integer given to DecodeString.
        // That integer alone decides which stored entry the method returns.
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509135), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource03() {
        // GetResourceManager is called on every access. After the first call it only returns the
        // cached field, so this costs a null check, not a new manager.
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509347), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource04() {
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509372), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource05() {
        // No call order is required between SetResourceCulture and these accessors. The manager
        // never captures a culture, so the culture in effect is whatever the field holds when this
        // line runs.
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509329), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource06() {
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509285), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource07() {
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509254), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource08() {
        // If the base name matches no embedded resource set and no satellite assembly supplies
        // one, GetObject throws MissingManifestResourceException instead of returning null. That
        // failure comes from this lookup line, not from the cast.
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509275), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource09() {
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509487), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource10() {
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509448), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource11() {
        // Each call repeats the whole lookup chain: decoding the key, the fallback search, then
        // the cast. Code that draws the same image many times repeats all of that work unless it
        // keeps the returned bitmap.
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509469), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource12() {
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509425), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource13() {
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509394), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource14() {
        // The culture used here is read from the static field at call time. Two calls with a
        // SetResourceCulture call between them can therefore return bitmaps from different
        // cultures for the same key.
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509607), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource15() {
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509627), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource16() {
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509588), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource17() {
        // If a culture-specific set lacks this key, the fallback to parent and neutral resources
        // still returns the neutral bitmap. Null appears only when no level of the chain contains
        // the key.
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509545), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource18() {
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509565), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource19() {
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509534), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource20() {
        // The return type is fixed as Bitmap whatever culture resolves the entry. Every localized
        // variant under this key must therefore be stored as a bitmap, or the cast below fails for
        // that culture only.
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509754), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource21() {
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509718), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource22() {
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509682), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource23() {
        // The shared manager serves all forty-four accessors. Changing its base name in
        // GetResourceManager would redirect every one of these lookups at once.
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509646), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource24() {
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509866), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource25() {
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509824), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource26() {
        // A failure in DecodeString or GetResourceManager surfaces from this line before GetObject
        // runs. Such a failure is not turned into a null result, so callers see the exception.
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509795), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource27() {
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509817), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource28() {
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509784), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource29() {
        // Lookups with an explicit non-null culture ignore the thread's UI culture completely.
        // Only the parent chain of that culture and the neutral resources are consulted.
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055510006), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource30() {
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509965), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource31() {
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509934), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource32() {
        // No accessor caches its result in a field, so the method returns whatever the current
        // lookup yields. Nothing here holds on to a bitmap between calls.
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509951), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource33() {
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055509914), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource34() {
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055510135), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource35() {
        // Like every accessor, this one is a static call that needs no instance of ImageResources.
        // It can run before any other member of the class has been used, because the manager is
        // created on demand.
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055510091), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource36() {
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055510051), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource37() {
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055510072), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource38() {
        // The resource key is the decoded string alone. It does not depend on the method name, so
        // renaming the method does not change which entry it loads.
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055510039), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource39() {
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055510259), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource40() {
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055510221), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource41() {
        // An empty or invalid culture name is not possible here, because the field holds a
        // CultureInfo object or null. Culture validation therefore happens wherever
        // SetResourceCulture's argument is created.
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055510187), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource42() {
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055510145), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource43() {
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055510174), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }

    /// <summary>
    ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
    /// </summary>
    internal static System.Drawing.Bitmap BitmapResource44() {
        // This is the last accessor. Its lookup follows the same chain of key decoding, culture
        // fallback, and cast as every method above, and fails in the same ways.
        object obj = GetResourceManager().GetObject(ResourceStrings.DecodeString(1055510391), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
}
