/*
 * Shows an administration dialog for lifecycle definitions. A category combo box filters the grid
 * of definitions. The focused grid row drives a read-only detail control and the toolbar's create,
 * copy, edit, delete and assign actions. On Load, the combo box is built and its selection
 * refreshes the grid through SelectedIndexChanged, then the grid is populated. Grid focus,
 * selection and data-source events keep m_currentDefinition in step with the grid. From that
 * definition the dialog fetches the state ACL info that copy, edit and delete act on. Closing
 * resets the shared admin data managers and refreshes the main explorer view if an edit was saved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Linq;

using Connectivity.Common;
using Connectivity.Request.Document;
using Connectivity.Request.Runtime;
using Connectivity.Request.Foundation;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.DocumentPS.Admin.ViewModel;

using DevExpress.XtraBars;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using EntityClass = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass;

namespace Connectivity.Explorer.DocumentPS.Admin
{
	/// <summary>
	/// AdminLifecycleDefinitionDialog
	/// 
	/// </summary>
	public partial class AdminLifecycleDefinitionDialog : XtraExplorerDialog
	{
        /// <summary>
        /// View model that supplies entity classes, categories and lifecycle definitions, and
        /// performs the deletes.
        /// </summary>
        private AdminLifecycleDefinition m_viewModel = null;

        /// <summary>
        /// Definition in the focused row, or null when no row is selected. The grid event handlers
        /// reset it, and the edit handler replaces it with the saved definition.
        /// </summary>
        private LifecycleDefinition m_currentDefinition = null;
        /// <summary>
        /// Detailed info for the selected definition, holding per-state ACL dictionaries keyed by
        /// state Id. It stays null when no definition is selected or its Id is 0, and copy, edit
        /// and delete return early while it is null.
        /// </summary>
        private LCDefinitionInfoWrapper m_currentSelectLCDefInfo = null;

        /// <summary>
        /// Category chosen in the combo box. The category constructor can preset it so the combo
        /// box opens on that category.
        /// </summary>
        private EntityCategory m_selectedCategory = null;
        /// <summary>
        /// Entity class chosen in the combo box; when non-null, the grid lists definitions across
        /// all categories of that class.
        /// </summary>
        private EntityClass m_selectedCategoryClass = null;

        /// <summary>
        /// Starts true and turns false the first time the grid selection becomes empty. While it is
        /// true, the DataSourceChanged handler leaves m_currentDefinition alone.
        /// </summary>
        private bool m_bMultiSelect = true;

        /// <summary>
        /// Set after an edit is saved so that closing the dialog refreshes the main explorer view.
        /// </summary>
        private bool m_needRefreshMainView = false;

		// Constructors
		public AdminLifecycleDefinitionDialog()
		{
			// Must run before Initialize, which subscribes to the grid view that this call
			// creates.
			InitializeComponent();
            
            // Class initialization.
            this.Initialize();
            
            // Set the toolstrip renderer and bar manager
            m_toolStrip.Renderer = new Autodesk.DataManagement.Client.Framework.Forms.Controls.Utils.ThemedToolStripRendererWithoutBorder();
            // Hands the designer's bar manager to the base dialog.
            this.BarManager = this.m_barManager;
		}

        /// <summary>
        /// Opens the dialog with the given category preselected in the combo box, provided the box
        /// contains it.
        /// </summary>
        public AdminLifecycleDefinitionDialog(EntityCategory category)
            : this()
        {
            m_selectedCategory = category;
        }

        private void Initialize()
        {
            m_viewModel = new AdminLifecycleDefinition();

            // Hooked up in code rather than in the designer;
            // m_definitionGridView_DataSourceChanged re-reads the focused row after each
            // data-source swap.
            m_definitionGridView.DataSourceChanged += new EventHandler(this.m_definitionGridView_DataSourceChanged);
        }

        /// <summary>
        /// Created at load time by PopulateCategoryCombo, not by the designer, so it is null until
        /// Load has run.
        /// </summary>
        private ThemedCategoryComboBox m_categoryComboBox;

        private void PopulateCategoryCombo()
        {
            m_categoryComboBox = new ThemedCategoryComboBox();
            m_categoryComboBox.SelectedIndexChanged += this.m_categoryComboBox_SelectedIndexChanged;

            ToolStripControlHost toolHost = new ToolStripControlHost(m_categoryComboBox);
            // Index 1 places the combo box right after the toolbar label and before the first
            // separator.
            m_toolStrip.Items.Insert(1, toolHost);

            // The "all lifecycle definitions" entry is added first, and its index is the fallback
            // selection.
            int initialIndex = m_categoryComboBox.AddStringCategoryItem(Resource.Category_AllLifecycleDefs);

            // Classes are listed by display name, and each class's categories follow it sorted by
            // name.
            IEnumerable<EntityClass> lstLCSupportedEntityClasses = m_viewModel.GetEntityClassesSupportingLifecycles().OrderBy(c => c.DisplayName);

            foreach (EntityClass eClass in lstLCSupportedEntityClasses)
            {
                IEnumerable<EntityCategory> categoriesWithParent = m_viewModel.GetEntityClassCategories(eClass).OrderBy(c => c.Name);

                m_categoryComboBox.AddClassWithChildCategories(eClass, categoriesWithParent);
            }

            if (null != m_selectedCategory)
            {
                int index = m_categoryComboBox.GetCategoryIndex(m_selectedCategory);
                // GetCategoryIndex returns -1 when the preset category is not in the box; the
                // fallback entry then stays selected.
                if (-1 != index)
                {
                    initialIndex = index;
                }
            }

            // Changing the selection raises SelectedIndexChanged, which stores the category and
            // class and refreshes the grid.
            m_categoryComboBox.SelectedIndex = initialIndex;
        }

        private void InitComboBoxAndButtons()
        {
            PopulateCategoryCombo();

            m_newButton.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.New);
            m_deleteButton.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Delete);
            m_copyButton.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Copy);
            m_editButton.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Edit);
            m_assignButton.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.AssignCategory);
        }

        /// <summary>
        /// Picks the grid's list: when a class entry is selected, the definitions of all categories
        /// in that class; otherwise the definitions assigned to m_selectedCategory, which can be
        /// null.
        /// </summary>
        private List<LifecycleDefinition> GetDefsForCurrentCategorySelection()
        {
            if (null != m_selectedCategoryClass)
            {
                return m_viewModel.GetLifecycleDefsOfAllCategoriesInEntityClass(m_selectedCategoryClass);
            }
            else
            {
                return m_viewModel.GetAssignedLifecycleDefsOfCategory(m_selectedCategory);
            }
        }

        /// <summary>
        /// Binds the two columns to DisplayName and Description with filtering off, then replaces
        /// DataSource with a freshly fetched list on every call.
        /// </summary>
        private void InitializeGrid()
        {
            m_nameColumn.FieldName = "DisplayName";
            m_nameColumn.OptionsFilter.AllowFilter = false;
            m_nameColumn.Caption = Resource.definitionInfoControlColumnCaptionName;

            m_descriptionColumn.FieldName = "Description";
            m_descriptionColumn.OptionsFilter.AllowFilter = false;
            m_descriptionColumn.Caption = Resource.definitionInfoControlColumnCaptionDescription;

            m_definitionGridControl.DataSource = GetDefsForCurrentCategorySelection();
        }

        /// <summary>
        /// Initial fill at load. The view is wrapped in BeginUpdate/EndUpdate so the unselect and
        /// button update repaint once.
        /// </summary>
        private void PopulateGrid()
        {
            InitializeGrid();

            m_definitionGridView.BeginUpdate();
            // Drops the selection of row handle 0 so the dialog starts with no row selected.
            m_definitionGridView.UnselectRow(0);
            SetButtonState();
            m_definitionGridView.EndUpdate();
        }

        /// <summary>
        /// Re-fetches the list for the current filter after a create, copy, edit, delete, assign or
        /// filter change, then forces the grid to re-read it.
        /// </summary>
        private void RefreshGrid()
        {
            InitializeGrid();

            m_definitionGridView.BeginUpdate();
            m_definitionGridControl.RefreshDataSource();

            SetButtonState();
            m_definitionGridView.EndUpdate();
        }

        /// <summary>
        /// Assign needs a category in the combo box. Edit, copy and delete need a current
        /// definition whose Id is not 0, so a null definition or an Id of 0 disables all three.
        /// </summary>
        private void SetButtonState()
        {
            EntityCategory currentCategory = m_categoryComboBox.SelectedCategory;

            m_assignButton.Enabled = !(null == currentCategory);

            if (null != m_currentDefinition &&
                0 != m_currentDefinition.Id)
            {
                m_editButton.Enabled = true;
                m_copyButton.Enabled = true;
                m_deleteButton.Enabled = true;
            }
            else
            {
                m_editButton.Enabled = false;
                m_copyButton.Enabled = false;
                m_deleteButton.Enabled = false;
            }
        }

        /// <summary>
        /// Clears the cached info first, so a null or Id-0 definition leaves it null rather than
        /// stale.
        /// </summary>
        private void GetCurrentSelectLCInfoWrapper(LifecycleDefinition selectedDefinition)
        {
            m_currentSelectLCDefInfo = null;

            if (null == selectedDefinition || 0 == selectedDefinition.Id)
            {
                return;
            }

            m_currentSelectLCDefInfo = m_viewModel.GetLifecycleDefinitionInfo(selectedDefinition);
        }

        /// <summary>
        /// Loads the given definition into the detail control. The three ACL dictionaries are
        /// replaced only when info was found for it.
        /// </summary>
        private void PopulateDefinitionDetailsBySelect(LifecycleDefinition selectedDefinition)
        {
            GetCurrentSelectLCInfoWrapper(selectedDefinition);

            m_definitionDetailControl.EditDefinition = selectedDefinition;
            if (null != m_currentSelectLCDefInfo)
            {
                m_definitionDetailControl.EditStateBasedACLDictionary = m_currentSelectLCDefInfo.StateIdToStateBasedACL;
                m_definitionDetailControl.ItemFileSecurityACLDictionary = m_currentSelectLCDefInfo.StateIdToItemFileSecurityACL;
                m_definitionDetailControl.FolderFileSecurityACLDictionary = m_currentSelectLCDefInfo.StateIdToFolderFileSecurityACL;
            }

            // The designer turns the default-state column on; this dialog hides it when showing a
            // definition.
            m_definitionDetailControl.ShowDefaultStateColumn = false;

            m_definitionDetailControl.Populate();
        }

        /// <summary>
        /// Re-reads the focused row only when some row is selected; an empty selection clears the
        /// current definition. The details are repopulated only when a definition results.
        /// </summary>
        private void RefreshAndPopulateDefinitionDetailControl()
        {
            if (0 == m_definitionGridView.SelectedRowsCount)
            {
                m_currentDefinition = null;
            }
            else
            {
                m_currentDefinition = m_definitionGridView.GetRow(m_definitionGridView.FocusedRowHandle) as LifecycleDefinition;
            }
            SetButtonState();

            if (null != m_currentDefinition)
            {
                PopulateDefinitionDetailsBySelect(m_currentDefinition);
            }
        }

        /// <summary>
        /// Blocking error prompt with an OK button only; the caller stops the delete after it.
        /// </summary>
        private void ShowLCDefDeleteErrorRestriction(ArrayList restrictionPairs)
        {
            using (RestrictionsDialog dlgRest = new RestrictionsDialog(restrictionPairs))
            {
                dlgRest.Buttons = RestrictionsDialog.ButtonConfiguration.OK;
                dlgRest.Type = RestrictionsDialog.DialogType.Error;
                dlgRest.ShowDetails = true;
                dlgRest.ItemsDisplay = true;

                dlgRest.SetMessagesExplicit(
                    Resource.LCDefDeleteRestrictionTitleString,
                    Resource.LCDefDeleteErrorInfoText,
                    string.Empty,
                    Resource.LCDefDeleteErrorListText);

                dlgRest.ShowDialog();
            }
        }

        /// <summary>
        /// Lists one warning row per category the definition is assigned to. It returns true when
        /// there are none or the user answers Yes, and false when the user answers No.
        /// </summary>
        private bool GetAndShowLCDefDeleteWarningRestrciton(LifecycleDefinition def)
        {
            // Warning restriction of deleting a lifecycle definition assigned to category.
            List<EntityCategory> lstAssignedCategories = m_viewModel.GetAssignedCategories(def);
            ArrayList warnRestrictionPairs = new ArrayList();
            foreach (EntityCategory cat in lstAssignedCategories)
            {
                warnRestrictionPairs.Add(new RestrictionsDialog.RestrictionReasonPair(def.DisplayName, Resource.LCDefAssignedToCategoryText + cat.Name));
            }

            if (warnRestrictionPairs.Count > 0)
            {
                using (RestrictionsDialog dlgRest = new RestrictionsDialog(warnRestrictionPairs))
                {
                    dlgRest.Buttons = RestrictionsDialog.ButtonConfiguration.YesNo;
                    dlgRest.Type = RestrictionsDialog.DialogType.Warning;
                    dlgRest.ShowDetails = true;
                    dlgRest.ItemsDisplay = true;

                    dlgRest.SetMessagesExplicit(
                        Resource.LcDefDeleteWarningTitleText,
                        Resource.LcDefDeleteWarningInfoText,
                        Resource.LcDefDeleteWarningQuestionText,
                        Resource.LcDefDeleteWarningListText);

                    return dlgRest.ShowDialog() == DialogResult.Yes;
                }
            }

            return true;
        }

        #region Event Handlers
        /// <summary>
        /// Order matters: the combo box must exist before PopulateGrid, because SetButtonState
        /// reads its selected category. The detail control is then made read-only for browsing.
        /// </summary>
        private void LifecycleDefinitionDialog_Load(object sender, EventArgs e)
        {
            this.Text = Resource.AdminLifecycleDefinitionDialogCaption;
            InitComboBoxAndButtons();
            PopulateGrid();

            m_definitionDetailControl.SetEditable(false);
        }

        private void m_newButton_Click(object sender, System.EventArgs e)
        {
			try
			{
                // A new definition starts assigned to the currently filtered category, if one is
                // selected.
                List<EntityCategory> initCategories = (null == m_selectedCategory) ?
                    new List<EntityCategory>() : new List<EntityCategory> { m_selectedCategory };

                EditLifecycleDefinition editDefinition = new EditLifecycleDefinition();
                editDefinition.InitForNewDefinition(initCategories);

                using (EditLCDefinitionDialog dlg = new EditLCDefinitionDialog(editDefinition, DialogUsageOption.Create))
                {
                    dlg.ShowDialog();
                
                    // The grid is refreshed only when the edit dialog actually saved.
                    if (dlg.HasSaved)
                    {
                        RefreshGrid();
                    }
                }
			}
			catch (Exception ex)
			{
				Library.ShowError (ex);
			}	
        }

        private void m_copyButton_Click(object sender, System.EventArgs e)
        {
			try
			{
                // Needs the info fetched for the selected definition, because the copy takes its
                // states and ACLs from it along with the original's assigned categories.
                if (null == m_currentSelectLCDefInfo)
                {
                    return;
                }

                EditLifecycleDefinition editDefinition = new EditLifecycleDefinition();
                editDefinition.InitForCopyDefinition(m_currentSelectLCDefInfo, m_viewModel.GetAssignedCategories(m_currentSelectLCDefInfo.LCDef));

                using (EditLCDefinitionDialog dlg = new EditLCDefinitionDialog(editDefinition, DialogUsageOption.Copy))
                {
                    dlg.ShowDialog();

                    if (dlg.HasSaved)
                    {
                        RefreshGrid();
                    }
                }
			}
			catch (Exception ex)
			{
				Library.ShowError (ex);
			}	
        }

        /// <summary>
        /// Runs the checks in order: the server's delete restrictions, then a category warning,
        /// then a final confirmation. A tip-revision use adds one error row per returned state, or
        /// one row for the definition itself when no states come back. Use as a member only sets
        /// the warning flag. A default assignment to a category adds an error row. For example, two
        /// states yield two error rows, the error prompt shows and nothing is deleted.
        /// </summary>
        private void m_deleteButton_Click(object sender, System.EventArgs e)
        {
            if (null == m_currentSelectLCDefInfo)
            {
                return;
            }

            // Captured once so every restriction row names the same definition.
            LifecycleDefinition currentDef = m_currentSelectLCDefInfo.LCDef;

			try
			{
                // Error restriction of delete life cycle definition.
                List<BehaviorDeleteRestriction> restrictions = DocumentPSRequestWrappers.GetFileLifecycleDefinitionDeleteRestrictions(m_currentSelectLCDefInfo.LCDef);
                ArrayList errorRestrictionPairs = new ArrayList();
                bool bAssignedToLifecycle = false;

                foreach (BehaviorDeleteRestriction restriction in restrictions)
                {
                    switch(restriction.Code)
                    {
                        case BehaviorDeleteRestriction.CODE.MASTER_REV_DEF: //in use as master
                            {
                                // Show "in use" message with list of Lifecycle States as master rev.
                                List<LifecycleState> masterStatesList = DocumentPSRequestWrappers.GetTipRevisionLifecycleStatesByLifecycleDefinition(currentDef);
                                if (masterStatesList.Count > 0)
                                {
                                    foreach (LifecycleState state in masterStatesList)
                                    {
                                        errorRestrictionPairs.Add(new RestrictionsDialog.RestrictionReasonPair(state.DisplayName, Resource.DefinitionDeleteRestriction_InUse));
                                    }
                                }
                                else
                                {
                                    // Fallback row used when the server returned no tip-revision
                                    // states for this restriction.
                                    errorRestrictionPairs.Add(new RestrictionsDialog.RestrictionReasonPair(currentDef.DisplayName, Resource.DefinitionDeleteRestriction_InUse));
                                }
                            }
                            break;
                        case BehaviorDeleteRestriction.CODE.SECONDARY_REV_DEF: //in use as member
                            {
                                bAssignedToLifecycle = true;
                            }
                            break;
                        // Restriction codes not handled by a case add no rows.
                        case BehaviorDeleteRestriction.CODE.ASSIGNED_TO_CATEGORY: //assigned to category as default
                            {
                                // In this case we assume that default life cycle definition cannot delete.
                                // Show restriction
                                errorRestrictionPairs.Add(new RestrictionsDialog.RestrictionReasonPair(currentDef.DisplayName, Resource.LCDefDeleteRestriction_AsDefault));
                            }
                            break;
                    }
                }

                // Shows Error restriction prompt.
                if (errorRestrictionPairs.Count > 0)
                {
                    ShowLCDefDeleteErrorRestriction(errorRestrictionPairs);
                    return;
                }

                // Shows Warning restriction prompt.
                if (bAssignedToLifecycle)
                {
                    if (false == GetAndShowLCDefDeleteWarningRestrciton(currentDef))
                    {
                        return;
                    }
                }

                // Click to delete Lifecycle definition.
                DialogResult result = Library.ShowMessage(
                    string.Format(Resource.LCDefDeleteConfirmInfoText, currentDef.DisplayName),
                    Resource.LCDefDeleteConfirmTitleText,
                    Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.YesNo);

                if (DialogResult.Yes == result)
                {
                    // The delete runs only on a Yes answer.
                    m_viewModel.DeleteLifecycleDefinition(m_currentSelectLCDefInfo.LCDef);
                }
                // The grid and details are refreshed whatever the answer, so the focused row is
                // re-read from the new list.
                RefreshGrid();
                RefreshAndPopulateDefinitionDetailControl();
			}
			catch (Exception ex)
			{
				Library.ShowError (ex);
			}	
        }

        private void m_editButton_Click(object sender, System.EventArgs e)
        {
			try
			{
                if (null == m_currentSelectLCDefInfo)
                {
                    return;
                }

                // Passes the definition's current category assignments to the editor along with
                // the cached state info.
                List<EntityCategory> assignedCategories = m_viewModel.GetAssignedCategories(m_currentDefinition);

                EditLifecycleDefinition editDefinition = new EditLifecycleDefinition();
                editDefinition.InitForEditDefinition(m_currentSelectLCDefInfo, assignedCategories);
                using (EditLCDefinitionDialog dlg = new EditLCDefinitionDialog(editDefinition, DialogUsageOption.Edit, m_currentSelectLCDefInfo.LCDef))
                {
                    // The edit dialog opens on the state and tab the user was viewing in the
                    // detail control.
                    dlg.InitialSelectedState = m_definitionDetailControl.CurrentEditState.DisplayName;
                    dlg.InitialActiveTabPage = m_definitionDetailControl.ActiveTabPage;

                    dlg.ShowDialog();

                    if (dlg.HasSaved)
                    {
                        // RefreshGrid swaps in a new list, so the focused row handle is saved and
                        // put back by position afterwards.
                        int focusedRow = m_definitionGridView.FocusedRowHandle;

                        RefreshGrid();
                        m_definitionGridView.FocusedRowHandle = focusedRow;

                        // Shows the definition returned by the editor rather than the grid row, so
                        // the details reflect the saved changes.
                        m_currentDefinition = editDefinition.ChangedDefinition;
                        PopulateDefinitionDetailsBySelect(m_currentDefinition);
                        m_definitionDetailControl.RefreshDefinitionDetailControl();

                        m_needRefreshMainView = true;
                    }
                }
			}
			catch (Exception ex)
			{
				Library.ShowError (ex);
			}	
        }

        private void m_assignButton_Click(object sender, System.EventArgs e)
        {
			try
			{
                // The command receives the filtered category and the shared view model, and runs
                // with a null argument.
                LifecycleAssignCategoryCommand cmd = new LifecycleAssignCategoryCommand(m_selectedCategory, m_viewModel);
                cmd.OnExecute(null);
				
                RefreshGrid();

                // With no current definition there is nothing to reload, so the detail control
                // only redraws.
                if (null == m_currentDefinition)
                {
                    m_definitionDetailControl.RefreshDefinitionDetailControl();
                }
                else
                {
                    PopulateDefinitionDetailsBySelect(m_currentDefinition);
                }
			}
			catch (Exception ex)
			{
				Library.ShowError (ex);
			}	
        }

        /// <summary>
        /// Runs the base closing logic first, then resets the admin data managers of the detail
        /// control and of SecurityTabControl. The main explorer view is refreshed only after a
        /// saved edit, and only when that view exists.
        /// </summary>
        protected override void XtraCommonDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            base.XtraCommonDialog_Closing(sender, e);

            m_definitionDetailControl.ResetAdminDataMgr();
            SecurityTabControl.ResetAdminDataMgr();

            if (m_needRefreshMainView && null != ExplorerApp.Application.ExplorerForm.ViewControl)
            {
                ExplorerApp.Application.ExplorerForm.ViewControl.Refresh();
            }
        }

        #region Button click handlers
        private void m_btnHelp_Click(object sender, System.EventArgs e)
        {
            ShowHelp();
        }
        #endregion

        /// <summary>
        /// Stores both the category and the class from the combo box before RefreshGrid, because
        /// GetDefsForCurrentCategorySelection reads them. The details are then reloaded for
        /// m_currentDefinition, which may be null.
        /// </summary>
        private void m_categoryComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                m_selectedCategory = m_categoryComboBox.SelectedCategory;
                m_selectedCategoryClass = m_categoryComboBox.SelectedCategoryClass;

                RefreshGrid();
                PopulateDefinitionDetailsBySelect(m_currentDefinition);
            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
            }
        }

        /// <summary>
        /// An empty selection clears m_bMultiSelect. Later, if rows are selected while no
        /// definition is current, the focused row becomes current, its details are shown and the
        /// grid switches to single selection.
        /// </summary>
        private void m_definitionGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            try
            {
                if (0 == m_definitionGridView.SelectedRowsCount)
                {
                    m_bMultiSelect = false;
                }
                else if (null == m_currentDefinition && !m_bMultiSelect)
                {
                    m_currentDefinition = m_definitionGridView.GetRow(m_definitionGridView.FocusedRowHandle) as LifecycleDefinition;
                    
                    if (null != m_currentDefinition)
                    {
                        PopulateDefinitionDetailsBySelect(m_currentDefinition);
                    }

                    m_definitionGridView.OptionsSelection.MultiSelect = false;
                }
                SetButtonState();
            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
            }
        }

        /// <summary>
        /// Each focus move re-reads the focused row, updates the buttons and repopulates the
        /// details.
        /// </summary>
        private void m_definitionGridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            try
            {
                RefreshAndPopulateDefinitionDetailControl();
            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
            }
        }

        /// <summary>
        /// After each data-source swap, takes the definition at the focused handle, or null if that
        /// handle is no longer valid. Nothing happens until m_bMultiSelect has been cleared.
        /// </summary>
        private void m_definitionGridView_DataSourceChanged(object sender, EventArgs e)
        {
            if (m_bMultiSelect)
            {
                return;
            }

            if (m_definitionGridView.IsValidRowHandle(m_definitionGridView.FocusedRowHandle))
            {
                m_currentDefinition = m_definitionGridView.GetRow(m_definitionGridView.FocusedRowHandle) as LifecycleDefinition;
            }
            else
            {
                m_currentDefinition = null;
            }
        }

        /// <summary>
        /// Trims only the column-header menu, leaving other popup menus untouched. It keeps the
        /// copy, copy-header, best-fit, best-fit-all and column-customization items. Every other
        /// item is removed, including items whose Tag is not a GridStringId.
        /// </summary>
        private void m_definitionGridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            GridHitInfo info = m_definitionGridView.CalcHitInfo(e.Point);

            if (!info.InColumn)
            {
                return;
            }

            DevExpress.Utils.Menu.DXMenuItemCollection items = e.Menu.Items;
            // Walks backwards so RemoveAt does not shift items that have not been checked yet.
            for (int i = items.Count - 1; i >= 0; i--)
            {
                if (items[i].Tag is DevExpress.XtraGrid.Localization.GridStringId)
                {
                    DevExpress.XtraGrid.Localization.GridStringId stringId =
                        (DevExpress.XtraGrid.Localization.GridStringId)items[i].Tag;

                    if (DevExpress.XtraGrid.Localization.GridStringId.MenuColumnCopy == stringId ||
                        DevExpress.XtraGrid.Localization.GridStringId.MenuColumnCopyHeader == stringId ||
                        DevExpress.XtraGrid.Localization.GridStringId.MenuColumnBestFit == stringId ||
                        DevExpress.XtraGrid.Localization.GridStringId.MenuColumnBestFitAllColumns == stringId ||
                        DevExpress.XtraGrid.Localization.GridStringId.MenuColumnColumnCustomization == stringId)
                    {
                        continue;
                    }
                }
                items.RemoveAt(i);
            }
        }
        #endregion
    }
}
