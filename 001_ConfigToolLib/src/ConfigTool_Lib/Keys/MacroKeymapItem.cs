/*
 * One entry of a macro keymap: a command type plus either a source ID or a remote key value, with
 * an index that alone decides sort order. ToString turns it into display text, looking up tag
 * tables for RF and source commands and using fixed strings for volume and power-on.
 */
using ConfigTool_Lib.Device;
using ConfigTool_Tools;
using System;

namespace ConfigTool_Lib.Keys
{
    public class MacroKeymapItem:IComparable<MacroKeymapItem>
    {
        #region member
        public MacroCommandType CommandType;
        /// <summary>
        /// Holds MRKEY_INVALID for entries that are not RF commands, as the first two constructors
        /// set it.
        /// </summary>
        MRKeyValue keyvalue;
        MacroSourceCommand.SourceIds sourceId;
        public int IndexForSorting;
        #endregion

        #region construct
        /// <summary>
        /// Leaves every field at its default: IndexForSorting is 0 and each enum field holds its
        /// zero value.
        /// </summary>
        public MacroKeymapItem()
        {
        }

        public MacroKeymapItem(int IndexForSorting, MacroCommandType CommandType, MacroSourceCommand.SourceIds sourceId)
        {
            this.CommandType = CommandType;
            this.sourceId = sourceId;
            keyvalue = MRKeyValue.MRKEY_INVALID;
            this.IndexForSorting = IndexForSorting;
        }
        /// <summary>
        /// sourceId is not assigned here and keeps its zero value, which is NoSource.
        /// </summary>
        public MacroKeymapItem(int IndexForSorting, MacroCommandType CommandType)
        {
            this.CommandType = CommandType;
            KeyValue = MRKeyValue.MRKEY_INVALID;
            this.IndexForSorting = IndexForSorting;
        }
        public MacroKeymapItem(int IndexForSorting, MacroCommandType CommandType, MRKeyValue val)
        {
            this.CommandType = CommandType;
            KeyValue = val;
            this.sourceId = MacroSourceCommand.SourceIds.NoSource;
            this.IndexForSorting = IndexForSorting;
        }
        #endregion

        #region properties
        public MRKeyValue KeyValue
        {
            get { return keyvalue; }
            set { keyvalue = value; }
        }

        public MacroSourceCommand.SourceIds SourceId
        {
            get { return sourceId; }
            set { sourceId = value; }
        }
        #endregion

        #region IComparable<T> Members

        /// <summary>
        /// Compares by IndexForSorting only, so two items with the same index sort as equal
        /// whatever their commands; a null other throws NullReferenceException.
        /// </summary>
        public int CompareTo(MacroKeymapItem other)
        {
            return IndexForSorting.CompareTo(other.IndexForSorting);
        }
        #endregion

        #region object implementation
        public override string ToString()
        {
            
            string retString;
            switch (CommandType)
            {
                case MacroCommandType.RFCommand:
                    // The first tag whose key matches wins; if none matches, the key's enum
                    // description is returned.
                    var tagsRF = CodeLib.GetTagsStatic<MRKeyValue>();
                    foreach (var t in tagsRF)
                    {
                        if (t.Item1 == keyvalue)
                        {
                            retString = t.Item2;
                            return retString;
                        }
                    }
                    return EnumUtil.GetMyEnumDescription(keyvalue);
                case MacroCommandType.SourceCommand:
                    // Unlike the MacroSourceCommand constructor, this lookup ignores the device
                    // IDs in the tags, so the first matching source from any device supplies the
                    // text. For example, Coax1 gives that tag's text, or else Coax-1.
                    var tagsSource = CodeLib.GetTagsStatic<MacroSourceCommand.SourceIds>();
                    foreach (var t in tagsSource)
                    {
                        if (t.Item1 == sourceId)
                        {
                            retString = t.Item2;
                            return retString;
                        }
                    }
                    return EnumUtil.GetMyEnumDescription(sourceId);
                case MacroCommandType.VolumeCommand:
                    return LibGUIStrings.Volume;
                case MacroCommandType.PowerOnRFCommand:
                    return LibGUIStrings.PowerOn;
                case MacroCommandType.IRCommand:
                    throw new NotImplementedException(LibErrorCode.StringConvertError.ToString());
                default:
                    return string.Empty;
            }
        }
        #endregion
    }
}
