/*
 * Holds an isSet flag plus name and value strings, both starting empty.
 */
using System.IO.Ports;

internal sealed partial class ProgrammerOptions
{
    bool isSet;
    string name = string.Empty, value = string.Empty;
}
