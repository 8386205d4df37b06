/*
 * Holds an MRKeyValue together with an untyped state object for whoever passes it along.
 */
#pragma warning disable

using System;

internal sealed class KeyValueContext
{
    public Object State;
    public ConfigTool_Lib.Keys.MRKeyValue KeyValue;
}
