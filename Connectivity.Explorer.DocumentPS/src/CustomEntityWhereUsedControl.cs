/*
 * Shows which objects use the activated custom entity, as a where-used tree filtered by the
 * relationship options checked in a combo box. Activate keeps the entity, rebuilds the combo from
 * saved preferences and the server's filter options, and reloads the tree when it shows another
 * entity. Deactivate saves the checked options for that entity class, unsubscribes from data
 * changes and clears the tree. Populate turns the checked options into a filter list and loads the
 * tree. Combo edits, and data changes while active, call Populate again. Cloaked entities are
 * tracked in a flag and announced through PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using AMF = Autodesk.DataManagement.Client.Framework;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Foundation.Controls;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;

namespace Connectivity.Explorer.DocumentPS
{
/// <summary>
/// Tab page showing where the selected custom entity is used
/// </summary>
public partial class CustomEntityWhereUsedControl: TabPageControl, IExplorerControl, ICustomEntityCloakedControl, INotifyPropertyChanged
	{
	#region MEMBER VARIABLES

	/// <summary>
	/// Set by Activate when it gets a custom entity and cleared by Deactivate; OnDataChange reloads
	/// only while it is set.
	/// </summary>
	private bool m_isActived = false;
	private CustomEntityExplorerObject m_activatedCustomEntity = null;
	ExplorerSelectionContainer m_selectionSet = new ExplorerSelectionContainer();
	/// <summary>
	/// Reset on each Populate, then set if the entity itself is cloaked or the tree reports cloaked
	/// entities; read through HasCloakedEntities.
	/// </summary>
	private bool m_hasCloakedObjects = false;

	#endregion MEMBER VARIABLES

	#region CONST_STRING
	/// <summary>
	/// WhereUsed is a section prefix joined with the entity's EntityClassId, so each entity class
	/// keeps its own saved filter choice under the RelationshipFilters key.
	/// </summary>
	private class Constants
	{
		public const string WhereUsed = "Custom Entity Revision Where Used";
		public const string RelationshipFilters = "Custom Entity RelationshipFilters";
    }

	#endregion CONSTANT_STRING

	/// <summary>
	/// Constructor
	/// </summary>
	public CustomEntityWhereUsedControl()
	{
		// This call is required by the Windows Form Designer.
		InitializeComponent();
		Initialize();

		// Sign-out clears the tree whether or not the tab is active.
		VaultExplorerAppBase.Instance.AppSignout += new EventHandler(Instance_AppSignout);
	}

	/// <summary>
	/// Initialize parameters of the control
	/// </summary>
	private void Initialize()
	{
		// Rows selected in the tree go into m_selectionSet, which SelectionSet and
		// SelectionProvider both expose.
		entityWhereUsedTree.SelectionSet = m_selectionSet;
		entityWhereUsedTree.UpdateDockedPropertiesGrid = true;
		entityWhereUsedTree.StatsChanged += entityWhereUsedTree_StatsChanged;
		entityWhereUsedTree.CloakedEntitiesLoaded += entityWhereUsedTree_CloakedEntitiesLoaded;
	}

	/// <summary>
	/// Get the text to be shown on the page's tab.
	/// </summary>
	public override string Label
	{
		get { return Resource.CustomEntityPreviewTabWhereUsed; }
	}

	/// <summary>
	/// Gets the control that implements this interface. 
	/// </summary>
	public Control Control
	{
		get { return this; }
	}

	/// <summary>
	/// Requests this control to display information about the given object.
	/// </summary>
	/// <param name="activatedObject"></param>
	public void Activate(IExplorerObject activatedObject)
	{
		// Any other kind of object sets the field to null and returns without changing m_isActived
		// or the tree.
		m_activatedCustomEntity = activatedObject as CustomEntityExplorerObject;
		if (null == m_activatedCustomEntity)
			return;

		m_isActived = true;

		// Rebuilt before Populate because Populate reads the combo's checked items.
		InitializeContentFilter();

		if ((entityWhereUsedTree.ActiveEntity == null) ||
			!m_activatedCustomEntity.CustomEntity.Equals(entityWhereUsedTree.ActiveEntity))
		{
			Populate();
		}

		// Deactivate removes this with a new delegate; that works because delegates compare equal
		// when their target and method match.
		ExplorerApp.Application.DataChange += new EventHandler<DataChangeEventArgs>(OnDataChange);
	}

	/// <summary>
	/// Requests this control to deactivate the information about the given object.
	/// </summary>
	public void Deactivate()
	{
		m_selectionSet.Clear();
		m_isActived = false;
		// Must run before m_activatedCustomEntity is set to null, because the preference section
		// name needs its EntityClassId.
		SaveOptions();
		ExplorerApp.Application.DataChange -= new EventHandler<DataChangeEventArgs>(OnDataChange);

		m_selectionSet.Clear();
		m_activatedCustomEntity = null;
		entityWhereUsedTree.ClearContents(false);
    }

	/// <summary>
	/// Gets the selection set of this page.
	/// </summary>
	public ExplorerSelectionSet SelectionSet
	{
		get { return this.m_selectionSet; }
	}

	public ISelectionProvider SelectionProvider
	{
		get { return m_selectionSet; }
	}

	/// <summary>
	/// Called when the user makes a selection using the UI.
	/// </summary>
	/// <param name="selection"></param>
	public void SetSelection(IExplorerObject selection, SetSelectionCallback callback)
	{
		// Selection requests are ignored and the callback is never called.
		return;
	}

	/// <summary>
	/// Gets the customizer for this window.
	/// </summary>
	public ICustomizer Customizer
	{
		get
		{
			return entityWhereUsedTree.Customizer;
		}
	}

	/// <summary>
	/// Gets the set of command providers for this window.
	/// </summary>
	public CommandProviderSet CommandProviders
	{
		get
		{
			return entityWhereUsedTree.CommandProviders;
		}
	}

	/// <summary>
	/// Callback for app sign out notification.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void Instance_AppSignout(object sender, EventArgs e)
	{
		entityWhereUsedTree.ClearContents(false);
	}

	private void m_contentFilterCombo_EditValueChanged(object sender, EventArgs e)
	{
		Populate();
	}

	private void entityWhereUsedTree_StatsChanged(object sender, EventArgs e)
	{
		// The info icon's tooltip shows the tree's direct and total parent counts.
		string text = string.Format(Resource.RevisionWhereUsedTabToolTip, entityWhereUsedTree.DirectParents, entityWhereUsedTree.TotalParents);
		m_toolTip.SetToolTip(m_infoPictureBox, text);
	}

	private void entityWhereUsedTree_CloakedEntitiesLoaded(object sender, EventArgs e)
	{
		m_hasCloakedObjects = true;
		// Listeners see the change under the name "CustomEntityCloaked".
		if (null != PropertyChanged)
			PropertyChanged(this, new PropertyChangedEventArgs("CustomEntityCloaked"));
	}

	private void InitializeContentFilter()
	{
		// we need to customize the content filter at run-time

		string customizedSectionName =
			Constants.WhereUsed + m_activatedCustomEntity.CustomEntity.EntityClassId;
		// The sentinel default means nothing was saved, so every option is checked. A saved "A, B"
		// splits into "A" and " B", is trimmed, and checks only A and B. A saved empty string is
		// not the sentinel, so it checks nothing.
		string filters = AMF.Forms.Library.ApplicationPreferences.Get(
			customizedSectionName, Constants.RelationshipFilters, "NO_FILTERS_F259984109BE495D885C06475B671974");
		bool showAllWorkFlowStatus = (string.Compare("NO_FILTERS_F259984109BE495D885C06475B671974", filters) == 0);
		string[] showFilters = filters.Split(new char[] { ',' });

		List<string> showFilterList = new List<string>();
		foreach (string f in showFilters)
		{
			if (!string.IsNullOrEmpty(f))
				showFilterList.Add(f.Trim());


		}

		// Detached while items are cleared and added so the rebuild does not run Populate. It is
		// attached again at the end.
		m_contentFilterCombo.EditValueChanged -= m_contentFilterCombo_EditValueChanged;
		m_contentFilterCombo.Properties.Items.Clear();

		GetRelationshipLoadOnDemandFilterOptions getFilters = new GetRelationshipLoadOnDemandFilterOptions(ConnectionManager.Instance.Connection);
		RequestRuntimeManager.Instance.RequestExecutor.Execute(getFilters);
		// the previous filter list includes one FilterId == Items
		// which is no longer needed
		foreach (RelationshipFilterOption option in getFilters.Result.OrderBy(o => o.FilterName))
		{
			// These two filter ids are never offered.
			if (option.FilterId == "Items" || option.FilterId == "ChangeOrder")
				continue;
			bool check = (showAllWorkFlowStatus) || showFilterList.Contains(option.FilterId);
			m_contentFilterCombo.Properties.Items.Add(option, check);
		}

		// The select-all entry appears only when there are at least two options.
		m_contentFilterCombo.Properties.SelectAllItemVisible = (m_contentFilterCombo.Properties.Items.Count > 1);
		m_contentFilterCombo.EditValueChanged += m_contentFilterCombo_EditValueChanged;
		m_contentFilterCombo.ToolTip = Resource.contentFilterToolTip;
	}

	/// <summary> A command changed data the views show: the tab loads its object again while it is shown. </summary>
	private void OnDataChange(object sender, DataChangeEventArgs e)
	{
		if (m_isActived)
			Populate();
	}

	protected void Populate()
	{
		// Reset before the null check, so with no entity the flag stays false.
		m_hasCloakedObjects = false;
		if (null == m_activatedCustomEntity)
			return;

		if (m_activatedCustomEntity.CustomEntity.IsCloaked)
			m_hasCloakedObjects = true;

		Cursor prevCursor = Cursor;
		Cursor = Cursors.WaitCursor;

		try
		{
			// Only checked items count; if nothing is checked the list is empty.
			List<RelationshipFilterOption> filters = new List<RelationshipFilterOption>();
			foreach (CheckedListBoxItem item in m_contentFilterCombo.Properties.Items)
			{
				if (item.CheckState == CheckState.Checked)
					filters.Add(item.Value as RelationshipFilterOption);
			}

			AnyObjectType anyObjType = new AnyObjectType();
			// Built from the property providers of a fresh AnyObjectType, for the tree to use when
			// it loads.
			CustomEntityWhereUsedAnyEntityPropertyProvider customEntityPropertyProvider = new CustomEntityWhereUsedAnyEntityPropertyProvider(anyObjType.MultiPropertyProvider.Providers);
			entityWhereUsedTree.LoadEntity((Connectivity.Request.Foundation.Currency.IEntity)m_activatedCustomEntity.CustomEntity,
				customEntityPropertyProvider,
				true /*doRefresh*/, true /*useDefaultFilter*/, filters);
		}
		finally
		{
			// The previous cursor comes back even if loading throws.
			Cursor = prevCursor;
		}
	}

	/// <summary>
	/// Stores the checked relationship filters in the application preferences.
	/// </summary>
	private void SaveOptions()
	{
		// The ids are joined with commas, the format InitializeContentFilter splits. An empty list
		// saves an empty string, so next time nothing is checked rather than everything.
		List<string> showList = new List<string>();
		foreach (CheckedListBoxItem item in m_contentFilterCombo.Properties.Items)
		{
			if (item.CheckState == CheckState.Checked)
				showList.Add(((RelationshipFilterOption)item.Value).FilterId);
		}

		// With no activated entity there is no section name, so nothing is saved.
		if (null != m_activatedCustomEntity)
		{
			string customizedSectionName =
				Constants.WhereUsed + m_activatedCustomEntity.CustomEntity.EntityClassId;
			AMF.Forms.Library.ApplicationPreferences.Set(
				customizedSectionName, Constants.RelationshipFilters, string.Join(",", showList.ToArray()));
		}
	}

	public event PropertyChangedEventHandler PropertyChanged;
	public bool HasCloakedEntities { get { return m_hasCloakedObjects; } }

	#region BOILER_PLATE_CODE
	/// <summary>
	/// Clean up any resources being used.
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
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomEntityWhereUsedControl));
		DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
		this.entityWhereUsedTree = new Connectivity.Explorer.Foundation.Controls.EntityWhereUsedTree();
		this.m_toolTip = new DevExpress.Utils.ToolTipController(this.components);
		this.panel1 = new System.Windows.Forms.Panel();
		this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
		this.m_infoPictureBox = new System.Windows.Forms.PictureBox();
		this.m_contentFilterCombo = new DevExpress.XtraEditors.CheckedComboBoxEdit();
		this.m_topPanel = new System.Windows.Forms.Panel();
		this.panel1.SuspendLayout();
		this.tableLayoutPanel1.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.m_infoPictureBox)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.m_contentFilterCombo.Properties)).BeginInit();
		this.m_topPanel.SuspendLayout();
		this.SuspendLayout();
		// 
		// entityWhereUsedTree
		// 
		this.entityWhereUsedTree.Dock = System.Windows.Forms.DockStyle.Fill;
		this.entityWhereUsedTree.Location = new System.Drawing.Point(0, 38);
		this.entityWhereUsedTree.Name = "m_entityWhereUsedTree";
		this.entityWhereUsedTree.Size = new System.Drawing.Size(701, 377);
		this.entityWhereUsedTree.TabIndex = 6;
		// 
		// panel1
		// 
		this.panel1.Controls.Add(this.tableLayoutPanel1);
		this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
		this.panel1.Location = new System.Drawing.Point(0, 0);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(701, 38);
		this.panel1.TabIndex = 3;
		// 
		// tableLayoutPanel1
		// 
		this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
		this.tableLayoutPanel1.ColumnCount = 3;
		this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		this.tableLayoutPanel1.Controls.Add(this.m_infoPictureBox, 2, 0);
		this.tableLayoutPanel1.Controls.Add(this.m_contentFilterCombo, 0, 0);
		this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 5);
		this.tableLayoutPanel1.Name = "tableLayoutPanel1";
		this.tableLayoutPanel1.RowCount = 1;
		this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanel1.Size = new System.Drawing.Size(695, 29);
		this.tableLayoutPanel1.TabIndex = 5;
		// 
		// m_infoPictureBox
		// 
		this.m_infoPictureBox.Image = global::Connectivity.Explorer.DocumentPS.Resource.VistaInfoIcon_16;
		this.m_infoPictureBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
		this.m_infoPictureBox.Location = new System.Drawing.Point(676, 3);
		this.m_infoPictureBox.Name = "m_infoPictureBox";
		this.m_infoPictureBox.Size = new System.Drawing.Size(16, 23);
		this.m_infoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
		this.m_infoPictureBox.TabIndex = 2;
		this.m_infoPictureBox.TabStop = false;
		// 
		// m_contentFilterCombo
		// 
		this.m_contentFilterCombo.Dock = System.Windows.Forms.DockStyle.Fill;
		this.m_contentFilterCombo.EditValue = "";
		this.m_contentFilterCombo.Location = new System.Drawing.Point(3, 3);
		this.m_contentFilterCombo.Name = "m_contentFilterCombo";
		this.m_contentFilterCombo.Properties.AutoHeight = false;
		this.m_contentFilterCombo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
		this.m_contentFilterCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, ((System.Drawing.Image)(resources.GetObject("m_contentFilterCombo.Properties.Buttons"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", null, null, true)});
		this.m_contentFilterCombo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
		this.m_contentFilterCombo.Size = new System.Drawing.Size(26, 23);
		this.m_contentFilterCombo.TabIndex = 4;
		// 
		// m_topPanel
		// 
		this.m_topPanel.Controls.Add(this.panel1);
		this.m_topPanel.Dock = System.Windows.Forms.DockStyle.Top;
		this.m_topPanel.Location = new System.Drawing.Point(0, 0);
		this.m_topPanel.Name = "m_topPanel";
		this.m_topPanel.Size = new System.Drawing.Size(701, 38);
		this.m_topPanel.TabIndex = 5;
		// 
		// CustomEntityWhereUsedControl
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.entityWhereUsedTree);
		this.Controls.Add(this.m_topPanel);
		this.Name = "CustomEntityWhereUsedControl";
		this.Size = new System.Drawing.Size(701, 415);
		this.panel1.ResumeLayout(false);
		this.tableLayoutPanel1.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.m_infoPictureBox)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.m_contentFilterCombo.Properties)).EndInit();
		this.m_topPanel.ResumeLayout(false);
		this.ResumeLayout(false);

	}
	#endregion

	private IContainer components;
    private EntityWhereUsedTree entityWhereUsedTree;
    protected DevExpress.Utils.ToolTipController m_toolTip;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.PictureBox m_infoPictureBox;
    private DevExpress.XtraEditors.CheckedComboBoxEdit m_contentFilterCombo;
    private Panel m_topPanel;
	#endregion BOILER_PLATE_CODE
}
}
