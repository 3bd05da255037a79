/*
 * A modal dialog that edits one category assignment rule, made of a rule name and a target
 * category. When a view model is given, the constructor fills the category combo and the name box
 * from the passed CategoryRuleSet through Init, and then applies the theme. On OK,
 * ValidateRuleName trims and checks the name. Only if the name passes are the name and the chosen
 * category's ID, name and color written back onto that same CategoryRuleSet, and DialogResult set
 * to OK. Cancel closes without touching it, and ShowHelp picks a help topic by the command the
 * dialog was opened for.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using VDF = Autodesk.DataManagement.Client.Framework;


using Connectivity.Request.Foundation.Currency;

using Connectivity.Explorer.Document;
using Connectivity.Explorer.DocumentPS.Admin.ViewModel;
using Connectivity.Explorer.Document.Objects;
using Connectivity.ClientShared.Doc.Presentation.API.Utils;
using Connectivity.Request.Foundation.Shared;
using Connectivity.Explorer.Framework;
using SkinUtils = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;

namespace Connectivity.Explorer.DocumentPS.Admin
{
	public class EditCategoryRuleDialog : Connectivity.Explorer.Framework.XtraExplorerDialog
	{
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private  CategoryRules m_ruleViewModel;
        /// <summary>
        /// Edited in place when OK is accepted, so the caller sees the changes on the object it
        /// passed in.
        /// </summary>
        private  CategoryRuleSet m_cateRuleSet;
        /// <summary>
        /// Decides whether the rule's own name is exempt from the duplicate check, and which help
        /// topic is shown.
        /// </summary>
        private  CommandName m_command;

        private System.Windows.Forms.Label m_ruleNameLabel;
        private System.Windows.Forms.Label m_categoryLabel;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_categoryImageComboBoxEdit;
        private DevExpress.XtraEditors.SimpleButton m_okButton;
        private DevExpress.XtraEditors.SimpleButton m_cancelButton;
        private DevExpress.XtraEditors.TextEdit m_ruleNameTextBox;

		public  EditCategoryRuleDialog(CategoryRules ruleViewModel, CategoryRuleSet cateRuleSet, CommandName commandName)
		{
			InitializeComponent();

            m_ruleViewModel = ruleViewModel;
            // With a null view model, Init is skipped, so the controls stay empty and the command
            // and rule set keep their default values.
            if (m_ruleViewModel != null)
            {
                m_command = commandName;
                m_cateRuleSet = cateRuleSet;
                Init();
            }
            // The dialog colors must match the explorer colors.
            SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);
        }

        private  void Init()
        {
            // Add categories from the list of all categories
            CategoryImageList.Instance().CreateAndInsertRepositoryItemImageComboBoxItems(m_categoryImageComboBoxEdit.Properties, m_ruleViewModel.AvailableCategoriesList);

            // Assign values to the controls.
            m_ruleNameTextBox.Text = m_cateRuleSet.RuleName;
            // The default rule set cannot be renamed here, but its current name is still validated
            // when OK is pressed.
            if (m_cateRuleSet.RuleSet.Id == CategoryRuleSet.DefaultRuleSetId)
            {
                m_ruleNameTextBox.Enabled = false;
            }
            
            // FindIndex returns -1 when the rule's category ID is not in the available list.
            int selectedIndex = m_ruleViewModel.AvailableCategoriesList.FindIndex(delegate(EntityCategory cat) { return cat.ID == m_cateRuleSet.CategoryId; });
            if (selectedIndex != -1)
            {
                m_categoryImageComboBoxEdit.SelectedIndex = selectedIndex;
            }
            else
            {
                // if the assigned category has been deleted, then select the default category by default.
                m_categoryImageComboBoxEdit.SelectedIndex = m_ruleViewModel.AvailableCategoriesList.FindIndex(delegate(EntityCategory cat) { return cat.IsDefault; });
            }
        }

        private bool ValidateRuleName()
        {
            // Trimming writes back into the text box, so the user sees the trimmed name and every
            // later check uses it.
            m_ruleNameTextBox.Text = m_ruleNameTextBox.Text.Trim();

            if ((m_ruleNameTextBox.Text == string.Empty) || !CategoryUtils.VerifyValid(m_ruleNameTextBox.Text))
            {
                VDF.Forms.Library.ShowError(string.Format(Resource.InvalidCharactersError, Environment.NewLine), Resource.InvalidCharactersTitle);
                return false;
            }
            // Matches the MaxLength of 255 that InitializeComponent sets on the text box.
            if (m_ruleNameTextBox.Text.Length > 255)
            {
                VDF.Forms.Library.ShowError(Resource.AssignmentRule_ExceedingCharacterLimitError, Resource.AssignmentRule_ExceedingCharacterLimitTitle);
                return false;
            }
            string duplicated = string.Empty;
            List<string> allRuleNames = m_ruleViewModel.GetAllRuleNames();
            // When editing, the rule's current name is removed from the list so that keeping its
            // own name is not reported as a duplicate. For New and Copy the name must differ from
            // every existing rule: copying a rule named "Drawings" and keeping that name fails.
            if (m_command == CommandName.Edit)
            {
                allRuleNames.Remove(m_cateRuleSet.RuleName);
            }
            // also not allow duplicated same name. 
            if (CategoryUtils.CheckExistence(m_ruleNameTextBox.Text.Trim(), allRuleNames, ref duplicated))
            {
                VDF.Forms.Library.ShowError(string.Format(Resource.AssignmentRule_DuplicateRuleNameError, duplicated), Resource.AssignmentRule_DuplicateRuleNameTitle);
                return false;
            }
            return true;
        }
        private  void m_okButton_Click(object sender, System.EventArgs e)
        {
            if (ValidateRuleName())
            {
                // if pass all the checks, then udpate the value.
                m_cateRuleSet.RuleName = m_ruleNameTextBox.Text.Trim();
                // Takes the combo item at the selected index and reads its Value as an
                // EntityCategory. If the Value is not one, the category fields keep their earlier
                // values.
                var selectedObj = m_categoryImageComboBoxEdit.Properties.Items[m_categoryImageComboBoxEdit.SelectedIndex] as DevExpress.XtraEditors.Controls.ComboBoxItem;
                var legacyClass = selectedObj.Value as EntityCategory;
                if (legacyClass != null)
                {
                    m_cateRuleSet.CategoryId = legacyClass.ID;
                    m_cateRuleSet.CategoryName = legacyClass.Name;
                    m_cateRuleSet.CategoryColor = Connectivity.Request.Foundation.Shared.CategoryUtils.GetColorIntValueAsString(legacyClass);
                }
                // enabled all time
                m_cateRuleSet.CategoryEnabled = true;

                // Setting DialogResult closes the modal dialog. When validation fails, focus
                // returns to the name box so the user can correct it.
                base.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            else
            {
                m_ruleNameTextBox.Focus();
            }
        }

        /// <summary>
        /// Provides context sensitive help access.
        /// </summary>
        public override void ShowHelp()
        {
            // For any other command, HelpKeyword keeps whatever value it already had before
            // base.ShowHelp runs.
            switch (m_command)
            {
                case CommandName.New:
                    HelpKeyword = "ID_BEHAVIORCREATENEWRULE.htm";
                    break;
                case CommandName.Edit:
                    HelpKeyword = "ID_BEHAVIOREDITRULE.htm";
                    break;
                case CommandName.Copy:
                    HelpKeyword = "ID_BEHAVIORCOPYRULE.htm";
                    break;
            }

            base.ShowHelp();
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The designer's component container is released only on explicit disposal, not when
            // called from a finalizer.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditCategoryRuleDialog));
            this.m_ruleNameLabel = new System.Windows.Forms.Label();
            this.m_categoryLabel = new System.Windows.Forms.Label();
            this.m_categoryImageComboBoxEdit = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.m_okButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_ruleNameTextBox = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.m_categoryImageComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ruleNameTextBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_ruleNameLabel
            // 
            resources.ApplyResources(this.m_ruleNameLabel, "m_ruleNameLabel");
            this.m_ruleNameLabel.Name = "m_ruleNameLabel";
            // 
            // m_categoryLabel
            // 
            resources.ApplyResources(this.m_categoryLabel, "m_categoryLabel");
            this.m_categoryLabel.Name = "m_categoryLabel";
            // 
            // m_categoryImageComboBoxEdit
            // 
            resources.ApplyResources(this.m_categoryImageComboBoxEdit, "m_categoryImageComboBoxEdit");
            this.m_categoryImageComboBoxEdit.Name = "m_categoryImageComboBoxEdit";
            this.m_categoryImageComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            // 
            // m_okButton
            // 
            resources.ApplyResources(this.m_okButton, "m_okButton");
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.Name = "m_cancelButton";
            // 
            // m_ruleNameTextBox
            // 
            resources.ApplyResources(this.m_ruleNameTextBox, "m_ruleNameTextBox");
            this.m_ruleNameTextBox.Name = "m_ruleNameTextBox";
            this.m_ruleNameTextBox.Properties.MaxLength = 255;
            // 
            // EditCategoryRuleDialog
            // 
            this.AcceptButton = this.m_okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.Controls.Add(this.m_ruleNameTextBox);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_categoryImageComboBoxEdit);
            this.Controls.Add(this.m_categoryLabel);
            this.Controls.Add(this.m_ruleNameLabel);
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "EditCategoryRuleDialog";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((System.ComponentModel.ISupportInitialize)(this.m_categoryImageComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ruleNameTextBox.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion

	}
}
