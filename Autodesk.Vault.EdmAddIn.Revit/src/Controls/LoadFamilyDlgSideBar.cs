/*
 * Builds a faceted search side panel that plugs into an entity-selection dialog through
 * ExtensionControl and drives the dialog's navigation model. CurrentSearchConditions is the shared
 * state: double-clicked tree nodes, free text and saved searches add to it, and facet chips remove
 * from it. Each change starts a new FamilySearchResult, whose SearchCompleted callback sets up
 * paging. When the navigation model's parent changes, ParentChanged rebuilds the facet tree:
 * categories at top level, or facet sets and values for the active result or file. The
 * SelectEntityViewModel setter must run before the user acts, because most paths dereference the
 * navigation model it stores.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices ;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Models;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.ViewModels;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Interfaces;
using Autodesk.Vault.EdmAddIn.Revit.Utils;
using Autodesk.Vault.EdmAddIn.Revit.Views.SavedSearch;
using Autodesk.Vault.EdmAddIn.Revit.Common;
using Autodesk.Vault.EdmAddIn.Revit.Objects.FamilySearch;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Objects;
using MenuItem = Autodesk.DataManagement.Client.Framework.Forms.Currency.MenuItem;
using Folder = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.Vault.EdmAddIn.Revit.Controls
{
    internal partial class LoadFamilyDlgSideBar : UserControl, ISelectEntityExtensionControl
    {
        #region Member Variables/Properties

        /// <summary>
        /// Resolved from ClassFactory in Initialize. It supplies the category list and the facet
        /// sets shown in the tree.
        /// </summary>
        private IFamilySearcher _familySearcher;
        /// <summary>
        /// Converts categories, facet values, text, files and file ids into FSSearchCondition
        /// objects, and turns the condition list into a search clause.
        /// </summary>
        private IFamilySearchHelper _familySearchHelper;
        private IFamilySearchUIHelper _familySearchUIHelper;
        /// <summary>
        /// The result of the latest search. It is replaced on every ShowLowerLevel, ClearControls
        /// and file-condition removal, and its FileIterationId marks a search scoped to one file.
        /// </summary>
        private FamilySearchResult m_familySearchResult;
        /// <summary>
        /// Used only as a row factory for tree nodes. Its single column is named to match the tree
        /// column's FieldName, so each row's value becomes the node text.
        /// </summary>
        private DataTable _dataTable;

        private const string TREECOL_DISPLAY = "DisplayColumn";
        /// <summary>
        /// At most this many saved searches appear directly in the drop-down, numbered; the rest go
        /// under the More submenu.
        /// </summary>
        private const int SAVED_SEARCHES_DISPLAYED_COUNT = 10;

        private BrowseVaultNavigationModel m_navigateModel;
        /// <summary>
        /// The last folder the navigation model showed. ShowTopLevel navigates back to it when a
        /// search or file view has taken the parent elsewhere.
        /// </summary>
        private IEntity _currentParentFolder;

        /// <summary>
        /// Ordered conditions of the active search. When a file iteration is in scope, its
        /// condition sits at index 0, and row i of the facet panel shows the condition at index i.
        /// </summary>
        private List<FSSearchCondition> CurrentSearchConditions { get; set; }

        /// <summary>
        /// Loaded on first use by GetFacetSetFilter and then reused for the control's lifetime.
        /// </summary>
        private ParameterFilterSettings _filterSettingsParameters = null;
        /// <summary>
        /// Loaded once in Initialize and passed to every GetCategories call.
        /// </summary>
        private SortedSet<string> _filterSettingsCategories = null;

        #endregion Member Variables/Properties    

        #region Construction

        /// <summary>
        /// The saved-search list is kept by reference, not copied, so additions, reordering and
        /// edits made here are visible to whoever passed it in.
        /// </summary>
        public LoadFamilyDlgSideBar(List<FSSavedSearch> savedSearches)
        {
            InitializeComponent();

            CurrentSearchConditions = new List<FSSearchCondition>();

            Initialize(savedSearches);
        }

        public Control ExtensionControl
        {
            get { return this; }
        }

        /// <summary>
        /// Write-only hook from the host dialog. It stores the navigation model and subscribes to
        /// ParentChanged, which is how search results and folder or file navigation reach this
        /// control.
        /// </summary>
        public SelectEntityExtensionViewModel SelectEntityViewModel
        {
            set
            {
                m_navigateModel = value.NavigationModel;
                m_navigateModel.ParentChanged += NavigateModel_ParentChanged;
            }
        }


        #endregion Construction

        #region Public Methods/Properties
        public List<FSSavedSearch> SavedSearches
        {
            get; private set;
        }

        /// <summary>
        /// Adopts a result created elsewhere. It gives the result this control's navigation model
        /// if it has none and subscribes to completion so paging updates when that search finishes.
        /// </summary>
        public void SetFamilySearchResult(FamilySearchResult familySearchResult)
        {
            m_familySearchResult = familySearchResult;
            if (m_familySearchResult.NavigationModel == null)
            {
                m_familySearchResult.NavigationModel = m_navigateModel;
            }

            m_familySearchResult.FamilySearchCompleted += SearchCompleted;
        }

        /// <summary>
        /// Passing an empty content list to SetSelectedContent clears the current selection in the
        /// browse view.
        /// </summary>
        public void UnSelectAllMenuAction(MenuItem mi, MenuItem.MenuItemState ms)
        {
            List<IEntity> contents = new List<IEntity>();
            m_navigateModel.SetSelectedContent(mi, contents);
        }

        /// <summary>
        /// The Unselect All item is offered only when the right-clicked entity is a
        /// FamilyTypeEntity; other entities get no extra menu entry.
        /// </summary>
        public void GetContextMenuHandler(object sender, GetContextMenuArgs args)
        {
            // Get the entity here
            if (args.ClickedEntity as FamilyTypeEntity != null)
            {
                args.MenuContents.Add(new MenuItem(Resources.Resources.LoadFamily_ContextMenu_UnselectAll,
                    null, UnSelectAllMenuAction));
            }
        }

        #endregion Public Methods/Properties

        #region Member Methods/Events

        #region Member Events

        private void LoadFamilyDlgSideBar_Load(object sender, EventArgs e)
        {
            ShowTopLevel();
        }


        /// <summary>
        /// Only nodes tagged with a search condition react. Category nodes and facet value nodes
        /// carry one, while facet set header nodes are untagged, so double-clicking them does
        /// nothing.
        /// </summary>
        private void facetTreeList_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                var focusNode = m_facetTreeList.FocusedNode;
                if (focusNode == null) return;

                var searchCondition = focusNode.Tag as FSSearchCondition;
                if (searchCondition == null) return;

                AddSearchCondition(searchCondition);
                ShowLowerLevel();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// After a chip is removed, the search is rerun if any condition or file scope remains;
        /// otherwise the panel returns to the category list. RemoveSearchCondition may already have
        /// cleared the file id, so removing the file chip itself leaves only the remaining
        /// conditions to decide.
        /// </summary>
        private void facetControl_Remove(object control, EventArgs e)
        {
            var familyFacetControl = control as FamilyFacetControl;
            if (familyFacetControl == null)
                return;

            RemoveSearchCondition(familyFacetControl.SearchCondition);

            if (CurrentSearchConditions.Count > 0 || m_familySearchResult.FileIterationId.HasValue)
            {
                ShowLowerLevel();
            }
            else
            {
                ShowTopLevel();
            }
        }

        /// <summary>
        /// Reacts to every parent change of the navigation model. A folder ends any active search,
        /// a file iteration starts a search scoped to it, and a search result refreshes conditions
        /// and facets unless only the page changed.
        /// </summary>
        private void NavigateModel_ParentChanged(object sender, EventArgs e)
        {
            var parentEntity = m_navigateModel.Parent;
            if (parentEntity == null) return;

            if (parentEntity is Folder)
            {
                _currentParentFolder = parentEntity;

                // The folder is remembered in every case. The panel is reset only if a search or
                // file scope is active, because otherwise it already shows the top level.
                if (CurrentSearchConditions.Count > 0 || (m_familySearchResult != null && m_familySearchResult.FileIterationId != null))
                {
                    ShowTopLevel();
                }
            }
            else if (parentEntity is FileIteration)
            {
                // The file's condition becomes the only condition. Facets are fetched for that
                // file iteration without a search clause.
                ClearControls();

                var fileIteration = parentEntity as FileIteration;
                AddSearchCondition(_familySearchHelper.ConvertSearchCondition(fileIteration));
                UpdateFacets(fileIteration.EntityIterationId);
            }
            else if (parentEntity is FamilySearchResult)
            {
                var familySearchResult = parentEntity as FamilySearchResult;

                // While paging, the conditions and facets are unchanged, so the rebuild is
                // skipped. The flag is then cleared so the next parent change of this result is
                // handled fully.
                if (!familySearchResult.CurrentlyPaging)
                {
                    UpdateSearchConditionsToFamilySearchResult(familySearchResult);
                    UpdateFacets(familySearchResult.FileIterationId, familySearchResult.SearchClause);
                }

                familySearchResult.CurrentlyPaging = false;
            }
        }

        /// <summary>
        /// Rebuilds the condition list from a result: first the clause's conditions, then the file
        /// condition inserted at the front. For example, a clause with two conditions plus a file
        /// id gives three entries with the file condition at index 0. Assigning CondArray.ToList()
        /// replaces the list object rather than refilling it.
        /// </summary>
        private void UpdateSearchConditionsToFamilySearchResult(FamilySearchResult familySearchResult)
        {
            CurrentSearchConditions.Clear();

            //add search clause
            if (familySearchResult.SearchClause != null)
                CurrentSearchConditions = familySearchResult.SearchClause.CondArray.ToList();

            //add file iteration condition
            if (familySearchResult.FileIterationId != null)
                CurrentSearchConditions.Insert(0, _familySearchHelper.ConvertSearchCondition((long)familySearchResult.FileIterationId));
        }

        /// <summary>
        /// Paging goes through the current result. Its completion then comes back through
        /// SearchCompleted to refresh the page control.
        /// </summary>
        private void m_pageControl_PreviousPageEvent(object sender, int currentPage)
        {
            m_familySearchResult.BeginPreviousPageSearch();
        }

        private void m_pageControl_NextPageEvent(object sender, int currentPage)
        {
            m_familySearchResult.BeginNextPageSearch();
        }

        #region Saved Search Events

        private void m_toolStripSplitButtonSavedSearch_ButtonClick(object sender, EventArgs e)
        {
            DoTextBoxSearch();
        }

        /// <summary>
        /// The drop-down is rebuilt each time it opens so it reflects the current order of the
        /// saved searches. Saving is allowed only for condition searches not scoped to a file, and
        /// the tooltip explains the file case. Manage is disabled when the list is empty.
        /// </summary>
        private void m_toolStripSplitButtonSavedSearch_DropDownOpening(object sender, EventArgs e)
        {
            AddSavedSearchesToContextMenu();
            m_toolStripMenuItemSaveThisSearch.Enabled = (CurrentSearchConditions.Count > 0 && (m_familySearchResult.FileIterationId == null));
            m_toolStripMenuItemSaveThisSearch.ToolTipText = ((CurrentSearchConditions.Count > 0) && (m_familySearchResult.FileIterationId != null)) ?
                Resources.Resources.CannotSaveSearchesWithinFiles : string.Empty;
            m_toolStripMenuItemManageSavedSearches.Enabled = SavedSearches.Count > 0;
        }

        private void m_toolStripMenuItemSaveThisSearch_Click(object sender, EventArgs e)
        {
            using (var savedSearchName = new SavedSearchName(SavedSearches))
            {
                if (savedSearchName.ShowDialog() != DialogResult.OK)
                    return;

                // ToList stores a snapshot, so later edits to CurrentSearchConditions do not
                // change the saved search. New searches go to the front, the top of the numbered
                // list.
                SavedSearches.Insert(0, new FSSavedSearch(savedSearchName.SearchName, CurrentSearchConditions.ToList<FSSearchCondition>()));
                AddSavedSearchesToContextMenu();
            }
        }

        private void m_toolStripMenuItemManageSavedSearches_Click(object sender, EventArgs e)
        {
            var manageSavedSearches = new ManageSavedSearches(SavedSearches, true);
            if (DialogResult.OK == manageSavedSearches.ShowDialog())
            {
                // The dialog's list is copied before SavedSearches is cleared, so clearing cannot
                // empty the source even if the two share storage.
                var managedSearches = manageSavedSearches.SavedSearches.ToList();
                SavedSearches.Clear();
                // The dialog's result is copied into the list passed to the constructor, which
                // stays shared with the caller.
                SavedSearches.AddRange(managedSearches);

                // The manage dialog can also pick a search to run once the edited list has been
                // applied.
                if (manageSavedSearches.SavedSearchToRun != null)
                {
                    RunSavedSearch(manageSavedSearches.SavedSearchToRun);
                }
            }
        }

        private void savedSearchDropdown_itemClick(object sender, EventArgs e)
        {
            RunSavedSearch((sender as ToolStripMenuItem).Tag as FSSavedSearch);
        }

        #endregion Saved Search Events

        #region Text Box Events

        /// <summary>
        /// Enter runs the typed search. The companion PreviewKeyDown and KeyPress handlers make
        /// Enter reach this text box and suppress its character.
        /// </summary>
        private void m_searchTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                DoTextBoxSearch();
                e.Handled = true;
            }
        }

        private void m_searchTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
                e.Handled = true;
        }

        /// <summary>
        /// Marking Enter as an input key lets the text box receive it instead of the surrounding
        /// dialog handling it as a dialog key.
        /// </summary>
        private void m_searchTextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                e.IsInputKey = true;
        }

        #endregion Text Box Events

        #endregion Member Events        

        #region Member Helpers

        /// <summary>
        /// A null condition from the helper means the text produced nothing searchable. In that
        /// case the text stays in the box and no search starts.
        /// </summary>
        private void DoTextBoxSearch()
        {
            var searchCondition = _familySearchHelper.ConvertSearchCondition(m_searchTextBox.Text);
            if (searchCondition != null)
            {
                AddSearchCondition(searchCondition);
                m_searchTextBox.Text = string.Empty;

                ShowLowerLevel();
            }
        }

        /// <summary>
        /// Replaces any current search with the saved conditions, in order, and runs it. The search
        /// is then moved to the front of the list, so recently run searches are numbered first.
        /// </summary>
        private void RunSavedSearch(FSSavedSearch savedSearch)
        {
            ClearControls();

            foreach (var searchCond in savedSearch.SearchConditions)
            {
                AddSearchCondition(searchCond);
            }

            ShowLowerLevel();

            SavedSearches.Remove(savedSearch);
            SavedSearches.Insert(0, savedSearch);
        }

        /// <summary>
        /// Click handlers are detached before the items are discarded. Only the two fixed commands
        /// are re-added, and a separator follows only when saved searches exist to list below it.
        /// </summary>
        private void ClearSavedSearchContextMenu()
        {
            foreach (var dropDownItem in m_toolStripSplitButtonSavedSearch.DropDownItems)
            {
                (dropDownItem as ToolStripItem).Click -= savedSearchDropdown_itemClick;
            }

            foreach (var dropDownItem in m_toolStripMenuItemMore.DropDownItems)
            {
                (dropDownItem as ToolStripItem).Click -= savedSearchDropdown_itemClick;
            }

            m_toolStripSplitButtonSavedSearch.DropDownItems.Clear();
            m_toolStripMenuItemMore.DropDownItems.Clear();

            m_toolStripSplitButtonSavedSearch.DropDownItems.Add(m_toolStripMenuItemSaveThisSearch);
            m_toolStripSplitButtonSavedSearch.DropDownItems.Add(m_toolStripMenuItemManageSavedSearches);

            if (SavedSearches.Count > 0)
                m_toolStripSplitButtonSavedSearch.DropDownItems.Add(new ToolStripSeparator());
        }

        /// <summary>
        /// For example, with 13 saved searches, items "1)" through "10)" go straight into the
        /// drop-down, and the last three appear unnumbered under More. Each item's Tag holds its
        /// FSSavedSearch for savedSearchDropdown_itemClick.
        /// </summary>
        private void AddSavedSearchesToContextMenu()
        {
            ClearSavedSearchContextMenu();

            for (int i = 0; i < Math.Min(SAVED_SEARCHES_DISPLAYED_COUNT, SavedSearches.Count); i++)
            {
                ToolStripMenuItem item = new ToolStripMenuItem((i + 1).ToString() + ") " + SavedSearches[i].SearchName);
                item.Tag = SavedSearches[i];
                item.CheckOnClick = false;
                item.Click += savedSearchDropdown_itemClick;
                m_toolStripSplitButtonSavedSearch.DropDownItems.Add(item);
            }

            if (SavedSearches.Count > SAVED_SEARCHES_DISPLAYED_COUNT)
            {
                m_toolStripSplitButtonSavedSearch.DropDownItems.Add(m_toolStripMenuItemMore);
                for (int i = SAVED_SEARCHES_DISPLAYED_COUNT; i < SavedSearches.Count; i++)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(SavedSearches[i].SearchName);
                    item.Tag = SavedSearches[i];
                    item.CheckOnClick = false;
                    item.Click += savedSearchDropdown_itemClick;
                    m_toolStripMenuItemMore.DropDownItems.Add(item);
                }
            }
        }

        /// <summary>
        /// Runs inside the constructor after InitializeComponent, so designer controls exist when
        /// styled here. Paging events are wired here rather than in the designer.
        /// </summary>
        private void Initialize(List<FSSavedSearch> savedSearches)
        {
            SavedSearches = savedSearches;

            _familySearcher = ClassFactory.Resolve<IFamilySearcher>();
            _familySearchHelper = ClassFactory.Resolve<IFamilySearchHelper>();
            _familySearchUIHelper = ClassFactory.Resolve<IFamilySearchUIHelper>();

            m_toolStripSplitButtonSavedSearch.Image = Resources.Resources.BasicSearchSearched_16;

            //tree list control
            m_facetTreeList.OptionsView.ShowIndicator = false;
            m_facetTreeList.OptionsView.ShowVertLines = false;
            m_facetTreeList.OptionsView.ShowHorzLines = false;
            m_facetTreeList.OptionsView.ShowFocusedFrame = false;
            m_facetTreeList.OptionsView.ShowColumns = false;
            m_facetTreeList.OptionsSelection.InvertSelection = true;
            m_facetTreeList.OptionsSelection.MultiSelect = false;
            // Reapplying the active skin name makes the tree follow the current look-and-feel
            // skin.
            m_facetTreeList.LookAndFeel.SetSkinStyle(m_facetTreeList.LookAndFeel.ActiveSkinName);

            _dataTable = new DataTable();
            _dataTable.Columns.Add(new DataColumn(TREECOL_DISPLAY));

            m_pageControl.NextPageEvent += m_pageControl_NextPageEvent;
            m_pageControl.PreviousPageEvent += m_pageControl_PreviousPageEvent;

            _filterSettingsCategories = RequestWrapper.LoadFamilySearchCategoryFilterSettings();
        }

        /// <summary>
        /// Resets the text box, the tree, the conditions and the paging control.
        /// RemoveAllSearchConditions also replaces the result with one that has no file id or
        /// clause.
        /// </summary>
        private void ClearControls()
        {
            m_facetTreeList.ClearNodes();
            m_searchTextBox.Text = string.Empty;
            RemoveAllSearchConditions();
            HidePagingControl();
        }

        /// <summary>
        /// Returns to the category list. After clearing, the browse view is sent back to the
        /// remembered folder if the navigation model now shows something else. The cursor is
        /// restored in finally even if a step throws.
        /// </summary>
        private void ShowTopLevel()
        {
            var originalCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;

            try
            {
                ClearControls();

                ShowCategories();

                if (_currentParentFolder != null && _currentParentFolder != m_navigateModel.Parent)
                {
                    m_navigateModel.Navigate(_currentParentFolder, NavigationContext.New);
                }
            }
            finally
            {
                this.Cursor = originalCursor;
            }
        }

        private void ShowLowerLevel()
        {
            var originalCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;

            try
            {
                // The new result keeps the previous result's file id, so a file-scoped search
                // stays scoped. Its clause is built from all current conditions.
                m_familySearchResult = new FamilySearchResult(m_navigateModel,
                    ((m_familySearchResult != null) && (m_familySearchResult.FileIterationId != null)) ?
                                (m_familySearchResult.FileIterationId) : null,
                                 _familySearchHelper.BuildSearchClause(CurrentSearchConditions, true, true));
                m_familySearchResult.FamilySearchCompleted += SearchCompleted;
                m_familySearchResult.BeginSearch();
            }
            finally
            {
                this.Cursor = originalCursor;
            }
        }

        /// <summary>
        /// Completion may arrive off the UI thread. Invoke re-enters this method synchronously on
        /// the control's thread before any control is touched.
        /// </summary>
        private void SearchCompleted(FamilySearchResult familySearchResult)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<FamilySearchResult>(SearchCompleted), new object[] { familySearchResult });
            }
            else
            {
                m_familySearchResult = familySearchResult;
                // The result is treated as authoritative, so the condition list is rebuilt from it
                // before the page control reads counts.
                UpdateSearchConditionsToFamilySearchResult(m_familySearchResult);

                m_pageControl.Initialize(m_familySearchResult.TotalHits,
                    m_familySearchResult.TotalPages, m_familySearchResult.CurrentPage);

                if (CurrentSearchConditions.Count > 0 || m_familySearchResult.FileIterationId != null)
                {
                    m_pageControl.Show();
                }
                else
                {
                    HidePagingControl();
                }

                // Called on both branches, so the page control always learns the page request has
                // finished, even when it is hidden.
                m_pageControl.PageCompleted();
            }
        }

        private void HidePagingControl()
        {
            m_pageControl.Hide();
        }

        /// <summary>
        /// Category nodes become top-level nodes tagged with a category condition, which a
        /// double-click adds to start a search. EndUpdate sits in finally so the tree is not left
        /// frozen if the category lookup throws.
        /// </summary>
        private void ShowCategories()
        {
            try
            {
                ResetFacetAndTreeLayout();

                m_facetTreeList.BeginUpdate();

                var categories = _familySearcher.GetCategories(_filterSettingsCategories);
                foreach (var category in categories)
                {
                    var row = _dataTable.NewRow();
                    row[TREECOL_DISPLAY] = category.DisplayName;
                    m_facetTreeList.AppendNode(row, null, _familySearchHelper.ConvertSearchCondition(category));
                }
            }
            finally
            {
                m_facetTreeList.EndUpdate();
            }
        }

        /// <summary>
        /// Each facet set becomes an untagged header node whose children are its values, each
        /// tagged with a condition for that set and value. For example, a file id of 42 is passed
        /// as a one-element array { 42 }, while null passes no array at all.
        /// </summary>
        private void UpdateFacets(long? fileIterationId, FSSearchClause searchClause = null)
        {
            try
            {
                ResetFacetAndTreeLayout();

                m_facetTreeList.BeginUpdate();

                var fileIterationIdArray = (fileIterationId == null) ? null : new long[] { (long)fileIterationId };

                var facetSets = _familySearcher.GetFacetSets(fileIterationIdArray, searchClause, GetFacetSetFilter(), true);
                // Old nodes are cleared only after the new facet sets have been fetched.
                m_facetTreeList.ClearNodes();
                foreach (var facetSet in facetSets)
                {
                    // Facet sets whose property already has a condition are left out, so the same
                    // property cannot be filtered twice.
                    if (AlreadyCriteria(facetSet))
                        continue;

                    var row = _dataTable.NewRow();
                    row[TREECOL_DISPLAY] = _familySearchUIHelper.GetDisplayText(facetSet);
                    var parentNode = m_facetTreeList.AppendNode(row, null);

                    foreach (var facetValue in facetSet.FacetValueArray)
                    {
                        row = _dataTable.NewRow();
                        row[TREECOL_DISPLAY] = _familySearchUIHelper.GetDisplayText(facetValue);
                        m_facetTreeList.AppendNode(row, parentNode, _familySearchHelper.ConvertSearchCondition(facetSet, facetValue));
                    }
                }
            }
            finally
            {
                m_facetTreeList.EndUpdate();
            }
        }

        /// <summary>
        /// Returns an exclude filter listing hidden parameters for the selected category, or null
        /// to show all. The list is the global hidden set, minus that category's shown set, plus
        /// its hidden set. For example, global {A,B}, shown {B} and hidden {C} give {A,C}.
        /// </summary>
        private FacetSetFilter GetFacetSetFilter()
        {
            var categoryName = _familySearchHelper.GetRootFieldValue(CurrentSearchConditions);
            //if no category selected (first search or file iteration selected), do not use filter (show all params)
            if (string.IsNullOrWhiteSpace(categoryName))
            {
                return null;
            }

            if (_filterSettingsParameters == null)
            {
                _filterSettingsParameters = RequestWrapper.LoadFamilySearchParameterFilterSettings();
            }

            // Copying into a new list keeps the loaded settings unchanged across calls.
            var allHiddenParams = new List<string>(_filterSettingsParameters.GlobalHiddenParameters);
            if (_filterSettingsParameters.CategoryShownParameters.ContainsKey(categoryName))
            {
                foreach (var category in _filterSettingsParameters.CategoryShownParameters[categoryName])
                {
                    allHiddenParams.Remove(category);
                }
            }

            if (_filterSettingsParameters.CategoryHiddenParameters.ContainsKey(categoryName))
            {
                foreach (var category in _filterSettingsParameters.CategoryHiddenParameters[categoryName])
                {
                    allHiddenParams.Add(category);
                }
            }

            var filter = new FacetSetFilter()
            {
                Typ = FilterType.Exclude,
                FilterPropDefIdArray = allHiddenParams.ToArray()
            };

            // An empty exclusion list is returned as null rather than as an empty filter.
            return filter.FilterPropDefIdArray.Length > 0 ? filter : null;
        }

        private void RemoveAllSearchConditions()
        {
            CurrentSearchConditions.Clear();
            m_familySearchResult = new FamilySearchResult(m_navigateModel, null, null);
        }

        private void AddSearchCondition(FSSearchCondition searchCondition)
        {
            CurrentSearchConditions.Add(searchCondition);
        }

        /// <summary>
        /// Removing the file condition drops the file scope by replacing the result with one that
        /// has a null file id but the same clause.
        /// </summary>
        private void RemoveSearchCondition(FSSearchCondition searchCondition)
        {
            CurrentSearchConditions.Remove(searchCondition);

            if (_familySearchHelper.IsFileSearchCondition(searchCondition))
            {
                m_familySearchResult = new FamilySearchResult(m_navigateModel,
                    null, m_familySearchResult.SearchClause);
            }
        }

        /// <summary>
        /// Keeps the facet panel in step with CurrentSearchConditions. Stale chips are removed
        /// first, then remaining chips are placed by index with the tree panel in the last row.
        /// Paging is hidden when no condition remains.
        /// </summary>
        private void ResetFacetAndTreeLayout()
        {
            ResetFacetAndTreeLayoutHelper_RemoveObsoleteFacets();
            ResetFacetAndTreeLayoutHelper_ConfigureCurrentFacetsAndTree();

            if (CurrentSearchConditions.Count == 0)
                HidePagingControl();
        }

        /// <summary>
        /// A chip is stale when no current condition Equals its SearchCondition. Stale chips are
        /// gathered first and removed afterwards, so the Controls collection is not modified while
        /// being enumerated, and their FacetDelete handler is detached.
        /// </summary>
        private void ResetFacetAndTreeLayoutHelper_RemoveObsoleteFacets()
        {
            try
            {
                m_facetTableLayoutPanel.SuspendLayout();
                var controlsToRemove = new List<FamilyFacetControl>();
                foreach (var control in m_facetTableLayoutPanel.Controls)
                {
                    var reset = false;
                    if (!(control is FamilyFacetControl)) continue;
                    var test = control as FamilyFacetControl;
                    foreach (var searchCond in CurrentSearchConditions)
                    {
                        if ((searchCond).Equals(test.SearchCondition))
                        {
                            reset = true;
                            break;
                        }
                    }
                    if (!reset) controlsToRemove.Add(test);
                }
                foreach (var curControl in controlsToRemove)
                {
                    var remove = curControl as FamilyFacetControl;
                    remove.FacetDelete -= facetControl_Remove;
                    m_facetTableLayoutPanel.Controls.Remove(remove);
                }
            }
            finally
            {
                m_facetTableLayoutPanel.ResumeLayout();
            }
        }

        /// <summary>
        /// For example, two conditions give three rows: rows 0 and 1 are auto-sized chips, and row
        /// 2 takes 100 percent and holds the tree panel.
        /// </summary>
        private void ResetFacetAndTreeLayoutHelper_ConfigureCurrentFacetsAndTree()
        {
            try
            {
                m_facetTableLayoutPanel.SuspendLayout();
                m_facetTableLayoutPanel.RowCount = (CurrentSearchConditions.Count + 1);
                m_facetTableLayoutPanel.RowStyles.Clear();
                for (int i = 0; i < m_facetTableLayoutPanel.RowCount; i++)
                {
                    if (i != m_facetTableLayoutPanel.RowCount - 1)
                    {
                        m_facetTableLayoutPanel.RowStyles.Insert(i, new RowStyle(SizeType.AutoSize));
                        var tableControl = m_facetTableLayoutPanel.GetControlFromPosition(0, i) as FamilyFacetControl;
                        if (tableControl != null)
                        {
                            // A chip already in the right cell for this index is left in place.
                            if (CurrentSearchConditions[i].Equals(tableControl.SearchCondition))
                                continue;
                        }

                        FamilyFacetControl match = null;
                        foreach (var control in m_facetTableLayoutPanel.Controls)
                        {
                            if (!(control is FamilyFacetControl)) continue;
                            var check = control as FamilyFacetControl;
                            if (CurrentSearchConditions[i].Equals(check.SearchCondition))
                            {
                                match = control as FamilyFacetControl;
                                break;
                            }
                        }

                        // An existing chip found in another cell is removed so it can be re-added
                        // at row i, which moves it without losing its handler. A new chip is
                        // created only when none matches.
                        if (match != null)
                        {
                            m_facetTableLayoutPanel.Controls.Remove(match);
                        }
                        else
                        {
                            match = new FamilyFacetControl(CurrentSearchConditions[i]) { Dock = DockStyle.Fill };
                            match.FacetDelete += facetControl_Remove;
                        }

                        m_facetTableLayoutPanel.Controls.Add(match, 0, i);
                    }
                    else
                    {
                        m_facetTableLayoutPanel.RowStyles.Insert(i, new RowStyle(SizeType.Percent, 100));
                        // The tree panel is added again only when it is not already in the last
                        // row.
                        if (m_facetTableLayoutPanel.GetControlFromPosition(0, i) == m_facetTreeListPanel)
                            continue;
                        m_facetTableLayoutPanel.Controls.Add(m_facetTreeListPanel,0,i);
                    }
                }
            }
            finally
            {
                m_facetTableLayoutPanel.ResumeLayout();
            }
        }

        /// <summary>
        /// Matches on the facet set's PropDef.Id against each condition's PropDef.Id and returns
        /// true at the first match; an empty condition list returns false.
        /// </summary>
        private bool AlreadyCriteria(FSFacetSet facetSet)
        {
            foreach (var searchCondition in CurrentSearchConditions)
            {
                if (string.Compare(facetSet.PropDef.Id, searchCondition.PropDef.Id) == 0)
                    return true;
            }
            return false;
        }

        #endregion Member Helpers

        #endregion Member Methods/Events
    }
    #region Disposing

    partial class LoadFamilyDlgSideBar
    {
        /// <summary>
        /// Disposes the designer's components container only on explicit disposal, then lets
        /// UserControl dispose child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoadFamilyDlgSideBar));
            this.m_allTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_searchPanel = new System.Windows.Forms.Panel();
            this.m_upPanel = new System.Windows.Forms.Panel();
            this.m_upTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_searchTextBoxPanel = new System.Windows.Forms.Panel();
            this.m_searchTextBox = new System.Windows.Forms.TextBox();
            this.m_toolStripSearch = new System.Windows.Forms.ToolStrip();
            this.m_toolStripSplitButtonSavedSearch = new System.Windows.Forms.ToolStripSplitButton();
            this.m_toolStripMenuItemSaveThisSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolStripMenuItemManageSavedSearches = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_toolStripMenuItemMore = new System.Windows.Forms.ToolStripMenuItem();
            this.m_facetTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_facetTreeListPanel = new System.Windows.Forms.Panel();
            this.m_facetTreeList = new DevExpress.XtraTreeList.TreeList();
            this.m_facetTreeListColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_tableLayoutPanelBottom = new System.Windows.Forms.TableLayoutPanel();
            this.m_pageControl = new PageControl();
            this.m_allTableLayoutPanel.SuspendLayout();
            this.m_searchPanel.SuspendLayout();
            this.m_upPanel.SuspendLayout();
            this.m_upTableLayoutPanel.SuspendLayout();
            this.m_searchTextBoxPanel.SuspendLayout();
            this.m_toolStripSearch.SuspendLayout();
            this.m_facetTableLayoutPanel.SuspendLayout();
            this.m_facetTreeListPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_facetTreeList)).BeginInit();
            this.m_tableLayoutPanelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_allTableLayoutPanel
            // 
            resources.ApplyResources(this.m_allTableLayoutPanel, "m_allTableLayoutPanel");
            this.m_allTableLayoutPanel.Controls.Add(this.m_searchPanel, 0, 0);
            this.m_allTableLayoutPanel.Controls.Add(this.m_facetTableLayoutPanel, 0, 1);
            this.m_allTableLayoutPanel.Controls.Add(this.m_tableLayoutPanelBottom, 0, 2);
            this.m_allTableLayoutPanel.Name = "m_allTableLayoutPanel";
            // 
            // m_searchPanel
            // 
            this.m_searchPanel.Controls.Add(this.m_upPanel);
            resources.ApplyResources(this.m_searchPanel, "m_searchPanel");
            this.m_searchPanel.Name = "m_searchPanel";
            // 
            // m_upPanel
            // 
            this.m_upPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_upPanel.Controls.Add(this.m_upTableLayoutPanel);
            resources.ApplyResources(this.m_upPanel, "m_upPanel");
            this.m_upPanel.Name = "m_upPanel";
            // 
            // m_upTableLayoutPanel
            // 
            resources.ApplyResources(this.m_upTableLayoutPanel, "m_upTableLayoutPanel");
            this.m_upTableLayoutPanel.Controls.Add(this.m_searchTextBoxPanel, 0, 0);
            this.m_upTableLayoutPanel.Controls.Add(this.m_toolStripSearch, 1, 0);
            this.m_upTableLayoutPanel.Name = "m_upTableLayoutPanel";
            // 
            // m_searchTextBoxPanel
            // 
            this.m_searchTextBoxPanel.Controls.Add(this.m_searchTextBox);
            resources.ApplyResources(this.m_searchTextBoxPanel, "m_searchTextBoxPanel");
            this.m_searchTextBoxPanel.Name = "m_searchTextBoxPanel";
            // 
            // m_searchTextBox
            // 
            resources.ApplyResources(this.m_searchTextBox, "m_searchTextBox");
            this.m_searchTextBox.Name = "m_searchTextBox";
            this.m_searchTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_searchTextBox_KeyPress);
            this.m_searchTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.m_searchTextBox_KeyUp);
            this.m_searchTextBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.m_searchTextBox_PreviewKeyDown);
            // 
            // m_toolStripSearch
            // 
            this.m_toolStripSearch.CanOverflow = false;
            this.m_toolStripSearch.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_toolStripSearch.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_toolStripSplitButtonSavedSearch});
            resources.ApplyResources(this.m_toolStripSearch, "m_toolStripSearch");
            this.m_toolStripSearch.Name = "m_toolStripSearch";
            this.m_toolStripSearch.TabStop = true;
            // 
            // m_toolStripSplitButtonSavedSearch
            // 
            this.m_toolStripSplitButtonSavedSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_toolStripSplitButtonSavedSearch.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_toolStripMenuItemSaveThisSearch,
            this.m_toolStripMenuItemManageSavedSearches,
            this.toolStripSeparator1,
            this.m_toolStripMenuItemMore});
            resources.ApplyResources(this.m_toolStripSplitButtonSavedSearch, "m_toolStripSplitButtonSavedSearch");
            this.m_toolStripSplitButtonSavedSearch.Margin = new System.Windows.Forms.Padding(0, 3, 0, 2);
            this.m_toolStripSplitButtonSavedSearch.Name = "m_toolStripSplitButtonSavedSearch";
            this.m_toolStripSplitButtonSavedSearch.ButtonClick += new System.EventHandler(this.m_toolStripSplitButtonSavedSearch_ButtonClick);
            this.m_toolStripSplitButtonSavedSearch.DropDownOpening += new System.EventHandler(this.m_toolStripSplitButtonSavedSearch_DropDownOpening);
            // 
            // m_toolStripMenuItemSaveThisSearch
            // 
            this.m_toolStripMenuItemSaveThisSearch.Name = "m_toolStripMenuItemSaveThisSearch";
            resources.ApplyResources(this.m_toolStripMenuItemSaveThisSearch, "m_toolStripMenuItemSaveThisSearch");
            this.m_toolStripMenuItemSaveThisSearch.Click += new System.EventHandler(this.m_toolStripMenuItemSaveThisSearch_Click);
            // 
            // m_toolStripMenuItemManageSavedSearches
            // 
            this.m_toolStripMenuItemManageSavedSearches.Name = "m_toolStripMenuItemManageSavedSearches";
            resources.ApplyResources(this.m_toolStripMenuItemManageSavedSearches, "m_toolStripMenuItemManageSavedSearches");
            this.m_toolStripMenuItemManageSavedSearches.Click += new System.EventHandler(this.m_toolStripMenuItemManageSavedSearches_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // m_toolStripMenuItemMore
            // 
            this.m_toolStripMenuItemMore.Name = "m_toolStripMenuItemMore";
            resources.ApplyResources(this.m_toolStripMenuItemMore, "m_toolStripMenuItemMore");
            // 
            // m_facetTableLayoutPanel
            // 
            resources.ApplyResources(this.m_facetTableLayoutPanel, "m_facetTableLayoutPanel");
            this.m_facetTableLayoutPanel.Controls.Add(this.m_facetTreeListPanel, 0, 0);
            this.m_facetTableLayoutPanel.Name = "m_facetTableLayoutPanel";
            // 
            // m_facetTreeListPanel
            // 
            this.m_facetTreeListPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_facetTreeListPanel.Controls.Add(this.m_facetTreeList);
            resources.ApplyResources(this.m_facetTreeListPanel, "m_facetTreeListPanel");
            this.m_facetTreeListPanel.Name = "m_facetTreeListPanel";
            // 
            // m_facetTreeList
            // 
            this.m_facetTreeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.m_facetTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.m_facetTreeListColumn});
            resources.ApplyResources(this.m_facetTreeList, "m_facetTreeList");
            this.m_facetTreeList.Name = "m_facetTreeList";
            this.m_facetTreeList.OptionsPrint.UsePrintStyles = true;
            this.m_facetTreeList.DoubleClick += new System.EventHandler(this.facetTreeList_DoubleClick);
            // 
            // m_facetTreeListColumn
            // 
            resources.ApplyResources(this.m_facetTreeListColumn, "m_facetTreeListColumn");
            this.m_facetTreeListColumn.FieldName = "DisplayColumn";
            this.m_facetTreeListColumn.Name = "m_facetTreeListColumn";
            this.m_facetTreeListColumn.OptionsColumn.AllowEdit = false;
            this.m_facetTreeListColumn.OptionsColumn.AllowMove = false;
            this.m_facetTreeListColumn.OptionsColumn.ReadOnly = true;
            // 
            // m_tableLayoutPanelBottom
            // 
            resources.ApplyResources(this.m_tableLayoutPanelBottom, "m_tableLayoutPanelBottom");
            this.m_tableLayoutPanelBottom.Controls.Add(this.m_pageControl, 0, 0);
            this.m_tableLayoutPanelBottom.Name = "m_tableLayoutPanelBottom";
            // 
            // m_pageControl
            // 
            resources.ApplyResources(this.m_pageControl, "m_pageControl");
            this.m_pageControl.Name = "m_pageControl";
            // 
            // LoadFamilyDlgSideBar
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_allTableLayoutPanel);
            this.Name = "LoadFamilyDlgSideBar";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.LoadFamilyDlgSideBar_Load);
            this.m_allTableLayoutPanel.ResumeLayout(false);
            this.m_allTableLayoutPanel.PerformLayout();
            this.m_searchPanel.ResumeLayout(false);
            this.m_upPanel.ResumeLayout(false);
            this.m_upTableLayoutPanel.ResumeLayout(false);
            this.m_upTableLayoutPanel.PerformLayout();
            this.m_searchTextBoxPanel.ResumeLayout(false);
            this.m_searchTextBoxPanel.PerformLayout();
            this.m_toolStripSearch.ResumeLayout(false);
            this.m_toolStripSearch.PerformLayout();
            this.m_facetTableLayoutPanel.ResumeLayout(false);
            this.m_facetTreeListPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_facetTreeList)).EndInit();
            this.m_tableLayoutPanelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Three rows: the search text and saved-search button at row 0, the chip and tree panel at
        /// row 1, and the page control at row 2.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel m_allTableLayoutPanel;
        private System.Windows.Forms.Panel m_searchPanel;
        private System.Windows.Forms.TextBox m_searchTextBox;
        /// <summary>
        /// Its rows are rebuilt at runtime by ResetFacetAndTreeLayout. The designer places only the
        /// tree panel in it.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel m_facetTableLayoutPanel;
        private DevExpress.XtraTreeList.TreeList m_facetTreeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn m_facetTreeListColumn;
        private IContainer components;
        private System.Windows.Forms.TableLayoutPanel m_upTableLayoutPanel;
        private System.Windows.Forms.Panel m_searchTextBoxPanel;
        private System.Windows.Forms.Panel m_upPanel;
        private System.Windows.Forms.Panel m_facetTreeListPanel;
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanelBottom;
        private PageControl m_pageControl;
        private ToolStrip m_toolStripSearch;
        private ToolStripSplitButton m_toolStripSplitButtonSavedSearch;
        private ToolStripMenuItem m_toolStripMenuItemSaveThisSearch;
        private ToolStripMenuItem m_toolStripMenuItemManageSavedSearches;
        private ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Submenu holding saved searches beyond the first ten. It is added to the drop-down only
        /// when there are more than ten.
        /// </summary>
        private ToolStripMenuItem m_toolStripMenuItemMore;
    }

    #endregion Disposing
}
