/*
 * A list-only combo box drawn by its own code in grey and white, with an option to ignore the
 * mouse wheel. The constructor fixes its look and style. OnDrawItem paints each entry, and WndProc
 * drops wheel messages while suppression is on. The other Get/Set pairs pass straight through to
 * the base properties.
 */
#pragma warning disable

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

public sealed class DarkComboBox : ComboBox
{
    private System.ComponentModel.IContainer components;
    #region Constructor and misc overrides
    public DarkComboBox() : base()
    {
        InitializeComponent();

        BackColor = Color.DimGray;
        // OwnerDrawFixed makes the base control call OnDrawItem for each entry, so the colours
        // chosen there replace the system ones.
        DrawMode = DrawMode.OwnerDrawFixed;
        // DropDownList lets the user pick only an existing item, never type text.
        DropDownStyle = ComboBoxStyle.DropDownList;
        FlatStyle = FlatStyle.Flat;
        Font = new Font(ResourceStrings.DecodeString(1055511794), 15f, FontStyle.Regular, GraphicsUnit.Pixel, (byte)0);
        ForeColor = Color.White;
        FormattingEnabled = true;
    }
    protected override void Dispose(bool e)
    {
        if (e && components != null)
        {
            components.Dispose();
        }
        base.Dispose(e);
    }
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
    }
    #endregion
    #region CBRO
    /// <summary>
    /// Off by default. While it is on, turning the wheel over the box cannot change the selection.
    /// </summary>
    private bool suppressMouseWheel = false;
    public bool GetSuppressMouseWheel()
    {
        return suppressMouseWheel;
    }
    public void SetSuppressMouseWheel(bool e)
    {
        suppressMouseWheel = e;
    }
    protected override void WndProc(ref Message e)
    {
        // 0x020A is the Win32 WM_MOUSEWHEEL message. Returning without calling the base drops it
        // entirely.
        if (e.Msg == 0X020A && suppressMouseWheel)
        {
            return;
        }
        base.WndProc(ref e);
    }
    #endregion
    #region CBC
    protected override void OnDrawItem(DrawItemEventArgs e)
    {
        e.DrawBackground();

        bool Selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;

        Brush myBrush = Brushes.White;
        // Selected entries get the lighter grey (0x99 per channel) and the rest the darker one
        // (0x66), painted over the default background drawn above.
        Color BkC = Selected ? Color.FromArgb(0x99, 0x99, 0x99) : Color.FromArgb(0x66, 0x66, 0x66);
        using (SolidBrush bkBrush = new SolidBrush(BkC))
        {
            e.Graphics.FillRectangle(bkBrush, e.Bounds);
        }

        // Index is -1 when there is no entry to draw. Only the background and focus rectangle are
        // painted then.
        if (e.Index > -1)
        {
            e.Graphics.DrawString(Items[e.Index].ToString(), e.Font, myBrush, e.Bounds, StringFormat.GenericDefault);
        }

        e.DrawFocusRectangle();


        base.OnDrawItem(e);
    }
    #endregion
    #region Forwarded members
    public FlatStyle GetFlatStyle()
    {
        return FlatStyle;
    }
    public void SetFlatStyle(FlatStyle e)
    {
        FlatStyle = e;
    }
    /// <summary>
    /// Hidden from the designer and never serialized, so saved form code does not write over the
    /// DimGray set in the constructor.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public override Color BackColor
    {
        get
        {
            return base.BackColor;
        }
        set
        {
            base.BackColor = value;
        }
    }
    public DrawMode GetDrawMode()
    {
        return DrawMode;
    }
    public void SetDrawMode(DrawMode e)
    {
        DrawMode = e;
    }
    #endregion
}
