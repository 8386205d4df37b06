/*
 * Panel whose only constructor is private, so instances are made inside the class. It starts
 * hidden, reports a DialogResult plus a value through ResultCallback, and keeps its visibility
 * listener in a static field shared by all instances.
 */
using System;
using System.Threading;
using System.Windows.Forms;

public sealed partial class InfoPanel : UserControl
{
    private static StateCallback _loadingChangeEventHandler = null;
    private ResultCallback _loadedControlDel;
    private Object _value;
    private Control _parentControl = null;
    private Control _childControl = null;
    private System.Windows.Forms.Timer _timer1;

    private InfoPanel()
    {
        InitializeComponent();
        btnFirst.Text = LocalizedStrings.Text215();
        btnSecond.Text = LocalizedStrings.Text216();
        this.Visible = false;
    }

    public delegate void ResultCallback(DialogResult dr, Object value);

    public delegate void StateCallback(bool visible);
}
