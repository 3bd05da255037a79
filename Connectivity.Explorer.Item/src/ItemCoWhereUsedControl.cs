/*
 * A WinForms user control that lists, in a DevExpress grid, the change orders that reference the
 * item held by its ItemDataMgr. The grid is driven through a GridDriver that is created only in
 * the Load handler, so most members that touch m_changeOrdersGridOptions need Load to have run
 * first. Activate, Refresh and Repopulate all end in Populate, which fetches or reuses cached
 * change orders, wraps each one in a ChangeOrderExplorerObject and hands them to the driver. A
 * service error with code 303 is shown in a popup message bar, and right-clicking a row opens a
 * context menu for that change order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.Utils;



using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraBars;

using Connectivity.Common;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;
using Connectivity.Services.ChangeOrder;
using Connectivity.Explorer.ChangeOrderObjects;

using Autodesk.DataManagement.Client.Framework.Library;
using Autodesk.DataManagement.Client.Framework.Forms;

namespace Connectivity.Explorer.Item
{
    public class ItemCoWhereUsedControl : UserControl, IExplorerControl
    {
        private System.Windows.Forms.Label coListLabel;

        private System.Windows.Forms.Panel topPanel;

        private System.ComponentModel.IContainer components;

        private ImageList m_ImageList;


        public const string SERVICE_NAME = "Item CoWhereUsed Grid";

        /// <summary>
        /// Cache of fetched change-order lists keyed by item iteration id. Only Repopulate clears
        /// it, so Activate and Refresh reuse a list fetched earlier for the same iteration.
        /// </summary>
        private Dictionary<long, List<ChangeOrder>> m_hashChangeOrder = new Dictionary<long, List<ChangeOrder>>();

        private ItemDataMgr m_itemDataMgr;

        private ComponentMode m_mode;

        private GridDriver m_changeOrdersGridOptions;

        /// <summary>
        /// Selection container handed to the GridDriver at Load; exposed as SelectionProvider and
        /// cleared in Deactivate.
        /// </summary>
        private ExplorerSelectionContainer m_coSelectionSet = new ExplorerSelectionContainer();

        /// <summary>
        /// Passed as the selection set when the right-click context menu is shown.
        /// </summary>
        protected ExplorerSelectionContainer m_selectionSet = new ExplorerSelectionContainer();

        
        private DevExpress.XtraGrid.GridControl coWhereUsedGridControl;

        private System.Windows.Forms.Panel coWhereUsedGridPanel;

        private DevExpress.XtraGrid.Views.Grid.GridView coWhereUsedGridView;

        /// <summary>
        /// Overwritten on every mouse-up, whatever button was pressed.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo m_gridHitInfo;

        private PopupMessageBarThemed m_popupMessageBar;
   

        /// <summary>
        /// Message of the last 303 error; kept after Populate so that clicking the popup bar can
        /// show it again in full.
        /// </summary>
        private string m_error303Message = string.Empty;

        public ItemCoWhereUsedControl()
        {
            InitializeComponent();

            m_popupMessageBar = new PopupMessageBarThemed(this);

            if (this.DesignMode)
            {
                m_popupMessageBar.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.ImageComponentRevisionStatus);
            }

            m_popupMessageBar.Click += new EventHandler(PopupMessageBarControl_Click);
            // The bar is attached to this control without resizing it, and stays hidden until
            // Populate meets a 303 error.
            m_popupMessageBar.ResizeParent = false;
            m_popupMessageBar.Hide();

            coWhereUsedGridView.MouseUp += coWhereUsedGridView_MouseUp;
        }

 
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemCoWhereUsedControl));
            this.coListLabel = new System.Windows.Forms.Label();
            this.topPanel = new System.Windows.Forms.Panel();
            this.coWhereUsedGridPanel = new System.Windows.Forms.Panel();
            this.coWhereUsedGridControl = new DevExpress.XtraGrid.GridControl();
            this.coWhereUsedGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
            this.topPanel.SuspendLayout();
            this.coWhereUsedGridPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.coWhereUsedGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.coWhereUsedGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // coListLabel
            // 
            resources.ApplyResources(this.coListLabel, "coListLabel");
            this.coListLabel.Name = "coListLabel";
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.coListLabel);
            resources.ApplyResources(this.topPanel, "topPanel");
            this.topPanel.Name = "topPanel";
            // 
            // coWhereUsedGridPanel
            // 
            this.coWhereUsedGridPanel.Controls.Add(this.coWhereUsedGridControl);
            resources.ApplyResources(this.coWhereUsedGridPanel, "coWhereUsedGridPanel");
            this.coWhereUsedGridPanel.Name = "coWhereUsedGridPanel";
            // 
            // coWhereUsedGridControl
            // 
            resources.ApplyResources(this.coWhereUsedGridControl, "coWhereUsedGridControl");
            // 
            // coWhereUsedGridControl.EmbeddedNavigator
            // 
            this.coWhereUsedGridControl.EmbeddedNavigator.Name = "";
            this.coWhereUsedGridControl.MainView = this.coWhereUsedGridView;
            this.coWhereUsedGridControl.Name = "coWhereUsedGridControl";
            this.coWhereUsedGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.coWhereUsedGridView});
            // 
            // coWhereUsedGridView
            // 
            this.coWhereUsedGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.coWhereUsedGridView.GridControl = this.coWhereUsedGridControl;
            resources.ApplyResources(this.coWhereUsedGridView, "coWhereUsedGridView");
            this.coWhereUsedGridView.Name = "coWhereUsedGridView";
            this.coWhereUsedGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.coWhereUsedGridView.OptionsSelection.MultiSelect = true;
            this.m_ImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.m_ImageList, "m_ImageList");
            this.m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ItemCoWhereUsedControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.coWhereUsedGridPanel);
            this.Controls.Add(this.topPanel);
            this.Name = "ItemCoWhereUsedControl";
            this.Load += new System.EventHandler(this.ItemCoWhereUsedControl_Load);
            this.topPanel.ResumeLayout(false);
            this.coWhereUsedGridPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.coWhereUsedGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.coWhereUsedGridView)).EndInit();
            this.ResumeLayout(false);

        }

        public ItemDataMgr ItemDataMgr
        {
            get { return m_itemDataMgr; }
            set { m_itemDataMgr = value; }
        }

        public ICustomizer Customizer
        {
            get
            {
                // Null until Load has created the driver.
                return m_changeOrdersGridOptions == null ? null : m_changeOrdersGridOptions.Customizer;
            }
        }


        public CommandProviderSet DefaultProviderSet
        {
            get
            {
                // Reads the driver directly, so this needs Load to have run.
                return m_changeOrdersGridOptions.DefaultProviderSet;
            }
        }

        public void Repopulate()
        {
            try
            {
                // Clearing first forces a fresh service fetch, unlike Activate and Refresh.
                m_hashChangeOrder.Clear();
                // With no target iteration (id 0 or less), nothing is fetched and the grid keeps
                // its current rows.
                if (m_itemDataMgr.TargetItemIterationId > 0)
                {
                    m_changeOrdersGridOptions.LockSelection();
                    Populate();
                    m_changeOrdersGridOptions.UnlockSelection();
                }
            }
            finally
            {
                // Logged in the finally block, so it runs even when population is skipped or
                // throws.
                PerformanceLoggingUtil.LogPerformanceMessage("ItemCoWhereUsedControl_Repopulate_Finished");
            }
        }

        public ComponentMode Mode
        {
            set
            {
                // Setter only. It writes to the driver, so it needs Load to have run.
                m_mode = value;
                // if in new mode for item do not update the GRID For Property Dock
                m_changeOrdersGridOptions.UpdateDockedPropertiesGrid = (!this.DesignMode) && (m_mode == ComponentMode.PREVIEW_MODE);
            }
        }

        /// <summary>
        /// Fetches or reuses the change orders for the target revision, then rebuilds the grid rows
        /// from them. Any fetch error leaves the list empty, so the grid is given no rows.
        /// </summary>
        private void Populate()
        {
            // Hide if it is visible
            if (this.m_popupMessageBar != null && m_popupMessageBar.Visible)
            {
                this.m_popupMessageBar.Hide();
            }

            var changeOrders = new List<ChangeOrder>();
            try
            {
                // In NEW_MODE nothing is fetched and an empty list reaches the grid.
                if (m_mode != ComponentMode.NEW_MODE)
                {
                    ItemRevision itemRevision = this.m_itemDataMgr.GetTargetItemRevision(true);
                    // For example, if iteration 42 was fetched earlier, a second call returns that
                    // same list without calling the service.
                    if (m_hashChangeOrder.ContainsKey(itemRevision.IterationID))
                    {
                        changeOrders = m_hashChangeOrder[itemRevision.IterationID];
                    }
                    else
                    {
                        changeOrders = GetChangeOrdersByItemRevision(itemRevision.RevisionID, itemRevision.MasterID);
                        m_hashChangeOrder.Add(itemRevision.IterationID, changeOrders);
                    }
                }
            }
            catch (Exception ex)
            {
                // Code 303 goes to the popup bar; every other error goes to
                // ItemRestrictionUtility.HandleException.
                if (ExceptionParser.GetErrorCode(ex) == "303")
                {
                    m_error303Message = ExceptionParser.GetMessage(ex);
                    m_popupMessageBar.Message = m_error303Message;
                    m_popupMessageBar.Show();
                }
                else
                {
                    ItemRestrictionUtility.HandleException(ex, 14);
                }
            }

            // Convert the list to an explorer object list

            var coExplorerObjects = new List<ChangeOrderExplorerObject>(changeOrders.Count);
            foreach (ChangeOrder co in changeOrders)
            {
                coExplorerObjects.Add(new ChangeOrderExplorerObject(co));
            }

            // The properties come from a copy of the provider registered for
            // ChangeOrderExplorerObject, and this becomes the driver's context before the objects
            // are added.
            PropertyProvider provider = ExplorerApp.PropertyManager.GetProviderCopy(typeof(ChangeOrderExplorerObject));

            m_changeOrdersGridOptions.SetContext(provider, null, true);
            m_changeOrdersGridOptions.AddObjects(coExplorerObjects);
            // Reset on each populate, in addition to being set once at Load.
            m_changeOrdersGridOptions.EnableExplorerObjectMenus = false;

            // Apply runs between BeginUpdate and EndUpdate, so the grid redraws once after all
            // rows are in place.
            this.coWhereUsedGridControl.BeginUpdate();
            m_changeOrdersGridOptions.Apply();

            this.coWhereUsedGridControl.EndUpdate();

        }

        /// <summary>
        /// Loads every change-order link of the item master, then re-reads each change order by id
        /// through GetChangeOrderGroupById. Nothing is removed as a duplicate, so one change order
        /// linked twice appears twice. The result is reversed: service order A, B, C comes back as
        /// C, B, A.
        /// </summary>
        private List<ChangeOrder> GetChangeOrdersByItemRevision(long revisionID, long itemMasterID)
        {
            List<ChangeOrder> CO_Objs = new List<ChangeOrder>();

            List<ChangeOrderItemRevision> arrCORevision = Connectivity.Services.ChangeOrder.COServices.Instance.GetChangeOrderItemRevisionsByItemId(ConnectionManager.Instance.Connection, itemMasterID);
            foreach (ChangeOrderItemRevision corevision in arrCORevision)
            {
                ChangeOrder co = corevision.ChangeOrder;

                co = Connectivity.Services.ChangeOrder.COServices.Instance.GetChangeOrderGroupById(ConnectionManager.Instance.Connection, co.Id);
                CO_Objs.Add(co);
            }
            CO_Objs.Reverse();
            return CO_Objs;
        }


        private void ItemCoWhereUsedControl_Load(object sender, EventArgs e)
        {
            // In the designer, no driver is created, so members that use it stay unusable there.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                return;
            }

            m_changeOrdersGridOptions = new GridDriver(this.coWhereUsedGridControl, SERVICE_NAME);
            // The driver is also stored in the grid control's Tag.
            this.coWhereUsedGridControl.Tag = m_changeOrdersGridOptions;          
            m_changeOrdersGridOptions.SelectionSet = m_coSelectionSet;
            m_changeOrdersGridOptions.EnableExplorerObjectMenus = false;
            m_changeOrdersGridOptions.ExecuteDefaultCommandOnDblClk = false;
        }

        private void coWhereUsedGridView_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Get the info of the grid

            Point Point = new Point(e.X, e.Y);
            m_gridHitInfo = this.coWhereUsedGridView.CalcHitInfo(Point);

            // Get the explorer object of the grid.
            if (e.Button == MouseButtons.Right && m_gridHitInfo.InRow == true)
            {
                // A right-click replaces the selection with just the clicked row, so the menu
                // always applies to that one row.
                this.coWhereUsedGridControl.Focus();
                coWhereUsedGridView.ClearSelection();
                coWhereUsedGridView.SelectRow(m_gridHitInfo.RowHandle);

                ChangeOrderExplorerObject explorerObject = m_changeOrdersGridOptions.GetRowExplorerObject(m_gridHitInfo.RowHandle) as ChangeOrderExplorerObject;
                // Rows with no wrapped change order or no number get no menu.
                if (explorerObject == null || StringUtils.IsNullOrEmpty(explorerObject.ChangeOrder.Number))
                {
                    return;
                }

                // The change order is looked up again by number, and the menu appears only if that
                // lookup finds it. The menu is disposed once ShowPopup returns.
                ChangeOrder selectedCO = ChangeOrderMgr.Instance.GetChangeOrderByNumber(explorerObject.ChangeOrder.Number);
                if (selectedCO != null)
                {
                    using (ExplorerContextMenu contextMenu = CommandManager.CreateContextMenu(this, ExplorerApp.Application.CommandConfiguration, "Item.GoToChangeOrderContextMenu"))
                    {
                        contextMenu.ShowPopup(Cursor.Position, this.m_selectionSet, new ChangeOrderExplorerObject(selectedCO));
                    }
                }
            }
        }

        private void PopupMessageBarControl_Click(object sender, EventArgs e)
        {
            // Does nothing until a 303 message has been stored; otherwise shows it in an OK dialog
            // titled with the application title.
            if (!string.IsNullOrEmpty(m_error303Message))
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowMessage(m_error303Message, ExplorerApp.Application.Title, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.Ok);
            }
        }

        public ExplorerSelectionSet SelectionSet
        {
            get
            {
                // When no change order is selected, this falls back to the main view's selection
                // if that view is an ItemMasterControl. Otherwise it returns the driver's empty
                // set.
                if (m_changeOrdersGridOptions.SelectionSet.Selections.Count == 0)
                {
                    IExplorerControl control = ExplorerApp.Application.ExplorerForm.ViewControl as ItemMasterControl;
                    if (control != null)
                        return control.SelectionSet;
                }
                return this.m_changeOrdersGridOptions.SelectionSet;
            }
        }

        public System.Windows.Forms.Control Control
        {
            get
            {
                return this;
            }
        }

        public void SetSelection(IExplorerObject selection, SetSelectionCallback callback)
        {
            m_changeOrdersGridOptions.SetSelection(selection, callback);
        }

        public void Deactivate()
        {
            // After this, ItemDataMgr must be assigned again before Repopulate or Populate can
            // run.
            if (m_itemDataMgr != null)
            {
                m_itemDataMgr.Clear();
            }
            m_itemDataMgr = null;
            m_coSelectionSet.Clear();
        }

        public ISelectionProvider SelectionProvider
        {
            get
            {
                return m_coSelectionSet;
            }
        }

        /// <summary>
        /// The activated object is ignored, and the cache is not cleared.
        /// </summary>
        public void Activate(IExplorerObject activatedObject)
        {
            Populate();
        }

        void IExplorerControl.Refresh()
        {
            // Shows a wait cursor on the explorer form until the using block ends. Before Load,
            // when there is no driver, nothing is repopulated.
            using (new ControlCursorChanger(Cursors.WaitCursor, ExplorerApp.Application.ExplorerForm))
            {
                if (m_changeOrdersGridOptions != null)
                {
                    Populate();
                }
            }
        }

        public CommandProviderSet CommandProviders
        {
            get
            {
                // Returns the same provider set as DefaultProviderSet.
                return m_changeOrdersGridOptions.DefaultProviderSet;
            }
        }
    }
}
