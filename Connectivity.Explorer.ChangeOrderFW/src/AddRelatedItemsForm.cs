/*
 * Shows the item revisions related to one item revision, through its primary BOM and its
 * where-used tree, so the user can choose which to add to a change order. The constructor loads
 * the BOM as of now and sets each revision's AddToCO state, and each tab's Load handler later
 * hands the shared ItemDataMgr to its control and fills it. The auto-add button asks the change
 * order service for unreleased children and makes those marked CANT_ADD addable, then refreshes
 * the visible tab. The interface members forward to whichever tab is selected, and after OK the
 * caller reads GetAddedItemRevisions. The form registers with the active control manager when
 * built and unregisters when closed.
 */
namespace Connectivity.Explorer.ChangeOrderFW
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Collections;
	using System.Windows.Forms;
	using System.ComponentModel;			// LicenseManager
    using Connectivity.Explorer.Framework;
    using Connectivity.Explorer.Item;
    using Connectivity.Services.ChangeOrder;
    using Connectivity.Services.Item;
    using Connectivity.Application.VaultBase;
    using System.Linq;
    using System.Collections.Generic;

	using Autodesk.Connectivity.WebServices;
using LicenseManager = System.ComponentModel.LicenseManager;
/// <summary>
    /// Summary description for AddRelatedItemsForm.
    /// </summary>
    public class AddRelatedItemsForm : XtraExplorerDialog, IContextMenuProvider, AddRelatedItemsUtils.IAddRelatedItemsActiveControl, ActiveControlObject
    {
        #region Constructors
        // Required by the designer
        private AddRelatedItemsForm()
        {
            InitializeComponent();
            // In the designer ExplorerApp.Application is not reached, so registration happens only
            // at run time.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                ExplorerApp.Application.ActiveControlManager.AddControl(this);
            }
            // The BOM control asks this form for its context menu, and GetContextMenu returns
            // null.
            m_itemRevBomControl.ContextMenuProvider = this;
            m_toolTip.SetToolTip(m_autoAddButton, Resource.IDS_ADD_ALL_RELATED_BUTTON);
            // Unregisters on close what was registered above, so the manager does not keep a
            // closed form.
            this.FormClosed += AddRelatedItemsForm_FormClosed;
        }

        /// <summary>
        /// Chains to the private constructor first, so the controls exist before their AddToCO
        /// states and Load handlers are set here.
        /// </summary>
        public AddRelatedItemsForm(Connectivity.Services.ChangeOrder.ChangeOrder co, ItemRevision ir, ComponentMode mode, ItemDataMgr itemDataMgr)
            : this()
        {
            m_changeOrder = co;
            m_itemRevision = ir;
            m_mode = mode;
            m_itemDataMgr = itemDataMgr;
            // Uses the primary BOM as of the current time, the same type and date the where-used
            // control is given in its Load handler.
            var bomLinkAndRevisions = m_itemDataMgr.GetAllBOMLinksAndRevisionsByDate(ir, DateTime.Now, BOMLinkAndRevisions.BOMType.PrimaryBOM, BOMLinkAndRevisions.BOMViewEditOptions.None, true, true);
            foreach (var itemRev in bomLinkAndRevisions.GetItemRevisions())
            {
                // Revisions not yet listed in the change order and not under its control are
                // marked NOT_ADDED, so GetAddedItemRevisions returns them unless the user unticks
                // them.
                if (!itemRev.ControlledByChangeOrder && !co.ItemIterationIds.Contains(itemRev.IterationID))
                {
                    itemRev.AddToCO = ItemRevision.AddToCOTypes.NOT_ADDED;
                }
                // Runs after the NOT_ADDED check, so the starting revision ends as PARENT_ADDED
                // even when it was outside the change order. It is therefore left out of
                // GetAddedItemRevisions. m_itemRevision is switched to the loaded object, which is
                // the one whose state this loop sets.
                if (m_itemRevision.IterationID == itemRev.IterationID)
                {
                    m_itemRevision = itemRev;
                    itemRev.AddToCO = ItemRevision.AddToCOTypes.PARENT_ADDED;
                }
            }
            // Filling is left to each control's Load event, which runs after the fields above are
            // set.
            m_itemRevBomControl.Load += m_itemRevBomControl_Load;
            m_itemRevWhereUsedControl.Load += m_itemRevWhereUsedControl_Load;
        }

        private void m_itemRevWhereUsedControl_Load(object sender, EventArgs e)
        {
            // Both controls get the same ItemDataMgr, so the AddToCO states set in the constructor
            // and by auto-add are seen by both.
            m_itemRevWhereUsedControl.ExplorerDataModel = m_itemDataMgr;
            m_itemRevWhereUsedControl.CurrentlySelectedType = BOMLinkAndRevisions.BOMType.PrimaryBOM;
            m_itemRevWhereUsedControl.CurrentlySelectedDate = DateTime.Now;
            m_itemRevWhereUsedControl.Mode = ItemControlMode;
            m_itemRevWhereUsedControl.Repopulate(true);
        }

        private void m_itemRevBomControl_Load(object sender, EventArgs e)
        {
            m_itemRevBomControl.ExplorerDataModel = m_itemDataMgr;
            m_itemRevBomControl.Mode = ItemControlMode;
            // The target iteration must be set before Repopulate so that the BOM tree is built
            // under the chosen revision.
            m_itemDataMgr.TargetItemIterationId = m_itemRevision.EntityIterationId;
            m_itemRevBomControl.Repopulate(true);
        }
        #endregion
        #region Public variables
        #endregion
        #region Private variables
        // the CO.
        private Connectivity.Services.ChangeOrder.ChangeOrder m_changeOrder = null;

        // Mode in which this component should operate.
        private ComponentMode m_mode = ComponentMode.Select;

        // The item revision whose related items are being retrieved.
        private ItemRevision m_itemRevision = null;

        // data manager for this contorl.
        private ItemDataMgr m_itemDataMgr = null;
        #endregion
        #region Properties

        /// <summary>
        /// The mode of the item controls: picking items for the change order is their
        /// add-from-change-order mode; the other modes have the same numbers in both.
        /// </summary>
        private Connectivity.Explorer.Item.ComponentMode ItemControlMode
        {
            get
            {
                // For example, Select or RELATIONMODE gives ADD_FROM_CO_MODE. Any other value is
                // cast by its number into the item controls' enum.
                return m_mode == ComponentMode.Select || m_mode == ComponentMode.RELATIONMODE
                    ? Connectivity.Explorer.Item.ComponentMode.ADD_FROM_CO_MODE
                    : (Connectivity.Explorer.Item.ComponentMode)m_mode;
            }
        }

        /// <summary>
        /// The setter updates only the BOM control. The where-used control keeps the mode it was
        /// given in its Load handler.
        /// </summary>
        private ComponentMode Mode
        {
            set
            {
                m_mode = value;
                m_itemRevBomControl.Mode = ItemControlMode;
            }
            get
            {
                return m_mode;
            }
        }

       
        #endregion
        #region Public methods
        /// <summary>
        /// A null list from either control counts as empty. Union drops duplicates by the
        /// revisions' equality, so a revision that appears in both trees is returned once. Example:
        /// BOM {A, B} and where-used {B, C}, with A and C NOT_ADDED, gives {A, C}.
        /// </summary>
        public List<ItemRevision> GetAddedItemRevisions()
        {
            var bomRevisions = m_itemRevBomControl.GetFullItemRevisionList() ?? Enumerable.Empty<ItemRevision>();
            var whereRevisions = m_itemRevWhereUsedControl.GetFullItemRevisionList() ?? Enumerable.Empty<ItemRevision>();

            return bomRevisions.Union(whereRevisions)
                .Where(ir => ir.AddToCO == ItemRevision.AddToCOTypes.NOT_ADDED)
                .ToList();
        }

        private void m_okButtonClick(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void m_autoAddButton_Click(object sender, EventArgs e)
        {
            // With no change order or no starting revision there is nothing to query, so the click
            // does nothing.
            if (m_changeOrder == null || m_itemRevision == null)
            {
                return;
            }

            var ids = new List<long>();
            ids.Add(m_itemRevision.MasterId);
            // Sends the change order id and a list holding only the starting revision's master id.
            // The result is the set of master ids that may now be added.
            var affectedDesigns = COServices.Instance.GetUnreleasedChildMasterIDsByItemMasterIDs(ConnectionManager.Instance.Connection, m_changeOrder.Id, ids, true);
            foreach (var masterId in affectedDesigns)
            {
                var ir = m_itemDataMgr.GetTipItemRevisionByMasterID(masterId);
                // Only CANT_ADD revisions change. Ids with no tip revision in the data manager,
                // and revisions already NOT_ADDED or PARENT_ADDED, are left as they are.
                if (ir != null && ir.AddToCO == ItemRevision.AddToCOTypes.CANT_ADD)
                {
                    ir.AddToCO = ItemRevision.AddToCOTypes.NOT_ADDED;
                }
            }

            // The new states reach the screen only after this refresh. The BOM tab is
            // synchronized, while the where-used tab is filled again.
            if (m_tabControl.SelectedTabPage == m_bomTab)
            {
                m_itemRevBomControl.Synchronize();
            }
            else if (m_tabControl.SelectedTabPage == m_whereUsedTab)
            {
                m_itemRevWhereUsedControl.Populate();
            }
        }

        private void m_tabControl_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // The auto-add button is shown only on the BOM tab. Its click handler still refreshes
            // the where-used tab if that tab is selected.
            if (m_tabControl.SelectedTabPage == m_bomTab)
            {
                m_autoAddButton.Visible = true;
            }
            else if (m_tabControl.SelectedTabPage == m_whereUsedTab)
            {
                m_autoAddButton.Visible = false;
            }
        }

        private void m_helpButton_Click(object sender, EventArgs e)
        {
            base.ShowHelp();
        }

        private void AddRelatedItemsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            ExplorerApp.Application.ActiveControlManager.RemoveControl(this);
        }

        #endregion
        
        #region Methods implementing IContextMenuProvider
        public DevExpress.XtraBars.PopupMenu GetContextMenu()
        {
            return null;
        }
        #endregion

        #region Methods implementing IAddRelatedItemsActiveControl

        /// <summary>
        /// Here and in the members below, any tab other than the BOM tab is treated as the
        /// where-used tab.
        /// </summary>
        public ICustomizer Customizer
        {
            get
            {
                if (m_tabControl.SelectedTabPage == m_bomTab)
                {
                    return m_itemRevBomControl.Customizer;
                }
                return m_itemRevWhereUsedControl.Customizer;
            }
        }

        public Control Control
        {
            get
            {
                return this;
            }
        }

        public ExplorerSelectionSet SelectionSet
        {
            get
            {
                if (m_tabControl.SelectedTabPage == m_bomTab)
                {
                    return m_itemRevBomControl.SelectionSet;
                }
                return m_itemRevWhereUsedControl.SelectionSet;
            }
        }

        public CommandProviderSet CommandProviders
        {
            get 
            {
                if (m_tabControl.SelectedTabPage == m_bomTab)
                {
                    return m_itemRevBomControl.CommandProviders;
                }
                return m_itemRevWhereUsedControl.CommandProviders;
            }
        }

        /// <summary>
        /// Only the BOM control receives the list of updated objects. The where-used control's
        /// method takes no arguments.
        /// </summary>
        public void UpdateDataSourceAfterChangeCheckType(System.Collections.Generic.IList<IExplorerObject> updatedExplorerObjects)
        {
            if (m_tabControl.SelectedTabPage == m_bomTab)
            {
                m_itemRevBomControl.UpdateDataSourceAfterChangeCheckType(updatedExplorerObjects);
            }
            else
            {
                m_itemRevWhereUsedControl.UpdateDataSourceAfterChangeCheckType();
            }
        }

        public IList GetSelectedTreeListNodes()
        {
            if (m_tabControl.SelectedTabPage == m_bomTab)
            {
                return m_itemRevBomControl.GetSelectedTreeListNodes();
            }
            return m_itemRevWhereUsedControl.GetSelectedTreeListNodes();
        }

        public AddRelatedItemsUtils.QueryExplorerObjectCheckStateDelegate QueryExplorerObjectCheckState
        {
            get 
            {
                if (m_tabControl.SelectedTabPage == m_bomTab)
                {
                    // A new delegate is built on each read, bound to the control of the tab
                    // selected at that moment. A caller that keeps it across a tab change still
                    // targets the old tab.
                    return new AddRelatedItemsUtils.QueryExplorerObjectCheckStateDelegate(m_itemRevBomControl.QueryItemUIObjectCheckState);
                }
                return new AddRelatedItemsUtils.QueryExplorerObjectCheckStateDelegate(m_itemRevWhereUsedControl.QueryItemRevExplorerObjectCheckState);
            }
        }

        public AddRelatedItemsUtils.ChangeExplorerObjectCheckStateDelegate ChangeExplorerObjectCheckState
        {
            get 
            {
                if (m_tabControl.SelectedTabPage == m_bomTab)
                {
                    return new AddRelatedItemsUtils.ChangeExplorerObjectCheckStateDelegate(m_itemRevBomControl.ChangeItemUIObjectCheckState);
                }
                return new AddRelatedItemsUtils.ChangeExplorerObjectCheckStateDelegate(m_itemRevWhereUsedControl.ChangeItemRevExplorerObjectCheckState);
            }
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// When disposing is true, the designer container is released along with the tooltip it
			// holds.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddRelatedItemsForm));
            this.m_tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.m_bomTab = new DevExpress.XtraTab.XtraTabPage();
            this.m_itemRevBomControl = new Connectivity.Explorer.Item.ItemRevBomControl();
            this.m_whereUsedTab = new DevExpress.XtraTab.XtraTabPage();
            this.m_itemRevWhereUsedControl = new Connectivity.Explorer.Item.ItemRevWhereUsedControl();
            this.m_autoAddButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_okButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_helpButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_tabControl)).BeginInit();
            this.m_tabControl.SuspendLayout();
            this.m_bomTab.SuspendLayout();
            this.m_whereUsedTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tabControl
            // 
            resources.ApplyResources(this.m_tabControl, "m_tabControl");
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.SelectedTabPage = this.m_bomTab;
            this.m_helpProviderDialog.SetShowHelp(this.m_tabControl, ((bool)(resources.GetObject("m_tabControl.ShowHelp"))));
            this.m_tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.m_bomTab,
            this.m_whereUsedTab});
            this.m_tabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.m_tabControl_SelectedPageChanged);
            // 
            // m_bomTab
            // 
            this.m_bomTab.Appearance.PageClient.BackColor = System.Drawing.SystemColors.Control;
            this.m_bomTab.Appearance.PageClient.Options.UseBackColor = true;
            this.m_bomTab.Controls.Add(this.m_itemRevBomControl);
            this.m_bomTab.Name = "m_bomTab";
            resources.ApplyResources(this.m_bomTab, "m_bomTab");
            this.m_helpProviderDialog.SetShowHelp(this.m_bomTab, ((bool)(resources.GetObject("m_bomTab.ShowHelp"))));
            // 
            // m_itemRevBomControl
            // 
            this.m_itemRevBomControl.CompareMode = false;
            this.m_itemRevBomControl.Context = null;
            this.m_itemRevBomControl.ContextMenuProvider = null;
            this.m_itemRevBomControl.CurrentlySelectedBOMDate = new System.DateTime(((long)(0)));
            this.m_itemRevBomControl.CurrentlySelectedBOMType = BOMLinkAndRevisions.BOMType.PrimaryBOM;
            this.m_itemRevBomControl.DisplayStatus = false;
            resources.ApplyResources(this.m_itemRevBomControl, "m_itemRevBomControl");
            this.m_itemRevBomControl.EditError = false;
            this.m_itemRevBomControl.ExplorerDataModel = null;
            this.m_itemRevBomControl.IsDirty = false;
            this.m_itemRevBomControl.IsInDialog = false;
            this.m_itemRevBomControl.IsReordered = false;
            this.m_itemRevBomControl.IsRestoredOrder = false;
            this.m_itemRevBomControl.LockBomViewFilterToOnRows = false;
            this.m_itemRevBomControl.Name = "m_itemRevBomControl";
            this.m_itemRevBomControl.Parent = null;
            this.m_helpProviderDialog.SetShowHelp(this.m_itemRevBomControl, ((bool)(resources.GetObject("m_itemRevBomControl.ShowHelp"))));
            this.m_itemRevBomControl.ShowRefDesignators = false;
            this.m_itemRevBomControl.TipBomDisplayed = true;
            // 
            // m_whereUsedTab
            // 
            this.m_whereUsedTab.Appearance.PageClient.BackColor = System.Drawing.SystemColors.Control;
            this.m_whereUsedTab.Appearance.PageClient.Options.UseBackColor = true;
            this.m_whereUsedTab.Controls.Add(this.m_itemRevWhereUsedControl);
            this.m_whereUsedTab.Name = "m_whereUsedTab";
            resources.ApplyResources(this.m_whereUsedTab, "m_whereUsedTab");
            this.m_helpProviderDialog.SetShowHelp(this.m_whereUsedTab, ((bool)(resources.GetObject("m_whereUsedTab.ShowHelp"))));
            // 
            // m_itemRevWhereUsedControl
            // 
            this.m_itemRevWhereUsedControl.CurrentlySelectedDate = new System.DateTime(2007, 5, 16, 14, 31, 42, 543);
            this.m_itemRevWhereUsedControl.CurrentlySelectedType = BOMLinkAndRevisions.BOMType.PrimaryBOM;
            resources.ApplyResources(this.m_itemRevWhereUsedControl, "m_itemRevWhereUsedControl");
            this.m_itemRevWhereUsedControl.EnableContextMenu = true;
            this.m_itemRevWhereUsedControl.ExplorerDataModel = null;
            this.m_itemRevWhereUsedControl.IsInDialog = false;
            this.m_itemRevWhereUsedControl.Mode = Connectivity.Explorer.Item.ComponentMode.Active;
            this.m_itemRevWhereUsedControl.Name = "m_itemRevWhereUsedControl";
            this.m_helpProviderDialog.SetShowHelp(this.m_itemRevWhereUsedControl, ((bool)(resources.GetObject("m_itemRevWhereUsedControl.ShowHelp"))));
            // 
            // m_autoAddButton
            // 
            resources.ApplyResources(this.m_autoAddButton, "m_autoAddButton");
            this.m_autoAddButton.AutoWidthInLayoutControl = true;
            this.m_autoAddButton.Name = "m_autoAddButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_autoAddButton, ((bool)(resources.GetObject("m_autoAddButton.ShowHelp"))));
            this.m_autoAddButton.Click += new System.EventHandler(this.m_autoAddButton_Click);
            // 
            // m_okButton
            // 
            resources.ApplyResources(this.m_okButton, "m_okButton");
            this.m_okButton.AutoWidthInLayoutControl = true;
            this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_okButton.Name = "m_okButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_okButton, ((bool)(resources.GetObject("m_okButton.ShowHelp"))));
            this.m_okButton.Click += new System.EventHandler(this.m_okButtonClick);
            // 
            // m_cancelButton
            // 
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.AutoWidthInLayoutControl = true;
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_cancelButton, ((bool)(resources.GetObject("m_cancelButton.ShowHelp"))));
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.AutoWidthInLayoutControl = true;
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_helpButton, ((bool)(resources.GetObject("m_helpButton.ShowHelp"))));
            this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
            // 
            // AddRelatedItemsForm
            // 
            this.AcceptButton = this.m_okButton;
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.Controls.Add(this.m_autoAddButton);
            this.Controls.Add(this.m_helpButton);
            this.Controls.Add(this.m_tabControl);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.HelpKeyword = "ID_AddRelatedItem.htm";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "AddRelatedItemsForm";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((System.ComponentModel.ISupportInitialize)(this.m_tabControl)).EndInit();
            this.m_tabControl.ResumeLayout(false);
            this.m_bomTab.ResumeLayout(false);
            this.m_whereUsedTab.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Holds the tooltip, which is created with this container so that Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraTab.XtraTabControl m_tabControl;
        private DevExpress.XtraTab.XtraTabPage m_bomTab;
        private DevExpress.XtraTab.XtraTabPage m_whereUsedTab;
        private DevExpress.XtraEditors.SimpleButton m_okButton;
        private DevExpress.XtraEditors.SimpleButton m_cancelButton;
        private DevExpress.XtraEditors.SimpleButton m_helpButton;
        private ItemRevBomControl m_itemRevBomControl;
        private ItemRevWhereUsedControl m_itemRevWhereUsedControl;
        private DevExpress.XtraEditors.SimpleButton m_autoAddButton;
        private ToolTip m_toolTip;
        #endregion
    }
}
