/*
 * Supplies custom Windows Forms controls: a progress bar painted with a vertical gradient, two
 * image-skinned buttons, and a six-button tab strip. ImageButton2 swaps its background image on
 * hover, press and release, and can instead act as a toggle. ModeImageButton picks one of four
 * images from a mode and a selected flag. TabBar lays out six ModeImageButtons, reports clicks to
 * subscribers through a delegate, and disables every tab while InfoPanel reports a loading state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

public sealed class GradientProgressBar : ProgressBar
{
	public GradientProgressBar()
	{
		SetStyle(ControlStyles.UserPaint, true);
	}

	/// <summary>
	/// Left empty so the background is never erased before OnPaint, which covers the whole client
	/// area itself; this avoids flicker.
	/// </summary>
	protected override void OnPaintBackground(PaintEventArgs e)
	{
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		// Drawing goes to an offscreen bitmap that is copied to the screen in one call, so the
		// frame never shows half drawn.
		using (var image = new Bitmap(Width, Height))
		{
			using (var graphics = Graphics.FromImage(image))
			{
				var requiredRegion = new Rectangle(0, 0, Width, Height);
				if (ProgressBarRenderer.IsSupported)
				{
					ProgressBarRenderer.DrawHorizontalBar(graphics, requiredRegion);
				}
				// Shrinks the rectangle by 2 on every side. For a 200x20 bar this gives X=2, Y=2,
				// 196x16, matching the offset used in FillRectangle below.
				requiredRegion.Inflate(new Size(-2, -2));
				// Scales the inner width by Value/Maximum. With an inner width of 196, Value 50
				// and Maximum 100, the filled width is 98.
				requiredRegion.Width = (int)(requiredRegion.Width * (Value / (double)Maximum));
				// At Value 0 the width would be 0, and LinearGradientBrush rejects an empty
				// rectangle, so a 1-pixel sliver is drawn instead.
				if (requiredRegion.Width == 0)
				{
					requiredRegion.Width = 1;
				}
				using (var brush = new System.Drawing.Drawing2D.LinearGradientBrush(requiredRegion, System.Drawing.Color.White, System.Drawing.Color.FromArgb(48, 165, 240), System.Drawing.Drawing2D.LinearGradientMode.Vertical))
				{
					graphics.FillRectangle(brush, 2, 2, requiredRegion.Width, requiredRegion.Height);
				}
				e.Graphics.DrawImage(image, 0, 0);
			}
		}
	}
}

/// <summary>
/// Flat, image-skinned button with optional toggle behaviour. buttonEnabled is a separate flag from
/// Control.Enabled, and only the methods below read it.
/// </summary>
public sealed class ImageButton2 : Button
{
	public ImageButton2()
	{
		InitializeComponent();
		BackColor = System.Drawing.Color.Transparent;
		BackgroundImage = ImageResources.BitmapResource39();
		BackgroundImageLayout = ImageLayout.Stretch;
		FlatAppearance.BorderSize = 0;
		FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
		FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
		FlatStyle = FlatStyle.Flat;
		// Font family and Name/Text come from ResourceStrings lookups by numeric key.
		Font = new Font(ResourceStrings.DecodeString(1055511794), 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
		ForeColor = System.Drawing.Color.White;
		Name = ResourceStrings.DecodeString(1055518441);
		Size = new System.Drawing.Size(142, 36);
		Text = ResourceStrings.DecodeString(1055518441);
		UseVisualStyleBackColor = false;
		buttonEnabled = true;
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
		components = new Container();
	}

	public void EnableButton()
	{
		buttonEnabled = true;
		BackgroundImage = ImageResources.BitmapResource39();
		ForeColor = System.Drawing.Color.White;
	}

	public void DisableButton()
	{
		buttonEnabled = false;
		BackgroundImage = ImageResources.BitmapResource39();
		ForeColor = System.Drawing.Color.FromArgb(185, 185, 185);
	}

	/// <summary>
	/// When buttonEnabled is false the Click event is swallowed entirely. In toggle mode the
	/// checked state flips before base.OnClick, so Click handlers already see the new state.
	/// </summary>
	protected override void OnClick(EventArgs e)
	{
		if (buttonEnabled)
		{
			if (toggleMode)
			{
				SetChecked(!isChecked);
			}
			base.OnClick(e);
		}
	}

	/// <summary>
	/// Hover, press and release images apply only to non-toggle buttons; in toggle mode the image
	/// reflects only the checked state set by SetChecked.
	/// </summary>
	protected override void OnMouseEnter(EventArgs e)
	{
		if (buttonEnabled && !toggleMode)
		{
			BackgroundImage = ImageResources.BitmapResource38();
		}
		base.OnMouseEnter(e);
	}

	protected override void OnMouseLeave(EventArgs e)
	{
		if (buttonEnabled && !toggleMode)
		{
			BackgroundImage = ImageResources.BitmapResource39();
		}
		base.OnMouseLeave(e);
	}

	protected override void OnMouseDown(MouseEventArgs e)
	{
		if (buttonEnabled && !toggleMode)
		{
			BackgroundImage = ImageResources.BitmapResource37();
		}
		base.OnMouseDown(e);
	}

	protected override void OnMouseUp(MouseEventArgs e)
	{
		if (buttonEnabled && !toggleMode)
		{
			BackgroundImage = ImageResources.BitmapResource38();
		}
		base.OnMouseUp(e);
	}

	/// <summary>
	/// Always reports false to the base class, so the button is never drawn as the form's default
	/// button, whatever value the form passes.
	/// </summary>
	public override void NotifyDefault(bool value)
	{
		base.NotifyDefault(false);
	}

	public bool IsToggleMode()
	{
		return toggleMode;
	}

	/// <summary>
	/// Resets isChecked but leaves the current background image as it is.
	/// </summary>
	public void SetToggleMode(bool value)
	{
		toggleMode = value;
		isChecked = false;
	}

	/// <summary>
	/// Ignored unless the button is in toggle mode and buttonEnabled is true; in that case the
	/// checked state and the image stay unchanged.
	/// </summary>
	public void SetChecked(bool value)
	{
		if (!toggleMode || !buttonEnabled)
		{
			return;
		}
		if (value)
		{
			BackgroundImage = ImageResources.BitmapResource37();
		}
		else
		{
			BackgroundImage = ImageResources.BitmapResource39();
		}
		isChecked = value;
	}

	public bool IsChecked()
	{
		return isChecked;
	}

	public FlatStyle GetFlatStyle()
	{
		return FlatStyle;
	}

	public void SetFlatStyle(FlatStyle value)
	{
		FlatStyle = value;
	}

	public bool GetUseVisualStyleBackColor()
	{
		return UseVisualStyleBackColor;
	}

	public void SetUseVisualStyleBackColor(bool value)
	{
		UseVisualStyleBackColor = value;
	}

	/// <summary>
	/// Hidden from the property grid and from designer serialization, so designer-generated code
	/// cannot overwrite the appearance set in the constructor.
	/// </summary>
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[Browsable(false)]
	public override System.Drawing.Color BackColor
	{
		get
		{
			return base.BackColor;
		}
		set
		{
			base.BackColor = value;
		}
	}

	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public override Image BackgroundImage
	{
		get
		{
			return base.BackgroundImage;
		}
		set
		{
			base.BackgroundImage = value;
		}
	}

	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public override ImageLayout BackgroundImageLayout
	{
		get
		{
			return base.BackgroundImageLayout;
		}
		set
		{
			base.BackgroundImageLayout = value;
		}
	}

	private IContainer components;

	private bool toggleMode;

	private bool isChecked;

	private bool buttonEnabled = true;
}

public sealed partial class ModeImageButton : Button
{
	/// <summary>
	/// Starts with the unselected Enabled image. The mode field keeps its default until SetMode is
	/// called.
	/// </summary>
	public ModeImageButton()
	{
		InitializeComponent();
		BackgroundImage = ImageResources.BitmapResource41();
		BackgroundImageLayout = ImageLayout.Stretch;
		FlatStyle = FlatStyle.Flat;
		FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
		FlatAppearance.BorderSize = 0;
		FlatAppearance.MouseDownBackColor = System.Drawing.Color.DimGray;
		FlatAppearance.MouseOverBackColor = System.Drawing.Color.DimGray;
		Size = new System.Drawing.Size(152, 88);
		ForeColor = System.Drawing.Color.White;
		Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel);
		UseVisualStyleBackColor = true;
	}

	public ModeImageButton.ButtonMode GetMode()
	{
		return mode;
	}

	/// <summary>
	/// Reapplies the current selection so the background image changes immediately to match the new
	/// mode.
	/// </summary>
	public void SetMode(ModeImageButton.ButtonMode value)
	{
		mode = value;
		SetSelected(selected);
	}

	public bool IsSelected()
	{
		return selected;
	}

	/// <summary>
	/// The image depends on both flags: Enabled gives resource 41 when unselected and 42 when
	/// selected, while Disabled gives 43 and 44. Any other mode stores the flag but leaves the
	/// image unchanged.
	/// </summary>
	public void SetSelected(bool value)
	{
		selected = value;
		if (selected)
		{
			switch (mode)
			{
			case ModeImageButton.ButtonMode.Enabled:
				BackgroundImage = ImageResources.BitmapResource42();
				return;
			case ModeImageButton.ButtonMode.Disabled:
				BackgroundImage = ImageResources.BitmapResource44();
				return;
			default:
				return;
			}
		}
		else
		{
			switch (mode)
			{
			case ModeImageButton.ButtonMode.Enabled:
				BackgroundImage = ImageResources.BitmapResource41();
				return;
			case ModeImageButton.ButtonMode.Disabled:
				BackgroundImage = ImageResources.BitmapResource43();
				return;
			default:
				return;
			}
		}
	}

	public override void NotifyDefault(bool value)
	{
		base.NotifyDefault(false);
	}

	public FlatStyle GetFlatStyle()
	{
		return FlatStyle;
	}

	public void SetFlatStyle(FlatStyle value)
	{
		FlatStyle = value;
	}

	public bool GetUseVisualStyleBackColor()
	{
		return UseVisualStyleBackColor;
	}

	public void SetUseVisualStyleBackColor(bool value)
	{
		UseVisualStyleBackColor = value;
	}

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[Browsable(false)]
	public override System.Drawing.Color BackColor
	{
		get
		{
			return base.BackColor;
		}
		set
		{
			base.BackColor = value;
		}
	}

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[Browsable(false)]
	public override Image BackgroundImage
	{
		get
		{
			return base.BackgroundImage;
		}
		set
		{
			base.BackgroundImage = value;
		}
	}

	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public override ImageLayout BackgroundImageLayout
	{
		get
		{
			return base.BackgroundImageLayout;
		}
		set
		{
			base.BackgroundImageLayout = value;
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
		components = new Container();
	}

	private ModeImageButton.ButtonMode mode;

	private bool selected;

	private IContainer components;
}

/// <summary>
/// Strip of six ModeImageButtons. Clicks are forwarded to subscribers as TabButtonId values, and
/// the selected look changes only through SelectTab or ConfigureTab.
/// </summary>
public sealed class TabBar : UserControl
{
	public TabBar()
	{
		InitializeComponent();
		BackColor = Color.DimGray;
		// Subscribes to InfoPanel's loading notifications so every tab is disabled while loading
		// is in progress.
		InfoPanel.RegisterLoadingChange(new InfoPanel.StateCallback(SetTabsLocked));
	}

	private void SetTabsLocked(bool locked)
	{
		if (locked)
		{
			tabButton1.Enabled = false;
			tabButton2.Enabled = false;
			tabButton3.Enabled = false;
			tabButton4.Enabled = false;
			tabButton5.Enabled = false;
			tabButton6.Enabled = false;
			return;
		}
		tabButton1.Enabled = true;
		tabButton2.Enabled = true;
		tabButton3.Enabled = true;
		tabButton4.Enabled = true;
		tabButton5.Enabled = true;
		tabButton6.Enabled = true;
	}

	/// <summary>
	/// Lock-free subscribe: reads the current delegate, builds a combined one, and installs it only
	/// if the field has not changed in the meantime. Otherwise it retries with the value another
	/// thread installed, so no concurrent subscription is lost.
	/// </summary>
	public void AddTabSelectedHandler(TabSelectedHandler handler)
	{
		TabSelectedHandler current = tabSelected;
		TabSelectedHandler original;
		do
		{
			original = current;
			var combined = (TabSelectedHandler)Delegate.Combine(original, handler);
			current = Interlocked.CompareExchange(ref tabSelected, combined, original);
		}
		while (current != original);
	}

	/// <summary>
	/// Same compare-and-swap retry loop as AddTabSelectedHandler, but removes the handler. Removing
	/// a handler that was never added leaves the list as it was.
	/// </summary>
	public void RemoveTabSelectedHandler(TabSelectedHandler handler)
	{
		TabSelectedHandler current = tabSelected;
		TabSelectedHandler original;
		do
		{
			original = current;
			var remaining = (TabSelectedHandler)Delegate.Remove(original, handler);
			current = Interlocked.CompareExchange(ref tabSelected, remaining, original);
		}
		while (current != original);
	}

	/// <summary>
	/// Sets one tab's text, visibility and selected image. Other tabs are not deselected, and
	/// selectedTab changes only when selected is true, so passing false for the current tab leaves
	/// selectedTab pointing at it.
	/// </summary>
	public void ConfigureTab(TabButtonId tab, string text, bool visible, bool selected)
	{
		switch (tab)
		{
		case TabButtonId.TabButton1:
			tabButton1.Text = text;
			tabButton1.Visible = visible;
			tabButton1.SetSelected(selected);
			if (selected)
			{
				selectedTab = TabButtonId.TabButton1;
				return;
			}
			break;
		case TabButtonId.TabButton2:
			tabButton2.Text = text;
			tabButton2.Visible = visible;
			tabButton2.SetSelected(selected);
			if (selected)
			{
				selectedTab = TabButtonId.TabButton2;
				return;
			}
			break;
		case TabButtonId.TabButton3:
			tabButton3.Text = text;
			tabButton3.Visible = visible;
			tabButton3.SetSelected(selected);
			if (selected)
			{
				selectedTab = TabButtonId.TabButton3;
				return;
			}
			break;
		case TabButtonId.TabButton4:
			tabButton4.Text = text;
			tabButton4.Visible = visible;
			tabButton4.SetSelected(selected);
			if (selected)
			{
				selectedTab = TabButtonId.TabButton4;
				return;
			}
			break;
		case TabButtonId.TabButton5:
			tabButton5.Text = text;
			tabButton5.Visible = visible;
			tabButton5.SetSelected(selected);
			if (selected)
			{
				selectedTab = TabButtonId.TabButton5;
				return;
			}
			break;
		case TabButtonId.TabButton6:
			tabButton6.Text = text;
			tabButton6.Visible = visible;
			tabButton6.SetSelected(selected);
			if (selected)
			{
				selectedTab = TabButtonId.TabButton6;
			}
			break;
		default:
			break;
		}
	}

	public TabButtonId GetSelectedTab()
	{
		return selectedTab;
	}

	/// <summary>
	/// Makes the given tab the only selected one: it records the tab and sets its image to
	/// selected, and sets all five others to unselected.
	/// </summary>
	public void SelectTab(TabButtonId tab)
	{
		switch (tab)
		{
		case TabButtonId.TabButton1:
			selectedTab = TabButtonId.TabButton1;
			tabButton1.SetSelected(true);
			tabButton2.SetSelected(false);
			tabButton3.SetSelected(false);
			tabButton4.SetSelected(false);
			tabButton5.SetSelected(false);
			tabButton6.SetSelected(false);
			return;
		case TabButtonId.TabButton2:
			selectedTab = TabButtonId.TabButton2;
			tabButton1.SetSelected(false);
			tabButton2.SetSelected(true);
			tabButton3.SetSelected(false);
			tabButton4.SetSelected(false);
			tabButton5.SetSelected(false);
			tabButton6.SetSelected(false);
			return;
		case TabButtonId.TabButton3:
			selectedTab = TabButtonId.TabButton3;
			tabButton1.SetSelected(false);
			tabButton2.SetSelected(false);
			tabButton3.SetSelected(true);
			tabButton4.SetSelected(false);
			tabButton5.SetSelected(false);
			tabButton6.SetSelected(false);
			return;
		case TabButtonId.TabButton4:
			selectedTab = TabButtonId.TabButton4;
			tabButton1.SetSelected(false);
			tabButton2.SetSelected(false);
			tabButton3.SetSelected(false);
			tabButton4.SetSelected(true);
			tabButton5.SetSelected(false);
			tabButton6.SetSelected(false);
			return;
		case TabButtonId.TabButton5:
			selectedTab = TabButtonId.TabButton5;
			tabButton1.SetSelected(false);
			tabButton2.SetSelected(false);
			tabButton3.SetSelected(false);
			tabButton4.SetSelected(false);
			tabButton5.SetSelected(true);
			tabButton6.SetSelected(false);
			return;
		case TabButtonId.TabButton6:
			selectedTab = TabButtonId.TabButton6;
			tabButton1.SetSelected(false);
			tabButton2.SetSelected(false);
			tabButton3.SetSelected(false);
			tabButton4.SetSelected(false);
			tabButton5.SetSelected(false);
			tabButton6.SetSelected(true);
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// Reports the click only. The tab's look changes when a subscriber calls SelectTab, and with
	/// no subscribers a click has no visible effect.
	/// </summary>
	private void OnTabButton1Click(object sender, EventArgs e)
	{
		if (tabSelected != null)
		{
			tabSelected(TabButtonId.TabButton1);
		}
	}

	private void OnTabButton2Click(object sender, EventArgs e)
	{
		if (tabSelected != null)
		{
			tabSelected(TabButtonId.TabButton2);
		}
	}

	private void OnTabButton3Click(object sender, EventArgs e)
	{
		if (tabSelected != null)
		{
			tabSelected(TabButtonId.TabButton3);
		}
	}

	private void OnTabButton4Click(object sender, EventArgs e)
	{
		if (tabSelected != null)
		{
			tabSelected(TabButtonId.TabButton4);
		}
	}

	private void OnTabButton5Click(object sender, EventArgs e)
	{
		if (tabSelected != null)
		{
			tabSelected(TabButtonId.TabButton5);
		}
	}

	private void OnTabButton6Click(object sender, EventArgs e)
	{
		if (tabSelected != null)
		{
			tabSelected(TabButtonId.TabButton6);
		}
	}

	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public override Color BackColor
	{
		get
		{
			return base.BackColor;
		}
		set
		{
			base.BackColor = value;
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

	/// <summary>
	/// Creates the six buttons, each 152x88 at y=8 with x from 24 to 853, and adds them to a
	/// 1020x103 strip. Tab 6 starts in Disabled mode and the others in Enabled mode. SetMode runs
	/// after SetSelected(false) so the image matches the final mode. SuspendLayout and
	/// ResumeLayout(false) batch the layout work.
	/// </summary>
	private void InitializeComponent()
	{
		var componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(TabBar));
		tabButton6 = new ModeImageButton();
		tabButton5 = new ModeImageButton();
		tabButton4 = new ModeImageButton();
		tabButton3 = new ModeImageButton();
		tabButton2 = new ModeImageButton();
		tabButton1 = new ModeImageButton();
		SuspendLayout();
		tabButton6.FlatAppearance.BorderColor = Color.DimGray;
		tabButton6.FlatAppearance.BorderSize = 0;
		tabButton6.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel);
		tabButton6.ForeColor = Color.White;
		tabButton6.Location = new Point(853, 8);
		tabButton6.Name = ResourceStrings.DecodeString(1055518400);
		tabButton6.SetSelected(false);
		tabButton6.Size = new Size(152, 88);
		tabButton6.TabIndex = 5;
		tabButton6.Text = ResourceStrings.DecodeString(1055518400);
		tabButton6.SetMode(ModeImageButton.ButtonMode.Disabled);
		tabButton6.Click += OnTabButton6Click;
		tabButton5.FlatAppearance.BorderColor = Color.DimGray;
		tabButton5.FlatAppearance.BorderSize = 0;
		tabButton5.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel);
		tabButton5.ForeColor = Color.White;
		tabButton5.Location = new Point(689, 8);
		tabButton5.Name = ResourceStrings.DecodeString(1055518419);
		tabButton5.SetSelected(false);
		tabButton5.Size = new Size(152, 88);
		tabButton5.TabIndex = 4;
		tabButton5.Text = ResourceStrings.DecodeString(1055518419);
		tabButton5.SetMode(ModeImageButton.ButtonMode.Enabled);
		tabButton5.Click += OnTabButton5Click;
		tabButton4.FlatAppearance.BorderColor = Color.DimGray;
		tabButton4.FlatAppearance.BorderSize = 0;
		tabButton4.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel);
		tabButton4.ForeColor = Color.White;
		tabButton4.Location = new Point(523, 8);
		tabButton4.Name = ResourceStrings.DecodeString(1055518370);
		tabButton4.SetSelected(false);
		tabButton4.Size = new Size(152, 88);
		tabButton4.TabIndex = 3;
		tabButton4.Text = ResourceStrings.DecodeString(1055518370);
		tabButton4.SetMode(ModeImageButton.ButtonMode.Enabled);
		tabButton4.Click += OnTabButton4Click;
		tabButton3.FlatAppearance.BorderColor = Color.DimGray;
		tabButton3.FlatAppearance.BorderSize = 0;
		tabButton3.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel);
		tabButton3.ForeColor = Color.White;
		tabButton3.Location = new Point(357, 8);
		tabButton3.Name = ResourceStrings.DecodeString(1055518381);
		tabButton3.SetSelected(false);
		tabButton3.Size = new Size(152, 88);
		tabButton3.TabIndex = 2;
		tabButton3.Text = ResourceStrings.DecodeString(1055518381);
		tabButton3.SetMode(ModeImageButton.ButtonMode.Enabled);
		tabButton3.Click += OnTabButton3Click;
		tabButton2.FlatAppearance.BorderColor = Color.DimGray;
		tabButton2.FlatAppearance.BorderSize = 0;
		tabButton2.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel);
		tabButton2.ForeColor = Color.White;
		tabButton2.Location = new Point(187, 8);
		tabButton2.Name = ResourceStrings.DecodeString(1055518396);
		tabButton2.SetSelected(false);
		tabButton2.Size = new Size(152, 88);
		tabButton2.TabIndex = 1;
		tabButton2.Text = ResourceStrings.DecodeString(1055518396);
		tabButton2.SetMode(ModeImageButton.ButtonMode.Enabled);
		tabButton2.Click += OnTabButton2Click;
		tabButton1.FlatAppearance.BorderColor = Color.DimGray;
		tabButton1.FlatAppearance.BorderSize = 0;
		tabButton1.Font = new Font(ResourceStrings.DecodeString(1055511794), 16f, FontStyle.Regular, GraphicsUnit.Pixel);
		tabButton1.ForeColor = Color.White;
		tabButton1.Location = new Point(24, 8);
		tabButton1.Name = ResourceStrings.DecodeString(1055518351);
		tabButton1.SetSelected(false);
		tabButton1.Size = new Size(152, 88);
		tabButton1.TabIndex = 0;
		tabButton1.Text = ResourceStrings.DecodeString(1055518351);
		tabButton1.SetMode(ModeImageButton.ButtonMode.Enabled);
		tabButton1.Click += OnTabButton1Click;
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		BackColor = Color.DimGray;
		Controls.Add(tabButton6);
		Controls.Add(tabButton5);
		Controls.Add(tabButton4);
		Controls.Add(tabButton3);
		Controls.Add(tabButton2);
		Controls.Add(tabButton1);
		Name = ResourceStrings.DecodeString(1055518366);
		Size = new Size(1020, 103);
		ResumeLayout(false);
	}

	/// <summary>
	/// Multicast list of subscribers, changed only by the compare-and-swap loops above.
	/// </summary>
	private TabSelectedHandler tabSelected;

	/// <summary>
	/// Defaults to TabButton1, the enum's zero value, until SelectTab or ConfigureTab sets it.
	/// </summary>
	private TabButtonId selectedTab;

	private IContainer components;

	private ModeImageButton tabButton1;

	private ModeImageButton tabButton2;

	private ModeImageButton tabButton3;

	private ModeImageButton tabButton4;

	private ModeImageButton tabButton5;

	private ModeImageButton tabButton6;

	public delegate void TabSelectedHandler(TabButtonId tab);

	/// <summary>
	/// Each member maps to the button field with the same number in every switch above.
	/// </summary>
	public enum TabButtonId
	{
		TabButton1,
		TabButton2,
		TabButton3,
		TabButton4,
		TabButton5,
		TabButton6
	}
}
