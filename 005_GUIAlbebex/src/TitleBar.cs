/*
 * Shows a row of five gray panels, one of which holds a centered label whose text comes from
 * LocalizedStrings.Text021. Clicking that label calls every VoidAction registered through
 * AddClickHandler. Handlers live in one multicast delegate field. Each add or remove is written
 * back only if no other change landed since the field was read.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using ConfigTool_Lib;

public sealed class TitleBar : UserControl
{
    public delegate void VoidAction();

    private VoidAction clickHandler;

    private IContainer components;
    private Panel panel1;
    private Panel panel2;
    private AutoHeightLabel labelInfoText;
    private Panel panel3;
    private Panel panel5;
    private Panel panel4;
    public TitleBar()
    {
        // Must come first, because labelInfoText is null until InitializeComponent creates it;
        // this line then replaces the placeholder text set there.
        InitializeComponent();
        labelInfoText.Text = LocalizedStrings.Text021();
    }
    
    public void AddClickHandler(VoidAction handler)
    {
        VoidAction current = this.clickHandler;
        VoidAction original;
        do
        {
            original = current;
            var combined = (VoidAction) System.Delegate.Combine(original, handler);
            // CompareExchange writes combined only if the field still holds original; otherwise it
            // returns the newer value and the loop rebuilds from that. Combining with a null
            // original yields just handler.
            current = System.Threading.Interlocked.CompareExchange(ref this.clickHandler, combined, original);
        } while (current != original);
    }
    

    public void RemoveClickHandler(VoidAction handler)
    {
        VoidAction current = this.clickHandler;
        VoidAction original;
        do
        {
            original = current;
            // Remove returns original unchanged when handler is not in the list, so the loop ends
            // after one pass. It returns null once the last handler is gone, which OnInfoTextClick
            // treats as no handlers.
            var removed = (VoidAction) System.Delegate.Remove(original, handler);
            current = System.Threading.Interlocked.CompareExchange(ref this.clickHandler, removed, original);
        } while (current != original);
    }
    

    private void OnInfoTextClick(object sender, EventArgs args)
    {
        if (null != clickHandler)
        {
            clickHandler();
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (null != components))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    
    private void InitializeComponent()
    {
        this.panel1 = new System.Windows.Forms.Panel();
        this.panel2 = new System.Windows.Forms.Panel();
        this.panel3 = new System.Windows.Forms.Panel();
        this.panel5 = new System.Windows.Forms.Panel();
        this.panel4 = new System.Windows.Forms.Panel();
        this.labelInfoText = new AutoHeightLabel();
        this.panel2.SuspendLayout();
        this.SuspendLayout();
        // 
        // panel1
        // 
        this.panel1.BackColor = System.Drawing.Color.DimGray;
        this.panel1.Location = new System.Drawing.Point(7, 4);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(32, 25);
        this.panel1.TabIndex = 0;
        // 
        // panel2
        // 
        this.panel2.BackColor = System.Drawing.Color.DimGray;
        this.panel2.Controls.Add(this.labelInfoText);
        this.panel2.Location = new System.Drawing.Point(50, 4);
        this.panel2.Name = "panel2";
        this.panel2.Size = new System.Drawing.Size(234, 26);
        this.panel2.TabIndex = 1;
        // 
        // panel3
        // 
        this.panel3.BackColor = System.Drawing.Color.DimGray;
        this.panel3.Location = new System.Drawing.Point(305, 4);
        this.panel3.Name = "panel3";
        this.panel3.Size = new System.Drawing.Size(208, 26);
        this.panel3.TabIndex = 2;
        // 
        // panel5
        // 
        this.panel5.BackColor = System.Drawing.Color.DimGray;
        this.panel5.Location = new System.Drawing.Point(539, 4);
        this.panel5.Name = "panel5";
        this.panel5.Size = new System.Drawing.Size(50, 26);
        this.panel5.TabIndex = 3;
        // 
        // panel4
        // 
        this.panel4.BackColor = System.Drawing.Color.DimGray;
        this.panel4.Location = new System.Drawing.Point(608, 4);
        this.panel4.Name = "panel4";
        this.panel4.Size = new System.Drawing.Size(65, 26);
        this.panel4.TabIndex = 4;
        // 
        // labelInfoText
        // 
        this.labelInfoText.BackColor = System.Drawing.Color.DimGray;
        this.labelInfoText.Font = new System.Drawing.Font("Verdana", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.labelInfoText.ForeColor = System.Drawing.Color.White;
        this.labelInfoText.Location = new System.Drawing.Point(3, 4);
        this.labelInfoText.Name = "labelInfoText";
        this.labelInfoText.Size = new System.Drawing.Size(228, 19);
        this.labelInfoText.TabIndex = 0;
        this.labelInfoText.Text = "labelInfoText";
        this.labelInfoText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.labelInfoText.Click += new System.EventHandler(this.OnInfoTextClick);
        // 
        // MainTopPanel
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.Gray;
        this.Controls.Add(this.panel4);
        this.Controls.Add(this.panel5);
        this.Controls.Add(this.panel3);
        this.Controls.Add(this.panel2);
        this.Controls.Add(this.panel1);
        this.Name = "MainTopPanel";
        this.Size = new System.Drawing.Size(690, 32);
        this.panel2.ResumeLayout(false);
        this.ResumeLayout(false);

    }
}
