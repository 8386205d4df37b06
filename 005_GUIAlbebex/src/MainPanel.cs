/*
 * Hosts a side menu and a content area holding three child views, and switches which view is
 * visible when a menu button is chosen. It listens to the library's MRemote information event to
 * show the device name, set up menu button 3 and fill the details view. The message panel's
 * refresh callback and the details view's pressed action are passed on as this panel's own
 * state-changed and refresh notifications. Both listener lists are updated lock-free with
 * compare-exchange. Each time the panel becomes visible, it forces a switch back to the first
 * view.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ConfigTool_Tools;
using ConfigTool_Lib;

public sealed class MainPanel : BasePanel
{
    public delegate void RefreshHandler();
    /// <summary>
    /// Null while no listener is registered; changed only through AddRefreshListener and
    /// RemoveRefreshListener.
    /// </summary>
    private MainPanel.RefreshHandler refreshHandler;
    public delegate void StateChangedHandler();
    private MainPanel.StateChangedHandler stateChangedHandler;
    private ConfigTool_Lib.ConfigToolLib configToolLib;
    private MessagePanel messagePanel;
    private NameDisplayPanel nameDisplayPanel;
    private DetailsView detailsView;
    private System.ComponentModel.IContainer components = null;
    private Panel contentPanel;
    private SideMenu sideMenu;
    /// <summary>
    /// Localized fallback name, shown when not connected or when the device reports an empty name.
    /// </summary>
    private string defaultName = string.Empty;
    /// <summary>
    /// InitializeComponent must run first, because sideMenu and contentPanel are created there.
    /// Menu button 3 starts with both flags false and is only changed once information arrives with
    /// AllOK status. At start, only nameDisplayPanel is visible.
    /// </summary>
    public MainPanel(ConfigTool_Lib.ConfigToolLib configTool)
    {
        InitializeComponent();
        configToolLib = configTool;
        configToolLib.OnGetMRemoteInformation += new ConfigTool_Lib.ConfigToolLib.OnGetMRemoteInformationDel(OnMRemoteInformation);
        sideMenu.SetMenuButton(SideMenu.MenuItem.MenuButton1, LocalizedStrings.Text013(), true, true);
        sideMenu.SetMenuButton(SideMenu.MenuItem.MenuButton2, LocalizedStrings.Text012(), true, false);
        sideMenu.SetMenuButton(SideMenu.MenuItem.MenuButton3, LocalizedStrings.Text014(), false, false);
        sideMenu.SetMenuButton(SideMenu.MenuItem.MenuButton4, string.Empty, false, false);
        sideMenu.SetMenuButton(SideMenu.MenuItem.MenuButton5, LocalizedStrings.Text018(), true, false);
        nameDisplayPanel = new NameDisplayPanel();
        nameDisplayPanel.wk(new NameDisplayPanel.NameChangedHandler(OnNameChanged));
        nameDisplayPanel.Visible = true;
        messagePanel = new MessagePanel();
        messagePanel.AddRefreshCallback(new MessagePanel.RefreshCallback(RaiseStateChanged));
        messagePanel.Visible = false;
        detailsView = new DetailsView();
        detailsView.AddPressed(new DetailsView.ActionHandler(RaiseRefresh));
        detailsView.Visible = false;
        contentPanel.Controls.Add(nameDisplayPanel);
        contentPanel.Controls.Add(messagePanel);
        contentPanel.Controls.Add(detailsView);
        defaultName = LocalizedStrings.Text124();
        nameDisplayPanel.wk(defaultName);
    }

    /// <summary>
    /// The display shows the name read back from the device, not the requested one. For example, if
    /// setting "Living" reads back an empty string, defaultName is shown. When not connected,
    /// nothing is sent to the device.
    /// </summary>
    private void OnNameChanged(string name)
    {
        if (configToolLib.MRConnected)
        {
            configToolLib.MRemoteSetName(name);
            string currentName = configToolLib.MRemoteGetName();
            if (currentName != string.Empty)
            {
                nameDisplayPanel.wk(currentName);
                return;
            }
            nameDisplayPanel.wk(defaultName);
            return;
        }
        nameDisplayPanel.wk(defaultName);
    }
    public void AddRefreshListener(MainPanel.RefreshHandler handler)
    {
        // Reads the field, builds the combined delegate and swaps it in only if the field still
        // holds the value read. If another thread changed it in between, CompareExchange returns
        // that newer value and the loop retries with it.
        MainPanel.RefreshHandler current = refreshHandler;
        MainPanel.RefreshHandler previous;
        do
        {
            previous = current;
            MainPanel.RefreshHandler value = (MainPanel.RefreshHandler)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange<MainPanel.RefreshHandler>(ref refreshHandler, value, previous);
        }
        while (current != previous);
    }
    public void RemoveRefreshListener(MainPanel.RefreshHandler handler)
    {
        MainPanel.RefreshHandler current = refreshHandler;
        MainPanel.RefreshHandler previous;
        do
        {
            previous = current;
            // If handler is not in the list, Delegate.Remove returns the list unchanged, so the
            // swap succeeds and nothing is removed.
            MainPanel.RefreshHandler value = (MainPanel.RefreshHandler)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange<MainPanel.RefreshHandler>(ref refreshHandler, value, previous);
        }
        while (current != previous);
    }
    private void RaiseRefresh()
    {
        // Reached through the details view's pressed action; does nothing when no listener is
        // registered.
        if (refreshHandler != null)
        {
            refreshHandler();
        }
    }
    /// <summary>
    /// errorCode is not read; only status decides the branch, and the name is shown for every
    /// status. With AllOK, the version is built as major, separator, minor: FwMajor 2 and FwMinor 5
    /// give "2", then the decoded separator, then "5". Any other status clears button 3's text and
    /// sets both its flags false, but leaves the details view's earlier values in place.
    /// </summary>
    private void OnMRemoteInformation(ConfigTool_Tools.LibErrorCode errorCode, ConfigTool_Lib.MRemoteProperties properties, ConfigTool_Lib.MRemoteIDs.Status status)
    {
        nameDisplayPanel.wk(properties.Name);
        string version;
        if (status == MRemoteIDs.Status.AllOK)
        {
            sideMenu.SetMenuButton(SideMenu.MenuItem.MenuButton3, ResourceStrings.DecodeString(1055508146), true, false);
            byte major = properties.FwMajor;
            version = major.ToString() + ResourceStrings.DecodeString(1055508159) + properties.FwMinor.ToString();
            detailsView.SetValues(properties.Name, version, AppConfig.fs());
            return;
        }
        sideMenu.SetMenuButton(SideMenu.MenuItem.MenuButton3, string.Empty, false, false);
    }
    public void AddStateChangedListener(MainPanel.StateChangedHandler handler)
    {
        MainPanel.StateChangedHandler current = stateChangedHandler;
        MainPanel.StateChangedHandler previous;
        do
        {
            previous = current;
            MainPanel.StateChangedHandler value = (MainPanel.StateChangedHandler)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange<MainPanel.StateChangedHandler>(ref stateChangedHandler, value, previous);
        }
        while (current != previous);
    }
    public void RemoveStateChangedListener(MainPanel.StateChangedHandler handler)
    {
        MainPanel.StateChangedHandler current = stateChangedHandler;
        MainPanel.StateChangedHandler previous;
        do
        {
            previous = current;
            MainPanel.StateChangedHandler value = (MainPanel.StateChangedHandler)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange<MainPanel.StateChangedHandler>(ref stateChangedHandler, value, previous);
        }
        while (current != previous);
    }
    private void RaiseStateChanged()
    {
        if (stateChangedHandler != null)
        {
            stateChangedHandler();
        }
    }
    private void OnMenuSelected(SideMenu.MenuItem menuItem)
    {
        SelectMenu(menuItem, false);
    }
    private void SelectMenu(SideMenu.MenuItem menuItem, bool force)
    {
        // While InfoPanel.IsOpen() is true, no view switch happens at all, even a forced one.
        if (InfoPanel.IsOpen())
        {
            return;
        }
        // force skips only this same-button check. Reselecting the current button without force
        // leaves the views as they are.
        if (!force && sideMenu.GetSelectedMenuButton() == menuItem)
        {
            return;
        }
        // Each case leaves exactly one of the three views visible, except button 5, which hides
        // all three. Button 4 and any other value fall to default and change nothing.
        switch (menuItem)
        {
        case SideMenu.MenuItem.MenuButton1:
            sideMenu.SelectMenuButton(SideMenu.MenuItem.MenuButton1);
            nameDisplayPanel.Visible = true;
            messagePanel.Visible = false;
            detailsView.Visible = false;
            OverlayPanel.Hide();
            return;
        case SideMenu.MenuItem.MenuButton2:
            sideMenu.SelectMenuButton(SideMenu.MenuItem.MenuButton2);
            messagePanel.Visible = true;
            nameDisplayPanel.Visible = false;
            detailsView.Visible = false;
            OverlayPanel.Hide();
            return;
        case SideMenu.MenuItem.MenuButton3:
            sideMenu.SelectMenuButton(SideMenu.MenuItem.MenuButton3);
            detailsView.Visible = true;
            nameDisplayPanel.Visible = false;
            messagePanel.Visible = false;
            OverlayPanel.Hide();
            return;
        case SideMenu.MenuItem.MenuButton5:
            sideMenu.SelectMenuButton(SideMenu.MenuItem.MenuButton5);
            // The overlay covers contentPanel while the views are hidden; every other case hides
            // it again.
            OverlayPanel.Show(contentPanel);
            detailsView.Visible = false;
            nameDisplayPanel.Visible = false;
            messagePanel.Visible = false;
            return;
        default:
            return;
        }
    }
    /// <summary>
    /// Checks the views in a fixed order. With button 5 selected none of them is visible, so the
    /// base result is returned.
    /// </summary>
    public override Control GetVisibleControl()
    {
        if (messagePanel.Visible)
        {
            return messagePanel;
        }
        if (nameDisplayPanel.Visible)
        {
            return nameDisplayPanel;
        }
        if (detailsView.Visible)
        {
            return detailsView;
        }
        return base.GetVisibleControl();
    }
    public override Control GetContentControl()
    {
        return contentPanel;
    }
    protected override void OnVisibleChanged(System.EventArgs e)
    {
        if (base.Visible)
        {
            // Forced, so the first view is shown again even when button 1 is already selected;
            // while InfoPanel is open, the switch is still skipped.
            SelectMenu(SideMenu.MenuItem.MenuButton1, true);
        }
        base.OnVisibleChanged(e);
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
    /// contentPanel starts at x=176, right after the 176-wide side menu, so the panel is 176 + 841
    /// = 1017 wide. Menu selection is wired here, so every button press reaches SelectMenu without
    /// force.
    /// </summary>
    private void InitializeComponent()
    {
        contentPanel = new System.Windows.Forms.Panel();
        sideMenu = new SideMenu();
        SuspendLayout();
        contentPanel.Location = new System.Drawing.Point(176, 0);
        contentPanel.Name = ResourceStrings.DecodeString(1055513406);
        contentPanel.Size = new System.Drawing.Size(841, 556);
        contentPanel.TabIndex = 3;
        sideMenu.Location = new System.Drawing.Point(0, 0);
        sideMenu.Name = ResourceStrings.DecodeString(1055513362);
        sideMenu.Size = new System.Drawing.Size(176, 556);
        sideMenu.TabIndex = 2;
        sideMenu.AddMenuSelectedHandler(new SideMenu.MenuSelectedHandler(OnMenuSelected));
        AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(contentPanel);
        Controls.Add(sideMenu);
        Name = ResourceStrings.DecodeString(1055508103);
        Size = new System.Drawing.Size(1017, 556);
        ResumeLayout(false);
    }
}
