/*
 * Shows the revision history of the data manager's target item in a DevExpress grid, next to a
 * check box bound to the shared ItemSettingsCache.ShowAllItemVersions setting. Setup waits for the
 * Load event of the embedded info control. That handler creates the GridDriver, applies the stored
 * Mode and subscribes to the cache's change event. Toggling the check box only writes the setting.
 * When the cache raises its event, the handler syncs the check box and calls Repopulate, which
 * fetches the iterations, fills the grid through the driver and updates the info control. Dispose
 * removes the cache subscription.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Connectivity.Explorer.Framework;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;

namespace Connectivity.Explorer.Item
{
    public class ItemRevHistoryControl : UserControl, IExplorerControl
    {
        /// <summary>
        /// Supplied through ExplorerDataModel. Repopulate and Populate dereference it without a
        /// check, so it must be set before either runs.
        /// </summary>
        private ItemDataMgr m_itemDataMgr;
        /// <summary>
        /// Handed to the grid driver on Load. SelectionSet and SelectionProvider later read it back
        /// through the driver.
        /// </summary>
        private ExplorerSelectionContainer m_itemSelectionSet = new ExplorerSelectionContainer();
        private RevHistoryInfoControl m_RevHistoryInfoCtrl;

        /// <summary>
        /// Grid driver that holds the column context, objects and selection for the grid.
        /// Customizer is the only member here that allows it to be null.
        /// </summary>
        private Connectivity.Explorer.Framework.GridDriver m_itemsGridOptions;
        /// <summary>
        /// Kept so that Load can apply the mode when the setter ran before the driver existed.
        /// </summary>
        private ComponentMode m_mode;
        public const string SERVICE_NAME = "Item RevHistory Grid";
        /// <summary>
        /// Filled only by SetUpPropertyDescriptors.
        /// </summary>
        private System.ComponentModel.PropertyDescriptorCollection m_pdc;
        private DevExpress.XtraGrid.GridControl m_RevHistoryGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView m_RevHistoryGridView;
        private DevExpress.XtraEditors.CheckEdit m_showAllVersionsCheckBox;
        private System.ComponentModel.Container components = null;

        public ItemRevHistoryControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wired in InitializeComponent to the info control's Load, not this control's. In design
        /// mode it returns before touching the driver or the static cache.
        /// </summary>
        private void m_RevHistoryInfoCtrl_Load(object sender, EventArgs e)
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return;

            // The driver is created on Load, not in the constructor, so Repopulate and the
            // selection properties must not be used before Load has run; Mode is applied here.
            this.m_itemsGridOptions = new Connectivity.Explorer.Framework.GridDriver(this.m_RevHistoryGridControl, SERVICE_NAME);
            this.m_RevHistoryGridControl.Tag = this.m_itemsGridOptions;
            this.m_itemsGridOptions.SelectionSet = this.m_itemSelectionSet;
            this.m_itemsGridOptions.EnableExplorerObjectMenus = false;
            this.m_itemsGridOptions.ExecuteDefaultCommandOnDblClk = false;

            if (m_mode == ComponentMode.PREVIEW_MODE)
            {
                m_itemsGridOptions.UpdateDockedPropertiesGrid = true;
            }

            // wire up events to ItemSettingsCache
            ItemSettingsCache.ShowAllItemVersionsChanged+= ItemSettingsCache_ShowAllItemVersionsChanged;
            // The check box is synced before its CheckedChanged handler is attached, so this first
            // assignment is not written back to the cache.
            this.m_showAllVersionsCheckBox.Checked = ItemSettingsCache.ShowAllItemVersions;
            this.m_showAllVersionsCheckBox.CheckedChanged += m_showAllVersionsCheckBox_CheckedChanged;
        }

        private void m_showAllVersionsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Only stores the setting. The grid is rebuilt in the cache event handler, not here.
            ItemSettingsCache.ShowAllItemVersions = this.m_showAllVersionsCheckBox.Checked;
        }

        /// <summary>
        /// Runs on every subscribed instance when the cache raises the event, including the one
        /// whose check box started the change. The check box is re-read before the grid is rebuilt.
        /// </summary>
        private void ItemSettingsCache_ShowAllItemVersionsChanged()
        {
            this.m_showAllVersionsCheckBox.Checked = ItemSettingsCache.ShowAllItemVersions;
            Repopulate();
        }

        #region IExplorerControl Members

        public IExplorerDataModel ExplorerDataModel
        {
            get
            {
                return this.m_itemDataMgr;
            }
            set
            {
                this.m_itemDataMgr = (ItemDataMgr)value;
            }
        }

        /// <summary>
        /// When TargetItemIterationId is zero or negative, this only logs. Otherwise the driver's
        /// selection is locked while Populate replaces the grid content.
        /// </summary>
        public void Repopulate()
        {
            try
            {
                if (this.m_itemDataMgr.TargetItemIterationId > 0)
                {
                    this.m_itemsGridOptions.LockSelection();
                    this.Populate();
                    this.m_itemsGridOptions.UnlockSelection();
                }
            }
            finally
            {
                // Logged on every call, including when the id check skips population or Populate
                // throws.
                PerformanceLoggingUtil.LogPerformanceMessage("ItemRevHistoryControl_Repopulate_Finished");
            }
        }

        /// <summary>
        /// Write-only. PREVIEW_MODE turns on the driver's docked properties grid update and any
        /// other mode turns it off. Before Load, only the value is stored.
        /// </summary>
        public ComponentMode Mode
        {
            set
            {
                this.m_mode = value;

                if (this.m_itemsGridOptions != null)
                    this.m_itemsGridOptions.UpdateDockedPropertiesGrid = this.m_mode == ComponentMode.PREVIEW_MODE;
            }
        }

        /// <summary>
        /// With ShowAllItemVersions, takes every iteration of the target's master. Otherwise it
        /// takes the revision history with the BOM latest revision put first. Rows with
        /// VersionNumber 0 are left out of the grid, but the distinct revision count is taken over
        /// every fetched iteration, version 0 included.
        /// </summary>
        private void Populate()
        {
            List<ItemRevisionExplorerObject> itemList = new List<ItemRevisionExplorerObject>();

            ItemRevisionExplorerObject targetRevisionExplorerObject = m_itemDataMgr.GetTargetItemRevisionExplorerObject();

            // get the entire version list
            List<Connectivity.Services.Item.ItemRevision> itemRevisionIterations;

            if (ItemSettingsCache.ShowAllItemVersions)
            {
                itemRevisionIterations = ItemUI.GetAllItemRevisionsByItemMasterId(targetRevisionExplorerObject.ItemRevision.EntityMasterId);
            }
            else
            {
                // only get the revisions
                Connectivity.Services.Item.ItemRevision bomLatestRev = null;
                itemRevisionIterations = ItemUI.GetItemRevisionHistoryByItemMasterId(targetRevisionExplorerObject.ItemRevision.EntityMasterId, true, out bomLatestRev);

                // get last one
                if ((bomLatestRev != null) && (itemRevisionIterations.Count > 0))
                {
                    // eliminate possible dup
                    if (bomLatestRev.VersionNumber != itemRevisionIterations[0].VersionNumber)
                    {
                        itemRevisionIterations.Insert(0, bomLatestRev);
                    }
                }
            }

            // Create the Items wrapper objects for the Explorer,
            // only for items that actually have a version number
            //
            foreach (Connectivity.Services.Item.ItemRevision item in itemRevisionIterations)
            {
                if (item.VersionNumber != 0)
                {
                    itemList.Add(new ItemRevisionExplorerObject(item));
                }
            }



            // Counts distinct revision labels. For iterations A/3, A/2 and B/1 the set is {A, B},
            // so SetNumberOfRevs receives 2.
            HashSet<string> RevsInItemRevIterations = new HashSet<string>();
            foreach (Connectivity.Services.Item.ItemRevision item in itemRevisionIterations)
            {
                RevsInItemRevIterations.Add(item.Revision);
            }

            // Set up Property Manager for Items...
            //
            PropertyProvider itemProvider = ExplorerApp.PropertyManager.GetProviderCopy(typeof(ItemRevisionExplorerObject));
            // The context is set before objects are added. Apply runs between BeginUpdate and
            // EndUpdate, so the grid redraws once.
            this.m_itemsGridOptions.SetContext(itemProvider, null, true);
            this.m_itemsGridOptions.AddObjects(itemList);

            m_RevHistoryGridControl.BeginUpdate();
            this.m_itemsGridOptions.Apply();
            m_RevHistoryGridControl.EndUpdate();

            // Send current Itemversion# / #

            if (itemList.Count > 0)
            {
                // The first wrapped row is taken as current. With an empty list, the info control
                // keeps its previous values.
                m_RevHistoryInfoCtrl.SetCurrVersion = itemList[0].ItemRevision.Revision;
                m_RevHistoryInfoCtrl.SetNumberOfRevs = RevsInItemRevIterations.Count;
            }
        }


        /// <summary>
        /// Builds seven descriptors in the order listed and stores them in m_pdc. The ArrayList is
        /// copied to a typed array because PropertyDescriptorCollection takes PropertyDescriptor[].
        /// </summary>
        private void SetUpPropertyDescriptors()
        {
            ArrayList propList = new ArrayList();
            propList.Add(new VirtualPropertyDescriptor("Thumbnail", typeof(Bitmap), true));

            // Use these for default sorting
            propList.Add(new VirtualPropertyDescriptor("Item Number", typeof(string), true));
            propList.Add(new VirtualPropertyDescriptor("Revision", typeof(string), true));
            propList.Add(new VirtualPropertyDescriptor("State", typeof(string), true));
            propList.Add(new VirtualPropertyDescriptor("Title", typeof(string), true));
            propList.Add(new VirtualPropertyDescriptor("Type", typeof(string), true));
            propList.Add(new VirtualPropertyDescriptor("Unit", typeof(string), true));

            PropertyDescriptor[] props = new PropertyDescriptor[propList.Count];
            propList.CopyTo(props);
            this.m_pdc = new PropertyDescriptorCollection(props);

        }


        public Connectivity.Explorer.Framework.ICustomizer Customizer
        {
            get
            {
                // Returns null until Load has created the driver.
                return m_itemsGridOptions != null? m_itemsGridOptions.Customizer : null;
            }
        }


        public Connectivity.Explorer.Framework.CommandProviderSet DefaultProviderSet
        {
            get
            {
                // Reads the driver without a null check, so it needs Load to have run.
                return m_itemsGridOptions.DefaultProviderSet;
            }
        }

        public Connectivity.Explorer.Framework.IExplorerDataModel[] DataModels()
        {
            // Holds the single item data manager, which is null if ExplorerDataModel was never
            // set.
            IExplorerDataModel[] dataModels = new IExplorerDataModel[]
        {
            this.m_itemDataMgr
        };

            return dataModels;
        }

        public Connectivity.Explorer.Framework.IExplorerDataModel DataModel(Type dataModelType)
        {
            // The type name is resolved without an assembly qualifier. The manager is returned
            // only when that resolved type equals the requested one; otherwise the result is null.
            if (Type.GetType("Connectivity.Explorer.Item.ItemDataMgr") == dataModelType)
            {
                return this.m_itemDataMgr;
            }
            return null;
        }

        #endregion


        #region Cleanup

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Unsubscribing from the static cache event drops the reference it holds to this
            // control, so a later setting change does not call Repopulate on a disposed instance.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // unwire events to ItemSettingsCache
                ItemSettingsCache.ShowAllItemVersionsChanged-= ItemSettingsCache_ShowAllItemVersionsChanged;
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemRevHistoryControl));
            this.m_RevHistoryInfoCtrl = new Connectivity.Explorer.Item.RevHistoryInfoControl();
            this.m_RevHistoryGridControl = new DevExpress.XtraGrid.GridControl();
            this.m_RevHistoryGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_showAllVersionsCheckBox = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.m_RevHistoryGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_RevHistoryGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // m_RevHistoryInfoCtrl
            // 
            resources.ApplyResources(this.m_RevHistoryInfoCtrl, "m_RevHistoryInfoCtrl");
            this.m_RevHistoryInfoCtrl.Name = "m_RevHistoryInfoCtrl";
            this.m_RevHistoryInfoCtrl.Load += new System.EventHandler(this.m_RevHistoryInfoCtrl_Load);
            // 
            // m_RevHistoryGridControl
            // 
            resources.ApplyResources(this.m_RevHistoryGridControl, "m_RevHistoryGridControl");
            this.m_RevHistoryGridControl.MainView = this.m_RevHistoryGridView;
            this.m_RevHistoryGridControl.Name = "m_RevHistoryGridControl";
            this.m_RevHistoryGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_RevHistoryGridView});
            // 
            // m_RevHistoryGridView
            // 
            this.m_RevHistoryGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.m_RevHistoryGridView.GridControl = this.m_RevHistoryGridControl;
            resources.ApplyResources(this.m_RevHistoryGridView, "m_RevHistoryGridView");
            this.m_RevHistoryGridView.Name = "m_RevHistoryGridView";
            this.m_RevHistoryGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_RevHistoryGridView.OptionsSelection.MultiSelect = true;
            // 
            // m_showAllVersionsCheckBox
            // 
            resources.ApplyResources(this.m_showAllVersionsCheckBox, "m_showAllVersionsCheckBox");
            this.m_showAllVersionsCheckBox.Name = "m_showAllVersionsCheckBox";
            // 
            // ItemRevHistoryControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_showAllVersionsCheckBox);
            this.Controls.Add(this.m_RevHistoryGridControl);
            this.Controls.Add(this.m_RevHistoryInfoCtrl);
            this.Name = "ItemRevHistoryControl";
            ((System.ComponentModel.ISupportInitialize)(this.m_RevHistoryGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_RevHistoryGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region IExplorerControl Members


        System.Windows.Forms.Control ActiveControlObject.Control
        {
            get
            {
                // Explicit implementation: the control itself is the hosted Windows Forms control.
                return this;
            }
        }

        #region Activate

        /// <summary>
        /// Activation and deactivation need no work in this control.
        /// </summary>
        public void Activate(IExplorerObject activatedObject)
        {
            //no-op
        }

        #endregion

        #region Deactivate

        public void Deactivate()
        {
            //no-op
        }

        #endregion

        public Connectivity.Explorer.Framework.ExplorerSelectionSet SelectionSet
        {
            get
            {
                // Casts the driver to BaseDriver to reach its SelectionSet, so it needs Load to
                // have created the driver.
                return ((Connectivity.Explorer.Framework.BaseDriver)this.m_itemsGridOptions).SelectionSet;
            }
        }

        public Connectivity.Explorer.Framework.ISelectionProvider SelectionProvider
        {
            get
            {
                // The same selection set cast to ISelectionProvider, or null if it does not
                // implement that interface.
                return ((Connectivity.Explorer.Framework.BaseDriver)this.m_itemsGridOptions).SelectionSet as Connectivity.Explorer.Framework.ISelectionProvider;
            }
        }

        /// <summary>
        /// Ignores the request and never calls the callback.
        /// </summary>
        public void SetSelection(IExplorerObject selection, SetSelectionCallback callback)
        {
        }

        public Connectivity.Explorer.Framework.CommandProviderSet CommandProviders
        {
            get
            {
                // Has no command providers of its own; DefaultProviderSet comes from the driver
                // instead.
                return null;
            }
        }

        #endregion

    }
}
