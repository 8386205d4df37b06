/*
 * Lets the user assign devices to the four hotkey slots of a selected zone by drag and drop, and
 * rename that zone. LoadDevicesAndZones fills the device list and the zone combo box, and
 * selecting a zone makes OnZoneTextChanged store it in mSelectedZone and copy its slots into the
 * four row labels. Dragging a device from the list onto a row fills that slot, dragging between
 * rows swaps two slots, and dragging a row back onto the list empties it. Dragging within the list
 * only reports source and target indices to the subscribers of ReorderHandler. The mouse-down
 * handlers set mDragBox, which the mouse-move handlers then read to decide when a drag starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ConfigTool_Lib.Device;
using System.Drawing;
using ConfigTool_Lib.Zone;

public sealed partial class HotkeyConfigPanel : BasePanel {

    #region ----- Event Delegate -----

    /// <summary>
    /// Receives the list index of the dragged device and the list index it was dropped on.
    /// </summary>
    public delegate void ReorderHandler(int fromIndex, int toIndex);

    #endregion

    #region ---- Hotkey Member -----

    /// <summary>
    /// Text shown in a slot label when the slot holds no device; the constructor replaces it with a
    /// localized string.
    /// </summary>
    private string mDeviceNone ="None";
    /// <summary>
    /// Zone whose slots are shown and edited; OnZoneTextChanged keeps it equal to the combo box
    /// selection, or null when nothing is selected.
    /// </summary>
    private ZoneInfo mSelectedZone;
    /// <summary>
    /// 方便判斷上次滑鼠在哪
    /// </summary>
    private Rectangle mDragBox = Rectangle.Empty;

    #endregion

    #region ----- Event Member -----

    /// <summary>
    /// Subscribers are added and removed through the two methods below; it is invoked only when a
    /// device is dropped back onto the device list.
    /// </summary>
    private ReorderHandler HotkeyEdit_Event;

    #endregion

    public HotkeyConfigPanel() {
        InitializeComponent();
        labelRenameZone.Text = LocalizedStrings.Text135();
        labelTitle.Text = LocalizedStrings.Text137();
        labelHotkeys.Text = LocalizedStrings.Text136();
        labelZoneSelect.Text = LocalizedStrings.Text134();
        btnSave.Text = LocalizedStrings.Text133();
        // Save stays disabled until OnTextChanged sees text in the rename box.
        btnSave.DisableButton();
        mDeviceNone = LocalizedStrings.Text232();
    }

    #region ---- 事件宣告 -----

    /// <summary>
    /// 連結裝置與區域事件Handle
    /// </summary>
    /// <param name="AllDevice">所有連接裝置</param>
    /// <param name="AllZone">所有區域</param>
    public void LoadDevicesAndZones(List<DeviceBase> AllDevice, List<ZoneInfo> AllZone) {
        ListBoxDevice.Items.Clear();
        ListBoxDevice.Items.AddRange(AllDevice.ToArray());  

        // Clearing the items raises no SelectedIndexChanged, so the zone shown before is dropped
        // here; without zones none stays selected.
        comboBoxZone.Items.Clear();
        mSelectedZone = null;
        comboBoxZone.Items.AddRange(AllZone.ToArray());

        if (comboBoxZone.Items.Count > 0) {
            // After the clear the index is -1, so setting 0 raises SelectedIndexChanged, and
            // OnZoneTextChanged then selects the first zone and fills the slot labels.
            comboBoxZone.SelectedIndex = 0;
        }

    }       

    /// <summary>
    /// 連結裝置Device Event
    /// </summary>
    /// <param name="AllDevice">所有連接裝置</param>
    public void LoadDevices(List<DeviceBase> AllDevice) {
        ListBoxDevice.Items.Clear();
        ListBoxDevice.Items.AddRange(AllDevice.ToArray());   
    }

    /// <summary>
    /// Lock-free add: builds the combined delegate from the value read, and CompareExchange stores
    /// it only if the field still holds that value; otherwise the loop retries with the newer
    /// value, so concurrent adds cannot drop a handler.
    /// </summary>
    public void AddReorderHandler(ReorderHandler handle) {
        ReorderHandler HotkeyEvent = HotkeyEdit_Event;
        ReorderHandler changedEvent;
        do {
            changedEvent = HotkeyEvent;
            ReorderHandler Event = (ReorderHandler)Delegate.Combine(changedEvent, handle);
            HotkeyEvent = System.Threading.Interlocked.CompareExchange(ref HotkeyEdit_Event, Event, changedEvent);
        } while (HotkeyEvent != changedEvent);
    }
    /// <summary>
    /// Same compare-and-retry loop as AddReorderHandler, using Delegate.Remove instead of Combine.
    /// </summary>
    public void RemoveReorderHandler(ReorderHandler handle) {
        ReorderHandler HotkeyEvent = HotkeyEdit_Event;
        ReorderHandler changedEvent;
        do {
            changedEvent = HotkeyEvent;
            ReorderHandler Event = (ReorderHandler)Delegate.Remove(changedEvent, handle);
            HotkeyEvent = System.Threading.Interlocked.CompareExchange(ref HotkeyEdit_Event, Event, changedEvent);
        } while (HotkeyEvent != changedEvent);
    }

    #endregion

    #region ---- 區域熱鍵設定 ---- 

    /// <summary>
    /// Maps the drop target to a slot by row: the P4 row (top, y 9) is slot 0, then P1 (y 50) is 1,
    /// P2 (y 90) is 2 and P3 (y 129) is 3, and the panel and its three labels in a row all count as
    /// that row.
    /// </summary>
    private void OnHotkeyDragDrop(object sender, DragEventArgs e) {
        //判定拉到哪個元件
        byte hotkey;
        if (sender.Equals(P4Panel) || sender.Equals(P4None) || sender.Equals(P4select) || sender.Equals(P4select_1)) {
            hotkey = 0;
        }
        else if (sender.Equals(P1Panel) || sender.Equals(P1None) || sender.Equals(P1select) || sender.Equals(P1select_1)) {
            hotkey = 1;
        }
        else if (sender.Equals(P2Panel) || sender.Equals(P2None) || sender.Equals(P2select) || sender.Equals(P2select_1)) {
            hotkey = 2;
        }
        else if (sender.Equals(P3Panel) || sender.Equals(P3None) || sender.Equals(P3select) || sender.Equals(P3select_1)) {
            hotkey = 3;
        }
        else {
            return;
        }
        // Without a selected zone there is no slot to set.
        if (mSelectedZone == null) {
            return;
        }

        // Only a DragPayload is handled; any other dropped data is ignored.
        if (e.Data.GetDataPresent(typeof(DragPayload))) {
            DragPayload E = (DragPayload)e.Data.GetData(typeof(DragPayload));

            switch (E.Action) {
                //自裝置拉入
                case DragPayload.DragAction.FromDevice: {

                    // The slot is overwritten; a device it held before is not moved to another
                    // slot.
                    EnableHotkeyDevice(hotkey, E.Device);

                    mSelectedZone.SetHotkeyDevice(hotkey, E.Device);
                    RaiseHandler();
                } break;
                //區域快速鍵中拉入
                case DragPayload.DragAction.FromHotkey: {
                    // Swap case. Example: dragging slot 2 holding A onto slot 0 holding B leaves A
                    // in slot 0 and B in slot 2; if slot 0 was empty, slot 2 becomes null and
                    // shows the none text.
                    int post = E.SlotIndex;
                    DeviceBase device = E.Device;
                    if (post == hotkey) {
                        return;
                    }
                    //清除兩旁
                    DeviceBase dev = mSelectedZone.GetHotkeyDevice(hotkey);
                    EnableHotkeyDevice(hotkey, device);
                    EnableHotkeyDevice(post, dev);
                    mSelectedZone.SetHotkeyDevice(hotkey, device);
                    mSelectedZone.SetHotkeyDevice(post, dev);
                    RaiseHandler();

                } break;
            }
        }
    }

    /// <summary>
    /// Any data is accepted as a move here; filtering happens in the drop handler.
    /// </summary>
    private void OnHotkeyDragOver(object sender, DragEventArgs e) {
        e.Effect = DragDropEffects.Move;
    }

    /// <summary>
    /// 滑鼠開始點下
    /// </summary>
    private void OnHotkeyMouseDown(object sender, MouseEventArgs e) {
        // Remember the point where the mouse down occurred. The DragSize indicates 
        // the size that the mouse can move before a drag event should be started.                
        Size dragSize = SystemInformation.DragSize;

        // Create a rectangle using the DragSize, with the mouse position being
        // at the center of the rectangle.
        mDragBox = new Rectangle(new Point(e.X - (dragSize.Width / 2),
                                                        e.Y - (dragSize.Height / 2)), dragSize);
    }

    /// <summary>
    /// 滑鼠移動，判斷是否開始拖曳
    /// </summary>
    private void OnHotkeyMouseMove(object sender, MouseEventArgs e) {
        // A drag starts only while the left button is held and the pointer has left the box
        // centered on the press point, so a plain click never starts one.
        if ((e.Button & MouseButtons.Left) == MouseButtons.Left &&
                (mDragBox != Rectangle.Empty && !mDragBox.Contains(e.X, e.Y))) {

            // The 0xff start value never reaches the payload, since a sender that is not one of
            // the rows returns first.
            byte hotkey = 0xff;
            DeviceBase device = null;

            //判定拉到哪個元件
            if (sender.Equals(P4Panel) || sender.Equals(P4None) || sender.Equals(P4select) || sender.Equals(P4select_1)) {
                hotkey = 0;
            }
            else if (sender.Equals(P1Panel) || sender.Equals(P1None) || sender.Equals(P1select) || sender.Equals(P1select_1)) {
                hotkey = 1;
            }
            else if (sender.Equals(P2Panel) || sender.Equals(P2None) || sender.Equals(P2select) || sender.Equals(P2select_1)) {
                hotkey = 2;
            }
            else if (sender.Equals(P3Panel) || sender.Equals(P3None) || sender.Equals(P3select) || sender.Equals(P3select_1)) {
                hotkey = 3;
            }
            else {
                return;
            }

            // An empty slot cannot be dragged, nor any slot while no zone is selected.
            if (mSelectedZone == null) {
                return;
            }
            device = mSelectedZone.GetHotkeyDevice(hotkey);
            // Empty slots have nothing to carry, so no drag starts from them.
            if (device == null) {
                return;
            }

            DragPayload dragdata = new DragPayload();
            dragdata.Action = DragPayload.DragAction.FromHotkey;
            dragdata.SlotIndex = hotkey;
            dragdata.Device = device;
            ((Control)sender).DoDragDrop(dragdata, DragDropEffects.Move);
        }
    }

    /// <summary>
    /// 將裝置名稱顯示在指定的熱鍵上
    /// </summary>
    /// <param name="key">熱鍵</param>
    /// <param name="device">裝置</param>
    private void EnableHotkeyDevice(int key, DeviceBase device) {
        // Shows device.ToString(), or mDeviceNone for null; keys outside 0 to 3 change no label.
        string device_name = mDeviceNone;
        if (device != null) {
            device_name = device.ToString();
        }
        switch (key) {
            case 0: { P4select_1.Text = device_name; break; }
            case 1: { P1select_1.Text = device_name; break; }
            case 2: { P2select_1.Text = device_name; break; }
            case 3: { P3select_1.Text = device_name; break; }
        }
    }
    #endregion

    #region ---- 區域 -----

    private void OnRenameZone(object sender, EventArgs e) {

        // Renames only when a zone is selected and the text is non-empty and differs from the
        // shown item text.
        if (comboBoxZone.SelectedIndex != -1 && txtRenameZone.Text != string.Empty && txtRenameZone.Text != comboBoxZone.SelectedItem.ToString()) {
            List<ZoneInfo> AreaItemInfo = comboBoxZone.Items.OfType<ZoneInfo>().ToList();
            mSelectedZone.Name = txtRenameZone.Text;
            // The same zone objects are put back and the renamed one reselected, which raises
            // SelectedIndexChanged and refreshes the slot labels.
            comboBoxZone.Items.Clear();
            comboBoxZone.Items.AddRange(AreaItemInfo.ToArray());
            comboBoxZone.SelectedItem = mSelectedZone;
            // Clearing the box makes OnTextChanged disable Save again.
            txtRenameZone.Text = string.Empty;
            RaiseHandler();
        }

    }
    #endregion

    #region ---- 裝置中的舊有裝置 -----

    private void OnDeviceMouseDown(object sender, MouseEventArgs e) {
        Size dragSize = SystemInformation.DragSize;
        // Shares mDragBox with the hotkey rows, so the last press on either side decides the next
        // drag threshold.
        mDragBox = new Rectangle(new Point(e.X - (dragSize.Width / 2),
                                                        e.Y - (dragSize.Height / 2)), dragSize);
    }
    private void OnDeviceMouseMove(object sender, MouseEventArgs e) {

        ListBox DevicePanel = (ListBox)sender;

        // A drag from the list needs a selected item to carry.
        if (DevicePanel.SelectedItem == null) {
            return;
        }

        if ((e.Button & MouseButtons.Left) == MouseButtons.Left &&
                (mDragBox != Rectangle.Empty && !mDragBox.Contains(e.X, e.Y))) {

            DragPayload dragdata = new DragPayload();
            dragdata.Action = DragPayload.DragAction.FromDevice;
            // For list drags SlotIndex carries the device's list index, not a hotkey slot.
            dragdata.SlotIndex = ListBoxDevice.SelectedIndex;
            dragdata.Device = (DeviceBase)ListBoxDevice.SelectedItem;

            ListBoxDevice.DoDragDrop(dragdata, DragDropEffects.Move);

        }

    }
    #endregion

    #region ---- 裝置 -----
    private void OnDeviceDragDrop(object sender, DragEventArgs e) {
        ListBox target = (ListBox)sender;
        int device;
        if (e.Data.GetDataPresent(typeof(DragPayload))) {

            DragPayload E = (DragPayload)e.Data.GetData(typeof(DragPayload));
            switch (E.Action) {

                case DragPayload.DragAction.FromDevice: {
                    // DragEventArgs gives screen coordinates, so they are converted to the list's
                    // client area before IndexFromPoint.
                    Point clientPoint = target.PointToClient(new Point(e.X, e.Y));
                    int i = target.IndexFromPoint(clientPoint);
                    // IndexFromPoint returns -1 when the drop lands below the last item, which
                    // ends the drop here.
                    if (i < 0 || i > target.Items.Count)
                    { return; }
                    device = E.SlotIndex;
                    // The list is not reordered by this panel; with no subscriber the drop does
                    // nothing, not even RaiseHandler.
                    if (HotkeyEdit_Event == null)
                    { return; }
                    //抛出事件
                    HotkeyEdit_Event(device, i);
                    
                    RaiseHandler();
                } break;                    
                case DragPayload.DragAction.FromHotkey: {
                    device = E.SlotIndex;
                    // Dropping a slot onto the list empties it. Example: dragging slot 3 here sets
                    // the P3 row label to the none text and stores null in slot 3.
                    EnableHotkeyDevice(device, null);
                    
                    mSelectedZone.SetHotkeyDevice(device, null);
                    RaiseHandler();

                } break;
            }
        }
    }
    
    private void OnDeviceDragOver(object sender, DragEventArgs e) {
        e.Effect = DragDropEffects.Move;
    }

    #endregion

    #region ---- 區域 -----

    private void OnZoneTextChanged(object sender, EventArgs e) {

        if (comboBoxZone.SelectedIndex == -1) {

            mSelectedZone = null;

            return;
        }

        // Each of the four slots is read into its row label, so a zone switch leaves no label from
        // the previous zone.
        mSelectedZone = (ZoneInfo)comboBoxZone.SelectedItem;
        EnableHotkeyDevice(0, mSelectedZone.GetHotkeyDevice(0));
        EnableHotkeyDevice(1, mSelectedZone.GetHotkeyDevice(1));
        EnableHotkeyDevice(2, mSelectedZone.GetHotkeyDevice(2));
        EnableHotkeyDevice(3, mSelectedZone.GetHotkeyDevice(3));
    }

    private void OnTextChanged(object sender, EventArgs e) {
        // Save is enabled exactly while the rename box is non-empty.
        if (txtRenameZone.Text != string.Empty) {
            btnSave.EnableButton();
            return;
        }
        btnSave.DisableButton();
    }
    #endregion

    /// <summary>
    /// Carried through DoDragDrop; Action tells the drop handlers whether it came from the device
    /// list or from a hotkey row, and SlotIndex is read according to that.
    /// </summary>
    private sealed class DragPayload {
        public int SlotIndex;
        public DeviceBase Device;
        public DragAction Action;

        public enum DragAction {
            None = 0,
            FromDevice = 1,
            FromHotkey = 2
        }
    }
}
