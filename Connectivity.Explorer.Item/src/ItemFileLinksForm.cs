using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using ImageInfo = Connectivity.Request.Foundation.Currency.ImageInfo;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;
using PropertyDefinitionDictionary = Connectivity.Request.Foundation.Currency.PropertyDefinitionDictionary;
using Label = System.Windows.Forms.Label;

namespace Connectivity.Explorer.Item
{
	public class ItemFileLinksForm : ExplorerDialog, ActiveControlObject
	{
		public const string SERVICE_NAME = "GoTo Item Grid";
		private Button m_btnOK;
		private Button m_btnCancel;
		private Label m_label;
		private System.ComponentModel.Container components = null;
		private GridDriver m_gridDriver = null;
		private ExplorerSelectionContainer m_selectionSet = new ExplorerSelectionContainer();
		private Button m_helpButton;
		private DevExpress.XtraGrid.GridControl m_linksGrid;
		private ItemRevisionExplorerObject m_selectedItem;
		private DevExpress.XtraGrid.Views.Grid.GridView m_gridView;


		public ItemFileLinksForm(Connectivity.Services.Document.File file, List<ItemRevision> itemRevisions, List<FileAssociation> fileAssocs) : base()
		{
			InitializeComponent();

			// The title of the window is just the File name
            this.Text = this.Text + " " + file.Name;

			// The designer cannot register the control
			if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
			{
				// Registered only at run time. OnDialogClosing removes it again, so the two calls
				// must stay paired.
				ExplorerApp.Application.ActiveControlManager.AddControl(this);
			}


			//get the property definitions from the itemMaster grid state
			m_gridDriver = new GridDriver(m_linksGrid, SERVICE_NAME);

			// create two providers and populate them with editing functions for each property

			// Item Revision Providers
			PropertyProvider itemRevPropProvider = ExplorerApp.PropertyManager.GetProviderCopy(typeof(ItemRevisionExplorerObject));

			// File Association Status Providers
			FileAssociationObjectType fileAssocPropProvider = new FileAssociationObjectType(SERVICE_NAME);

			ItemFileAssocObjectType itemFileAssocPropValueProvider = new ItemFileAssocObjectType(itemRevPropProvider, fileAssocPropProvider);
			PropertyProvider itemFileAssocPropProvider = new PropertyProvider(typeof(ItemFileAssoc),
				itemFileAssocPropValueProvider,
				itemFileAssocPropValueProvider,
				null);

			// The association wrapper provider is added first, ahead of the raw item revision
			// provider.
			MultiPropertyProvider combinedProvider = new MultiPropertyProvider(typeof(IExplorerObject));
			combinedProvider.Providers.Add(itemFileAssocPropProvider);
			combinedProvider.Providers.Add(itemRevPropProvider);
			// The combined provider persists its layout under the same grid state type that
			// ItemFileAssocObjectType returns for this context.
			combinedProvider.GridStateType = typeof(GoToItemGridState);

			m_gridDriver.SetContext(combinedProvider, null, true);

			m_gridDriver.SelectionSet = m_selectionSet;

			// The following is to allow the grid mouse double clicks to go to the default command handling
			// and not pop-up the right-click exploder menu
			m_gridDriver.EnableExplorerObjectMenus = false;
			// Turned off so a double-click reaches OnGridDoubleClick and accepts the dialog
			// instead of running a default command.
			m_gridDriver.ExecuteDefaultCommandOnDblClk = false;

			// We need to update the selected item when the focused row changes
			m_gridDriver.FocusChanged += OnGridDriverFocusChanged;

			// Double-clicking a row accepts the dialog
			m_linksGrid.DoubleClick += OnGridDoubleClick;

			// Create the ItemRevExpObj and FileAssocExpObj objects
			List<ItemFileAssoc> links = new List<ItemFileAssoc>(itemRevisions.Count);
			System.Collections.Generic.IEnumerator<ItemRevision> itemRevisionEnumerator = itemRevisions.GetEnumerator();
			System.Collections.Generic.IEnumerator<FileAssociation> fileAssocEnumerator = fileAssocs.GetEnumerator();
			// One batch lookup for every association's file version, keyed by FileIterationID, so
			// the loop below needs no per-row server call.
			var fileVersions = FileAssociationManager.Instance.GetFileVersionsDictionaryByIds(ConnectionManager.Instance.Connection, fileAssocs.Select(fileAssoc => fileAssoc.FileIterationID).ToList());
			// Pairs revisions and associations by position, so itemRevisions[i] must describe the
			// same link as fileAssocs[i]. The loop stops at the shorter list and drops any extras
			// in the longer one. Because of the && short-circuit, one extra revision is read
			// before the loop ends.
			while (itemRevisionEnumerator.MoveNext() && fileAssocEnumerator.MoveNext())
			{
				links.Add(new ItemFileAssoc(
					new FileAssociationExplorerObject(fileAssocEnumerator.Current, new Document.FileVersionExplorerObject(fileVersions[fileAssocEnumerator.Current.FileIterationID])),
					new ItemRevisionExplorerObject(itemRevisionEnumerator.Current)));
			}

			// add all of the objects into the grid
			m_gridDriver.AddObjects(links);

			// Load the property values into the grid
			m_gridDriver.Apply();

			// Preselection order is Primary, Master, ExplicitLink, WorkFlowAttachment,
			// WorkFlowBuild, Reference, then the first row. For example, links of types Reference,
			// Master, Primary select the Primary one even though it is third. With no revisions or
			// no links, nothing is selected and OK stays disabled.
			if (itemRevisions.Count > 0)
			{
				ArrayList selList = new ArrayList();
				// Guards the case of revisions without associations, where the pairing loop
				// produced no rows and links[0] would be out of range.
				if (links != null && links.Count > 0)
				{
                    // Get first primary object out of the list to default select
                    var itemFileLinkToDefaultSelect = links.FirstOrDefault(x => x.FileAssocExpObj.FileAssociation.FileLinkType == ItemFileLinkType.Primary);

                    // If primary doesn't exist pick the first master if exits
                    if (itemFileLinkToDefaultSelect == null)
                    {
                        itemFileLinkToDefaultSelect = links.FirstOrDefault(x => x.FileAssocExpObj.FileAssociation.FileLinkType == ItemFileLinkType.Master);
                    }

                    // if master doesn't exist pick the explicit link out of the list
                    if (itemFileLinkToDefaultSelect == null)
                    {
                        itemFileLinkToDefaultSelect = links.FirstOrDefault(x => x.FileAssocExpObj.FileAssociation.FileLinkType == ItemFileLinkType.ExplicitLink);
                    }

                    // if explicit link doesn't exist pick the attachment out of the list
                    if (itemFileLinkToDefaultSelect == null)
                    {
                        itemFileLinkToDefaultSelect = links.FirstOrDefault(x => x.FileAssocExpObj.FileAssociation.FileLinkType == ItemFileLinkType.WorkFlowAttachment);
                    }
                    // if attachment doesn't exist pick the build link out of the list
                    if (itemFileLinkToDefaultSelect == null)
                    {
                        itemFileLinkToDefaultSelect = links.FirstOrDefault(x => x.FileAssocExpObj.FileAssociation.FileLinkType == ItemFileLinkType.WorkFlowBuild);
                    }
                    // if build link doesn't exist pick the reference out of the list
                    if (itemFileLinkToDefaultSelect == null)
                    {
                        itemFileLinkToDefaultSelect = links.FirstOrDefault(x => x.FileAssocExpObj.FileAssociation.FileLinkType == ItemFileLinkType.Reference);
                    }
                    // By Default select the first link in the grid
                    if (itemFileLinkToDefaultSelect == null)
                    {
                        // Reached when no link has any of the listed types; the first row in the
                        // pairing order is used.
                        itemFileLinkToDefaultSelect = links[0];
                    }

                    selList.Add(itemFileLinkToDefaultSelect);
					m_gridDriver.SetSelection(selList, null);
				}
			}

			SetButtonState();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// Only managed designer components are disposed here; base.Dispose still runs on every
			// path.
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}

			// Base dispose handles the dialog state xml
			base.Dispose(disposing);
        }

        public ItemRevision SelectedItem
		{

			// Returns null-safe only after OK; it dereferences the focused row's revision wrapper.
			get { return m_selectedItem.ItemRevision; }
		}

        /// <summary>
        /// Remove the control on close
        /// </summary>
        private void OnDialogClosing(object sender, CancelEventArgs e)
        {
            // Runs on every close, whether the dialog was accepted or cancelled.
            ExplorerApp.Application.ActiveControlManager.RemoveControl(this);
        }

		/// <summary>
		/// Keep track of the item revision of the focused row. This item is returned when the user hits OK.
		/// </summary>
		private void OnGridDriverFocusChanged(GridDriver sender, object o)
		{
			// only pay attention to this if it's one of our objects
			ItemFileAssoc focusedItem = m_gridDriver.GetFocusedObject() as ItemFileAssoc;
			// Focus on anything that is not a link row keeps the previously chosen revision rather
			// than clearing it.
			if (focusedItem != null)
			{
				m_selectedItem = focusedItem.ItemRevExpObj;
			}

			SetButtonState();
        }

        /// <summary>
        /// When the grid is double-clicked on a data row the OK button will be selected.
        /// </summary>
        protected virtual void OnGridDoubleClick(object sender, System.EventArgs e)
		{
			System.Windows.Forms.MouseEventArgs mouseEvent = e as MouseEventArgs;

			// odd... not sure what would send this event
			if (mouseEvent == null)
				return;

			// we're only handling this type of event...
			if (mouseEvent.Button != System.Windows.Forms.MouseButtons.Left)
				return;

			// create a point in the grid that was clicked
			System.Drawing.Point Point = new System.Drawing.Point(mouseEvent.X, mouseEvent.Y);

			DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = m_gridView.CalcHitInfo(Point);

			// Double-clicks on headers, empty space or other non-row areas leave the dialog open.
			if (!hitInfo.InRow)
				return;

			// Uses the OK button's result so callers see the same outcome as pressing OK.
			DialogResult = m_btnOK.DialogResult;
			Close();
		}


		/// <summary>
		/// Whe the help button is clicked we must launch the help file.
		/// </summary>
		private void OnHelpClicked(Object sender, EventArgs e)
		{
			ShowHelp();
		}


        private void SetButtonState()
		{
			// OK is enabled only once a revision has been recorded, so SelectedItem has a value
			// whenever the dialog closes with OK.
			m_btnOK.Enabled = (m_selectedItem != null);
		}

		/// <summary>
		/// The selection set registered with the Explorer framework.
		/// </summary>
		public ExplorerSelectionSet SelectionSet
		{
			get { return m_selectionSet; }
		}

		#region ActiveControlObject Implementation

		/// <summary>
		/// The main control must be exposed to the client.
		/// </summary>
		public Control Control
		{
			get { return m_linksGrid; }
		}

		/// <summary>
		/// The Customizer is used in cooperation with the client application and other framework components to support custom (user defined) toolbar and menu item customizations.
		/// For example, the user could create a custom toolbar button for accessing the Properties Dialog.
		/// </summary>
		public ICustomizer Customizer
		{
			get { return m_gridDriver.Customizer; }
		}

		/// <summary>
		/// Allows the registration of commands and edit providers by whatever component. There is a standard set of edit-function providers into which the custom providers will be merged.
		/// </summary>
		public CommandProviderSet CommandProviders
		{
			get { return m_gridDriver.DefaultProviderSet; }
		}
        #endregion

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemFileLinksForm));
			this.m_btnOK = new System.Windows.Forms.Button();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.m_label = new System.Windows.Forms.Label();
			this.m_linksGrid = new DevExpress.XtraGrid.GridControl();
			this.m_gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.m_helpButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.m_linksGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridView)).BeginInit();
			this.SuspendLayout();
			// 
			// m_btnOK
			// 
			resources.ApplyResources(this.m_btnOK, "m_btnOK");
			this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_btnOK.Name = "m_btnOK";
			this.m_helpProviderDialog.SetShowHelp(this.m_btnOK, ((bool)(resources.GetObject("m_btnOK.ShowHelp"))));
			// 
			// m_btnCancel
			// 
			resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
			this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_helpProviderDialog.SetShowHelp(this.m_btnCancel, ((bool)(resources.GetObject("m_btnCancel.ShowHelp"))));
			// 
			// m_label
			// 
			resources.ApplyResources(this.m_label, "m_label");
			this.m_label.Name = "m_label";
			this.m_helpProviderDialog.SetShowHelp(this.m_label, ((bool)(resources.GetObject("m_label.ShowHelp"))));
			// 
			// m_linksGrid
			// 
			resources.ApplyResources(this.m_linksGrid, "m_linksGrid");
			this.m_linksGrid.EmbeddedNavigator.Name = "";
			this.m_linksGrid.MainView = this.m_gridView;
			this.m_linksGrid.Name = "m_linksGrid";
			this.m_helpProviderDialog.SetShowHelp(this.m_linksGrid, ((bool)(resources.GetObject("m_linksGrid.ShowHelp"))));
			this.m_linksGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.m_gridView});
			// 
			// m_gridView
			// 
			this.m_gridView.GridControl = this.m_linksGrid;
			resources.ApplyResources(this.m_gridView, "m_gridView");
			this.m_gridView.Name = "m_gridView";
			this.m_gridView.OptionsNavigation.UseTabKey = false;
			// 
			// m_helpButton
			// 
			resources.ApplyResources(this.m_helpButton, "m_helpButton");
			this.m_helpButton.Name = "m_helpButton";
			this.m_helpProviderDialog.SetShowHelp(this.m_helpButton, ((bool)(resources.GetObject("m_helpButton.ShowHelp"))));
			this.m_helpButton.Click += new System.EventHandler(this.OnHelpClicked);
			// 
			// ItemFileLinksForm
			// 
			this.AcceptButton = this.m_btnOK;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.m_btnCancel;
			this.Controls.Add(this.m_helpButton);
			this.Controls.Add(this.m_linksGrid);
			this.Controls.Add(this.m_label);
			this.Controls.Add(this.m_btnCancel);
			this.Controls.Add(this.m_btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.HelpKeyword = "ID_GoToAssociatedItem.htm";
			this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "ItemFileLinksForm";
			this.PersistLocation = true;
			this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnDialogClosing);
			((System.ComponentModel.ISupportInitialize)(this.m_linksGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridView)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

        // Implementation of the custom data provider  where
        // The first Provider contains the itemMasters raw properties
        // The second Provider contains all the file association properties

        private class ItemFileAssocObjectType : PropertyProvider.IPropertyValueProvider, PropertyProvider.IPropertyDefinitionProvider
        {
            private PropertyProvider m_itemRevPropProvider;
            private FileAssociationObjectType m_fileAssocPropProvider;
            private PropertyDefinitionDictionary m_fileAssocPropDefs;
            private PropertyDefinitionDictionary m_itemRevPropDefs;

            public ItemFileAssocObjectType( PropertyProvider itemRevPropProvider, FileAssociationObjectType fileAssocPropProvider)
            {
                m_fileAssocPropProvider= fileAssocPropProvider;
                m_itemRevPropProvider = itemRevPropProvider;
            }


            #region IPropertyValueProvider implementation

            public void GetPropertyValues(BackgroundWorker worker, PropertyProvider.PropertyRetrievalArguments args)
            {
                IEnumerable<ItemFileAssoc> itemFileAssocObjs;
                PropertyProvider.PropertyRetrievalArguments fileAssocArgs;
                PropertyProvider.PropertyRetrievalArguments itemRevArgs;
                splitArgs(args, out itemFileAssocObjs, out itemRevArgs, out fileAssocArgs);

                // here we split the args into sets that each of the different providers can understand
                PropertyProvider.PropertyRetrievalValues values = m_itemRevPropProvider.ValueProvider.GetPropertyValues(itemRevArgs);

                // now map out the values from the item revision to the result set containing the item file association object
                PropertyProvider.PropertyRetrievalValues mappedValues = mapValuesToOriginalExpObjs(itemFileAssocObjs, values, fileAssocObj => fileAssocObj.ItemRevExpObj);

                // now we report the first incremental result
                PropertyProvider.PropertyRetrievalIncrementalResults progress =
                    new PropertyProvider.PropertyRetrievalIncrementalResults(mappedValues, itemRevArgs.Definitions);

                // Item revision values are reported first at 50 so those columns fill before the
                // file association values arrive at 100.
                worker.ReportProgress(50, progress);

                // Empty Dictionary is being used to force computation of GetSummaryStateOverrideProperty values. 
                values = m_fileAssocPropProvider.GetPropertyValues(new System.Collections.Generic.Dictionary<Connectivity.Services.Document.FileVersion, IExplorerObject>(), fileAssocArgs);

                // now map out the values from the file association to the result set containing the item file association object
                mappedValues = this.mapValuesToOriginalExpObjs(itemFileAssocObjs, values, fileAssocObj => fileAssocObj.FileAssocExpObj);

                // now we report the second incremental result
                progress = new PropertyProvider.PropertyRetrievalIncrementalResults(mappedValues, fileAssocArgs.Definitions);

                worker.ReportProgress(100, progress);
            }

            public PropertyProvider.PropertyRetrievalValues GetPropertyValues(PropertyProvider.PropertyRetrievalArguments args)
            {
                IEnumerable<ItemFileAssoc> itemFileAssocObjs;
                PropertyProvider.PropertyRetrievalArguments fileAssocArgs;
                PropertyProvider.PropertyRetrievalArguments itemRevArgs;
                splitArgs(args, out itemFileAssocObjs, out itemRevArgs, out fileAssocArgs);

                // here we split the args into sets that each of the different providers can understand
                PropertyProvider.PropertyRetrievalValues values = m_itemRevPropProvider.ValueProvider.GetPropertyValues(itemRevArgs);
                PropertyProvider.PropertyRetrievalValues mappedValues = mapValuesToOriginalExpObjs(itemFileAssocObjs, values, fileAssocObj => fileAssocObj.ItemRevExpObj);

                values = m_fileAssocPropProvider.GetPropertyValues(new System.Collections.Generic.Dictionary<Connectivity.Services.Document.FileVersion, IExplorerObject>(), fileAssocArgs);
                // Merges both partial results into one set, because this synchronous overload
                // returns everything at once instead of reporting progress.
                mappedValues.Merge(mapValuesToOriginalExpObjs(itemFileAssocObjs, values, fileAssocObj => fileAssocObj.FileAssocExpObj));

                return mappedValues;
            }

            public string GetDataTip(Connectivity.Explorer.Framework.IExplorerObject explorerObject, PropertyDefinition propDef, object currentCellValue, string strDisplayValue)
            {
                ItemFileAssoc itemFileAssocObj = explorerObject as ItemFileAssoc;
                // m_itemRevPropDefs is filled by LoadDefinitions, so that must run before any data
                // tip or header image is requested. A property that is not an item revision
                // property goes to the file association provider.
                if (m_itemRevPropDefs.ContainsKey(propDef.SystemName))
                {
                    return m_itemRevPropProvider.ValueProvider.GetDataTip((IExplorerObject)itemFileAssocObj.ItemRevExpObj, propDef, currentCellValue, strDisplayValue);
                }
                else
                {
                    return m_fileAssocPropProvider.ValueProvider.GetDataTip((IExplorerObject)itemFileAssocObj.FileAssocExpObj, propDef, currentCellValue, strDisplayValue);
                }

            }

            public string GetCellTextOverride(IExplorerObject explorerObject, PropertyDefinition propDef, string strCurrentValue, object currentValue)
            {
                // Null leaves the cell text unchanged for every property.
                return null;
            }

            public Image GetPropertyHeaderImage(PropertyDefinition propDef)
            {
                // Same routing rule as GetDataTip: item revision definitions win, everything else
                // is treated as a file association property.
                if (m_itemRevPropDefs.ContainsKey(propDef.SystemName))
                {
                    return m_itemRevPropProvider.ValueProvider.GetPropertyHeaderImage(propDef);
                }
                else
                {
                    return m_fileAssocPropProvider.ValueProvider.GetPropertyHeaderImage(propDef);
                }
            }

            public void ModifyCellStyle(IExplorerObject explorerObject, PropertyDefinition propDef, object cellValue, DevExpress.Utils.AppearanceObject appearance)
            {
                return; // default behavior
            }

            /// <summary>
            /// Returns the GoToItemGridState for this dialog's context and the ItemMasterGridState otherwise.
            /// </summary>
            /// <param name="context"></param>
            /// <returns></returns>
            public Type GetPersistentGridStateType(string context)
            {
                // Only this dialog's context gets its own persisted grid layout. Any other context
                // falls back to the item master layout.
                if (context == SERVICE_NAME)
                    return typeof(GoToItemGridState);

                return typeof(ItemMasterGridState);
            }

            /// <summary>
            /// The combined rows expose no property editor; assignments are ignored.
            /// </summary>
            public IPropertyEditor PropertyEditor
            {
                get { return null; }
                set { }
            }

            public void ClearDynamicPropertyValues(IList<IExplorerObject> explorerObjects)
            {
                IEnumerable<ItemFileAssoc> itemFileAssocObjs = explorerObjects.Cast<ItemFileAssoc>();

                var itemRevObjs = itemFileAssocObjs.Select(itemFileAssoc => itemFileAssoc.ItemRevExpObj);

                m_itemRevPropProvider.ValueProvider.ClearDynamicPropertyValues(new List<IExplorerObject>(itemRevObjs));

                var fileAssocObjs = itemFileAssocObjs.Select(itemFileAssoc => itemFileAssoc.FileAssocExpObj);

                m_fileAssocPropProvider.ValueProvider.ClearDynamicPropertyValues(new List<IExplorerObject>(fileAssocObjs));
            }

            #endregion

            #region IPropertyDefinitionProvider implementation
            /// <summary>
            /// Both providers reload their definitions, and the cached dictionaries are refreshed
            /// here. splitArgs, GetDataTip and GetPropertyHeaderImage all read from these caches.
            /// </summary>
            public PropertyDefinitionDictionary LoadDefinitions()
            {
                // this will force them to reload them.
                m_itemRevPropProvider.ReloadDefinitions();
                m_itemRevPropDefs = m_itemRevPropProvider.Definitions;

                // this will force them to reload them.
                m_fileAssocPropProvider.ReloadDefinitions();
                m_fileAssocPropDefs = m_fileAssocPropProvider.Definitions;

                PropertyDefinitionDictionary propertyDefinitions = new PropertyDefinitionDictionary();

                // Since the two providers are combined, we need to build a set that 
                // contains all unique definitions
                foreach (var pair in m_itemRevPropDefs.Union(m_fileAssocPropDefs))
                {
                    propertyDefinitions.Add(pair);
                }

                return propertyDefinitions;
            }

            #endregion

            private void splitArgs(PropertyProvider.PropertyRetrievalArguments args, out IEnumerable<ItemFileAssoc> itemFileAssocObjs, out PropertyProvider.PropertyRetrievalArguments itemRevArgs, out PropertyProvider.PropertyRetrievalArguments fileAssocArgs)
            {
                List<PropertyDefinition> itemRevPropDefs = new List<PropertyDefinition>();
                List<PropertyDefinition> fileAssocPropDefs = new List<PropertyDefinition>();

                // here we create 2 arguments objects that will contain the properties for the individual providers
                foreach (PropertyDefinition propDef in args.Definitions)
                {
                    // property that belongs to item revision.
                    if (m_itemRevPropDefs.ContainsKey(propDef.SystemName))
                    {
                        itemRevPropDefs.Add(propDef);
                    }
                    // property that belongs to file association.
                    else if (m_fileAssocPropDefs.ContainsKey(propDef.SystemName))
                    {
                        fileAssocPropDefs.Add(propDef);
                    }
                }

                // Cast is lazy and throws on the first retrieval object that is not an
                // ItemFileAssoc. The arrays below are built from the same sequence, so index i in
                // both argument sets refers to the same row.
                itemFileAssocObjs = args.RetrievalObjects.Cast<ItemFileAssoc>();
                IEnumerable<IExplorerObject> itemRevObjs = itemFileAssocObjs.Select(itemFileAssoc => itemFileAssoc.ItemRevExpObj);
                itemRevArgs = new PropertyProvider.PropertyRetrievalArguments(itemRevObjs.ToArray(), itemRevPropDefs);

                IEnumerable<IExplorerObject> fileAssocObjs = itemFileAssocObjs.Select(itemFileAssoc => itemFileAssoc.FileAssocExpObj);
                fileAssocArgs = new PropertyProvider.PropertyRetrievalArguments(fileAssocObjs.ToArray(), fileAssocPropDefs);

            }

            // This maps the values from the file assoc expObj or item rev expObj to the item file assoc ExpObj
            private PropertyProvider.PropertyRetrievalValues mapValuesToOriginalExpObjs(
                IEnumerable<ItemFileAssoc> originalExpObjs, PropertyProvider.PropertyRetrievalValues values,
                Func<ItemFileAssoc, IExplorerObject> fileAssocMapper)
            {

                // The result holds only objects that had values, re-keyed to the row wrappers so
                // the grid can find them.
                PropertyProvider.PropertyRetrievalValues renamedValues =
                    new PropertyProvider.PropertyRetrievalValues();
                foreach (IExplorerObject expObj in values.ExplorerObjects)
                {
                    if (values.HasValues(expObj))
                    {
                        // Matches by reference, so each returned object must be one of the
                        // wrappers handed out by splitArgs. First throws if no original maps to
                        // expObj. Every row gets its own ItemRevisionExplorerObject, so the match
                        // is one-to-one.
                        ItemFileAssoc renamedExpObj = originalExpObjs.First(fileAssocObj => fileAssocMapper(fileAssocObj) == expObj);

                        foreach (string key in values.GetValueKeys(expObj))
                        {
                            renamedValues.SetValue(renamedExpObj, key, values.GetValue(expObj, key));
                        }
                    }
                }
                return renamedValues;

            }

        }

        // custom ExplorerObject that holds an item rev and one of the item's file associations
        private class ItemFileAssoc : IExplorerObject
        {

            public ItemFileAssoc(FileAssociationExplorerObject fileAssoc, ItemRevisionExplorerObject itemRev)
            {
                FileAssocExpObj = fileAssoc;
                ItemRevExpObj = itemRev;
            }

            public FileAssociationExplorerObject FileAssocExpObj
            {
                get;
                private set;
            }

            public ItemRevisionExplorerObject ItemRevExpObj
            {
                get;
                private set;
            }

            #region IExplorerObject Implementation

            /// <summary>
            /// Name, state refresh, image and contained object all delegate to the revision, so the
            /// framework treats each row as the item.
            /// </summary>
            public string Name
            {
                get { return this.ItemRevExpObj.Name; }
            }

            public void RefreshState()
            {
                this.ItemRevExpObj.RefreshState();
            }

            public ImageInfo GetImage()
            {
                return this.ItemRevExpObj.GetImage();
            }

            public object ContainedObject
            {
                get { return this.ItemRevExpObj.ContainedObject; }
            }


            #endregion

        }

    }
}
