/*
 * A label that keeps its width and sets its height to fit its wrapped text. Each change of text,
 * font or size measures the text again at the current width with word breaking and writes the
 * measured height back; a flag stops that height change from starting a second measurement.
 */
#pragma warning disable

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

public sealed class AutoHeightLabel : Label
{
    private System.ComponentModel.IContainer components;
    #region Constructor and misc
    /// <summary>
    /// True while AdjustHeight runs. Setting Height raises OnSizeChanged, which calls AdjustHeight
    /// again and returns at once on this flag.
    /// </summary>
    private bool isAdjusting;
    public AutoHeightLabel() : base()
    {
        // AutoSize is off so the base label never resizes itself; the height comes only from
        // AdjustHeight.
        AutoSize = false;
    }
    protected override void Dispose(bool e)
    {
        if (e && components != null)
        {
            components.Dispose();
        }
        base.Dispose(e);
    }
    #endregion
    #region Handling
    private void AdjustHeight()
    {
        if (isAdjusting)
        {
            return;
        }

        try
        {
            isAdjusting = true;

            // The width is fixed and the height left unbounded, so the text wraps only at the
            // label's current width.
            Size constrainedSize = new Size(Width, int.MaxValue);

            var Ms = TextRenderer.MeasureText(Text, Font, constrainedSize, TextFormatFlags.WordBreak);

            Height = Ms.Height;
        }
        finally
        {
            // Cleared in finally so an exception while measuring does not block later adjustments.
            isAdjusting = false;
        }
    }
    protected override void OnTextChanged(EventArgs e)
    {
        base.OnTextChanged(e);
        AdjustHeight();
    }
    protected override void OnFontChanged(EventArgs e)
    {
        base.OnFontChanged(e);
        AdjustHeight();
    }
    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);
        AdjustHeight();
    }
    #endregion
}
