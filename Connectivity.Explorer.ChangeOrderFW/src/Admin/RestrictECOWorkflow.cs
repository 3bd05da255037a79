/*
 * Loads and saves the change order service's restriction on which lifecycle states allow submit
 * activities. On load the dialog fetches the currently disallowed state IDs and the
 * per-record-type enable flags, lists every lifecycle definition that has states and is tied to
 * file or item categories in a checked tree combo, and sets the two checkboxes. On OK it writes
 * both flags and the checked state IDs back to the service. Every service call goes through the
 * same cast of the connection's ChangeOrderService to ChangeOrderServiceBase, and each failure is
 * reported through Library.ShowError rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.DocumentPS.Admin.Controls;
using Connectivity.Explorer.ChangeOrderFW;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.DocumentPS;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests.ResultData;
using SkinUtils = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;

namespace Connectivity.Explorer.ChangeOrderFW.Admin
{
    // ============================== RestrictECOWorkflow ==============================
    public partial class RestrictECOWorkflow : XtraExplorerDialog
    {
        public RestrictECOWorkflow()
        {
            // Controls must exist before the theme is applied, because the theme is applied to the
            // form as built here.
            InitializeComponent();
            (SkinUtils.WinFormsTheme.Instance).ApplyThemeToForm(this);
        }

        /// <summary>
        /// Handles the Load event of the RestrictECOWorkflow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void RestrictECOWorkflow_Load(object sender, EventArgs e)
        {
            // The two steps have separate try blocks, so a failure while filling the combo still
            // lets the checkboxes load.
            PopulateLifecycleComboBox();
            PopulateRestrictLifecycleCheckBoxes();
        }

        #region Private Methods

        /// <summary>
        /// Populates the lifecycle combo box.
        /// </summary>
        private void PopulateLifecycleComboBox()
        {
            try
            {
                // These IDs are fetched once and passed with every definition added below.
                long[] disallowedStateIds = ((ChangeOrderServiceBase)ConnectionManager.Instance.Connection.WebServiceManager.ChangeOrderService)
                    .GetDisallowedItemLifeCycleStatesForSubmitActivities();

                List<LifecycleDefinition> lifecycleDefinitions = DocumentPSRequestWrappers.GetAllLifecycleDefinitionsRequestWrapper();
                List<LifecycleDefinition> filesLifecycleDefinitions = new List<LifecycleDefinition>();
                List<LifecycleDefinition> itemsLifecycleDefinitions = new List<LifecycleDefinition>();
                List<LifecycleDefinition> bothFilesAndItemsLifecycleDefinitions = new List<LifecycleDefinition>();

                // Each definition goes into at most one of the three lists, so none is added to
                // the combo twice.
                foreach (LifecycleDefinition lifecycleDefinition in lifecycleDefinitions)
                {
                    // A definition with no states is skipped before its category associations are
                    // requested.
                    if (lifecycleDefinition.States.Count == 0)
                    {
                        continue;
                    }

                    // Classification uses the entity class of each associated category. Example:
                    // categories for FILE and ITEM put the definition in the combined list;
                    // categories for neither drop it.
                    CategoryAssociation assocations = DocumentPSRequestWrappers.GetCategoriesAssociatedWithLifecycle(lifecycleDefinition);
                    bool isFile = assocations.AllAssociatedCategories.Any((c) => c.AssociatedEntityClass.Id == "FILE");
                    bool isItem = assocations.AllAssociatedCategories.Any((c) => c.AssociatedEntityClass.Id == "ITEM");
                    if(isFile && isItem)
                    {
                        bothFilesAndItemsLifecycleDefinitions.Add(lifecycleDefinition);
                    }
                    else if(isFile)
                    {
                        filesLifecycleDefinitions.Add(lifecycleDefinition);
                    }
                    else if(isItem)
                    {
                        itemsLifecycleDefinitions.Add(lifecycleDefinition);
                    }
                    // If lifecycle not associated with file nor item, forget it.
                }
                // Groups are added in a fixed order: files only, then items only, then both, each
                // under its own resource caption.
                foreach (LifecycleDefinition e in filesLifecycleDefinitions)
                {
                    m_lifecycleCheckedComboBox.AddDefinitionWithChildStates(e, disallowedStateIds, Resource.LifecycleDefsForFiles, null);
                }
                foreach (LifecycleDefinition e in itemsLifecycleDefinitions)
                {
                    m_lifecycleCheckedComboBox.AddDefinitionWithChildStates(e, disallowedStateIds, Resource.LifecycleDefsForItems, null);
                }
                foreach (LifecycleDefinition e in bothFilesAndItemsLifecycleDefinitions)
                {
                    m_lifecycleCheckedComboBox.AddDefinitionWithChildStates(e, disallowedStateIds, Resource.LifecycleDefsForFilesAndItems, null);
                }
                // Expanding all nodes shows every state without the user opening each definition.
                m_lifecycleCheckedComboBox.ExpandAll();
            }
            catch (Exception ex)
            {
                Library.ShowError(ex, null);
            }
        }

        private void PopulateRestrictLifecycleCheckBoxes()
        {
            try
            {
                // Each flag is read separately with the entity class ID, the same strings used to
                // classify categories above.
                applyToFileRecordsCheckbox.Checked = ((ChangeOrderServiceBase)ConnectionManager.Instance.Connection.WebServiceManager.ChangeOrderService)
                    .GetDisallowedLifeCycleStatesForSubmitActivitiesEnabled("FILE");
                applyToItemRecordsCheckbox.Checked = ((ChangeOrderServiceBase)ConnectionManager.Instance.Connection.WebServiceManager.ChangeOrderService)
                    .GetDisallowedLifeCycleStatesForSubmitActivitiesEnabled("ITEM");
            }
            catch (Exception ex)
            {
                Library.ShowError(ex, null);
            }
        }

        /// <summary>
        /// Handles the Click event of the okButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void okButton_Click(object sender, EventArgs e)
        {
            // The three writes share one try block, so if an earlier call throws, the later ones
            // are not made.
            try
            {
                ((ChangeOrderServiceBase)ConnectionManager.Instance.Connection.WebServiceManager.ChangeOrderService).SetDisallowedLifeCycleStatesForSubmitActivitiesEnabled("FILE", applyToFileRecordsCheckbox.Checked);
                ((ChangeOrderServiceBase)ConnectionManager.Instance.Connection.WebServiceManager.ChangeOrderService).SetDisallowedLifeCycleStatesForSubmitActivitiesEnabled("ITEM", applyToItemRecordsCheckbox.Checked);

                var stateIds = m_lifecycleCheckedComboBox.GetCheckedLifecycleStates();
                // Only the IDs of the checked states are sent; with nothing checked an empty array
                // is passed.
                long[] stateIdsArr = stateIds.Select(state => state.Id).ToArray();
                ((ChangeOrderServiceBase)ConnectionManager.Instance.Connection.WebServiceManager.ChangeOrderService).SetDisallowedItemLifeCycleStatesForSubmitActivities(stateIdsArr);
            }
            catch (Exception in_exception)
            {
                Library.ShowError(in_exception, null);
            }
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Handles the Click event of the helpButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void helpButton_Click(object sender, EventArgs e)
        {
            // The form's help keyword set in InitializeComponent decides which page opens.
            ShowHelp();
        }

        #endregion Private Methods
    }
}
