/*
 * Help screen with two buttons and three step texts; it keeps one ShowHandler and one HideHandler
 * chain for outside listeners and fills every label and button with localized strings.
 */
using System.ComponentModel;
using System.Windows.Forms;

public sealed partial class HelpPanel : UserControl
{
    public delegate void ShowHandler();

    public delegate void HideHandler();

    private IContainer components;

    private ImageButton2 btnStart;

    private ImageButton2 btnLast;

    private Label lblCopyMemory;

    private Label lblStep1;

    private AutoHeightLabel lblStep2;

    private AutoHeightLabel lblStep3;

    private HideHandler _lastClickDel;

    private ShowHandler _startClickDel;

    public HelpPanel()
    {
        // The texts are set after InitializeComponent, so they replace any designer text with
        // strings in the current language.
        InitializeComponent();
        this.lblCopyMemory.Text = LocalizedStrings.Text064();
        this.lblStep1.Text = LocalizedStrings.Text062();
        this.lblStep2.Text = LocalizedStrings.Text065();
        this.lblStep3.Text = LocalizedStrings.Text063();
        this.btnLast.Text = LocalizedStrings.Text061();
        this.btnStart.Text = LocalizedStrings.Text060();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
