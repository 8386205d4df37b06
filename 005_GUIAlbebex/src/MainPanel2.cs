/*
 * Main screen made of a side menu on the left and a content area on the right. The content area
 * shows a confirmation panel, a help panel or the shared OverlayPanel. Menu clicks flow from
 * SideMenu into SelectMenu, which switches which child is visible. Button events from the
 * confirmation and help panels are relayed outward: each is wired to a Raise method that fires one
 * of four delegate chains, and outside code subscribes through the matching Add and Remove
 * methods.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class MainPanel2 : BasePanel
{
    /// <summary>
    /// Four delegate chains, each fired by one Raise method and filled by one Add/Remove pair; all
    /// start null, so raising one with no subscribers does nothing.
    /// </summary>
    private NavigateHandler _selectMenuButtons;

    private ExitHandler _quitMenuButtons;

    private SettingsHandler _startUpdateMenu;

    private AboutHandler _startCopyMenu;

    private ConfirmationPanel panelConfirm;

    private HelpPanel panelHelp;

    private IContainer components;

    private SideMenu panelMenu;

    private Panel contentPanel;

    public MainPanel2()
    {
        InitializeComponent();

        panelMenu.SetMenuButton(SideMenu.MenuItem.MenuButton1, LocalizedStrings.Text002(), true, true);
        panelMenu.SetMenuButton(SideMenu.MenuItem.MenuButton2, LocalizedStrings.Text001(), true, false);
        // Buttons 3 and 4 get empty text and false flags; SelectMenu has no case for them, so
        // choosing either changes nothing.
        panelMenu.SetMenuButton(SideMenu.MenuItem.MenuButton3, string.Empty, false, false);
        panelMenu.SetMenuButton(SideMenu.MenuItem.MenuButton4, string.Empty, false, false);
        panelMenu.SetMenuButton(SideMenu.MenuItem.MenuButton5, LocalizedStrings.Text018(), true, false);

        panelConfirm = new ConfirmationPanel();
        // Confirm goes to RaiseSettings and cancel to RaiseAbout, so subscribers added with
        // AddSettingsHandler and AddAboutHandler receive the confirmation panel's buttons.
        panelConfirm.AddConfirmHandler(new ConfirmationPanel.ConfirmHandler(RaiseSettings));
        panelConfirm.AddCancelHandler(new ConfirmationPanel.CancelHandler(RaiseAbout));

        panelHelp = new HelpPanel();
        // The help panel's hide event fires RaiseExit and its show event fires RaiseNavigate.
        panelHelp.AddHideHandler(new HelpPanel.HideHandler(RaiseExit));
        panelHelp.AddShowHandler(new HelpPanel.ShowHandler(RaiseNavigate));

        // The starting state matches MenuButton1: confirmation shown, help hidden.
        panelConfirm.Visible = true;
        panelHelp.Visible = false;

        // Both panels stay in contentPanel for the control's whole lifetime; SelectMenu only
        // toggles their Visible flags.
        contentPanel.Controls.Add(panelConfirm);
        contentPanel.Controls.Add(panelHelp);
    }

    /// <summary>
    /// Lock-free add: Delegate.Combine builds a new chain from the value that was read, and
    /// CompareExchange stores it only if the field still holds that value; otherwise the loop
    /// retries with the value it found. Every Add and Remove method below follows the same pattern.
    /// </summary>
    public void AddNavigateHandler(NavigateHandler handler)
    {
        NavigateHandler current = this._selectMenuButtons;
        NavigateHandler previous;
        do
        {
            previous = current;
            NavigateHandler value = (NavigateHandler)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange<NavigateHandler>(ref this._selectMenuButtons, value, previous);
        }
        while ((object)current != (object)previous);
    }

    public void RemoveNavigateHandler(NavigateHandler handler)
    {
        NavigateHandler current = this._selectMenuButtons;
        NavigateHandler previous;
        do
        {
            previous = current;
            // Delegate.Remove drops the last occurrence of handler; if the handler isn't in the
            // chain, the same chain is written back.
            NavigateHandler value = (NavigateHandler)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange<NavigateHandler>(ref this._selectMenuButtons, value, previous);
        }
        while ((object)current != (object)previous);
    }

    public void AddExitHandler(ExitHandler handler)
    {
        ExitHandler current = this._quitMenuButtons;
        ExitHandler previous;
        do
        {
            previous = current;
            ExitHandler value = (ExitHandler)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange<ExitHandler>(ref this._quitMenuButtons, value, previous);
        }
        while ((object)current != (object)previous);
    }

    public void RemoveExitHandler(ExitHandler handler)
    {
        ExitHandler current = this._quitMenuButtons;
        ExitHandler previous;
        do
        {
            previous = current;
            ExitHandler value = (ExitHandler)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange<ExitHandler>(ref this._quitMenuButtons, value, previous);
        }
        while ((object)current != (object)previous);
    }

    public void AddSettingsHandler(SettingsHandler handler)
    {
        SettingsHandler current = this._startUpdateMenu;
        SettingsHandler previous;
        do
        {
            previous = current;
            SettingsHandler value = (SettingsHandler)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange<SettingsHandler>(ref this._startUpdateMenu, value, previous);
        }
        while ((object)current != (object)previous);
    }

    public void RemoveSettingsHandler(SettingsHandler handler)
    {
        SettingsHandler current = this._startUpdateMenu;
        SettingsHandler previous;
        do
        {
            previous = current;
            SettingsHandler value = (SettingsHandler)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange<SettingsHandler>(ref this._startUpdateMenu, value, previous);
        }
        while ((object)current != (object)previous);
    }

    public void AddAboutHandler(AboutHandler handler)
    {
        AboutHandler current = this._startCopyMenu;
        AboutHandler previous;
        do
        {
            previous = current;
            AboutHandler value = (AboutHandler)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange<AboutHandler>(ref this._startCopyMenu, value, previous);
        }
        while ((object)current != (object)previous);
    }

    public void RemoveAboutHandler(AboutHandler handler)
    {
        AboutHandler current = this._startCopyMenu;
        AboutHandler previous;
        do
        {
            previous = current;
            AboutHandler value = (AboutHandler)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange<AboutHandler>(ref this._startCopyMenu, value, previous);
        }
        while ((object)current != (object)previous);
    }

    private void RaiseNavigate()
    {
        if (_selectMenuButtons != null)
        {
            _selectMenuButtons();
        }
    }

    private void RaiseExit()
    {
        if (_quitMenuButtons != null)
        {
            _quitMenuButtons();
        }
    }

    private void RaiseSettings()
    {
        if (_startUpdateMenu != null)
        {
            _startUpdateMenu();
        }
    }

    private void RaiseAbout()
    {
        if (_startCopyMenu != null)
        {
            _startCopyMenu();
        }
    }

    /// <summary>
    /// SideMenu calls this through the handler registered in InitializeComponent.
    /// </summary>
    private void OnMenuSelected(SideMenu.MenuItem button)
    {
        SelectMenu(button);
    }

    /// <summary>
    /// Each time the panel is shown it asks for MenuButton1; if that entry is already selected,
    /// SelectMenu returns at once and the current view stays.
    /// </summary>
    protected override void OnVisibleChanged(EventArgs e)
    {
        if (this.Visible)
        {
            SelectMenu(SideMenu.MenuItem.MenuButton1);
        }
        base.OnVisibleChanged(e);
    }

    /// <summary>
    /// BeginOperation and EndOperation only hide and show the confirmation panel's icon.
    /// </summary>
    public void BeginOperation()
    {
        panelConfirm.HideIcon();
    }

    public void EndOperation()
    {
        panelConfirm.ShowIcon();
    }

    public void ShowMessage(string message)
    {
        panelConfirm.ShowMessage(message);
    }

    private void SelectMenu(SideMenu.MenuItem button)
    {
        // The early return means repeated clicks and the reset on becoming visible don't redo the
        // switch.
        if (panelMenu.GetSelectedMenuButton() == button)
        {
            return;
        }

        switch (button)
        {
            case SideMenu.MenuItem.MenuButton1:
                panelMenu.SelectMenuButton(SideMenu.MenuItem.MenuButton1);
                panelConfirm.Visible = true;
                panelHelp.Visible = false;
                // Hide removes the shared overlay from the parent it was last shown in, so leaving
                // entry 5 takes it out of contentPanel.
                OverlayPanel.Hide();
                break;
            case SideMenu.MenuItem.MenuButton2:
                panelMenu.SelectMenuButton(SideMenu.MenuItem.MenuButton2);
                panelHelp.Visible = true;
                panelConfirm.Visible = false;
                OverlayPanel.Hide();
                break;
            case SideMenu.MenuItem.MenuButton5:
                panelMenu.SelectMenuButton(SideMenu.MenuItem.MenuButton5);
                // Entry 5 puts the shared OverlayPanel into contentPanel and hides both of this
                // control's own panels, so the overlay is the only visible child.
                OverlayPanel.Show(contentPanel);
                panelHelp.Visible = false;
                panelConfirm.Visible = false;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// This control's own panels are checked first; only when neither is visible does the base
    /// class answer with the overlay or null.
    /// </summary>
    public override Control GetVisibleControl()
    {
        if (panelConfirm.Visible)
        {
            return panelConfirm;
        }
        if (panelHelp.Visible)
        {
            return panelHelp;
        }
        return base.GetVisibleControl();
    }

    public override Control GetContentControl()
    {
        return contentPanel;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The menu is 176 pixels wide at x=0 and contentPanel starts at x=176 with a width of 841, so
    /// 176 + 841 = 1017 fills the control's width; both are 556 high.
    /// </summary>
    private void InitializeComponent()
    {
        this.contentPanel = new Panel();
        this.panelMenu = new SideMenu();
        this.SuspendLayout();

        this.contentPanel.Location = new Point(176, 0);
        this.contentPanel.Name = ResourceStrings.DecodeString(1055513406);
        this.contentPanel.Size = new Size(841, 556);
        this.contentPanel.TabIndex = 1;

        this.panelMenu.Location = new Point(0, 0);
        this.panelMenu.Name = ResourceStrings.DecodeString(1055513362);
        this.panelMenu.Size = new Size(176, 556);
        this.panelMenu.TabIndex = 0;
        this.panelMenu.AddMenuSelectedHandler(new SideMenu.MenuSelectedHandler(this.OnMenuSelected));

        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.contentPanel);
        this.Controls.Add(this.panelMenu);
        this.Name = ResourceStrings.DecodeString(1055513569);
        this.Size = new Size(1017, 556);
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Four parameterless delegate types, one for each relayed event.
    /// </summary>
    public delegate void NavigateHandler();

    public delegate void ExitHandler();

    public delegate void AboutHandler();

    public delegate void SettingsHandler();
}
