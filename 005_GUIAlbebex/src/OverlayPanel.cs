/*
 * A single shared notice panel with a title, a message and a close button. It is created on first
 * request and moved between hosts: Show puts it into a given parent, and Hide or the close button
 * takes it out again. Only the close button raises the closed handlers, so hiding it through Hide
 * gives no callback.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class OverlayPanel : UserControl
{
    private IContainer components;

    private ImageButton2 btnClose;

    private Label lblTitle;

    private AutoHeightLabel lblMessage;

    private static OverlayPanel _instance;

    /// <summary>
    /// Remembers the parent from the last Show, so Hide and the close button know which control to
    /// remove the panel from.
    /// </summary>
    private Control _parentControl;

    private ClosedHandler _closedHandler;

    private OverlayPanel()
    {
        this.InitializeComponent();
        lblTitle.Text = LocalizedStrings.Text170();
        lblMessage.Text = LocalizedStrings.Text171();
        btnClose.Text = LocalizedStrings.Text169();
    }

    static OverlayPanel() { }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(OverlayPanel));
        this.lblTitle = new Label();
        this.lblMessage = new AutoHeightLabel();
        this.btnClose = new ImageButton2();
        this.SuspendLayout();

        this.lblTitle.AutoSize = true;
        this.lblTitle.Font = new Font(ResourceStrings.DecodeString(1055511794), 21.75F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
        this.lblTitle.Location = new Point(60, 25);
        this.lblTitle.Name = ResourceStrings.DecodeString(1055513163);
        this.lblTitle.Size = new Size(126, 27);
        this.lblTitle.TabIndex = 7;
        this.lblTitle.Text = ResourceStrings.DecodeString(1055513163);

        this.lblMessage.Font = new Font(ResourceStrings.DecodeString(1055511794), 15.75F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
        this.lblMessage.Location = new Point(62, 64);
        this.lblMessage.Name = ResourceStrings.DecodeString(1055513540);
        this.lblMessage.Size = new Size(701, 19);
        this.lblMessage.TabIndex = 9;
        this.lblMessage.Text = ResourceStrings.DecodeString(1055513540);

        this.btnClose.FlatAppearance.BorderSize = 0;
        this.btnClose.FlatAppearance.MouseDownBackColor = Color.Transparent;
        this.btnClose.FlatAppearance.MouseOverBackColor = Color.Transparent;
        this.btnClose.Font = new Font(ResourceStrings.DecodeString(1055511794), 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.btnClose.Location = new Point(66, 155);
        this.btnClose.Name = ResourceStrings.DecodeString(1055507640);
        this.btnClose.Size = new Size(142, 36);
        this.btnClose.TabIndex = 2;
        this.btnClose.Text = ResourceStrings.DecodeString(1055507640);
        this.btnClose.SetToggleMode(false);
        this.btnClose.SetChecked(false);
        this.btnClose.Click += new EventHandler(this.btnCloseClick);

        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.lblMessage);
        this.Controls.Add(this.lblTitle);
        this.Controls.Add(this.btnClose);
        this.Location = new Point(3, 2);
        this.Name = ResourceStrings.DecodeString(1055507592);
        this.Size = new Size(839, 552);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    /// <summary>
    /// Creates the panel on first call; every static method goes through here, so even IsVisible
    /// creates it.
    /// </summary>
    public static OverlayPanel GetInstance()
    {
        if (_instance == null)
        {
            _instance = new OverlayPanel();
        }
        return _instance;
    }

    /// <summary>
    /// new hides Control.Hide. Unlike the close button, this keeps _parentControl and raises no
    /// closed event, and it removes the panel only if the remembered parent still contains it.
    /// </summary>
    public static new void Hide()
    {
        OverlayPanel panel = GetInstance();
        panel.Visible = false;
        if (panel._parentControl != null && panel._parentControl.Controls.Contains(panel))
        {
            panel._parentControl.Controls.Remove(panel);
        }
    }

    /// <summary>
    /// Records parent and adds the panel to its Controls; this method does nothing with the
    /// previous parent.
    /// </summary>
    public static void Show(Control parent)
    {
        OverlayPanel panel = GetInstance();
        panel._parentControl = parent;
        panel.Visible = true;
        parent.Controls.Add(panel);
    }

    public static bool IsVisible()
    {
        return GetInstance().Visible;
    }

    /// <summary>
    /// Uses the same compare-and-swap loop as the other handler lists.
    /// </summary>
    public void AddClosedHandler(ClosedHandler handler)
    {
        ClosedHandler closedHandler = this._closedHandler;
        ClosedHandler closedHandler2;
        do
        {
            closedHandler2 = closedHandler;
            ClosedHandler value = (ClosedHandler)Delegate.Combine(closedHandler2, handler);
            closedHandler = System.Threading.Interlocked.CompareExchange<ClosedHandler>(ref this._closedHandler, value, closedHandler2);
        }
        while ((object)closedHandler != (object)closedHandler2);
    }

    public void RemoveClosedHandler(ClosedHandler handler)
    {
        ClosedHandler closedHandler = this._closedHandler;
        ClosedHandler closedHandler2;
        do
        {
            closedHandler2 = closedHandler;
            ClosedHandler value = (ClosedHandler)Delegate.Remove(closedHandler2, handler);
            closedHandler = System.Threading.Interlocked.CompareExchange<ClosedHandler>(ref this._closedHandler, value, closedHandler2);
        }
        while ((object)closedHandler != (object)closedHandler2);
    }

    /// <summary>
    /// Order matters here: the panel is detached, its parent cleared and the panel hidden before
    /// the handlers run, so they already see it closed.
    /// </summary>
    private void btnCloseClick(object sender, EventArgs e)
    {
        if (_parentControl != null)
        {
            _parentControl.Controls.Remove(this);
        }
        _parentControl = null;
        this.Visible = false;
        if (_closedHandler != null)
        {
            _closedHandler();
        }
    }

    public delegate void ClosedHandler();
}
