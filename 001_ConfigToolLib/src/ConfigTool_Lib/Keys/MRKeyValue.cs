using ConfigTool_Tools;

namespace ConfigTool_Lib.Keys
{
    /// <summary>
    /// The keys of the remote, one byte each. Values 0 to 63 index the 64 key slots of a device
    /// row on the remote (APD keys, key remaps and IR code addresses); 252 to 254 are keys outside
    /// those rows that the default IR layout also lists. KEY_NONE stands for "no key" in the key
    /// views, and MRKEY_INVALID is the byte 255 of an empty table entry. The names are stored in
    /// keymap and project XML, so they must not change, and every value read from a row must be
    /// defined here or EnumUtil.Contains rejects it.
    /// </summary>
    public enum MRKeyValue : byte
    {
        [MyEnumDescription("Key 00")]
        KEY_00 = 0,
        [MyEnumDescription("Key 01")]
        KEY_01 = 1,
        [MyEnumDescription("Key 02")]
        KEY_02 = 2,
        [MyEnumDescription("Key 03")]
        KEY_03 = 3,
        [MyEnumDescription("Key 04")]
        KEY_04 = 4,
        [MyEnumDescription("Key 05")]
        KEY_05 = 5,
        [MyEnumDescription("Key 06")]
        KEY_06 = 6,
        [MyEnumDescription("Key 07")]
        KEY_07 = 7,
        [MyEnumDescription("Key 08")]
        KEY_08 = 8,
        [MyEnumDescription("Key 09")]
        KEY_09 = 9,
        [MyEnumDescription("Key 10")]
        KEY_10 = 10,
        [MyEnumDescription("Key 11")]
        KEY_11 = 11,
        [MyEnumDescription("Key 12")]
        KEY_12 = 12,
        [MyEnumDescription("Key 13")]
        KEY_13 = 13,
        [MyEnumDescription("Key 14")]
        KEY_14 = 14,
        [MyEnumDescription("Key 15")]
        KEY_15 = 15,
        [MyEnumDescription("Key 16")]
        KEY_16 = 16,
        [MyEnumDescription("Key 17")]
        KEY_17 = 17,
        [MyEnumDescription("Key 18")]
        KEY_18 = 18,
        [MyEnumDescription("Key 19")]
        KEY_19 = 19,
        [MyEnumDescription("Key 20")]
        KEY_20 = 20,
        [MyEnumDescription("Key 21")]
        KEY_21 = 21,
        [MyEnumDescription("Key 22")]
        KEY_22 = 22,
        [MyEnumDescription("Key 23")]
        KEY_23 = 23,
        [MyEnumDescription("Key 24")]
        KEY_24 = 24,
        [MyEnumDescription("Key 25")]
        KEY_25 = 25,
        [MyEnumDescription("Key 26")]
        KEY_26 = 26,
        [MyEnumDescription("Key 27")]
        KEY_27 = 27,
        [MyEnumDescription("Key 28")]
        KEY_28 = 28,
        [MyEnumDescription("Key 29")]
        KEY_29 = 29,
        [MyEnumDescription("Key 30")]
        KEY_30 = 30,
        [MyEnumDescription("Key 31")]
        KEY_31 = 31,
        [MyEnumDescription("Key 32")]
        KEY_32 = 32,
        [MyEnumDescription("Key 33")]
        KEY_33 = 33,
        [MyEnumDescription("Key 34")]
        KEY_34 = 34,
        [MyEnumDescription("Key 35")]
        KEY_35 = 35,
        [MyEnumDescription("Key 36")]
        KEY_36 = 36,
        [MyEnumDescription("Key 37")]
        KEY_37 = 37,
        [MyEnumDescription("Key 38")]
        KEY_38 = 38,
        [MyEnumDescription("Key 39")]
        KEY_39 = 39,
        [MyEnumDescription("Key 40")]
        KEY_40 = 40,
        [MyEnumDescription("Key 41")]
        KEY_41 = 41,
        [MyEnumDescription("Key 42")]
        KEY_42 = 42,
        [MyEnumDescription("Key 43")]
        KEY_43 = 43,
        [MyEnumDescription("Key 44")]
        KEY_44 = 44,
        [MyEnumDescription("Key 45")]
        KEY_45 = 45,
        [MyEnumDescription("Key 46")]
        KEY_46 = 46,
        [MyEnumDescription("Key 47")]
        KEY_47 = 47,
        [MyEnumDescription("Key 48")]
        KEY_48 = 48,
        [MyEnumDescription("Key 49")]
        KEY_49 = 49,
        [MyEnumDescription("Key 50")]
        KEY_50 = 50,
        [MyEnumDescription("Key 51")]
        KEY_51 = 51,
        [MyEnumDescription("Key 52")]
        KEY_52 = 52,
        [MyEnumDescription("Key 53")]
        KEY_53 = 53,
        [MyEnumDescription("Key 54")]
        KEY_54 = 54,
        [MyEnumDescription("Key 55")]
        KEY_55 = 55,
        [MyEnumDescription("Key 56")]
        KEY_56 = 56,
        [MyEnumDescription("Key 57")]
        KEY_57 = 57,
        [MyEnumDescription("Key 58")]
        KEY_58 = 58,
        [MyEnumDescription("Key 59")]
        KEY_59 = 59,
        [MyEnumDescription("Key 60")]
        KEY_60 = 60,
        [MyEnumDescription("Key 61")]
        KEY_61 = 61,
        [MyEnumDescription("Key 62")]
        KEY_62 = 62,
        [MyEnumDescription("Key 63")]
        KEY_63 = 63,
        [MyEnumDescription("No key")]
        KEY_NONE = 251,
        [MyEnumDescription("Special key 1")]
        KEY_SPECIAL_1 = 252,
        [MyEnumDescription("Special key 2")]
        KEY_SPECIAL_2 = 253,
        [MyEnumDescription("Special key 3")]
        KEY_SPECIAL_3 = 254,
        [MyEnumDescription("Invalid key")]
        MRKEY_INVALID = 255
    }
}
