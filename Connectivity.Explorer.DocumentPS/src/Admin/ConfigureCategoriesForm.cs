/*
 * Runs the administration dialog for categories. A toolbar combo picks a record type, a flat tree
 * lists that type's categories from a ConfigureCategories view model, and a tab control below
 * shows the lifecycles, revisions and properties of the focused category. Changing the record type
 * builds a fresh view model and rebinds the tree. Toolbar buttons, a double-click and a
 * right-click menu call the view model to add, copy, edit, delete or set the default category,
 * then repopulate the tree and refocus a row. Tree node Ids are used as indexes into CategoryList
 * throughout. A focus change marks every behavior tab stale, and each tab reloads only when it is
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraEditors.Repository;
using Connectivity.ClientShared.Doc.Presentation.API.Utils;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Foundation;
using Connectivity.Common;
using XtraExplorerDlg = Connectivity.Explorer.Framework.XtraExplorerDialog;
using System.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Controls;
using DevExpress.Utils;

namespace Connectivity.Explorer.DocumentPS.Admin
{
    /// <summary>
    /// Main dialog used to configure categories.
    /// </summary>
    public class ConfigureCategoriesForm : XtraExplorerDlg
    {
        #region Fields

        /// <summary>
        /// Null except while the context menu built in MouseUp is open. NodeCellStyle compares each
        /// node it paints against this field.
        /// </summary>
        private DevExpress.XtraTreeList.Nodes.TreeListNode m_overrideFocusNode;
        /// <summary>
        /// Image combo editor for the glyph column, created in Init from the shared category image
        /// list. Its item Descriptions are matched against each category's ColorString by
        /// CheckCategoriesColors.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_categoryGlyphRepository;
        /// <summary>
        /// Set by the edit handler when a category's name or color changed, and read once in
        /// XtraCommonDialog_Closing. Nothing in the form sets it back to false.
        /// </summary>
        private bool m_needRefreshMainView;
        /// <summary>
        /// Per-tab loaded flags. Each becomes true once UpdateBehaviorTab has bound that tab's grid
        /// for the focused category, and ResetBehaviorTabs clears all three together.
        /// </summary>
        private bool m_isLifecycleTabLoaded;
        private bool m_isRevisionTabLoaded;
        private bool m_isPropertyTabLoaded;
        /// <summary>
        /// Designer container. The bar manager, tooltip controller and docking controller are
        /// created with it, and Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Manager for the single category toolbar. The constructor also hands it to the base
        /// dialog through its BarManager property.
        /// </summary>
        private DevExpress.XtraBars.BarManager m_categoryBarManager;
        /// <summary>
        /// The category toolbar. The designer makes it multi-line, and its internal bar control is
        /// read through reflection to measure row height and menu position.
        /// </summary>
        private DevExpress.XtraBars.Bar m_categoryEditbar;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem m_newCategorybarButton;
        private DevExpress.XtraBars.BarButtonItem m_copyCategorybarButton;
        private DevExpress.XtraBars.BarButtonItem m_editCategorybarButton;
        private DevExpress.XtraBars.BarButtonItem m_deleteCategorybarButton;
        private DevExpress.XtraBars.BarButtonItem m_setDefaultCategorybarButton;
        private DevExpress.XtraEditors.SimpleButton m_helpButton;
        private DevExpress.XtraEditors.SimpleButton m_closeButton;
        private DevExpress.XtraTreeList.TreeList m_categoriesTreeList;
        private System.Windows.Forms.Panel m_buttonsPanel;
        private DevExpress.XtraEditors.GroupControl m_behaviorsGroupBox;
        private DevExpress.XtraTreeList.Columns.TreeListColumn m_categoryDefaultColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn m_categoryGlyphColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn m_categoryNameColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn m_categoryDescriptionColumn;
        private DevExpress.XtraTab.XtraTabControl m_behaviorsTabControl;
        private DevExpress.XtraTab.XtraTabPage m_lifecycleTabPage;
        private DevExpress.XtraTab.XtraTabPage m_revisionTabPage;
        private DevExpress.XtraTab.XtraTabPage m_propertiesTabPage;
        /// <summary>
        /// Button strips above each behavior grid. Their Assign and Edit clicks all go to the same
        /// two handlers, which choose the action from the selected tab.
        /// </summary>
        private BehaviorsControl m_lifecycleControl;
        private BehaviorsControl m_revisionControl;
        private BehaviorsControl m_propertyControl;
        private DevExpress.XtraGrid.GridControl m_lifecycleGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView m_lifecycleGridView;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.GridControl m_revisionGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView m_revisionGridView;
        private DevExpress.XtraGrid.GridControl m_propertyGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView m_propertyGridView;
        private DevExpress.XtraGrid.Columns.GridColumn m_lifecycleDefaultGridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_lifecycleNameGridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_lifecycleDescriptionGridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_revisionDefaultGridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_revisionNameGridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_revisionDescriptionGridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_propertyDataTypeGridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_propertyDisplayNameGridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn m_propertyDefaultValueGridColumn;
        private System.Windows.Forms.TableLayoutPanel m_categoryInfotableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel m_lifecyclestableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel m_revisionstableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel m_propertiestableLayoutPanel;
        private DevExpress.XtraBars.BarButtonItem m_separatorBarButtonItem;
        private DevExpress.Utils.ToolTipController m_toolTipController;
        /// <summary>
        /// Toolbar combo whose EditValue is an EntityClassCategoryFilter. Every change to it
        /// reloads the dialog for that record type.
        /// </summary>
        private DevExpress.XtraBars.BarEditItem m_entityClassBarItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox m_entityClassRepositoryItem;
        private DevExpress.XtraBars.BarAndDockingController m_barAndDockingController;
        /// <summary>
        /// Holds the category list, the selection and the behavior lists. Init's EditValue
        /// assignment replaces this first instance before any data is loaded into it.
        /// </summary>
        private ViewModel.ConfigureCategories m_viewModel = new ViewModel.ConfigureCategories();

        #endregion

        public ConfigureCategoriesForm()
        {
            InitializeComponent();
            // Init must follow InitializeComponent. The EditValueChanged handler is wired there,
            // and Init sets the class combo's EditValue, which fires that handler and loads the
            // first category list.
            Init();
            // Registers this form's toolbar manager with the base dialog once the toolbar has been
            // set up by InitializeComponent and Init.
            base.BarManager = m_categoryBarManager;
        }

        /// <summary>
        /// Adds glyph combo items for any category whose ColorString matches no item Description. A
        /// ColorString with no matching item would show no glyph in the color column, so call this
        /// before repopulating the tree.
        /// </summary>
        private void CheckCategoriesColors()
        {
            // Collects the categories whose ColorString equals no item Description in the glyph
            // combo. For example, with items described A and B and categories whose ColorString is
            // A and C, only the C category's entity is returned.
            EntityCategory[] missingCategories = m_viewModel.CategoryList
                .Where(x => !m_categoryGlyphRepository.Items.Cast<DevExpress.XtraEditors.Controls.ImageComboBoxItem>().Any(y => y.Description == x.ColorString))
                .Select(z => z.VDFEntityCategory)
                .ToArray();

            // The call below is skipped when every category color already has a combo item.
            if (missingCategories != null && missingCategories.Any())
            {
                // The shared image list builds items for the listed entities and inserts them into
                // this form's glyph repository, so later paints find a matching Description.
                Connectivity.ClientShared.Doc.Presentation.API.Utils.CategoryImageList.Instance().CreateAndInsertRepositoryItemImageComboBoxItems(m_categoryGlyphRepository, missingCategories);
            }
        }

        #region UI Event Handlers

        /// <summary>
        /// Switching record type replaces the whole view model, so nothing selected or loaded for
        /// the previous class carries over.
        /// </summary>
        void m_entityClassBarItem_EditValueChanged(object sender, EventArgs e)
        {
            // The combo holds EntityClassCategoryFilter items, added in Init, and Init assigns one
            // of these directly as the first value.
            EntityClassCategoryFilter filter = m_entityClassBarItem.EditValue as EntityClassCategoryFilter;

            m_viewModel = new ViewModel.ConfigureCategories();
            // Loads the categories of the chosen record type into the new view model's
            // CategoryList, which Populate(true) then binds to the tree.
            m_viewModel.InitializeCategoriesData(filter.EntityClass);
            CheckCategoriesColors();

            // A new view model means a new CategoryList, so the tree must be rebound (true), not
            // just refreshed.
            Populate(true);
            // The branch decides how the behavior tabs are refreshed: by a focus change when there
            // are rows, by hand when there are none.
            if (m_viewModel.CategoryList.Count > 0)
            {
                if (m_categoriesTreeList.Nodes != null && m_categoriesTreeList.Nodes.Count > 0)
                {
                    // Focusing the first node raises FocusedNodeChanged, which loads the visible
                    // behavior tab and the command states.
                    m_categoriesTreeList.SetFocusedNode(m_categoriesTreeList.Nodes[0]);
                }
            }
            else
            {
                // With no categories no node gets focus, so the tabs are marked stale and the
                // grids cleared by hand instead.
                ResetBehaviorTabs();
                m_lifecycleGridControl.DataSource = null;
                m_revisionGridControl.DataSource = null;
                m_propertyGridControl.DataSource = null;
            }

            // Lifecycle and revision tabs are hidden for classes that do not support them; the
            // properties tab always stays visible.
            m_lifecycleTabPage.PageVisible = filter.EntityClass.SupportsLifecycle;
            m_revisionTabPage.PageVisible = filter.EntityClass.SupportsRevisions;
            // Stored so the next opening of this dialog starts on the same record type; Init reads
            // it back.
            CommonApp.Instance.SetProperty<EntityClass>("SelectedEntityClass", filter.EntityClass);
        }

        /// <summary>
        /// Adds a category through EditCategoryForm in New mode. The null second argument means the
        /// form starts with no source category.
        /// </summary>
        void m_newCategorybarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (EditCategoryForm frm = new EditCategoryForm(m_viewModel, null, CommandName.New))
            {
                frm.ShowDialog();
                // Cancelling or closing the edit form leaves the list and the tree untouched.
                if (frm.DialogResult == DialogResult.OK)
                {
                    try
                    {
                        // The returned ID is used below to refocus the new row after the list is
                        // refreshed.
                        long cateId = m_viewModel.AddCategory(frm.Category);
                        // Runs before Populate so the new color already has a glyph item when the
                        // rows redraw.
                        CheckCategoriesColors();
                        Populate(false);
                        // Moving focus to the new row raises FocusedNodeChanged, which loads that
                        // category's visible behavior tab and its command states.
                        FocusTreeListNodeByCateId(cateId);

                        // On success the method returns from inside the try. Only an exception
                        // from the view model reaches the error box.
                        return;
                    }
                    catch (Exception ex)
                    {
                        // ShowError reports the exception and the dialog stays open. The tree is
                        // not repopulated on this path, so it keeps the rows it had before the
                        // failed add.
                        Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the selected category. The edit form starts from SelectedCategory in Copy mode,
        /// and CopyCategory returns the ID of the new category so its row can be refocused.
        /// </summary>
        void m_copyCategorybarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (EditCategoryForm frm = new EditCategoryForm(m_viewModel, m_viewModel.SelectedCategory, CommandName.Copy))
            {
                frm.ShowDialog();
                if (frm.DialogResult == DialogResult.OK)
                {
                    try
                    {
                        long cateId = m_viewModel.CopyCategory(frm.Category);
                        Populate(false);
                        FocusTreeListNodeByCateId(cateId);

                        return;
                    }
                    catch (Exception ex)
                    {
                        // Same error path as add: the exception is shown and the tree keeps its
                        // current rows.
                        Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Edits the focused category in place, then refreshes the tree and refocuses the edited
        /// row.
        /// </summary>
        void m_editCategorybarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Node Id is used as the index into CategoryList throughout this form. The tree is
            // flat and bound straight to that list.
            int curIndex = m_categoriesTreeList.FocusedNode.Id;

            // Captured before the edit dialog opens, so the comparison below sees the values from
            // before the edit.
            string oldName = m_viewModel.SelectedCategory.Name;
            Color oldColor = m_viewModel.SelectedCategory.Color;

            using (EditCategoryForm frm = new EditCategoryForm(m_viewModel, m_viewModel.SelectedCategory, CommandName.Edit))
            {
                frm.ShowDialog();
                if (frm.DialogResult == DialogResult.OK)
                {
                    try
                    {
                        // The focused index tells the view model which CategoryList entry the
                        // edited category belongs to.
                        m_viewModel.UpdateCategory(curIndex, frm.Category);

                        // Name and color appear in the main view, so only a change to either makes
                        // the main view refresh when this dialog closes.
                        if (oldName != frm.Category.Name || oldColor != frm.Category.Color)
                        {
                            m_needRefreshMainView = true;
                        }

                        CheckCategoriesColors();
                        Populate(false);
                        // The edited category keeps its ID, so the same ID lookup used after add
                        // and copy finds its row again.
                        FocusTreeListNodeByCateId(frm.Category.ID);

                        return;
                    }

                    catch (Exception ex)
                    {
                        Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the focused category after a Yes/No prompt that shows its name in the localized
        /// warning text.
        /// </summary>
        void m_deleteCategorybarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            int curIndex = m_categoriesTreeList.FocusedNode.Id;

            // Deletion runs only after an explicit Yes.
            DialogResult result = Autodesk.DataManagement.Client.Framework.Forms.Library.ShowMessage(string.Format(Resource.CategoryConfiguration_DeleteCategoryWarning, m_viewModel.SelectedCategory.Name),
                Resource.CategoryConfiguration_DeleteCategoryTitle, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.YesNo);
            if (result == DialogResult.Yes)
            {
                try
                {
                    // DeleteCategory must assign this out value, but this method reads it only
                    // when the delete is refused.
                    List<Autodesk.DataManagement.Client.Framework.Currency.Restriction> restrictions = null;
                    // A false result with restrictions shows them in a dialog. A false result with
                    // no restrictions shows nothing and leaves the list as it was.
                    if (m_viewModel.DeleteCategory(curIndex, out restrictions))
                    {
                        // After a delete the tree is refreshed in place. This handler does not
                        // choose a new focused row itself.
                        Populate(false);
                    }
                    else
                    {
                        if (restrictions != null && restrictions.Count > 0)
                        {
                            // Builds an error-style restrictions dialog with a localized title.
                            // Each restriction the view model returned is added, then a shared
                            // failure message is set as its description.
                            Autodesk.DataManagement.Client.Framework.Forms.Settings.ShowRestrictionsSettings settings = new Autodesk.DataManagement.Client.Framework.Forms.Settings.ShowRestrictionsSettings(Resource.CategoryConfiguration_RestrictionsDialogTitle, Autodesk.DataManagement.Client.Framework.Forms.Settings.ShowRestrictionsSettings.IconType.Error);
                            foreach (Autodesk.DataManagement.Client.Framework.Currency.Restriction r in restrictions)
                            {
                                settings.AddRestriction(r);
                            }
                            settings.SetDescription(Resource.CategoryConfiguration_DeleteFailedMessage, null);

                            Autodesk.DataManagement.Client.Framework.Forms.Library.ShowRestrictions(settings);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
                }
            }
        }

        /// <summary>
        /// Toolbar route to the focused-row overload of SetDefaultCategory, which repeats the
        /// enabled and not-default check before calling the view model.
        /// </summary>
        void m_setDefaultCategorybarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            SetDefaultCategory();
        }

        /// <summary>
        /// Close runs the base closing logic and the Closing override below, which may refresh the
        /// main view.
        /// </summary>
        void m_closebutton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Assign acts only on the behavior of the visible tab, so only that tab is reloaded
        /// afterwards. The other tabs keep their loaded flags.
        /// </summary>
        void behaviorControl_AssignButtonClicked(object sender, EventArgs e)
        {
            AssignSupportedBehavior();
            UpdateBehaviorTab();
        }

        /// <summary>
        /// Same pattern as assign: the visible tab's editor runs, then that tab alone is reloaded
        /// for the focused category.
        /// </summary>
        void behaviorControl_EditButtonClicked(object sender, EventArgs e)
        {
            EditSupportedBehavior();
            UpdateBehaviorTab();
        }

        /// <summary>
        /// ShowHelp belongs to the base dialog. The form's help keyword and navigator are set in
        /// InitializeComponent.
        /// </summary>
        void m_helpButton_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }
        /// <summary>
        /// Left double-clicks on a row or cell call SetDefaultCategory, which acts on the focused
        /// row and applies its own eligibility check.
        /// </summary>
        void m_categoriesTreeList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                TreeListHitInfo info = m_categoriesTreeList.CalcHitInfo(e.Location);
                // CalcHitInfo is checked for null before its hit type is read.
                if (info == null)
                    return;
                // Only a hit on a row or cell counts. Double-clicking a header or empty space does
                // not change the default.
                if (info.HitInfoType == HitInfoType.Cell || info.HitInfoType == HitInfoType.Row)
                {
                    SetDefaultCategory();
                }
            }
        }

        void m_categoriesTreeList_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            // While the context menu is open, the row it was opened on is shaded gray without
            // moving focus, so the focused row keeps its own look.
            if (e.Node == m_overrideFocusNode && e.Node != m_categoriesTreeList.FocusedNode)
            {
                e.Appearance.BackColor = System.Drawing.Color.LightGray;
            }

            // The bounds check covers nodes whose Id is past the current list, such as during a
            // rebind. Disabled categories are shown in italics, except in the default and glyph
            // columns.
            if (e.Node.Id < m_viewModel.CategoryList.Count && !m_viewModel.CategoryList[e.Node.Id].VDFEntityCategory.IsEnabled && e.Column.FieldName != "DefaultString" && e.Column.FieldName != "ColorString")
            {
                // CreateDerivativeFont builds the italic variant from the cell's current font, so
                // family and size still follow the icon-title font set in SetFormFontAndIcon.
                e.Appearance.Font = FontUtils.CreateDerivativeFont(e.Appearance.Font, FontStyle.Italic);
                // Rows already painted with the InactiveCaption background keep their fore color;
                // only other rows get the gray text.
                if (e.Appearance.BackColor != SystemColors.InactiveCaption)
                {
                    e.Appearance.ForeColor = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ThemeState.GrayTextColor;
                }
            }
        }

        /// <summary>
        /// Only the glyph column's header is custom painted. Every other header keeps default
        /// drawing because Handled stays false.
        /// </summary>
        void m_categoriesTreeList_CustomDrawColumnHeader(object sender, CustomDrawColumnHeaderEventArgs e)
        {
            // In this branch the image's vertical position is Bounds.Height / 2 - 7 with no
            // Bounds.Top added. A header 22 high gives y = 11 - 7 = 4.
            if (e.Column != null && e.Column == m_categoryGlyphColumn)
            {
                e.Painter.DrawObject(e.ObjectArgs);
                // Draws a 16-pixel image centered in the header. For a header 30 wide, x = Left +
                // 15 - 8 = Left + 7, so the image spans Left+7 to Left+23. The glyph column's
                // caption is a single space, so no text competes with the image.
                e.Graphics.DrawImage(Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResources.GetImage(Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResources.ImageIds16.Edit),
                    e.Bounds.Left + (e.Bounds.Width / 2) - 8, (e.Bounds.Height / 2) - 7);
                // Handled stops the default header painting, which has already been drawn by
                // DrawObject above.
                e.Handled = true;
            }
            else
                e.Handled = false;
        }

        void m_categoriesTreeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // Without a focused row there is no category to load, so tabs and command states are
            // left as they are.
            if (m_categoriesTreeList.FocusedNode == null)
                return;

            // The focused node's Id indexes CategoryList directly, and its VDFEntityCategory is
            // the value compared with the current selection.
            EntityCategory category = m_viewModel.CategoryList[m_categoriesTreeList.FocusedNode.Id].VDFEntityCategory;
            // Refocusing the category that is already selected keeps the loaded tabs as they are
            // and skips the reload.
            if (m_viewModel.SelectedCategory != null && m_viewModel.SelectedCategory.Equals(category))
                return;

            // All tabs are marked stale, but only the visible tab reloads now. The others reload
            // when they are selected.
            ResetBehaviorTabs();
            UpdateBehaviorTab();
            RefreshCmdEnableStatus();
        }

        /// <summary>
        /// OuterSort lives on the view model instance, so a record-type change replaces it along
        /// with the rest of the view model.
        /// </summary>
        void m_categoriesTreeList_CompareNodeValues(object sender, CompareNodeValuesEventArgs e)
        {
            if (!m_viewModel.OuterSort)
            {
                // Any comparison means the tree is sorting, which sets OuterSort. Nothing in this
                // form clears it again.
                m_viewModel.OuterSort = true;
            }
        }

        void m_categoriesTreeList_MouseUp(object sender, MouseEventArgs e)
        {
            // Only a plain right-click in the regular tree state opens the menu. A click with
            // modifier keys, or a right-click during a drag or edit, opens nothing.
            if (e.Button == MouseButtons.Right && Control.ModifierKeys == Keys.None && m_categoriesTreeList.State == TreeListState.Regular)
            {
                // e.Location is in tree coordinates, so the tree and layout panel offsets are
                // added later to reach a screen point. A form at (200, 100), a toolbar 30 high, a
                // panel top of 30, a tree at (0, 0) and a click at (40, 60) give (245, 225).
                TreeListHitInfo info = m_categoriesTreeList.CalcHitInfo(e.Location);
                if (info == null)
                    return;
                if (info.HitInfoType == HitInfoType.Cell || info.HitInfoType == HitInfoType.Row)
                {
                    // A new item is built for each right-click on the toolbar's manager, with the
                    // localized set-default caption.
                    BarButtonItem setDefaultCategoryItem = new BarButtonItem(m_categoryBarManager, Resource.CategoryConfiguration_SetDefaultCategory);
                    // The Tag carries the clicked row's index, so the menu acts on that row and
                    // not on the focused one.
                    setDefaultCategoryItem.Tag = info.Node.Id;
                    setDefaultCategoryItem.ItemClick += new ItemClickEventHandler(menuItem_ItemClick);
                    PopupMenu menu = new PopupMenu(m_categoryBarManager);
                    // The item is added before the check below, but the menu is shown only inside
                    // that check. Right-clicking the default category or a disabled one opens
                    // nothing.
                    menu.AddItem(setDefaultCategoryItem);
                    // only enabled category can be set as default
                    if (!m_viewModel.CategoryList[info.Node.Id].IsDefault && m_viewModel.CategoryList[info.Node.Id].VDFEntityCategory.IsEnabled)
                    {
                        // Read by NodeCellStyle to shade this row until CloseUp clears it.
                        m_overrideFocusNode = info.Node;
                        // CloseUp is the event that clears the shaded row again once this menu
                        // closes.
                        menu.CloseUp += new EventHandler(popupMenu_CloseUp);
                        // The toolbar height comes from the non-public "barControl" field of Bar,
                        // read through reflection.
                        CustomBarControl barControl = typeof(Bar).GetField("barControl", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(m_categoryEditbar) as CustomBarControl;
                        // The menu point is in screen terms: the form's Left and Top, plus the
                        // toolbar height because the tree sits below it, plus the layout and tree
                        // offsets and the mouse position, then 5 pixels right and down.
                        menu.ShowPopup(new System.Drawing.Point(this.Left + m_categoriesTreeList.Left + e.Location.X + 5, this.Top + barControl.ViewInfo.Bounds.Height + m_categoryInfotableLayoutPanel.Top + m_categoriesTreeList.Top + e.Location.Y + 5));
                        // Repaints the row now so the gray shading shows while the menu is open.
                        m_categoriesTreeList.InvalidateNode(info.Node);
                    }
                }
            }
        }

        /// <summary>
        /// The index comes from the item's Tag, set when the menu was built.
        /// </summary>
        void menuItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The cast matches the int stored from info.Node.Id in MouseUp. The index overload
            // does not repeat the eligibility check made when the menu was built.
            SetDefaultCategory((int)e.Item.Tag);
        }

        void popupMenu_CloseUp(object sender, EventArgs e)
        {
            // Clearing the row and repainting the whole tree removes the shading however the menu
            // was closed.
            m_overrideFocusNode = null;
            m_categoriesTreeList.Invalidate();
        }

        /// <summary>
        /// Returns early for any control other than the tree and the two behavior grids. e.Info is
        /// then left unset, so no tooltip shows.
        /// </summary>
        void m_toolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl != m_categoriesTreeList && e.SelectedControl != m_revisionGridControl && e.SelectedControl != m_lifecycleGridControl)
                return;

            ToolTipControlInfo tipInfo = null;

            // The mouse position is hit-tested against the category tree.
            TreeListHitInfo info = m_categoriesTreeList.CalcHitInfo(e.ControlMousePosition);
            if (info == null)
                return;
            // Only the default column header gets a tooltip; it shows the column name as text.
            if (info.HitInfoType == HitInfoType.Column && info.Column == m_categoryDefaultColumn)
            {
                // The cell tooltip info carries no node and no object, only the default column, so
                // the tip is tied to that header.
                tipInfo = new ToolTipControlInfo(new TreeListCellToolTipInfo(null, m_categoryDefaultColumn, null), Resource.CategoryConfiguration_DefaultColumnName);
                e.Info = tipInfo;
            }
        }


        /// <summary>
        /// Runs before a built-in tree menu opens. Only menus raised on a column header are changed
        /// here.
        /// </summary>
        void m_categoriesTreeList_PopupMenuShowing(object sender, DevExpress.XtraTreeList.PopupMenuShowingEventArgs e)
        {
            TreeListHitInfo info = m_categoriesTreeList.CalcHitInfo(e.Point);
            // Only header menus are changed; the tree's sort items are removed from them.
            if (info.HitInfoType == HitInfoType.Column)
            {
                // The sort items are found by caption. If the localized text matches no item, the
                // menu is left as it is.
                RemoveMenuItem(e, DevExpress.XtraTreeList.Localization.TreeListStringId.MenuColumnSortAscending);
                RemoveMenuItem(e, DevExpress.XtraTreeList.Localization.TreeListStringId.MenuColumnSortDescending);
                //Separator Line is not clear, so add a group line
                var item = FindMenuItem(e, DevExpress.XtraTreeList.Localization.TreeListStringId.MenuColumnColumnCustomization);
                // Starting a group draws a divider above the column customization item.
                if (item != null)
                    item.BeginGroup = true;
            }
        }

        /// <summary>
        /// Removes at most one item, the first whose caption matches the localized text for menuId.
        /// </summary>
        static void RemoveMenuItem(DevExpress.XtraTreeList.PopupMenuShowingEventArgs e, DevExpress.XtraTreeList.Localization.TreeListStringId menuId)
        {
            var item = FindMenuItem(e, menuId);
            if (item != null)
            {
                 e.Menu.Items.Remove(item);
            }
        }

        static DevExpress.Utils.Menu.DXMenuItem FindMenuItem(DevExpress.XtraTreeList.PopupMenuShowingEventArgs e, DevExpress.XtraTreeList.Localization.TreeListStringId menuId)
        {
            // Menu items are matched by caption, so the search uses the active localizer's text
            // for the given id. Returns null when no item has that caption.
            var menuItemCaption = DevExpress.XtraTreeList.Localization.TreeListLocalizer.Active.GetLocalizedString(menuId);
            DevExpress.Utils.Menu.DXMenuItem itemToRemove = null;
            // Linear scan over the menu items that stops at the first caption match.
            foreach (DevExpress.Utils.Menu.DXMenuItem item in e.Menu.Items)
            {
                if (item.Caption == menuItemCaption)
                {
                    itemToRemove = item;
                    break;
                }
            }
            return itemToRemove;
        }

        void m_behaviorsTabControl_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // Tabs load lazily: a tab fetches its data only the first time it is shown after the
            // focused category changes.
            if ((m_behaviorsTabControl.SelectedTabPage == m_lifecycleTabPage && !m_isLifecycleTabLoaded)
                || (m_behaviorsTabControl.SelectedTabPage == m_revisionTabPage && !m_isRevisionTabLoaded)
                || (m_behaviorsTabControl.SelectedTabPage == m_propertiesTabPage && !m_isPropertyTabLoaded))
            {
                UpdateBehaviorTab();
            }
        }
        #endregion

        #region Private Member Methods

        /// <summary>
        /// Runs once from the constructor. It binds columns to view-model fields, sets up the glyph
        /// and default-marker editors, fills the record-type combo and selects a type, which loads
        /// data. It then sets glyphs, behavior handlers and tips.
        /// </summary>
        private void Init()
        {
            // Tree List Columns
            m_categoryDefaultColumn.FieldName = "IsDefault";
            // These values replace the FieldNames set in InitializeComponent because Init runs
            // later. For example, the default columns bind to IsDefault, not Default.
            m_categoryNameColumn.FieldName = "Name";
            m_categoryGlyphColumn.FieldName = "ColorString";
            m_categoryDescriptionColumn.FieldName = "Description";

            // Behavior GridColumns
            m_lifecycleDefaultGridColumn.FieldName = "IsDefault";
            m_lifecycleDescriptionGridColumn.FieldName = "Description";
            m_lifecycleNameGridColumn.FieldName = "DisplayName";
            m_revisionDefaultGridColumn.FieldName = "IsDefault";
            m_revisionDescriptionGridColumn.FieldName = "Description";
            m_revisionNameGridColumn.FieldName = "DisplayName";

            m_propertyDataTypeGridColumn.FieldName = "DataType";
            m_propertyDefaultValueGridColumn.FieldName = "DefaultValue";
            m_propertyDisplayNameGridColumn.FieldName = "DisplayName";
            // Glyph items come from the shared category image list; CheckCategoriesColors later
            // adds any colors it lacks.
            m_categoryGlyphRepository = Connectivity.ClientShared.Doc.Presentation.API.Utils.CategoryImageList.Instance().CreateRepositoryItem();
            m_categoriesTreeList.RepositoryItems.Add(m_categoryGlyphRepository);
            m_categoryGlyphColumn.ColumnEdit = m_categoryGlyphRepository;
            m_categoryGlyphColumn.Caption = " ";
            
            // One-image list for the default marker. Image index 0 in the combo item below refers
            // to this link image.
            ImageList imageList = new ImageList();
            imageList.Images.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.ALink));
            RepositoryItemImageComboBox imageCategoryDefaultRepository = new RepositoryItemImageComboBox();
            imageCategoryDefaultRepository.SmallImages = imageList;
            // Read-only and not focusable: the marker only displays the flag, and setting the
            // default goes through the commands.
            imageCategoryDefaultRepository.AllowFocused = false;
            imageCategoryDefaultRepository.ReadOnly = true;
            imageCategoryDefaultRepository.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
            // A single item maps the value true to image 0, so only cells where IsDefault is true
            // show the link image; false shows nothing.
            imageCategoryDefaultRepository.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Default", true, 0));

            m_categoriesTreeList.RepositoryItems.Add(imageCategoryDefaultRepository);
            m_categoryDefaultColumn.ColumnEdit = imageCategoryDefaultRepository;

            // The same read-only repository serves the tree and both behavior grids, so a change
            // to it affects all three.
            m_lifecycleGridControl.RepositoryItems.Add(imageCategoryDefaultRepository);
            m_lifecycleDefaultGridColumn.ColumnEdit = imageCategoryDefaultRepository;
            m_revisionGridControl.RepositoryItems.Add(imageCategoryDefaultRepository);
            m_revisionDefaultGridColumn.ColumnEdit = imageCategoryDefaultRepository;

            // eclist[0] in the fallback below is the first class in the order returned here, not
            // the first by display name.
            List<Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass> eclist = Connectivity.Explorer.Foundation.FoundationRequestWrapper.GetEntityClassesThatSupportCategories();

            // Record types are listed by display name.
            foreach (Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass entityClass in eclist.OrderBy(e => e.DisplayName))
            {
                m_entityClassRepositoryItem.Items.Add(new EntityClassCategoryFilter(entityClass));
            }
            EntityClass ec;
            // Falls back to the first class when no record type was stored by an earlier opening
            // of this dialog.
            if (!CommonApp.Instance.TryGetProperty<EntityClass>("SelectedEntityClass", out ec))
                ec = eclist[0];

            // Setting EditValue raises EditValueChanged, which loads this class's categories
            // before the rest of Init runs.
            m_entityClassBarItem.EditValue = new EntityClassCategoryFilter(ec);
            m_newCategorybarButton.Glyph = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.New);
            m_copyCategorybarButton.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Copy);
            m_editCategorybarButton.Glyph = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.Edit);
            m_deleteCategorybarButton.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.DeleteGridRow);
            m_setDefaultCategorybarButton.Glyph = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.Default);

            // All three strips share one handler per button. The handlers choose the action from
            // the selected tab, not from the sender.
            m_revisionControl.AssignButtonClicked += new EventHandler(behaviorControl_AssignButtonClicked);
            m_lifecycleControl.AssignButtonClicked += new EventHandler(behaviorControl_AssignButtonClicked);
            m_propertyControl.AssignButtonClicked += new EventHandler(behaviorControl_AssignButtonClicked);

            m_lifecycleControl.EditButtonClicked += new EventHandler(behaviorControl_EditButtonClicked);
            m_revisionControl.EditButtonClicked += new EventHandler(behaviorControl_EditButtonClicked);
            m_propertyControl.EditButtonClicked += new EventHandler(behaviorControl_EditButtonClicked);
            // Subscribed after the EditValue assignment above, so any page change during the first
            // load does not reach this handler.
            m_behaviorsTabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(m_behaviorsTabControl_SelectedPageChanged);

            // Tooltip texts for each strip's edit and assign buttons come from localized
            // resources.
            m_lifecycleControl.EditTip = Resource.CategoryConfiguration_EditLifecycle;
            m_lifecycleControl.AssignTip = Resource.CategoryConfiguration_AssignLifecycle;
            m_revisionControl.EditTip = Resource.CategoryConfiguration_EditRevision;
            m_revisionControl.AssignTip = Resource.CategoryConfiguration_AssignRevision;
            m_propertyControl.EditTip = Resource.CategoryConfiguration_EditProperty;
            m_propertyControl.AssignTip = Resource.CategoryConfiguration_AssignProperty;

            // With one record type or none there is nothing to choose, so the combo is hidden.
            if (m_entityClassRepositoryItem.Items.Count <= 1)
            {
                m_entityClassBarItem.Visibility = BarItemVisibility.Never;
            }
        }
        /// <summary>
        /// Applies the system icon-title font and matches the behavior button strips to one toolbar
        /// row. Runs on load and again when system colors change.
        /// </summary>
        private void SetFormFontAndIcon()
        {
            // One font object is shared by the form and by every appearance of the tree and the
            // three grids.
            Font iconFont = Connectivity.Common.SystemFonts.IconTitleFont;
            this.Font = iconFont;

            // Each appearance of the tree, such as header and row styles, gets the same font.
            foreach (AppearanceObject appearance in m_categoriesTreeList.Appearance)
            {
                appearance.Font = iconFont;
            }

            // Rows are at least 20 pixels high. A 15-pixel font gives 20, a 24-pixel font gives
            // 24.
            m_categoriesTreeList.RowHeight = Math.Max(20, iconFont.Height);

            foreach (AppearanceObject appearance in m_lifecycleGridView.Appearance)
            {
                appearance.Font = iconFont;
            }

            foreach (AppearanceObject appearance in m_revisionGridView.Appearance)
            {
                appearance.Font = iconFont;
            }

            foreach (AppearanceObject appearance in m_propertyGridView.Appearance)
            {
                appearance.Font = iconFont;
            }

            // Same reflection read as in MouseUp. If the value is not a CustomBarControl, the
            // strips keep their current height.
            CustomBarControl barControl = typeof(Bar).GetField("barControl", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(m_categoryEditbar) as CustomBarControl;
            if(barControl != null)
            {
                // All three strips get the same height, one toolbar row each, and keep their
                // widths.
                int rowCount = barControl.ViewInfo.Rows.Count;
                // The toolbar is multi-line, so one row is the bar height divided by its row
                // count. A 52-pixel bar with 2 rows gives 26.
                m_lifecycleControl.Size = new Size(m_lifecycleControl.Size.Width, barControl.ViewInfo.Bounds.Height / rowCount);
                m_revisionControl.Size = new Size(m_revisionControl.Size.Width, barControl.ViewInfo.Bounds.Height / rowCount);
                m_propertyControl.Size = new Size(m_propertyControl.Size.Width, barControl.ViewInfo.Bounds.Height / rowCount);
            }
        }

        /// <summary>
        /// newDataSource is true only from the record-type handler. Add, copy, edit, delete and
        /// set-default all pass false.
        /// </summary>
        private void Populate(bool newDataSource)
        {
            // The list is rebound only when the view model was replaced. Otherwise the existing
            // binding is refreshed in place.
            if (newDataSource)
                m_categoriesTreeList.DataSource = m_viewModel.CategoryList;

            // Wrapping the refresh in Begin/EndUpdate redraws the tree once.
            m_categoriesTreeList.BeginUpdate();
            m_categoriesTreeList.RefreshDataSource();
            m_categoriesTreeList.EndUpdate();

            // Every repopulate also recomputes the toolbar and behavior strip states from the
            // current selection.
            RefreshCmdEnableStatus();
        }

        private void RefreshCmdEnableStatus()
        {
            // Rules: with nothing selected, every category command is off. The default category
            // cannot be deleted or set as default again. A disabled category cannot become the
            // default.
            if (null == m_viewModel.SelectedCategory)
            {
                m_copyCategorybarButton.Enabled = false;
                m_editCategorybarButton.Enabled = false;
                m_deleteCategorybarButton.Enabled = false;
                m_setDefaultCategorybarButton.Enabled = false;
            }
            else if (m_viewModel.SelectedCategory.IsDefault)
            {
                // The default category: copy and edit stay on, delete and set-default are off.
                m_copyCategorybarButton.Enabled = true;
                m_editCategorybarButton.Enabled = true;
                m_deleteCategorybarButton.Enabled = false;
                m_setDefaultCategorybarButton.Enabled = false;
            }
            else if(!m_viewModel.SelectedCategory.IsEnabled)
            {
                // A disabled category that is not the default can still be copied, edited or
                // deleted.
                m_copyCategorybarButton.Enabled = true;
                m_editCategorybarButton.Enabled = true;
                m_deleteCategorybarButton.Enabled = true;
                m_setDefaultCategorybarButton.Enabled = false;
            }
            else
            {
                // An enabled category that is not the default gets every command.
                m_copyCategorybarButton.Enabled = true;
                m_editCategorybarButton.Enabled = true;
                m_deleteCategorybarButton.Enabled = true;
                m_setDefaultCategorybarButton.Enabled = true;
            }

            // Behavior strip states are recomputed with every toolbar refresh, so both always
            // follow the same selection.
            RefreshBehaviorControlCmdEnableStatus();
        }

        private void RefreshBehaviorControlCmdEnableStatus()
        {
            // Behavior edit and assign are available only for a selected, enabled category.
            if (null == m_viewModel.SelectedCategory || !m_viewModel.SelectedCategory.IsEnabled)
            {
                m_lifecycleControl.EditEnabled = false;
                m_lifecycleControl.AssignEnabled = false;
                m_revisionControl.EditEnabled = false;
                m_revisionControl.AssignEnabled = false;
                m_propertyControl.EditEnabled = false;
                m_propertyControl.AssignEnabled = false;
            }
            else
            {
                m_lifecycleControl.EditEnabled = true;
                m_lifecycleControl.AssignEnabled = true;
                m_revisionControl.EditEnabled = true;
                m_revisionControl.AssignEnabled = true;
                m_propertyControl.EditEnabled = true;
                m_propertyControl.AssignEnabled = true;
            }
        }

        private void OnLoaded(object sender, EventArgs e)
        {
            // There is a  hair-on-fire bug with the mouse capture in the 
            // grid when launching auto quit -> show results  
            // http://dotnet.sys-con.com/node/45534
            // 
            //  V. long story short, there is this bad bug with the mouse in drag events
            //  In the grid if you do an auto quit event, where you exit the explorer
            // and launch the active document at the same time,  you have a dangling mouse
            // capture.  The first time that the user makes a selection, the main app 
            // shows and takes the mouse focus, but has no knowledge of the mouse capture.
            // When the user selects another row, the main app releases the capture because
            // it thinks it has the capture.
            //
            //  The solution I'm using is to show the window in the OnIde event.  By the time
            // we've hit the idle state, it should be a good time to to focus on it.
            //
            System.Windows.Forms.Application.Idle -= OnLoaded;
            // Focus goes to the category tree, so keyboard navigation between categories works
            // right away.
            m_categoriesTreeList.Focus();
        }

        private void SetDefaultCategory()
        {
            // Acts on the focused row and applies the same rule as the context menu: only an
            // enabled, non-default category can be set as default.
            int curIndex = m_categoriesTreeList.FocusedNode.Id;
            // only enabled category can be set as default
            if (!m_viewModel.CategoryList[curIndex].IsDefault && m_viewModel.CategoryList[curIndex].VDFEntityCategory.IsEnabled)
            {
                try
                {
                    // Asks the view model to make the category at this index the default. Populate
                    // below then redraws the link marker.
                    m_viewModel.SetDefaultCategory(curIndex);
                }
                catch (Exception ex)
                {
                    Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
                }
                // Repopulates even after an error so the tree and command states match the view
                // model.
                Populate(false);
            }
        }

        private void FocusTreeListNodeByCateId(long Id)
        {
            // Only top-level nodes are searched, which covers all rows in this flat tree. If no ID
            // matches, focus stays where it was.
            foreach (TreeListNode node in m_categoriesTreeList.Nodes)
            {
                // node.Id indexes CategoryList, and that row's entity ID is compared with the one
                // requested. With IDs 4, 7 and 9 and Id = 7, the second node gets focus.
                if (m_viewModel.CategoryList[node.Id].VDFEntityCategory.ID == Id)
                {
                    m_categoriesTreeList.SetFocusedNode(node);
                    break;
                }
            }
        }

        private void SetDefaultCategory(int index)
        {
            // Unlike the overload above, this does no eligibility check. The context menu is
            // offered only for rows that pass it.
            try
            {
                m_viewModel.SetDefaultCategory(index);
            }
            catch (Exception ex)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
            }
            Populate(false);
        }

        public void EditSupportedBehavior()
        {
            // Opens the editor for whichever tab is visible. The properties editor is not given
            // the category.
            DevExpress.XtraTab.XtraTabPage tab = m_behaviorsTabControl.SelectedTabPage;
            if (tab == m_lifecycleTabPage)
            {
                // Lifecycle definitions for the selected category are edited in a modal dialog,
                // which is disposed when it closes.
                using (AdminLifecycleDefinitionDialog frm = new AdminLifecycleDefinitionDialog(m_viewModel.SelectedCategory))
                {
                    frm.ShowDialog();
                }
            }
            else if (tab == m_revisionTabPage)
            {
                // Revision editing runs through a command object built for the selected category,
                // and Execute runs it.
                ManageRevisionCommand vertieViewModel = new ManageRevisionCommand(m_viewModel.SelectedCategory); 
                vertieViewModel.Execute();
            }
            else if (tab == m_propertiesTabPage)
            {
                // Modal and disposed on close, like the lifecycle dialog.
                using (Connectivity.Explorer.Foundation.Admin.PropertyManagementDialog frm = new Connectivity.Explorer.Foundation.Admin.PropertyManagementDialog())
                {
                    frm.ShowDialog();
                }
            }
        }

        public void AssignSupportedBehavior()
        {
            // Assigns to the selected category through the command for the visible tab. The caller
            // reloads the tab afterwards.
            DevExpress.XtraTab.XtraTabPage tab = m_behaviorsTabControl.SelectedTabPage;
            // Each tab uses a different command type and entry point: OnExecute for lifecycles,
            // Execute for revisions, DoAssignCategory for properties.
            if (tab == m_lifecycleTabPage)
            {
                LifecycleAssignCategoryCommand assignCommand = new LifecycleAssignCategoryCommand(m_viewModel.SelectedCategory, null);
                assignCommand.OnExecute(null);
            }
            else if (tab == m_revisionTabPage)
            {
                RevisionAssignCategoryCommand asignCommand = new RevisionAssignCategoryCommand(m_viewModel.SelectedCategory); 
                asignCommand.Execute();
            }
            else if (tab == m_propertiesTabPage)
            {
                AssignPropertyToCategoryCommand assignCommand = new AssignPropertyToCategoryCommand();
                assignCommand.DoAssignCategory(m_viewModel.SelectedCategory);
            }
        }

        /// <summary>
        /// Loads the list for the selected tab through the view model for the focused category,
        /// then binds the result to that tab's grid.
        /// </summary>
        private void UpdateBehaviorTab()
        {
            DevExpress.XtraTab.XtraTabPage tab = m_behaviorsTabControl.SelectedTabPage;
            EntityCategory entityCate = null;

            // With an empty list no node is focused, so the visible tab loads with a null
            // category.
            if (m_viewModel.CategoryList.Count != 0)
            {
                // The focused node's Id picks the category. The matching Update call on the view
                // model fills the list that is bound next.
                entityCate = m_viewModel.CategoryList[m_categoriesTreeList.FocusedNode.Id].VDFEntityCategory;
            }

            if (tab == m_lifecycleTabPage)
            {
                m_viewModel.UpdateSelectedCategoryLifecycles(entityCate);
                // The loaded flag is set before binding, so SelectedPageChanged does not load this
                // tab again until ResetBehaviorTabs runs.
                m_isLifecycleTabLoaded = true;
                // BeginDataUpdate and EndDataUpdate around the DataSource swap let the grid
                // refresh once for the new list.
                m_lifecycleGridView.BeginDataUpdate();
                m_lifecycleGridControl.DataSource = m_viewModel.SupportedLifecycles;
                m_lifecycleGridView.EndDataUpdate();
            }
            else if (tab == m_revisionTabPage)
            {
                m_viewModel.UpdateSelectedCategoryRevisions(entityCate);
                m_isRevisionTabLoaded = true;
                m_revisionGridView.BeginDataUpdate();
                m_revisionGridControl.DataSource = m_viewModel.SupportedRevisions;
                m_revisionGridView.EndDataUpdate();
            }
            else if (tab == m_propertiesTabPage)
            {
                // The property list is loaded for the same focused category as the other two tabs.
                m_viewModel.UpdateSelectedCategoryProperties(entityCate);
                m_isPropertyTabLoaded = true;
                m_propertyGridView.BeginDataUpdate();
                m_propertyGridControl.DataSource = m_viewModel.SupportedProperties;
                m_propertyGridView.EndDataUpdate();
            }
        }

        private void ResetBehaviorTabs()
        {
            // Only the flags are cleared. Grid contents stay until each tab is next loaded.
            m_isLifecycleTabLoaded = false;
            m_isRevisionTabLoaded = false;
            m_isPropertyTabLoaded = false;
        }

        #endregion

        /// <summary>
        /// Occurs when the explorer control receives a SystemColorsChanged event.
        /// </summary>
		protected override void OnSystemColorsChanged(EventArgs e)
		{
			base.OnSystemColorsChanged (e);
			// Fonts and the behavior strip heights are applied again after a system color or theme
			// change.
			SetFormFontAndIcon();
		}
        /// <summary>
        /// Handles the Load event of the XtraExplorerDialoug control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="E:System.EventArgs"/> instance containing the event data.</param>
        protected override void XtraCommonDialog_Load(object sender, EventArgs e)
        {
            base.XtraCommonDialog_Load(sender, e);

            // Applied after the base load so the toolbar has its layout when its height is
            // measured.
            SetFormFontAndIcon();
        }

        /// <summary>
        /// Raises the Load event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // OnLoaded detaches itself, so the tree receives focus only once, on the first idle
            // after loading.
            System.Windows.Forms.Application.Idle += this.OnLoaded;
            // Subscribing before base.OnLoad puts the idle handler in place before the Load event
            // handlers run.
            base.OnLoad(e);
        }

        /// <summary>
        /// Handles the Closing event of the XtraExplorerDialoug control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        protected override void XtraCommonDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The base closing logic runs first, and then the flag decides whether to refresh.
            base.XtraCommonDialog_Closing(sender, e);

            // The main view is refreshed only when a category's name or color changed while this
            // dialog was open.
            if (m_needRefreshMainView && ExplorerApp.Application.ExplorerForm.ViewControl != null)
            {
                // When ExplorerApp has no view control, nothing is refreshed even though the flag
                // is set.
                ExplorerApp.Application.ExplorerForm.ViewControl.Refresh();
            }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control"></see> and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the bar manager, tooltip controller and docking controller that
            // were created with this container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The base dispose releases the form's child controls.
            base.Dispose(disposing);
        }

        #region Initialize Component

        /// <summary>
        /// This method is required by the Windows Form Designer.
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureCategoriesForm));
            this.m_categoryBarManager = new DevExpress.XtraBars.BarManager(this.components);
            this.m_categoryEditbar = new DevExpress.XtraBars.Bar();
            this.m_entityClassBarItem = new DevExpress.XtraBars.BarEditItem();
            this.m_entityClassRepositoryItem = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.m_newCategorybarButton = new DevExpress.XtraBars.BarButtonItem();
            this.m_copyCategorybarButton = new DevExpress.XtraBars.BarButtonItem();
            this.m_editCategorybarButton = new DevExpress.XtraBars.BarButtonItem();
            this.m_deleteCategorybarButton = new DevExpress.XtraBars.BarButtonItem();
            this.m_setDefaultCategorybarButton = new DevExpress.XtraBars.BarButtonItem();
            this.m_separatorBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.m_closeButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_helpButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_buttonsPanel = new System.Windows.Forms.Panel();
            this.m_behaviorsGroupBox = new DevExpress.XtraEditors.GroupControl();
            this.m_behaviorsTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.m_lifecycleTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.m_lifecyclestableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_lifecycleGridControl = new DevExpress.XtraGrid.GridControl();
            this.m_lifecycleGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_lifecycleDefaultGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_lifecycleNameGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_lifecycleDescriptionGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_lifecycleControl = new Connectivity.Explorer.DocumentPS.Admin.BehaviorsControl();
            this.m_revisionTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.m_revisionstableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_revisionGridControl = new DevExpress.XtraGrid.GridControl();
            this.m_revisionGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_revisionDefaultGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_revisionNameGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_revisionDescriptionGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_revisionControl = new Connectivity.Explorer.DocumentPS.Admin.BehaviorsControl();
            this.m_propertiesTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.m_propertiestableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_propertyGridControl = new DevExpress.XtraGrid.GridControl();
            this.m_propertyGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_propertyDisplayNameGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_propertyDefaultValueGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_propertyDataTypeGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_propertyControl = new Connectivity.Explorer.DocumentPS.Admin.BehaviorsControl();
            this.m_categoryInfotableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_categoriesTreeList = new DevExpress.XtraTreeList.TreeList();
            this.m_categoryDefaultColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_categoryGlyphColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_categoryNameColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_categoryDescriptionColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_barAndDockingController = new DevExpress.XtraBars.BarAndDockingController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_categoryBarManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_entityClassRepositoryItem)).BeginInit();
            this.m_buttonsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_behaviorsGroupBox)).BeginInit();
            this.m_behaviorsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_behaviorsTabControl)).BeginInit();
            this.m_behaviorsTabControl.SuspendLayout();
            this.m_lifecycleTabPage.SuspendLayout();
            this.m_lifecyclestableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_lifecycleGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lifecycleGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            this.m_revisionTabPage.SuspendLayout();
            this.m_revisionstableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_revisionGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_revisionGridView)).BeginInit();
            this.m_propertiesTabPage.SuspendLayout();
            this.m_propertiestableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_propertyGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_propertyGridView)).BeginInit();
            this.m_categoryInfotableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_categoriesTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_barAndDockingController)).BeginInit();
            this.SuspendLayout();
            // 
            // m_categoryBarManager
            // 
            this.m_categoryBarManager.AllowCustomization = false;
            this.m_categoryBarManager.AllowMoveBarOnToolbar = false;
            this.m_categoryBarManager.AllowQuickCustomization = false;
            this.m_categoryBarManager.AllowShowToolbarsPopup = false;
            this.m_categoryBarManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.m_categoryEditbar});
            this.m_categoryBarManager.Controller = this.m_barAndDockingController;
            this.m_categoryBarManager.DockControls.Add(this.barDockControlTop);
            this.m_categoryBarManager.DockControls.Add(this.barDockControlBottom);
            this.m_categoryBarManager.DockControls.Add(this.barDockControlLeft);
            this.m_categoryBarManager.DockControls.Add(this.barDockControlRight);
            this.m_categoryBarManager.Form = this;
            this.m_categoryBarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.m_newCategorybarButton,
            this.m_copyCategorybarButton,
            this.m_editCategorybarButton,
            this.m_deleteCategorybarButton,
            this.m_setDefaultCategorybarButton,
            this.m_separatorBarButtonItem,
            this.m_entityClassBarItem});
            this.m_categoryBarManager.MaxItemId = 7;
            this.m_categoryBarManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_entityClassRepositoryItem});
            // 
            // m_categoryEditbar
            // 
            this.m_categoryEditbar.BarItemHorzIndent = 2;
            this.m_categoryEditbar.BarName = "CategoryEditBar";
            this.m_categoryEditbar.DockCol = 0;
            this.m_categoryEditbar.DockRow = 0;
            this.m_categoryEditbar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.m_categoryEditbar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_entityClassBarItem, DevExpress.XtraBars.BarItemPaintStyle.Standard),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_newCategorybarButton, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_copyCategorybarButton, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_editCategorybarButton, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_deleteCategorybarButton, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_setDefaultCategorybarButton, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_separatorBarButtonItem, true)});
            this.m_categoryEditbar.OptionsBar.AllowQuickCustomization = false;
            this.m_categoryEditbar.OptionsBar.DisableCustomization = true;
            this.m_categoryEditbar.OptionsBar.DrawDragBorder = false;
            this.m_categoryEditbar.OptionsBar.MultiLine = true;
            this.m_categoryEditbar.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.m_categoryEditbar, "m_categoryEditbar");
            // 
            // m_entityClassBarItem
            // 
            this.m_entityClassBarItem.Edit = this.m_entityClassRepositoryItem;
            resources.ApplyResources(this.m_entityClassBarItem, "m_entityClassBarItem");
            this.m_entityClassBarItem.Id = 6;
            this.m_entityClassBarItem.Name = "m_entityClassBarItem";
            this.m_entityClassBarItem.EditValueChanged += new System.EventHandler(this.m_entityClassBarItem_EditValueChanged);
            // 
            // m_entityClassRepositoryItem
            // 
            resources.ApplyResources(this.m_entityClassRepositoryItem, "m_entityClassRepositoryItem");
            this.m_entityClassRepositoryItem.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_entityClassRepositoryItem.Buttons"))))});
            this.m_entityClassRepositoryItem.Name = "m_entityClassRepositoryItem";
            this.m_entityClassRepositoryItem.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // m_newCategorybarButton
            // 
            resources.ApplyResources(this.m_newCategorybarButton, "m_newCategorybarButton");
            this.m_newCategorybarButton.Id = 0;
            this.m_newCategorybarButton.Name = "m_newCategorybarButton";
            this.m_newCategorybarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_newCategorybarButton_ItemClick);
            // 
            // m_copyCategorybarButton
            // 
            resources.ApplyResources(this.m_copyCategorybarButton, "m_copyCategorybarButton");
            this.m_copyCategorybarButton.Id = 1;
            this.m_copyCategorybarButton.Name = "m_copyCategorybarButton";
            this.m_copyCategorybarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_copyCategorybarButton_ItemClick);
            // 
            // m_editCategorybarButton
            // 
            resources.ApplyResources(this.m_editCategorybarButton, "m_editCategorybarButton");
            this.m_editCategorybarButton.Id = 2;
            this.m_editCategorybarButton.Name = "m_editCategorybarButton";
            this.m_editCategorybarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_editCategorybarButton_ItemClick);
            // 
            // m_deleteCategorybarButton
            // 
            resources.ApplyResources(this.m_deleteCategorybarButton, "m_deleteCategorybarButton");
            this.m_deleteCategorybarButton.Id = 3;
            this.m_deleteCategorybarButton.Name = "m_deleteCategorybarButton";
            this.m_deleteCategorybarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_deleteCategorybarButton_ItemClick);
            // 
            // m_setDefaultCategorybarButton
            // 
            resources.ApplyResources(this.m_setDefaultCategorybarButton, "m_setDefaultCategorybarButton");
            this.m_setDefaultCategorybarButton.Id = 4;
            this.m_setDefaultCategorybarButton.Name = "m_setDefaultCategorybarButton";
            this.m_setDefaultCategorybarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_setDefaultCategorybarButton_ItemClick);
            // 
            // m_separatorBarButtonItem
            // 
            this.m_separatorBarButtonItem.Enabled = false;
            this.m_separatorBarButtonItem.Id = 5;
            this.m_separatorBarButtonItem.Name = "m_separatorBarButtonItem";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Manager = this.m_categoryBarManager;
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Manager = this.m_categoryBarManager;
            this.m_helpProviderDialog.SetShowHelp(this.barDockControlBottom, ((bool)(resources.GetObject("barDockControlBottom.ShowHelp"))));
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Manager = this.m_categoryBarManager;
            this.m_helpProviderDialog.SetShowHelp(this.barDockControlLeft, ((bool)(resources.GetObject("barDockControlLeft.ShowHelp"))));
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Manager = this.m_categoryBarManager;
            this.m_helpProviderDialog.SetShowHelp(this.barDockControlRight, ((bool)(resources.GetObject("barDockControlRight.ShowHelp"))));
            // 
            // m_closeButton
            // 
            resources.ApplyResources(this.m_closeButton, "m_closeButton");
            this.m_closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_closeButton.Name = "m_closeButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_closeButton, ((bool)(resources.GetObject("m_closeButton.ShowHelp"))));
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
            // 
            // m_buttonsPanel
            // 
            this.m_buttonsPanel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonsPanel.Controls.Add(this.m_closeButton);
            this.m_buttonsPanel.Controls.Add(this.m_helpButton);
            resources.ApplyResources(this.m_buttonsPanel, "m_buttonsPanel");
            this.m_buttonsPanel.Name = "m_buttonsPanel";
            // 
            // m_behaviorsGroupBox
            // 
            this.m_behaviorsGroupBox.Controls.Add(this.m_behaviorsTabControl);
            resources.ApplyResources(this.m_behaviorsGroupBox, "m_behaviorsGroupBox");
            this.m_behaviorsGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Card;
            this.m_behaviorsGroupBox.Name = "m_behaviorsGroupBox";
            // 
            // m_behaviorsTabControl
            // 
            resources.ApplyResources(this.m_behaviorsTabControl, "m_behaviorsTabControl");
            this.m_behaviorsTabControl.Name = "m_behaviorsTabControl";
            this.m_behaviorsTabControl.SelectedTabPage = this.m_lifecycleTabPage;
            this.m_behaviorsTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.m_lifecycleTabPage,
            this.m_revisionTabPage,
            this.m_propertiesTabPage});
            // 
            // m_lifecycleTabPage
            // 
            this.m_lifecycleTabPage.Controls.Add(this.m_lifecyclestableLayoutPanel);
            this.m_lifecycleTabPage.Controls.Add(this.m_lifecycleControl);
            this.m_lifecycleTabPage.Name = "m_lifecycleTabPage";
            resources.ApplyResources(this.m_lifecycleTabPage, "m_lifecycleTabPage");
            // 
            // m_lifecyclestableLayoutPanel
            // 
            resources.ApplyResources(this.m_lifecyclestableLayoutPanel, "m_lifecyclestableLayoutPanel");
            this.m_lifecyclestableLayoutPanel.Controls.Add(this.m_lifecycleGridControl, 1, 1);
            this.m_lifecyclestableLayoutPanel.Name = "m_lifecyclestableLayoutPanel";
            // 
            // m_lifecycleGridControl
            // 
            resources.ApplyResources(this.m_lifecycleGridControl, "m_lifecycleGridControl");
            this.m_lifecycleGridControl.MainView = this.m_lifecycleGridView;
            this.m_lifecycleGridControl.Name = "m_lifecycleGridControl";
            this.m_lifecycleGridControl.ToolTipController = this.m_toolTipController;
            this.m_lifecycleGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_lifecycleGridView,
            this.gridView2});
            // 
            // m_lifecycleGridView
            // 
            this.m_lifecycleGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_lifecycleDefaultGridColumn,
            this.m_lifecycleNameGridColumn,
            this.m_lifecycleDescriptionGridColumn});
            this.m_lifecycleGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.m_lifecycleGridView.GridControl = this.m_lifecycleGridControl;
            this.m_lifecycleGridView.Name = "m_lifecycleGridView";
            this.m_lifecycleGridView.OptionsBehavior.FocusLeaveOnTab = true;
            this.m_lifecycleGridView.OptionsCustomization.AllowColumnMoving = false;
            this.m_lifecycleGridView.OptionsCustomization.AllowFilter = false;
            this.m_lifecycleGridView.OptionsCustomization.AllowGroup = false;
            this.m_lifecycleGridView.OptionsCustomization.AllowSort = false;
            this.m_lifecycleGridView.OptionsMenu.EnableColumnMenu = false;
            this.m_lifecycleGridView.OptionsMenu.EnableFooterMenu = false;
            this.m_lifecycleGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.m_lifecycleGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_lifecycleGridView.OptionsView.ShowGroupPanel = false;
            // 
            // m_lifecycleDefaultGridColumn
            // 
            resources.ApplyResources(this.m_lifecycleDefaultGridColumn, "m_lifecycleDefaultGridColumn");
            this.m_lifecycleDefaultGridColumn.FieldName = "Default";
            this.m_lifecycleDefaultGridColumn.Name = "m_lifecycleDefaultGridColumn";
            this.m_lifecycleDefaultGridColumn.OptionsColumn.AllowEdit = false;
            this.m_lifecycleDefaultGridColumn.OptionsColumn.AllowMove = false;
            this.m_lifecycleDefaultGridColumn.OptionsColumn.AllowSize = false;
            this.m_lifecycleDefaultGridColumn.OptionsColumn.FixedWidth = true;
            this.m_lifecycleDefaultGridColumn.OptionsColumn.ReadOnly = true;
            this.m_lifecycleDefaultGridColumn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // m_lifecycleNameGridColumn
            // 
            resources.ApplyResources(this.m_lifecycleNameGridColumn, "m_lifecycleNameGridColumn");
            this.m_lifecycleNameGridColumn.FieldName = "Name";
            this.m_lifecycleNameGridColumn.Name = "m_lifecycleNameGridColumn";
            this.m_lifecycleNameGridColumn.OptionsColumn.AllowEdit = false;
            this.m_lifecycleNameGridColumn.OptionsColumn.AllowMove = false;
            this.m_lifecycleNameGridColumn.OptionsColumn.ReadOnly = true;
            this.m_lifecycleNameGridColumn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // m_lifecycleDescriptionGridColumn
            // 
            resources.ApplyResources(this.m_lifecycleDescriptionGridColumn, "m_lifecycleDescriptionGridColumn");
            this.m_lifecycleDescriptionGridColumn.FieldName = "Description";
            this.m_lifecycleDescriptionGridColumn.Name = "m_lifecycleDescriptionGridColumn";
            this.m_lifecycleDescriptionGridColumn.OptionsColumn.AllowEdit = false;
            this.m_lifecycleDescriptionGridColumn.OptionsColumn.AllowMove = false;
            this.m_lifecycleDescriptionGridColumn.OptionsColumn.ReadOnly = true;
            this.m_lifecycleDescriptionGridColumn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // m_toolTipController
            // 
            this.m_toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.m_toolTipController_GetActiveObjectInfo);
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.m_lifecycleGridControl;
            this.gridView2.Name = "gridView2";
            // 
            // m_lifecycleControl
            // 
            resources.ApplyResources(this.m_lifecycleControl, "m_lifecycleControl");
            this.m_lifecycleControl.Name = "m_lifecycleControl";
            this.m_lifecycleControl.TabStop = false;
            // 
            // m_revisionTabPage
            // 
            this.m_revisionTabPage.Controls.Add(this.m_revisionstableLayoutPanel);
            this.m_revisionTabPage.Controls.Add(this.m_revisionControl);
            this.m_revisionTabPage.Name = "m_revisionTabPage";
            resources.ApplyResources(this.m_revisionTabPage, "m_revisionTabPage");
            // 
            // m_revisionstableLayoutPanel
            // 
            resources.ApplyResources(this.m_revisionstableLayoutPanel, "m_revisionstableLayoutPanel");
            this.m_revisionstableLayoutPanel.Controls.Add(this.m_revisionGridControl, 1, 1);
            this.m_revisionstableLayoutPanel.Name = "m_revisionstableLayoutPanel";
            // 
            // m_revisionGridControl
            // 
            resources.ApplyResources(this.m_revisionGridControl, "m_revisionGridControl");
            this.m_revisionGridControl.MainView = this.m_revisionGridView;
            this.m_revisionGridControl.Name = "m_revisionGridControl";
            this.m_revisionGridControl.ToolTipController = this.m_toolTipController;
            this.m_revisionGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_revisionGridView});
            // 
            // m_revisionGridView
            // 
            this.m_revisionGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_revisionDefaultGridColumn,
            this.m_revisionNameGridColumn,
            this.m_revisionDescriptionGridColumn});
            this.m_revisionGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.m_revisionGridView.GridControl = this.m_revisionGridControl;
            this.m_revisionGridView.Name = "m_revisionGridView";
            this.m_revisionGridView.OptionsBehavior.FocusLeaveOnTab = true;
            this.m_revisionGridView.OptionsCustomization.AllowColumnMoving = false;
            this.m_revisionGridView.OptionsCustomization.AllowFilter = false;
            this.m_revisionGridView.OptionsCustomization.AllowGroup = false;
            this.m_revisionGridView.OptionsCustomization.AllowSort = false;
            this.m_revisionGridView.OptionsMenu.EnableColumnMenu = false;
            this.m_revisionGridView.OptionsMenu.EnableFooterMenu = false;
            this.m_revisionGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.m_revisionGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_revisionGridView.OptionsView.ShowGroupPanel = false;
            // 
            // m_revisionDefaultGridColumn
            // 
            resources.ApplyResources(this.m_revisionDefaultGridColumn, "m_revisionDefaultGridColumn");
            this.m_revisionDefaultGridColumn.FieldName = "Default";
            this.m_revisionDefaultGridColumn.Name = "m_revisionDefaultGridColumn";
            this.m_revisionDefaultGridColumn.OptionsColumn.AllowEdit = false;
            this.m_revisionDefaultGridColumn.OptionsColumn.AllowMove = false;
            this.m_revisionDefaultGridColumn.OptionsColumn.AllowSize = false;
            this.m_revisionDefaultGridColumn.OptionsColumn.FixedWidth = true;
            this.m_revisionDefaultGridColumn.OptionsColumn.ReadOnly = true;
            this.m_revisionDefaultGridColumn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // m_revisionNameGridColumn
            // 
            resources.ApplyResources(this.m_revisionNameGridColumn, "m_revisionNameGridColumn");
            this.m_revisionNameGridColumn.FieldName = "Name";
            this.m_revisionNameGridColumn.Name = "m_revisionNameGridColumn";
            this.m_revisionNameGridColumn.OptionsColumn.AllowEdit = false;
            this.m_revisionNameGridColumn.OptionsColumn.AllowMove = false;
            this.m_revisionNameGridColumn.OptionsColumn.ReadOnly = true;
            // 
            // m_revisionDescriptionGridColumn
            // 
            resources.ApplyResources(this.m_revisionDescriptionGridColumn, "m_revisionDescriptionGridColumn");
            this.m_revisionDescriptionGridColumn.FieldName = "Description";
            this.m_revisionDescriptionGridColumn.Name = "m_revisionDescriptionGridColumn";
            this.m_revisionDescriptionGridColumn.OptionsColumn.AllowEdit = false;
            this.m_revisionDescriptionGridColumn.OptionsColumn.AllowMove = false;
            this.m_revisionDescriptionGridColumn.OptionsColumn.ReadOnly = true;
            this.m_revisionDescriptionGridColumn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // m_revisionControl
            // 
            resources.ApplyResources(this.m_revisionControl, "m_revisionControl");
            this.m_revisionControl.Name = "m_revisionControl";
            this.m_revisionControl.TabStop = false;
            // 
            // m_propertiesTabPage
            // 
            this.m_propertiesTabPage.Controls.Add(this.m_propertiestableLayoutPanel);
            this.m_propertiesTabPage.Controls.Add(this.m_propertyControl);
            this.m_propertiesTabPage.Name = "m_propertiesTabPage";
            resources.ApplyResources(this.m_propertiesTabPage, "m_propertiesTabPage");
            // 
            // m_propertiestableLayoutPanel
            // 
            resources.ApplyResources(this.m_propertiestableLayoutPanel, "m_propertiestableLayoutPanel");
            this.m_propertiestableLayoutPanel.Controls.Add(this.m_propertyGridControl, 1, 1);
            this.m_propertiestableLayoutPanel.Name = "m_propertiestableLayoutPanel";
            // 
            // m_propertyGridControl
            // 
            resources.ApplyResources(this.m_propertyGridControl, "m_propertyGridControl");
            this.m_propertyGridControl.MainView = this.m_propertyGridView;
            this.m_propertyGridControl.Name = "m_propertyGridControl";
            this.m_propertyGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_propertyGridView});
            // 
            // m_propertyGridView
            // 
            this.m_propertyGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_propertyDisplayNameGridColumn,
            this.m_propertyDefaultValueGridColumn,
            this.m_propertyDataTypeGridColumn});
            this.m_propertyGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.m_propertyGridView.GridControl = this.m_propertyGridControl;
            this.m_propertyGridView.Name = "m_propertyGridView";
            this.m_propertyGridView.OptionsBehavior.FocusLeaveOnTab = true;
            this.m_propertyGridView.OptionsCustomization.AllowColumnMoving = false;
            this.m_propertyGridView.OptionsCustomization.AllowFilter = false;
            this.m_propertyGridView.OptionsCustomization.AllowGroup = false;
            this.m_propertyGridView.OptionsCustomization.AllowSort = false;
            this.m_propertyGridView.OptionsMenu.EnableColumnMenu = false;
            this.m_propertyGridView.OptionsMenu.EnableFooterMenu = false;
            this.m_propertyGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.m_propertyGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_propertyGridView.OptionsView.ShowGroupPanel = false;
            // 
            // m_propertyDisplayNameGridColumn
            // 
            resources.ApplyResources(this.m_propertyDisplayNameGridColumn, "m_propertyDisplayNameGridColumn");
            this.m_propertyDisplayNameGridColumn.FieldName = "DisplayName";
            this.m_propertyDisplayNameGridColumn.Name = "m_propertyDisplayNameGridColumn";
            this.m_propertyDisplayNameGridColumn.OptionsColumn.AllowEdit = false;
            this.m_propertyDisplayNameGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_propertyDisplayNameGridColumn.OptionsColumn.AllowMove = false;
            this.m_propertyDisplayNameGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.m_propertyDisplayNameGridColumn.OptionsColumn.ReadOnly = true;
            this.m_propertyDisplayNameGridColumn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // m_propertyDefaultValueGridColumn
            // 
            resources.ApplyResources(this.m_propertyDefaultValueGridColumn, "m_propertyDefaultValueGridColumn");
            this.m_propertyDefaultValueGridColumn.FieldName = "DefaultValue";
            this.m_propertyDefaultValueGridColumn.Name = "m_propertyDefaultValueGridColumn";
            this.m_propertyDefaultValueGridColumn.OptionsColumn.AllowEdit = false;
            this.m_propertyDefaultValueGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_propertyDefaultValueGridColumn.OptionsColumn.AllowMove = false;
            this.m_propertyDefaultValueGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.m_propertyDefaultValueGridColumn.OptionsColumn.ReadOnly = true;
            this.m_propertyDefaultValueGridColumn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // m_propertyDataTypeGridColumn
            // 
            resources.ApplyResources(this.m_propertyDataTypeGridColumn, "m_propertyDataTypeGridColumn");
            this.m_propertyDataTypeGridColumn.FieldName = "DataType";
            this.m_propertyDataTypeGridColumn.Name = "m_propertyDataTypeGridColumn";
            this.m_propertyDataTypeGridColumn.OptionsColumn.AllowEdit = false;
            this.m_propertyDataTypeGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.m_propertyDataTypeGridColumn.OptionsColumn.AllowMove = false;
            this.m_propertyDataTypeGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.m_propertyDataTypeGridColumn.OptionsColumn.ReadOnly = true;
            this.m_propertyDataTypeGridColumn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // m_propertyControl
            // 
            resources.ApplyResources(this.m_propertyControl, "m_propertyControl");
            this.m_propertyControl.Name = "m_propertyControl";
            this.m_propertyControl.TabStop = false;
            // 
            // m_categoryInfotableLayoutPanel
            // 
            resources.ApplyResources(this.m_categoryInfotableLayoutPanel, "m_categoryInfotableLayoutPanel");
            this.m_categoryInfotableLayoutPanel.Controls.Add(this.m_categoriesTreeList, 0, 0);
            this.m_categoryInfotableLayoutPanel.Controls.Add(this.m_behaviorsGroupBox, 0, 1);
            this.m_categoryInfotableLayoutPanel.Name = "m_categoryInfotableLayoutPanel";
            // 
            // m_categoriesTreeList
            // 
            this.m_categoriesTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.m_categoryDefaultColumn,
            this.m_categoryGlyphColumn,
            this.m_categoryNameColumn,
            this.m_categoryDescriptionColumn});
            resources.ApplyResources(this.m_categoriesTreeList, "m_categoriesTreeList");
            this.m_categoriesTreeList.Name = "m_categoriesTreeList";
            this.m_categoriesTreeList.OptionsMenu.EnableFooterMenu = false;
            this.m_categoriesTreeList.OptionsView.ShowRoot = false;
            this.m_categoriesTreeList.ToolTipController = this.m_toolTipController;
            this.m_categoriesTreeList.CompareNodeValues += new DevExpress.XtraTreeList.CompareNodeValuesEventHandler(this.m_categoriesTreeList_CompareNodeValues);
            this.m_categoriesTreeList.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.m_categoriesTreeList_NodeCellStyle);
            this.m_categoriesTreeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.m_categoriesTreeList_FocusedNodeChanged);
            this.m_categoriesTreeList.CustomDrawColumnHeader += new DevExpress.XtraTreeList.CustomDrawColumnHeaderEventHandler(this.m_categoriesTreeList_CustomDrawColumnHeader);
            this.m_categoriesTreeList.PopupMenuShowing += new DevExpress.XtraTreeList.PopupMenuShowingEventHandler(this.m_categoriesTreeList_PopupMenuShowing);
            this.m_categoriesTreeList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.m_categoriesTreeList_MouseDoubleClick);
            this.m_categoriesTreeList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_categoriesTreeList_MouseUp);
            // 
            // m_categoryDefaultColumn
            // 
            resources.ApplyResources(this.m_categoryDefaultColumn, "m_categoryDefaultColumn");
            this.m_categoryDefaultColumn.FieldName = "Default";
            this.m_categoryDefaultColumn.Name = "m_categoryDefaultColumn";
            this.m_categoryDefaultColumn.OptionsColumn.AllowEdit = false;
            this.m_categoryDefaultColumn.OptionsColumn.AllowFocus = false;
            this.m_categoryDefaultColumn.OptionsColumn.AllowMove = false;
            this.m_categoryDefaultColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.m_categoryDefaultColumn.OptionsColumn.AllowSize = false;
            this.m_categoryDefaultColumn.OptionsColumn.AllowSort = false;
            this.m_categoryDefaultColumn.OptionsColumn.FixedWidth = true;
            this.m_categoryDefaultColumn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // m_categoryGlyphColumn
            // 
            resources.ApplyResources(this.m_categoryGlyphColumn, "m_categoryGlyphColumn");
            this.m_categoryGlyphColumn.FieldName = "ColorString";
            this.m_categoryGlyphColumn.Name = "m_categoryGlyphColumn";
            this.m_categoryGlyphColumn.OptionsColumn.AllowEdit = false;
            this.m_categoryGlyphColumn.OptionsColumn.AllowFocus = false;
            this.m_categoryGlyphColumn.OptionsColumn.AllowMove = false;
            this.m_categoryGlyphColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.m_categoryGlyphColumn.OptionsColumn.AllowSize = false;
            this.m_categoryGlyphColumn.OptionsColumn.AllowSort = false;
            this.m_categoryGlyphColumn.OptionsColumn.FixedWidth = true;
            this.m_categoryGlyphColumn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // m_categoryNameColumn
            // 
            resources.ApplyResources(this.m_categoryNameColumn, "m_categoryNameColumn");
            this.m_categoryNameColumn.FieldName = "DisplayName";
            this.m_categoryNameColumn.Name = "m_categoryNameColumn";
            this.m_categoryNameColumn.OptionsColumn.AllowEdit = false;
            this.m_categoryNameColumn.OptionsColumn.AllowFocus = false;
            this.m_categoryNameColumn.OptionsColumn.AllowMove = false;
            this.m_categoryNameColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.m_categoryNameColumn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // m_categoryDescriptionColumn
            // 
            resources.ApplyResources(this.m_categoryDescriptionColumn, "m_categoryDescriptionColumn");
            this.m_categoryDescriptionColumn.FieldName = "Description";
            this.m_categoryDescriptionColumn.Name = "m_categoryDescriptionColumn";
            this.m_categoryDescriptionColumn.OptionsColumn.AllowEdit = false;
            this.m_categoryDescriptionColumn.OptionsColumn.AllowFocus = false;
            this.m_categoryDescriptionColumn.OptionsColumn.AllowMove = false;
            this.m_categoryDescriptionColumn.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.m_categoryDescriptionColumn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // ConfigureCategoriesForm
            // 
            this.AcceptButton = this.m_closeButton;
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_closeButton;
            this.Controls.Add(this.m_categoryInfotableLayoutPanel);
            this.Controls.Add(this.m_buttonsPanel);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.HelpKeyword = "ID_category_configureCategories.htm";
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "ConfigureCategoriesForm";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((System.ComponentModel.ISupportInitialize)(this.m_categoryBarManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_entityClassRepositoryItem)).EndInit();
            this.m_buttonsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_behaviorsGroupBox)).EndInit();
            this.m_behaviorsGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_behaviorsTabControl)).EndInit();
            this.m_behaviorsTabControl.ResumeLayout(false);
            this.m_lifecycleTabPage.ResumeLayout(false);
            this.m_lifecyclestableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_lifecycleGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lifecycleGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            this.m_revisionTabPage.ResumeLayout(false);
            this.m_revisionstableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_revisionGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_revisionGridView)).EndInit();
            this.m_propertiesTabPage.ResumeLayout(false);
            this.m_propertiestableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_propertyGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_propertyGridView)).EndInit();
            this.m_categoryInfotableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_categoriesTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_barAndDockingController)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
