/*
 * Vertical menu of five image buttons and a logo. It reports a chosen entry as a MenuItem through
 * MenuSelectedHandler and also listens to InfoPanel's loading state.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

public sealed partial class SideMenu : UserControl
{

    public delegate void MenuSelectedHandler(MenuItem button);

    public enum MenuItem
    {
        MenuButton1 = 0,
        MenuButton2 = 1,
        MenuButton3 = 2,
        MenuButton4 = 3,
        MenuButton5 = 4,
    }

    private IContainer components;

    private ImageButton button1;
    private ImageButton button2;
    private ImageButton button3;
    private ImageButton button4;
    private ImageButton button5;
    private PictureBox picBoxLogo;
    private MenuSelectedHandler _menuButtonClickDel;

    public SideMenu()
    {
        InitializeComponent();

        this.BackColor = System.Drawing.Color.DimGray;

        // RegisterLoadingChange is called on the InfoPanel type itself, so it works before any
        // InfoPanel instance exists.
        InfoPanel.RegisterLoadingChange(new InfoPanel.StateCallback(OnLoadingChange));
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Browsable(false) hides BackColor from the designer's property grid, and the Hidden setting
    /// keeps the designer from writing a value into generated code, so the DimGray set in the
    /// constructor isn't replaced by a stored color.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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
}
