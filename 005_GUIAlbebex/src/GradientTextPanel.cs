/*
 * A panel that paints a vertical gradient, centres its text in white and draws a border that is
 * white normally and blue while the mouse is over it. UpdateLayout rebuilds the gradient brush for
 * the current height and measures the text to place it. It runs on construction, resize, text,
 * font and colour changes. OnPaint only uses the cached brush, text position and pens. A border
 * width change rebuilds both pens, and mouse enter and leave set the hover flag and repaint.
 */
#pragma warning disable

using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.ComponentModel;

public sealed class GradientTextPanel : Panel
{
    private System.ComponentModel.IContainer components;
    #region Variables
    /// <summary>
    /// Built by UpdateLayout for the current Height and used by OnPaint to fill, so it must be
    /// rebuilt whenever the height or either colour changes.
    /// </summary>
    private LinearGradientBrush gradientBrush;
    private bool isMouseOver;
    /// <summary>
    /// Top-left corner of the text, set by UpdateLayout and read by OnPaint.
    /// </summary>
    private PointF textLocation = new PointF();
    private SizeF textSize = new SizeF(0, 0);

    private Color gradientStartColor = Color.FromArgb(0x99, 0x99, 0x99);
    private Color gradientEndColor = Color.FromArgb(0x50, 0x50, 0x50);

    /// <summary>
    /// OnPaint also uses this to inset the fill and border by half the width.
    /// </summary>
    private float borderWidth = 1.0f;
    private Pen borderPen = new Pen(Color.White, 1.0f);
    private Pen hoverBorderPen = new Pen(Color.FromArgb(48, 165, 240), 1.0f);
    #endregion
    #region Constructor and misc
    public GradientTextPanel() : base()
    {
        InitializeComponent();
        BorderStyle = BorderStyle.None;
        ForeColor = Color.White;
        UpdateLayout();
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
    #region Helper Methods
    /// <summary>
    /// Measures the whole string as one character range inside a 1000 by 1000 layout box and
    /// returns the right edge of that region plus one, truncated to an int. For example, a right
    /// edge of 57.4 gives 58. An empty string gives 0.
    /// </summary>
    private int MeasureTextWidth(Graphics e, string text, Font font)
    {
        if (text.Length > 0)
        {
            StringFormat format = new StringFormat();
            RectangleF bounds = new RectangleF(0, 0, 1000, 1000);
            CharacterRange[] ranges = { new CharacterRange(0, text.Length) };
            Region[] regions = new Region[1];
            format.SetMeasurableCharacterRanges(ranges);
            regions = e.MeasureCharacterRanges(text, font, bounds, format);
            bounds = regions[0].GetBounds(e);
            return (int)(bounds.Right + 1.0f);
        }
        return 0;
    }
    private void UpdateLayout()
    {
        // Gradient runs from the start colour at the top to the end colour at the current height.
        // The brush of the previous layout is released first.
        if (gradientBrush != null)
        {
            gradientBrush.Dispose();
        }
        gradientBrush = new LinearGradientBrush(new Point(0, 0), new Point(0, Height), gradientStartColor, gradientEndColor);
        Graphics g = CreateGraphics();
        // MeasureString supplies the height used for vertical centring; the width comes from
        // MeasureTextWidth instead.
        textSize = g.MeasureString(GetText(), Font);
        int w = MeasureTextWidth(g, GetText(), Font);
        // For example, Width 172, text width 60, Height 50 and text height 18 give (56, 16). The
        // horizontal term uses integer division, so an odd difference rounds toward zero.
        textLocation = new PointF((float)((Width - w) / 2), (Height - textSize.Height) / 2);
        g.Dispose();
    }
    #endregion
    #region Specific
    public Color GetGradientStartColor()
    {
        return gradientStartColor;
    }
    public void SetGradientStartColor(Color e)
    {
        gradientStartColor = e;
        // The brush holds the colours, so a new colour shows only after the brush is rebuilt and
        // the panel repainted.
        UpdateLayout();
        Refresh();
    }
    public Color GetGradientEndColor()
    {
        return gradientEndColor;
    }
    public void SetGradientEndColor(Color e)
    {
        gradientEndColor = e;
        UpdateLayout();
        Refresh();
    }
    protected override void OnResize(EventArgs e)
    {
        // The brush and text position are rebuilt before the base handler raises Resize, so
        // handlers see the new layout.
        UpdateLayout();
        base.OnResize(e);
    }
    public float GetBorderWidth()
    {
        return borderWidth;
    }
    public void SetBorderWidth(float e)
    {
        borderWidth = e;
        // Both pens are rebuilt with the new width, and the old ones released. Their colours stay
        // fixed.
        borderPen.Dispose();
        hoverBorderPen.Dispose();
        borderPen = new Pen(Color.White, borderWidth);
        hoverBorderPen = new Pen(Color.FromArgb(48, 165, 240), borderWidth);
        Refresh();
    }
    #endregion
    #region Event Handling
    protected override void OnPaint(PaintEventArgs e)
    {
        Graphics g = e.Graphics;

        // The fill is inset by half the border width so it sits inside the border line. With width
        // 1 it starts at 0.5.
        g.FillRectangle(gradientBrush, borderWidth / 2, borderWidth / 2, Width - borderWidth - 1, Height - borderWidth - 1);

        g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
        g.DrawString(GetText(), Font, Brushes.White, textLocation);

        g.SmoothingMode = SmoothingMode.AntiAlias;
        // The white pen is used normally, and the blue hover pen while the mouse is over the
        // panel.
        if (!isMouseOver)
        {
            g.DrawRectangle(borderPen, borderWidth / 2, borderWidth / 2, Width - 1 - borderWidth, Height - 1 - borderWidth);
            return;
        }
        g.DrawRectangle(hoverBorderPen, borderWidth / 2, borderWidth / 2, Width - 1 - borderWidth, Height - 1 - borderWidth);
    }
    protected override void OnMouseEnter(EventArgs e)
    {
        isMouseOver = true;
        Refresh();

        base.OnMouseEnter(e);
    }
    protected override void OnMouseLeave(EventArgs e)
    {
        isMouseOver = false;
        Refresh();

        base.OnMouseLeave(e);
    }
    protected override void OnTextChanged(EventArgs e)
    {
        UpdateLayout();
        Refresh();
        base.OnTextChanged(e);
    }
    protected override void OnFontChanged(EventArgs e)
    {
        UpdateLayout();
        base.OnFontChanged(e);
    }
    #endregion
    #region Forwarded members
    public string GetText()
    {
        return base.Text;
    }
    public void SetText(string e)
    {
        base.Text = e;
    }
    #endregion
}
