/*
 * Builds a three-band screen: an action heading on top, three gradient buttons in the middle band,
 * and a bottom band with a logo, a fourth button and three small labels. Those labels show
 * AppConfig's version and its Db1 and Db2 date strings. Each of the four buttons turns its Click
 * into one ButtonCommand value, passed to every handler registered with AddCommandHandler.
 * Registration uses the same compare-and-swap retry loop on commandHandler, and the click methods
 * do nothing while no handler is registered.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using ConfigTool_Lib;

public sealed partial class ZoneInfoPanel : UserControl
{
    /// <summary>
    /// Receives the ButtonCommand matching the clicked button: ExistProject, AdditionalInfo,
    /// CreateProject or ModuleConfig.
    /// </summary>
    public delegate void ButtonCommandHandler(ButtonCommand command);
	
    private ButtonCommandHandler commandHandler;

    private IContainer components;
    private Panel actionSelectPanel;
    private Panel mainActionSettingPanel;
    private Panel fixedPanel;
    private AutoHeightLabel btnSelectAction;
    private GradientTextPanel btnCreateProject;
    private GradientTextPanel btnAdditionInfo;
    private GradientTextPanel btnExistProject;
    private PictureBox pbxLogo;
    private GradientTextPanel btnModuleConfig;
    private AutoHeightLabel btnProfile;
    private AutoHeightLabel btnNaPartName;
    private AutoHeightLabel btnVersionInfo;

    public ZoneInfoPanel()
    {

        InitializeComponent(); 
        // Set after InitializeComponent so it overrides the Gainsboro assigned there; moving it
        // earlier would bring Gainsboro back.
        this.BackColor = Color.FromArgb(230, 230, 230);

        btnSelectAction.Text = LocalizedStrings.Text207();
        btnModuleConfig.SetText(LocalizedStrings.Text203());
        btnAdditionInfo.SetText(LocalizedStrings.Text204());
        btnExistProject.SetText(LocalizedStrings.Text205());
        btnCreateProject.SetText(LocalizedStrings.Text206());
        
        // The four leading spaces push the version text right inside its auto-sized label, which
        // shares x 896 with the two date labels.
        btnVersionInfo.Text = "    " + AppConfig.GetVersion();
        btnNaPartName.Text = AppConfig.GetDb1Date();
        btnProfile.Text = AppConfig.GetDb2Date();
    }

    public void AddCommandHandler(ButtonCommandHandler handler)
    {
        ButtonCommandHandler current = this.commandHandler;
        ButtonCommandHandler original;
        do
        {
            original = current;
            var combined = (ButtonCommandHandler) System.Delegate.Combine(original,  handler);
            // Publishes combined only if commandHandler still equals original; a concurrent change
            // makes CompareExchange return the new value, and the loop retries with it.
            current = System.Threading.Interlocked.CompareExchange(ref this.commandHandler, combined, original);
        } while (current != original);
    }
    
    public void RemoveCommandHandler(ButtonCommandHandler handler)
    {
        ButtonCommandHandler current = this.commandHandler;
        ButtonCommandHandler original;
        do
        {
            original = current;
            // Removing a handler that was never added leaves the delegate as it was; removing the
            // last one leaves null, which the click methods skip.
            var removed = (ButtonCommandHandler) System.Delegate.Remove(original, handler);
            current = System.Threading.Interlocked.CompareExchange(ref this.commandHandler, removed, original);
        } while (current != original);
    }

    private void OnExistProjectClick(object sender, EventArgs args)
    {
        if (null != commandHandler)
        {
            commandHandler(ButtonCommand.ExistProject);
        }
    }

    private void OnAdditionalInfoClick(object sender, EventArgs args)
    {
        if (null != commandHandler)
        {
            commandHandler(ButtonCommand.AdditionalInfo);
        }
    }

    private void OnCreateProjectClick(object sender, EventArgs args)
    {
        if (null != commandHandler)
        {
            commandHandler(ButtonCommand.CreateProject);
        }
    }

    private void OnModuleConfigClick(object sender, EventArgs args)
    {
        if (null != commandHandler)
        {
            commandHandler(ButtonCommand.ModuleConfig);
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
    
	/// <summary>
	/// The bands sit at y 0, 250 and 561 with heights 100, 157 and 100. This leaves gaps of 150 and
	/// 154 pixels showing the control's own background, and the last band ends exactly at the
	/// 661-pixel height.
	/// </summary>
	private void InitializeComponent()
	{
        this.actionSelectPanel = new System.Windows.Forms.Panel();
        this.btnSelectAction = new AutoHeightLabel();
        this.mainActionSettingPanel = new System.Windows.Forms.Panel();
        this.btnCreateProject = new GradientTextPanel();
        this.btnAdditionInfo = new GradientTextPanel();
        this.btnExistProject = new GradientTextPanel();
        this.fixedPanel = new System.Windows.Forms.Panel();
        this.pbxLogo = new System.Windows.Forms.PictureBox();
        this.btnProfile = new AutoHeightLabel();
        this.btnNaPartName = new AutoHeightLabel();
        this.btnVersionInfo = new AutoHeightLabel();
        this.btnModuleConfig = new GradientTextPanel();
        this.actionSelectPanel.SuspendLayout();
        this.mainActionSettingPanel.SuspendLayout();
        this.fixedPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pbxLogo)).BeginInit();
        this.SuspendLayout();
        // 
        // actionSelectPanel
        // 
        this.actionSelectPanel.BackColor = System.Drawing.Color.DimGray;
        this.actionSelectPanel.Controls.Add(this.btnSelectAction);
        this.actionSelectPanel.Location = new System.Drawing.Point(0, 0);
        this.actionSelectPanel.Margin = new System.Windows.Forms.Padding(0);
        this.actionSelectPanel.Name = "actionSelectPanel";
        this.actionSelectPanel.Size = new System.Drawing.Size(1026, 100);
        this.actionSelectPanel.TabIndex = 0;
        // 
        // btnSelectAction
        // 
        this.btnSelectAction.AutoSize = true;
        this.btnSelectAction.Font = new System.Drawing.Font("Verdana", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnSelectAction.ForeColor = System.Drawing.Color.White;
        this.btnSelectAction.Location = new System.Drawing.Point(42, 35);
        this.btnSelectAction.Name = "btnSelectAction";
        this.btnSelectAction.Size = new System.Drawing.Size(79, 26);
        this.btnSelectAction.TabIndex = 0;
        this.btnSelectAction.Text = "btnSelectAction";
        // 
        // mainActionSettingPanel
        // 
        this.mainActionSettingPanel.BackColor = System.Drawing.Color.DimGray;
        this.mainActionSettingPanel.Controls.Add(this.btnCreateProject);
        this.mainActionSettingPanel.Controls.Add(this.btnAdditionInfo);
        this.mainActionSettingPanel.Controls.Add(this.btnExistProject);
        this.mainActionSettingPanel.Location = new System.Drawing.Point(0, 250);
        this.mainActionSettingPanel.Margin = new System.Windows.Forms.Padding(0);
        this.mainActionSettingPanel.Name = "mainActionSettingPanel";
        this.mainActionSettingPanel.Size = new System.Drawing.Size(1026, 157);
        this.mainActionSettingPanel.TabIndex = 1;
        // 
        // createProject
        // 
        this.btnCreateProject.SetBorderWidth(1.5F);
        this.btnCreateProject.SetGradientEndColor(System.Drawing.Color.FromArgb(80, 80, 80));
        this.btnCreateProject.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnCreateProject.ForeColor = System.Drawing.Color.White;
        this.btnCreateProject.Location = new System.Drawing.Point(404, 109);
        this.btnCreateProject.Name = "createProject";
        this.btnCreateProject.Size = new System.Drawing.Size(218, 32);
        this.btnCreateProject.SetGradientStartColor(System.Drawing.Color.FromArgb(153, 153, 153));
        this.btnCreateProject.TabIndex = 2;
        this.btnCreateProject.SetText("createProject");
        this.btnCreateProject.Click += new System.EventHandler(this.OnCreateProjectClick);
        // 
        // btnAdditionInfo
        // 
        this.btnAdditionInfo.SetBorderWidth(1.5F);
        this.btnAdditionInfo.SetGradientEndColor(System.Drawing.Color.FromArgb(80, 80, 80));
        this.btnAdditionInfo.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnAdditionInfo.ForeColor = System.Drawing.Color.White;
        this.btnAdditionInfo.Location = new System.Drawing.Point(404, 62);
        this.btnAdditionInfo.Name = "btnAdditionInfo";
        this.btnAdditionInfo.Size = new System.Drawing.Size(218, 32);
        this.btnAdditionInfo.SetGradientStartColor(System.Drawing.Color.FromArgb(153, 153, 153));
        this.btnAdditionInfo.TabIndex = 1;
        this.btnAdditionInfo.SetText("btnAdditionalInfo");
        this.btnAdditionInfo.Click += new System.EventHandler(this.OnAdditionalInfoClick);
        // 
        // btnExistProject
        // 
        this.btnExistProject.SetBorderWidth(1.5F);
        this.btnExistProject.SetGradientEndColor(System.Drawing.Color.FromArgb(80, 80, 80));
        this.btnExistProject.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnExistProject.ForeColor = System.Drawing.Color.White;
        this.btnExistProject.Location = new System.Drawing.Point(404, 18);
        this.btnExistProject.Name = "btnExistProject";
        this.btnExistProject.Size = new System.Drawing.Size(218, 32);
        this.btnExistProject.SetGradientStartColor(System.Drawing.Color.FromArgb(153, 153, 153));
        this.btnExistProject.TabIndex = 0;
        this.btnExistProject.SetText("btnExistProject");
        this.btnExistProject.Click += new System.EventHandler(this.OnExistProjectClick);
        // 
        // fixedPanel
        // 
        this.fixedPanel.BackColor = System.Drawing.Color.DimGray;
        this.fixedPanel.Controls.Add(this.pbxLogo);
        this.fixedPanel.Controls.Add(this.btnProfile);
        this.fixedPanel.Controls.Add(this.btnNaPartName);
        this.fixedPanel.Controls.Add(this.btnVersionInfo);
        this.fixedPanel.Controls.Add(this.btnModuleConfig);
        this.fixedPanel.Location = new System.Drawing.Point(0, 561);
        this.fixedPanel.Margin = new System.Windows.Forms.Padding(0);
        this.fixedPanel.Name = "fixedPanel";
        this.fixedPanel.Size = new System.Drawing.Size(1026, 100);
        this.fixedPanel.TabIndex = 2;
        // 
        // pbx_drasaRio
        // 
        this.pbxLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        this.pbxLogo.Image = ImageResources.BitmapResource36();
        this.pbxLogo.Location = new System.Drawing.Point(26, 18);
        this.pbxLogo.Name = "pbx_drasaRio";
        this.pbxLogo.Size = new System.Drawing.Size(124, 74);
        this.pbxLogo.TabIndex = 7;
        this.pbxLogo.TabStop = false;
        // 
        // btnProfile
        // 
        this.btnProfile.AutoSize = true;
        this.btnProfile.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnProfile.ForeColor = System.Drawing.Color.DarkGray;
        this.btnProfile.Location = new System.Drawing.Point(896, 64);
        this.btnProfile.Name = "btnProfile";
        this.btnProfile.Size = new System.Drawing.Size(93, 17);
        this.btnProfile.TabIndex = 6;
        this.btnProfile.Text = "btnProfileInfo";
        // 
        // btnNaPartName
        // 
        this.btnNaPartName.AutoSize = true;
        this.btnNaPartName.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnNaPartName.ForeColor = System.Drawing.Color.DarkGray;
        this.btnNaPartName.Location = new System.Drawing.Point(896, 43);
        this.btnNaPartName.Name = "btnNaPartName";
        this.btnNaPartName.Size = new System.Drawing.Size(93, 17);
        this.btnNaPartName.TabIndex = 5;
        this.btnNaPartName.Text = "btnNaPartName";
        // 
        // btnVersionInfo
        // 
        this.btnVersionInfo.AutoSize = true;
        this.btnVersionInfo.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnVersionInfo.ForeColor = System.Drawing.Color.DarkGray;
        this.btnVersionInfo.Location = new System.Drawing.Point(896, 22);
        this.btnVersionInfo.Name = "btnVersionInfo";
        this.btnVersionInfo.Size = new System.Drawing.Size(69, 17);
        this.btnVersionInfo.TabIndex = 4;
        this.btnVersionInfo.Text = "btnVersion";
        // 
        // btnModuleConfig
        // 
        this.btnModuleConfig.SetBorderWidth(1.5F);
        this.btnModuleConfig.SetGradientEndColor(System.Drawing.Color.FromArgb(80, 80, 80));
        this.btnModuleConfig.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnModuleConfig.ForeColor = System.Drawing.Color.White;
        this.btnModuleConfig.Location = new System.Drawing.Point(423, 33);
        this.btnModuleConfig.Name = "btnModuleConfig";
        this.btnModuleConfig.Size = new System.Drawing.Size(178, 32);
        this.btnModuleConfig.SetGradientStartColor(System.Drawing.Color.FromArgb(153, 153, 153));
        this.btnModuleConfig.TabIndex = 3;
        this.btnModuleConfig.SetText("btnModuleConfig");
        this.btnModuleConfig.Click += new System.EventHandler(this.OnModuleConfigClick);
        // 
        // CogTab
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.Gainsboro;
        this.Controls.Add(this.fixedPanel);
        this.Controls.Add(this.mainActionSettingPanel);
        this.Controls.Add(this.actionSelectPanel);
        this.Name = "CogTab";
        this.Size = new System.Drawing.Size(1026, 661);
        this.actionSelectPanel.ResumeLayout(false);
        this.actionSelectPanel.PerformLayout();
        this.mainActionSettingPanel.ResumeLayout(false);
        this.fixedPanel.ResumeLayout(false);
        this.fixedPanel.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pbxLogo)).EndInit();
        this.ResumeLayout(false);

	}
}
