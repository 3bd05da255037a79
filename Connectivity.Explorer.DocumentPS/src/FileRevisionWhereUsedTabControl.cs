/*
 * Shows where a file revision is used. When activated with a file object, it fills a revision
 * dropdown, a released-biased toggle and a relationship content filter, then Populate loads the
 * where-used tree for the chosen version. Changing any of those controls reloads through Populate,
 * as does a data change while the tab is active. Two flags bracket programmatic changes so the
 * change handlers do not start extra loads. The Get Latest choice and checked filters are saved to
 * application preferences on Deactivate and read back on activation, and hot-cell calls go first
 * to handlers added by Register.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using System.ComponentModel;
using System.Drawing;
using Connectivity.Services.Document;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Common;
using Connectivity.Application.VaultBase;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Explorer.Foundation.Controls;
using Connectivity.Common.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Connectivity.Request.Common;
using Connectivity.Request.Document;
using Connectivity.Request.DocumentPS;
using DevExpress.XtraPrinting.Export.Pdf;

namespace Connectivity.Explorer.DocumentPS
{
	public partial class FileRevisionWhereUsedTabControl : TabPageControl, IExplorerControl, IHotCellHandler, IFileTabControl, IHotCellHandlerRegister, INotifyPropertyChanged
	{
		#region Constants

		/// <summary>
		/// Declared with new because it hides an inherited member of the same name; the last three
		/// strings are the preference section and the two keys read and written by
		/// PopulateWithSelectedFile, initializeContentFilter and SaveOptions.
		/// </summary>
		private new class Constants
		{
			public const string SERVICE_NAME = "Revision Where Used TreeList";
			public const string RevisionWhereUsed = "Revision Where Used";
			public const string GetLatestOption = "Get Latest";
			public const string RelationshipFilters = "RelationshipFilters";
		}

		#endregion Constants

		/// <summary>
		/// Given to the tree in Initialize, so rows selected there are what SelectionSet and
		/// SelectionProvider expose; Deactivate empties it.
		/// </summary>
		private ExplorerSelectionContainer m_selectionSet = new ExplorerSelectionContainer();
		/// <summary>
		/// Maps a property SystemName to its registered handler; an entry here takes precedence
		/// over the built-in attachments handling.
		/// </summary>
		private Dictionary<string, IHotCellHandler> m_hotCellHandlers = new Dictionary<string, IHotCellHandler>();
		private FolderViewData m_folderViewData;
		/// <summary>
		/// Set by Populate from the loaded file and by the tree's CloakedEntitiesLoaded event;
		/// cleared on Deactivate.
		/// </summary>
		private bool m_fileCloaked;
		/// <summary>
		/// While true, Populate resets the released-biased toggle to its default for the chosen
		/// version, and the toggle's CheckedChanged handler skips its own reload.
		/// </summary>
		private bool m_defaultReleaseBiasedOption;
		/// <summary>
		/// While true, selection changes made to the revision dropdown do not trigger a reload.
		/// </summary>
		private bool m_initializingGetLatestOption;
		/// <summary>
		/// Lets OnDataChange reload only while the tab is active.
		/// </summary>
		private bool m_isActived = false;

		public FileRevisionWhereUsedTabControl() : base()
		{
			// The designer controls must exist before Initialize wires the tree and dropdown
			// events.
			this.InitializeComponent();
			this.Initialize();

			m_toolTip.SetToolTip(m_releasedBiased, Resource.NonReleasedBiasedToolTip);

			// Dispose unsubscribes, so the theme singleton does not hold this control alive.
			Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.OnApplyTheme += Instance_OnApplyTheme;
			// Applies the current theme once now; later theme changes arrive through the event.
			this.Instance_OnApplyTheme(this, null);

			VaultExplorerAppBase.Instance.AppSignout += new EventHandler(Instance_AppSignout);
		}

		public override string Label
		{
			get
			{
				return Resource.FilePreviewTabWhereUsed;
			}
		}

		public override string HelpContext
		{
			get
			{
				return "Where Used";
			}
		}

		#region IExplorerControl Members

		public Control Control
		{
			get
			{
				return this;
			}
		}

		public void Activate(IExplorerObject activeObject)
		{
			FileExplorerObject fileObj = activeObject as FileExplorerObject;

			if (fileObj is null)
				return;

			m_isActived = true;

			initializeContentFilter();

			// Reloads only when the tree is empty or holds a different version of this file, so
			// reactivating on the same file keeps the loaded tree.
			if (m_entityWhereUsedTree.ActiveEntity is null || !new Connectivity.Services.Document.FileVersion(fileObj.File).Equals(m_entityWhereUsedTree.ActiveEntity))
			{
				this.PopulateWithSelectedFile(new Connectivity.Services.Document.File(fileObj.File));
			}

			// Runs after loading because the dropdown selection decides whether the content filter
			// is editable.
			configureContentFilterOption();
		}

		public void Deactivate()
		{
			m_isActived = false;

			// Preferences are saved first, while the dropdown selection and checked filters are
			// still those the user left.
			SaveOptions();

			m_fileCloaked = false;

			// Pairs with the subscription made by the FolderViewData setter; nulling the field
			// below lets the next assignment subscribe again.
			ExplorerApp.Application.DataChange -= OnDataChange;            
			m_selectionSet.Clear();
            m_entityWhereUsedTree.ClearContents(false);
			m_folderViewData = null;
		}

		public ExplorerSelectionSet SelectionSet
		{
			get
			{
				return m_selectionSet;
			}
		}

		public ISelectionProvider SelectionProvider
		{
			get
			{
				return m_selectionSet;
			}
		}

		public void SetSelection(IExplorerObject selection, SetSelectionCallback callback)
		{
		}

		public ICustomizer Customizer
		{
			get
			{
				return m_entityWhereUsedTree.Customizer;
			}
		}

		public CommandProviderSet CommandProviders
		{
			get
			{
				return m_entityWhereUsedTree.CommandProviders;
			}
		}

		#endregion IExplorerControl Members

		#region IHotCellHandler Members

		/// <summary>
		/// Uses the handler registered for the column's SystemName if there is one. Otherwise, for
		/// a HasAttachments cell whose value prints as True, it appends the ctrl-click hint to the
		/// existing tip, or to the grid's default attachments tip when there is none. Example: a
		/// null tip and a true value give GridHasAttachmentsToolTip, a newline, then
		/// ctrlClickMessage.
		/// </summary>
		public string GetHotCellToolTip(IExplorerObject explorerObject, PropertyDefinition propDef, object currentValue, string currentToolTip)
		{
			string toolTip = currentToolTip;

			IHotCellHandler handler = null;

			if (m_hotCellHandlers != null)
			{
				if (m_hotCellHandlers.ContainsKey(propDef.SystemName))
				{
					handler = m_hotCellHandlers[propDef.SystemName];
				}
			}

			if (handler != null)
			{
				toolTip = handler.GetHotCellToolTip(explorerObject, propDef, currentValue, currentToolTip);
			}
			else
			{
				if (propDef.SystemName == "Entity!HasAttachments")
				{
					if (currentValue != null && currentValue.ToString() == bool.TrueString)
					{
						if (toolTip == null)
						{
							toolTip = BaseGridState.GridHasAttachmentsToolTip;
						}
						toolTip = toolTip + "\n" + Resource.ctrlClickMessage;
					}
				}
			}

			return toolTip;
		}

		/// <summary>
		/// Same lookup as GetHotCellToolTip: a registered handler decides, otherwise only a
		/// HasAttachments cell whose value prints as True is hot.
		/// </summary>
		public bool IsHotCell(IExplorerObject row, PropertyDefinition propDef, object currentValue)
		{
			bool hotCell = false;
			IHotCellHandler handler = null;

			if (m_hotCellHandlers != null)
			{
				if (m_hotCellHandlers.ContainsKey(propDef.SystemName))
				{
					handler = m_hotCellHandlers[propDef.SystemName];
				}
			}

			if (handler != null)
			{
				hotCell = handler.IsHotCell(row, propDef, currentValue);
			}
			else
			{
				if (propDef.SystemName == "Entity!HasAttachments")
				{
					if (currentValue != null && currentValue.ToString() == bool.TrueString)
					{
						hotCell = true;
					}
				}
			}

			return hotCell;
		}

		/// <summary>
		/// A registered handler consumes the click; otherwise a HasAttachments click runs
		/// RevAttachmentsCommand whatever the cell value.
		/// </summary>
		public void OnHotCellClicked(IExplorerObject row, PropertyDefinition propDef, object currentValue, bool shiftKeyDown)
		{
			IHotCellHandler handler = null;

			if (m_hotCellHandlers != null)
			{
				if (m_hotCellHandlers.ContainsKey(propDef.SystemName))
				{
					handler = m_hotCellHandlers[propDef.SystemName];
				}
			}

			if (handler != null)
			{
				 handler.OnHotCellClicked(row, propDef, currentValue, shiftKeyDown);
				return;
			}

            if (propDef.SystemName == "Entity!HasAttachments")
			{
				RevAttachmentsCommand cmd = new RevAttachmentsCommand();
				cmd.Execute();
			}
		}

		#endregion IHotCellHandler Members

		#region IFileTabControl Members

		/// <summary>
		/// The getter creates an empty instance on demand. The setter subscribes to application
		/// data changes only while the field is null, so assigning again while a value is held does
		/// not subscribe twice.
		/// </summary>
		public FolderViewData FolderViewData
		{
			get
			{
				if (m_folderViewData is null)
				{
					m_folderViewData = new FolderViewData();
				}
				return m_folderViewData;
			}
			set
			{
				if (m_folderViewData is null)
				{
					ExplorerApp.Application.DataChange += OnDataChange;
				}
				m_folderViewData = value;
			}
		}

		public bool FileCloaked
		{
			get
			{
				return m_fileCloaked;
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Shows an error and stops when no versions come back for the file. Otherwise it fills the
		/// revision dropdown from the latest version, picks a row, and loads with default
		/// released-biased handling.
		/// </summary>
		private void PopulateWithSelectedFile(File file)
		{
            SortedList<int, FileVersionExplorerObject> fileVersions = FolderViewData.GetFileVersions(file);

            if (fileVersions is null || fileVersions.Count == 0)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(
                    Resource.ItemNotFoundOnServer,
                    Resource.ErrorPropulateFolderViewTitle);

                return;
            }

            // Suppresses the dropdown's SelectionChanged reload while its data source and
            // selection are set here.
            m_initializingGetLatestOption = true;

            int latestVersionNumber = FolderViewData.GetLatestVersionNumberFromList(fileVersions);
            FileVersion fileVersion = fileVersions[latestVersionNumber].FileVersion;
            // The returned index is the one selected below when Get Latest is not preferred.
            int selectedDataSourceIndex = FileRevisionUtils.SetRevisionControlDataSourceShort(m_revisionSelectionControl, fileVersion, true);

            if (m_revisionSelectionControl.DataSource is null || m_revisionSelectionControl.DataSource.Count <= 0)
            {
                return;
            }

            // A file without a real revision gets index 0 and a disabled dropdown, leaving nothing
            // to choose.
            if (fileVersion.RevisionInfo.IsNullRevision)
            {
                selectedDataSourceIndex = 0;
                m_revisionSelectionControl.Enabled = false;
            }
            else
            {
                m_revisionSelectionControl.Enabled = true;
            }

            // The preference defaults to false, so without a saved value the index returned by the
            // fill is used.
            if (Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences.Get(Constants.RevisionWhereUsed, Constants.GetLatestOption, false ) )
            {
            	m_revisionSelectionControl.SelectDataSourceByIndex(0);
            }
            else
            {
            	m_revisionSelectionControl.SelectDataSourceByIndex(selectedDataSourceIndex);
            }

            // Cleared before Populate; the default-bias flag brackets Populate so the toggle's
            // change handler does not load a second time.
            m_initializingGetLatestOption = false;
            m_defaultReleaseBiasedOption = true;
            Populate();
            m_defaultReleaseBiasedOption = false;
		}

		/// <summary>
		/// Loads the tree for the dropdown's version with the checked content filters and the
		/// released-biased setting, then records whether the file is cloaked.
		/// </summary>
		private void Populate()
		{
			if (m_revisionSelectionControl.DataSource is null || m_revisionSelectionControl.DataSource.Count <= 0)
			{
				return;
			}

			bool isLatest = false;
			RevisionSelectionDropDownControl.FileVersionsDataRow fileVersionData
				= m_revisionSelectionControl.SelectedDataSource as RevisionSelectionDropDownControl.FileVersionsDataRow;
			// A selection that is not a specific version row means latest: the version comes from
			// the row at index 1, and isLatest is passed to the tree.
			if (fileVersionData is null )
			{
				isLatest = true;
				fileVersionData = m_revisionSelectionControl.DataSource[1] as RevisionSelectionDropDownControl.FileVersionsDataRow;
			}
			FileVersion fileVersion = fileVersionData.FileVersion;

			using (new ControlCursorChanger(Cursors.WaitCursor, this))
			{

				// Set only for loads that follow a new file or revision, where the toggle gets the
				// default for this version and latest flag.
				if (m_defaultReleaseBiasedOption)
				{
					m_releasedBiased.Checked = FileRevisionUtils.GetDefaultReleasedBiasedOption(fileVersion, isLatest);
				}

				bool releaseBiased = m_releasedBiased.Checked;

                var contentFilterOptions = new List<RelationshipFilterOption>();



                // Collects the RelationshipFilterOption values of checked items; an empty list is
                // passed when none are checked.
                foreach (CheckedListBoxItem item in m_contentFilterCombo.Properties.Items)
                {
                    if (item.CheckState == CheckState.Checked)
                    {
                        contentFilterOptions.Add(item.Value as RelationshipFilterOption);
                    }
                }


				// Wraps every provider of AnyObjectType so the tree's grid keeps its layout in
				// WhereUsedGridState.
				var anyType = new AnyObjectType();
				var anyPropertyProvider = new AnyEntityPropertyProvider(anyType.MultiPropertyProvider.Providers);
                m_entityWhereUsedTree.LoadEntity(fileVersion, 
                    anyPropertyProvider, 
                    isLatest, 
                    releaseBiased, 
                    contentFilterOptions);

				// The cloaked state follows the loaded file; CloakedEntitiesLoaded may set it to
				// true afterwards.
				if (fileVersion.File.Cloaked)
				{
					m_fileCloaked = true;
				}
				else
				{
					m_fileCloaked = false;
				}

			}
		}

		private void Initialize()
		{
			m_entityWhereUsedTree.SelectionSet = m_selectionSet;
			m_entityWhereUsedTree.HotCellHandler = this;
			m_entityWhereUsedTree.UpdateDockedPropertiesGrid = true;
			m_entityWhereUsedTree.StatsChanged += new EventHandler(entityWhereUsedTree_StatsChanged);
			m_entityWhereUsedTree.CloakedEntitiesLoaded += new EventHandler(entityWhereUsedTree_CloakedEntitiesLoaded);

			m_revisionSelectionControl.SelectionChanged += new EventHandler(this.m_revisionSelectionControl_SelectionChanged);
		}

        /// <summary>
        /// Rebuilds the filter list from the server on each activation and checks those whose
        /// FilterId was saved; for example, a saved value "Items, ChangeOrder" splits and trims to
        /// Items and ChangeOrder.
        /// </summary>
        private void initializeContentFilter()
        {
            var loadedFilters = Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences.Get(Constants.RevisionWhereUsed, Constants.RelationshipFilters, string.Empty).Split(new char[] { ',' });
            var cachedContentFilters = new List<string>();

            foreach (var item in loadedFilters)
            {
                cachedContentFilters.Add(item.Trim());
            }

            // Detached while items are cleared and re-added so the rebuild does not trigger
            // Populate; reattached at the end.
            m_contentFilterCombo.EditValueChanged -= m_contentFilterCombo_EditValueChanged;

            m_contentFilterCombo.Properties.Items.Clear();

            var request = new GetRelationshipLoadOnDemandFilterOptions(ConnectionManager.Instance.Connection);
            // Runs the request before its Result is read below.
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);

            foreach (var filter in request.Result.OrderBy(o => o.FilterName))
            {
                // Item and change order filters are offered only when those features are enabled.
                if (filter.FilterId == "Items" && !ItemCOUIEnablementCache.Instance.ItemEnabled) { continue; }
                if (filter.FilterId == "ChangeOrder" && !ItemCOUIEnablementCache.Instance.COEnabled) { continue; }

                bool isSelected = cachedContentFilters.Contains(filter.FilterId);
                m_contentFilterCombo.Properties.Items.Add(filter, isSelected);
            }
            // Select all is offered only with two or more filters.
            m_contentFilterCombo.Properties.SelectAllItemVisible = m_contentFilterCombo.Properties.Items.Count > 1;

            m_contentFilterCombo.EditValueChanged += m_contentFilterCombo_EditValueChanged;
        }

		/// <summary>
		/// Mirrors the read side. Get Latest is stored true whenever the selection is not a
		/// specific version row, including an empty selection. Checked FilterIds are joined with
		/// commas in the form initializeContentFilter splits.
		/// </summary>
		private void SaveOptions()
		{
			if (m_revisionSelectionControl.SelectedDataSource is RevisionSelectionDropDownControl.FileVersionsDataRow)
			{
				Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences.Set(Constants.RevisionWhereUsed, Constants.GetLatestOption, false );
			}
			else
			{
				Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences.Set(Constants.RevisionWhereUsed, Constants.GetLatestOption, true );
			}

            var cachedContentFilters = new List<string>();

            foreach (CheckedListBoxItem item in m_contentFilterCombo.Properties.Items)
            {
                if (item.CheckState == CheckState.Checked)
                {
                    cachedContentFilters.Add(((RelationshipFilterOption)item.Value).FilterId);
                }
            }

            Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences.Set(Constants.RevisionWhereUsed, Constants.RelationshipFilters, string.Join(",", cachedContentFilters.ToArray()));
        }
		#endregion Private Methods

		#region Event Handlers

		/// <summary>
		/// Reapplies the toggle's look and the themed images; also called from the constructor.
		/// </summary>
		private void Instance_OnApplyTheme(object sender, EventArgs e)
		{
			FileRevisionUtils.SetReleasedBiasedCheckbox(m_releasedBiased, m_toolTip);

            m_contentFilterCombo.BackColor = Color.Transparent;

			m_infoPictureBox.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds16.Info);
            m_contentFilterCombo.Properties.Buttons[0].ImageOptions.Image = Connectivity.Explorer.Framework.FrameworkImages.GetImage(Connectivity.Explorer.Framework.FrameworkImages.ImageIds16.Search);
        }

        /// <summary> A command changed data the views show: the tab loads its file again while it is shown. </summary>
        private void OnDataChange(object sender, DataChangeEventArgs e)
        {
            if (m_isActived)
                Populate();
        }

        private void Instance_AppSignout(object sender, EventArgs e)
        {
            // Empties the tree on sign-out, whether or not the tab is active.
            m_entityWhereUsedTree.ClearContents(false);
        }

		private void m_releasedBiased_CheckedChanged(object sender, EventArgs e)
		{
			// Refreshes the toggle's look on every change, including changes Populate makes
			// itself.
			FileRevisionUtils.SetReleasedBiasedCheckbox(m_releasedBiased, m_toolTip);

			// Populate set the toggle and is already loading, so reloading here would repeat the
			// load.
			if (m_defaultReleaseBiasedOption)
			{
				return;
			}

			this.Populate();
		}

		private void m_revisionSelectionControl_SelectionChanged(object sender, EventArgs e)
		{
			// Ignores selections made while PopulateWithSelectedFile sets up the dropdown.
			if (m_initializingGetLatestOption)
			{
				return;
			}

			// A new revision resets the toggle to that revision's default before loading.
			m_defaultReleaseBiasedOption = true;
			this.Populate();
			m_defaultReleaseBiasedOption = false;

            configureContentFilterOption();
		}

        private void m_contentFilterCombo_EditValueChanged(object sender, EventArgs e)
        {
            this.Populate();
        }

        /// <summary>
        /// The filter combo is editable only when the selection is not a specific version row, that
        /// is latest or none; the tooltip tells which state applies.
        /// </summary>
        private void configureContentFilterOption()
        {
			bool showVersions = m_revisionSelectionControl.SelectedDataSource as RevisionSelectionDropDownControl.FileVersionsDataRow is null;
            m_contentFilterCombo.Properties.ReadOnly = !showVersions;
			m_contentFilterCombo.ToolTip = showVersions ? Resource.contentFilterToolTip : Resource.contentFilterDisabledToolTip;
        }

        private void entityWhereUsedTree_StatsChanged(object sender, EventArgs e)
		{
			// The info icon's tooltip shows the tree's direct and total parent counts.
			string toolTip = string.Format(Resource.RevisionWhereUsedTabToolTip, 
                m_entityWhereUsedTree.DirectParents, 
				m_entityWhereUsedTree.TotalParents);
			m_toolTip.SetToolTip(m_infoPictureBox, toolTip);
		}

		private void entityWhereUsedTree_CloakedEntitiesLoaded(object sender, EventArgs e)
		{
			// Unlike Populate, this path raises PropertyChanged, so listeners see the cloaked flag
			// change.
			m_fileCloaked = true;
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs("FileCloaked"));
			}
		}

		#endregion Event Handlers

		/// <summary>
		/// Counts only the generic row as latest, while SaveOptions also treats an empty selection
		/// as latest.
		/// </summary>
		private bool IsLatestSelected()
		{
			return m_revisionSelectionControl.SelectedDataSource is RevisionSelectionDropDownControl.GenericDataRow;
		}

		#region IHotCellHandlerRegister Members

		/// <summary>
		/// Ignores a null map; entries overwrite any handler already kept for the same key.
		/// </summary>
		public void Register(Dictionary<string, IHotCellHandler> keyToHandlerMap)
		{
			if (keyToHandlerMap is null)
			{
				return;
			}

			foreach (KeyValuePair<string, IHotCellHandler> kvp in keyToHandlerMap)
			{
				m_hotCellHandlers[kvp.Key] = kvp.Value;
			}
		}

		#endregion IHotCellHandlerRegister Members

		#region INotifyPropertyChanged members

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion INotifyPropertyChanged members
	}
}
