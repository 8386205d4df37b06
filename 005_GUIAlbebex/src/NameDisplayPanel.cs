using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Name view of MainPanel: shows the remote's name in an edit box. The button hands the edited
/// name to the name-changed handlers; MainPanel keeps it for the remote and shows back, through
/// wk(string), the name that was kept.
/// </summary>
public sealed class NameDisplayPanel : UserControl
{
    private IContainer components;
    private Label lbTitle;
    private AutoHeightLabel lbDescription;
    private Label lbName;
    private DarkTextBox txtName;
    private ImageButton2 btnWrite;
    private NameChangedHandler nameChanged;

    public NameDisplayPanel()
    {
        InitializeComponent();

        // Runs after InitializeComponent so these texts replace the designer's.
        lbTitle.Text = LocalizedStrings.Text120();
        lbDescription.Text = LocalizedStrings.Text121();
        lbName.Text = LocalizedStrings.Text123();
        btnWrite.Text = LocalizedStrings.Text122();
    }

    /// <summary>
    /// Adds a name-changed handler. Retries until no other add changed the list between read and
    /// swap, so no subscriber is lost.
    /// </summary>
    public void wk(NameChangedHandler handler)
    {
        NameChangedHandler current;
        NameChangedHandler updated;
        do
        {
            current = nameChanged;
            updated = (NameChangedHandler)Delegate.Combine(current, handler);
        } while (Interlocked.CompareExchange(ref nameChanged, updated, current) != current);
    }

    /// <summary>
    /// Shows a name. Setting it from code raises no name-changed handler; only the button does.
    /// </summary>
    public void wk(string name)
    {
        txtName.Text = name;
    }

    private void btnWrite_Click(object sender, EventArgs e)
    {
        if (nameChanged != null)
        {
            nameChanged(txtName.Text);
        }
    }

    /// <summary>
    /// An empty name cannot be written, as in the program's other name boxes.
    /// </summary>
    private void txtName_TextChanged(object sender, EventArgs e)
    {
        if (txtName.Text != string.Empty)
        {
            btnWrite.EnableButton();
            return;
        }
        btnWrite.DisableButton();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        lbTitle = new Label();
        lbDescription = new AutoHeightLabel();
        lbName = new Label();
        txtName = new DarkTextBox();
        btnWrite = new ImageButton2();
        SuspendLayout();
        // lbTitle
        lbTitle.AutoSize = true;
        lbTitle.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 21.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
        lbTitle.Location = new System.Drawing.Point(60, 25);
        lbTitle.Name = ResourceStrings.DecodeString(1055513163);
        lbTitle.Size = new System.Drawing.Size(126, 27);
        lbTitle.TabIndex = 0;
        // lbDescription
        lbDescription.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
        lbDescription.Location = new System.Drawing.Point(62, 64);
        lbDescription.Name = ResourceStrings.DecodeString(1055513182);
        lbDescription.Size = new System.Drawing.Size(701, 19);
        lbDescription.TabIndex = 1;
        // lbName
        lbName.AutoSize = true;
        lbName.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
        lbName.Location = new System.Drawing.Point(62, 124);
        lbName.Name = ResourceStrings.DecodeString(1055514187);
        lbName.Size = new System.Drawing.Size(83, 19);
        lbName.TabIndex = 2;
        // txtName
        txtName.Location = new System.Drawing.Point(65, 150);
        txtName.Name = ResourceStrings.DecodeString(1055514208);
        txtName.Size = new System.Drawing.Size(334, 24);
        txtName.TabIndex = 3;
        txtName.TextChanged += txtName_TextChanged;
        // btnWrite
        btnWrite.Location = new System.Drawing.Point(431, 144);
        btnWrite.Name = "btnWrite";
        btnWrite.Size = new System.Drawing.Size(142, 36);
        btnWrite.TabIndex = 4;
        btnWrite.SetToggleMode(false);
        btnWrite.SetChecked(false);
        btnWrite.Click += btnWrite_Click;
        // NameDisplayPanel
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(btnWrite);
        Controls.Add(txtName);
        Controls.Add(lbName);
        Controls.Add(lbDescription);
        Controls.Add(lbTitle);
        Name = "NameDisplayPanel";
        Size = new System.Drawing.Size(839, 552);
        ResumeLayout(false);
        PerformLayout();
    }

    public delegate void NameChangedHandler(string name);
}
