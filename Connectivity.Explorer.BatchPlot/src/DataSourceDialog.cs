/*
 * Shows a list of plot sources for the user to edit and reports what changed. Each source with
 * targets appears as a top-level tree node, with one child node per target file. Five add commands
 * feed new sources through AddSource, and the remove command drops the focused top-level node from
 * m_currentSources. The OK handler then compares m_currentSources with the untouched
 * m_originalSources to fill the added and removed lists that callers read. The split Add button is
 * rewired on each add command so it repeats whichever add command was used last.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using DevExpress.XtraBars;
using DevExpress.XtraBars.Localization;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;

using Autodesk.DataManagement.Client.Framework.Forms.Internal;

using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Framework.Util;

namespace Connectivity.Explorer.BatchPlot
{

	public class DataSourceDialog : XtraExplorerDialog
	{
		private System.ComponentModel.IContainer components;

		#region Windows Controls

		private BarManager m_dataSourceBarManger;
		private BarDockControl barDockControlTop;
		private BarDockControl barDockControlBottom;
		private BarDockControl barDockControlLeft;
		private BarDockControl barDockControlRight;
		private Panel m_gridPanel;
		private global::DevExpress.XtraTreeList.TreeList m_dataSourceTreeList;
		private Panel m_buttonsPanel;
		private SimpleButton m_okButton;
		private SimpleButton m_cancelButton;
		private SimpleButton m_helpButton;
		private BarButtonItem m_addCmdItem;
		private PopupMenu m_addPopupMenu;
		private BarButtonItem m_addFilesCmdItem;
		private BarButtonItem m_addFoldersCmdItem;
		private BarButtonItem m_addFileSheetsCmdItem;
		private BarButtonItem m_removeCmdItem;
		private BarButtonItem m_plotHelpTopicsCmdItem;
		private Bar m_dataSourceToolBar;
		private global::DevExpress.XtraTreeList.Columns.TreeListColumn m_nameTreeColumn;
		private global::DevExpress.XtraTreeList.Columns.TreeListColumn m_revisionTreeColumn;
		private BarButtonItem m_addItemsCmdItem;
		private BarButtonItem m_addItemSheetsCmdItem; 

		#endregion //Windows Controls

		#region Objects

		//Input Data Sources
		private List<PlotSource> m_originalSources = new List<PlotSource>();

		//Current data source in the dialog
		private List<PlotSource> m_currentSources = new List<PlotSource>();

		//Store the new added sources
		private List<PlotSource> m_addedSources = new List<PlotSource>();

		//Store the removed sources
		private List<PlotSource> m_removedSources = new List<PlotSource>();

		/// <summary>
		/// Hands out image indexes from its ImageList, which Init installs as the tree's
		/// SelectImageList, so the indexes stored on each node resolve against the same list.
		/// </summary>
		private ImageInfoList m_imageInfoList = new ImageInfoList(false);

		#endregion //Objects

		#region Constructor

		/// <summary>
		/// Both lists receive the same PlotSource references, so the Contains checks in the OK
		/// handler compare these exact objects. Init must follow InitializeComponent because it
		/// reads the controls.
		/// </summary>
		public DataSourceDialog(List<PlotSource> originalSource)
		{
			InitializeComponent();
			m_originalSources.AddRange(originalSource);
			m_currentSources.AddRange(originalSource);
			Init();
			base.BarManager = m_dataSourceBarManger;
		}

		#endregion //Constructor

		#region Methods

		/// <summary>
		/// Initialize the dialog
		/// </summary>
		private void Init()
		{
			// Set the image for the button item
			m_addCmdItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.AddFiles);
			m_addFilesCmdItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.AddFiles);
			m_addFoldersCmdItem.Glyph = BatchPlotImages.GetImage(BatchPlotImages.ImageIds16.AddFolders);
			m_addFileSheetsCmdItem.Glyph = BatchPlotImages.GetImage(BatchPlotImages.ImageIds16.AddRelatedFileSheets);
			m_addItemsCmdItem.Glyph = BatchPlotImages.GetImage(BatchPlotImages.ImageIds16.AddItems);
			m_addItemSheetsCmdItem.Glyph = BatchPlotImages.GetImage(BatchPlotImages.ImageIds16.AddRelatedItemSheets);
			m_removeCmdItem.Glyph = BatchPlotImages.GetImage(BatchPlotImages.ImageIds16.RemoveFiles);
			m_plotHelpTopicsCmdItem.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Help);

			//The remove button stays disabled until a source node is focused
			m_removeCmdItem.Enabled = false;

			//Determine whether to show the "Add Items" or "Add Item Sheets" menu item and the tool bar button
			if (BatchPlotApp.Instance.IsItemSearchAvailable && ItemCOUIEnablementCache.Instance.ItemEnabled)
			{
				// Item commands appear only when item search is available and the item UI is
				// enabled; otherwise both are hidden from the menu and toolbar.
				m_addItemsCmdItem.Visibility = BarItemVisibility.Always;
				m_addItemSheetsCmdItem.Visibility = BarItemVisibility.Always;
			}
			else
			{
				m_addItemsCmdItem.Visibility = BarItemVisibility.Never;
				m_addItemSheetsCmdItem.Visibility = BarItemVisibility.Never;
			}

			// The image list is set before any node is appended so the indexes from GetImageIndex
			// refer to this list.
			m_dataSourceTreeList.SelectImageList = m_imageInfoList.ImageList;
			m_dataSourceTreeList.Nodes.Clear();
			// Initial sources go straight to the tree without SetTargetFiles. A source whose
			// Source is not an IExplorerObject, or that has no targets, gets no node but stays in
			// m_currentSources.
			AddSourceNodeToTreeList(m_currentSources);
		}

		/// <summary>
		/// Add the sources which have targets to the current sources and the tree list
		/// </summary>
		private void AddSource(List<PlotSource> addedSources)
		{
			// Null or empty input adds nothing.
			if (addedSources == null || addedSources.Count <= 0)
			{
				return;
			}

			List<PlotSource> validSources = new List<PlotSource>();
			foreach (PlotSource source in addedSources)
			{
				// Targets are computed here. A source that ends with no targets is dropped without
				// notice: of three picked sources, one with no targets leaves two added to both
				// the list and the tree.
				source.SetTargetFiles(false);
				if (source.Targets != null && source.Targets.Count > 0)
				{
					m_currentSources.Add(source);
					validSources.Add(source);
				}
			}
			// Only the new sources are passed, so nodes already in the tree are not appended
			// again.
			AddSourceNodeToTreeList(validSources);
		}

		/// <summary>
		/// Add a node for each source and a child node for each of its target files
		/// </summary>
		private void AddSourceNodeToTreeList(List<PlotSource> addedSources)
		{
			// BeginUpdate and EndUpdate bracket the loop so the tree repaints once for the whole
			// batch.
			m_dataSourceTreeList.BeginUpdate();
			foreach (PlotSource source in addedSources)
			{
				IExplorerObject sourceObject = source.Source as IExplorerObject;
				if (sourceObject != null && source.Targets != null && source.Targets.Count > 0)
				{
					int sourceImageIndex = m_imageInfoList.GetImageIndex(sourceObject.GetImage());
					// The value array fills the name and revision columns in order. Parent -1
					// makes a root node, and the same index serves as both the image and the
					// selected image.
					TreeListNode sourceNode = m_dataSourceTreeList.AppendNode(
						new object[] { source.Identity.PlotName, source.Source.GetRevisions(source.Settings) },
						-1, sourceImageIndex, sourceImageIndex, -1);
					// The Tag lets RemoveSource map the focused node back to its PlotSource.
					sourceNode.Tag = source;

					foreach (PlotFile target in source.Targets)
					{
						// Each file version is wrapped only to get its image.
						IExplorerObject fileObject = new FileVersionExplorerObject(target.FileVersion);
						int fileImageIndex = m_imageInfoList.GetImageIndex(fileObject.GetImage());
						// Passing sourceNode.Id as the parent nests the file under its source.
						TreeListNode fileNode = m_dataSourceTreeList.AppendNode(
							new object[] { target.FileVersion.Name, target.Revisions },
							sourceNode.Id, fileImageIndex, fileImageIndex, -1);
						fileNode.Tag = target;
					}
				}
			}
			m_dataSourceTreeList.EndUpdate();
		}

		/// <summary>
		/// Remove the focused source node
		/// </summary>
		private void RemoveSource()
		{
			TreeListNode node = m_dataSourceTreeList.FocusedNode;
			// Only top-level nodes with a Tag are removed; focused file nodes are ignored,
			// matching the enable rule in FocusedNodeChanged.
			if (node == null || node.Tag == null || node.ParentNode != null)
			{
				return;
			}

			PlotSource source = node.Tag as PlotSource;
			// List.Remove drops the first equal entry; removing the node also takes its file child
			// nodes with it.
			m_currentSources.Remove(source);
			m_dataSourceTreeList.BeginUpdate();
			m_dataSourceTreeList.Nodes.Remove(node);
			m_dataSourceTreeList.EndUpdate();
		}

		/// <summary>
		/// Make the add button run the last used add command
		/// </summary>
		private void ResetAddCmdItem(BarButtonItem newButtonItem, ItemClickEventHandler newClickHandler)
		{
			// All five handlers are unsubscribed so that exactly one stays attached. Removing a
			// delegate that is not attached does nothing, and a new delegate for the same method
			// and target matches the attached one.
			m_addCmdItem.ItemClick -= new ItemClickEventHandler(this.m_addFilesCmdItem_ItemClick);
			m_addCmdItem.ItemClick -= new ItemClickEventHandler(this.m_addFoldersCmdItem_ItemClick);
			m_addCmdItem.ItemClick -= new ItemClickEventHandler(this.m_addFileSheetsCmdItem_ItemClick);
			m_addCmdItem.ItemClick -= new ItemClickEventHandler(this.m_addItemsCmdItem_ItemClick);
			m_addCmdItem.ItemClick -= new ItemClickEventHandler(this.m_addItemSheetsCmdItem_ItemClick);
			// For example, after Add Folders is used, a plain click on the Add button opens the
			// folder picker again, with that command's glyph and hint.
			m_addCmdItem.ItemClick += newClickHandler;
			m_addCmdItem.Glyph = newButtonItem.Glyph;
			m_addCmdItem.Hint = newButtonItem.Hint;
		}

		#endregion //Methods

		#region Event Handler

		/// <summary>
		/// The lists are cleared first so pressing OK again does not pile up entries. Example:
		/// original {A,B} and current {B,C} yield added {C} and removed {A}.
		/// </summary>
		private void m_okButton_Click(object sender, EventArgs e)
		{
			m_addedSources.Clear();
			m_removedSources.Clear();

			foreach ( PlotSource ps in m_currentSources)
			{
				if (!m_originalSources.Contains(ps))
				{
					m_addedSources.Add(ps);
				}
			}
			foreach (PlotSource ps in m_originalSources)
			{
				if (!m_currentSources.Contains(ps))
				{
					m_removedSources.Add(ps);
				}
			}
			this.DialogResult = DialogResult.OK;
		}

		private void m_cancelButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void m_helpButton_Click(object sender, EventArgs e)
		{
			ShowHelp();
		}

		private void m_plotHelpTopicsCmdItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			ShowHelp();
		}

		private void m_addFilesCmdItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// The button is rewired before the picker runs, so it changes even if nothing is
			// picked. The sheets variant of each picker passes true.
			ResetAddCmdItem(m_addFilesCmdItem, new DevExpress.XtraBars.ItemClickEventHandler(this.m_addFilesCmdItem_ItemClick));
			AddSource(UIUtil.GetPlotSourceBySelectingFiles(false));
		}

		private void m_addFoldersCmdItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			ResetAddCmdItem(m_addFoldersCmdItem, new DevExpress.XtraBars.ItemClickEventHandler(this.m_addFoldersCmdItem_ItemClick));
			AddSource(UIUtil.GetPlotSourceBySelectingFolder());
		}

		private void m_addFileSheetsCmdItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			ResetAddCmdItem(m_addFileSheetsCmdItem, new DevExpress.XtraBars.ItemClickEventHandler(this.m_addFileSheetsCmdItem_ItemClick));
			AddSource(UIUtil.GetPlotSourceBySelectingFiles(true));
		}

		private void m_addItemsCmdItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			ResetAddCmdItem(m_addItemsCmdItem, new DevExpress.XtraBars.ItemClickEventHandler(this.m_addItemsCmdItem_ItemClick));
			AddSource(UIUtil.GetPlotSourceBySelectingItems(false));
		}

		private void m_addItemSheetsCmdItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			ResetAddCmdItem(m_addItemSheetsCmdItem, new DevExpress.XtraBars.ItemClickEventHandler(this.m_addItemSheetsCmdItem_ItemClick));
			AddSource(UIUtil.GetPlotSourceBySelectingItems(true));
		}

		private void m_removeCmdItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			RemoveSource();
		}

		private void m_dataSourceTreeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
		{
			// Remove is enabled only while a top-level source node has focus.
			if ((m_dataSourceTreeList.FocusedNode == null)||(m_dataSourceTreeList.FocusedNode.ParentNode != null))
			{
				m_removeCmdItem.Enabled = false;
			}
			else
			{
				m_removeCmdItem.Enabled = true;
			}
		}

		private void OnCreateCustomizationForm(object sender, CreateCustomizationFormEventArgs e)
		{
			// The sender is the bar manager raising the event; the toolbar customization form gets
			// cloned localizer strings and that manager's active look and feel.
			BarManager m =
				sender as BarManager;

			e.CustomizationForm =
				new ToolBarCustomizationForm(
				BarLocalizer.Active.Customization.Clone(),
				m.GetController().LookAndFeel.ActiveLookAndFeel);
		}

		#endregion //Event Handler

		#region Public Properties

		/// <summary>
		/// Get the added sources
		/// </summary>
		public List<PlotSource> AddedSources
		{
			// Returns the live list, which only the OK handler fills; after Cancel it holds
			// whatever it held before.
			get
			{
				return m_addedSources;
			}
		}

		/// <summary>
		/// Get the removed sources
		/// </summary>
		public List<PlotSource> RemovedSources
		{
			get
			{
				return m_removedSources;
			}
		}

		#endregion //Public Properties

		#region Font

		/// <summary>
		/// A system color change also re-applies the system icon-title font.
		/// </summary>
		protected override void OnSystemColorsChanged(EventArgs e)
		{
			base.OnSystemColorsChanged (e);
			SetFormFont();
		}

		private void SetFormFont()
		{
			System.Drawing.Font font = Connectivity.Common.SystemFonts.IconTitleFont;
			this.Font = font;
			// DefaultFont is set through the type, so it reaches DevExpress appearances beyond
			// this form, not only the tree's.
			DevExpress.Utils.AppearanceObject.DefaultFont = font;
			
			foreach (DevExpress.Utils.AppearanceObject obj in m_dataSourceTreeList.Appearance)
			{
				obj.Font = font;
			}
		}

		#endregion

		#region Dispose and Initialization

		/// <summary>
		/// The container owns the bar manager and popup menu, which were created with it in
		/// InitializeComponent.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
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
		/// The Add button starts bound to the add-files handler, which ResetAddCmdItem later swaps.
		/// Item Ids run from 0 to 8 with MaxItemId 9, and BeginInit/EndInit plus
		/// SuspendLayout/ResumeLayout bracket all property setup.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataSourceDialog));
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.m_dataSourceBarManger = new DevExpress.XtraBars.BarManager(this.components);
			this.m_dataSourceToolBar = new DevExpress.XtraBars.Bar();
			this.m_addCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_addPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
			this.m_addFilesCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_addFoldersCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_addFileSheetsCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_addItemsCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_addItemSheetsCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_removeCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_plotHelpTopicsCmdItem = new DevExpress.XtraBars.BarButtonItem();
			this.m_buttonsPanel = new Panel();
			this.m_okButton = new DevExpress.XtraEditors.SimpleButton();
			this.m_cancelButton = new DevExpress.XtraEditors.SimpleButton();
			this.m_helpButton = new DevExpress.XtraEditors.SimpleButton();
			this.m_gridPanel = new Panel();
			this.m_dataSourceTreeList = new DevExpress.XtraTreeList.TreeList();
			this.m_nameTreeColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.m_revisionTreeColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			((System.ComponentModel.ISupportInitialize)(this.m_dataSourceBarManger)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_addPopupMenu)).BeginInit();
			this.m_buttonsPanel.SuspendLayout();
			this.m_gridPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_dataSourceTreeList)).BeginInit();
			this.SuspendLayout();
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
			this.barDockControlTop.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
			this.m_helpProviderDialog.SetShowHelp(this.barDockControlTop, ((bool)(resources.GetObject("barDockControlTop.ShowHelp"))));
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
			this.barDockControlBottom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
			this.m_helpProviderDialog.SetShowHelp(this.barDockControlBottom, ((bool)(resources.GetObject("barDockControlBottom.ShowHelp"))));
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
			this.barDockControlLeft.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
			this.m_helpProviderDialog.SetShowHelp(this.barDockControlLeft, ((bool)(resources.GetObject("barDockControlLeft.ShowHelp"))));
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
			this.barDockControlRight.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
			this.m_helpProviderDialog.SetShowHelp(this.barDockControlRight, ((bool)(resources.GetObject("barDockControlRight.ShowHelp"))));
			// 
			// m_dataSourceBarManger
			// 
			this.m_dataSourceBarManger.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.m_dataSourceToolBar});
			this.m_dataSourceBarManger.DockControls.Add(this.barDockControlTop);
			this.m_dataSourceBarManger.DockControls.Add(this.barDockControlBottom);
			this.m_dataSourceBarManger.DockControls.Add(this.barDockControlLeft);
			this.m_dataSourceBarManger.DockControls.Add(this.barDockControlRight);
			this.m_dataSourceBarManger.Form = this;
			this.m_dataSourceBarManger.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.m_addCmdItem,
            this.m_addFilesCmdItem,
            this.m_addFoldersCmdItem,
            this.m_addFileSheetsCmdItem,
            this.m_removeCmdItem,
            this.m_plotHelpTopicsCmdItem,
            this.m_addItemsCmdItem,
            this.m_addItemSheetsCmdItem});
			this.m_dataSourceBarManger.MaxItemId = 9;
			this.m_dataSourceBarManger.CreateCustomizationForm += new CreateCustomizationFormEventHandler(this.OnCreateCustomizationForm);
			// 
			// m_dataSourceToolBar
			// 
			this.m_dataSourceToolBar.BarName = "ToolBar";
			this.m_dataSourceToolBar.DockCol = 0;
			this.m_dataSourceToolBar.DockRow = 0;
			this.m_dataSourceToolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.m_dataSourceToolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new LinkPersistInfo(BarLinkUserDefines.PaintStyle, this.m_addCmdItem, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.m_removeCmdItem, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_plotHelpTopicsCmdItem, true)});
			resources.ApplyResources(this.m_dataSourceToolBar, "m_dataSourceToolBar");
			// 
			// m_addCmdItem
			// 
			this.m_addCmdItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			resources.ApplyResources(this.m_addCmdItem, "m_addCmdItem");
			this.m_addCmdItem.DropDownControl = this.m_addPopupMenu;
			this.m_addCmdItem.Id = 0;
			this.m_addCmdItem.Name = "m_addCmdItem";
			this.m_addCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_addFilesCmdItem_ItemClick);
			// 
			// m_addPopupMenu
			// 
			this.m_addPopupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_addFilesCmdItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_addFoldersCmdItem),
            new LinkPersistInfo(BarLinkUserDefines.PaintStyle, this.m_addFileSheetsCmdItem, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
			new DevExpress.XtraBars.LinkPersistInfo(this.m_addItemsCmdItem, true),
			new DevExpress.XtraBars.LinkPersistInfo(this.m_addItemSheetsCmdItem)});
			this.m_addPopupMenu.Manager = this.m_dataSourceBarManger;
			this.m_addPopupMenu.Name = "m_addPopupMenu";
			// 
			// m_addFilesCmdItem
			// 
			resources.ApplyResources(this.m_addFilesCmdItem, "m_addFilesCmdItem");
			this.m_addFilesCmdItem.Id = 1;
			this.m_addFilesCmdItem.Name = "m_addFilesCmdItem";
			this.m_addFilesCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_addFilesCmdItem_ItemClick);
			// 
			// m_addFoldersCmdItem
			// 
			resources.ApplyResources(this.m_addFoldersCmdItem, "m_addFoldersCmdItem");
			this.m_addFoldersCmdItem.Id = 2;
			this.m_addFoldersCmdItem.Name = "m_addFoldersCmdItem";
			this.m_addFoldersCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_addFoldersCmdItem_ItemClick);
			// 
			// m_addFileSheetsCmdItem
			// 
			resources.ApplyResources(this.m_addFileSheetsCmdItem, "m_addFileSheetsCmdItem");
			this.m_addFileSheetsCmdItem.Id = 3;
			this.m_addFileSheetsCmdItem.Name = "m_addFileSheetsCmdItem";
			this.m_addFileSheetsCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_addFileSheetsCmdItem_ItemClick);
			// 
			// m_addItemsCmdItem
			// 
			resources.ApplyResources(this.m_addItemsCmdItem, "m_addItemsCmdItem");
			this.m_addItemsCmdItem.Id = 7;
			this.m_addItemsCmdItem.Name = "m_addItemsCmdItem";
			this.m_addItemsCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_addItemsCmdItem_ItemClick);
			// 
			// m_addItemSheetsCmdItem
			// 
			resources.ApplyResources(this.m_addItemSheetsCmdItem, "m_addItemSheetsCmdItem");
			this.m_addItemSheetsCmdItem.Id = 8;
			this.m_addItemSheetsCmdItem.Name = "m_addItemSheetsCmdItem";
			this.m_addItemSheetsCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_addItemSheetsCmdItem_ItemClick);
			// 
			// m_removeCmdItem
			// 
			resources.ApplyResources(this.m_removeCmdItem, "m_removeCmdItem");
			this.m_removeCmdItem.Id = 4;
			this.m_removeCmdItem.Name = "m_removeCmdItem";
			this.m_removeCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_removeCmdItem_ItemClick);
			// 
			// m_plotHelpTopicsCmdItem
			// 
			resources.ApplyResources(this.m_plotHelpTopicsCmdItem, "m_plotHelpTopicsCmdItem");
			this.m_plotHelpTopicsCmdItem.Id = 5;
			this.m_plotHelpTopicsCmdItem.Name = "m_plotHelpTopicsCmdItem";
			this.m_plotHelpTopicsCmdItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.m_plotHelpTopicsCmdItem_ItemClick);
			// 
			// m_buttonsPanel
			// 
			this.m_buttonsPanel.BackColor = System.Drawing.SystemColors.Control;
			this.m_buttonsPanel.Controls.Add(this.m_okButton);
			this.m_buttonsPanel.Controls.Add(this.m_cancelButton);
			this.m_buttonsPanel.Controls.Add(this.m_helpButton);
			resources.ApplyResources(this.m_buttonsPanel, "m_buttonsPanel");
			this.m_buttonsPanel.Name = "m_buttonsPanel";
			// 
			// m_okButton
			// 
			resources.ApplyResources(this.m_okButton, "m_okButton");
			this.m_okButton.Name = "m_okButton";
			this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
			// 
			// m_cancelButton
			// 
			resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
			// 
			// m_helpButton
			// 
			resources.ApplyResources(this.m_helpButton, "m_helpButton");
			this.m_helpButton.Name = "m_helpButton";
			this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
			// 
			// m_gridPanel
			// 
			this.m_gridPanel.Controls.Add(this.m_dataSourceTreeList);
			resources.ApplyResources(this.m_gridPanel, "m_gridPanel");
			this.m_gridPanel.Name = "m_gridPanel";
			// 
			// m_dataSourceTreeList
			// 
			this.m_dataSourceTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.m_nameTreeColumn,
            this.m_revisionTreeColumn});
			resources.ApplyResources(this.m_dataSourceTreeList, "m_dataSourceTreeList");
			this.m_dataSourceTreeList.Name = "m_dataSourceTreeList";
			this.m_dataSourceTreeList.OptionsMenu.EnableColumnMenu = false;
			this.m_dataSourceTreeList.OptionsView.ShowIndicator = false;
			this.m_dataSourceTreeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.m_dataSourceTreeList_FocusedNodeChanged);
			// 
			// m_nameTreeColumn
			// 
			resources.ApplyResources(this.m_nameTreeColumn, "m_nameTreeColumn");
			this.m_nameTreeColumn.FieldName = "NameColumn";
			this.m_nameTreeColumn.Name = "m_nameTreeColumn";
			this.m_nameTreeColumn.OptionsColumn.AllowEdit = false;
			this.m_nameTreeColumn.OptionsColumn.AllowMove = false;
			this.m_nameTreeColumn.OptionsColumn.AllowSort = false;
			this.m_nameTreeColumn.OptionsColumn.ReadOnly = true;
			// 
			// m_revisionTreeColumn
			// 
			resources.ApplyResources(this.m_revisionTreeColumn, "m_revisionTreeColumn");
			this.m_revisionTreeColumn.FieldName = "RevisionColumn";
			this.m_revisionTreeColumn.Name = "m_revisionTreeColumn";
			this.m_revisionTreeColumn.OptionsColumn.AllowEdit = false;
			this.m_revisionTreeColumn.OptionsColumn.AllowMove = false;
			this.m_revisionTreeColumn.OptionsColumn.AllowSort = false;
			this.m_revisionTreeColumn.OptionsColumn.ReadOnly = true;
			// 
			// DataSourceDialog
			// 
			this.AcceptButton = this.m_okButton;
			this.Appearance.Options.UseFont = true;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_cancelButton;
			this.Controls.Add(this.m_gridPanel);
			this.Controls.Add(this.m_buttonsPanel);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.HelpKeyword = "ID_PLOTHELPMENU.htm";
			this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.LookAndFeel.SkinName = "DevExpress Style";
			this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			this.LookAndFeel.UseWindowsXPTheme = true;
			this.Name = "DataSourceDialog";
			this.PersistLocation = true;
			this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			((System.ComponentModel.ISupportInitialize)(this.m_dataSourceBarManger)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_addPopupMenu)).EndInit();
			this.m_buttonsPanel.ResumeLayout(false);
			this.m_gridPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_dataSourceTreeList)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
