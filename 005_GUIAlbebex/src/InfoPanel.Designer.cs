using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

partial class InfoPanel
{
    private IContainer components;

    private AutoHeightLabel lblLoading;

    private ImageButton2 btnFirst;

    private ImageButton2 btnSecond;

    private ImageButton2 btnThird;

    private static InfoPanel _instance = null;

    protected override void Dispose(bool disposing)

    {

        if (disposing && (components != null))

        {

            components.Dispose();

        }

        base.Dispose(disposing);

    }

}
