/*
 * Builds the fixed list of commands a macro key can be assigned: one volume entry, 27 source
 * entries, one RF command per valid remote key value and a power-on entry. Each entry is tagged
 * with its position. Items hands the list out and accepts it back as an array, keeping it ordered
 * by IndexForSorting so the order survives replacement of the whole list.
 */
using ConfigTool_Lib.Device;
using ConfigTool_Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ConfigTool_Lib.Keys
{
    public class MacroKeymap
    {
        #region member
        /// <summary>
        /// Starts as a dummy ID; the constructor does not tie the list to any real device.
        /// </summary>
        public DeviceID DeviceId;

        /// <summary>
        /// Kept sorted by IndexForSorting after construction and after each assignment through
        /// Items.
        /// </summary>
        private List<MacroKeymapItem> items;
        #endregion

        #region construct
        /// <summary>
        /// Das muss sowoml die ketmap einer Funkfernbedienung sein, als auch die "Controll-Quelle", also das Device, das den Befehl
        /// auf die Makrotaste ausfuehrt, also muss es sowoml RC9216-Items, als auch RFCommands enthalten
        /// </summary>
        public MacroKeymap()
        {
            DeviceId = DeviceID.DummyID();
            items = new List<MacroKeymapItem>();
            items.Add(new MacroKeymapItem(0, MacroCommandType.VolumeCommand));
            // Sources are listed in display order, not by enum value: CD has enum value 25 but
            // index 7, right after Aux-02.
            items.Add(new MacroKeymapItem(1, MacroCommandType.SourceCommand, MacroSourceCommand.SourceIds.Opto1));
            items.Add(new MacroKeymapItem(2, MacroCommandType.SourceCommand, MacroSourceCommand.SourceIds.Opto2));
            items.Add(new MacroKeymapItem(3, MacroCommandType.SourceCommand, MacroSourceCommand.SourceIds.Coax1));
            items.Add(new MacroKeymapItem(4, MacroCommandType.SourceCommand, MacroSourceCommand.SourceIds.Coax2));
            items.Add(new MacroKeymapItem(5, MacroCommandType.SourceCommand, MacroSourceCommand.SourceIds.Aux01));
            items.Add(new MacroKeymapItem(6, MacroCommandType.SourceCommand, MacroSourceCommand.SourceIds.Aux02));
            items.Add(new MacroKeymapItem(7, MacroCommandType.SourceCommand, MacroSourceCommand.SourceIds.CD));
            items.Add(new MacroKeymapItem(8, MacroCommandType.SourceCommand, MacroSourceCommand.SourceIds.Bluetooth));
            items.Add(new MacroKeymapItem(9, MacroCommandType.SourceCommand, MacroSourceCommand.SourceIds.Playqueue));
            items.Add(new MacroKeymapItem(10, MacroCommandType.SourceCommand, MacroSourceCommand.SourceIds.MyMusic01));
            items.Add(new MacroKeymapItem(11, MacroCommandType.SourceCommand, MacroSourceCommand.SourceIds.MyMusic02));
            items.Add(new MacroKeymapItem(12, MacroCommandType.SourceCommand, MacroSourceCommand.SourceIds.MyMusic03));
            items.Add(new MacroKeymapItem(13, MacroCommandType.SourceCommand, MacroSourceCommand.SourceIds.MyMusic04));
            items.Add(new MacroKeymapItem(14, MacroCommandType.SourceCommand, MacroSourceCommand.SourceIds.MyMusic05));
            items.Add(new MacroKeymapItem(15, MacroCommandType.SourceCommand, MacroSourceCommand.SourceIds.MyMusic06));
            items.Add(new MacroKeymapItem(16, MacroCommandType.SourceCommand, MacroSourceCommand.SourceIds.MyMusic07));
            items.Add(new MacroKeymapItem(17, MacroCommandType.SourceCommand, MacroSourceCommand.SourceIds.MyMusic08));
            items.Add(new MacroKeymapItem(18, MacroCommandType.SourceCommand, MacroSourceCommand.SourceIds.MyMusic09));
            items.Add(new MacroKeymapItem(19, MacroCommandType.SourceCommand, MacroSourceCommand.SourceIds.MyMusic10));
            items.Add(new MacroKeymapItem(20, MacroCommandType.SourceCommand, MacroSourceCommand.SourceIds.MyMusic11));
            items.Add(new MacroKeymapItem(21, MacroCommandType.SourceCommand, MacroSourceCommand.SourceIds.MyMusic12));
            items.Add(new MacroKeymapItem(22, MacroCommandType.SourceCommand, MacroSourceCommand.SourceIds.MyMusic13));
            items.Add(new MacroKeymapItem(23, MacroCommandType.SourceCommand, MacroSourceCommand.SourceIds.MyMusic14));
            items.Add(new MacroKeymapItem(24, MacroCommandType.SourceCommand, MacroSourceCommand.SourceIds.MyMusic15));
            items.Add(new MacroKeymapItem(25, MacroCommandType.SourceCommand, MacroSourceCommand.SourceIds.MyMusic16));
            items.Add(new MacroKeymapItem(26, MacroCommandType.SourceCommand, MacroSourceCommand.SourceIds.MyMusic17));
            items.Add(new MacroKeymapItem(27, MacroCommandType.SourceCommand, MacroSourceCommand.SourceIds.MyMusic18));

            // After the volume entry and 27 sources the count is 28, so the first RF command gets
            // index 28 and the numbering has no gaps.
            int i = items.Count;
            foreach (var mr in EnumUtil.GetValues<MRKeyValue>())
            {
                // MRKEY_INVALID is skipped because it is the value items without a key carry;
                // every other value gets the next index in enum order.
                if (mr != MRKeyValue.MRKEY_INVALID)
                {
                    items.Add(new MacroKeymapItem(i, MacroCommandType.RFCommand, mr));
                    i++;
                }
            }
            // Power-on gets the index after the last RF command, so it ends up last.
            items.Add(new MacroKeymapItem(i++, MacroCommandType.PowerOnRFCommand));
            // Indexes are already ascending here, so this sort leaves the order as built.
            items.Sort();
        }

        public MacroKeymapItem[] Items
        {
            get
            {
                // Returns a new array on each read, but the items in it are the same objects as in
                // the list, so editing an element changes the keymap.
                return items.ToArray();
            }
            // Replaces the whole list and re-sorts it by IndexForSorting. List.Sort is not stable,
            // so items with equal indexes may come out in any order, and a null array makes
            // AddRange throw ArgumentNullException.
            set
            {
                items = new List<MacroKeymapItem>();
                items.AddRange(value);
                items.Sort();
            }
        }

        #endregion
    }
}
