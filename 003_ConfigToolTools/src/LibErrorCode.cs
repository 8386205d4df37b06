/*
 * Defines the error codes used across the tool, each tagged with a readable description through
 * MyEnumDescription. No member has an explicit number, so values count up from zero in declaration
 * order. The last three names are aliases that reuse existing values rather than adding new codes.
 */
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
        /// Being the first member, NoError gets value 0, so an unset or default LibErrorCode
        /// already reads as NoError.
        /// </summary>
        [MyEnumDescription("No Error")] NoError,
        [MyEnumDescription("Error while accessing database")] Database,
        [MyEnumDescription("Error during decrypting IR-Codes")] Decrypting,
        [MyEnumDescription("Illegal IR-Format")] IllegalIRFormat,
        [MyEnumDescription("Unknown error")] Unknown,
        [MyEnumDescription("Unknown format ID")] UnknownFormatID,
        [MyEnumDescription("Communication error")] Communication,
        [MyEnumDescription("File error")] File,
        [MyEnumDescription("Null reference")] NullReference,
        /// <summary>
        /// Pending is value 9 and is a separate code from PendingCommunication further down.
        /// </summary>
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
        /// <summary>
        /// Value 19, which the PendingCommunication alias at the end also uses.
        /// </summary>
        [MyEnumDescription("Remote not found")] MouseRemoteNotFound,
        [MyEnumDescription("Cannot create new device")] CannotCreateNewDevice,
        [MyEnumDescription("Cannot connect to the remote")] CommunicationConnectError,
        [MyEnumDescription("Error while reading the database")] DatabaseReadError,
        [MyEnumDescription("Device does not support the command")] DeviceDoesNotSupportCmd,
        [MyEnumDescription("Invalid model type of the device")] DeviceInvalidModelType,
        [MyEnumDescription("Device not found")] DeviceNotFound,
        [MyEnumDescription("Device not responding")] DeviceNotResponding,
        [MyEnumDescription("Device is in read-only mode")] DeviceReadOnlyMode,
        [MyEnumDescription("Download cancelled")] DownloadCancelled,
        [MyEnumDescription("File not found")] ErrorFileNotFound,
        [MyEnumDescription("Format ID corrupted")] FORMAT_ID_CORRUPTED,
        /// <summary>
        /// FileError (31) carries the same text as File (7), so looking up a code by its
        /// description text does not give a unique result.
        /// </summary>
        [MyEnumDescription("File error")] FileError,
        [MyEnumDescription("Firmware file not found")] FileNotFoundFW,
        [MyEnumDescription("IR format is unrecognized")] IR_FORMAT_IS_UNRECOGNIZED,
        [MyEnumDescription("IR code timing error")] IR_IS_TIMING_ERROR,
        [MyEnumDescription("IR code guard time error")] IR_IS_TIMING_ERROR_GUARD_TIME,
        [MyEnumDescription("No free zone left")] NoFreeZoneLeft,
        [MyEnumDescription("Invalid device configuration")] RainbowInvalidDeviceConfig,
        [MyEnumDescription("Invalid project configuration")] RainbowInvalidProjectConfig,
        [MyEnumDescription("Signal frequency is too high")] SIG_FREQUENCY_IS_TOO_HIGH,
        [MyEnumDescription("String conversion error")] StringConvertError,
        [MyEnumDescription("Text too long")] TextOverload,
        [MyEnumDescription("Transfer failed")] TransferFail,
        /// <summary>
        /// WrongFunctionMap is value 43. New codes belong after it, because inserting one earlier
        /// shifts the number of every code below the insertion.
        /// </summary>
        [MyEnumDescription("Wrong function map")] WrongFunctionMap,
        // Other names of the same codes, with the same descriptions.
        [MyEnumDescription("No Error")] Success = NoError,
        /// <summary>
        /// Success, OK and NoError all equal 0, so Enum.ToString on that value may return any one
        /// of these three names.
        /// </summary>
        [MyEnumDescription("No Error")] OK = NoError,
        /// <summary>
        /// PendingCommunication equals MouseRemoteNotFound (19), not Pending (9), and so shares its
        /// description.
        /// </summary>
        [MyEnumDescription("Remote not found")] PendingCommunication = MouseRemoteNotFound,
    }
}
