/*
 * Shows a grid of revision schemes, filtered by a category combo box, with a read-only details
 * panel and toolbar commands to create, copy, edit, delete, import and assign categories. The
 * constructor only stores the view model, repository and initial category; the Load handler builds
 * the combo, and setting its selection reaches RefreshUI, which rebinds the grid through
 * SelectedRevisionsByCategoryFilter and then updates the details panel and button states. Each
 * command opens a child dialog or view-model call, then calls RefreshUI and SetFocus so the grid
 * reflects the change and lands on the affected scheme. A rename during Edit sets
 * m_needRefreshMainView, which is acted on only when the dialog closes, and delete restrictions
 * come back through the view model's RestrictionDeleted event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.DocumentPS.Admin.ViewModel;
using Connectivity.Explorer.DocumentPS.Objects;
using Connectivity.Explorer.Foundation;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Explorer.Framework;
using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using Autodesk.DataManagement.Client.Framework.Forms.Controls.Utils;
using DevExpress.XtraGrid.Columns;
using Connectivity.Request.Foundation.Requests.ResultData;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils.Menu;
using EntityClass = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass;

namespace Connectivity.Explorer.DocumentPS.Admin
{
    public partial class RevisionManagerDialog : XtraExplorerDialog
    {
        /// <summary>
        /// Combo entry that wraps an entity class, a single category, or neither; the constructor
        /// used decides which field is set and therefore which text ToString returns.
        /// </summary>
        internal class CategoryFilter
        {
            private EntityClass m_eclass;
            private EntityCategory m_category;

            /// <summary>
            /// Builds the entry that stands for all revision schemes, with both fields left null.
            /// </summary>
            public CategoryFilter() { }

            public CategoryFilter(EntityClass eclass)
            {
                m_eclass = eclass;
            }

            public CategoryFilter(EntityCategory category)
            {
                m_category = category;
            }
            /// <summary>
            /// Null for class entries and for the all-schemes entry, so callers can treat a
            /// non-null value as a real category selection.
            /// </summary>
            public EntityCategory Category
            {
                get
                {
                    return m_category;
                }
            }
            /// <summary>
            /// The class is checked first, so a class entry formats the class display name into the
            /// suffix resource; a category entry is indented by five spaces so it reads as a child
            /// of its class; otherwise the all-schemes text is returned.
            /// </summary>
            public override string ToString()
            {
                if (m_eclass != null)
                    return string.Format(Resource.CategoriesFilterSuffix, m_eclass.DisplayName);
                else if (m_category != null)
                    return string.Format("     {0}", m_category.Name);
                else
                    return Resource.RevisionManagerAllRevisionSchemes;
            }
        }

        /// <summary>
        /// Supplies the scheme lists per class or category, deletes schemes and raises
        /// RestrictionDeleted when a delete is refused.
        /// </summary>
        ViewModel.RevisionManager m_viewModel = null;
        /// <summary>
        /// Passed unchanged into every child dialog and view model, and into the details control.
        /// </summary>
        RevisionRepository m_repository = null;
        /// <summary>
        /// Only the initial category to preselect; it is read once in PopulateCategoryCombo and not
        /// updated when the user changes the combo.
        /// </summary>
        EntityCategory m_selectedCategory = null;
        /// <summary>
        /// Set by Edit when the scheme name changes; read in XtraCommonDialog_Closing to decide
        /// whether the main explorer view is refreshed.
        /// </summary>
        bool m_needRefreshMainView = false;
        /// <summary>
        /// Created in PopulateCategoryCombo during Load, so RefreshUI, SetButtonStatus,
        /// GetSelectedCategories and the assign command all depend on Load having run first.
        /// </summary>
        ThemedCategoryComboBox m_categoryComboBox;
        #region Constructor

        public RevisionManagerDialog(RevisionManager viewModel, EntityCategory selectedCategory, RevisionRepository repository)
        {
            InitializeComponent();

            m_viewModel = viewModel;
            m_repository = repository;
            // Subscribing here means a refused DeleteRevisionScheme call shows the restrictions
            // dialog through OnDeleteRestriction.
            m_viewModel.RestrictionDeleted += new RevisionManager.DeleteRestrictionEventHander(OnDeleteRestriction);

            m_selectedCategory = selectedCategory;

            // Replaces the tool strip renderer before the theme is applied to the rest of the
            // form.
            m_toolStrip.Renderer = new ThemedToolStripRendererWithoutBorder();

            WinFormsTheme.Instance.ApplyThemeToForm(this);
        }
        #endregion

        /// <summary>
        /// The combo is inserted at index 1 of the tool strip, which puts it right after
        /// m_toolStripLabel and ahead of the first separator.
        /// </summary>
        private void PopulateCategoryCombo()
        {
            m_categoryComboBox = new ThemedCategoryComboBox();
            // Wired before the selection is set below, so that assignment goes through the handler
            // and loads the grid.
            m_categoryComboBox.SelectedIndexChanged += new EventHandler(m_categoryComboBox_SelectedIndexChanged);

            // Create a Toolstrip Host for our combo box
            ToolStripControlHost tscbAutoComplete = new ToolStripControlHost(m_categoryComboBox);

            // Place the host where we'd like it to be - just before the Delete Button
            m_toolStrip.Items.Insert(1, tscbAutoComplete);

            // Add Language specific 'All Revision Schemes' string
            int index = m_categoryComboBox.AddStringCategoryItem(Resource.RevisionManagerAllRevisionSchemes);
            //Sort the categories and radio workflows alphabetically and add to the datasource of the combo
            IEnumerable<EntityClass> orderedByDisplayName = from c in m_viewModel.GetEntityClassesSupportingRevisions()
                                                            orderby c.DisplayName
                                                            select c;
            // Each class, in display-name order, is added together with its own categories sorted
            // by name, giving a grouped list after the all-schemes item.
            foreach (EntityClass eClass in orderedByDisplayName)
            {
                IEnumerable<EntityCategory> childCategories = from c in m_viewModel.GetEntityClassCategories(eClass)
                                                              orderby c.Name
                                                              select c;
                m_categoryComboBox.AddClassWithChildCategories(eClass, childCategories);
            }

            // Make the current selection
            if (m_selectedCategory != null)
            {
                // A result of -1 means the category is not in the combo, and the all-schemes index
                // from AddStringCategoryItem is kept instead.
                int selectedCategoryIndex = m_categoryComboBox.GetCategoryIndex(m_selectedCategory);

                if (selectedCategoryIndex != -1)
                    index = selectedCategoryIndex;
            }
            // When this changes the index it raises SelectedIndexChanged, and RefreshUI(false)
            // performs the first grid load.
            m_categoryComboBox.SelectedIndex = index;
        }
        /// <summary>
        /// The combo must be populated before anything reads m_categoryComboBox; the images set
        /// afterwards replace the ones assigned in InitializeComponent, and the delete button gets
        /// its only image here.
        /// </summary>
        private void RevisionSchemeManagerForm_Load(object sender, EventArgs e)
        {
            //Initialize the category combo
            PopulateCategoryCombo();
            m_revisionSchemeDetailsControl.SetEnabled();

            m_deleteRevisionSchemeCmd.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Delete);
            m_newRevisionSchemeCmd.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.New);
            m_copyRevisionSchemeCmd.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Copy);
            m_editRevisionSchemeCmd.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.Edit);
            m_importRevisionSchemeCmd.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.ImportRevision);
            m_assignCategoryCmd.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.AssignCategory);

        }

        /// <summary>
        /// Passes false so focus stays on the combo while the user picks a filter.
        /// </summary>
        private void m_categoryComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Refresh the revision schemes grid
            RefreshUI(false);
        }

        /// <summary>
        /// Keeps the details panel and the edit, copy and delete button states in step with
        /// whichever row now has focus.
        /// </summary>
        private void m_revisionsGridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            RefreshDetailsControl();
            SetButtonStatus();
        }

        private void m_helpButton_Click(object sender, System.EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// Builds an empty scheme view model preassigned to the selected category, or to no
        /// categories when a class or all-schemes entry is selected.
        /// </summary>
        private void m_newRevisionSchemeCmd_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Show the edit revision sheme screen
                EditRevisionScheme vmEditRevisionScheme = new EditRevisionScheme(null, GetSelectedCategories(), null, m_repository);
                using (EditRevisionSchemeDialog dlg = new EditRevisionSchemeDialog(m_repository, vmEditRevisionScheme, DialogUsageOption.Create))
                {
                    // The result is ignored: the grid is refreshed either way, and SetFocus does
                    // nothing if the returned scheme is not in the new list.
                    dlg.ShowDialog();
                    RefreshUI(true);
                    SetFocus(dlg.ResultRevisionScheme);
                }
            }
            catch (Exception ex)
            {
                //catch any and all unexpected exceptions so that the user is notified
                Library.ShowError(ex);
            }
        }

        private void m_copyRevisionSchemeCmd_Click(object sender, EventArgs e)
        {
            try
            {
                // A null here, such as when no row has focus, makes the command do nothing.
                RevisionScheme selectedRevisionScheme = m_revisionsGridView.GetRow(m_revisionsGridView.FocusedRowHandle) as RevisionScheme;
                if(selectedRevisionScheme != null)
                {
                    // Create the  "Duplicate Revision Scheme" dialog
                    List<EntityCategory> groundedCategories = FoundationRequestWrapper.GetCategoriesAssociatedWithRevision(selectedRevisionScheme).AllAssociatedCategories;
                    //Duplicate indicates that the new scheme is not an exact copy of the old one
                    RevisionScheme newRevisionScheme = new RevisionScheme(selectedRevisionScheme.Name, selectedRevisionScheme.Description,
                                                selectedRevisionScheme.Delimiter, selectedRevisionScheme.PrimarySchmFormatID, selectedRevisionScheme.SecondarySchmFormatID,
                                                selectedRevisionScheme.TertiarySchmFormatID, selectedRevisionScheme.Comments);

                    // The copy is a new object with the source's field values and the source's
                    // associated categories; no default categories are passed, unlike Edit.
                    EditRevisionScheme vmRevisionToDup = new EditRevisionScheme(newRevisionScheme, groundedCategories, null, m_repository);

                    using (EditRevisionSchemeDialog dlg = new EditRevisionSchemeDialog(m_repository, vmRevisionToDup, DialogUsageOption.Copy))
                    {
                        dlg.ShowDialog();
                        RefreshUI(true);
                        SetFocus(dlg.ResultRevisionScheme);
                    }
                }
               
            }
            catch (Exception ex)
            {
                //catch any and all unexpected exceptions so that the user is notified
                Library.ShowError(ex);
            }
        }

        private void m_editRevisionSchemeCmd_Click(object sender, EventArgs e)
        {
            // Captured before the dialog opens so a rename can be detected afterwards.
            string oldName = null;
            try
            {
                RevisionScheme selectedRevisionScheme = m_revisionsGridView.GetRow( m_revisionsGridView.FocusedRowHandle ) as RevisionScheme;
                if(selectedRevisionScheme != null)
                {
                    // Create the "Edit Revision Scheme" dialog
                    CategoryAssociation categoriesAssociated = FoundationRequestWrapper.GetCategoriesAssociatedWithRevision(selectedRevisionScheme);
                    // The live scheme object from the grid is handed to the dialog, so its changes
                    // act on the row being displayed.
                    EditRevisionScheme vmEditRevisionScheme = new EditRevisionScheme(selectedRevisionScheme, categoriesAssociated.AllAssociatedCategories, categoriesAssociated.DefaultAssociatedCategories, m_repository);

                    oldName = selectedRevisionScheme.Name;
                    using (EditRevisionSchemeDialog dlg = new EditRevisionSchemeDialog(m_repository, vmEditRevisionScheme, DialogUsageOption.Edit))
                    {
                        DialogResult result = dlg.ShowDialog();
                        if (result == DialogResult.OK)
                        {
                            // A rename can affect what the main explorer view shows, so its
                            // refresh is queued for dialog close.
                            if(dlg.ResultRevisionScheme.Name != oldName)
                                m_needRefreshMainView = true;
                        }
                        else
                        {
                            //If the edit window is cancelled, make sure the comments data is intact
                            if (dlg.IsCommentsChanged)
                            {
                                // Clearing and refilling the existing comments list restores its
                                // contents on the grid's own scheme object, without replacing the
                                // list reference.
                                selectedRevisionScheme.Comments.Clear();
                                selectedRevisionScheme.Comments.AddRange(dlg.ResultRevisionScheme.Comments);
                            }
                        }
                        // Runs for both OK and Cancel, so the grid and details always reflect the
                        // scheme as it now stands.
                        RefreshUI(true);
                        SetFocus(dlg.ResultRevisionScheme);
                    }
                }
            }
            catch (Exception ex)
            {
                //catch any and all unexpected exceptions so that the user is notified
                Library.ShowError(ex);
            }
        }

        /// <summary>
        /// Asks Yes/No with the scheme name in the message; the grid is refreshed only when
        /// DeleteRevisionScheme reports success, while a refused delete surfaces through
        /// OnDeleteRestriction.
        /// </summary>
        private void m_deleteRevisionSchemeCmd_Click(object sender, EventArgs e)
        {
            try
            {
                RevisionScheme selectedRevisionScheme = m_revisionsGridView.GetRow( m_revisionsGridView.FocusedRowHandle ) as RevisionScheme;

                if(selectedRevisionScheme != null)
                {
                    if (Library.ShowMessage(string.Format(Resource.DeleteRevision_Confirm_Message, selectedRevisionScheme.Name),
                                            Resource.DeleteRevision_Confirm_Title, ButtonConfiguration.YesNo) == DialogResult.Yes)
                    {
                        if (m_viewModel.DeleteRevisionScheme(selectedRevisionScheme))
                            RefreshUI(true);
                    }
                }
            }
            catch (Exception ex)
            {
                //catch any and all unexpected exceptions so that the user is notified
                Library.ShowError(ex);
            }
        }

        private void m_importRevisionSchemeCmd_Click(object sender, EventArgs e)
        {
            try
            {
                // Show the import revision sheme screen
                ImportRevisionScheme vmImportRevisionScheme = new ImportRevisionScheme(m_repository, GetSelectedCategories());
                // The import dialog also receives the view model's numeric scheme format alongside
                // the repository and view model.
                using (ImportRevisionSchemeDialog dlg = new ImportRevisionSchemeDialog(m_repository, vmImportRevisionScheme, m_viewModel.GetTheNumericSchemeFormat()))
                {
                    // Unlike New and Copy, the grid is refreshed and refocused only when the
                    // import is confirmed with OK.
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        RefreshUI(true);
                        SetFocus(dlg.ImportedRevisionScheme);
                    }
                }
            }
            catch (Exception ex)
            {
                //catch any and all unexpected exceptions so that the user is notified
                Library.ShowError(ex);
            }
        }

        private void m_assignCategoryCmd_Click(object sender, EventArgs e)
        {
            try
            {
                // SelectedCategory is null for class and all-schemes entries, but SetButtonStatus
                // keeps this button disabled in that case.
                RevisionAssignCategoryCommand cmd = new RevisionAssignCategoryCommand(m_categoryComboBox.SelectedCategory);
                if (cmd.Execute() == true)
                    RefreshUI(false);
            }
            catch (Exception ex)
            {
                //catch any and all unexpected exceptions so that the user is notified
                Library.ShowError(ex);
            }
        }

        /// <summary>
        /// Nothing is shown unless both the restriction list and the object name are present.
        /// </summary>
        private void OnDeleteRestriction(Object sender, RevisionManager.RestrictionEventArgs e)
        {
            if (e.Restrictions != null && e.ObjectName != null)
            {
                ArrayList restrictions = new ArrayList();
                // Each restriction becomes one row pairing the object name with the reason text
                // for codes 1 to 3; any other code gets an empty reason but is still listed.
                foreach (BehaviorDeleteRestriction dbr in e.Restrictions)
                {
                    switch (dbr.Code)
                    {
                        case 1:
                            restrictions.Add(new RestrictionsDialog.RestrictionReasonPair(e.ObjectName, Resource.DeleteRevisionRestrictionCode_1));
                            break;
                        case 2:
                            restrictions.Add(new RestrictionsDialog.RestrictionReasonPair(e.ObjectName, Resource.DeleteRevisionRestrictionCode_2));
                            break;
                        case 3:
                            restrictions.Add(new RestrictionsDialog.RestrictionReasonPair(e.ObjectName, Resource.DeleteRevisionRestrictionCode_3));
                            break;
                        default:
                            restrictions.Add(new RestrictionsDialog.RestrictionReasonPair(e.ObjectName, String.Empty));
                            break;
                    }
                }

                // Shown as a modal stop dialog with a single OK button and the details list
                // expanded.
                using (RestrictionsDialog restrictionsDialog = new RestrictionsDialog(restrictions))
                {
                    restrictionsDialog.Buttons = RestrictionsDialog.ButtonConfiguration.OK;
                    restrictionsDialog.Type = RestrictionsDialog.DialogType.Stop;
                    restrictionsDialog.ShowDetails = true;
                    restrictionsDialog.SetMessagesExplicit(Resource.DeleteRevisionRestriction_Title, Resource.DeleteRevisionRestriction_BodyInfo, string.Empty, string.Empty);
                    restrictionsDialog.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Only the column header menu is changed; other grid menus are left as they are.
        /// </summary>
        private void m_revisionsGridView_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            if (e.MenuType == GridMenuType.Column)
            {
                // remove me and other grid functionalities
                for (int i = e.Menu.Items.Count-1; i >= 0; --i)
                {
                    // Walking from the end lets RemoveAt run without shifting items not yet
                    // visited: with five items, removing index 3 leaves indexes 0 to 2 unchanged
                    // for the next steps.
                    GridStringId itemName = (GridStringId)(e.Menu.Items[i].Tag);

                    if (itemName == GridStringId.MenuColumnSortAscending ||
                        itemName == GridStringId.MenuColumnSortDescending ||
                        itemName == GridStringId.MenuColumnColumnCustomization)
                    {
                        // Removes the sort ascending, sort descending and column customization
                        // entries from the header menu.
                        e.Menu.Items.RemoveAt(i);
                    }
               
                }
            }
        }
        #region Private operations

        /// <summary>
        /// The base closing logic runs first, and the main view is refreshed only if an edit
        /// renamed a scheme and a view control exists.
        /// </summary>
        protected override void XtraCommonDialog_Closing(object sender, CancelEventArgs e)
        {
            // To make sure all out-side influences regarding current revision schemes in
            // this dialog occur only after users complete all operations.
            base.XtraCommonDialog_Closing(sender, e);
            if (m_needRefreshMainView == true && ExplorerApp.Application.ExplorerForm.ViewControl != null)
                ExplorerApp.Application.ExplorerForm.ViewControl.Refresh();
        }

        /// <summary>
        /// Refreshes the current UI, setting the button states and refreshing the data sources
        /// </summary>
        /// <param name="focusToGrid">Moves the focus to the schemes grid if True</param>
        private void RefreshUI(Boolean focusToGrid)
        {
            // A fresh list is bound on each call; SetFocus reads DataSource back as a List of
            // RevisionScheme and relies on this type.
            m_revisionsGridControl.DataSource = SelectedRevisionsByCategoryFilter();
            m_revisionsGridControl.RefreshDataSource();
            
            // Commands pass true so keyboard focus returns to the grid after their child dialog
            // closes.
            if (focusToGrid)
                m_revisionsGridControl.Focus();

            RefreshDetailsControl();
            SetButtonStatus();
        }

        /// <summary>
        /// Refreshes the details control.
        /// </summary>
        private void RefreshDetailsControl()
        {
 
            // With no scheme on the focused row the details control is left showing its previous
            // data.
            RevisionScheme selectedRevisionScheme = m_revisionsGridView.GetRow(m_revisionsGridView.FocusedRowHandle) as RevisionScheme;
            if (selectedRevisionScheme != null)
            {
                m_revisionSchemeDetailsControl.SetData(m_repository, selectedRevisionScheme);
            }
        }

        /// <summary>
        /// Obtains the revision schemes based on selected filter on the category combo
        /// </summary>
        /// <returns>Revision schemes matching the filter on the category combo</returns>
        private List<RevisionScheme> SelectedRevisionsByCategoryFilter()
        {
            // Get the current combo selection
            EntityClass eClass = m_categoryComboBox.SelectedCategoryClass;

            // A class entry takes precedence and returns schemes for every category in that class.
            if (eClass != null)
            {
                return m_viewModel.RevisionsForAllCategoriesInEntityClass(eClass);
            } 

            // Null when the all-schemes entry is selected, and that null is passed to
            // RevisionsByCategory as is.
            EntityCategory category = m_categoryComboBox.SelectedCategory;
            return m_viewModel.RevisionsByCategory(category);
        }

        /// <summary>
        /// Set state of UI buttons based on what's selected
        /// </summary>
        private void SetButtonStatus()
        {
            EntityCategory category = m_categoryComboBox.SelectedCategory;
            // Assigning needs a single category, so class and all-schemes entries disable the
            // command.
            m_assignCategoryCmd.Enabled = (category != null);
            // Get the selected row

            int rowIndex = m_revisionsGridView.FocusedRowHandle;
            // A negative handle means no data row has focus, such as with an empty grid, so
            // delete, edit and copy are all disabled.
            if (rowIndex < 0)
            {
                // none selected - no button state
                m_deleteRevisionSchemeCmd.Enabled = false;
                m_editRevisionSchemeCmd.Enabled = false;
                m_copyRevisionSchemeCmd.Enabled = false;
                return;
            }

            //Default to enabling these buttons, then disable as necessary based on the selected item
            m_deleteRevisionSchemeCmd.Enabled = true;
            m_editRevisionSchemeCmd.Enabled = true;
            m_copyRevisionSchemeCmd.Enabled = true;

            RevisionScheme revScheme = m_revisionsGridView.GetRow( rowIndex ) as RevisionScheme;
            if(revScheme != null)
            {
                // We cannot allow deletion of the Default Revision Number
                if(revScheme.Equals( RevisionScheme.NullRevisionScheme ) == true)
                {
                    m_deleteRevisionSchemeCmd.Enabled = false;
                    m_editRevisionSchemeCmd.Enabled = false;
                    m_copyRevisionSchemeCmd.Enabled = false;
                    return;
                }
                // else - enable/disable controls as described above
                m_deleteRevisionSchemeCmd.Enabled = true;
                m_editRevisionSchemeCmd.Enabled = true;
            }
        }

        /// <summary>
        /// Obtains the categories that are selected on the category combo
        /// </summary>
        /// <returns></returns>
        private List<EntityCategory> GetSelectedCategories()
        {
            // Returns a one-element list for a category entry and an empty list otherwise; New and
            // Import use this to preassign categories.
            EntityCategory category = m_categoryComboBox.SelectedCategory;

            if (category == null)
                return new List<EntityCategory>();
            else
                return new List<EntityCategory>(new EntityCategory[] { category });

        }


        /// <summary>
        /// Sets the grid focus to the given revision scheme
        /// </summary>
        /// <param name="revisionScheme">Revision scheme to focus</param>
        private void SetFocus(RevisionScheme revisionScheme)
        {
            // IndexOf finds the scheme by equality in the freshly bound list; a null or absent
            // scheme yields -1 and focus is left unchanged.
            int index = (m_revisionsGridControl.DataSource as List<RevisionScheme>).IndexOf(revisionScheme);

            if (index >= 0)
            {
                // The list index is converted to a row handle so focus lands on the right row even
                // when the grid's row order differs from the list order.
                m_revisionsGridView.FocusedRowHandle = m_revisionsGridView.GetRowHandle(index);
            }
        }

        #endregion

    }
}
