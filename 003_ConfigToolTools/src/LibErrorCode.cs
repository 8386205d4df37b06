using System;
using System.Collections.Generic;

namespace ConfigTool_Tools
{

    /// <summary>
    /// List with all known Error Codes.
    /// </summary>
    public enum LibErrorCode
    {
        /// <summary>
        /// NoError comes first so it takes the value 0, which is also the default of any unset
        /// LibErrorCode field.
        /// </summary>
        [MyEnumDescription("No Error")] NoError,
        /// <summary>
        /// The numeric values are implicit, counting up from 0 in declaration order. Add new codes
        /// only at the end, because inserting or reordering shifts every later value for anything
        /// that stores or compares them as integers.
        /// </summary>
        [MyEnumDescription("Error while accessing database")] Database,
        [MyEnumDescription("Error during decrypting IR-Codes")] Decrypting,
        [MyEnumDescription("Illegal IR-Format")] IllegalIRFormat,
        [MyEnumDescription("Unknown error")] Unknown,
        [MyEnumDescription("Unknown format ID")] UnknownFormatID,
        [MyEnumDescription("Communication error")] Communication,
        [MyEnumDescription("File error")] File,
        [MyEnumDescription("Null reference")] NullReference,
        [MyEnumDescription("Still in progress")] Pending,
        [MyEnumDescription("Timeout")] Timeout,
        [MyEnumDescription("Version not supported")] VersionNotSupported,
        [MyEnumDescription("Invalid Argument")] InvalidArgument,
        [MyEnumDescription("List full")] ListFull,
        [MyEnumDescription("Java not installed")] JavaNotInstalled,
        [MyEnumDescription("Flip not found")] FlipNotFound,
        [MyEnumDescription("Remote not connected")] MRemoteNotConnected,
        [MyEnumDescription("No permission to write Registry")] RegistryErrorNoPermissions,
        [MyEnumDescription("Common Registry error")] RegistryError,
    }
}
