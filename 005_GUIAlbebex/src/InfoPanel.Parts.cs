using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

partial class InfoPanel
{
    /// <summary>
    /// The one message panel of the program, created on first use.
    /// </summary>
    private static InfoPanel GetInstance()
    {
        if (_instance == null)
        {
            _instance = new InfoPanel();
        }
        return _instance;
    }

    /// <summary>
    /// Callbacks hear true when a message opens and false when it closes; the tab bar and the side
    /// menus lock themselves with it.
    /// </summary>
    public static void RegisterLoadingChange(StateCallback callback)
    {
        StateCallback current = _loadingChangeEventHandler;
        StateCallback original;
        do
        {
            original = current;
            StateCallback combined = (StateCallback)Delegate.Combine(original, callback);
            current = Interlocked.CompareExchange(ref _loadingChangeEventHandler, combined, original);
        }
        while (current != original);
    }

    /// <summary>
    /// True while a message is shown.
    /// </summary>
    public static bool IsOpen()
    {
        return _instance != null && _instance._parentControl != null;
    }

    /// <summary>
    /// Shows the text without buttons and closes it after the given milliseconds; the callback then
    /// gets DialogResult.OK and value.
    /// </summary>
    public static void ShowMessage(Control parent, string text, int milliseconds, ResultCallback callback, Object value)
    {
        InfoPanel panel = GetInstance();
        panel.btnFirst.Visible = false;
        panel.btnSecond.Visible = false;
        panel.Open(parent, text, callback, value);
        panel._timer1.Interval = milliseconds;
        panel._timer1.Start();
    }

    /// <summary>
    /// Shows the text with Yes and No; the callback gets the answer and value. Other button sets
    /// than YesNo show no buttons, so only YesNo is asked for.
    /// </summary>
    public static void ShowMessage(Control parent, string text, MessageBoxButtons buttons, ResultCallback callback, Object value)
    {
        InfoPanel panel = GetInstance();
        panel.btnFirst.Visible = buttons == MessageBoxButtons.YesNo;
        panel.btnSecond.Visible = buttons == MessageBoxButtons.YesNo;
        panel.Open(parent, text, callback, value);
    }

    /// <summary>
    /// A page shows the message in its content area in front of its visible view, which takes no
    /// input meanwhile; any other control shows it centred.
    /// </summary>
    private void Open(Control parent, string text, ResultCallback callback, Object value)
    {
        // A message still open is replaced without its callback.
        Detach();

        _loadedControlDel = callback;
        _value = value;
        lblLoading.Text = text;

        _parentControl = parent;
        _childControl = null;
        BasePanel page = parent as BasePanel;
        if (page != null && page.GetContentControl() != null)
        {
            _parentControl = page.GetContentControl();
            _childControl = page.GetVisibleControl();
        }

        if (_childControl != null)
        {
            _childControl.Enabled = false;
        }
        Location = new Point(Math.Max(0, (_parentControl.ClientSize.Width - Width) / 2), Math.Max(0, (_parentControl.ClientSize.Height - Height) / 2));
        _parentControl.Controls.Add(this);
        Visible = true;
        BringToFront();

        if (_loadingChangeEventHandler != null)
        {
            _loadingChangeEventHandler(true);
        }
    }

    /// <summary>
    /// Takes the panel out of its parent and gives the covered view its input back.
    /// </summary>
    private void Detach()
    {
        _timer1.Stop();
        if (_childControl != null)
        {
            _childControl.Enabled = true;
            _childControl = null;
        }
        if (_parentControl != null)
        {
            _parentControl.Controls.Remove(this);
            _parentControl = null;
        }
        Visible = false;
    }

    /// <summary>
    /// The panel is closed and the loading callbacks hear false before the result callback runs,
    /// so the callback may switch views or open the next message.
    /// </summary>
    private void CloseMessage(DialogResult result)
    {
        ResultCallback callback = _loadedControlDel;
        Object value = _value;
        _loadedControlDel = null;
        _value = null;
        Detach();

        if (_loadingChangeEventHandler != null)
        {
            _loadingChangeEventHandler(false);
        }
        if (callback != null)
        {
            callback(result, value);
        }
    }

    private void OnFirstClick(object sender, EventArgs e)
    {
        CloseMessage(DialogResult.Yes);
    }

    private void OnSecondClick(object sender, EventArgs e)
    {
        CloseMessage(DialogResult.No);
    }

    private void OnTimerTick(object sender, EventArgs e)
    {
        CloseMessage(DialogResult.OK);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.lblLoading = new AutoHeightLabel();
        this.btnFirst = new ImageButton2();
        this.btnSecond = new ImageButton2();
        this.btnThird = new ImageButton2();
        this._timer1 = new System.Windows.Forms.Timer(this.components);
        this.SuspendLayout();
        // 
        // lblLoading
        // 
        this.lblLoading.Font = new Font(ResourceStrings.DecodeString(1055511794), 15.75F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
        this.lblLoading.ForeColor = Color.White;
        this.lblLoading.Location = new Point(30, 30);
        this.lblLoading.Name = "lblLoading";
        this.lblLoading.Size = new Size(440, 19);
        this.lblLoading.TabIndex = 0;
        // 
        // btnFirst
        // 
        this.btnFirst.Location = new Point(30, 130);
        this.btnFirst.Name = "btnFirst";
        this.btnFirst.Size = new Size(142, 36);
        this.btnFirst.TabIndex = 1;
        this.btnFirst.Click += new EventHandler(this.OnFirstClick);
        // 
        // btnSecond
        // 
        this.btnSecond.Location = new Point(190, 130);
        this.btnSecond.Name = "btnSecond";
        this.btnSecond.Size = new Size(142, 36);
        this.btnSecond.TabIndex = 2;
        this.btnSecond.Click += new EventHandler(this.OnSecondClick);
        // 
        // btnThird
        // 
        this.btnThird.Location = new Point(350, 130);
        this.btnThird.Name = "btnThird";
        this.btnThird.Size = new Size(142, 36);
        this.btnThird.TabIndex = 3;
        this.btnThird.Visible = false;
        // 
        // _timer1
        // 
        this._timer1.Tick += new EventHandler(this.OnTimerTick);
        // 
        // InfoPanel
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = Color.DimGray;
        this.BorderStyle = BorderStyle.FixedSingle;
        this.Controls.Add(this.btnThird);
        this.Controls.Add(this.btnSecond);
        this.Controls.Add(this.btnFirst);
        this.Controls.Add(this.lblLoading);
        this.Name = "InfoPanel";
        this.Size = new Size(520, 190);
        this.ResumeLayout(false);
    }
}
