/*
 * Lets the user type a name beside a list of zones and submit it. The submit button is enabled
 * only while the name box is non-empty, and a click passes the text to the registered
 * TextSubmittedHandlers. SetZones refills the list, empties the name box and, when the zones are
 * locked, disables the name box so nothing can be submitted.
 */
using ConfigTool_Lib.Zone;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class ZonePicker : UserControl
{
	public delegate void TextSubmittedHandler(string text);

	private ZonePicker.TextSubmittedHandler textSubmitted;

	private IContainer components;

	private AutoHeightLabel lbZoneList;

	private ImageButton2 btSubmit;

	private AutoHeightLabel lbTitle;

	private AutoHeightLabel lbName;

	private AutoHeightLabel lbDescription;

	private DarkListBox listZones;

	private DarkTextBox tbName;

	private AutoHeightLabel lbLocked;

	public ZonePicker()
	{
		this.InitializeComponent();
		this.lbTitle.Text = LocalizedStrings.Text055();
		this.lbZoneList.Text = LocalizedStrings.Text059();
		this.lbDescription.Text = LocalizedStrings.Text058();
		this.lbLocked.Text = LocalizedStrings.Text056();
		this.lbName.Text = LocalizedStrings.Text057();
		this.btSubmit.Text = LocalizedStrings.Text054();
		this.btSubmit.DisableButton();
	}

	public void AddSubmitHandler(ZonePicker.TextSubmittedHandler d)
	{
		this.textSubmitted = (ZonePicker.TextSubmittedHandler)Delegate.Combine(this.textSubmitted, d);
	}

	public void RemoveSubmitHandler(ZonePicker.TextSubmittedHandler d)
	{
		this.textSubmitted = (ZonePicker.TextSubmittedHandler)Delegate.Remove(this.textSubmitted, d);
	}

	private void btSubmit_Click(object sender, EventArgs e)
	{
		// Besides the empty-name check, this also skips the call when no handler is registered.
		if (this.tbName.Text != string.Empty && this.textSubmitted != null)
		{
			this.textSubmitted(this.tbName.Text);
		}
	}

	public void SetZones(List<ZoneInfo> zones, bool isLocked)
	{
		this.listZones.Items.Clear();
		this.listZones.Items.AddRange(zones.ToArray());
		// Clearing the text fires tbName_TextChanged only if the text actually changes. The
		// explicit DisableButton call covers a box that was already empty.
		this.tbName.Text = string.Empty;
		this.btSubmit.DisableButton();
		if (isLocked)
		{
			// A disabled, empty name box keeps the submit button disabled for as long as the zones
			// are locked.
			this.tbName.Enabled = false;
			this.lbLocked.Visible = true;
			return;
		}
		this.tbName.Enabled = true;
		this.lbLocked.Visible = false;
	}

	private void tbName_TextChanged(object sender, EventArgs e)
	{
		if (this.tbName.Text != string.Empty)
		{
			this.btSubmit.EnableButton();
			return;
		}
		this.btSubmit.DisableButton();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		new ComponentResourceManager(typeof(ZonePicker));
		this.lbLocked = new AutoHeightLabel();
		this.tbName = new DarkTextBox();
		this.listZones = new DarkListBox();
		this.lbDescription = new AutoHeightLabel();
		this.lbName = new AutoHeightLabel();
		this.lbZoneList = new AutoHeightLabel();
		this.btSubmit = new ImageButton2();
		this.lbTitle = new AutoHeightLabel();
		this.SuspendLayout();
		this.lbLocked.AutoSize = true;
		this.lbLocked.Font = new Font("\u30e1\u30a4\u30ea\u30aa", 16f, FontStyle.Regular, GraphicsUnit.Pixel);
		this.lbLocked.ForeColor = Color.DarkRed;
		this.lbLocked.Location = new Point(62, 348);
		this.lbLocked.Name = ResourceStrings.DecodeString(1055508606);
		this.lbLocked.Size = new Size(100, 19);
		this.lbLocked.TabIndex = 17;
		this.lbLocked.Text = ResourceStrings.DecodeString(1055508606);
		this.lbLocked.Visible = false;
		this.tbName.Location = new Point(339, 192);
		this.tbName.Name = ResourceStrings.DecodeString(1055514208);
		this.tbName.Size = new Size(208, 26);
		this.tbName.TabIndex = 16;
		this.tbName.TextChanged += new EventHandler(this.tbName_TextChanged);
		this.listZones.BorderStyle = BorderStyle.None;
		this.listZones.Font = new Font("\u30e1\u30a4\u30ea\u30aa", 15f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.listZones.FormattingEnabled = true;
		this.listZones.ItemHeight = 17;
		this.listZones.Location = new Point(66, 192);
		this.listZones.Name = ResourceStrings.DecodeString(1055508557);
		this.listZones.Size = new Size(208, 153);
		this.listZones.TabIndex = 15;
		this.lbDescription.Font = new Font("\u30e1\u30a4\u30ea\u30aa", 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.lbDescription.Location = new Point(62, 63);
		this.lbDescription.Name = ResourceStrings.DecodeString(1055513182);
		this.lbDescription.Size = new Size(517, 19);
		this.lbDescription.TabIndex = 14;
		this.lbDescription.Text = ResourceStrings.DecodeString(1055513182);
		this.lbName.AutoSize = true;
		this.lbName.Font = new Font("\u30e1\u30a4\u30ea\u30aa", 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.lbName.Location = new Point(335, 154);
		this.lbName.Name = ResourceStrings.DecodeString(1055514187);
		this.lbName.Size = new Size(100, 19);
		this.lbName.TabIndex = 13;
		this.lbName.Text = ResourceStrings.DecodeString(1055514187);
		this.lbZoneList.AutoSize = true;
		this.lbZoneList.Font = new Font("\u30e1\u30a4\u30ea\u30aa", 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.lbZoneList.Location = new Point(62, 154);
		this.lbZoneList.Name = ResourceStrings.DecodeString(1055508573);
		this.lbZoneList.Size = new Size(72, 19);
		this.lbZoneList.TabIndex = 10;
		this.lbZoneList.Text = ResourceStrings.DecodeString(1055508573);
		this.btSubmit.FlatAppearance.BorderSize = 0;
		this.btSubmit.FlatAppearance.MouseDownBackColor = Color.Transparent;
		this.btSubmit.FlatAppearance.MouseOverBackColor = Color.Transparent;
		this.btSubmit.Font = new Font("\u30e1\u30a4\u30ea\u30aa", 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.btSubmit.Location = new Point(596, 192);
		this.btSubmit.Name = ResourceStrings.DecodeString(1055514064);
		this.btSubmit.Size = new Size(142, 36);
		this.btSubmit.TabIndex = 9;
		this.btSubmit.Text = ResourceStrings.DecodeString(1055514064);
		this.btSubmit.SetToggleMode(false);
		this.btSubmit.SetChecked(false);
		this.btSubmit.Click += new EventHandler(this.btSubmit_Click);
		this.lbTitle.AutoSize = true;
		this.lbTitle.Font = new Font("\u30e1\u30a4\u30ea\u30aa", 24f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.lbTitle.Location = new Point(60, 25);
		this.lbTitle.Name = ResourceStrings.DecodeString(1055513163);
		this.lbTitle.Size = new Size(139, 29);
		this.lbTitle.TabIndex = 8;
		this.lbTitle.Text = ResourceStrings.DecodeString(1055513163);
		base.AutoScaleDimensions = new SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.Controls.Add(this.lbLocked);
		base.Controls.Add(this.tbName);
		base.Controls.Add(this.listZones);
		base.Controls.Add(this.lbDescription);
		base.Controls.Add(this.lbName);
		base.Controls.Add(this.lbZoneList);
		base.Controls.Add(this.btSubmit);
		base.Controls.Add(this.lbTitle);
		base.Location = new Point(3, 2);
		base.Name = ResourceStrings.DecodeString(1055508525);
		base.Size = new Size(839, 552);
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
