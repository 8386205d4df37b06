/*
 * A borderless list box drawn by its own code in grey and white, with fixed 17-pixel rows. It
 * draws the same way as the dark combo box: a lighter grey behind selected rows, a darker grey
 * behind the rest, and each item's ToString in white. BackColor and ForeColor are hidden from the
 * designer, so the colours set in the constructor stay in force.
 */
#pragma warning disable

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

public sealed class DarkListBox : ListBox
{
    private System.ComponentModel.IContainer components;
    public DarkListBox() : base()
    {
        InitializeComponent();
        BackColor = Color.DimGray;
        BorderStyle = BorderStyle.None;
        DrawMode = DrawMode.OwnerDrawFixed;
        Font = new Font(ResourceStrings.DecodeString(1055511794), 15f, FontStyle.Regular, GraphicsUnit.Pixel, (byte)0);
        ForeColor = Color.White;
        FormattingEnabled = true;
        // Every row gets this height, because DrawMode is OwnerDrawFixed.
        ItemHeight = 17;
    }
    protected override void OnDrawItem(DrawItemEventArgs e)
    {
        e.DrawBackground();

        bool Selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;

        Brush myBrush = Brushes.White;
        Color BkC = Selected ? Color.FromArgb(0x99, 0x99, 0x99) : Color.FromArgb(0x66, 0x66, 0x66);
        using (SolidBrush bkBrush = new SolidBrush(BkC))
        {
            e.Graphics.FillRectangle(bkBrush, e.Bounds);
        }

        // The Items.Count test keeps the Items lookup from running on an empty list, where any
        // index would throw.
        if (e.Index > -1 && Items.Count > 0)
        {
            e.Graphics.DrawString(Items[e.Index].ToString(), e.Font, myBrush, e.Bounds, StringFormat.GenericDefault);
        }

        e.DrawFocusRectangle();


        // The base call raises the DrawItem event, so outside handlers can still draw over the
        // row.
        base.OnDrawItem(e);
    }
    public DrawMode GetDrawMode()
    {
        return this.DrawMode;
    }
    public void SetDrawMode(DrawMode e)
    {
        this.DrawMode = e;
    }
    #region Forwarded members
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
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public override Color ForeColor
    {
        get
        {
            return base.ForeColor;
        }
        set
        {
            base.ForeColor = value;
        }
    }
    #endregion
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
}
