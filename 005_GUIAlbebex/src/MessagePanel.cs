using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Message view of MainPanel: tells the user to attach the remote and offers a refresh button.
/// The button raises the refresh callbacks; MainPanel passes them on as its state-changed event,
/// on which MainForm reads the remote again.
/// </summary>
public sealed class MessagePanel : UserControl
{
    private IContainer components;
    private AutoHeightLabel lbMessage;
    private ImageButton2 btnRefresh;
    private RefreshCallback refreshCallback;

    public MessagePanel()
    {
        InitializeComponent();

        // Runs after InitializeComponent so these texts replace the designer's.
        lbMessage.Text = LocalizedStrings.Text213();
        btnRefresh.Text = LocalizedStrings.Text214();
    }

    /// <summary>
    /// Retries until no other add changed the list between read and swap, so no subscriber is
    /// lost.
    /// </summary>
    public void AddRefreshCallback(RefreshCallback callback)
    {
        RefreshCallback current;
        RefreshCallback updated;
        do
        {
            current = refreshCallback;
            updated = (RefreshCallback)Delegate.Combine(current, callback);
        } while (Interlocked.CompareExchange(ref refreshCallback, updated, current) != current);
    }

    private void btnRefresh_Click(object sender, EventArgs e)
    {
        if (refreshCallback != null)
        {
            refreshCallback();
        }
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
        lbMessage = new AutoHeightLabel();
        btnRefresh = new ImageButton2();
        SuspendLayout();
        // lbMessage
        lbMessage.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
        lbMessage.Location = new System.Drawing.Point(62, 64);
        lbMessage.Name = "lbMessage";
        lbMessage.Size = new System.Drawing.Size(701, 19);
        lbMessage.TabIndex = 0;
        // btnRefresh
        btnRefresh.Location = new System.Drawing.Point(65, 111);
        btnRefresh.Name = "btnRefresh";
        btnRefresh.Size = new System.Drawing.Size(142, 36);
        btnRefresh.TabIndex = 1;
        btnRefresh.SetToggleMode(false);
        btnRefresh.SetChecked(false);
        btnRefresh.Click += btnRefresh_Click;
        // MessagePanel
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(btnRefresh);
        Controls.Add(lbMessage);
        Name = "MessagePanel";
        Size = new System.Drawing.Size(839, 552);
        ResumeLayout(false);
        PerformLayout();
    }

    public delegate void RefreshCallback();
}
