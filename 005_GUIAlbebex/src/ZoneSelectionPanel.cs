/*
 * Lets the user pick one ZoneInfo from a list and confirm it with a change button, which passes
 * the chosen zone to every handler registered through AddZoneSelectedHandler. The button starts
 * disabled, is disabled again whenever LoadZones replaces the rows, and is enabled once a row is
 * selected. Handler add and remove use a compare-and-swap retry loop on zoneSelectedHandler.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using ConfigTool_Lib.Zone;


public sealed class ZoneSelectionPanel : UserControl
{

    public delegate void ZoneSelectedHandler(ZoneInfo zone);
    private ZoneSelectedHandler zoneSelectedHandler;
	private IContainer components;

    private AutoHeightLabel lblDescription;
    private AutoHeightLabel lblProfile;
	private ImageButton2 btnChange;
    private AutoHeightLabel lblTitle;
    private DarkListBox lstZones;

    public ZoneSelectionPanel()
    {
        InitializeComponent();
        this.btnChange.DisableButton();
        this.lblTitle.Text = LocalizedStrings.Text100();
        this.lblDescription.Text = LocalizedStrings.Text101();
        this.lblProfile.Text = LocalizedStrings.Text102();
        this.btnChange.Text = LocalizedStrings.Text099();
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
		ComponentResourceManager resources = new ComponentResourceManager(typeof(ZoneSelectionPanel));
        this.lblDescription = new AutoHeightLabel();
        this.lblProfile = new AutoHeightLabel();
        this.btnChange = new ImageButton2();
        this.lblTitle = new AutoHeightLabel();
        this.lstZones = new DarkListBox();
        this.SuspendLayout();
        // 
        // label1
        // 
        this.lblDescription.Font = new System.Drawing.Font("Verdana", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lblDescription.Location = new System.Drawing.Point(62, 63);
        this.lblDescription.Name = "label1";
        this.lblDescription.Size = new System.Drawing.Size(517, 19);
        this.lblDescription.TabIndex = 21;
        this.lblDescription.Text = "label";
        // 
        // label8
        // 
        this.lblProfile.AutoSize = true;
        this.lblProfile.Font = new System.Drawing.Font("Verdana", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lblProfile.Location = new System.Drawing.Point(62, 154);
        this.lblProfile.Name = "label8";
        this.lblProfile.Size = new System.Drawing.Size(72, 19);
        this.lblProfile.TabIndex = 17;
        this.lblProfile.Text = "Profile";
        // 
        // btnChange
        // 
        this.btnChange.FlatAppearance.BorderSize = 0;
        this.btnChange.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
        this.btnChange.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
        this.btnChange.Font = new System.Drawing.Font("Verdana", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.btnChange.Location = new System.Drawing.Point(320, 192);
        this.btnChange.Name = "btnChange";
        this.btnChange.Size = new System.Drawing.Size(142, 36);
        this.btnChange.TabIndex = 16;
        this.btnChange.Text = "btnChange";
        this.btnChange.SetToggleMode(false);
        this.btnChange.SetChecked(false);
        this.btnChange.Click += new System.EventHandler(this.OnChangeClick);
        // 
        // lblTitle
        // 
        this.lblTitle.AutoSize = true;
        this.lblTitle.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lblTitle.Location = new System.Drawing.Point(60, 25);
        this.lblTitle.Name = "lblTitle";
        this.lblTitle.Size = new System.Drawing.Size(139, 29);
        this.lblTitle.TabIndex = 15;
        this.lblTitle.Text = "lblTitle";
        // 
        // LstRevisionCategoryCondition
        // 
        this.lstZones.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.lstZones.Font = new System.Drawing.Font("Verdana", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lstZones.FormattingEnabled = true;
        this.lstZones.ItemHeight = 17;
        this.lstZones.Location = new System.Drawing.Point(66, 192);
        this.lstZones.Name = "LstRevisionCategoryCondition";
        this.lstZones.Size = new System.Drawing.Size(208, 153);
        this.lstZones.TabIndex = 22;
        this.lstZones.SelectedIndexChanged += new System.EventHandler(this.OnZoneSelectedIndexChanged);
        // 
        // BvtModeControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.lstZones);
        this.Controls.Add(this.lblDescription);
        this.Controls.Add(this.lblProfile);
        this.Controls.Add(this.btnChange);
        this.Controls.Add(this.lblTitle);
        this.Location = new System.Drawing.Point(3, 2);
        this.Name = "BvtModeControl";
        this.Size = new System.Drawing.Size(839, 552);
        this.ResumeLayout(false);
        this.PerformLayout();

	}

	/// <summary>
	/// Replaces all rows with the given zones in list order and disables the button, so a row from
	/// the new list must be picked before confirming. An empty list leaves the button disabled, and
	/// a null list throws at ToArray.
	/// </summary>
	public void LoadZones(List<ZoneInfo> zones)
	{
		this.lstZones.Items.Clear();
		this.lstZones.Items.AddRange(zones.ToArray());
		this.btnChange.DisableButton();
	}
    
    public void AddZoneSelectedHandler(ZoneSelectedHandler handler)
    {
        ZoneSelectedHandler current = this.zoneSelectedHandler;
        ZoneSelectedHandler original;
        do
        {
            original = current;
            var combined = (ZoneSelectedHandler)System.Delegate.Combine(original, handler);
            // Retries until no other add or remove has changed zoneSelectedHandler between its
            // read and this swap.
            current = System.Threading.Interlocked.CompareExchange(ref this.zoneSelectedHandler, combined, original);
        } while (current != original);
    }

    public void RemoveZoneSelectedHandler(ZoneSelectedHandler handler)
    {
        ZoneSelectedHandler current = this.zoneSelectedHandler;
        ZoneSelectedHandler original;
        do
        {
            original = current;
            var removed = (ZoneSelectedHandler)System.Delegate.Remove(original, handler);
            current = System.Threading.Interlocked.CompareExchange(ref this.zoneSelectedHandler, removed, original);
        } while (current != original);
    }

    private void OnChangeClick(object sender, EventArgs args)
    {
        // Both checks are needed: with nothing selected there is no zone to send, and with no
        // handler there is nothing to call. The cast holds because LoadZones adds only ZoneInfo
        // items.
        if (lstZones.SelectedIndex != -1 && null != zoneSelectedHandler)
        {
            zoneSelectedHandler((ZoneInfo)this.lstZones.SelectedItem);
        }
    }

    private void OnZoneSelectedIndexChanged(object sender, EventArgs args)
    {
        // A change to -1 leaves the button as it was; only a real selection enables it.
        if (lstZones.SelectedIndex != -1)
        {
            btnChange.EnableButton();
        }
    }
}
