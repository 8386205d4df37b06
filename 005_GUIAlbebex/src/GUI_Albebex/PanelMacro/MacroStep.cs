namespace GUI_Albebex.PanelMacro
{
    using ConfigTool_Lib;
    using ConfigTool_Lib.Device;
    using ConfigTool_Lib.Keys;
    using ConfigTool_Tools;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class MacroStep : UserControl
    {
        /// <summary>
        /// Set while code fills or selects items, so the SelectedIndexChanged handlers return early
        /// and raise no events for changes the user did not make.
        /// </summary>
        private bool IsSelectionChanging = false;
        private string noDevice = string.Empty;

        // height of one step
        public static int StepHeight = 32;

        #region CONSTRUCTOR
        public MacroStep()
        {
            InitializeComponent();

            this.noDevice = LocalizedStrings.Text022();
        }
        #endregion

        #region Own Events
        // delete me
        public delegate void DeleteMeHandler(MacroStep sender);
        public event DeleteMeHandler DeleteMe;

        // device selection changed
        public delegate void DeviceChangedHandler(MacroStep sender, DeviceBase device);
        public event DeviceChangedHandler DeviceChanged;

        // command selection changed
        public delegate void CommandChangedHandler(MacroStep sender, MacroCommandBase device);
        public event CommandChangedHandler CommandChanged;

        // repeat selection changed
        public delegate void RepeatChangedHandler(MacroStep sender, string repeat);
        public event RepeatChangedHandler RepeatChanged;

        // delay selection changed
        public delegate void DelayChangedHandler(MacroStep sender, string delay);
        public event DelayChangedHandler DelayChanged;

        // moved from one control to this control
        public delegate void MovedHandler(MacroStep sender, MacroStep from);
        public event MovedHandler Moved;

        // command type of the step
        public MacroCommandType SelectedCommand { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// The checks are not exclusive, so when an object matches several types the last matching
        /// check decides. When nothing matches, including null, the previous SelectedCommand stays.
        /// </summary>
        private void SetSelectedCommand(MacroCommandBase e)
        {
            // calculate type of command, selection changed
            if (e is MacroIRCommand)
            {
                SelectedCommand = MacroCommandType.IRCommand;
            }

            if (e is MacroPowerOnRFCommand)
            {
                SelectedCommand = MacroCommandType.PowerOnRFCommand;
            }

            if (e is MacroRFCommand)
            {
                SelectedCommand = MacroCommandType.RFCommand;
            }

            if (e is MacroSourceCommand)
            {
                SelectedCommand = MacroCommandType.SourceCommand;
            }

            if (e is MacroVolumeCommand)
            {
                SelectedCommand = MacroCommandType.VolumeCommand;
            }
        }

        // select a device for the step
        public void SetSelectedDevice(DeviceBase device)
        {
            this.IsSelectionChanging = true;
            // Setting SelectedItem raises SelectedIndexChanged at once, so the flag must already
            // be set here and cleared only afterwards.
            this.cbDevice.SelectedItem = device;
            this.IsSelectionChanging = false;
        }
                
        // loads a list of commands (depends on device) for the step
        public void SetCommands(List<MacroCommandBase> Commands, MacroCommandBase selectedCommand)
        {
            this.IsSelectionChanging = true;

            // clear list, add commands
            this.cbCommand.Items.Clear();
            this.cbCommand.Items.AddRange(Commands.ToArray());

            // select the command
            this.cbCommand.SelectedItem = selectedCommand;

            // calculate command type
            this.SetSelectedCommand(selectedCommand);

            this.IsSelectionChanging = false;
        }

        // loads a list of repeats (depends on command) for the step
        public void SetRepeat(List<string> Repeats, int selectedRepeat)
        {
            this.IsSelectionChanging = true;
            // A null list clears and disables the box; an empty list leaves it enabled with
            // nothing selected.
            if (Repeats != null)
            {
                // clear list
                this.cbRepeat.Items.Clear();

                // add items
                this.cbRepeat.Items.AddRange(Repeats.ToArray());

                // select
                this.cbRepeat.SelectedIndex = selectedRepeat;

                // enable repeat box
                this.cbRepeat.Enabled = true;
            }
            else
            {                
                this.cbRepeat.Items.Clear();
                this.cbRepeat.Enabled = false;
            }
            this.IsSelectionChanging = false;
        }

        // loads a list of delays (depends on command) for the step
        public void SetDelay(List<string> Delays, int selectedDelay)
        {
            this.IsSelectionChanging = true;
            if (Delays != null)
            {
                // clear list
                this.cbDelay.Items.Clear();

                // add items
                this.cbDelay.Items.AddRange(Delays.ToArray());

                // select
                this.cbDelay.SelectedIndex = selectedDelay;

                // enable delay box
                this.cbDelay.Enabled = true;
            }
            else
            {
                this.cbDelay.Items.Clear();
                this.cbDelay.Enabled = false;
            }
            this.IsSelectionChanging = false;
        }

        // loads a list of devices for the step
        public List<DeviceBase> DeviceList
        {
            set
            {
                this.IsSelectionChanging = true;

                // clear list, add "no device" and all devices
                this.cbDevice.Items.Clear();
                // Picking this entry later raises DeleteMe instead of DeviceChanged.
                this.cbDevice.Items.Add(new TextValue(noDevice));
                this.cbDevice.Items.AddRange(value.ToArray());

                // select the first device
                this.cbDevice.SelectedIndex = 1;

                this.IsSelectionChanging = false;
            }
        }

        // number in the list of all steps
        private int number = 0;
        public int Number
        {
            get { return this.number; }
            set
            {
                this.number = value;
                // The label always shows the stored number; the designer starts it at "0".
                this.lbStepNumber.Text = this.number.ToString();
            }
        }                
        #endregion

        #region Events
        // device selection changed
        private void cbDevice_SelectedIndexChanged(object sender, EventArgs e)
        {
            // item is -1 or code changed the comboboxes -> none of the next parts of do something
            // we do not want to raise any events 
            if (this.cbDevice.SelectedIndex == -1 || this.IsSelectionChanging) { return; }

            // empty device selected
            if (this.cbDevice.SelectedItem is TextValue)
            {
                // delete this step, device is important
                if (this.DeleteMe != null)
                {
                    // A step without a device is removed rather than kept, so DeviceChanged is
                    // never raised for the "no device" entry.
                    this.DeleteMe(this);
                }
            }
            else
            {
                // raise event, deleivers new selected device
                if (this.DeviceChanged != null)
                {
                    this.DeviceChanged(this, (DeviceBase)this.cbDevice.SelectedItem);
                }
            }
        }

        // command selection changed
        private void cbCommand_SelectedIndexChanged(object sender, EventArgs e)
        {
            // item is -1 or code changed the comboboxes -> none of the next parts of do something
            // we do not want to raise any events 
            if (this.cbCommand.SelectedIndex == -1 || this.IsSelectionChanging) { return; }

            // calculate type of command, selection changed
            this.SetSelectedCommand((MacroCommandBase)this.cbCommand.SelectedItem);

            // raise the event
            if (this.CommandChanged != null)
            {
                this.CommandChanged(this, (MacroCommandBase)this.cbCommand.SelectedItem);
            }
        }

        // repeat changed
        private void cbRepeat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // item is -1 or code changed the comboboxes -> none of the next parts of do something
            // we do not want to raise any events 
            if (this.cbRepeat.SelectedIndex == -1 || this.IsSelectionChanging) { return; }

            // raise the event
            if (this.RepeatChanged != null)
            {
                this.RepeatChanged(this, this.cbRepeat.SelectedItem.ToString());
            }
        }

        // delay changed
        private void cbDelay_SelectedIndexChanged(object sender, EventArgs e)
        {
            // item is -1 or code changed the comboboxes -> none of the next parts of do something
            // we do not want to raise any events 
            if (this.cbDelay.SelectedIndex == -1 || this.IsSelectionChanging) { return; }

            // raise the event
            if (this.DelayChanged != null)
            {
                this.DelayChanged(this, this.cbDelay.SelectedItem.ToString());
            }
        }
        #endregion

        #region Drag'n'Drop
        // someone is dropping a macro step to us
        private void CustomControl_DragDrop(object sender, DragEventArgs e)
        {
            // we only allow macro steps
            if (e.Data.GetDataPresent(typeof(MacroStep)))
            {
                MacroStep from = (MacroStep)e.Data.GetData(typeof(MacroStep));

                // check if there has been dropped a macro step to ourself
                if (from != this)
                {
                    // raise the event
                    if (this.Moved != null)
                    {
                        this.Moved(this, from);
                    }
                }
            }
        }

        // someone is drag'n'dropping over us
        private void CustomControl_DragOver(object sender, DragEventArgs e)
        {
            // always allow ....
            // ... macrosteps for move of them
            e.Effect = DragDropEffects.Move;
        }

        // also for drag'n'drop
        // store the last mouse down position for magnitude calculation
        Rectangle dragBoxFromDown;
        private void CustomControl_MouseDown(object sender, MouseEventArgs e)
        {
            Size dragSize = SystemInformation.DragSize;
            // A box of the system drag size is centred on the press point. With a 4x4 size, a
            // press at (100,10) gives the box (98,8) to (102,12), and the drag starts only once
            // the mouse leaves it.
            dragBoxFromDown = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
        }

        // also for drag'n'drop
        // initiate drag drop when dragging the mouse further than minimum distance
        private void CustomControl_MouseMove(object sender, MouseEventArgs e)
        {
            // Rectangle.Empty means no press has been recorded on this control yet.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left && dragBoxFromDown != Rectangle.Empty && !dragBoxFromDown.Contains(e.X, e.Y))
            {
                // This blocks until the drop ends, and the target's DragDrop handler raises Moved.
                DoDragDrop(this, DragDropEffects.Move);
            }
        }
        #endregion

        #region Selection Event
        // when the user clicks somewhere on this step -> raise the "clicked" event
        private void MacroStep_Click(object e, EventArgs args)
        {
            // The combo boxes, the number label and the control itself all route their clicks
            // here, so a click anywhere on the step selects it.
            MyDebug.WriteLine("Selected Macrostep control, called from: " + e.GetType().Name);

            // yes -> it get's selected
            this.Selected = true;
        }

        // event for selection
        public delegate void SelectedHandler(MacroStep sender);
        public event SelectedHandler OnSelected;

        // store selection "state"
        private bool isSelected = false;
        public bool Selected
        {
            get { return this.isSelected; }
            set
            {
                // Setting true raises OnSelected each time, even if the step was already selected.
                // Setting false only restores the colour and raises nothing.
                this.isSelected = value;

                if (this.isSelected)
                {
                    this.BackColor = Color.DarkGray;

                    // selected -> raise "we got selected"
                    if (this.OnSelected != null)
                    {
                        this.OnSelected(this);
                    }
                }
                else
                {
                    this.BackColor = Color.Gray;
                }
            }
        }

        // number label gets a white border
        private void lbStepNumber_Paint(object sender, PaintEventArgs e)
        {
            // The border is drawn inside the label's own rectangle on each paint, so it follows
            // the label's size.
            ControlPaint.DrawBorder(e.Graphics, this.lbStepNumber.DisplayRectangle,
                Color.White, ButtonBorderStyle.Solid);
        }
        #endregion
    }
}
