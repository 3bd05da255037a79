/*
 * Edits item-assignment settings held in an AssignItemOptionsViewModel. The constructor loads each
 * control from the model's Original values, and each control's handler writes the user's choice
 * into the matching New property. The dialog keeps no copy of its own: it writes straight into the
 * model passed in. It ends with DialogResult.OK from the OK button, or with Cancel from the cancel
 * button. Mode and link choices are recorded on Click, while checkbox choices are recorded on
 * CheckedChanged.
 */
using System;
using System.Windows.Forms;

using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;

namespace Connectivity.Explorer.Item.Admin
{
    public partial class ConfigureAssignItemDialog : XtraExplorerDialog
    {
        #region Instance Variables

        /// <summary>
        /// Supplied by the caller. Every handler writes into it, so it must be set before any
        /// handler can run.
        /// </summary>
        AssignItemOptionsViewModel m_viewModel;

        #endregion

        #region Constructor and Dispose
        
        public ConfigureAssignItemDialog(AssignItemOptionsViewModel viewModel)
        {
            InitializeComponent();
            // Assigned after InitializeComponent wires the handlers but before InitializeControls,
            // because setting Checked there can raise CheckedChanged handlers that dereference
            // m_viewModel.
            m_viewModel = viewModel;
            this.InitializeControls();
            // The theme is applied last, once every control exists and holds its initial state.
            WinFormsTheme.Instance.ApplyThemeToForm(this);
        }

        #endregion
       
        #region Private Methods

        private void InitializeControls()
        {
            // The three mode buttons share RadioGroupIndex 1, so one selection excludes the
            // others. An OriginalOptions value other than these three selects nothing.
            if (m_viewModel.OriginalOptions == AssignItemOptionsViewModel.AssignItemOptions.eNone)
            {
                this.m_radioButtonNone.Select();
            }
            else if (m_viewModel.OriginalOptions == AssignItemOptionsViewModel.AssignItemOptions.eExisting)
            {
                this.m_radioButtonExisting.Select();
            }
            else if (m_viewModel.OriginalOptions == AssignItemOptionsViewModel.AssignItemOptions.eAll)
            {
                this.m_radioButtonAll.Select();
            }

            // When an assignment changes a checkbox's state, it raises that checkbox's
            // CheckedChanged handler, which copies the value into the matching New property.
            m_restrictAssignDesignFilesCheckbox.Checked = m_viewModel.OriginalRestrictAssignDesignFiles;
            m_restrictAssignMissingBomCheckbom.Checked = m_viewModel.OriginalRestrictAssignMissingBom;
            m_checkBoxAutoSelectFirstDuplicate.Checked = m_viewModel.OriginalAssignDuplicatesEnabled;
            m_allowUserOverrideCheckbox.Checked = m_viewModel.OriginalAllowAssignDuplicatesOverride;
            m_checkBoxGroupBomLikeCAD.Checked = m_viewModel.OriginalGroupBomRowsLikeDesignBom;

            // The two link buttons form RadioGroupIndex 2. Any other OriginalAssignUpdateLinks
            // value selects neither.
            if (m_viewModel.OriginalAssignUpdateLinks == ItemSubComponentLinkType.eItemPrimarySubcomponentChild)
            {
                this.m_radioButtonPrimaryAndSecondaryLinks.Select();
            }
            else if (m_viewModel.OriginalAssignUpdateLinks == ItemSubComponentLinkType.eItemSubcomponentChild)
            {
                this.m_radioButtonStandardComponentLinks.Select();
            }
        }

        /// <summary>
        /// The mode and link buttons report on Click, not CheckedChanged: NewOptions and
        /// NewAssignUpdateLinks take the button that InitializeControls selects (which chooses it)
        /// or that the user clicks.
        /// </summary>
        private void m_radioButtonNone_Click(object sender, EventArgs e)
        {
            m_viewModel.NewOptions = AssignItemOptionsViewModel.AssignItemOptions.eNone;
        }

        private void m_radioButtonExisting_Click(object sender, EventArgs e)
        {
            m_viewModel.NewOptions = AssignItemOptionsViewModel.AssignItemOptions.eExisting;
        }

        private void m_radioButtonAll_Click(object sender, EventArgs e)
        {
            m_viewModel.NewOptions = AssignItemOptionsViewModel.AssignItemOptions.eAll;
        }

        /// <summary>
        /// Cancel needs no handler, because the designer gives that button DialogResult.Cancel and
        /// makes it the form's CancelButton.
        /// </summary>
        private void m_buttonOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void m_buttonHelp_Click(object sender, EventArgs e)
        {
            this.ShowHelp();
        }

        private void m_restrictAssignDesignFilesCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            m_viewModel.NewRestrictAssignDesignFiles = m_restrictAssignDesignFilesCheckbox.Checked;
        }

        private void m_restrictAssignMissingBomCheckbom_CheckedChanged(object sender, EventArgs e)
        {
            m_viewModel.NewRestrictAssignMissingBom = m_restrictAssignMissingBomCheckbom.Checked;
        }

        private void m_allowUserOverrideCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            m_viewModel.NewAllowAssignDuplicatesOverride = m_allowUserOverrideCheckbox.Checked;
        }

        /// <summary>
        /// Also bound to checkBoxAutoSelectFirstDuplicate's CheckedChanged. It always reads
        /// m_checkBoxAutoSelectFirstDuplicate, whichever control raised the event.
        /// </summary>
        private void m_checkBoxAutoSelectFirstDuplicate_CheckedChanged(object sender, EventArgs e)
        {
            m_viewModel.NewAssignDuplicatesEnabled = m_checkBoxAutoSelectFirstDuplicate.Checked;
        }

        private void m_checkBoxGroupBomLikeCad_CheckedChanged(object sender, EventArgs e)
        {
            m_viewModel.NewGroupBomRowsLikeDesignBom = m_checkBoxGroupBomLikeCAD.Checked;
        }

        /// <summary>
        /// Writes the enum value matching this button. InitializeControls maps the same two values
        /// back to the buttons when loading.
        /// </summary>
        private void m_radioButtonPrimaryAndSecondaryLinks_Click(object sender, EventArgs e)
        {
            m_viewModel.NewAssignUpdateLinks = ItemSubComponentLinkType.eItemPrimarySubcomponentChild;
        }

        private void m_radioButtonStandardComponentLinks_Click(object sender, EventArgs e)
        {
            m_viewModel.NewAssignUpdateLinks = ItemSubComponentLinkType.eItemSubcomponentChild;
        }


        #endregion
    }
}
