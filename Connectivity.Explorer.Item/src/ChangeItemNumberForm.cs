/*
 * Dialog that lets the user pick a numbering scheme and give new item numbers to a list of item
 * revisions, one grid row per item. Choosing a scheme builds, or takes from a cache, a dictionary
 * of ItemNumberInfo objects keyed by item master id. PopulateGrid copies them into a DataTable.
 * Cell edits, pastes and Replace With choices write back into those objects through UpdateField
 * and SetReplaceWithItem. Precheck and OK ask the scheme context for numbers; OK then commits them
 * and reassigns replaced items, in that order. Closing without a finished OK deletes the
 * iterations this dialog has numbered, removed or replaced. The Create, Assign and Edit modes
 * change which columns, buttons and cancel prompts appear.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Admin;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation;
using Connectivity.Request.Foundation.Currency.Context;
using Connectivity.Services.Item;
using Connectivity.Services.Foundation;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraBars;

namespace Connectivity.Explorer.Item
{
    public partial class ChangeItemNumberForm : XtraExplorerDialog
    {
        /// <summary>
        /// Change item number form operation type.
        /// </summary>
        public enum ChangeItemNumberType
        {
            /// <summary>
            /// In Create mode the name, old-number and Replace With columns and the Find button are
            /// hidden, and the title is replaced by the item-number title.
            /// </summary>
            Create,   //on object create
            /// <summary>
            /// Assign is the only mode that shows the Replace With column and the Find button,
            /// fills item names through BuildItemNames, and asks before a cancel or removal that
            /// would touch a root node with children.
            /// </summary>
            Assign,   //any place we upload iteration (including get companion)
            /// <summary>
            /// Edit shows the old number beside a column captioned as the new number and adds a
            /// property-mapping entry to the scheme list. DeleteUnusedItemNumbers does nothing in
            /// this mode.
            /// </summary>
            Edit,     //in item properties
        };

        /// <summary>
        /// These strings serve only as keys for the DataTable columns and for GridView.Columns
        /// lookups. The captions the user sees are set separately in PopulateGrid. The master-id
        /// column is never shown, but every row uses it to find its ItemNumberInfo.
        /// </summary>
        private const string m_ItemMasterIdColumn = "e9c816bc-d8c1-45d2-805f-9a1289e403a1";
        private const string m_NameColumn = "d8adb7b9-f36c-4613-8ca8-5a41e012d21d";
        private const string m_OldItemNumberColumn = "6f7de7e8-6a87-43c7-927d-88ec7f81b9e2";
        private const string m_ItemNumberColumn = "6cfb1482-a87f-4cee-8990-cc30ede42296";
        private const string m_ReplaceWithColumn = "06e8592a-6712-46ad-a57d-9e8e291b221f";

        //our form fields
        private ComboBoxEdit m_comboBoxActiveScheme;
        private System.Windows.Forms.Label m_labelSelectScheme;
        private System.Windows.Forms.Label m_labelAssignItemNumbers;
        private DevExpress.XtraGrid.GridControl m_itemNumberingGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView m_itemNumberingGridView;
        private SimpleButton m_buttonPrecheck;
        private SimpleButton m_buttonCancelAssign;
        private SimpleButton m_buttonOK;
        private SimpleButton m_buttonHelpAssign;
        private PopupMenu m_itemNumberingPopupMenu;
        private BarManager m_itemNumberingBarManager;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem m_copyBarButtonItem;
        private BarButtonItem m_pasteBarButtonItem;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// This is the list object the caller passed in. RemoveSelectedRows takes entries out of
        /// it, so the caller's list shrinks too.
        /// </summary>
        private List<ItemRevision> m_items;
        /// <summary>
        /// Stays null until CommitItemNumbers or ReassignItems adds revisions, so ItemsToUpdate can
        /// return null after a dialog that changed nothing.
        /// </summary>
        private List<ItemRevision> m_itemsToUpdate;
        /// <summary>
        /// Created only when the reassign service returns at least one revision. Otherwise it stays
        /// null.
        /// </summary>
        private Dictionary<ItemRevision, ItemRevision> m_itemsReassigned;
        private List<Connectivity.Services.Foundation.INumberingScheme> m_activeNumberingSchemes;
        /// <summary>
        /// Null when the property-mapping entry, a plain string, is selected. UsePropertyMapping
        /// and the scheme id of -1 depend on this.
        /// </summary>
        private Connectivity.Services.Foundation.INumberingScheme m_selectedNumberingScheme;
        /// <summary>
        /// The dictionary for the current scheme, keyed by item master id. It is the same object
        /// that is stored in m_itemNumberInfoCache, so changes to it persist if the user switches
        /// schemes and comes back.
        /// </summary>
        private Dictionary<long, ItemNumberInfo> m_itemNumberInfoCollection;
        /// <summary>
        /// Outer key is the scheme id (-1 for property mapping). The inner dictionaries keep each
        /// scheme's field values, states and Replace With choices between switches.
        /// </summary>
        private Dictionary<long, Dictionary<long, ItemNumberInfo>> m_itemNumberInfoCache;
        /// <summary>
        /// Assign mode only. Names are resolved once and copied into every later scheme's
        /// collection. RemoveSelectedRows keeps its keys in step with the caches.
        /// </summary>
        private Dictionary<long, string> m_itemNames;
        private SimpleButton m_buttonFind;
        /// <summary>
        /// The row and column that clipboard actions target. ShowingEditor sets them for the cell
        /// being edited, and a right-click on a cell in MouseUpHandler sets them for that cell.
        /// </summary>
        private int m_menuRowHandle;
        private GridColumn m_menuColumn;
        private SimpleButton m_buttonRemove;
        private BarButtonItem m_cutBarButtonItem;
        private System.Windows.Forms.ToolTip m_itemNumberingToolTip;
        /// <summary>
        /// The cell value captured just before an editor opens. Escape in a free-text editor puts
        /// it back.
        /// </summary>
        private object m_originalEditValue;
        /// <summary>
        /// Revisions whose rows were removed, or which were all queued by an Assign-mode cancel.
        /// The rollback paths delete these iterations.
        /// </summary>
        private List<ItemRevision> m_itemsRemoved;
        /// <summary>
        /// A plain WinForms tooltip, shown by ChangeItemNumberForm_MouseMove over the disabled Find
        /// button.
        /// </summary>
        private ToolTip m_disabledReplaceButtonToolTip = new ToolTip();
        private ChangeItemNumberType m_changetype;
        /// <summary>
        /// Set while PopulateGrid rebuilds the grid, so that SelectionChanged does not run
        /// UpdateButtons on a half-built table.
        /// </summary>
        private bool m_bPopulating;
        /// <summary>
        /// Set at the start of the first OK click and never cleared. Any later close, even after
        /// that OK returned early, takes the removed/replaced rollback path instead of UserCancel.
        /// </summary>
        private bool m_bOkButtonPressed;
        private bool m_bClosing;
        /// <summary>
        /// Keeps the disabled-Find tooltip from being shown again on every mouse move while the
        /// pointer stays over the button.
        /// </summary>
        private bool m_bDisabledReplaceButtonToolTipIsShown;

        /// <summary>
        /// Constructor.
        /// </summary>
		/// <param name="itemsNeedingNumbers">Selected items</param>
		/// <param name="changeType">Form operation type.</param>
        public ChangeItemNumberForm(List<ItemRevision> itemsNeedingNumbers, ChangeItemNumberType changeType)
        {
            // The designer code registers the Load handler, and Load reads m_items and the cache.
            // Both are set here, before the form can be shown.
            InitializeComponent();

            m_changetype = changeType;
            m_items = itemsNeedingNumbers;

            // The grid is filled only by the scheme combo's SelectedIndexChanged handler. That
            // handler fires when PopulateSchemesComboBox selects the default scheme during Load,
            // and it reads this cache, so the cache must exist before then.
            m_itemNumberInfoCache = new Dictionary<long, Dictionary<long, ItemNumberInfo>>();

            // Shown fires once, after Load and the first display, so this handler logs the time
            // the form first appears.
            this.Shown += new EventHandler(ChangeItemNumberForm_Shown);
        }

		/// <summary>
		/// Logs a performance message when the form is shown.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event arguments.</param>
        private void ChangeItemNumberForm_Shown(object sender, EventArgs e)
        {
            // Only a performance log entry. Form state is not touched here.
            PerformanceLoggingUtil.LogPerformanceMessage("ChangeItemNumberForm_Shown");
        }

        /// <summary>
        /// In Edit mode the old number is also visible, so this column is captioned as the new
        /// number. The other modes show only one number column.
        /// </summary>
        private string ItemNumberColumn
        {
            get
            {
                if (IsEdit)
                {
                    return Resource.IDS_CHANGEITEMNUMBERFORM_NEWITEMNUMBER_COLUMN;
                }
                else
                {
                    return Resource.IDS_CHANGEITEMNUMBERFORM_ITEMNUMBER_COLUMN;
                }
            }
        }

        private bool IsCreate
        {
            get
            {
                return m_changetype == ChangeItemNumberType.Create;
            }
        }

        private bool IsEdit
        {
            get
            {
                return m_changetype == ChangeItemNumberType.Edit;
            }
        }

        private bool IsAssign
        {
            get
            {
                return m_changetype == ChangeItemNumberType.Assign;
            }
        }

        /// <summary>
        /// Gets the items to update.
        /// </summary>
        public List<ItemRevision> ItemsToUpdate
        {
            // May be null. See m_itemsToUpdate.
            get
            {
                return m_itemsToUpdate;
            }
        }

        /// <summary>
        /// Gets reassigned items mapped to their replacements.
        /// </summary>
        public Dictionary<ItemRevision, ItemRevision> ItemsReassigned
        {
            get
            {
                // May be null. Keys are the replaced revisions and values are the updated
                // revisions returned by the reassign service.
                return m_itemsReassigned;
            }
        }

        /// <summary>
        /// Gets or sets the items and files selected for check-in.
        /// </summary>
        public ItemsAndFiles ItemsAndFiles
        {
            // Set by the caller when the items are being checked in with files. When it is null,
            // CanReplace and ContainsRootNodesThatContainChildren treat no row as a root node.
            get;
            set;
        }

       /// <summary>
       /// Executes after grid view hides its editors.
       /// </summary>
       /// <param name="sender"></param>
       /// <param name="e"></param>
        private void m_itemNumberingGridView_HiddenEditor(object sender, EventArgs e)
        {
            //this is a workaround for editors unavailable to repaint after closing inplace editor
            string fieldValue = m_itemNumberingGridView.GetRowCellValue(m_itemNumberingGridView.FocusedRowHandle, m_itemNumberingGridView.FocusedColumn) as string;
            // Refreshing the buttons here lets the OK state reflect any row errors left by the
            // edit that just ended.
            UpdateButtons();
        }

       /// <summary>
       /// Executes when grid view decides to paint cell.
       /// </summary>
       /// <param name="sender"></param>
       /// <param name="e"></param>
        private void m_itemNumberingGridView_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            // Selected rows are painted with the system highlight colours by hand, because the
            // designer sets the selected-row appearances to plain window colours.
            List<int> selectedRows = m_itemNumberingGridView.GetSelectedRows().OfType<int>().ToList();
            //Causes Multiselect to look incorrect. Select rows use both SelectedRow and HideSelelctionRow apperance;
            //We are setting both to Window and SystemColors.WindowsText in the designer to get the correct theme apperance
            if (selectedRows.Contains(e.RowHandle))
            {
                e.Appearance.ForeColor = SystemColors.HighlightText;
                e.Appearance.BackColor = SystemColors.Highlight;
            }

            // The Replace With column is visible only in Assign mode, so the graying below happens
            // only there. A non-null value means SetReplaceWithItem stored an item's text for this
            // row.
            GridColumn replaceWithColumn = m_itemNumberingGridView.Columns[m_ReplaceWithColumn];
            if (replaceWithColumn.Visible)
            {
                string replaceWithValue = m_itemNumberingGridView.GetRowCellValue(e.RowHandle, replaceWithColumn) as string;
                if ((replaceWithValue != null) && (e.Column != replaceWithColumn))
                {
                    // We have replaced this one.  Gray out the rest of the values
                    e.Appearance.ForeColor = SystemColors.GrayText;
                }
            }
        }

        /// <summary>
        /// Handles the editor that opens in a cell, mainly the Replace With editor.
        /// </summary>
        private void m_itemNumberingGridView_ShownEditor(object sender, EventArgs e)
        {
            GridView gridView = sender as GridView;
            ButtonEdit buttonEdit = gridView.ActiveEditor as ButtonEdit;
            // Only the Replace With editor has exactly two buttons. Free-text editors are not
            // ButtonEdits, and list editors have one drop-down button. Button 1 is the remove
            // button, which is enabled only when the row already has a replacement.
            if (buttonEdit != null && buttonEdit.Properties.Buttons.Count == 2)
            {
                GridColumn replaceWithColumn = m_itemNumberingGridView.Columns[m_ReplaceWithColumn];
                string replaceWithStr = m_itemNumberingGridView.GetRowCellValue(m_itemNumberingGridView.FocusedRowHandle, replaceWithColumn) as string;

                // Replace with item
                buttonEdit.Properties.Buttons[1].Enabled = replaceWithStr == null ? false : true;
            }

            // Refreshes the dialog buttons after the in-place editor opens.
            UpdateButtons();
        }

        private void m_itemNumberingGridView_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Recording the cell here gives clipboard actions their target and gives Escape the
            // value to restore.
            m_menuRowHandle = m_itemNumberingGridView.FocusedRowHandle;
            m_menuColumn = m_itemNumberingGridView.FocusedColumn;
            m_originalEditValue = m_itemNumberingGridView.GetRowCellValue(m_itemNumberingGridView.FocusedRowHandle, m_itemNumberingGridView.FocusedColumn) as string;

            GridColumn replaceWithColumn = m_itemNumberingGridView.Columns[m_ReplaceWithColumn];
            if (replaceWithColumn.Visible)
            {
                string replaceWithValue = m_itemNumberingGridView.GetRowCellValue(m_itemNumberingGridView.FocusedRowHandle, replaceWithColumn) as string;
                // Once a row has a replacement, its number fields no longer matter, so editing any
                // cell other than Replace With is cancelled.
                if ((m_itemNumberingGridView.FocusedColumn != replaceWithColumn) && (replaceWithValue != null))
                {
                    e.Cancel = true;
                }
            }
        }

        private void m_itemNumberingGridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // Cells that are not button editors give a null view info and are drawn by the grid
            // unchanged. Outside Assign mode the Replace With column is hidden, and nothing is
            // custom drawn either.
            ButtonEditViewInfo buttonEditViewInfo = (e.Cell as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo).ViewInfo as ButtonEditViewInfo;
            GridColumn replaceWithColumn = m_itemNumberingGridView.Columns[m_ReplaceWithColumn];

            if (buttonEditViewInfo == null || !replaceWithColumn.Visible) {
                e.Handled = false;
                return;
            }

            string replaceWithValue = m_itemNumberingGridView.GetRowCellValue(e.RowHandle, replaceWithColumn) as string;
            // In other columns, such as predefined-list cells, the drop-down button is drawn
            // disabled while the row has a replacement, to match ShowingEditor's refusal to edit.
            if (e.Column != replaceWithColumn) {
                // We have replaced this one.  Gray out the rest of the values
                for (int i = 0; i < buttonEditViewInfo.RightButtons.Count; i++) {
                    buttonEditViewInfo.RightButtons[i].State = (replaceWithValue != null ? DevExpress.Utils.Drawing.ObjectState.Disabled : DevExpress.Utils.Drawing.ObjectState.Normal);
                }
            }
            else {
                // For example, a row whose iteration id is among ItemsAndFiles' root nodes that
                // contain children gets a disabled Find button and the cannot-replace tooltip. The
                // remove button still follows whether a replacement exists.
                bool canReplace = CanReplace(e.RowHandle);

                // Enable/disable Replace button
                buttonEditViewInfo.RightButtons[0].State = (canReplace ? DevExpress.Utils.Drawing.ObjectState.Normal : DevExpress.Utils.Drawing.ObjectState.Disabled);
                buttonEditViewInfo.RightButtons[0].Button.ToolTip = canReplace ? Resource.IDS_ITEM_NUMBERING_FIND_TOOLTIP : Resource.IDS_NUMBERING_CANNOTREPLACETOPLEVEL;

                // Enable/disable Remove button
                buttonEditViewInfo.RightButtons[1].State = (replaceWithValue != null ? DevExpress.Utils.Drawing.ObjectState.Normal : DevExpress.Utils.Drawing.ObjectState.Disabled);
            }
        }

		/// <summary>
		/// Tells if the form data has errors.
		/// </summary>
		/// <returns>True if there are errors. Otherwise, false.</returns>
        private bool HasErrors()
        {
            // Row errors are set by HandleErrors and HandleRestrictions. The loop stops at the
            // first row that has any. Row handles 0 to RowCount-1 are used as indexes because the
            // grid is not grouped.
            bool bHasErrors = false;
            for (int i = 0; i < m_itemNumberingGridView.RowCount; i++)
            {
                DataRow dataRow = m_itemNumberingGridView.GetDataRow(i);
                if (dataRow.HasErrors)
                {
                    bHasErrors = true;
                    break;
                }
            }
            return bHasErrors;
        }

		/// <summary>
		/// Update button enable states.
		/// </summary>
        private void UpdateButtons()
        {
            // Enable the remove item button based on the number of selected rows
            bool bEnable = false;
            // Removal needs at least one selected row but not all of them, so the grid can never
            // be emptied this way. For example, with 3 rows, selecting 1 or 2 enables Remove, and
            // selecting all 3 disables it.
            if ((m_itemNumberingGridView.SelectedRowsCount > 0) &&
                (m_itemNumberingGridView.SelectedRowsCount != m_itemNumberingGridView.RowCount))
            {
                bEnable = true;
            }
            m_buttonRemove.Enabled = bEnable;

            // Enable Find/Replace button depending on wether or not the items is a top level item.
            int[] selectedRows = m_itemNumberingGridView.GetSelectedRows();
            // With no rows selected, CanReplace returns true and Find stays enabled.
            m_buttonFind.Enabled = CanReplace(selectedRows);

            // OK is enabled only while no row carries an error.
            m_buttonOK.Enabled = !HasErrors();
        }

		/// <summary>
		/// Populates schemes comobobox.
		/// </summary>
        private bool PopulateSchemesComboBox()
        {
            // Returns false when there is no default scheme context. Load then stops before it
            // wires the grid events, tooltips and menu glyphs.
            var nsContext = NumberSchemeContextManager.Instance.GetDefaultContext(GetType());
            if (nsContext == null)
            {
                return false;
            }

            // Only schemes of the item category are offered.
            m_activeNumberingSchemes = nsContext.GetSchemes(SchemeCategory.ItemItem);

            // Sort by the default status, then by its name
            m_activeNumberingSchemes.Sort(delegate(INumberingScheme x, INumberingScheme y)
            {
                // Schemes are grouped by the order of their default-status values, and schemes
                // with equal status are ordered by name.
                int cmpResult = x.DefaultStatus.CompareTo(y.DefaultStatus);
                if (cmpResult != 0)
                {
                    return cmpResult;
                }

                return x.Name.CompareTo(y.Name);
            });

            using (var g = Graphics.FromHwnd(this.m_comboBoxActiveScheme.Handle))
            {
                // Add the available schemes
                foreach (INumberingScheme schemeIter in m_activeNumberingSchemes)
                {
                    // Selecting the scheme whose status is Default raises SelectedIndexChanged,
                    // which builds the grid. If several schemes have that status, the last one in
                    // sorted order is left selected. If none has it, nothing is selected and the
                    // grid stays empty.
                    m_comboBoxActiveScheme.Properties.Items.Add(schemeIter);
                    if (schemeIter.DefaultStatus == NumberingSchemeDefaultStatus.Default)
                    {
                        m_selectedNumberingScheme = schemeIter;
                        m_comboBoxActiveScheme.SelectedItem = m_selectedNumberingScheme;
                    }
                }

                // This is only reachable for editing item properties
                if (IsEdit)
                {
                    // The added entry is a string, not a scheme, so selecting it makes the
                    // selected scheme null and switches the dialog to property mapping with scheme
                    // id -1.
                    m_comboBoxActiveScheme.Properties.Items.Add(Resource.UsePropertyMapping);
                }
            }

            return true;
        }

        /// <summary>
        /// Gets removed items.
        /// </summary>
        public List<ItemRevision> ItemsRemoved
        {
            // May be null if no row was ever removed.
            get
            {
                return m_itemsRemoved;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer-created components when called from Dispose(), then lets the
            // base form release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component assigned code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeItemNumberForm));
            this.m_comboBoxActiveScheme = new DevExpress.XtraEditors.ComboBoxEdit();
            this.m_labelSelectScheme = new System.Windows.Forms.Label();
            this.m_labelAssignItemNumbers = new System.Windows.Forms.Label();
            this.m_itemNumberingGridControl = new DevExpress.XtraGrid.GridControl();
            this.m_itemNumberingGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_buttonCancelAssign = new DevExpress.XtraEditors.SimpleButton();
            this.m_buttonOK = new DevExpress.XtraEditors.SimpleButton();
            this.m_buttonHelpAssign = new DevExpress.XtraEditors.SimpleButton();
            this.m_buttonPrecheck = new DevExpress.XtraEditors.SimpleButton();
            this.m_itemNumberingPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.m_cutBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.m_copyBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.m_pasteBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.m_itemNumberingBarManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.m_buttonFind = new DevExpress.XtraEditors.SimpleButton();
            this.m_buttonRemove = new DevExpress.XtraEditors.SimpleButton();
            this.m_itemNumberingToolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_comboBoxActiveScheme.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_itemNumberingGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_itemNumberingGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_itemNumberingPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_itemNumberingBarManager)).BeginInit();
            this.SuspendLayout();
            // 
            // m_comboBoxActiveScheme
            // 
            resources.ApplyResources(this.m_comboBoxActiveScheme, "m_comboBoxActiveScheme");
            this.m_comboBoxActiveScheme.Name = "m_comboBoxActiveScheme";
            this.m_comboBoxActiveScheme.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("m_comboBoxActiveScheme.Properties.Appearance.Font")));
            this.m_comboBoxActiveScheme.Properties.AppearanceDropDown.Font = ((System.Drawing.Font)(resources.GetObject("m_comboBoxActiveScheme.Properties.AppearanceDropDown.Font")));
            this.m_comboBoxActiveScheme.Properties.AppearanceFocused.Font = ((System.Drawing.Font)(resources.GetObject("m_comboBoxActiveScheme.Properties.AppearanceFocused.Font")));
            this.m_comboBoxActiveScheme.Properties.AppearanceReadOnly.Font = ((System.Drawing.Font)(resources.GetObject("m_comboBoxActiveScheme.Properties.AppearanceReadOnly.Font")));
            this.m_comboBoxActiveScheme.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_comboBoxActiveScheme.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.m_helpProviderDialog.SetShowHelp(this.m_comboBoxActiveScheme, ((bool)(resources.GetObject("m_comboBoxActiveScheme.ShowHelp"))));
            this.m_comboBoxActiveScheme.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxActiveScheme_SelectedIndexChanged);
            // 
            // m_labelSelectScheme
            // 
            resources.ApplyResources(this.m_labelSelectScheme, "m_labelSelectScheme");
            this.m_labelSelectScheme.Name = "m_labelSelectScheme";
            this.m_helpProviderDialog.SetShowHelp(this.m_labelSelectScheme, ((bool)(resources.GetObject("m_labelSelectScheme.ShowHelp"))));
            // 
            // m_labelAssignItemNumbers
            // 
            resources.ApplyResources(this.m_labelAssignItemNumbers, "m_labelAssignItemNumbers");
            this.m_labelAssignItemNumbers.Name = "m_labelAssignItemNumbers";
            this.m_helpProviderDialog.SetShowHelp(this.m_labelAssignItemNumbers, ((bool)(resources.GetObject("m_labelAssignItemNumbers.ShowHelp"))));
            // 
            // m_itemNumberingGridControl
            // 
            resources.ApplyResources(this.m_itemNumberingGridControl, "m_itemNumberingGridControl");
            this.m_itemNumberingGridControl.MainView = this.m_itemNumberingGridView;
            this.m_itemNumberingGridControl.Name = "m_itemNumberingGridControl";
            this.m_helpProviderDialog.SetShowHelp(this.m_itemNumberingGridControl, ((bool)(resources.GetObject("m_itemNumberingGridControl.ShowHelp"))));
            this.m_itemNumberingGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_itemNumberingGridView});
            // 
            // m_itemNumberingGridView
            // 
            this.m_itemNumberingGridView.Appearance.FocusedRow.BackColor = System.Drawing.SystemColors.Window;
            this.m_itemNumberingGridView.Appearance.FocusedRow.ForeColor = System.Drawing.SystemColors.WindowText;
            this.m_itemNumberingGridView.Appearance.FocusedRow.Options.UseBackColor = true;
            this.m_itemNumberingGridView.Appearance.FocusedRow.Options.UseForeColor = true;
            this.m_itemNumberingGridView.Appearance.HideSelectionRow.BackColor = System.Drawing.SystemColors.Window;
            this.m_itemNumberingGridView.Appearance.HideSelectionRow.ForeColor = System.Drawing.SystemColors.WindowText;
            this.m_itemNumberingGridView.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.m_itemNumberingGridView.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.m_itemNumberingGridView.Appearance.SelectedRow.BackColor = System.Drawing.SystemColors.Window;
            this.m_itemNumberingGridView.Appearance.SelectedRow.ForeColor = System.Drawing.SystemColors.WindowText;
            this.m_itemNumberingGridView.Appearance.SelectedRow.Options.UseBackColor = true;
            this.m_itemNumberingGridView.Appearance.SelectedRow.Options.UseForeColor = true;
            this.m_itemNumberingGridView.GridControl = this.m_itemNumberingGridControl;
            resources.ApplyResources(this.m_itemNumberingGridView, "m_itemNumberingGridView");
            this.m_itemNumberingGridView.Name = "m_itemNumberingGridView";
            this.m_itemNumberingGridView.OptionsBehavior.FocusLeaveOnTab = true;
            this.m_itemNumberingGridView.OptionsCustomization.AllowFilter = false;
            this.m_itemNumberingGridView.OptionsMenu.EnableColumnMenu = false;
            this.m_itemNumberingGridView.OptionsMenu.EnableFooterMenu = false;
            this.m_itemNumberingGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.m_itemNumberingGridView.OptionsSelection.MultiSelect = true;
            this.m_itemNumberingGridView.OptionsView.ColumnAutoWidth = false;
            this.m_itemNumberingGridView.OptionsView.ShowGroupPanel = false;
            // 
            // m_buttonCancelAssign
            // 
            resources.ApplyResources(this.m_buttonCancelAssign, "m_buttonCancelAssign");
            this.m_buttonCancelAssign.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("m_buttonCancelAssign.Appearance.Font")));
            this.m_buttonCancelAssign.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancelAssign.Name = "m_buttonCancelAssign";
            this.m_helpProviderDialog.SetShowHelp(this.m_buttonCancelAssign, ((bool)(resources.GetObject("m_buttonCancelAssign.ShowHelp"))));
            // 
            // m_buttonOK
            // 
            resources.ApplyResources(this.m_buttonOK, "m_buttonOK");
            this.m_buttonOK.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("m_buttonOK.Appearance.Font")));
            this.m_buttonOK.Name = "m_buttonOK";
            this.m_helpProviderDialog.SetShowHelp(this.m_buttonOK, ((bool)(resources.GetObject("m_buttonOK.ShowHelp"))));
            this.m_buttonOK.Click += new System.EventHandler(this.m_buttonOK_Click);
            // 
            // m_buttonHelpAssign
            // 
            resources.ApplyResources(this.m_buttonHelpAssign, "m_buttonHelpAssign");
            this.m_buttonHelpAssign.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("m_buttonHelpAssign.Appearance.Font")));
            this.m_buttonHelpAssign.CausesValidation = false;
            this.m_buttonHelpAssign.Name = "m_buttonHelpAssign";
            this.m_helpProviderDialog.SetShowHelp(this.m_buttonHelpAssign, ((bool)(resources.GetObject("m_buttonHelpAssign.ShowHelp"))));
            this.m_buttonHelpAssign.Click += new System.EventHandler(this.m_buttonHelpAssign_Click);
            // 
            // m_buttonPrecheck
            // 
            resources.ApplyResources(this.m_buttonPrecheck, "m_buttonPrecheck");
            this.m_buttonPrecheck.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("m_buttonPrecheck.Appearance.Font")));
            this.m_buttonPrecheck.Name = "m_buttonPrecheck";
            this.m_helpProviderDialog.SetShowHelp(this.m_buttonPrecheck, ((bool)(resources.GetObject("m_buttonPrecheck.ShowHelp"))));
            this.m_buttonPrecheck.Click += new System.EventHandler(this.m_buttonPrecheck_Click);
            // 
            // m_itemNumberingPopupMenu
            // 
            this.m_itemNumberingPopupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_cutBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_copyBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_pasteBarButtonItem)});
            this.m_itemNumberingPopupMenu.Manager = this.m_itemNumberingBarManager;
            this.m_itemNumberingPopupMenu.Name = "m_itemNumberingPopupMenu";
            // 
            // m_cutBarButtonItem
            // 
            resources.ApplyResources(this.m_cutBarButtonItem, "m_cutBarButtonItem");
            this.m_cutBarButtonItem.Id = 8;
            this.m_cutBarButtonItem.Name = "m_cutBarButtonItem";
            // 
            // m_copyBarButtonItem
            // 
            resources.ApplyResources(this.m_copyBarButtonItem, "m_copyBarButtonItem");
            this.m_copyBarButtonItem.Id = 4;
            this.m_copyBarButtonItem.Name = "m_copyBarButtonItem";
            // 
            // m_pasteBarButtonItem
            // 
            resources.ApplyResources(this.m_pasteBarButtonItem, "m_pasteBarButtonItem");
            this.m_pasteBarButtonItem.Id = 5;
            this.m_pasteBarButtonItem.Name = "m_pasteBarButtonItem";
            // 
            // m_itemNumberingBarManager
            // 
            this.m_itemNumberingBarManager.DockControls.Add(this.barDockControlTop);
            this.m_itemNumberingBarManager.DockControls.Add(this.barDockControlBottom);
            this.m_itemNumberingBarManager.DockControls.Add(this.barDockControlLeft);
            this.m_itemNumberingBarManager.DockControls.Add(this.barDockControlRight);
            this.m_itemNumberingBarManager.Form = this;
            this.m_itemNumberingBarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.m_cutBarButtonItem,
            this.m_copyBarButtonItem,
            this.m_pasteBarButtonItem});
            this.m_itemNumberingBarManager.MaxItemId = 9;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Manager = this.m_itemNumberingBarManager;
            this.m_helpProviderDialog.SetShowHelp(this.barDockControlTop, ((bool)(resources.GetObject("barDockControlTop.ShowHelp"))));
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Manager = this.m_itemNumberingBarManager;
            this.m_helpProviderDialog.SetShowHelp(this.barDockControlBottom, ((bool)(resources.GetObject("barDockControlBottom.ShowHelp"))));
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Manager = this.m_itemNumberingBarManager;
            this.m_helpProviderDialog.SetShowHelp(this.barDockControlLeft, ((bool)(resources.GetObject("barDockControlLeft.ShowHelp"))));
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Manager = this.m_itemNumberingBarManager;
            this.m_helpProviderDialog.SetShowHelp(this.barDockControlRight, ((bool)(resources.GetObject("barDockControlRight.ShowHelp"))));
            // 
            // m_buttonFind
            // 
            resources.ApplyResources(this.m_buttonFind, "m_buttonFind");
            this.m_buttonFind.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("m_buttonFind.Appearance.Font")));
            this.m_buttonFind.Name = "m_buttonFind";
            this.m_helpProviderDialog.SetShowHelp(this.m_buttonFind, ((bool)(resources.GetObject("m_buttonFind.ShowHelp"))));
            this.m_buttonFind.Click += new System.EventHandler(this.m_buttonFind_Click);
            // 
            // m_buttonRemove
            // 
            resources.ApplyResources(this.m_buttonRemove, "m_buttonRemove");
            this.m_buttonRemove.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("m_buttonRemove.Appearance.Font")));
            this.m_buttonRemove.Name = "m_buttonRemove";
            this.m_helpProviderDialog.SetShowHelp(this.m_buttonRemove, ((bool)(resources.GetObject("m_buttonRemove.ShowHelp"))));
            this.m_buttonRemove.Click += new System.EventHandler(this.m_buttonRemove_Click);
            // 
            // ChangeItemNumberForm
            // 
            this.AcceptButton = this.m_buttonOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.m_buttonCancelAssign;
            this.Controls.Add(this.m_buttonRemove);
            this.Controls.Add(this.m_buttonFind);
            this.Controls.Add(this.m_buttonPrecheck);
            this.Controls.Add(this.m_buttonCancelAssign);
            this.Controls.Add(this.m_buttonOK);
            this.Controls.Add(this.m_buttonHelpAssign);
            this.Controls.Add(this.m_labelAssignItemNumbers);
            this.Controls.Add(this.m_itemNumberingGridControl);
            this.Controls.Add(this.m_comboBoxActiveScheme);
            this.Controls.Add(this.m_labelSelectScheme);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.HelpKeyword = "ID_psedititemnumberref.htm";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "ChangeItemNumberForm";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.ChangeItemNumberForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ChangeItemNumberForm_FormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ChangeItemNumberForm_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.m_comboBoxActiveScheme.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_itemNumberingGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_itemNumberingGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_itemNumberingPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_itemNumberingBarManager)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Tells if we use property mapping.
        /// </summary>
        private bool UsePropertyMapping
        {
            // True exactly when the selected combo entry is not a scheme, which happens for the
            // Edit-only property-mapping entry.
            get
            {
                return m_selectedNumberingScheme == null;
            }
        }

		/// <summary>
		/// Populates the numbering grid with data.
		/// </summary>
        private void PopulateGrid()
        {
            // Rebuilds the whole DataTable and column set for the current scheme. The flag is
            // raised for the duration so SelectionChanged skips UpdateButtons.
            m_bPopulating = true;

            // Add the needed columns
            DataTable gridTable = new DataTable();
            DataColumn gridColumn = null;
            DataRow gridRow = null;

            // Add the dummy invisible column
            gridColumn = new DataColumn(m_ItemMasterIdColumn, typeof(Int64));
            gridTable.Columns.Add(gridColumn);

            // Add the name field
            gridColumn = new DataColumn(m_NameColumn, typeof(string));
            gridColumn.Caption = Resource.IDS_CHANGEITEMNUMBERFORM_NAME_COLUMN;
            gridTable.Columns.Add(gridColumn);

            // Add the OldItemNumber field
            gridColumn = new DataColumn(m_OldItemNumberColumn, typeof(string));
            gridColumn.Caption = Resource.IDS_CHANGEITEMNUMBERFORM_OLDITEMNUMBER_COLUMN;
            gridTable.Columns.Add(gridColumn);

            // Add the ItemNumber field
            gridColumn = new DataColumn(m_ItemNumberColumn, typeof(string));
            gridColumn.Caption = ItemNumberColumn;
            gridTable.Columns.Add(gridColumn);

            // Add the dynamic columns
            ItemNumberInfo itemNumberInfo = m_itemNumberInfoCollection[m_items[0].MasterId];
            foreach (FieldDescription fieldIter in itemNumberInfo.Fields)
            {
                // Don't put the Delimiter field in the grid, because it's not editable anyway.
                if (fieldIter.Type == typeof(DelimiterField))
                {
                    // Delimiter fields are skipped here and in the rows, but they keep their
                    // places in the Fields list, which UpdateItemNumbers counts by position.
                    continue;
                }

                // If two fields share a name, the earlier column is dropped and a new one is added
                // at the end, so the grid keeps one column for that name.
                if (gridTable.Columns.Contains(fieldIter.Name))
                {
                    gridTable.Columns.Remove(fieldIter.Name);
                }

                gridColumn = new DataColumn(fieldIter.Name, typeof(string));
                gridTable.Columns.Add(gridColumn);
            }

            // Add the ReplaceWith field
            gridColumn = new DataColumn(m_ReplaceWithColumn, typeof(string));
            gridColumn.Caption = Resource.IDS_CHANGEITEMNUMBERFORM_REPLACEWITH_COLUMN;
            gridTable.Columns.Add(gridColumn);

            // Populate the grid
            foreach (ItemNumberInfo itemNumberInfoIter in m_itemNumberInfoCollection.Values)
            {
                gridRow = gridTable.NewRow();
                // The master id ties the row back to its ItemNumberInfo. GetItemNumberInfo and
                // GetRowsByState depend on it.
                gridRow[m_ItemMasterIdColumn] = itemNumberInfoIter.ItemMasterId;
                gridRow[m_OldItemNumberColumn] = itemNumberInfoIter.OldItemNumber;
                gridRow[m_NameColumn] = itemNumberInfoIter.Name;
                // The Item Number column shows the info's Preview. UpdateField and
                // UpdateItemNumbers refresh it later.
                gridRow[m_ItemNumberColumn] = itemNumberInfoIter.Preview;
                foreach (FieldDescription fieldIter in itemNumberInfoIter.Fields)
                {
                    if (fieldIter.Type == typeof(DelimiterField))
                    {
                        continue;
                    }
                    gridRow[fieldIter.Name] = fieldIter.Value;
                }
                gridRow[m_ReplaceWithColumn] = itemNumberInfoIter.ReplaceWithItem;
                gridTable.Rows.Add(gridRow);
            }

            // Detaching the old source and clearing the columns first lets PopulateColumns create
            // exactly the columns of the new table. Different schemes have different field
            // columns.
            m_itemNumberingGridControl.DataSource = null;
            m_itemNumberingGridView.Columns.Clear();
            m_itemNumberingGridControl.DataSource = gridTable;
            m_itemNumberingGridView.PopulateColumns();

            // Make the columns look as expected
            GridColumnCollection columns = m_itemNumberingGridView.Columns;

            // In property mapping all auto generated fields could no be used directly
            // and as no schema column are mapped all would be only auto-generated.
            if (UsePropertyMapping)
            {
                // Under property mapping every scheme field column is hidden, because those fields
                // cannot be used directly. A VisibleIndex of -1 hides a column without removing
                // it.
                foreach (var field in itemNumberInfo.Fields)
                {
                    columns[field.Name].VisibleIndex = -1;
                }
            }

            // Item MasterId
            SetColumnEditable(columns[m_ItemMasterIdColumn], false);
            columns[m_ItemMasterIdColumn].OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            columns[m_ItemMasterIdColumn].VisibleIndex = -1;

            // OldItemNumber
            SetColumnEditable(columns[m_OldItemNumberColumn], false);
            columns[m_OldItemNumberColumn].OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            AdjustColumnWidth(columns[m_OldItemNumberColumn]);

            // Item Name
            GridColumn nameColumn = columns[m_NameColumn];
            if (nameColumn != null)
            {
                SetColumnEditable(nameColumn, false);
                ((GridColumn)nameColumn).OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
                AdjustColumnWidth(nameColumn);

                // Hide for object create and edit operations
                if (IsEdit || IsCreate)
                {
                    nameColumn.VisibleIndex = -1;
                }
            }

            // NO old item number help for object create and assign operations
            if (IsAssign || IsCreate)
            {
                columns[m_OldItemNumberColumn].VisibleIndex = -1;
            }

            // Item Number
            SetColumnEditable(columns[m_ItemNumberColumn], false);
            columns[m_ItemNumberColumn].OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            AdjustColumnWidth(columns[m_ItemNumberColumn]);

            // Dynamic columns
            foreach (FieldDescription fieldIter in itemNumberInfo.Fields)
            {
                // These field types are filled by the scheme and not typed by the user, so their
                // columns are read-only and unfocusable.
                if (fieldIter.Type == typeof(AutogeneratedField) ||
                    fieldIter.Type == typeof(ComplexField) ||
                    fieldIter.Type == typeof(FixedTextField) ||
                    fieldIter.Type == typeof(WorkgroupLabelField))
                {
                    SetColumnEditable(columns[fieldIter.Name], false);
                    AdjustColumnWidth(columns[fieldIter.Name]);
                }
                else if (fieldIter.Type == typeof(FreeTextField))
                {
                    // MaxLength comes from the field, so typing or pasting cannot exceed the
                    // scheme's length. The empty ContextMenu replaces the editor's own menu,
                    // leaving right-click to MouseUpHandler's popup. Leave writes the value back
                    // to the item's info.
                    RepositoryItemTextEdit freeTextEditor = new RepositoryItemTextEdit();
                    freeTextEditor.MaxLength = fieldIter.MaxLength;
                    freeTextEditor.Leave += new EventHandler(freeTextEditor_Leave);
                    freeTextEditor.ContextMenu = new ContextMenu();
                    freeTextEditor.MouseUp += new MouseEventHandler(freeTextEditor_MouseUp);
                    freeTextEditor.KeyPress += new KeyPressEventHandler(freeTextEditor_KeyPress);
                    freeTextEditor.KeyDown += new KeyEventHandler(freeTextEditor_KeyDown);
                    m_itemNumberingGridControl.RepositoryItems.Add(freeTextEditor);
                    columns[fieldIter.Name].ColumnEdit = freeTextEditor;
                    SetColumnEditable(columns[fieldIter.Name], true);
                    AdjustColumnWidth(columns[fieldIter.Name]);
                }
                else if (fieldIter.Type == typeof(PredefinedListField))
                {
                    // Entries are the code words' display strings. Text entry is disabled, so only
                    // listed entries can be chosen, and GetCode later turns the chosen entry back
                    // into its code.
                    RepositoryItemComboBox listEditor = new RepositoryItemComboBox();
                    foreach (CodeWord cwIter in fieldIter.CodeList)
                    {
                        listEditor.Items.Add(cwIter.ToString());
                    }
                    listEditor.TextEditStyle = TextEditStyles.DisableTextEditor;
                    listEditor.SelectedIndexChanged += new EventHandler(predefinedListEditor_SelectedIndexChanged);
                    listEditor.ContextMenu = new ContextMenu();
                    m_itemNumberingGridControl.RepositoryItems.Add(listEditor);
                    columns[fieldIter.Name].ColumnEdit = listEditor;
                    SetColumnEditable(columns[fieldIter.Name], true);
                    AdjustColumnWidth(columns[fieldIter.Name]);
                }
            }

            // Replace with
            if (IsAssign)
            {
                // The editor's default button is turned into the Close kind, which the click
                // handler treats as Replace (search for an item). The inserted Right-kind button
                // at index 1 is Remove, matching the button indexes used in ShownEditor and
                // CustomDrawCell.
                RepositoryItemButtonEdit replaceWithEditor = new RepositoryItemButtonEdit();
                replaceWithEditor.Buttons[0].Kind = ButtonPredefines.Close;
					replaceWithEditor.ButtonClick += new ButtonPressedEventHandler(replaceWithOrRemoveButton_ButtonClick);
                var replaceButton = new EditorButton();
                replaceButton.Kind = ButtonPredefines.Right;
                replaceButton.ToolTip = Resource.IDS_ITEM_NUMBERING_REPLACE_REMOVE_TOOLTIP;
                replaceWithEditor.Buttons.Insert(1, replaceButton);

                // Read-only keeps users from typing an item name. ShowAlways keeps the buttons
                // visible and clickable on every row, not only in the focused cell.
                columns[m_ReplaceWithColumn].OptionsColumn.ReadOnly = true;
                columns[m_ReplaceWithColumn].ColumnEdit = replaceWithEditor;
                columns[m_ReplaceWithColumn].ShowButtonMode = ShowButtonModeEnum.ShowAlways;
                columns[m_ReplaceWithColumn].OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
                AdjustColumnWidth(columns[m_ReplaceWithColumn]);
            }
            else
            {
                columns[m_ReplaceWithColumn].VisibleIndex = -1;
            }

            // Cleared only at the end, so any SelectionChanged raised while columns and data were
            // swapped is ignored.
            m_bPopulating = false;
        }

        /// <summary>
        /// Leaving the editor is the point where a typed free-text value is written to the focused
        /// row's ItemNumberInfo.
        /// </summary>
        private void freeTextEditor_Leave(object sender, EventArgs e)
        {
            TextEdit freeTextEditor = sender as TextEdit;
            string newValue = freeTextEditor.EditValue as string;
            FieldValueChanged(newValue);
        }

		/// <summary>
		/// Executes when Replace or Remove buttons are clicked.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event arguments.</param>
        private void replaceWithOrRemoveButton_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The Close-kind button is Replace and the Right-kind button is Remove. In the Replace
            // case, cancelling the search returns null, and that null is also passed to
            // SetReplaceWithItem, which clears any earlier replacement on the row.
            int rowHandle = m_itemNumberingGridView.FocusedRowHandle;

            bool bReplaceButton = e.Button.Kind == ButtonPredefines.Close;
            if (bReplaceButton && !CanReplace(rowHandle)) {
                m_itemNumberingGridView.HideEditor();
                return;
            }

            // For Remove, the item is null, so SetReplaceWithItem clears the row's replacement.
            ItemRevision item = bReplaceButton ? SearchForItem() : null;
            SetReplaceWithItem(rowHandle, item);

            if (e.Button.Kind == ButtonPredefines.Right)
            {
                // Disable the Remove button until it's been put to the Cancel state.
                e.Button.Enabled = false;
            }
            // After a successful replacement, the open editor's Remove button is enabled at once,
            // without waiting for a redraw.
            if (item != null)
            {
                //change button State
                ButtonEdit focusedEditor = m_itemNumberingGridView.ActiveEditor as ButtonEdit;
                if (focusedEditor != null)
                {
                    focusedEditor.Properties.Buttons[1].Enabled = true;
                }
            }
        }

        /// <summary>
        /// Sorting, editing and focus all follow the one flag. Callers that want a read-only but
        /// sortable column set AllowSort again afterwards.
        /// </summary>
        private void SetColumnEditable(GridColumn column, bool bEditable)
        {
            column.OptionsColumn.AllowSort = bEditable ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
            column.OptionsColumn.AllowEdit = bEditable;
            if (column.ColumnEdit != null)
            {
                column.ColumnEdit.ReadOnly = !bEditable;
            }
            column.OptionsColumn.AllowFocus = bEditable;
        }

        /// <summary>
        /// Omits a predefined code name from the grid value.
        /// </summary>
        /// <param name="codeDes">This grid based value.</param>
        private string GetCode(string codeDes)
        {
            // Null stays null, and text without the separator is returned as it is. Otherwise only
            // the part before the first " - " is kept, so "AB - Assembly" becomes "AB".
            if (codeDes == null)
            {
                return null;
            }
            if (codeDes.IndexOf(" - ") == -1)
            {
                return codeDes;
            }
            return codeDes.Substring(0, codeDes.IndexOf(" - "));
        }

		/// <summary>
		/// Gets rows by state.
		/// </summary>
		/// <param name="state">Item number generation state.</param>
		/// <returns>Grid's row index.</returns>
        private int[] GetRowsByState(ItemNumberGenerationState state)
        {
            // Looks at every grid row, maps it to its info through the hidden master id, and
            // returns the row handles whose info is in the given state. An empty grid gives an
            // empty array.
            List<int> rowIndexes = new List<int>();
            for (int iRow = 0; iRow < m_itemNumberingGridView.RowCount; iRow++)
            {
                DataRowView dataRowView = m_itemNumberingGridView.GetRow(iRow) as DataRowView;
                long itemMasterId = (long)(dataRowView.Row[m_ItemMasterIdColumn]);

                ItemNumberInfo itemNumberInfo = m_itemNumberInfoCollection[itemMasterId];
                if (itemNumberInfo.ItemNumberGenerationState == state)
                {
                    rowIndexes.Add(iRow);
                }
            }

            return rowIndexes.ToArray();
        }

		/// <summary>
		/// Gets item number info for the grid row.
		/// </summary>
		/// <param name="rowHandle">Grid's row index.</param>
		/// <returns>Item number info.</returns>
        private ItemNumberInfo GetItemNumberInfo(int rowHandle)
        {
            // The row's hidden master-id cell selects the info in the current scheme's dictionary.
            DataRowView dataRowView = m_itemNumberingGridView.GetRow(rowHandle) as DataRowView;
            long masterId = (long)(dataRowView.Row[m_ItemMasterIdColumn]);
            return m_itemNumberInfoCollection[masterId];
        }

        /// <summary>
        /// Generates item numbers for the valid rows. Returns false if errors or restrictions were found.
        /// </summary>
        private bool UpdateItemNumbers()
        {
            // Only rows in the Valid state are sent for numbers. With none, the method returns
            // true, so OK still goes on to commit rows that were already checked.
            int[] preCheckIndexes = GetRowsByState(ItemNumberGenerationState.Valid);
            if (preCheckIndexes == null || preCheckIndexes.Length == 0)
            {
                return true;
            }

            // Under property mapping the request carries scheme id -1, and GenerateNumbers
            // receives a null scheme.
            long schemeId = UsePropertyMapping ? -1 : m_selectedNumberingScheme.SchemeID;

            List<ItemNumberRequest> numberRequests = new List<ItemNumberRequest>(preCheckIndexes.Length);

            // Make up a number request
            for (int i = 0; i < preCheckIndexes.Length; i++)
            {
                ItemNumberInfo itemNumberInfo = GetItemNumberInfo(preCheckIndexes[i]);
                // Don't create a new item number for items that we've replaced
                if (itemNumberInfo.ReplaceWithItem == null)
                {
                    ItemNumberRequest numberRequest = new ItemNumberRequest(schemeId, itemNumberInfo.ItemMasterId);
                    // Inputs are numbered by position in the full Fields list, delimiters and
                    // fixed parts included. For fields [FixedText, Delimiter, FreeText], the one
                    // input sent has index 2.
                    for (int j = 0; j < itemNumberInfo.Fields.Count; j++)
                    {
                        if (itemNumberInfo.Fields[j].Type == typeof(FreeTextField) || itemNumberInfo.Fields[j].Type == typeof(PredefinedListField))
                        {
                            numberRequest.SchemeInputs.Add(new InputElement(j, itemNumberInfo.Fields[j].Value));
                        }
                    }
                    numberRequests.Add(numberRequest);
                }
            }

            List<NumberRecord> itemNumberRecords = null;
            List<ProductRestriction> productRestrictions = null;

            if (numberRequests.Count > 0)
            {
                var nsContext = NumberSchemeContextManager.Instance.GetDefaultContext(GetType());
                // The restrictions are read from the request objects after generation. If reading
                // them throws, productRestrictions stays null and no restriction is reported.
                itemNumberRecords = nsContext.GenerateNumbers(m_selectedNumberingScheme, numberRequests.Cast<NumberRequest>().ToList());

                try
                {
                    productRestrictions = numberRequests.Select(req => req.Restriction).Where(restriction => restriction != null).ToList();
                }
                catch (Exception)
                {
                }
            }

            // This runs whether or not numbers were generated, so field errors are marked even
            // when every valid row was replaced.
            bool bHasErrors = HandleErrorsAndRestrictions(productRestrictions);

            Dictionary<long, NumberRecord> numberDictionary = new Dictionary<long, NumberRecord>();
            if (itemNumberRecords != null)
            {
                foreach (NumberRecord numberRecord in itemNumberRecords)
                {
                    // Records are matched back to rows by master id. A row with no returned record
                    // keeps its state and preview.
                    numberDictionary.Add(numberRecord.MasterId, numberRecord);
                }
            }

            for (int iRow = 0; iRow < preCheckIndexes.Length; iRow++)
            {
                ItemNumberInfo itemNumberInfo = GetItemNumberInfo(preCheckIndexes[iRow]);
                if (itemNumberInfo.ReplaceWithItem == null && numberDictionary.ContainsKey(itemNumberInfo.ItemMasterId))
                {
                    // Update the object
                    itemNumberInfo.ItemNumberGenerationState = ItemNumberGenerationState.NumberChecked;
                    // Matched rows move to NumberChecked even when errors were reported for other
                    // rows, so CommitItemNumbers or a rollback will pick them up.
                    itemNumberInfo.NewItemNumber = numberDictionary[itemNumberInfo.ItemMasterId].Number;

                    // Update the number grid view.
                    m_itemNumberingGridView.SetRowCellValue(preCheckIndexes[iRow], m_itemNumberingGridView.Columns[m_ItemNumberColumn], itemNumberInfo.Preview);
                }
            }

            // False when any row had field errors or a restriction. OK then stops before
            // committing.
            return !bHasErrors;
        }

        /// <summary>
        /// Replaces items with their chosen replacements.
        /// </summary>
        private bool ReassignItems()
        {
            // Builds two parallel lists, the replaced revisions and their targets, in m_items
            // order. Both stay null when no row has a replacement, and then the method returns
            // true without calling the service.
            List<ItemRevision> itemsToReplace = null;
            List<ItemRevision> replaceTargets = null;

            // Make up the parameters to call ItemServices.ReassignComponentsToItems
            foreach (var iter in m_items)
            {
                if (m_itemNumberInfoCollection[iter.MasterId].ReplaceWithItem != null)
                {
                    if (itemsToReplace == null && replaceTargets == null)
                    {
                        itemsToReplace = new List<ItemRevision>();
                        replaceTargets = new List<ItemRevision>();
                    }
                    itemsToReplace.Add(m_itemNumberInfoCollection[iter.MasterId].ItemRevision);
                    replaceTargets.Add(m_itemNumberInfoCollection[iter.MasterId].ReplaceWithItem);
                }
            }

            if (itemsToReplace != null && replaceTargets != null)
            {
                try
                {
                    // The service takes the iteration ids of both lists, position by position.
                    // Failure is reported through ItemRestrictionUtility and returns false, which
                    // leaves OK without closing.
                    List<ItemRevision> updatedItems = ItemServices.Instance.ReassignComponentsToItems(ConnectionManager.Instance.Connection, itemsToReplace.Select(itemIter=>itemIter.IterationID), replaceTargets.Select(itemIter=>itemIter.IterationID));
                    if (updatedItems != null && updatedItems.Count > 0 && itemsToReplace.Count == replaceTargets.Count)
                    {
                        // Map items to their replacements, because we can have multiple occurrences
                        // of the same item and they can potentially be replaced with different items.
                        m_itemsReassigned = new Dictionary<ItemRevision, ItemRevision>();
                        for (int i = 0; i < itemsToReplace.Count; i++)
                        {
                            // Each replaced revision is paired with the returned revision that has
                            // its target's master id. If no returned revision matches, that
                            // replaced revision is left out of the map.
                            ItemRevision item2 = updatedItems.Find(t => t.MasterId == replaceTargets[i].MasterId);
                            if (item2 != null)
                            {
                                m_itemsReassigned.Add(itemsToReplace[i], item2);
                            }
                        }

                        if (m_itemsToUpdate == null)
                        {
                            m_itemsToUpdate = new List<ItemRevision>();
                        }
                        // Every revision the service returned is handed to the caller as an item
                        // to update, including ones that are not in the map.
                        m_itemsToUpdate.AddRange(updatedItems);
                    }
                }
                catch (Exception ex)
                {
                    ItemRestrictionUtility.HandleException(ex, (long)(ItemRestrictionUtility.ApplicationExceptionCode.ItemNumberDoesNotExistOrHasBeenUsed));
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Updates item numbers.
        /// </summary>
        private bool CommitItemNumbers()
        {
            // Commits the numbers of rows in the NumberChecked state whose item is not being
            // replaced. With no such rows, it returns true and changes nothing.
            int[] checkedIndexes = GetRowsByState(ItemNumberGenerationState.NumberChecked);
            if (checkedIndexes.Length > 0)
            {
                List<ItemRevision> itemsToUpdate = null;
                List<NumberRecord> itemNumberRecords = new List<NumberRecord>(checkedIndexes.Length);
                for (int iRow = 0; iRow < checkedIndexes.Length; iRow++)
                {
                    ItemNumberInfo itemNumberInfo = GetItemNumberInfo(checkedIndexes[iRow]);
                    // Ignore items with proxies
                    if (itemNumberInfo.ReplaceWithItem == null)
                    {
                        // Setup an item number commit request
                        itemNumberRecords.Add(new NumberRecord(itemNumberInfo.NewItemNumber, itemNumberInfo.ItemMasterId));

                        if (itemsToUpdate == null)
                        {
                            itemsToUpdate = new List<ItemRevision>();
                        }
                        // The revisions are renamed and given the scheme id before the service
                        // call. A failing commit returns false with these in-memory changes
                        // already made.
                        itemNumberInfo.ItemRevision.Name = itemNumberInfo.NewItemNumber;
                        itemNumberInfo.ItemRevision.NumberingSchemeId = SelectedNumberingSchemeId;
                        itemsToUpdate.Add(itemNumberInfo.ItemRevision);
                    }
                }

                try
                {
                    // Commit the item numbers; this implicitly makes sure the number
                    // can no longer be referenced (if using numbering server).
                    ItemServices.Instance.CommitItemNumbers(ExplorerApp.Application.GetVdfConnection(), itemNumberRecords);
                }
                catch (Exception ex)
                {
                    // Failure is shown through ItemRestrictionUtility and reported as false, so OK
                    // stops before reassigning.
                    ItemRestrictionUtility.HandleException(ex, (long)(ItemRestrictionUtility.ApplicationExceptionCode.ItemNumberDoesNotExistOrHasBeenUsed));
                    return false;
                }

                // itemsToUpdate stays null when every checked row was replaced, leaving
                // m_itemsToUpdate untouched.
                if (itemsToUpdate != null)
                {
                    if (m_itemsToUpdate == null)
                    {
                        m_itemsToUpdate = new List<ItemRevision>(itemsToUpdate);
                    }
                    else
                    {
                        m_itemsToUpdate.AddRange(itemsToUpdate);
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Deletes item numbers.
        /// </summary>
        /// <param name="items">Items to delete.</param>
        private void DeleteUnusedItemNumbers(List<ItemRevision> items)
        {
            // We only want this function to be called when users press Cancel button
            if (IsEdit || items == null || items.Count == 0)
            {
                return;
            }

            try
            {
                ItemServices.Instance.DeleteItemIterations(ExplorerApp.Application.GetVdfConnection(), items);
            }
            catch (Exception ex)
            {
                Library.ShowError(ex, null);
            }
        }

        /// <summary>
        /// Appends every removed revision and the revision of each remaining row that has a
        /// replacement, so both kinds can be deleted together.
        /// </summary>
        private void CollectRemovedAndReplacedItems(ref List<ItemRevision> items)
        {
            if (m_itemsRemoved != null && m_itemsRemoved.Count > 0)
            {
                items.AddRange(m_itemsRemoved);
            }

            for (int i = 0; i < m_itemNumberingGridView.RowCount; i++)
            {
                ItemNumberInfo itemNumberInfo = GetItemNumberInfo(i);
                if (itemNumberInfo.ReplaceWithItem != null)
                {
                    items.Add(itemNumberInfo.ItemRevision);
                }
            }
        }

        /// <summary>
        /// Runs from FormClosing after OK was pressed. A Cancel result skips it. Otherwise removed
        /// and replaced iterations are deleted, unless the dialog is in Edit mode.
        /// </summary>
        private void RollbackRemovedAndReplacedItems()
        {
            if(DialogResult == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }

            List<ItemRevision> itemsToBeDeleted = new List<ItemRevision>();

            //Remove Items
            CollectRemovedAndReplacedItems(ref itemsToBeDeleted);

            if(itemsToBeDeleted.Count > 0)
            {
                DeleteUnusedItemNumbers(itemsToBeDeleted.ToList());
            }
        }

        /// <summary>
        /// Deletes the iterations of rows with checked numbers plus removed and replaced ones.
        /// Cancel calls it for every non-OK close, and DeleteUnusedItemNumbers skips the deletion
        /// in Edit mode.
        /// </summary>
        private void RollbackItemNumbers()
        {
            List<ItemRevision> checkedItems = new List<ItemRevision>();

            int[] checkedIndexes = GetRowsByState(ItemNumberGenerationState.NumberChecked);
            if (checkedIndexes != null && checkedIndexes.Length > 0)
            {
                for (int i = 0; i < checkedIndexes.Length; i++)
                {
                    checkedItems.Add(GetItemNumberInfo(checkedIndexes[i]).ItemRevision);
                }
            }

            //Remove Items
            CollectRemovedAndReplacedItems(ref checkedItems);

            if (checkedItems.Count > 0)
            {
                DeleteUnusedItemNumbers(checkedItems.ToList());
            }
        }

        /// <summary>
        /// -1 stands for property mapping, both in number requests and as the cache key.
        /// </summary>
        private long SelectedNumberingSchemeId
        {
            get
            {
                if (m_selectedNumberingScheme == null)
                {
                    return -1;
                }

                return m_selectedNumberingScheme.SchemeID;
            }
        }

        /// <summary>
        /// The only place the grid is rebuilt. A scheme seen before reuses its cached dictionary,
        /// with that scheme's own field values, states and replacements. A new scheme gets fresh
        /// infos, which carry over only the Replace With choices of the scheme shown before it.
        /// </summary>
        private void m_comboBoxActiveScheme_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_selectedNumberingScheme = m_comboBoxActiveScheme.SelectedItem as INumberingScheme;

            long schemeId = SelectedNumberingSchemeId;
            if (!m_itemNumberInfoCache.ContainsKey(schemeId))
            {
                Dictionary<long, ItemNumberInfo> itemNumberInfoCollection = new Dictionary<long, ItemNumberInfo>();

                foreach (ItemRevision itemRevisionIter in m_items)
                {
                    // If a master id appears twice in m_items, the later revision replaces the
                    // earlier one, so the grid shows one row per master id.
                    if (itemNumberInfoCollection.ContainsKey(itemRevisionIter.MasterId))
                    {
                        itemNumberInfoCollection.Remove(itemRevisionIter.MasterId);
                    }

                    ItemNumberInfo itemNumberInfo = new ItemNumberInfo(itemRevisionIter, m_selectedNumberingScheme);
                    if (m_itemNumberInfoCollection != null && m_itemNumberInfoCollection.ContainsKey(itemRevisionIter.MasterId))
                    {
                        itemNumberInfo.ReplaceWithItem = m_itemNumberInfoCollection[itemRevisionIter.MasterId].ReplaceWithItem;
                    }
                    itemNumberInfoCollection.Add(itemRevisionIter.MasterId, itemNumberInfo);
                }

                // In assign mode the item names are built once and then restored from the cached list
                if (IsAssign)
                {
                    // Names are built once, from the first scheme's collection, through a single
                    // BuildItemNames call. Later schemes copy them from m_itemNames, so each key
                    // there must still exist in the new collection.
                    if (m_itemNames == null)
                    {
                        m_itemNames = new Dictionary<long, string>();
                        ItemNumberInfo.BuildItemNames(ConnectionManager.Instance.Connection, itemNumberInfoCollection.Values.ToList());
                        foreach (var info in itemNumberInfoCollection)
                        {
                            m_itemNames[info.Key] = info.Value.Name;
                        }
                    }

                    foreach (var info in m_itemNames)
                    {
                        itemNumberInfoCollection[info.Key].Name = info.Value;
                    }
                }

                // The new dictionary is both cached and made current, so later edits persist if
                // the user switches schemes and back.
                m_itemNumberInfoCache.Add(schemeId, itemNumberInfoCollection);
                m_itemNumberInfoCollection = itemNumberInfoCollection;
            }
            else
            {
                m_itemNumberInfoCollection = m_itemNumberInfoCache[schemeId];
            }

            // The table is rebuilt first, then the buttons, so OK reflects the rows of the new
            // table.
            PopulateGrid();          
            UpdateButtons();
        }

		/// <summary>
		/// Update the selected cell.
		/// </summary>
		/// <param name="rowHandle">Grid's row index.</param>
		/// <param name="column">Grid's column object.</param>
		/// <param name="value">Value to set.</param>
        private void UpdateField(int rowHandle, GridColumn column, object value)
        {
            // Resets the row to Undefined, stores the new value, and lets the info update its
            // state. It then writes the new preview and value to the grid and re-marks errors.
            // HandleErrors checks fields only if the state is still Undefined after UpdateState.
            string newValue = value as string;
            ItemNumberInfo itemNumberInfo = GetItemNumberInfo(rowHandle);
            itemNumberInfo.ItemNumberGenerationState = ItemNumberGenerationState.Undefined;
            itemNumberInfo.GetField(column.FieldName).Value = newValue;
            itemNumberInfo.UpdateState();

            // Update the grid
            m_itemNumberingGridView.SetRowCellValue(rowHandle, m_itemNumberingGridView.Columns[m_ItemNumberColumn], itemNumberInfo.Preview);
            m_itemNumberingGridView.SetRowCellValue(rowHandle, m_itemNumberingGridView.Columns[column.FieldName], newValue);

            DataRow dataRow = m_itemNumberingGridView.GetDataRow(rowHandle);
            // Old errors are cleared first, so a corrected value removes its error mark.
            dataRow.ClearErrors();
            HandleErrors(itemNumberInfo, dataRow);
        }

        private void FieldValueChanged(string newValue)
        {
            // Acts on the focused cell, which is the cell whose editor raised the event.
            GridColumn column = m_itemNumberingGridView.FocusedColumn;
            int rowHandle = m_itemNumberingGridView.FocusedRowHandle;
            UpdateField(rowHandle, column, newValue);
        }

        private void predefinedListEditor_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBoxEdit predefinedlistEditor = sender as ComboBoxEdit;
            // The list shows code-and-description text, and only the code part is stored as the
            // field value.
            string newValue = GetCode(predefinedlistEditor.EditValue as string);
            FieldValueChanged(newValue);
        }

		/// <summary>
		/// Gets if the form can't be closed without an action. Setting it to ture preventts
		/// the form from closing.
		/// </summary>
		private bool CancelClose
		{
			// UserCancel clears it first and sets it only when the user declines to close.
			// FormClosing then cancels the close.
			get;
			set;
		}

		/// <summary>
		/// Closes the form.
		/// </summary>
		/// <param name="rslt">Form's dialog result.</param>
        private void Cancel(DialogResult rslt = DialogResult.Cancel)
        {
            // DialogResult is set before the rollback and Close, so the nested FormClosing and the
            // caller both see it. The closing flag lets that Close pass without asking again.
            DialogResult = rslt;
            // Deletes the checked, removed and replaced iterations before closing, unless the
            // dialog is in Edit mode.
            RollbackItemNumbers();
            m_bClosing = true;
            Close();
        }

        private bool ContainsRootNodesThatContainChildren()
        {
            // False when no ItemsAndFiles is set or it has no such root nodes. Otherwise it is
            // true as soon as any row's iteration id is among them.
            if (ItemsAndFiles != null && ItemsAndFiles.GetRootNodesThatContainChildren().Count > 0)
            {
                int i = 0;
                while(i < m_itemNumberingGridView.RowCount)
                {
                    ItemNumberInfo itemNumberInfo = GetItemNumberInfo(i);
                    if (ItemsAndFiles.GetRootNodesThatContainChildren().Contains(itemNumberInfo.ItemRevision.IterationID))
                    {
                        return true;
                    }
                    i++;
                }
            }
            return false;
        }

		/// <summary>
		/// Handles user cancel action.
		/// </summary>
        private void UserCancel()
        {
            // The response chosen here becomes the dialog's result. It is Cancel outside Assign
            // mode, Yes when the user confirms leaving roots without numbers, and OK when no roots
            // are involved.
            CancelClose = false;
            DialogResult userResponse = DialogResult.Cancel;
            if (IsAssign)
            {
                // Check if the items are being checked in, and any of them is root and contains no item numbers.
                if (ContainsRootNodesThatContainChildren())
                {
                    userResponse = Library.ShowMessage(Resource.IDS_NUMBERING_CANCEL_TOPLEVELREQUIRESNUMBER, Text, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.YesNo);
                    // No keeps the dialog open. Any other answer goes on to close with that answer
                    // as the DialogResult.
                    if (userResponse == DialogResult.No)
                    {
                        // We must take a cancel as a negative response for the Yes/No dialog
                        CancelClose = true;
                        return;
                    }
                }
                else
                {
                    // Without affected roots, every row's revision is queued as removed and the
                    // dialog closes with OK. The caller then sees all items in ItemsRemoved, and
                    // RollbackItemNumbers deletes them.
                    if (m_itemsRemoved == null)
                    {
                        m_itemsRemoved = new List<ItemRevision>();
                    }
                    // This will be handled in Cancel(), since it calls RollbackItemNumbers,and that will delete
                    // these items
                    for (int i = 0; i < m_itemNumberingGridView.RowCount; i++)
                    {
                        ItemNumberInfo itemNumberInfo = GetItemNumberInfo(i);
                        m_itemsRemoved.Add(itemNumberInfo.ItemRevision);
                    }
                    userResponse = DialogResult.OK;
                }
            }
            Cancel(userResponse);
        }

		/// <summary>
		/// Updates button enable state.
		/// </summary>
        private void SetBarButtonStatus()
        {
            // All three start disabled and stay so with no selected row. An unreadable clipboard
            // is treated as empty, which leaves Paste disabled.
            m_cutBarButtonItem.Enabled = false;
            m_copyBarButtonItem.Enabled = false;
            m_pasteBarButtonItem.Enabled = false;

            int[] selectedRows = m_itemNumberingGridView.GetSelectedRows();
            if (selectedRows == null || selectedRows.Count() == 0)
            {
                // Nothing's selected
                return;
            }

            //get clipboard text 
            string text = string.Empty;
            try
            {
                text = System.Windows.Forms.Clipboard.GetText();
            }
            catch (Exception)
            {
            }
            bool clipboardIsEmpty = (text == null || string.IsNullOrEmpty(text));

            //Are we in an editor state on a cell?
            if (m_itemNumberingGridView.IsEditing)
            {
                // While an editor is open, Paste needs clipboard text, and Cut and Copy need
                // selected text in the editor.
                TextEdit textEditor = m_itemNumberingGridView.ActiveEditor as TextEdit;
                if (textEditor != null)
                {
                    //Check to see if any text is selected
                    if (!clipboardIsEmpty)
                    {
                        m_pasteBarButtonItem.Enabled = true;
                    }

                    if (textEditor.SelectionLength != 0)
                    {
                        m_cutBarButtonItem.Enabled = true;
                        m_copyBarButtonItem.Enabled = true;
                    }
                }
            }
            else
            {
                // Not in the editing state.  We can always copy.  And we can paste into the cell
                // that we just right-clicked.
                m_copyBarButtonItem.Enabled = true;
                // Outside editing, Paste is offered only for columns with a text-based editor.
                // List columns, whose combo editor derives from the text editor, accept it only
                // when the clipboard text equals one of their entries exactly. Read-only columns
                // have no editor and get no Paste.
                if (!clipboardIsEmpty && m_menuColumn.ColumnEdit is RepositoryItemTextEdit)
                {
                    if (m_menuColumn.ColumnEdit is RepositoryItemComboBox)
                    {
                        if ((m_menuColumn.ColumnEdit as RepositoryItemComboBox).Items.Contains(text))
                        {
                            m_pasteBarButtonItem.Enabled = true;
                        }
                    }
                    else
                    {
                        m_pasteBarButtonItem.Enabled = true;
                    }
                }
            }
        }

		/// <summary>
		/// Executes on a custom mouse up event.
		/// </summary>
		/// <param name="e">Mouse event arguments.</param>
        private void MouseUpHandler(MouseEventArgs e)
        {
            // If they right-clicked, then display our pop-up menu
            if (e.Button != MouseButtons.Right)
            {
                // Not a right click.  Not our problem.
                return;
            }

            // Right-clicks open the menu either inside an open editor or on a data cell, never on
            // column headers or empty space.
            bool showPopup = false;
            // Is the cell being edited?
            if (m_itemNumberingGridView.IsEditing)
            {
                showPopup = true;
            }
            else
            {
                // The mouse position is in the client coordinate system of the form, we have to transform to the grid client coordinate system.
                DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = m_itemNumberingGridView.CalcHitInfo(new Point(e.X, e.Y));
                // Only this path retargets the menu. When the event comes from an editor,
                // IsEditing is true and the coordinates, which are relative to the editor, are
                // never hit-tested.
                if (!hitInfo.InColumn && hitInfo.InRowCell)
                {
                    m_menuRowHandle = hitInfo.RowHandle;
                    m_menuColumn = hitInfo.Column;
                    showPopup = true;
                }
            }

            if (showPopup)
            {
                SetBarButtonStatus();
                m_itemNumberingPopupMenu.ShowPopup(System.Windows.Forms.Control.MousePosition);
            }
        }

		/// <summary>
		/// Executes when mouse up while on the grid.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Mouse event arguments.</param>
        private void freeTextEditor_MouseUp(object sender, MouseEventArgs e)
        {
            // Right-clicks inside a free-text editor share the grid's popup logic.
            MouseUpHandler(e);
        }

		/// <summary>
		/// Executes on mouse up. Mouse is grid-based.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Mouse event arguments.</param>
        private void m_itemNumberingGridView_MouseUp(object sender, MouseEventArgs e)
        {
            // Right-clicks on the grid itself go through the same popup logic.
            MouseUpHandler(e);
        }

        private void m_cutBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ClipboardCut();
        }

        private void m_copyBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ClipboardCopy();
        }

        /// <summary>
        /// Copies contents of a cell to the clipboard.
        /// </summary>
        private void ClipboardCopy()
        {
            // In an editor only the selected text is copied. Otherwise the whole value of the menu
            // cell is copied.
            string copyString = null;
            //Are we in an editor state on a cell?
            if (m_itemNumberingGridView.IsEditing)
            {
                DevExpress.XtraEditors.TextEdit textEditor = m_itemNumberingGridView.ActiveEditor as DevExpress.XtraEditors.TextEdit;
                if (textEditor != null)
                {
                    //Get text from editor.
                    copyString = textEditor.SelectedText;
                }
            }
            else
            {
                copyString = m_itemNumberingGridView.GetRowCellValue(m_menuRowHandle, m_menuColumn) as string;
            }


            //set clipboard to text
            try
            {
                // An empty or null value leaves the clipboard as it was, and clipboard failures
                // are ignored.
                if (copyString != null && !string.IsNullOrEmpty(copyString))
                {
                    System.Windows.Forms.Clipboard.SetText(copyString);
                }
            }
            catch (System.Exception)
            {
            }
        }

        private void m_pasteBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ClipboardPaste();
        }

        /// <summary>
        /// Cuts the contents of a cell to the clipboard.
        /// void.
        /// </summary>
        private void ClipboardCut()
        {
            // The cleared value goes through ClipboardPasteValue, which writes to every selected
            // row, so a cut outside an editor empties the menu column in all of them.
            ClipboardCopy();
            ClipboardPasteValue(string.Empty);
        }

		/// <summary>
		/// Set a selected cell to a new value.
		/// </summary>
		/// <param name="newValue">Value to set.</param>
        private void ClipboardPasteValue(string newValue)
        {
            // Writes one value into m_menuColumn for every selected row. Each row's errors are
            // cleared and its state reset before UpdateField validates it again.
            List<int> selectedRows = m_itemNumberingGridView.GetSelectedRows().ToList();

            foreach (var row in selectedRows)
            {
                DataRow dataRow = m_itemNumberingGridView.GetDataRow(row);
                dataRow.ClearErrors();

                ItemNumberInfo itemNumberInfo = GetItemNumberInfo(row);
                itemNumberInfo.ItemNumberGenerationState = ItemNumberGenerationState.Undefined;

                DevExpress.XtraEditors.TextEdit textEditor = null;
                int cursorPos = 0;
                // While editing, the paste goes into the editor's text once, at the first row;
                // newValue then holds the result, which every selected row takes.
                if (m_itemNumberingGridView.IsEditing && row == selectedRows[0])
                {
                    textEditor = m_itemNumberingGridView.ActiveEditor as DevExpress.XtraEditors.TextEdit;
                    if (textEditor != null)
                    {
                        //Get text from editor.
                        string editorString = textEditor.Text;
                        // For example, with editor text "ABCD", SelectionStart 1, SelectionLength
                        // 2 and pasted "x", the value becomes "AxD". An empty editor keeps the
                        // plain pasted text.
                        if (!string.IsNullOrEmpty(editorString))
                        {
                            //reset the clipboard text based on starting cursor position and end selection.
                            cursorPos = textEditor.SelectionStart;

                            StringBuilder sb = new StringBuilder();
                            sb.Append(editorString.Substring(0, cursorPos));
                            sb.Append(newValue);
                            sb.Append(editorString.Substring(cursorPos + textEditor.SelectionLength));
                            newValue = sb.ToString();
                        }
                    }
                }

                // Update the grid
                UpdateField(row, m_menuColumn, newValue);

                /*
                 * We have to do this after the SetCellValue takes effect, so set here
                 */
                if (textEditor != null)
                {
                    // The caret goes back to the start position, before the pasted text, once the
                    // grid has taken the value.
                    textEditor.SelectionStart = cursorPos;
                }
            }
        }

        private void ClipboardPaste()
        {
            //get clipboard text 
            string text = string.Empty;
            try
            {
                // An unreadable clipboard leaves the text empty, and that empty string is still
                // written to the selected cells.
                text = System.Windows.Forms.Clipboard.GetText();
            }
            catch (Exception)
            {
            }
            ClipboardPasteValue(text);
        }

        private string GetRestrictionString(ProductRestriction restriction)
        {
            // Turns a restriction code into the message shown as the error of the Item Number
            // cell. Unknown codes get a generic message.
            switch (restriction.Code)
            {
                case ProductRestriction.ProductRestrictionCode.ItemNumberDoesNotExist:
                    return Resource.IDS_EDITITEMNUMBERFORM_ITEMNUMBEREXIST_MESSAGE_INFO;
                case ProductRestriction.ProductRestrictionCode.AutoGeneratedFieldUsedUp:
                    return Resource.IDS_ERROR_AUTO_GENERATED_FIELD_USED_UP;
                case ProductRestriction.ProductRestrictionCode.NumberGenerationFailED:
                    return Resource.IDS_ERROR_NUMBER_GENERATION_FAILED;
                case ProductRestriction.ProductRestrictionCode.ItemCanNotBeMapped:
                    return Resource.IDS_ERROR_ITEM_COULD_NOT_BE_MAPPED_TO_A_PROPERTY;
                default:
                    return Resource.IDS_UNKNOWN_RESTRICTION;
            }
        }

        private bool HandleErrorsAndRestrictions(List<ProductRestriction> restrictions)
        {
            // Stops at the first row with a field error or a restriction, so rows after it are not
            // marked in this pass. When HandleErrors reports a field error, that row's
            // restrictions are not looked at.
            for (int iRow = 0; iRow < m_itemNumberingGridView.RowCount; iRow++)
            {
                ItemNumberInfo itemNumberInfo = GetItemNumberInfo(iRow);
                DataRow dataRow = m_itemNumberingGridView.GetDataRow(iRow);
                if (HandleErrors(itemNumberInfo, dataRow) || HandleRestrictions(itemNumberInfo, dataRow, restrictions))
                {
                    return true;
                }
            }
            return false;
        }

        private bool HandleRestrictions(ItemNumberInfo itemNumberInfo, DataRow dataRow, List<ProductRestriction> restrictions)
        {
            bool bErrors = false;
            if (restrictions != null)
            {
                // Only the first restriction whose entity id equals the row's master id is used.
                ProductRestriction productRestriction = restrictions.Find(delegate(ProductRestriction r)
                {
                    return (r.EntityId == itemNumberInfo.ItemRevision.MasterId);
                });

                if (productRestriction != null)
                {
                    string restrictionString = GetRestrictionString(productRestriction);
                    if (restrictionString != null)
                    {
                        DataColumn itemNumberColumn = (m_itemNumberingGridControl.DataSource as DataTable).Columns[m_ItemNumberColumn];
                        dataRow.SetColumnError(itemNumberColumn, restrictionString);
                        bErrors = true;
                    }
                }
            }
            if (bErrors)
            {
                // OK is disabled here directly. Otherwise it is driven by HasErrors in
                // UpdateButtons.
                m_buttonOK.Enabled = false;
            }
            return bErrors;
        }

        private bool HandleErrors(ItemNumberInfo itemNumberInfo, DataRow dataRow)
        {
            bool bErrors = false;
            // Fields are validated only for rows still in the Undefined state. Each failing field
            // puts its error text on its own column of the row.
            if (itemNumberInfo.ItemNumberGenerationState == ItemNumberGenerationState.Undefined)
            {
                foreach (FieldDescription fieldIter in itemNumberInfo.Fields)
                {
                    if (!fieldIter.ValidateInput())
                    {
                        DataColumn dataColumn = (m_itemNumberingGridControl.DataSource as DataTable).Columns[fieldIter.Name];
                        dataRow.SetColumnError(dataColumn, fieldIter.ErrorText);
                        bErrors = true;
                    }
                }
            }

            return bErrors;
        }

        /// <summary>
        /// Handles the OK button click event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void m_buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Set first, so the Close below, or any later close, takes the rollback path for
                // removed and replaced items instead of the cancel prompt.
                m_bOkButtonPressed = true;

                if (!UpdateItemNumbers() ||     //we have already precheked, thus id there are still errors, stop
                    !CommitItemNumbers() ||     //generates new item numers and update item name - stop if required items are not avilable
                    !ReassignItems())           //if any items are proxies reassign them, which may fail for some reason - stop
                {
                    return;
                }

                // The OK result is set before Close, so FormClosing's
                // RollbackRemovedAndReplacedItems runs its deletions instead of returning on a
                // Cancel result.
                DialogResult = DialogResult.OK;
                Close();
            }
            finally
            {
                // Runs on every exit, including the early returns.
                PerformanceLoggingUtil.LogPerformanceMessage("ChangeItemNumberForm_OnOK_Finish");
            }
        }

        private void m_buttonPrecheck_Click(object sender, EventArgs e)
        {
            // The result is ignored. Rows still get numbers and NumberChecked states, and errors
            // are marked on the grid.
            UpdateItemNumbers();
        }

        private void freeTextEditor_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Ctrl combinations produce control characters, and marking them handled keeps the
            // editor from beeping.
            if (ModifierKeys == Keys.Control)
            {
                // suppress ding when command keppts are hit
                e.Handled = true;
            }
        }

        private void freeTextEditor_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+C, Ctrl+V and Ctrl+X go to this form's clipboard handlers, which paste across
            // all selected rows. Every other Ctrl combination is also marked handled.
            if (e.Control)
            {
                if (e.KeyCode == Keys.C)
                {
                    ClipboardCopy();
                }
                else if (e.KeyCode == Keys.V)
                {
                    ClipboardPaste();
                }
                else if (e.KeyCode == Keys.X)
                {
                    ClipboardCut();
                }
                e.Handled = true;
            }
            // Escape restores the value captured when the editor opened, then forgets it, so a
            // second Escape in the same editor sets the value to null.
            if (e.KeyCode == Keys.Escape)
            {
                DevExpress.XtraEditors.TextEdit editor = sender as DevExpress.XtraEditors.TextEdit;
                if (editor != null)
                {
                    editor.EditValue = m_originalEditValue;
                    m_originalEditValue = null;
                }
            }
        }

        /// <summary>
        /// Display the Help file.
        /// </summary>
        private void m_buttonHelpAssign_Click(object sender, EventArgs e)
        {
            // Opens the dialog's help, using the help keyword set in the designer code.
            ShowHelp();
        }

        private void OnSearchResultDoubleClicked(object sender, IExplorerObject explorerObject)
        {
            // A double-click in the search results closes the search dialog with OK, the same as
            // confirming a selection.
            ExplorerDialog parentDialog = sender as ExplorerDialog;
            if (parentDialog != null)
            {
                parentDialog.DialogResult = System.Windows.Forms.DialogResult.OK;
                parentDialog.Close();
            }
        }

        /// <summary>
        /// Searches for an item to be used instead.
        /// </summary>
        private ItemRevision SearchForItem()
        {
            // Returns null when the search is cancelled or does not end with exactly one selected
            // object. The search form is disposed when the block exits.
            ItemRevision item = null;
            using (AdvancedSearchForm asf = new AdvancedSearchForm(true, false))
            {
                asf.SetInitialSearchProvider(ExplorerApp.PropertyManager.GetProviderCache(typeof(ItemRevisionExplorerObject)));
                asf.SearchResultDblClicked += new AdvancedSearchForm.SearchResultDblClickHandler(OnSearchResultDoubleClicked);
                asf.MultiSelect = false;
                if (asf.ShowDialog() == DialogResult.OK)
                {
                    if (asf.SelectionSet.Objects.Count == 1)
                    {
                        item = asf.SelectionSet.GetSingleSelection().ContainedObject as ItemRevision;
                    }
                }
            }
            return item;
        }

		/// <summary>
		/// Adjusts column widths.
		/// </summary>
		/// <param name="column">Grid's column.</param>
        private void AdjustColumnWidth(GridColumn column)
        {
            // Fits the column to its current content, so it is called after the data source is
            // set.
            column.Width = column.GetBestWidth();
        }

        /// <summary>
        /// Sets the Replace With content for the row.
        /// </summary>
        /// <param name="rowHandle">Grid's row index.</param>
        /// <param name="item">Item to set.</param>
        private void SetReplaceWithItem(int rowHandle, ItemRevision item)
        {
            // A null item clears the cell and the stored replacement. Clearing the row's errors
            // means a replaced row no longer blocks OK, and replaced rows are skipped by number
            // generation and commit.
            m_itemNumberingGridView.SetRowCellValue(rowHandle, m_itemNumberingGridView.Columns[m_ReplaceWithColumn], item?.ToString());
            ItemNumberInfo itemNumberInfo = GetItemNumberInfo(rowHandle);
            itemNumberInfo.ReplaceWithItem = item;

            DataRow dataRow = m_itemNumberingGridView.GetDataRow(rowHandle);
            dataRow.ClearErrors();
        }

		/// <summary>
		/// Tells if the item may be replaced by another item.
		/// </summary>
		/// <param name="rowHandle">Grid's row index.</param>
		/// <returns></returns>
        private bool CanReplace(int rowHandle)
        {
            // Root nodes that contain children cannot be replaced. With no ItemsAndFiles set,
            // every row can be.
            ItemNumberInfo itemNumberInfo = GetItemNumberInfo(rowHandle);
            if (ItemsAndFiles != null && ItemsAndFiles.GetRootNodesThatContainChildren().Contains(itemNumberInfo.ItemRevision.IterationID))
            {
                return false;
            }
            return true;
        }

		/// <summary>
		/// Checks if multiple rows may be replaced.
		/// </summary>
		/// <param name="selectedRows">Selected rows.</param>
		/// <returns>True if all may be replaced. False otherwise.</returns>
        private bool CanReplace(int[] selectedRows)
        {
            // True only when every given row can be replaced, and true for an empty array.
            foreach (int row in selectedRows)
            {
                if (!CanReplace(row))
                {
                    return false;
                }
            }
            return true;
        }

		/// <summary>
		/// Handles the Find button click event.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event arguments.</param>
        private void m_buttonFind_Click(object sender, EventArgs e)
        {
            // One search result is applied to all selected rows. A cancelled search leaves their
            // replacements unchanged, unlike the in-cell Replace button.
            int[] selectedRows = m_itemNumberingGridView.GetSelectedRows();
			ItemRevision item = SearchForItem();
            if(item != null)
            {
				foreach (int row in selectedRows)
				{
					SetReplaceWithItem(row, item);
				}
            }
        }

        /// <summary>
        /// Removes the selected rows.
        /// </summary>
        private void RemoveSelectedRows()
        {
            // Removal takes a row out of m_items, out of every cached scheme dictionary and out of
            // the name list, and queues its revision in m_itemsRemoved for deletion on rollback.
            if (m_itemsRemoved == null)
            {
                m_itemsRemoved = new List<ItemRevision>();
            }
            List<int> selectedRows = m_itemNumberingGridView.GetSelectedRows().ToList();

            foreach (var row in selectedRows)
            {
                ItemNumberInfo itemNumberInfo = GetItemNumberInfo(row);

                // Only needed for the assign operation
                if (IsAssign)
                {
                    // Check if the items are being checked in, and any of the selected items is a root item and is containing no item numbers.
                    if (ItemsAndFiles.GetRootNodesThatContainChildren().Contains(itemNumberInfo.ItemRevision.IterationID))
                    {
                        // The rows before this one have already left the items and caches, so
                        // they leave the grid too, before a Yes rolls back the rows it holds.
                        foreach (DataRow removedRow in selectedRows.TakeWhile(r => r != row).Select(r => m_itemNumberingGridView.GetDataRow(r)).ToList())
                        {
                            removedRow.Delete();
                        }
                        UpdateButtons();

                        // Yes cancels the whole dialog, rolling back its numbers and removals. No
                        // leaves the dialog open. Either way the root row and the rows after it
                        // stay in the grid.
                        DialogResult response = Library.ShowMessage(Resource.IDS_NUMBERING_CANCEL_TOPLEVELREQUIRESNUMBER, Text, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.YesNo);
                        if (response == DialogResult.Yes)
                        {
                            Cancel(DialogResult.Cancel);
                        }

                        return;
                    }
                }

                // This also shrinks the caller's list, since m_items is that same object.
                m_items.Remove(itemNumberInfo.ItemRevision);

                // Clean the cache so we don't include this item in other schemes.
                foreach (KeyValuePair<long, Dictionary<long, ItemNumberInfo>> cachedValue in m_itemNumberInfoCache)
                {
                    for (int i = 0; i < cachedValue.Value.Count; i++)
                    {
                        cachedValue.Value.Remove(itemNumberInfo.ItemMasterId);
                    }
                }

				m_itemsRemoved.Add(itemNumberInfo.ItemRevision);

                // Remove from the cached list
                if (m_itemNames != null)
                {
                    m_itemNames.Remove(itemNumberInfo.ItemMasterId);
                }
            }

            // remove all rows
            m_itemNumberingGridView.DeleteSelectedRows();
            // Runs after the rows leave the grid, so the Remove, Find and OK states match the rows
            // that are left.
            UpdateButtons();
        }

		/// <summary>
		/// Handles the remove button event.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event arguments.</param>
        private void m_buttonRemove_Click(object sender, EventArgs e)
        {
            // Runs the removal for the selected rows.
            RemoveSelectedRows();
        }

		/// <summary>
		/// Executes on Window's form closing event.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event arguments.</param>
        private void ChangeItemNumberForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel() calls Close() from inside this handler through UserCancel, which raises
            // FormClosing again. The flag, also set by Cancel(), makes that call pass straight
            // through. It is reset only when the user keeps the dialog open, so a later close asks
            // again.
            if (m_bClosing)
            {
                return;
            }

            m_bClosing = true;

            // Without OK, the close goes through UserCancel, which may prompt and closes again
            // through Cancel. After OK, only removed and replaced iterations are cleaned up.
            if (!m_bOkButtonPressed)
            {
                UserCancel();

                if (CancelClose)
                {
                    // Reset so the next close attempt asks again.
                    m_bClosing = false;
                    e.Cancel = true;
                }
            }
            else
            {
                //we are assigning to a group need to cleanup in case of proxies still being removed and replaced
                RollbackRemovedAndReplacedItems();
            }
        }

		/// <summary>
		/// Performs activities on Window's form load event.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event arguments.</param>
        private void ChangeItemNumberForm_Load(object sender, EventArgs e)
        {
            // With a single item there is nothing that could be removed, since Remove must leave
            // at least one row.
            if (m_items.Count == 1)
            {
                m_buttonRemove.Visible = false;
            }
            if (!IsAssign)
            {
                m_buttonFind.Visible = false;
                // Outside Assign mode, Remove takes the place of the hidden Find button.
                m_buttonRemove.Location = m_buttonFind.Location;
            }
            if(!IsEdit)
            {
                Text = Resource.ItemNumberTitle;
            }

			// Selecting the default scheme in here already fills the grid, before the grid event
			// handlers below are attached.
			if (!PopulateSchemesComboBox())
			{
				return;
			}

            // Without a default scheme context, none of the following wiring happens, so the popup
            // menu, selection tracking and custom drawing stay inactive.
            m_itemNumberingGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            m_itemNumberingGridView.MouseUp += new System.Windows.Forms.MouseEventHandler(m_itemNumberingGridView_MouseUp);
            m_cutBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(m_cutBarButtonItem_ItemClick);
            m_cutBarButtonItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.IBMenuItemCut);
            m_copyBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(m_copyBarButtonItem_ItemClick);
            m_copyBarButtonItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.IBMenuItemCopy);
            m_pasteBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(m_pasteBarButtonItem_ItemClick);
            m_pasteBarButtonItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.IBMenuItemPaste);
            m_itemNumberingGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(m_itemNumberingGridView_SelectionChanged);
            m_itemNumberingGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.m_itemNumberingGridView_CustomDrawCell);
            m_itemNumberingGridView.ShownEditor += new EventHandler(this.m_itemNumberingGridView_ShownEditor);
			m_itemNumberingGridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.m_itemNumberingGridView_ShowingEditor);
            m_itemNumberingGridView.HiddenEditor += new EventHandler(m_itemNumberingGridView_HiddenEditor);
            m_itemNumberingGridView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.m_itemNumberingGridView_RowCellStyle);

            // Set the tool-tips
            m_itemNumberingToolTip.SetToolTip(m_buttonRemove, Resource.IDS_ITEM_NUMBERING_REMOVE_ROW_TOOLTIP);
            m_itemNumberingToolTip.SetToolTip(m_buttonPrecheck, Resource.IDS_ITEM_NUMBERING_PRECHECK_TOOLTIP);
            m_itemNumberingToolTip.SetToolTip(m_buttonFind, Resource.IDS_ITEM_NUMBERING_FIND_TOOLTIP);

            // Strip off the dotted line around the focused row
            m_itemNumberingGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;

            // Sets the first button states for the rows shown, then the theme is applied to the
            // form.
            UpdateButtons();

            WinFormsTheme.Instance.ApplyThemeToForm(this);
        }

		/// <summary>
		/// Executes when grid's selection changes.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event arguments.</param>
        private void m_itemNumberingGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            // Ignored while PopulateGrid is swapping the table.
            if (!m_bPopulating)
            {
                UpdateButtons();
            }
        }

		/// <summary>
		/// Handles mouse move activity in the form. This method is broader then the called ones.
		/// </summary>
		/// <param name="sender">Mouse event sender.</param>
		/// <param name="e">Mouse event arguments.</param>
        private void ChangeItemNumberForm_MouseMove(object sender, MouseEventArgs e)
        {
            // Case of "Cannot replace top level items" disabled replace button, tool-tip is known not to be supported by XTRA contols.
            // Having tried a number of other methods, the one above is the only one tha might work.
            Control uiControl = GetChildAtPoint(e.Location);
            // The pointer position is checked against the form's child controls. Over the disabled
            // Find button the tooltip is shown once, and anywhere else it is hidden and the flag
            // is reset.
            if (uiControl != null && uiControl == m_buttonFind)
            {
                if (!m_buttonFind.Enabled)
                {
                    if (!m_bDisabledReplaceButtonToolTipIsShown)
                    {
                        m_disabledReplaceButtonToolTip.Show(Resource.IDS_NUMBERING_CANNOTREPLACETOPLEVEL, this, e.Location);
                        m_bDisabledReplaceButtonToolTipIsShown = true;
                    }
                }
            }
            else
            {
                m_disabledReplaceButtonToolTip.Hide(m_buttonFind);
                m_bDisabledReplaceButtonToolTipIsShown = false;
            }
        }
    }
}
