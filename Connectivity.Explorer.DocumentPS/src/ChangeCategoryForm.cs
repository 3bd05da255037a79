/*
 * Shows a dialog for changing the category of a set of entities listed in a relationship grid.
 * Each entity can be changed through a category editor in a grid column, or all checked entities
 * at once through the combo box above the grid. Grid events for check-state and collection changes
 * update the shared EntityRestrictionManager and the view model's set of entities to change, then
 * resync the combo box. On OK, entities with restrictions are dropped, after a prompt if any
 * remain, and the view model's ClosingUI decides the dialog result.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Objects;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Explorer.DocumentPS.Services;
using Connectivity.Explorer.DocumentPS.ViewModel;
using Connectivity.Common;
using Connectivity.Common.Utils;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Foundation.Services;
using Connectivity.Request.Foundation.Currency;
using Connectivity.ClientShared.Doc.Presentation.API.Utils;
using Autodesk.DataManagement.Client.Framework.Forms;

using Resource = Connectivity.Explorer.DocumentPS.Properties.Resources;
using SkinUtils = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using VaultForm=Autodesk.DataManagement.Client.Framework.Vault.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;
using Connectivity.Explorer.DocumentPS;
using ServiceUnavailableException = Connectivity.Common.ServiceUnavailableException;
using Connectivity.Application.VaultBase;
using Autodesk.Connectivity.WebServices;
using IEntity = Connectivity.Request.Foundation.Currency.IEntity;
using EntityClass = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass;

namespace Connectivity.Explorer.DocumentPS
{
    /// <summary>
    /// Dialog whose state is split between the view model (categories and entities to change) and
    /// the restriction manager (per-entity restrictions).
    /// </summary>
    public class ChangeCategoryForm : XtraExplorerDialog
    {
        // holds information about restricted entities
        private EntityRestrictionManager m_restrictionManager = new EntityRestrictionManager();

        // holds the current state of the entity in the relationship view

        private EntityChangeCategory m_viewModel;
        /// <summary>
        /// Built in InitializeControlDisabler; it switches the listed controls off when a grid
        /// update starts and restores their saved enabled state when it completes.
        /// </summary>
        private ControlsEnabledChanger m_controlDisabler;
        /// <summary>
        /// Designer fore color of the bulk combo box, saved so it can replace the inactive
        /// placeholder color once the box shows a real category.
        /// </summary>
        private Color m_defaultImageComboBoxEditForeColor;

        /// <summary>
        /// Last category chosen in the bulk combo box; entities added to the grid later get it, and
        /// it is cleared once the checked entities no longer share it.
        /// </summary>
        private EntityCategory m_changedCategory;

        /// <summary>
        /// Editor for the category column in the grid; its edits are applied to the focused entity
        /// only.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_catComboBox;

        private MessageBarController m_messageBarController;

        /// <summary>
        /// Supplies the multiple-entity title text and, when it is a FileChangeCategoryService,
        /// turns on restriction checks for entities added to the grid.
        /// </summary>
        private IChangeCategoryService m_service;

        /// <summary>
        /// The comment box starts with a default resource string, so this returns that string even
        /// when the comment box is hidden.
        /// </summary>
        public string Comments
        {
            get { return m_commentCtrl.Text; }
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Both arguments are checked before anything else and throw ArgumentNullException when
        /// null; InitializeComponent must run before the steps below, which read and change the
        /// designer-created controls and title.
        /// </summary>
        public ChangeCategoryForm(IChangeCategoryService service, EntityChangeCategory viewModel)
        {
            if (viewModel == null)
                throw new ArgumentNullException("viewModel");
            if (service == null)
                throw new ArgumentNullException("service");

            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();

            this.Shown += new System.EventHandler(this.ChangeCategoryForm_Shown);

            this.m_viewModel = viewModel;
            this.m_service = service;

            // SetDialogTitle appends to the Text set by InitializeComponent, so it has to follow
            // it.
            InitializeControlDisabler();
            this.SetDialogTitle();

            m_viewModel.ShowingUI();
           
            #region Initializing category pull down, initializing comment box text color
            // Keep the designer color before it is overwritten, because the box starts empty and
            // is drawn in the inactive color as a placeholder.
            this.m_defaultImageComboBoxEditForeColor = this.m_comboBoxEdit.Properties.Appearance.ForeColor;
            this.m_comboBoxEdit.Properties.Appearance.ForeColor
                = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ThemeState.InactiveTextColor;
            this.m_commentCtrl.Text = Resource.ChangeCategory_Default_Comments;

            this.m_catComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();

            // The order of selected index changed event will be: First this panel's (hooked below) then m_relationshipGrid's
            this.m_catComboBox.SelectedIndexChanged += new EventHandler(this.m_catComboBox_SelectedIndexChanged);

            // Sorted by name into a new list, so both editors list categories alphabetically.
            IList<EntityCategory> categories = m_viewModel.GetAllEnabledEntityCategories();
            categories = categories.OrderBy(c => c.Name).ToList();

            // The grid-column editor gets its items here, before the rules entry is appended, so
            // only the bulk combo box offers Apply Category Rules.
            CategoryImageList.Instance().CreateAndInsertRepositoryItemImageComboBoxItems(this.m_catComboBox, categories);

            if (m_viewModel.SupportsCategoryRules)
                categories.Add(m_viewModel.ApplyCategoryRulesCategory);

            CategoryImageList.Instance().CreateAndInsertRepositoryItemImageComboBoxItems(this.m_comboBoxEdit.Properties, categories);

            m_messageBarController = new MessageBarController(this.PopupMessageBarControl, m_restrictionManager,
                                                              Resource.ChangeCategory_PopupMsg_Warning);

            #endregion

            // The gatherer supplies the entities and relationships the grid displays after
            // StartUp.
            var gatherer = m_viewModel.GetGatherer() as IEntityRelationshipGatherer;

            // Choose what relationship data should be pulled for the option chosen
            var relationshipSettings = new RelationshipConfiguration(RelationshipOptions.Children);

            // When links are supported, links are also retrieved for the folder entity class.
            if (viewModel.SupportsLinks)
            {
                EntityClass folderEntityClass = ConnectionManager.Instance.Connection.ConfigurationManager.GetEntityClass("FLDR");
                relationshipSettings.EntityClassesToRetrieveLinksFor.Add(folderEntityClass);
            }

            // Saved relationship options stored under the view model's preferences name are used,
            // with children-only settings as the default; the options-changed handler writes them
            // back.
            this.m_relationshipGrid.SetDefaultSettings(RelationshipOptionsPreferences.Get(m_viewModel.RelationshipPreferencesCategoryName, relationshipSettings, false));
            m_relationshipGrid.EntityCheckStateChanged += new FileRelationshipGrid.EntityCheckStateChangedDelegate(m_relationshipGrid_EntityCheckStateChanged);
            m_relationshipGrid.EntityCollectionChanged += new FileRelationshipGrid.EntityCollectionChangedDelegate(m_relationshipGrid_EntityCollectionChanged);
            m_relationshipGrid.UpdateViewStarted += new EventHandler(m_relationshipGrid_UpdateViewStarted);
            m_relationshipGrid.UpdateViewCompleted += new EventHandler(m_relationshipGrid_UpdateViewCompleted);

            m_relationshipGrid.RelationshipOptionsChangedEvent += new EventHandler(m_relationshipGrid_RelationshipOptionsChangedEvent);

            // Shares the restriction manager so the grid can draw entities according to their
            // restrictions.
            var relationshipGridCustomizer =
                            new ChangeCategoryLookAndFeelCustomizer(m_viewModel, m_restrictionManager);
            relationshipGridCustomizer.IsThemed = true;

            this.m_relationshipGrid.Context = "CustomizableDialogChangeCategory";
            // m_catComboBox must already exist here, because CreateExtraColumns assigns it as the
            // column editor.
            m_relationshipGrid.StartUp(gatherer, CreateExtraColumns(), relationshipGridCustomizer);

            // Without comments, the label and memo box are hidden and the group box grows down to
            // where the memo box ended; e.g. memo bottom 420 and group bottom 300 add 120 to the
            // height.
            if (!m_viewModel.SupportsComments)
            {
                this.label2.Visible = false;
                this.m_commentCtrl.Visible = false;
                this.m_groupBox.Height += (this.m_commentCtrl.Bottom - this.m_groupBox.Bottom);
            }

            SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);

            // Under the default theme the combo box background is set to match the browser
            // background.
            if(SkinUtils.WinFormsTheme.Instance.IsDefault)
            {
                m_comboBoxEdit.BackColor = SkinUtils.ThemeState.BrowserBackgroundColor;
            }
        }

        /// <summary>
        /// Creates is a helper method which create extra columns needed by this dialog.
        /// </summary>
        /// <returns></returns>
        private RelationshipGridColumns CreateExtraColumns()
        {
            // The same CategoryColumn instance is added to the design, folder and list views, so
            // the category editor appears in whichever view the grid uses.
            var columns = new RelationshipGridColumns();

            CategoryColumn catColumn = new CategoryColumn(m_viewModel);
            catColumn.ColumnEditor = m_catComboBox;

            columns.DesignViewColumns.Add(catColumn);
            columns.FolderViewColumns.Add(catColumn);
            columns.ListViewColumns.Add(catColumn);

            return columns;
        }

        /// <summary>
        /// Logs a performance message when the dialog is shown.
        /// </summary>
        private void ChangeCategoryForm_Shown(object sender, EventArgs e)
        {
            PerformanceLoggingUtil.LogPerformanceMessage("ChangeCategoryForm_Shown");
        }

        private void m_relationshipGrid_RelationshipOptionsChangedEvent(object sender, EventArgs e)
        {
            // Persists the current relationship options under the same name the constructor reads
            // them from, so the next dialog opens with them.
            RelationshipOptionsPreferences.Set(m_viewModel.RelationshipPreferencesCategoryName, m_relationshipGrid.CurrentRelationshipConfiguration, false);
        }

        /// <summary>
        /// Updates the combo box selection.
        /// <para/>Checks if the combo and category edit have a category in common, and sets their values accordingly.
        /// </summary>
        private void UpdateComboBoxSelection()
        {
            // The ControlChangingProgrammatically scope makes m_comboBoxEdit_SelectedIndexChanged
            // return early, so setting the value here does not reapply a category to every checked
            // entity.
            using (new ControlChangingProgrammatically(m_comboBoxEdit))
            {
                UpdateComboBoxSelection_UsingControlChangingProgramatically();
            }
        }

        /// <summary>
        /// Updates the combo box selection. This method expects the m_comboBoxEdit to not raise events while it's being called.
        /// </summary>
        private void UpdateComboBoxSelection_UsingControlChangingProgramatically()
        {
            // HasCommonToCategory gives the category shared by all checked entities, or null when
            // they differ or none are checked.
            IEnumerable<IEntity> entities = m_relationshipGrid.CheckedEntities;
            var category = m_viewModel.HasCommonToCategory(entities);
            if (category == null)
            {
                m_changedCategory = null;
                m_comboBoxEdit.EditValue = null;  // No selected value
            }
            else
            {
                // The item is looked up by the category value, so the combo box shows the same
                // entry the user would pick.
                m_comboBoxEdit.SelectedItem = this.m_comboBoxEdit.Properties.Items.GetItem(category);
            }

            // Clear the remembered bulk choice when it no longer matches; e.g. pick A in bulk,
            // then change one checked row to B, and the common category becomes null, so new
            // entities no longer get A.
            if (m_changedCategory != category)
                m_changedCategory = null;

            //if we can't determine the categories, we'll show placeholder
            this.m_comboBoxEdit.Properties.Appearance.ForeColor
                = category != null ?
                    this.m_defaultImageComboBoxEditForeColor
                    : Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ThemeState.InactiveTextColor;
        }

        /// <summary>
        /// Applies the new category for the entities in the relationship grid that are in the checked status.
        /// </summary>
        private void m_comboBoxEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignore changes made by UpdateComboBoxSelection; only user picks apply categories.
            if (ControlChangingProgrammatically.Contains(m_comboBoxEdit))
                return;

            // A real choice was made, so the placeholder color gives way to the normal color.
            this.m_comboBoxEdit.Properties.Appearance.ForeColor
               = m_defaultImageComboBoxEditForeColor;

            // Returns without change when no item is selected or its value is not an
            // EntityCategory.
            ImageComboBoxItem selectedItem = m_comboBoxEdit.SelectedItem as ImageComboBoxItem;
            if (selectedItem == null)
                return;
            EntityCategory category = selectedItem.Value as EntityCategory;
            if (category == null)
                return;

            // Remembered before applying, so entities added to the grid later receive the same
            // category.
            m_changedCategory = category;

            // If applying fails, the error is shown and the grid refresh and restriction update
            // are skipped.
            try
            {
                IEnumerable<IEntity> entities = m_relationshipGrid.CheckedEntities;
                m_viewModel.ChangeEntitiesCategories(entities, category);
            }
            catch (Exception ex)
            {
                Library.ShowError(ex, null);
                return;
            }
            // Rows are redrawn first, then restrictions are recomputed for the new target
            // categories.
            m_relationshipGrid.RefreshAllEntities();
            this.UpdateBulkRestrictions();
        }

        /// <summary>
        /// Updates the information regarding <c>Restrictions</c>.
        /// </summary>
        private void UpdateBulkRestrictions()
        {
            // Recompute the entities to change from the checked rows, then pass only those without
            // an existing restriction to the bulk restriction check.
            m_viewModel.UpdateToBeChangedEntities(m_relationshipGrid.CheckedEntities);
            List<IEntity> entities = m_viewModel.EntitiesToChange.ToList();
            entities.RemoveAll(ent => m_restrictionManager.ContainsRestriction(ent) == true); // Consider only non-restricted entities

            m_viewModel.UpdateBulkRestrictions(m_restrictionManager, entities);
        }

        /// <summary>
        /// Defines the action when the OK button is pressed.
        /// </summary>
        private void m_btnOK_Click(object sender, System.EventArgs e)
        {
            // With nothing to change, a message is shown and DialogResult None keeps the dialog
            // open.
            List<IEntity> entities = m_viewModel.EntitiesToChange.ToList();
            if (entities == null || entities.Count == 0)
            {
                Library.ShowMessage(Resource.ChangeCategory_Msg_NoChanges,
                    ExplorerApp.Application.Title, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.OK);
                DialogResult = DialogResult.None;
                return;
            }
            List<Int64> restrictedEntityIDs = new List<long>();
            List<RestrictionsDialog.IRestrictionReasonPair> restrictionReasonPairs = m_restrictionManager.GetRestrictionReasonPairs(false, false);

            if (restrictionReasonPairs != null && restrictionReasonPairs.Count > 0)
            {
                ArrayList lst = new ArrayList(restrictionReasonPairs);

                // Collect the ids of every restricted entity, used both to decide whether anything
                // can still change and to remove those entities later.
                foreach (EntityRestrictionManager.EntityRestriction restriction in m_restrictionManager.Restrictions)
                {
                    restrictedEntityIDs.Add(restriction.EntityId);
                }

                // True when at least one entity to change has no restriction; e.g. three entities
                // with two restricted gives true, all three restricted gives false.
                bool canDoBulkApply = entities.Exists(ent => restrictedEntityIDs.Contains(ent.EntityIterationId) == false);
                RestrictionsDialog restrictionsDialog = new RestrictionsDialog(lst);

                string promptText;
                // Some entities can still change, so the user is asked Yes/No whether to continue
                // without the restricted ones.
                if (canDoBulkApply)
                {
                    restrictionsDialog.Buttons = RestrictionsDialog.ButtonConfiguration.Yes | RestrictionsDialog.ButtonConfiguration.No;
                    restrictionsDialog.Type = RestrictionsDialog.DialogType.Question;
                    promptText = Resource.ChangeCategory_Prompt_Text;
                }
                else
                {
                    // Nothing can change, so only an OK notice with no prompt text is shown.
                    restrictionsDialog.Buttons = RestrictionsDialog.ButtonConfiguration.OK;
                    restrictionsDialog.Type = RestrictionsDialog.DialogType.Information;
                    promptText = string.Empty;
                }

                string promptContext = Resource.ChangeCategory_Prompt_Context;
                string caption = Resource.ChangeCategory_PopupMsg_Warning;
                string reasonLabelText = Resource.RestrictionsDialog_promptText;

                restrictionsDialog.SetMessagesExplicit(promptContext, caption, promptText, reasonLabelText);

                DialogResult result = restrictionsDialog.ShowDialog();
                // When nothing can change or the user declines, the restrictions dialog is
                // disposed and this dialog stays open.
                if (!canDoBulkApply || result == DialogResult.Cancel || result == DialogResult.No)
                {
                    restrictionsDialog.Dispose();
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }

            // Filter out ids that are restricted
            if (restrictedEntityIDs.Count > 0)
            {
                // The view model drops the restricted entities, and the list is reread so the
                // checks below see only what will actually change.
                m_viewModel.RemoveRestrictedEntities(restrictedEntityIDs);
                entities = m_viewModel.EntitiesToChange.ToList();
            }
            // Every entity was restricted, so there is nothing left to apply and the dialog stays
            // open.
            if (entities.Count == 0)
            {
                Library.ShowMessage(Resource.ChangeCategory_Msg_NoChanges,
                    ExplorerApp.Application.Title, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.OK);
                DialogResult = DialogResult.None;
                return;
            }

            // ClosingUI gets the final say; any non-OK result it returns becomes this dialog's
            // result as is.
            DialogResult newResult = m_viewModel.ClosingUI(entities);
            if (newResult != DialogResult.OK)
            {
                DialogResult = newResult;
                return;
            }

            DialogResult = DialogResult.OK;
            PerformanceLoggingUtil.LogPerformanceMessage("ChangeCategoryForm_OKButtonClicked");
        }

        private void m_btnHelp_Click(object sender, System.EventArgs e)
        {
            // Opens help using the help keyword set in InitializeComponent.
            this.ShowHelp();
        }

        private void m_catComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The sender is the grid-column editor, and its edit value is the category picked for
            // the focused row.
            EntityCategory category = (EntityCategory)(sender as ImageComboBoxEdit).EditValue;
            // Only the focused entity is changed, unlike the bulk combo box, which changes all
            // checked entities.
            m_viewModel.ChangeEntityCategory(m_relationshipGrid.FocusedEntity, category);

            //handles the case if the category is the last category for all entities and we want to show it in the drop down
            UpdateComboBoxSelection();
            m_relationshipGrid.RefreshFocusedEntity();
            this.UpdateBulkRestrictions();
        }

        /// <summary>
        /// Handles EntityCheckStateChanged event of the relationship grid.
        /// </summary>
        private void m_relationshipGrid_EntityCheckStateChanged(object sender, FileRelationshipGrid.EntityCheckStateChangedEventArgs e)
        {
            // Changes are batched between BeginUpdate and EndUpdate; an unchecked entity gets its
            // restriction suppressed and a checked one has it active again.
            m_restrictionManager.BeginUpdate();

            // Now, check restricting entities again and update the AtLeastOneRestrictingEntityChecked 
            foreach (KeyValuePair<long, bool> keyValue in e.EntityCheckStates)
            {
                m_restrictionManager.UpdateSuppression(keyValue.Key, (keyValue.Value == false));
            }

            // Run inside the batch so the new check states and bulk restrictions are applied
            // together.
            UpdateBulkRestrictions();

            m_restrictionManager.EndUpdate();

            UpdateComboBoxSelection();
        }

        /// <summary>
        /// Handles EntityCollectionChanged event of the relationship grid.
        /// </summary>
        private void m_relationshipGrid_EntityCollectionChanged(object sender, FileRelationshipGrid.EntityCollectionChangedEventArgs args)
        {
            // Copied into lists so the entities can be walked again after the event arguments are
            // read.
            IEnumerable<IEntity> addedEntities = new List<IEntity>(args.AddedEntities);
            IEnumerable<IEntity> removedEntities = new List<IEntity>(args.RemovedEntities);

            m_restrictionManager.BeginUpdate();
            // Restrictions of entities that left the grid are dropped so they no longer count on
            // OK.
            foreach (IEntity entity in removedEntities)
            {
                if (m_restrictionManager.ContainsRestriction(entity))
                {
                    m_restrictionManager.RemoveRestriction(entity);
                }
            }

            try
            {
                // Newly added entities get the last bulk choice, which is null if none was made or
                // it was cleared.
                m_viewModel.UpdateEntityCategories(addedEntities, removedEntities, m_changedCategory);
                UpdateComboBoxSelection();

                // Per-entity restriction checks for added entities run only for the file service.
                if (m_service is FileChangeCategoryService)
                {
                    foreach (IEntity iteratedEntity in addedEntities)
                    {
                        m_viewModel.CheckForRestrictions(m_restrictionManager, iteratedEntity);
                    }
                }
            }
            catch (VaultServiceErrorException vaultEx)
            {
                // A Vault service error closes the dialog and is thrown again to the caller.
                this.Close();
                throw vaultEx;
            }
            catch (Exception ex)
            {
                // Other errors are shown, and the handler returns before the bulk restriction
                // update.
                Library.ShowError(ex, null);
                return;
            }

            UpdateBulkRestrictions();

            m_restrictionManager.EndUpdate();
        }

        /// <summary>
        /// Disable all controls on the dialog except the explorer so no user input can be taken while the grid updates.
        /// </summary>
        private void m_relationshipGrid_UpdateViewStarted(object sender, EventArgs e)
        {
            // Stops input while the grid reloads, so no category is applied to a half-loaded
            // entity set.
            m_controlDisabler.SetControlsEnabledProperty(false);
        }

        /// <summary>
        /// Restore the enabled property of all the controls to their saved values.
        /// </summary>
        private void m_relationshipGrid_UpdateViewCompleted(object sender, EventArgs e)
        {
            // After enabled states are restored, focus moves from any other button to OK.
            m_controlDisabler.ResetControlsEnabledProperty();
            IButtonControl button = this.ActiveControl as IButtonControl;
            if (button != null && button != m_btnOK)
            {
                m_btnOK.Focus();
            }
        }

        public static readonly string ChangeCategoryDialog_PromptId = "ChangeCategoryDialog_PromptId";

        private void SetDialogTitle()
        {
            // Title 
            if (m_viewModel.InitialSelectedEntities.Count() == 1)
            {
                // A single entity gives a title such as "Change Category - 'part1.ipt'", the name
                // quoted after the designer title.
                this.Text = string.Format("{0} - '{1}'", this.Text, m_viewModel.InitialSelectedEntities.First().EntityName);
            }
            else
            {
                // For several entities the resource text is used as a format string, filled with
                // the service's title for the first selected entity.
                string appendString = this.Text + Resource.ChangeBehaviorForMultipleEntitiesTitle;

                this.Text = string.Format(appendString, m_service.MultipleObjectsTitle(m_viewModel.InitialSelectedEntities.First()));
            }
        }

        private void InitializeControlDisabler()
        {
            // Only these four controls are switched off during grid updates; the grid and the
            // Cancel button stay enabled.
            var controlsToDisable = new Control[] {
                m_comboBoxEdit,
                m_commentCtrl,
                m_btnOK,
                m_btnHelp
            };
            m_controlDisabler = new ControlsEnabledChanger(controlsToDisable);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container when disposing is true, then lets the base
            // class release the rest.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated setup: applies localized resources, wires the OK, Help and combo box
        /// events, and makes OK the accept button and Cancel, which returns DialogResult.Cancel,
        /// the cancel button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeCategoryForm));
            this.label1 = new DevExpress.XtraEditors.LabelControl();
            this.label2 = new DevExpress.XtraEditors.LabelControl();
            this.m_btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnHelp = new DevExpress.XtraEditors.SimpleButton();
            this.m_commentCtrl = new DevExpress.XtraEditors.MemoEdit();
            this.m_comboBoxEdit = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.m_timer = new System.Windows.Forms.Timer(this.components);
            this.m_groupBox = new DevExpress.XtraEditors.GroupControl();
            this.m_relationshipGrid = new Connectivity.Explorer.Document.FileRelationshipGrid();
            ((System.ComponentModel.ISupportInitialize)(this.m_commentCtrl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_comboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_groupBox)).BeginInit();
            this.m_groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Name = "m_btnCancel";
            // 
            // m_btnHelp
            // 
            resources.ApplyResources(this.m_btnHelp, "m_btnHelp");
            this.m_btnHelp.Name = "m_btnHelp";
            this.m_btnHelp.Click += new System.EventHandler(this.m_btnHelp_Click);
            // 
            // m_commentCtrl
            // 
            resources.ApplyResources(this.m_commentCtrl, "m_commentCtrl");
            this.m_commentCtrl.Name = "m_commentCtrl";
            this.m_commentCtrl.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            // 
            // m_comboBoxEdit
            // 
            resources.ApplyResources(this.m_comboBoxEdit, "m_comboBoxEdit");
            this.m_comboBoxEdit.Name = "m_comboBoxEdit";
            this.m_comboBoxEdit.Properties.Appearance.Options.UseForeColor = true;
            this.m_comboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_comboBoxEdit.Properties.Buttons"))))});
            this.m_comboBoxEdit.Properties.NullText = resources.GetString("m_comboBoxEdit.Properties.NullText");
            this.m_helpProviderDialog.SetShowHelp(this.m_comboBoxEdit, ((bool)(resources.GetObject("m_comboBoxEdit.ShowHelp"))));
            this.m_comboBoxEdit.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxEdit_SelectedIndexChanged);
            // 
            // m_groupBox
            // 
            resources.ApplyResources(this.m_groupBox, "m_groupBox");
            this.m_groupBox.Controls.Add(this.m_relationshipGrid);
            this.m_groupBox.GroupStyle = DevExpress.Utils.GroupStyle.Flat;
            this.m_groupBox.Name = "m_groupBox";
            // 
            // m_relationshipGrid
            // 
            resources.ApplyResources(this.m_relationshipGrid, "m_relationshipGrid");
            this.m_relationshipGrid.BindDesignVisualizationFilesToParent = false;
            this.m_relationshipGrid.IsIncludeAttachmentsOptionEnabled = false;
            this.m_relationshipGrid.IsIncludeDependentsButtonVisible = true;
            this.m_relationshipGrid.IsIncludeLibraryFilesSettingEnabled = false;
            this.m_relationshipGrid.IsIncludeParentsButtonVisible = true;
            this.m_relationshipGrid.IsIncludeRelatedDocsSettingEnabled = false;
            this.m_relationshipGrid.IsSettingsButtonVisible = true;
            this.m_relationshipGrid.IsStatusInfoVisible = true;
            this.m_relationshipGrid.Name = "m_relationshipGrid";
            this.m_relationshipGrid.ShowCheckboxes = true;
            this.m_relationshipGrid.ShowElementsContextMenu = true;
            this.m_relationshipGrid.StatusInfo = "";
            this.m_relationshipGrid.ViewControl = null;
            // 
            // ChangeCategoryForm
            // 
            this.AcceptButton = this.m_btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.m_groupBox);
            this.Controls.Add(this.m_comboBoxEdit);
            this.Controls.Add(this.m_commentCtrl);
            this.Controls.Add(this.m_btnHelp);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.HelpKeyword = "ID_cat_changeCategory.htm";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "ChangeCategoryForm";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            ((System.ComponentModel.ISupportInitialize)(this.m_commentCtrl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_comboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_groupBox)).EndInit();
            this.m_groupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        } // InitializeComponent

        private DevExpress.XtraEditors.LabelControl label1;
        private DevExpress.XtraEditors.LabelControl label2;
        private DevExpress.XtraEditors.SimpleButton m_btnOK;
        private DevExpress.XtraEditors.SimpleButton m_btnCancel;
        private DevExpress.XtraEditors.SimpleButton m_btnHelp;
        private DevExpress.XtraEditors.MemoEdit m_commentCtrl;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_comboBoxEdit;
        private System.Windows.Forms.Timer m_timer;
        private DevExpress.XtraEditors.GroupControl m_groupBox;
        /// <summary>
        /// Checkbox grid listing the selected entities and their relationships; its checked
        /// entities drive bulk changes and restrictions.
        /// </summary>
        private FileRelationshipGrid m_relationshipGrid;
    } // Class

} // Namespace
