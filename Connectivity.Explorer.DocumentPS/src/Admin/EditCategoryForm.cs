/*
 * A modal dialog for creating, copying or editing one category. The constructor builds the
 * controls, then Init uses the command to build a working EntityCategory, sets the help topic and
 * has Populate copy that category into the controls. On OK, control characters are stripped from
 * the name and ValidateCategoryName trims it and checks its length, its characters and whether it
 * duplicates a name from the view model. Only a name that passes all checks is copied back with
 * the other control values into the working category, and the dialog then closes with OK. The
 * caller reads the result through Category.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using VDF = Autodesk.DataManagement.Client.Framework;

using Connectivity.Explorer.DocumentPS.Admin.ViewModel;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Admin;
using Connectivity.Explorer.Document.Objects;
using Connectivity.ClientShared.Doc.Presentation.API.Utils;
using Connectivity.Common;
using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using SkinUtils = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;

namespace Connectivity.Explorer.DocumentPS.Admin
{
	/// <summary>
	/// Dialog that creates, copies or edits a category. Changes go into its own EntityCategory
	/// instance, read back through Category after the dialog returns OK.
	/// </summary>
	public class EditCategoryForm : Connectivity.Explorer.Framework.XtraExplorerDialog
	{
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label m_namelabel;
        private DevExpress.XtraEditors.TextEdit m_categoryNametextBox;
        private System.Windows.Forms.Label m_colorlabel;
        private DevExpress.XtraEditors.CheckEdit m_availableCheckBox;
        private DevExpress.XtraEditors.SimpleButton m_okButton;
        private DevExpress.XtraEditors.SimpleButton m_cancelButton;
        private System.Windows.Forms.Label m_descriptionlabel;
        private DevExpress.XtraEditors.TextEdit m_descriptionTextBox;
        private DevExpress.XtraEditors.ColorPickEdit m_categroyColorPickEdit;

        /// <summary>
        /// Stays null when Init gets no view model, because Populate is then never run.
        /// </summary>
        private VDF.Vault.Currency.Entities.EntityCategory m_category = null;
        /// <summary>
        /// Supplies the list of existing category names, used both to propose a starting name and
        /// to detect duplicates, and the entity class given to a new category.
        /// </summary>
        private ConfigureCategories m_categoriesViewModel = null;
        /// <summary>
        /// Chooses how Init builds the working category and whether ValidateCategoryName drops the
        /// category's own name from the duplicate check.
        /// </summary>
        private CommandName m_commandType;

        /// <summary>
        /// InitializeComponent must run before Init, because Populate writes into the controls that
        /// it creates.
        /// </summary>
        public EditCategoryForm(ConfigureCategories categoriesViewModel, VDF.Vault.Currency.Entities.EntityCategory category, CommandName command)
        {
            InitializeComponent();
            Init(categoriesViewModel, category, command);
            // The dialog colors must match the explorer colors.
            SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);
        }

        /// <summary>
        /// Holds the working category. After OK it has the edited values. After Cancel it keeps the
        /// values Init built, which for New is an unsaved category with the proposed name.
        /// </summary>
        public VDF.Vault.Currency.Entities.EntityCategory Category
        {
            get
            {
                return m_category;
            }
        }

        private void m_cancelbutton_Click(object sender, EventArgs e)
        {
            // The designer gives the cancel button DialogResult.Cancel, so the dialog closes with
            // that result.
            Close();
        }
        /// <summary>
        /// The OK button has no DialogResult of its own, so the dialog stays open until a name
        /// passes validation.
        /// </summary>
        private void m_okbutton_Click(object sender, EventArgs e)
        {
            // remove invalid character from category name
            Regex replacement = new Regex(@"[\x00-\x08\x0b-\x0c\x0e-\x1f]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            // Removes ASCII control characters except tab, line feed and carriage return. This
            // runs before validation so the checks see the cleaned name.
            m_categoryNametextBox.Text = replacement.Replace(m_categoryNametextBox.Text, string.Empty);

            // ValidateCategoryName also writes the trimmed name back into the text box, so the
            // name saved below is the trimmed one.
            bool validName = ValidateCategoryName();
            if (!validName)
            {
                // Focus and select the whole name so the user can retype it at once.
                m_categoryNametextBox.Focus();
                m_categoryNametextBox.Select(0, m_categoryNametextBox.Text.Length);
            }
            else
            {
                // The category is only written once every check has passed, so a cancelled dialog
                // leaves it untouched.
                m_category.IsEnabled = m_availableCheckBox.Checked;
                m_category.Name = m_categoryNametextBox.Text;
                m_category.Description = m_descriptionTextBox.Text;
                m_category.Color = m_categroyColorPickEdit.Color;
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Returns at once without a view model, leaving the command unset and the controls at
        /// their designer defaults.
        /// </summary>
        private void Init(ConfigureCategories viewModel, VDF.Vault.Currency.Entities.EntityCategory category, CommandName command)
        {
            if (viewModel == null)
            {
                return;
            }
            m_commandType = command;
            m_categoriesViewModel = viewModel;

            // Each command also sets the help topic shown by the dialog.
            if (command == CommandName.New)
            {
                // Passes the existing names along with the base name, so CategoryUtils can choose
                // the proposed name with them in view.
                string newName = CategoryUtils.GetInitialName(Resource.CategoryConfiguration_NewCategoryName, m_categoriesViewModel.GetAllCategoryNameList());
                // A new category is never default and starts enabled, so the availability box
                // stays editable.
                m_category = new VDF.Vault.Currency.Entities.EntityCategory(-2L, CategoryImageList.Instance().InitialColor, string.Empty, newName, string.Empty, viewModel.SelectedEntityClass, false, true);
                HelpKeyword = "ID_CREATECATEGORY.htm";
            }
            else if (command == CommandName.Copy)
            {
                // The copy name is built by formatting the resource text with the source
                // category's name before it is checked against the existing names.
                string copyName = CategoryUtils.GetInitialName(string.Format(Resource.CategoryConfiguration_CopyCategoryName, category.Name), m_categoriesViewModel.GetAllCategoryNameList());
                // Keeps the proposed copy name within the 255-character limit that
                // ValidateCategoryName enforces.
                if (copyName.Length > 255)
                {
                    // For example, a 300-character proposal keeps only its first 255 characters.
                    copyName = copyName.Substring(0, 255);
                }
                // The copy gets no system name and is never default, even when the source is.
                m_category = new VDF.Vault.Currency.Entities.EntityCategory(category.ID, category.Color, string.Empty, copyName, category.Description, category.AssociatedEntityClass, false, category.IsEnabled);
                HelpKeyword = "ID_COPYCATEGORY.htm";
            }
            else if (command == CommandName.Edit)
            {
                // Edits a new instance built from the source fields, so the caller's category
                // changes only through Category after OK.
                m_category = new VDF.Vault.Currency.Entities.EntityCategory(category.ID, category.Color, category.SystemName, category.Name, category.Description, category.AssociatedEntityClass, category.IsDefault, category.IsEnabled);
                HelpKeyword = "ID_EDITCATEGORY.htm";
            }

            // Runs only after one of the branches above has set m_category, since it reads that
            // category's fields.
            Populate();
        }

        protected override void XtraCommonDialog_Load(object sender, System.EventArgs e)
        {
            // The base handler must run first; it performs the shared dialog load.
            base.XtraCommonDialog_Load(sender, e);

            // Set after the base load so the system icon-title font replaces whatever font the
            // base applies.
            Font iconTitleFont = Connectivity.Common.SystemFonts.IconTitleFont;
            this.Font = iconTitleFont;
        }

        /// <summary>
        /// Validates the category name for length, invalid characters and duplicates.
        /// </summary>
        private bool ValidateCategoryName()
        {
            // The trimmed text is written back, so the saved name never has leading or trailing
            // spaces.
            m_categoryNametextBox.Text = m_categoryNametextBox.Text.Trim();
            // Names over 255 characters are refused without a message.
            if (m_categoryNametextBox.Text.Length > 255)
            {
                return false;
            }
            // A name made only of spaces is empty after trimming and gets the invalid-characters
            // message, not a separate one.
            if (!CategoryUtils.VerifyValid(m_categoryNametextBox.Text) || string.IsNullOrEmpty(m_categoryNametextBox.Text))
            {
                // The format string receives "\r" for both of its placeholders.
                VDF.Forms.Library.ShowError(string.Format(Resource.InvalidCharactersError, "\r", "\r"), Resource.InvalidCharactersTitle);
                return false;
            }

            string duplicated = string.Empty;
            // List.Remove drops only the first equal entry and does nothing when the name is
            // absent.
            List<string> allCategoryNames = m_categoriesViewModel.GetAllCategoryNameList();
            if (m_commandType == CommandName.Edit)
            {
                // When editing, the category's current name is taken out so keeping it unchanged
                // is not reported as a duplicate.
                allCategoryNames.Remove(m_category.Name);
            }
            // When a match is found, CheckExistence fills duplicated with the matching name, which
            // the error message then shows.
            if (CategoryUtils.CheckExistence(m_categoryNametextBox.Text,
                allCategoryNames, ref duplicated))
            {
                VDF.Forms.Library.ShowError(string.Format(Resource.CategoryConfiguration_DuplicateNameError, duplicated), Resource.DuplicateNameTitle);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies the working category into the controls. A default category always shows as
        /// available, with the box locked. For a non-default category the box follows IsEnabled:
        /// IsDefault false with IsEnabled false gives an unchecked box that can still be edited.
        /// </summary>
        private void Populate()
        {
            m_categoryNametextBox.Text = m_category.Name;
            m_descriptionTextBox.Text = m_category.Description;

            if ((m_category.IsDefault == false) && (m_category.IsEnabled == true))
            {
                m_availableCheckBox.Checked = true;
            }
            else if (m_category.IsDefault == true)
            {
                m_availableCheckBox.Checked = true;
                m_availableCheckBox.Enabled = false;
            }
            else
            {
                m_availableCheckBox.Checked = false;
            }
            // The picker starts at the category's color, and the OK handler copies it back
            // unchanged if the user leaves it alone.
            m_categroyColorPickEdit.Color = m_category.Color;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit Dispose call, not during finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Always runs so the base form releases its own resources, whatever the disposing flag
            // is.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditCategoryForm));
            this.m_namelabel = new System.Windows.Forms.Label();
            this.m_categoryNametextBox = new DevExpress.XtraEditors.TextEdit();
            this.m_colorlabel = new System.Windows.Forms.Label();
            this.m_availableCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_okButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_descriptionlabel = new System.Windows.Forms.Label();
            this.m_descriptionTextBox = new DevExpress.XtraEditors.TextEdit();
            this.m_categroyColorPickEdit = new DevExpress.XtraEditors.ColorPickEdit();
            ((System.ComponentModel.ISupportInitialize)(this.m_categoryNametextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_availableCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_descriptionTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_categroyColorPickEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_namelabel
            // 
            resources.ApplyResources(this.m_namelabel, "m_namelabel");
            this.m_namelabel.Name = "m_namelabel";
            this.m_helpProviderDialog.SetShowHelp(this.m_namelabel, ((bool)(resources.GetObject("m_namelabel.ShowHelp"))));
            // 
            // m_categoryNametextBox
            // 
            resources.ApplyResources(this.m_categoryNametextBox, "m_categoryNametextBox");
            this.m_categoryNametextBox.Name = "m_categoryNametextBox";
            this.m_helpProviderDialog.SetShowHelp(this.m_categoryNametextBox, ((bool)(resources.GetObject("m_categoryNametextBox.ShowHelp"))));
            // 
            // m_colorlabel
            // 
            resources.ApplyResources(this.m_colorlabel, "m_colorlabel");
            this.m_colorlabel.Name = "m_colorlabel";
            this.m_helpProviderDialog.SetShowHelp(this.m_colorlabel, ((bool)(resources.GetObject("m_colorlabel.ShowHelp"))));
            // 
            // m_availableCheckBox
            // 
            resources.ApplyResources(this.m_availableCheckBox, "m_availableCheckBox");
            this.m_availableCheckBox.Name = "m_availableCheckBox";
            this.m_availableCheckBox.Properties.AutoWidth = true;
            this.m_availableCheckBox.Properties.Caption = resources.GetString("m_availableCheckBox.Properties.Caption");
            this.m_helpProviderDialog.SetShowHelp(this.m_availableCheckBox, ((bool)(resources.GetObject("m_availableCheckBox.ShowHelp"))));
            // 
            // m_okButton
            // 
            resources.ApplyResources(this.m_okButton, "m_okButton");
            this.m_okButton.Name = "m_okButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_okButton, ((bool)(resources.GetObject("m_okButton.ShowHelp"))));
            this.m_okButton.Click += new System.EventHandler(this.m_okbutton_Click);
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_cancelButton, ((bool)(resources.GetObject("m_cancelButton.ShowHelp"))));
            this.m_cancelButton.Click += new System.EventHandler(this.m_cancelbutton_Click);
            // 
            // m_descriptionlabel
            // 
            resources.ApplyResources(this.m_descriptionlabel, "m_descriptionlabel");
            this.m_descriptionlabel.Name = "m_descriptionlabel";
            this.m_helpProviderDialog.SetShowHelp(this.m_descriptionlabel, ((bool)(resources.GetObject("m_descriptionlabel.ShowHelp"))));
            // 
            // m_descriptionTextBox
            // 
            resources.ApplyResources(this.m_descriptionTextBox, "m_descriptionTextBox");
            this.m_descriptionTextBox.Name = "m_descriptionTextBox";
            this.m_helpProviderDialog.SetShowHelp(this.m_descriptionTextBox, ((bool)(resources.GetObject("m_descriptionTextBox.ShowHelp"))));
            // 
            // m_categroyColorPickEdit
            // 
            resources.ApplyResources(this.m_categroyColorPickEdit, "m_categroyColorPickEdit");
            this.m_categroyColorPickEdit.Name = "m_categroyColorPickEdit";
            this.m_categroyColorPickEdit.Properties.AutomaticColor = System.Drawing.Color.Black;
            this.m_categroyColorPickEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_categroyColorPickEdit.Properties.Buttons"))))});
            this.m_categroyColorPickEdit.Properties.ColorAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.m_categroyColorPickEdit.Properties.ColorDialogOptions.AllowTransparency = false;
            // 
            // EditCategoryForm
            // 
            this.AcceptButton = this.m_okButton;
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.Controls.Add(this.m_categroyColorPickEdit);
            this.Controls.Add(this.m_descriptionTextBox);
            this.Controls.Add(this.m_descriptionlabel);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_availableCheckBox);
            this.Controls.Add(this.m_colorlabel);
            this.Controls.Add(this.m_categoryNametextBox);
            this.Controls.Add(this.m_namelabel);
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "EditCategoryForm";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((System.ComponentModel.ISupportInitialize)(this.m_categoryNametextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_availableCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_descriptionTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_categroyColorPickEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
