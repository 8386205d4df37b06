/*
 * A flat button whose stretched background image switches between two bitmaps for an active and an
 * inactive state. The constructor sets its colours, size, font and flat look so hover and press
 * keep the same grey, then starts it inactive. NotifyDefault ignores its argument, so the button
 * never takes on the default-button look. The image and colour properties are hidden from the
 * designer, so saved form code cannot replace them.
 */
#pragma warning disable

using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

public sealed class ImageButton : Button
{
    private bool isActive;
    private System.ComponentModel.IContainer components;
    public ImageButton() : base()
    {
        InitializeComponent();

        // SetActiveImage(false) below replaces this, so a new button shows the inactive bitmap.
        BackgroundImage = ImageResources.BitmapResource32();
        BackgroundImageLayout = ImageLayout.Stretch;
        FlatStyle = FlatStyle.Flat;
        FlatAppearance.BorderColor = Color.DimGray;
        BackColor = Color.DimGray;
        // With no border and the same colour for hover and press, only the background image marks
        // the button.
        FlatAppearance.BorderSize = 0;
        FlatAppearance.MouseDownBackColor = Color.DimGray;
        FlatAppearance.MouseOverBackColor = Color.DimGray;
        Size = new Size(172, 50);
        ForeColor = Color.White;
        Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel);
        SetActiveImage(false);
        // Turned off so the button uses its BackColor rather than the visual-style colour.
        SetUseVisualStyleBackColor(false);
    }
    public bool GetActiveImage()
    {
        return isActive;
    }
    /// <summary>
    /// True shows BitmapResource32 and false shows BitmapResource33; the flag is kept for
    /// GetActiveImage.
    /// </summary>
    public void SetActiveImage(bool e)
    {
        isActive = e;
        if (isActive)
        {
            BackgroundImage = ImageResources.BitmapResource32();
            return;
        }
        BackgroundImage = ImageResources.BitmapResource33();
    }
    public override void NotifyDefault(bool e)
    {
        // Always passes false, so being made a form's default button never changes how the button
        // is drawn.
        base.NotifyDefault(false);
    }
    public FlatStyle GetFlatStyle()
    {
        return FlatStyle;
    }
    public void SetFlatStyle(FlatStyle e)
    {
        FlatStyle = e;
    }
    public bool GetUseVisualStyleBackColor()
    {
        return UseVisualStyleBackColor;
    }
    public void SetUseVisualStyleBackColor(bool e)
    {
        UseVisualStyleBackColor = e;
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
    public override Image BackgroundImage
    {
        get
        {
            return base.BackgroundImage;
        }
        set
        {
            base.BackgroundImage = value;
        }
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public override ImageLayout BackgroundImageLayout
    {
        get
        {
            return base.BackgroundImageLayout;
        }
        set
        {
            base.BackgroundImageLayout = value;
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
