/*
 * Collects callbacks for the panel's two buttons and raises them on click: the add methods merge
 * each new handler into a shared delegate field without locking, and the click handlers that
 * InitializeComponent wires call that field.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

public sealed partial class HelpPanel
{
    public void AddShowHandler(ShowHandler handler)
    {
        ShowHandler current = _startClickDel;
        ShowHandler original;
        do
        {
            original = current;
            ShowHandler combined = (ShowHandler)Delegate.Combine(original, handler);
            // The merged list is stored only if the field still holds the list it was built from;
            // otherwise the loop retries with the newer one, so concurrent adds are not lost.
            current = Interlocked.CompareExchange(ref _startClickDel, combined, original);
        }
        while (current != original);
    }

    public void AddHideHandler(HideHandler handler)
    {
        HideHandler current = _lastClickDel;
        HideHandler original;
        do
        {
            original = current;
            HideHandler combined = (HideHandler)Delegate.Combine(original, handler);
            current = Interlocked.CompareExchange(ref _lastClickDel, combined, original);
        }
        while (current != original);
    }

    private void OnStartClick(object sender, EventArgs e)
    {
        // With no handler added the field is null and the click does nothing.
        if (_startClickDel != null)
        {
            _startClickDel();
        }
    }

    private void OnLastClick(object sender, EventArgs e)
    {
        if (_lastClickDel != null)
        {
            _lastClickDel();
        }
    }

    /// <summary>
    /// Title and three steps above the two buttons, in the 839 x 552 content area of a page.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.lblCopyMemory = new Label();
        this.lblStep1 = new Label();
        this.lblStep2 = new AutoHeightLabel();
        this.lblStep3 = new AutoHeightLabel();
        this.btnStart = new ImageButton2();
        this.btnLast = new ImageButton2();
        this.SuspendLayout();
        // 
        // lblCopyMemory
        // 
        this.lblCopyMemory.AutoSize = true;
        this.lblCopyMemory.Font = new Font(ResourceStrings.DecodeString(1055511794), 21.75F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
        this.lblCopyMemory.Location = new Point(60, 25);
        this.lblCopyMemory.Name = "lblCopyMemory";
        this.lblCopyMemory.Size = new Size(126, 27);
        this.lblCopyMemory.TabIndex = 0;
        // 
        // lblStep1
        // 
        this.lblStep1.AutoSize = true;
        this.lblStep1.Font = new Font(ResourceStrings.DecodeString(1055511794), 15.75F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
        this.lblStep1.Location = new Point(62, 64);
        this.lblStep1.Name = "lblStep1";
        this.lblStep1.Size = new Size(56, 19);
        this.lblStep1.TabIndex = 1;
        // 
        // lblStep2
        // 
        this.lblStep2.Font = new Font(ResourceStrings.DecodeString(1055511794), 15.75F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
        this.lblStep2.Location = new Point(62, 94);
        this.lblStep2.Name = "lblStep2";
        this.lblStep2.Size = new Size(701, 19);
        this.lblStep2.TabIndex = 2;
        // 
        // lblStep3
        // 
        this.lblStep3.Font = new Font(ResourceStrings.DecodeString(1055511794), 15.75F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
        this.lblStep3.Location = new Point(62, 124);
        this.lblStep3.Name = "lblStep3";
        this.lblStep3.Size = new Size(701, 19);
        this.lblStep3.TabIndex = 3;
        // 
        // btnStart
        // 
        this.btnStart.Location = new Point(65, 171);
        this.btnStart.Name = "btnStart";
        this.btnStart.Size = new Size(142, 36);
        this.btnStart.TabIndex = 4;
        this.btnStart.Click += new EventHandler(this.OnStartClick);
        // 
        // btnLast
        // 
        this.btnLast.Location = new Point(232, 171);
        this.btnLast.Name = "btnLast";
        this.btnLast.Size = new Size(142, 36);
        this.btnLast.TabIndex = 5;
        this.btnLast.Click += new EventHandler(this.OnLastClick);
        // 
        // HelpPanel
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.btnLast);
        this.Controls.Add(this.btnStart);
        this.Controls.Add(this.lblStep3);
        this.Controls.Add(this.lblStep2);
        this.Controls.Add(this.lblStep1);
        this.Controls.Add(this.lblCopyMemory);
        this.Location = new Point(3, 2);
        this.Name = "HelpPanel";
        this.Size = new Size(839, 552);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
