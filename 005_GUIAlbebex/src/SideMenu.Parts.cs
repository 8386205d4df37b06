using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

public sealed partial class SideMenu
{
    private MenuItem _selectedItem;

    /// <summary>
    /// Other buttons keep their state, so more than one can look selected; SelectMenuButton leaves
    /// exactly one.
    /// </summary>
    public void SetMenuButton(MenuItem item, string text, bool visible, bool selected)
    {
        ImageButton button = GetButton(item);
        if (button == null)
        {
            return;
        }
        button.Text = text;
        button.Visible = visible;
        button.SetActiveImage(selected);
        if (selected)
        {
            _selectedItem = item;
        }
    }

    /// <summary>
    /// Marks the item as the selected one without raising the selected handlers.
    /// </summary>
    public void SelectMenuButton(MenuItem item)
    {
        _selectedItem = item;
        button1.SetActiveImage(item == MenuItem.MenuButton1);
        button2.SetActiveImage(item == MenuItem.MenuButton2);
        button3.SetActiveImage(item == MenuItem.MenuButton3);
        button4.SetActiveImage(item == MenuItem.MenuButton4);
        button5.SetActiveImage(item == MenuItem.MenuButton5);
    }

    public MenuItem GetSelectedMenuButton()
    {
        return _selectedItem;
    }

    public void AddMenuSelectedHandler(MenuSelectedHandler handler)
    {
        MenuSelectedHandler current = _menuButtonClickDel;
        MenuSelectedHandler original;
        do
        {
            original = current;
            MenuSelectedHandler combined = (MenuSelectedHandler)Delegate.Combine(original, handler);
            current = Interlocked.CompareExchange(ref _menuButtonClickDel, combined, original);
        }
        while (current != original);
    }

    /// <summary>
    /// While an InfoPanel message is open the buttons take no clicks.
    /// </summary>
    private void OnLoadingChange(bool visible)
    {
        button1.Enabled = !visible;
        button2.Enabled = !visible;
        button3.Enabled = !visible;
        button4.Enabled = !visible;
        button5.Enabled = !visible;
    }

    private ImageButton GetButton(MenuItem item)
    {
        switch (item)
        {
            case MenuItem.MenuButton1:
                return button1;
            case MenuItem.MenuButton2:
                return button2;
            case MenuItem.MenuButton3:
                return button3;
            case MenuItem.MenuButton4:
                return button4;
            case MenuItem.MenuButton5:
                return button5;
            default:
                return null;
        }
    }

    /// <summary>
    /// Only reports the click; the page decides with SelectMenuButton whether the selection moves.
    /// </summary>
    private void RaiseMenuSelected(MenuItem item)
    {
        if (_menuButtonClickDel != null)
        {
            _menuButtonClickDel(item);
        }
    }

    private void OnButton1Click(object sender, EventArgs e)
    {
        RaiseMenuSelected(MenuItem.MenuButton1);
    }

    private void OnButton2Click(object sender, EventArgs e)
    {
        RaiseMenuSelected(MenuItem.MenuButton2);
    }

    private void OnButton3Click(object sender, EventArgs e)
    {
        RaiseMenuSelected(MenuItem.MenuButton3);
    }

    private void OnButton4Click(object sender, EventArgs e)
    {
        RaiseMenuSelected(MenuItem.MenuButton4);
    }

    private void OnButton5Click(object sender, EventArgs e)
    {
        RaiseMenuSelected(MenuItem.MenuButton5);
    }

    /// <summary>
    /// Five buttons of 172 x 50 stacked from the top of the 176 x 556 menu, the logo at its
    /// bottom.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.button1 = new ImageButton();
        this.button2 = new ImageButton();
        this.button3 = new ImageButton();
        this.button4 = new ImageButton();
        this.button5 = new ImageButton();
        this.picBoxLogo = new PictureBox();
        ((System.ComponentModel.ISupportInitialize)(this.picBoxLogo)).BeginInit();
        this.SuspendLayout();
        // 
        // button1
        // 
        this.button1.Location = new Point(2, 8);
        this.button1.Name = "button1";
        this.button1.Size = new Size(172, 50);
        this.button1.TabIndex = 0;
        this.button1.Click += new EventHandler(this.OnButton1Click);
        // 
        // button2
        // 
        this.button2.Location = new Point(2, 64);
        this.button2.Name = "button2";
        this.button2.Size = new Size(172, 50);
        this.button2.TabIndex = 1;
        this.button2.Click += new EventHandler(this.OnButton2Click);
        // 
        // button3
        // 
        this.button3.Location = new Point(2, 120);
        this.button3.Name = "button3";
        this.button3.Size = new Size(172, 50);
        this.button3.TabIndex = 2;
        this.button3.Click += new EventHandler(this.OnButton3Click);
        // 
        // button4
        // 
        this.button4.Location = new Point(2, 176);
        this.button4.Name = "button4";
        this.button4.Size = new Size(172, 50);
        this.button4.TabIndex = 3;
        this.button4.Click += new EventHandler(this.OnButton4Click);
        // 
        // button5
        // 
        this.button5.Location = new Point(2, 232);
        this.button5.Name = "button5";
        this.button5.Size = new Size(172, 50);
        this.button5.TabIndex = 4;
        this.button5.Click += new EventHandler(this.OnButton5Click);
        // 
        // picBoxLogo
        // 
        this.picBoxLogo.Image = ImageResources.BitmapResource36();
        this.picBoxLogo.Location = new Point(26, 466);
        this.picBoxLogo.Name = "picBoxLogo";
        this.picBoxLogo.Size = new Size(124, 74);
        this.picBoxLogo.TabIndex = 5;
        this.picBoxLogo.TabStop = false;
        // 
        // SideMenu
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.picBoxLogo);
        this.Controls.Add(this.button5);
        this.Controls.Add(this.button4);
        this.Controls.Add(this.button3);
        this.Controls.Add(this.button2);
        this.Controls.Add(this.button1);
        this.Name = "SideMenu";
        this.Size = new Size(176, 556);
        ((System.ComponentModel.ISupportInitialize)(this.picBoxLogo)).EndInit();
        this.ResumeLayout(false);
    }
}
