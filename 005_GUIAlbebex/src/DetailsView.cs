/*
 * A WinForms user control that shows a title, a version line, three caption and value label pairs
 * on a grey panel, and a Next button. The constructor builds the controls and then sets the
 * captions. SetValues fills the three value labels. A click on the button invokes the handlers
 * that were registered through AddPressed and RemovePressed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

public sealed class DetailsView : UserControl {
    private IContainer components;
    private ImageButton2 btnNext;
    private Panel panelTxt;
    private Label lbvalveIDV;
    private Label lbdispensorIDV;
    private Label lbInfoIDV;
    private Label lbValveV;
    private Label lbdispensorV;
    private Label lbInfoV;
    private Label lbTitle;
    private AutoHeightLabel lbeVersion;
    /// <summary>
    /// Holds the combined list of subscribers, and is null when there are none.
    /// </summary>
    private ActionHandler pressed;

    public DetailsView() {
        InitializeComponent();

        // These assignments run after InitializeComponent, so they replace the text that the
        // designer code set.
        lbTitle.Text = LocalizedStrings.Text210();
        lbeVersion.Text = ResourceStrings.DecodeString(1055508119);
        lbdispensorV.Text = LocalizedStrings.Text209();
        lbValveV.Text = LocalizedStrings.Text211();
        lbInfoV.Text = LocalizedStrings.Text212();
        btnNext.Text = LocalizedStrings.Text208();
    }

    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(DetailsView));
        btnNext = new ImageButton2();
        panelTxt = new Panel();
        lbvalveIDV = new Label();
        lbdispensorIDV = new Label();
        lbInfoIDV = new Label();
        lbValveV = new Label();
        lbdispensorV = new Label();
        lbInfoV = new Label();
        lbTitle = new Label();
        lbeVersion = new AutoHeightLabel();
        panelTxt.SuspendLayout();
        SuspendLayout();
        // btnNext
        btnNext.FlatAppearance.BorderSize = 0;
        btnNext.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
        btnNext.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
        btnNext.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        btnNext.Location = new System.Drawing.Point(431, 188);
        btnNext.Name = ResourceStrings.DecodeString(1055512858);
        btnNext.Size = new System.Drawing.Size(142, 36);
        btnNext.TabIndex = 0;
        btnNext.Text = ResourceStrings.DecodeString(1055512858);
        btnNext.SetToggleMode(false);
        btnNext.SetChecked(false);
        btnNext.Click += btnNext_Click;
        // panelTxt
        panelTxt.BackColor = System.Drawing.Color.DimGray;
        panelTxt.Controls.Add(lbvalveIDV);
        panelTxt.Controls.Add(lbdispensorIDV);
        panelTxt.Controls.Add(lbInfoIDV);
        panelTxt.Controls.Add(lbValveV);
        panelTxt.Controls.Add(lbdispensorV);
        panelTxt.Controls.Add(lbInfoV);
        panelTxt.Location = new System.Drawing.Point(65, 188);
        panelTxt.Name = ResourceStrings.DecodeString(1055514574);
        panelTxt.Size = new System.Drawing.Size(334, 181);
        panelTxt.TabIndex = 7;
        // lbvalveIDV
        lbvalveIDV.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
        lbvalveIDV.ForeColor = System.Drawing.Color.White;
        lbvalveIDV.Location = new System.Drawing.Point(155, 129);
        lbvalveIDV.Name = ResourceStrings.DecodeString(1055508325);
        lbvalveIDV.Size = new System.Drawing.Size(168, 19);
        lbvalveIDV.TabIndex = 5;
        lbvalveIDV.Text = ResourceStrings.DecodeString(1055508325);
        // lbdispensorIDV
        lbdispensorIDV.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
        lbdispensorIDV.ForeColor = System.Drawing.Color.White;
        lbdispensorIDV.Location = new System.Drawing.Point(155, 78);
        lbdispensorIDV.Name = ResourceStrings.DecodeString(1055508291);
        lbdispensorIDV.Size = new System.Drawing.Size(168, 19);
        lbdispensorIDV.TabIndex = 4;
        lbdispensorIDV.Text = ResourceStrings.DecodeString(1055508291);
        // lbInfoIDV
        lbInfoIDV.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
        lbInfoIDV.ForeColor = System.Drawing.Color.White;
        lbInfoIDV.Location = new System.Drawing.Point(155, 26);
        lbInfoIDV.Name = ResourceStrings.DecodeString(1055508317);
        lbInfoIDV.Size = new System.Drawing.Size(168, 19);
        lbInfoIDV.TabIndex = 3;
        lbInfoIDV.Text = ResourceStrings.DecodeString(1055508317);
        // lbValveV
        lbValveV.AutoSize = true;
        lbValveV.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
        lbValveV.ForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
        lbValveV.Location = new System.Drawing.Point(9, 129);
        lbValveV.Name = ResourceStrings.DecodeString(1055508278);
        lbValveV.Size = new System.Drawing.Size(122, 19);
        lbValveV.TabIndex = 2;
        lbValveV.Text = ResourceStrings.DecodeString(1055508278);
        // lbdispensorV
        lbdispensorV.AutoSize = true;
        lbdispensorV.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
        lbdispensorV.ForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
        lbdispensorV.Location = new System.Drawing.Point(9, 78);
        lbdispensorV.Name = ResourceStrings.DecodeString(1055508232);
        lbdispensorV.Size = new System.Drawing.Size(141, 19);
        lbdispensorV.TabIndex = 1;
        lbdispensorV.Text = ResourceStrings.DecodeString(1055508232);
        // lbInfoV
        lbInfoV.AutoSize = true;
        lbInfoV.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
        lbInfoV.ForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
        lbInfoV.Location = new System.Drawing.Point(6, 26);
        lbInfoV.Name = ResourceStrings.DecodeString(1055508454);
        lbInfoV.Size = new System.Drawing.Size(83, 19);
        lbInfoV.TabIndex = 0;
        lbInfoV.Text = ResourceStrings.DecodeString(1055508454);
        // lbTitle
        lbTitle.AutoSize = true;
        lbTitle.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 21.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
        lbTitle.Location = new System.Drawing.Point(60, 25);
        lbTitle.Name = ResourceStrings.DecodeString(1055513163);
        lbTitle.Size = new System.Drawing.Size(126, 27);
        lbTitle.TabIndex = 10;
        lbTitle.Text = ResourceStrings.DecodeString(1055513163);
        // lbeVersion
        lbeVersion.Font = new System.Drawing.Font(ResourceStrings.DecodeString(1055511794), 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
        lbeVersion.Location = new System.Drawing.Point(61, 155);
        lbeVersion.Name = ResourceStrings.DecodeString(1055514313);
        lbeVersion.Size = new System.Drawing.Size(244, 19);
        lbeVersion.TabIndex = 12;
        lbeVersion.Text = ResourceStrings.DecodeString(1055514313);
        // DetailsView
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(lbeVersion);
        Controls.Add(lbTitle);
        Controls.Add(panelTxt);
        Controls.Add(btnNext);
        Name = ResourceStrings.DecodeString(1055508471);
        Size = new System.Drawing.Size(839, 552);
        panelTxt.ResumeLayout(false);
        panelTxt.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }

    #region Events
    public void AddPressed(ActionHandler handler) {
        ActionHandler current;
        ActionHandler updated;
        // If another thread changes pressed between the read and the swap, CompareExchange fails
        // and the loop rebuilds from the newer value, so no subscription is lost.
        do {
            current = pressed;
            updated = (ActionHandler)Delegate.Combine(current, handler);
        } while (Interlocked.CompareExchange(ref pressed, updated, current) != current);
    }
    public void RemovePressed(ActionHandler handler) {
        ActionHandler current;
        ActionHandler updated;
        do {
            current = pressed;
            // Removing a handler that is not in the list leaves it unchanged, and removing the
            // last one sets pressed back to null.
            updated = (ActionHandler)Delegate.Remove(current, handler);
        } while (Interlocked.CompareExchange(ref pressed, updated, current) != current);
    }

    /// <summary>
    /// With no subscribers, a click does nothing.
    /// </summary>
    private void btnNext_Click(object sender, EventArgs e) {
        // Invoke any subscribers
        if (pressed != null)
            pressed();
    }

    /// <summary>
    /// The project name goes to the top value label, beside the Info caption.
    /// </summary>
    public void SetValues(string projectName, string dispenserVer, string valveVer) {
        lbdispensorIDV.Text = dispenserVer;
        lbInfoIDV.Text = projectName;
        lbvalveIDV.Text = valveVer;
    }
    #endregion

    public delegate void ActionHandler();
}
