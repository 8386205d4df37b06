/*
 * Shows a title, description and optional message above confirm and cancel buttons, and forwards
 * each button click to callers through a parameterless delegate list. Confirm stays disabled until
 * ShowMessage receives a non-empty message. Subscribers are added and removed with the Add and
 * Remove methods and run in the order they were added.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

public sealed class ConfirmationPanel : UserControl
{
	/// <summary>
	/// Confirm subscribers held as one multicast delegate, null when there are none.
	/// </summary>
	private ConfirmationPanel.ConfirmHandler confirmHandler;

	private ConfirmationPanel.CancelHandler cancelHandler;

	private IContainer components;

	private ImageButton2 confirmButton;

	private AutoHeightLabel titleLabel;

	private AutoHeightLabel descriptionLabel;

	private ImageButton2 cancelButton;

	private AutoHeightLabel messageLabel;

	private Panel iconPanel;

	public ConfirmationPanel()
	{
		this.InitializeComponent();
		this.titleLabel.Text = LocalizedStrings.Text201();
		this.descriptionLabel.Text = LocalizedStrings.Text202();
		this.confirmButton.Text = LocalizedStrings.Text198();
		this.cancelButton.Text = LocalizedStrings.Text199();
		// Starts disabled; in the shown code only ShowMessage enables it.
		this.confirmButton.DisableButton();
	}

	public void HideIcon()
	{
		this.iconPanel.Visible = false;
	}

	public void ShowIcon()
	{
		this.iconPanel.Visible = true;
	}

	public void ShowMessage(string message)
	{
		// A non-empty message enables confirm and shows a localized prefix, a separator and the
		// message. An empty one disables confirm and clears the label, which resets the panel.
		if (message != string.Empty)
		{
			this.confirmButton.EnableButton();
			this.messageLabel.Text = LocalizedStrings.Text200() + ResourceStrings.DecodeString(1055511015) + message;
			return;
		}
		this.confirmButton.DisableButton();
		this.messageLabel.Text = string.Empty;
	}

	public void AddConfirmHandler(ConfirmationPanel.ConfirmHandler handler)
	{
		// Combine onto a snapshot and store the result only if the field still holds that
		// snapshot; otherwise CompareExchange returns the newer value and the loop retries with
		// it, so concurrent adds and removes are not lost. The other three Add and Remove methods
		// repeat this loop.
		ConfirmationPanel.ConfirmHandler current = this.confirmHandler;
		ConfirmationPanel.ConfirmHandler snapshot;
		do
		{
			snapshot = current;
			current = System.Threading.Interlocked.CompareExchange<ConfirmationPanel.ConfirmHandler>(ref this.confirmHandler, (ConfirmationPanel.ConfirmHandler)System.Delegate.Combine(snapshot, handler), snapshot);
		}
		while (current != snapshot);
	}

	/// <summary>
	/// Removing a handler that was never added leaves the list unchanged.
	/// </summary>
	public void RemoveConfirmHandler(ConfirmationPanel.ConfirmHandler handler)
	{
		ConfirmationPanel.ConfirmHandler current = this.confirmHandler;
		ConfirmationPanel.ConfirmHandler snapshot;
		do
		{
			snapshot = current;
			current = System.Threading.Interlocked.CompareExchange<ConfirmationPanel.ConfirmHandler>(ref this.confirmHandler, (ConfirmationPanel.ConfirmHandler)System.Delegate.Remove(snapshot, handler), snapshot);
		}
		while (current != snapshot);
	}

	private void OnConfirmButtonClick(object sender, EventArgs e)
	{
		// With no subscribers the click does nothing.
		if (this.confirmHandler != null)
		{
			this.confirmHandler();
		}
	}

	public void AddCancelHandler(ConfirmationPanel.CancelHandler handler)
	{
		ConfirmationPanel.CancelHandler current = this.cancelHandler;
		ConfirmationPanel.CancelHandler snapshot;
		do
		{
			snapshot = current;
			current = System.Threading.Interlocked.CompareExchange<ConfirmationPanel.CancelHandler>(ref this.cancelHandler, (ConfirmationPanel.CancelHandler)System.Delegate.Combine(snapshot, handler), snapshot);
		}
		while (current != snapshot);
	}

	public void RemoveCancelHandler(ConfirmationPanel.CancelHandler handler)
	{
		ConfirmationPanel.CancelHandler current = this.cancelHandler;
		ConfirmationPanel.CancelHandler snapshot;
		do
		{
			snapshot = current;
			current = System.Threading.Interlocked.CompareExchange<ConfirmationPanel.CancelHandler>(ref this.cancelHandler, (ConfirmationPanel.CancelHandler)System.Delegate.Remove(snapshot, handler), snapshot);
		}
		while (current != snapshot);
	}

	private void OnCancelButtonClick(object sender, EventArgs e)
	{
		if (this.cancelHandler != null)
		{
			this.cancelHandler();
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Wires the two buttons' Click events to OnConfirmButtonClick and OnCancelButtonClick; the
	/// icon starts hidden until ShowIcon is called.
	/// </summary>
	private void InitializeComponent()
	{
		this.messageLabel = new AutoHeightLabel();
		this.descriptionLabel = new AutoHeightLabel();
		this.titleLabel = new AutoHeightLabel();
		this.iconPanel = new Panel();
		this.cancelButton = new ImageButton2();
		this.confirmButton = new ImageButton2();
		base.SuspendLayout();
		this.messageLabel.AutoSize = true;
		this.messageLabel.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.messageLabel.Location = new Point(62, 164);
		this.messageLabel.Name = ResourceStrings.DecodeString(1055513589);
		this.messageLabel.Size = new Size(56, 19);
		this.messageLabel.TabIndex = 6;
		this.messageLabel.Text = ResourceStrings.DecodeString(1055513589);
		this.descriptionLabel.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.descriptionLabel.Location = new Point(62, 64);
		this.descriptionLabel.Name = ResourceStrings.DecodeString(1055513540);
		this.descriptionLabel.Size = new Size(701, 19);
		this.descriptionLabel.TabIndex = 2;
		this.descriptionLabel.Text = ResourceStrings.DecodeString(1055513540);
		this.titleLabel.Font = new Font(ResourceStrings.DecodeString(1055511794), 22f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.titleLabel.Location = new Point(60, 25);
		this.titleLabel.Name = ResourceStrings.DecodeString(1055513163);
		this.titleLabel.Size = new Size(762, 27);
		this.titleLabel.TabIndex = 1;
		this.titleLabel.Text = ResourceStrings.DecodeString(1055513163);
		this.iconPanel.BackgroundImage = ImageResources.BitmapResource34();
		this.iconPanel.BackgroundImageLayout = ImageLayout.Stretch;
		this.iconPanel.Location = new Point(380, 114);
		this.iconPanel.Name = ResourceStrings.DecodeString(1055513559);
		this.iconPanel.Size = new Size(30, 28);
		this.iconPanel.TabIndex = 8;
		this.iconPanel.Visible = false;
		this.cancelButton.FlatAppearance.BorderSize = 0;
		this.cancelButton.FlatAppearance.MouseDownBackColor = Color.Transparent;
		this.cancelButton.FlatAppearance.MouseOverBackColor = Color.Transparent;
		this.cancelButton.Font = new Font(ResourceStrings.DecodeString(1055511794), 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.cancelButton.ForeColor = Color.White;
		this.cancelButton.Location = new Point(232, 111);
		this.cancelButton.Name = ResourceStrings.DecodeString(1055513512);
		this.cancelButton.Size = new Size(142, 36);
		this.cancelButton.TabIndex = 3;
		this.cancelButton.Text = ResourceStrings.DecodeString(1055513512);
		this.cancelButton.SetToggleMode(false);
		this.cancelButton.SetChecked(false);
		this.cancelButton.Click += new EventHandler(this.OnCancelButtonClick);
		this.confirmButton.FlatAppearance.BorderSize = 0;
		this.confirmButton.FlatAppearance.MouseDownBackColor = Color.Transparent;
		this.confirmButton.FlatAppearance.MouseOverBackColor = Color.Transparent;
		this.confirmButton.Font = new Font(ResourceStrings.DecodeString(1055511794), 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.confirmButton.ForeColor = Color.White;
		this.confirmButton.Location = new Point(65, 111);
		this.confirmButton.Name = ResourceStrings.DecodeString(1055513529);
		this.confirmButton.Size = new Size(142, 36);
		this.confirmButton.TabIndex = 0;
		this.confirmButton.Text = ResourceStrings.DecodeString(1055513529);
		this.confirmButton.SetToggleMode(false);
		this.confirmButton.SetChecked(false);
		this.confirmButton.Click += new EventHandler(this.OnConfirmButtonClick);
		base.AutoScaleDimensions = new SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.Controls.Add(this.iconPanel);
		base.Controls.Add(this.messageLabel);
		base.Controls.Add(this.cancelButton);
		base.Controls.Add(this.descriptionLabel);
		base.Controls.Add(this.titleLabel);
		base.Controls.Add(this.confirmButton);
		base.Location = new Point(3, 2);
		base.Name = ResourceStrings.DecodeString(1055513480);
		base.Size = new Size(839, 552);
		base.ResumeLayout(false);
		base.PerformLayout();
	}

	public delegate void ConfirmHandler();

	public delegate void CancelHandler();
}
