/*
 * A text box with fixed grey and white colours, the font shared by the other dark controls, and a
 * limit of 19 characters. Its colour and length properties are hidden from the designer, so saved
 * form code does not replace the values set in the constructor.
 */
#pragma warning disable

using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

public sealed class DarkTextBox : TextBox
{
    private System.ComponentModel.IContainer components;
    public DarkTextBox() : base()
    {
        InitializeComponent();
        BackColor = Color.DimGray;
        Font = new Font(ResourceStrings.DecodeString(1055511794), 15f, FontStyle.Regular, GraphicsUnit.Pixel, (byte)0);
        ForeColor = Color.White;
        // Typing and pasting stop at 19 characters, but in WinForms this does not limit Text
        // assigned from code.
        MaxLength = 19;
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
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public override int MaxLength
    {
        get
        {
            return base.MaxLength;
        }
        set
        {
            base.MaxLength = value;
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
