/*
 * Drives a three-step pick of model, FW type and variant, each in its own list, and hands the
 * three chosen strings to subscribers when OK is pressed. A choice in the first or second list
 * raises a handler with the chosen text, and FillSecondList and FillThirdList fill the next lists.
 * FillFirstList puts a placeholder entry first; while it is chosen, the second list holds only a
 * fixed text and stays disabled, so OK cannot be enabled. OK is disabled on every model or type
 * change and enabled only from the variant list's handler. Showing or hiding the panel resets the
 * lists to that placeholder state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

public sealed class ItemSelectionForm : BasePanel
{
    private IContainer components;
    private ProgressBar progressBar1;
    private ImageButton2 button_Ok;
    private AutoHeightLabel label_SelectProductType;
    private AutoHeightLabel label_Welcome;
    private AutoHeightLabel label_Model;
    private AutoHeightLabel label_FW;
    private AutoHeightLabel label_Variant;
    private DarkListBox listModels;
    private DarkListBox listFWTypes;
    private DarkListBox listVariants;
    private AutoHeightLabel label_path;
    /// <summary>
    /// Read only when the variant selection changes, so calling SetWarningVisible does not by
    /// itself enable or disable OK.
    /// </summary>
    private bool _warningvisible = false;  
    public delegate void FirstItemSelectedHandler(string item);
    public delegate void SecondItemSelectedHandler(string item);
    public delegate void SubmitHandler(string modelstr,string fwStr,string varieantstr);

    private ItemSelectionForm.FirstItemSelectedHandler _selectModelHandle;
    private ItemSelectionForm.SecondItemSelectedHandler _selectFWTypeHandle;
    private ItemSelectionForm.SubmitHandler _submitHandle;
    /// <summary>
    /// Localized text shown as the only FW type entry while the placeholder model is selected; set
    /// in the constructor.
    /// </summary>
    private string NewProject = string.Empty;
    public ItemSelectionForm()
    {
        InitializeComponent();

        //make picture location to uppper left corner
        this.Location = new Point(0, 0);
        // OK starts disabled until a variant handler run turns it on.
        button_Ok.DisableButton();
        label_path.Text=LocalizedStrings.Text029();
        label_SelectProductType.Text = LocalizedStrings.Text027();
        label_Welcome.Text = LocalizedStrings.Text028();
        label_Model.Text=LocalizedStrings.Text025();
        label_Variant.Text=LocalizedStrings.Text026();
        label_FW.Text=LocalizedStrings.Text030();
        button_Ok.Text = LocalizedStrings.Text024();
        this.NewProject = LocalizedStrings.Text031();
    }
    protected override void Dispose(bool disposing)
    {
        // Only a managed dispose releases the designer's components; the base class is always
        // called last.
        if (disposing) {
            if (components != null) {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }
   
    /// <summary>
    /// This method is required for Windows Forms designer support. Do not change the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemSelectionForm));
        this.progressBar1 = new System.Windows.Forms.ProgressBar();
        this.listVariants = new DarkListBox();
        this.listFWTypes = new DarkListBox();
        this.listModels = new DarkListBox();
        this.label_Variant = new AutoHeightLabel();
        this.label_FW = new AutoHeightLabel();
        this.label_Model = new AutoHeightLabel();
        this.label_Welcome = new AutoHeightLabel();
        this.label_SelectProductType = new AutoHeightLabel();
        this.button_Ok = new ImageButton2();
        this.label_path = new AutoHeightLabel();
        this.SuspendLayout();
        // 
        // progressBar1
        // 
        this.progressBar1.Location = new System.Drawing.Point(60, 518);
        this.progressBar1.Name = "progressBar1";
        this.progressBar1.Size = new System.Drawing.Size(762, 18);
        this.progressBar1.TabIndex = 0;
        this.progressBar1.Visible = false;
        // 
        // listVariants
        // 
        this.listVariants.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.listVariants.Font = new System.Drawing.Font("MS UI Gothic", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.listVariants.FormattingEnabled = true;
        this.listVariants.ItemHeight = 17;
        this.listVariants.Location = new System.Drawing.Point(582, 192);
        this.listVariants.Name = "listVariants";
        this.listVariants.Size = new System.Drawing.Size(208, 272);
        this.listVariants.TabIndex = 12;
        this.listVariants.SelectedIndexChanged += new System.EventHandler(this.Handle_select_variantListSelectedIndexChanged);
        // 
        // listFWTypes
        // 
        this.listFWTypes.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.listFWTypes.Font = new System.Drawing.Font("MS UI Gothic", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.listFWTypes.FormattingEnabled = true;
        this.listFWTypes.ItemHeight = 17;
        this.listFWTypes.Location = new System.Drawing.Point(321, 192);
        this.listFWTypes.Name = "listFWTypes";
        this.listFWTypes.Size = new System.Drawing.Size(208, 272);
        this.listFWTypes.TabIndex = 11;
        this.listFWTypes.SelectedIndexChanged += new System.EventHandler(this.Handle_select_fwtypeListSelectedIndexChanged);
        // 
        // listModels
        // 
        this.listModels.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.listModels.Font = new System.Drawing.Font("MS UI Gothic", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.listModels.FormattingEnabled = true;
        this.listModels.ItemHeight = 17;
        this.listModels.Location = new System.Drawing.Point(60, 192);
        this.listModels.Name = "listModels";
        this.listModels.Size = new System.Drawing.Size(208, 272);
        this.listModels.TabIndex = 10;
        this.listModels.SelectedIndexChanged += new System.EventHandler(this.Handle_select_modelListSelectedIndexChanged);
        // 
        // label_Variant
        // 
        this.label_Variant.AutoSize = true;
        this.label_Variant.Font = new System.Drawing.Font("MS UI Gothic", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.label_Variant.Location = new System.Drawing.Point(578, 160);
        this.label_Variant.Name = "label_Variant";
        this.label_Variant.Size = new System.Drawing.Size(77, 19);
        this.label_Variant.TabIndex = 6;
        this.label_Variant.Text = "label_Variant";
        // 
        // label_FW
        // 
        this.label_FW.AutoSize = true;
        this.label_FW.Font = new System.Drawing.Font("MS UI Gothic", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.label_FW.Location = new System.Drawing.Point(317, 160);
        this.label_FW.Name = "label_FW";
        this.label_FW.Size = new System.Drawing.Size(63, 19);
        this.label_FW.TabIndex = 5;
        this.label_FW.Text = "label_FW";
        // 
        // label_Model
        // 
        this.label_Model.AutoSize = true;
        this.label_Model.Font = new System.Drawing.Font("MS UI Gothic", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.label_Model.Location = new System.Drawing.Point(58, 160);
        this.label_Model.Name = "label_Model";
        this.label_Model.Size = new System.Drawing.Size(71, 19);
        this.label_Model.TabIndex = 4;
        this.label_Model.Text = "label_Model";
        // 
        // label_Welcome
        // 
        this.label_Welcome.Font = new System.Drawing.Font("MS UI Gothic", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.label_Welcome.Location = new System.Drawing.Point(58, 64);
        this.label_Welcome.Name = "label_Welcome";
        this.label_Welcome.Size = new System.Drawing.Size(762, 19);
        this.label_Welcome.TabIndex = 3;
        this.label_Welcome.Text = "label_Welcome";
        // 
        // label_SelectProductType
        // 
        this.label_SelectProductType.Font = new System.Drawing.Font("MS UI Gothic", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.label_SelectProductType.Location = new System.Drawing.Point(57, 25);
        this.label_SelectProductType.Name = "label_SelectProductType";
        this.label_SelectProductType.Size = new System.Drawing.Size(733, 29);
        this.label_SelectProductType.TabIndex = 2;
        this.label_SelectProductType.Text = "label_SelectProductType";
        // 
        // button_Ok
        // 
        this.button_Ok.FlatAppearance.BorderSize = 0;
        this.button_Ok.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
        this.button_Ok.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
        this.button_Ok.Font = new System.Drawing.Font("MS UI Gothic", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.button_Ok.Location = new System.Drawing.Point(581, 497);
        this.button_Ok.Name = "button_Ok";
        this.button_Ok.Size = new System.Drawing.Size(142, 36);
        this.button_Ok.TabIndex = 1;
        this.button_Ok.Text = "button_Ok";
        this.button_Ok.SetToggleMode(false);
        this.button_Ok.SetChecked(false);
        this.button_Ok.Click += new System.EventHandler(this.Button_OkClick);
        // 
        // label_path
        // 
        this.label_path.AutoSize = true;
        this.label_path.Font = new System.Drawing.Font("MS UI Gothic", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
        this.label_path.ForeColor = System.Drawing.Color.DarkRed;
        this.label_path.Location = new System.Drawing.Point(58, 467);
        this.label_path.Name = "label_path";
        this.label_path.Size = new System.Drawing.Size(112, 19);
        this.label_path.TabIndex = 18;
        this.label_path.Text = "label_path";
        this.label_path.Visible = false;
        // 
        // ItemSelectionForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.label_path);
        this.Controls.Add(this.listVariants);
        this.Controls.Add(this.listFWTypes);
        this.Controls.Add(this.listModels);
        this.Controls.Add(this.label_Variant);
        this.Controls.Add(this.label_FW);
        this.Controls.Add(this.label_Model);
        this.Controls.Add(this.label_Welcome);
        this.Controls.Add(this.label_SelectProductType);
        this.Controls.Add(this.button_Ok);
        this.Controls.Add(this.progressBar1);
        this.Name = "ItemSelectionForm";
        this.Size = new System.Drawing.Size(841, 556);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    public void FillFirstList(List<string> strList)
    {
        // All three lists are cleared first so no stale type or variant survives a refill.
        this.listFWTypes.Items.Clear();
        this.listVariants.Items.Clear();
        this.listModels.Items.Clear();
        // The TextValue placeholder always sits at index 0; FillSecondList and ResetSelections
        // detect it by its type and index.
        this.listModels.Items.Add(new TextValue(ResourceStrings.DecodeString(1055513809)));

        this.listModels.Items.AddRange(strList.ToArray());

        // Always true here because of the placeholder, so index 0 is chosen; after Clear the index
        // was -1, so this raises the model handler with the placeholder's text.
        if (this.listModels.Items.Count > 0) {
            this.listModels.SelectedIndex = 0;//auto select the first one
        }
        this.button_Ok.DisableButton();
    }

    public void FillSecondList(List<string> strList)
    {
        this.listVariants.Items.Clear();
        this.listFWTypes.Items.Clear();

        // The placeholder model gets no real types: strList is ignored, and the disabled list
        // keeps its single entry unselected.
        if (this.listModels.SelectedItem is TextValue) {
            this.listFWTypes.Items.Add(this.NewProject);
            this.listFWTypes.Enabled = false;
        } else {
            this.listFWTypes.Items.AddRange(strList.ToArray());
            this.listFWTypes.Enabled = true;
        }

        this.button_Ok.DisableButton();

        // A single real type is chosen automatically, which raises the FW type handler; with two
        // or more the user must pick.
        if (this.listFWTypes.Items.Count == 1 && this.listFWTypes.Enabled == true) {
            this.listFWTypes.SelectedIndex = 0;
        }
    }


    /// <summary>
    /// Clears only the variant list; the model and type selections are kept.
    /// </summary>
    public void FillThirdList(List<string> strList)
    {
        this.listVariants.Items.Clear();
        this.listVariants.Items.AddRange(strList.ToArray());

        // One variant is selected automatically, which runs the variant handler and may enable OK;
        // with two or more OK stays as it was.
        if (this.listVariants.Items.Count == 1) {
            this.listVariants.SelectedIndex = 0;//auto select the first one
        }
    }
    //show the warning text or not
    public void SetWarningVisible(bool On_Off)
    {
        this._warningvisible = On_Off;
        if (this._warningvisible == true) {
            this.label_path.Visible = true;
        } else {
            this.label_path.Visible = false;
        }
    }



    //Select Model Item handler
    public void AddFirstItemSelectedHandler(ItemSelectionForm.FirstItemSelectedHandler value)
    {
        // Lock-free add: read the current delegate, build the combined one, and swap it in only if
        // the field is still unchanged; if another thread changed it in between, retry with the
        // newer value.
        ItemSelectionForm.FirstItemSelectedHandler selectModelDelegate = this._selectModelHandle;
        ItemSelectionForm.FirstItemSelectedHandler selectModelDelegate2;
        do {
            selectModelDelegate2 = selectModelDelegate;
            ItemSelectionForm.FirstItemSelectedHandler value2 = (ItemSelectionForm.FirstItemSelectedHandler)Delegate.Combine(selectModelDelegate2, value);
            selectModelDelegate = System.Threading.Interlocked.CompareExchange<ItemSelectionForm.FirstItemSelectedHandler>(ref this._selectModelHandle, value2, selectModelDelegate2);
        }
        while (selectModelDelegate != selectModelDelegate2);
    }

    public void RemoveFirstItemSelectedHandler(ItemSelectionForm.FirstItemSelectedHandler value)
    {
        ItemSelectionForm.FirstItemSelectedHandler selectModelDelegate = this._selectModelHandle;
        ItemSelectionForm.FirstItemSelectedHandler selectModelDelegate2;
        do {
            selectModelDelegate2 = selectModelDelegate;
            // Delegate.Remove leaves the list unchanged when value is not registered and returns
            // null when the last handler goes, which the null checks before each call rely on.
            ItemSelectionForm.FirstItemSelectedHandler value2 = (ItemSelectionForm.FirstItemSelectedHandler)Delegate.Remove(selectModelDelegate2, value);
            selectModelDelegate = System.Threading.Interlocked.CompareExchange<ItemSelectionForm.FirstItemSelectedHandler>(ref this._selectModelHandle, value2, selectModelDelegate2);
        }
        while (selectModelDelegate != selectModelDelegate2);
    }

    void Handle_select_modelListSelectedIndexChanged(object sender, EventArgs e)
    {

        // Any model change invalidates the type and variant below it, so OK is turned off even
        // when no handler is registered.
        this.button_Ok.DisableButton();
        // Clearing or refilling the list can leave SelectedIndex at -1; the check keeps
        // SelectedItem from being used while it is null.
        if (this.listModels.SelectedIndex != -1 && this._selectModelHandle != null) {
            this._selectModelHandle(this.listModels.SelectedItem.ToString());
        }
    }

    //Select FW type handler
    public void AddSecondItemSelectedHandler(ItemSelectionForm.SecondItemSelectedHandler value)
    {
        ItemSelectionForm.SecondItemSelectedHandler selectFWTypeDelegate = this._selectFWTypeHandle;
        ItemSelectionForm.SecondItemSelectedHandler selectFWTypeDelegate2;
        do {
            selectFWTypeDelegate2 = selectFWTypeDelegate;
            ItemSelectionForm.SecondItemSelectedHandler value2 = (ItemSelectionForm.SecondItemSelectedHandler)Delegate.Combine(selectFWTypeDelegate2, value);
            selectFWTypeDelegate = System.Threading.Interlocked.CompareExchange<ItemSelectionForm.SecondItemSelectedHandler>(ref this._selectFWTypeHandle, value2, selectFWTypeDelegate2);
        }
        while (selectFWTypeDelegate != selectFWTypeDelegate2);
    }

    public void RemoveSecondItemSelectedHandler(ItemSelectionForm.SecondItemSelectedHandler value)
    {
        ItemSelectionForm.SecondItemSelectedHandler selectFWTypeDelegate = this._selectFWTypeHandle;
        ItemSelectionForm.SecondItemSelectedHandler selectFWTypeDelegate2;
        do {
            selectFWTypeDelegate2 = selectFWTypeDelegate;
            ItemSelectionForm.SecondItemSelectedHandler value2 = (ItemSelectionForm.SecondItemSelectedHandler)Delegate.Remove(selectFWTypeDelegate2, value);
            selectFWTypeDelegate = System.Threading.Interlocked.CompareExchange<ItemSelectionForm.SecondItemSelectedHandler>(ref this._selectFWTypeHandle, value2, selectFWTypeDelegate2);
        }
        while (selectFWTypeDelegate != selectFWTypeDelegate2);
    }


    void Handle_select_fwtypeListSelectedIndexChanged(object sender, EventArgs e)
    {
        // Same rules as the model handler: OK goes off first, and the handler runs only for a real
        // selection.
        this.button_Ok.DisableButton();

        if (this.listFWTypes.SelectedIndex != -1 && this._selectFWTypeHandle != null) {
            this._selectFWTypeHandle(this.listFWTypes.SelectedItem.ToString());
        }
    }


    void Handle_select_variantListSelectedIndexChanged(object sender, EventArgs e)
    {

        // OK is enabled only while a variant and a type are selected and no warning is shown; the
        // placeholder model's type entry is never selected.
        if (this.listVariants.SelectedIndex != -1 && this.listFWTypes.SelectedIndex != -1 && this._warningvisible == false) {
            this.button_Ok.EnableButton();
        } else {
            this.button_Ok.DisableButton();
        }
    }

    #region Ok_Btn
    public void AddSubmitHandler(ItemSelectionForm.SubmitHandler value)
    {
        ItemSelectionForm.SubmitHandler submitDelegate = this._submitHandle;
        ItemSelectionForm.SubmitHandler submitDelegate2;
        do {
            submitDelegate2 = submitDelegate;
            ItemSelectionForm.SubmitHandler value2 = (ItemSelectionForm.SubmitHandler)Delegate.Combine(submitDelegate2, value);
            submitDelegate = System.Threading.Interlocked.CompareExchange<ItemSelectionForm.SubmitHandler>(ref this._submitHandle, value2, submitDelegate2);
        }
        while (submitDelegate != submitDelegate2);
    }

    public void RemoveSubmitHandler(ItemSelectionForm.SubmitHandler value)
    {
        ItemSelectionForm.SubmitHandler submitDelegate = this._submitHandle;
        ItemSelectionForm.SubmitHandler submitDelegate2;
        do {
            submitDelegate2 = submitDelegate;
            ItemSelectionForm.SubmitHandler value2 = (ItemSelectionForm.SubmitHandler)Delegate.Remove(submitDelegate2, value);
            submitDelegate = System.Threading.Interlocked.CompareExchange<ItemSelectionForm.SubmitHandler>(ref this._submitHandle, value2, submitDelegate2);
        }
        while (submitDelegate != submitDelegate2);
    }

    /// <summary>
    /// The click needs a selection in all three lists, which holds while OK is enabled by the
    /// variant handler.
    /// </summary>
    void Button_OkClick(object sender, EventArgs e)
    {
        if (this._submitHandle != null) {
            // OK is disabled before the call so a second click cannot submit the same choice twice
            // while the handler runs.
            this.button_Ok.DisableButton();
            this._submitHandle(this.listModels.SelectedItem.ToString(), this.listFWTypes.SelectedItem.ToString(), this.listVariants.SelectedItem.ToString());
        }
    }
    #endregion
    /// <summary>
    /// Returns to the placeholder state without a new model list; any model strings already present
    /// are kept.
    /// </summary>
    public void ResetSelections()
    {
        listModels.Focus();
        this.listFWTypes.Items.Clear();
        this.listVariants.Items.Clear();
        if (this.listModels.Items.Count > 0) {
            // Setting an index that is already 0 raises no change event, so the placeholder's
            // single type entry is added directly; the list's enabled state is left as it was.
            if (this.listModels.SelectedIndex == 0) {
                this.listFWTypes.Items.Add(this.NewProject);
            } else {
                // Moving to index 0 raises the model handler, which is expected to refill the type
                // list for the placeholder.
                this.listModels.SelectedIndex = 0;
            }
        }
    }

    protected override void OnVisibleChanged(EventArgs e)
    {
        // Runs on both show and hide, and before the base call, so VisibleChanged subscribers
        // already see the reset lists.
        ResetSelections();
        base.OnVisibleChanged(e);
    }
}
