/*
 * Shows one item revision's general data and lets the user edit it: number, title, type, unit,
 * description, lifecycle state, last-update details and thumbnail, plus an associated-files grid
 * and a user-defined property grid. It also draws the same content onto a DevExpress printing
 * system for preview and print. The public Populate sets the mode and the ItemDataMgr data model,
 * primes the revision drop-down, then calls SetItemRevision. SetItemRevision decides which
 * iteration the shared ItemDataMgr targets under the "GeneralControl" override context, then runs
 * ConfigureUI, the private Populate and CheckAllConstraints in that order. Edits from the text
 * boxes, the unit combo and the property grid are stored as uncommitted property changes in
 * ItemDataMgr and set the dirty and unsaved flags, which Populate and the IsDirty property read
 * back later.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;

using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Forms;

using Connectivity.Common;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Admin;
using Connectivity.Request.Common;
using Connectivity.Request.Foundation;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Services.Item;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Runtime;
using PropertyValues = Connectivity.Request.Foundation.Currency.PropertyValues;

namespace Connectivity.Explorer.Item
{
	/// <summary>
	/// Implementation of the user control which displays the properties of the currently selected item.
	/// </summary>
	/// <seealso cref="T:System.Windows.Forms.UserControl" />
	/// <seealso cref="T:Connectivity.Explorer.Framework.IPrintProvider" />
	/// <seealso cref="T:Connectivity.Explorer.Framework.ICommandPlugin" />
	public class GeneralControl : UserControl, IPrintProvider, ICommandPlugin
	{
        /// <summary>
        /// The full context name for this control for specifying override language resources.
        /// </summary>
        public const string OverrideContextName = "GeneralControl";
		/// <summary>
		/// Designer-created editors and labels. InitializeComponent applies their layout and
		/// resource text, and the print methods later read their current Text to build the printed
		/// page.
		/// </summary>
		private TextEdit m_txtItemType;
		private TextEdit m_txtItemTitle;
		private System.ComponentModel.IContainer components;
		private TextEdit m_txtItemRevDescription;
		private TextEdit m_txtItemNumber;
		private System.Windows.Forms.Label m_lblUnit;
		private System.Windows.Forms.Label m_lblDescription;
		private System.Windows.Forms.Label m_lblType;
		private System.Windows.Forms.Label m_lblTitle;
		private System.Windows.Forms.Label m_lblNumber;
		private System.Windows.Forms.Label m_lblLastUpdated;
		private System.Windows.Forms.Label m_lblLastUpdatedBy;
		private System.Windows.Forms.Label m_lblState;
		private System.Windows.Forms.Label m_lblRevision;
		private PictureEdit m_ItemRevThumbnail;
		private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel3;
		private ComboBoxEdit m_comboUnit;
		private TextEdit m_txtItemRevUnit;
		private System.Windows.Forms.Panel panel2;

		/// <summary>
		/// Service name and key under which the splitter distance is stored in application
		/// preferences. A stored value of -1 means no saved position, so the default is used: the
		/// description box's right edge plus 4.
		/// </summary>
		private const string SERVICE_NAME = "Item General Control";
        private const string ASSOC_FILES_VS_PROPERTIES_SLIDER_POS = "SliderPos";
		/// <summary>
		/// Set by SplitterMoving and cleared by SplitterMoved, so a distance is persisted only
		/// after a SplitterMoving event. A SplitterMoved raised without one, such as after the
		/// double-click reset, leaves the stored value alone.
		/// </summary>
		private bool m_splitterMoved;

		/// <summary>
		/// Print layout measures in page coordinates. Labels fill x 0 to 150 and values start at
		/// 151 in a 600-wide box; PrintTextValue wraps any value line whose measured width exceeds
		/// 430. Lines advance by font height plus 2, and sections are separated by 30.
		/// </summary>
		const int LABEL_WIDTH = 150;
		const int TEXT_WIDTH = 600;
		const int HEADER_FONT_SIZE = 12;
		const int REGULAR_FONT_SIZE = 10;
		const int LINE_SPACING = 2;
		const int SECTION_SPACING = 30;
		const int MAX_TEXT_WIDTH = 430;
		const string FONT_NAME = "Arial";
		/// <summary>
		/// Colours for printed text, the background of grid cells, and the grid header row
		/// respectively.
		/// </summary>
		private Color m_fontColor = Color.Black;
		private Color m_backgroundColor = Color.White;
		private Color m_gridHeaderColor = Color.LightGray;

		/// <summary>
		/// Data manager obtained by casting the IExplorerDataModel. Many methods ask it for the
		/// target revision under OverrideContextName, so its override iteration id decides which
		/// revision the fields show and which one receives uncommitted changes.
		/// </summary>
		private ItemDataMgr m_itemDataMgr;
		/// <summary>
		/// User-defined properties of the shown revision. RefreshUDPControl assigns this, Populate
		/// merges changed values into it, and the UpdateItemProperties methods rebuild it from the
		/// grid rows. ValidateProperty reads it to decide whether a required property still exists.
		/// </summary>
		private ItemProperties m_itemProperties;
		/// <summary>
		/// Guards the single load of the application image that Populate uses as a fallback
		/// thumbnail.
		/// </summary>
		private bool m_bImagesLoaded;

		/// <summary>
		/// Categories used to turn the revision's CategoryId into the type name. Besides the
		/// enabled categories it keeps the revision's own category even when that one is disabled.
		/// It is loaded only while m_bInitialized is false.
		/// </summary>
		private System.Collections.Generic.List<EntityCategory> m_itemTypesList;

		private string m_currentRev;
		/// <summary>
		/// False until the private Populate has run once. While false, SetItemRevision reloads
		/// categories and Populate reloads the property grid. The revision drop-down handler clears
		/// it so that a revision switch repeats both steps.
		/// </summary>
		private bool m_bInitialized;
		/// <summary>
		/// True after the first populate; every recorded edit sets it false. Populate clears
		/// m_bDirty only while this is true and no reset is pending.
		/// </summary>
		private bool m_isSaved;
		private System.Drawing.Image m_appImage;
		private ComponentMode m_mode;
		/// <summary>
		/// The control's own change flag. The IsDirty getter ORs it with the two grids' flags.
		/// </summary>
		private bool m_bDirty;
		/// <summary>
		/// Can stay true only in edit or new mode (see IsResetItemRevision). While true it
		/// suppresses the property-grid reload on first populate and keeps m_bDirty set.
		/// </summary>
		private bool m_isResetItemRevision;
        /// <summary>
        /// Read from the revision, or forced true in NEW_MODE. It decides whether the title,
        /// description, unit and property grid are editable.
        /// </summary>
        private bool m_isEditableVersion;
        /// <summary>
        /// Raised while the unit combo is being cleared, refilled and preselected, so
        /// m_comboUnit_SelectedIndexChanged does not record those programmatic changes as user
        /// edits.
        /// </summary>
        private bool m_ignoreSelectionChanged;
		private Connectivity.Common.ExtendedErrorProvider m_extendedErrorProvider;
		/// <summary>
		/// False until the first SetItemRevision. That first call always removes any override so
		/// the data manager's default target revision is shown.
		/// </summary>
		private bool m_bRevisionInitialized;
        private ItemRevisionSelectionDropDownControl m_itemRevisionSelectionDropDownControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView itemRevisionSelectionDropDownControl1View;
		private System.Windows.Forms.SplitContainer m_splitContainer;
		private System.Windows.Forms.Label m_lblAssocFiles;
		private System.Windows.Forms.Label m_lblProperties;
		private Connectivity.Explorer.Framework.PropertiesControl m_PropertiesGridCtrl;
		private System.Windows.Forms.TableLayoutPanel m_associatedFilesTableLayoutPanel;
		private System.Windows.Forms.TableLayoutPanel m_propertiesTableLayoutPanel;
		/// <summary>
		/// Set on the first SetCategoryProperties pass so that later calls skip rebuilding the grid
		/// from category defaults.
		/// </summary>
		private bool m_propertyGridIntialized;

		/// <summary>
		/// Definitions fetched for the category in SetCategoryProperties, keyed by id.
		/// ValidateProperty refuses to delete a row whose definition is in here. RefreshUDPControl
		/// clears it but does not refill it.
		/// </summary>
		private Dictionary<long, PropertyDefinition> m_requiredPropDefHash = new Dictionary<long, PropertyDefinition>();
		/// <summary>
		/// Ids of default category properties that SetCategoryProperties added because the grid
		/// lacked them. Edit mode drops these from the carried-over rows, and the required-property
		/// check skips them.
		/// </summary>
		private List<long> m_autoAddedPropDefs = new List<long>();
		TextEdit m_txtItemRevState;
		TextEdit m_txtLastUpdatedBy;
		TextEdit m_txtLastUpdateDateTime;
		ItemAssocFilesControl m_AssocFilesGridCtrl;
		private System.Windows.Forms.ToolTip m_itemNumberTooltip;
		private System.Windows.Forms.ToolTip m_titleTooltip;
		private System.Windows.Forms.ToolTip m_descriptionTooltip;
		/// <summary>
		/// SystemName of the content source provider for the first attached or external-reference
		/// primary file. It is empty when that file has no provider. ItemUI.IsPropertyEditable uses
		/// it to decide whether title, description or grid properties may be edited.
		/// </summary>
		string m_contentSourceProviderId = string.Empty;

        /// <summary>
        /// Snapshot of unsaved grid values taken just before a revision switch. RefreshUDPControl
        /// shows it instead of reloading when the version is editable. Setting IsDirty to false
        /// discards it.
        /// </summary>
        ItemProperties m_cachedItemProperties = null;
        
        /// <summary>
        /// Set when the title or description is typed on an editable version. Populate uses it to
        /// re-mark the control dirty after it resets the flag. The IsDirty setter overwrites it.
        /// </summary>
        bool m_bTextChanged = false;

		/// <summary>
		/// Standard constructor.
		/// </summary>
		public GeneralControl()
		{
			// Must run first: every control the handlers below attach to is created here. The
			// text-box TextChanged and Leave handlers are wired inside it.
			InitializeComponent();

			// Nothing has been edited yet, so the control starts in the saved state.
			m_isSaved = true;

            // Wires the unit combo and the two grids' notifications. Each of them records
            // uncommitted changes or marks the control dirty.
            m_comboUnit.SelectedIndexChanged += new EventHandler(m_comboUnit_SelectedIndexChanged);
			m_PropertiesGridCtrl.ValidateProperty += new EventHandler(PropertiesGridCtrl_ValidateProperty);
			m_PropertiesGridCtrl.PropertyValueEdited += new EventHandler(PropertiesGridCtrl_PropertyValueEdited);
			m_AssocFilesGridCtrl.FileAssociationChangedEvent += new ItemAssocFilesControl.FileAssociationChangedEventHandler(m_AssocFilesGridCtrl_FileLinkChangedEvent);
		}

		/// <summary>
		/// Initializes the control.
		/// </summary>
		/// <param name="explorerDataModel">The data context to use for the control.</param>
		/// <param name="mode">The mode of the control.</param>
		/// <param name="itemRevision">The item revision object to populate the control.</param>
		public void Populate(IExplorerDataModel explorerDataModel, ComponentMode mode, ItemRevisionExplorerObject itemRevision)
		{
			// Set before anything else because it pushes the mode to the files grid and loads the
			// fallback image that SetItemRevision and Populate rely on.
			Mode = mode;
			// The setter casts to ItemDataMgr, so any other IExplorerDataModel implementation
			// throws InvalidCastException here.
			ExplorerDataModel = explorerDataModel;

            // Hands the top-level revision to the drop-down before a row is chosen.
            m_itemRevisionSelectionDropDownControl1.ItemRevision = itemRevision.ItemRevision;

            // Detached so that the programmatic selection of row 0 does not run the switch
            // handler. That handler would clear Initialized and call SetItemRevision with false.
            // Detaching and then reattaching also keeps a single subscription across repeated
            // Populate calls.
            this.m_itemRevisionSelectionDropDownControl1.SelectionChanged -= this.m_itemRevisionSelectionDropDownControl_SelectedIndexChanged;

            // Select the first revision
            if (this.m_itemRevisionSelectionDropDownControl1.DataSource != null)
            {
                // Row 0 is selected to show the first revision.
                this.m_itemRevisionSelectionDropDownControl1.SelectDataSourceByIndex(0);
            }

            // Reattached so later user choices in the drop-down switch the shown revision.
            this.m_itemRevisionSelectionDropDownControl1.SelectionChanged += this.m_itemRevisionSelectionDropDownControl_SelectedIndexChanged;

            // TRUE: This is the top-level item selected in the UI
            this.SetItemRevision(itemRevision, true);

			// A new item has no other revisions to choose, so the drop-down is disabled in
			// NEW_MODE.
			m_itemRevisionSelectionDropDownControl1.Enabled  = (mode != ComponentMode.NEW_MODE);

            // Clear the item assignes and update links cache. 
            ItemAssignUpdateLinksCache.ClearCache();

            // Get singleton instance of item assigns and update links cache.
            ItemAssignUpdateLinksCache itemAssignUpdateLinksCache = ItemAssignUpdateLinksCache.Instance;
		}

        /// <summary>
        /// Raised after a drop-down choice has been applied and the control refilled.
        /// </summary>
        public event EventHandler SelectedRevisionChanged;

        /// <summary>
        /// Switches the displayed revision when the user picks a row in the drop-down. Unsaved grid
        /// edits are kept in m_cachedItemProperties so RefreshUDPControl can show them again on an
        /// editable version.
        /// </summary>
        private void m_itemRevisionSelectionDropDownControl_SelectedIndexChanged(object sender, EventArgs e) 
        {
			// The selected row may be null after the as-cast. GetDataRowInfo resolves the
			// effective revision and the item revision, and the handler leaves the display
			// unchanged if either comes back null.
			var srcrow = this.m_itemRevisionSelectionDropDownControl1.GetSelectedDataRow() as ItemRevisionSelectionDropDownControl.IDataRow;

			BOMEffectiveRevision effective;
			Connectivity.Services.Item.ItemRevision selectedItemRev;
			bool isRootRevision;
			ItemRevisionSelectionDropDownControl.GetDataRowInfo(srcrow, this.m_itemDataMgr, out effective, out selectedItemRev, out isRootRevision);
			if (effective == null || selectedItemRev == null)
			{
				return;
			}

			Connectivity.Services.Item.ItemRevision itemRev = selectedItemRev;

            // Unsaved grid values are captured before SetItemRevision reloads the grid. Each
            // PropertyItem is paired with the grid definition that has the same id, and the pairs
            // are keyed to the iteration currently targeted.
            if (this.m_PropertiesGridCtrl.IsDirty && this.m_PropertiesGridCtrl.PropertyItems != null)
            {
                _ItemProperties propertyMap = new _ItemProperties(this.m_itemDataMgr.GetCorrectItemIterationId(OverrideContextName));
                List<PropertyDefinition> propDefs = this.m_PropertiesGridCtrl.PropertyDefinitions as List<PropertyDefinition>;

                foreach (PropertyItem propertyItem in this.m_PropertiesGridCtrl.PropertyItems)
                {
                    PropertyDefinition propDef = propDefs.Find(pd => pd.Id == propertyItem.PropertyDefinitionID);
                    propertyMap.Add(propDef, propertyItem);
                }

                this.m_cachedItemProperties = new ItemProperties(propertyMap, propDefs);
            }

            // Cleared so SetItemRevision reloads categories and Populate reloads the property grid
            // for the newly chosen revision.
            this.Initialized = false;

            // FALSE: Selection is just switching context between files in the same hierarchy
            this.SetItemRevision(new ItemRevisionExplorerObject(itemRev), false);

			// Raised only after the control has been refilled, so listeners see the new target
			// revision.
			if (this.SelectedRevisionChanged != null)
			{
				this.SelectedRevisionChanged(this, new EventArgs());
			}
        }

		/// <summary>
		/// Public access to the data context for this item control.
		/// </summary>
		public IExplorerDataModel ExplorerDataModel
		{
			set
			{
				// The cast fails for a model that is not an ItemDataMgr. The files grid below
				// receives the same manager, so both views work on one set of uncommitted changes.
				m_itemDataMgr = (ItemDataMgr)value;
                m_AssocFilesGridCtrl.ExplorerDataModel = this.m_itemDataMgr;
			}
			get
			{
				return m_itemDataMgr;
			}
		}

		/// <summary>
		/// The default command provider.
		/// </summary>
		public CommandProviderSet DefaultProviderSet
		{
			get
			{
				// A new set is built on every read, and only its print provider is filled: this
				// control.
				CommandProviderSet sets = new CommandProviderSet();
				sets.PrintProvider = this;
				return sets;
			}
		}

		/// <summary>
		/// Public access to the mode of this item control.
		/// </summary>
		public ComponentMode Mode
		{
			set
			{
				// The files grid follows the same mode, so its editability matches these fields.
				m_mode = value;
				m_AssocFilesGridCtrl.Mode = m_mode;
				// The application image is loaded once and reused as the thumbnail fallback.
				if (false == m_bImagesLoaded)
				{
					m_appImage = FrameworkImages.GetImage(FrameworkImages.ImageIds32.ImageApp);
					m_bImagesLoaded = true;
				}
			}
		}

		/// <summary>
		/// Public access to the Initialized flag of this item control.
		/// </summary>
		public bool Initialized
		{
			set
			{
				m_bInitialized = value;
			}
		}

		/// <summary>
		/// Public access to the ResetItemRevision flag of this item control.
		/// </summary>
		public bool IsResetItemRevision
		{
			set
			{
				// Kept only in edit or new mode. In any other mode the flag is forced false, so it
				// can never suppress the grid reload or the dirty reset there.
				if (m_mode.IsEditOrNewMode())
				{
					m_isResetItemRevision = value;
				}
				else
					m_isResetItemRevision = false;
			}
		}

		/// <summary>
		/// Controls enabled state for command menus.
		/// </summary>
		public bool IsEditableVersion
		{
			get
			{
				return m_isEditableVersion;
			}
		}

		/// <summary>
		/// Public access to the RevisionInitialized flag of this item control.
		/// </summary>
		public bool RevisionInitialized
		{
			set
			{
				m_bRevisionInitialized = value;
			}
		}

		/// <summary>
		/// Provides UI to user and sets the item revision.
		/// </summary>
		public void SetItemRevision(ItemRevisionExplorerObject itemRevExpObj, bool newOriginalVersion)
		{
			// Nothing happens for a null revision; the previous display stays.
			ItemRevisionExplorerObject itemRevExplorerObj = itemRevExpObj;
			if (itemRevExplorerObj != null)
			{
				// A revision being created is editable by definition, so NEW_MODE skips asking the
				// revision object.
				if (m_mode != ComponentMode.NEW_MODE)
					m_isEditableVersion = (itemRevExplorerObj.ItemRevision).IsEditableVersion;
				else
					m_isEditableVersion = true;

				// Three cases pick the target. On the first call, or for a new top-level revision,
				// the override is removed and the manager's default target is used. Switching
				// within edit mode on an editable version also removes it. Any other switch, for
				// example choosing an older revision in read-only mode, sets the override to that
				// revision's iteration id.
				if (!m_bRevisionInitialized || newOriginalVersion)
				{
					m_itemDataMgr.RemoveTargetOverrideItemIterationId(OverrideContextName);
					m_bRevisionInitialized = true;
				}
				else if (!newOriginalVersion && m_isEditableVersion && m_mode == ComponentMode.EDIT_MODE)
				{
					m_itemDataMgr.RemoveTargetOverrideItemIterationId(OverrideContextName);
				}
				else 
				{
					m_itemDataMgr.SetTargetOverrideItemIterationId(OverrideContextName, itemRevExplorerObj.ItemRevision.EntityIterationId);
				}

				// Every later read in this call goes through the override chosen above, refreshed
				// from the manager.
				Connectivity.Services.Item.ItemRevision itemRev = m_itemDataMgr.GetCorrectTargetItemRevision(OverrideContextName, /*refresh:*/true);
				// Categories are fetched only before initialization. A disabled category is kept
				// when it is the revision's own, so Populate can still display its name.
				if (!m_bInitialized)
				{
					// get categories
					GetAvailableCategories reqGetCategoriesEntity = new GetAvailableCategories(ConnectionManager.Instance.Connection, "ITEM");
					RequestRuntimeManager.Instance.RequestExecutor.Execute(reqGetCategoriesEntity);
					m_itemTypesList = new System.Collections.Generic.List<EntityCategory>();
					foreach (EntityCategory category in reqGetCategoriesEntity.Result)
					{
						if (category.IsEnabled || category.ID == itemRev.CategoryId)
							m_itemTypesList.Add(category);
					}
				}

				// The order matters. ConfigureUI clears the unit list before Populate appends
				// units to it, and the constraint check needs the text Populate has just filled
				// in.
				ConfigureUI();
				Populate();
				CheckAllConstraints();

				// A new item receives its category's default properties after the grid is filled.
				if (m_mode == ComponentMode.NEW_MODE)
					SetCategoryProperties();
			}
		}

		public Connectivity.Explorer.Framework.PropertiesControl PropertyControl { get { return this.m_PropertiesGridCtrl; } }

		/// <summary>
		/// Public accessors for the file associations control
		/// </summary>
		public ItemAssocFilesControl AssocFileControl
		{
			get { return m_AssocFilesGridCtrl; }
		}

		/// <summary>
		/// Tracks changes. Typically used to indicate that saving a new revision should occur.
		/// </summary>
		public bool IsDirty
		{
			set
			{
				// Pushes the same value to both grids and to the typed-text flag. Clearing also
				// drops the snapshot of cached grid values.
				m_bDirty   = value;
				m_PropertiesGridCtrl.IsDirty = value;
				m_AssocFilesGridCtrl.IsDirty = value;

				m_bTextChanged = value;

                if (value == false)
                {
                    m_cachedItemProperties = null;
                }
			}

			get
			{
				// True if the control itself or either grid reports a change.
				return m_bDirty || m_PropertiesGridCtrl.IsDirty || m_AssocFilesGridCtrl.IsDirty;
			}
		}

		/// <summary>
		/// Does this item contain a primary file that is currently cloaked?
		/// </summary>
		/// <returns>True if file is cloaked, false otherwise</returns>
		public bool FileCloaked()
		{
			return m_AssocFilesGridCtrl.FileCloaked();
		}

		/// <summary>
		/// Refreshes the control's primary file association grid.
		/// </summary>
		public void ReloadAttachments()
		{
			// Reloading attachments counts as a change that needs saving, so both flags are set
			// before the grid repopulates.
			m_bDirty   = true;
			m_isSaved  = false;
			m_AssocFilesGridCtrl.Repopulate();
		}

        public void RefreshData ( )
        {
            // Clears only the control's own flag. The grids keep theirs, so IsDirty can still read
            // true afterwards.
            m_bDirty = false;
        }

		/// <summary>
		/// Sets the item number in the number and tooltip.
		/// </summary>
		public void SetDisplayNumber(string number)
		{
			// Ignored for non-editable versions, so their displayed number cannot be replaced.
			if (m_isEditableVersion)
			{
				m_txtItemNumber.Text = number;
				SetTooltip(m_itemNumberTooltip, m_txtItemNumber);
			}
		}

		/// <summary>
		/// Sets the tooltip if the number of characters in the given textbox will be too long.
		/// </summary>
		private void SetTooltip(System.Windows.Forms.ToolTip tt, TextEdit tb)
		{
			// Measures the text on one line (the width limit is int.MaxValue) using the box's own
			// font. The full text goes into the tooltip only when it is wider than the box; for
			// example, 300 units of text in a 200-wide box gets a tooltip. An empty string removes
			// the tooltip.
			using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHwnd(tb.Handle))
			{
				SizeF screenResolution = graphics.MeasureString(tb.Text, tb.Font, int.MaxValue);
				if (screenResolution.Width > tb.Width)
				{
					tt.SetToolTip(tb, tb.Text);
				}
				else
				{
					tt.SetToolTip(tb, string.Empty);
				}
			}
		}

		/// <summary>
		/// Use to populate values that are predefined based on the item category of the current item. Store this information because
		/// there may be a call to save the item properties in the extended properties control before the item is saved.
		/// </summary>
		private void SetCategoryProperties()
		{
			// Nothing happens when the manager has no target revision.
			Connectivity.Services.Item.ItemRevision itemRev = m_itemDataMgr.GetCorrectTargetItemRevision(OverrideContextName, /*refresh:*/true);
			if (itemRev != null)
			{
				try
				{
					EntityCategory itemCategory = FoundationRequestWrapper.GetCategoryFromId(itemRev.CategoryId);

					// The body runs while the grid has not yet been filled from category defaults,
					// or when the category returned has a different id from the one asked for.
					// Setting the flag first makes later calls skip it.
					if (itemRev.CategoryId != itemCategory.ID || !m_propertyGridIntialized)
					{
						m_propertyGridIntialized = true;
						List<PropertyItem> items = new System.Collections.Generic.List<PropertyItem>();
						//Populate required properties
						m_requiredPropDefHash.Clear();
					
						// Fetches the ITEM property definitions for the category. Each becomes a
						// required definition and a grid row that carries the definition's default
						// value for the current iteration.
						GetPropertyDefinitions propertyDefinitionsRequest = new GetPropertyDefinitions(ConnectionManager.Instance.Connection, "ITEM");
						propertyDefinitionsRequest.CategoryFilter = itemCategory;
						RequestRuntimeManager.Instance.RequestExecutor.Execute(propertyDefinitionsRequest);

						foreach (PropertyDefinition pd in propertyDefinitionsRequest.Result.Values)
						{
							m_requiredPropDefHash.Add(pd.Id, pd);
							PropertyItem propertyItem = new PropertyItem(itemRev.IterationID, pd, pd.DefaultValue);
							items.Add(propertyItem);
						}

						List<Connectivity.Request.Foundation.Currency.PropertyItem> propertyItemList = new List<Connectivity.Request.Foundation.Currency.PropertyItem>();
						// Carries existing grid rows into the new list. Edit mode keeps every row
						// except those added automatically last time. Other modes keep only rows
						// whose definition belongs to the category: a grid with A and B against
						// category definitions B and C keeps B.
						if (m_mode == ComponentMode.EDIT_MODE)
						{
							//In Edit mode the data source is valid because the list has been populated
							foreach (Connectivity.Request.Foundation.Currency.PropertyItem changedproperty in m_PropertiesGridCtrl.PropertyItems)
							{
								if (!m_autoAddedPropDefs.Contains(changedproperty.PropertyDefinitionID))
									propertyItemList.Add(changedproperty);
							}
						}
						else
						{
							//Lists all additions
							foreach (Connectivity.Request.Foundation.Currency.PropertyItem changedproperty in m_PropertiesGridCtrl.PropertyItems)
							{
								bool exists = false;
								foreach (Connectivity.Request.Foundation.Currency.PropertyItem pItem in items)
								{
									if (changedproperty.PropertyDefinitionID == pItem.PropertyDefinitionID)
									{
										exists = true;
										break;
									}
								}
								if (exists)
									propertyItemList.Add(changedproperty);
							}
						}

						//Lists all auto populated properties that were manually deleted to ensure the prompt to save only shows up once
						m_autoAddedPropDefs.Clear();
						// Adds each category default that the grid lacks and records its id.
						// Continuing the example, C is appended with its default value and marked
						// as auto-added.
						foreach (Connectivity.Request.Foundation.Currency.PropertyItem propertyItem in items)
						{
							bool exists = false;
							foreach (Connectivity.Request.Foundation.Currency.PropertyItem changedproperty in m_PropertiesGridCtrl.PropertyItems)
							{
								if (propertyItem.PropertyDefinitionID == changedproperty.PropertyDefinitionID)
								{
									exists = true;
									break;
								}
							}
							if (!exists)
							{
								propertyItemList.Add(propertyItem);
								m_autoAddedPropDefs.Add(propertyItem.PropertyDefinitionID);
							}
						}

						//Populates the datasource
						m_PropertiesGridCtrl.PropertyItems = propertyItemList;

						// The grid now holds the new rows, so they are validated and the control
						// is marked as changed and unsaved.
						CheckAllConstraints();
						IsDirty = true;
						m_isSaved = false;
					}
				}
				catch (Exception ex)
				{
					// Any failure while fetching or building the rows is shown to the user; the
					// grid keeps whatever it held before.
					Library.ShowError(ex, null);
				}
			}
		}

		/// <summary>
		/// Populate the control.
		/// </summary>
		private void Populate()
		{
			// Detached so that filling the title and description does not record uncommitted
			// changes or set the dirty flags. Both are reattached at the end.
			m_txtItemTitle.TextChanged -= m_txtItemTitle_TextChanged;
			this.m_txtItemRevDescription.TextChanged -= m_txtItemRevDescription_TextChanged;

			Connectivity.Services.Item.ItemRevision itemRev = m_itemDataMgr.GetCorrectTargetItemRevision(OverrideContextName, /*refresh:*/true);
			// Policy validation is off by default. It is turned on for every mode except preview;
			// in preview it is turned on only when compliance is not restricted.
			m_PropertiesGridCtrl.ValidatePolicies = false; //no revision prompt, etc.

			if (m_mode != ComponentMode.PREVIEW_MODE)
			{
				m_PropertiesGridCtrl.ValidatePolicies = true;
			}
			else
			{
				// If preview mode then check compliance. Prevent confirmation of item property edits while preview mode
				// if a non-compliant file is a primary associate.
				PropertyDefinition propComplianceDef = FoundationRequestWrapper.GetPropertyDefinition("Compliance");
				// Without a Compliance definition, preview keeps policy validation off.
				if (propComplianceDef != null)
				{
					// In the case of a single revision item, the assocs don't come back in the returned
					// hierarchy object. In the case of bom'd item(s), they are returned. Therefore we need to test the
					// iteration of the item on its own.
					GetPropertyValues getComp = new GetPropertyValues(ConnectionManager.Instance.Connection,
						new List<Connectivity.Request.Foundation.Currency.IEntity>(1) { itemRev }, new List<PropertyDefinition>(1) { propComplianceDef });
					RequestRuntimeManager.Instance.RequestExecutor.Execute(getComp);

					// Only the first returned value is read. Its enumerated value converts to
					// ComplianceEnum, and anything other than restricted, including unknown,
					// enables validation.
					List<PropertyValue> compValues = getComp.Result.GetValues();
					if (compValues.Count > 0)
					{
						PropertyDefinition.EnumeratedValue ev = compValues[0].Value as PropertyDefinition.EnumeratedValue;
						if (ev != null)
						{
							ComplianceEnum ce = (ComplianceEnum)Convert.ToInt32(ev.Value);

							// note that the unknown case is the default in normal operation (insert of a new primary assoc),
							// so we need to handle this corner case. This occurs in a preview test because the data is not
							// actually written back to the database.
							if (ce != ComplianceEnum.COMPLIANCE_RESTRICTED)
							{
								m_PropertiesGridCtrl.ValidatePolicies = true;
							}
						}
					}
				}
			}

			// Remembers the revision string of the target revision.
			m_currentRev = itemRev.Revision;

			// Only primary associations are considered. The first ATTACH or EXTERNAL_REFERENCE
			// association decides the provider and ends the loop whether or not it has one. With
			// none of those types, the field keeps its previous value.
			List<FileAssociation> itemAssocs = new List<FileAssociation>(itemRev.GetFileAssociations(ConnectionManager.Instance.Connection, FileAssociation.AssociationType.Primary));

			if (itemAssocs.Count > 0)
			{
				foreach (FileAssociation assoc in itemAssocs)
				{
					if (assoc.FileLinkType == ItemFileLinkType.ATTACH 
                        || assoc.FileLinkType == ItemFileLinkType.EXTERNAL_REFERENCE)
					{
                        Request.Foundation.Currency.ContentSourceProvider csp = RequestWrapper.GetContentSourceProviderRequestWrapper(assoc.FileIterationID);
						if (csp != null)
						{
                            m_contentSourceProviderId = csp.SystemName;
							break;
						}
						else
						{
							m_contentSourceProviderId = string.Empty;
							break;
						}
					}
				}
			}

			//populate ItemNumber, revision, title, type, and unit textBoxes
			m_txtItemNumber.Text = itemRev.ItemNumber;
			// The tooltip is refreshed for the new number so it shows the full text if the number
			// overflows.
			SetTooltip(m_itemNumberTooltip, m_txtItemNumber);

			// Must check for uncommitted property changes before displaying text!
			object propValue = null;
			// An uncommitted title wins over the stored one, so text typed before a revision
			// switch or repopulate is shown again. Unit id, description and unit name below follow
			// the same rule.
			PropertyDefinition titlePropDef = FoundationRequestWrapper.GetPropertyDefinition("Title(Item,CO)");
			if (m_itemDataMgr.TryGetUncommittedPropValueChange(itemRev, titlePropDef, out propValue))
			{
				m_txtItemTitle.Text = propValue as string;
			}
			else
			{
				m_txtItemTitle.Text = itemRev.Title;
			}
			SetTooltip(m_titleTooltip, m_txtItemTitle);

			// Null when no loaded category matches; the type box then shows nothing.
			string itemType = null;
			foreach (EntityCategory category in m_itemTypesList)
			{
				if (category.ID == itemRev.CategoryId)
				{
					itemType = category.Name;
					break;
				}
			}
			m_txtItemType.Text = itemType;

			// The thumbnail is looked up by the currently targeted iteration id; the application
			// image is used when there is none.
			System.Drawing.Image thumbnail = m_itemDataMgr.PropertyManager.GetThumbnail(m_itemDataMgr.GetCorrectItemIterationId(OverrideContextName));
			if (thumbnail != null)
			{
				m_ItemRevThumbnail.Image = thumbnail;
			}
			else
				m_ItemRevThumbnail.Image = m_appImage;

			// Empty when the revision has no lifecycle information.
			m_txtItemRevState.Text = (itemRev.LifecycleInfo == null ? string.Empty : ItemUI.LifecycleStateName(itemRev));

			// Units are sorted by name with UomCompare and appended after anything ConfigureUI put
			// there. The ignore flag stays raised until the matching unit is selected.
			List<UnitOfMeasure> uomList = UnitsOfMeasureCache.Instance.GetUnitsOfMeasure();
            m_ignoreSelectionChanged = true;
            List<UnitOfMeasure> sortedList = new List<UnitOfMeasure>(uomList);
            UomCompare compare = new UomCompare();
            sortedList.Sort(compare);
			// The list is cleared in ConfigureUI before units are appended here.
			m_comboUnit.Properties.Items.AddRange(sortedList.ToArray());

			// Must check for uncommitted property changes before displaying text!
			long propertyValue = 0;
			PropertyDefinition unitIdPropDef = FoundationRequestWrapper.GetPropertyDefinition("UnitId");
			// The unit comes from an uncommitted UnitId change if one exists, otherwise from the
			// revision. The value is unboxed as long.
			if (m_itemDataMgr.TryGetUncommittedPropValueChange(itemRev, unitIdPropDef, out propValue))
			{
				propertyValue = (long)propValue;
			}
			else
			{
				propertyValue = itemRev.UnitOfMeasureId;
			}

			// The cached unit's string form is matched against the combo entries to find its
			// index.
			m_comboUnit.SelectedIndex =  FrameworkUtils.FindStringIndex(m_comboUnit, (UnitsOfMeasureCache.Instance.GetUnitOfMeasure(propertyValue)).ToString());
            m_ignoreSelectionChanged = false;

			// Must check for uncommitted property changes before displaying text!
			propValue = null;
			PropertyDefinition descPropDef = FoundationRequestWrapper.GetPropertyDefinition("Description(Item,CO)");
			if (m_itemDataMgr.TryGetUncommittedPropValueChange(itemRev, descPropDef, out propValue))
			{
				m_txtItemRevDescription.Text = propValue as string;
			}
			else
			{
				m_txtItemRevDescription.Text = itemRev.Description;
			}
			SetTooltip(m_descriptionTooltip, m_txtItemRevDescription);

			// Must check for uncommitted property changes before displaying text!
			propValue = null;
			PropertyDefinition unitsPropDef = FoundationRequestWrapper.GetPropertyDefinition("Units");
			if (m_itemDataMgr.TryGetUncommittedPropValueChange(itemRev, unitsPropDef, out propValue))
			{
				m_txtItemRevUnit.Text = propValue as string;
			}
			else
			{
				m_txtItemRevUnit.Text = itemRev.Unit;
			}

			m_txtLastUpdatedBy.Text = itemRev.LastModUserName;
			// The last-modified date is shown in local culture format.
			m_txtLastUpdateDateTime.Text = Utilities.ConvertTimeToLocalCultureString(itemRev.LastModDate);

			// The files grid reloads for the newly targeted revision.
			m_AssocFilesGridCtrl.Repopulate();

			// Runs on first populate only. The property grid is loaded unless a reset is pending,
			// and the control is then marked initialized and saved.
			if (!m_bInitialized)
			{
				if (m_isResetItemRevision == false)
				{
					RefreshUDPControl();
				}
				m_bInitialized = true;
				m_isSaved = true;
			}

			// Changed non-system values held by the manager are merged into the properties and
			// shown in the grid. The collection is then replaced with an empty one so each change
			// is merged only once.
			if (m_itemDataMgr.ChangedPropValues.GetNumberOfValues() > 0)
			{
				foreach (PropertyValue propVal in m_itemDataMgr.ChangedPropValues.GetValues())
				{
					if (!propVal.PropertyDefinition.IsSystem)
					{
						m_itemProperties.AddOrUpdate(propVal.PropertyDefinition, propVal.Value);
					}
				}

				List<PropertyItem> items = m_itemProperties.GetPropertyItemList();
				m_PropertiesGridCtrl.PropertyItems = items;
                m_itemDataMgr.ChangedPropValues = new PropertyValues();
			}
			// The dirty flag is reset only in the saved, non-reset state. Typed title or
			// description text then re-marks it, so a switch does not lose that pending change.
			if (m_isSaved == true && m_isResetItemRevision == false)
				m_bDirty = false;
            
            if (m_bTextChanged)
                m_bDirty = true;    

			// Handlers are reattached so further user typing is recorded again.
			m_txtItemTitle.TextChanged += new EventHandler(this.m_txtItemTitle_TextChanged);
			this.m_txtItemRevDescription.TextChanged += m_txtItemRevDescription_TextChanged;
		}

		private void RefreshUDPControl()
		{
			// populate extended properties(UDP)
			Connectivity.Services.Item.ItemRevision itemRev = m_itemDataMgr.GetCorrectTargetItemRevision(OverrideContextName, /*refresh:*/true);
            // On an editable version, a snapshot taken before the switch is shown in place of the
            // stored values. Otherwise the user-defined properties are reloaded for the target
            // iteration.
            ItemProperties itemProperties = this.IsEditableVersion && this.m_cachedItemProperties != null ? this.m_cachedItemProperties : m_itemDataMgr.PropertyManager.RefreshUDPs(itemRev.EntityIterationId);
			List<PropertyDefinition> propDefList = itemProperties.SelectedDefs;

            // The grid is read-only in read-only and preview modes; in other modes it follows
            // whether the version is editable.
            if (m_mode == ComponentMode.OPEN_READONLY_MODE || m_mode == ComponentMode.PREVIEW_MODE)
                m_PropertiesGridCtrl.ReadOnly = true;
            else
    			m_PropertiesGridCtrl.ReadOnly = (!this.IsEditableVersion);

			EntityCategory category = FoundationRequestWrapper.GetCategoryFromId(itemRev.CategoryId);
			m_PropertiesGridCtrl.Category = category;

			//Populate required properties
			m_requiredPropDefHash.Clear();

			// Copies the selected definitions into a new list that is handed to the grid.
			List<PropertyDefinition> propDefsToDisplay = new List<PropertyDefinition>();
			foreach (PropertyDefinition pd in propDefList)
			{
				propDefsToDisplay.Add(pd);
			}

			m_PropertiesGridCtrl.PropertyDefinitions = propDefsToDisplay;
			// The grid's items below come from this object, which later merge and validation steps
			// also use.
			m_itemProperties = itemProperties;

			List<PropertyItem> propItemList = m_itemProperties.GetPropertyItemList();

            // The context menu is enabled only in edit or new mode. Its commands come from the
            // "Item.ModifyPropertiesContextMenu" configuration, with this control as the command
            // plugin.
            m_PropertiesGridCtrl.EnableContextMenu = m_mode.IsEditOrNewMode();
            m_PropertiesGridCtrl.CommandMenu = CommandManager.CreateContextMenu(this, ExplorerApp.Application.CommandConfiguration, "Item.ModifyPropertiesContextMenu");
            
			m_PropertiesGridCtrl.PropertyItems = propItemList;
            
            // Restored cached values have not been saved, so the grid is marked dirty.
            if (m_cachedItemProperties != null)
                m_PropertiesGridCtrl.IsDirty = true;
		}

		/// <summary>
		/// Refreshes the modified UDP upon a new user selection of category in the categories combo box.
		/// Will set dirty bit in property datagrid.
		/// </summary>
		public void RefreshModifiedUDP(Connectivity.Services.Item.ItemRevision itemRev)
		{
			// populate extended properties(UDP)
			Connectivity.Services.Item.ItemRevision itemRevInstance = m_itemDataMgr.GetCorrectTargetItemRevision(OverrideContextName, /*refresh:*/true);
			// Reloads the user-defined properties of the current target revision and replaces the
			// grid's rows and then its definitions. Category and read-only state are left as they
			// are.
			ItemProperties itemProperties = this.m_itemDataMgr.PropertyManager.RefreshUDPs(itemRevInstance.EntityIterationId);
			List<PropertyDefinition> propDefList = itemProperties.SelectedDefs;

			List<PropertyItem> propItemList = itemProperties.GetPropertyItemList();
			m_PropertiesGridCtrl.PropertyItems = propItemList;

			List<PropertyDefinition> propDefsToDisplay = new List<PropertyDefinition>();
			foreach (PropertyDefinition pd in propDefList)
			{
				propDefsToDisplay.Add(pd);
			}
			m_PropertiesGridCtrl.PropertyDefinitions = propDefsToDisplay;
		}

		/// <summary>
		/// Updates the item properties when done modifying UDP.
		/// </summary>
		public void UpdateItemPropertiesForEditableRev()
		{
			// populate extended properties(UDP)
			Connectivity.Services.Item.ItemRevision itemRev = m_itemDataMgr.GetCorrectTargetItemRevision(OverrideContextName, /*refresh:*/true);
			// Rebuilds the properties from the grid rows. In EDIT_MODE the object is first
			// replaced with freshly fetched ones; in other modes the existing object is reused.
			// Only rows whose definition is in the fetched SelectedDefs are kept, so other rows
			// are dropped.
			ItemProperties itemProperties = this.m_itemDataMgr.PropertyManager.GetUDPs(itemRev.EntityIterationId);
			List<PropertyDefinition> propDefList = itemProperties.SelectedDefs;

			if (m_mode == ComponentMode.EDIT_MODE)
			{
				m_itemProperties = itemProperties;
			}                
            m_itemProperties.Dirty = true;
			m_itemProperties.ClearItemProperties();
			
			foreach (PropertyItem propertyItem in m_PropertiesGridCtrl.PropertyItems)
			{
				foreach (PropertyDefinition propDef in itemProperties.SelectedDefs)
				{
					if (propertyItem.PropertyDefinitionID == propDef.Id)
					{
						m_itemProperties.Add(propDef, propertyItem.Value);
					}
				}
			}
		}
		
		public void UpdateItemProperties()
		{
            // Marks the existing properties dirty and empties them, then refills them from grid
            // rows that match a definition in the freshly fetched SelectedDefs. This is the same
            // as the method above, but the existing object is never replaced.
            this.m_itemProperties.Dirty = true;
            this.m_itemProperties.ClearItemProperties();

            Connectivity.Services.Item.ItemRevision itemRev = this.m_itemDataMgr.GetCorrectTargetItemRevision(OverrideContextName, /*refresh:*/true);
            ItemProperties itemProperties = this.m_itemDataMgr.PropertyManager.GetUDPs(itemRev.EntityIterationId);

            //Populate required properties
            foreach (PropertyItem propertyItem in m_PropertiesGridCtrl.PropertyItems)
            {
                foreach (PropertyDefinition propDef in itemProperties.SelectedDefs)
                {
                    if (propertyItem.PropertyDefinitionID == propDef.Id)
                    {
                        this.m_itemProperties.Add(propDef, propertyItem.Value);
                    }
                }
            }
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The property grid's command menu is not part of components, so it is disposed here
			// explicitly before the container.
			if (disposing)
			{
				if (m_PropertiesGridCtrl != null && m_PropertiesGridCtrl.CommandMenu != null)
				{
					m_PropertiesGridCtrl.CommandMenu.Dispose();
				}
				if (components != null)
				{
					components.Dispose();
				}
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralControl));
			this.m_lblLastUpdated = new System.Windows.Forms.Label();
			this.m_lblLastUpdatedBy = new System.Windows.Forms.Label();
			this.m_lblUnit = new System.Windows.Forms.Label();
			this.m_lblDescription = new System.Windows.Forms.Label();
			this.m_lblRevision = new System.Windows.Forms.Label();
			this.m_lblState = new System.Windows.Forms.Label();
			this.m_txtItemRevDescription = new DevExpress.XtraEditors.TextEdit();
			this.m_lblType = new System.Windows.Forms.Label();
			this.m_lblTitle = new System.Windows.Forms.Label();
			this.m_lblNumber = new System.Windows.Forms.Label();
			this.m_txtItemType = new DevExpress.XtraEditors.TextEdit();
			this.m_txtItemTitle = new DevExpress.XtraEditors.TextEdit();
			this.m_txtItemNumber = new DevExpress.XtraEditors.TextEdit();
			this.m_ItemRevThumbnail = new DevExpress.XtraEditors.PictureEdit();
			this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.m_comboUnit = new DevExpress.XtraEditors.ComboBoxEdit();
			this.m_txtItemRevUnit = new DevExpress.XtraEditors.TextEdit();
			this.panel1 = new System.Windows.Forms.Panel();
			this.m_txtItemRevState = new DevExpress.XtraEditors.TextEdit();
			this.panel2 = new System.Windows.Forms.Panel();
			this.m_txtLastUpdatedBy = new DevExpress.XtraEditors.TextEdit();
			this.m_txtLastUpdateDateTime = new DevExpress.XtraEditors.TextEdit();
			this.m_itemRevisionSelectionDropDownControl1 = new Connectivity.Explorer.Item.ItemRevisionSelectionDropDownControl();
			this.itemRevisionSelectionDropDownControl1View = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.m_splitContainer = new System.Windows.Forms.SplitContainer();
			this.m_associatedFilesTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.m_lblAssocFiles = new System.Windows.Forms.Label();
			this.m_AssocFilesGridCtrl = new Connectivity.Explorer.Item.ItemAssocFilesControl();
			this.m_propertiesTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.m_lblProperties = new System.Windows.Forms.Label();
			this.m_PropertiesGridCtrl = new Connectivity.Explorer.Framework.PropertiesControl();
			this.m_extendedErrorProvider = new Connectivity.Common.ExtendedErrorProvider();
			this.m_itemNumberTooltip = new System.Windows.Forms.ToolTip(this.components);
			this.m_titleTooltip = new System.Windows.Forms.ToolTip(this.components);
			this.m_descriptionTooltip = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.m_ItemRevThumbnail.Properties)).BeginInit();
			this.m_tableLayoutPanel.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_itemRevisionSelectionDropDownControl1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.itemRevisionSelectionDropDownControl1View)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).BeginInit();
			this.m_splitContainer.Panel1.SuspendLayout();
			this.m_splitContainer.Panel2.SuspendLayout();
			this.m_splitContainer.SuspendLayout();
			this.m_associatedFilesTableLayoutPanel.SuspendLayout();
			this.m_propertiesTableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_extendedErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// m_lblLastUpdated
			// 
			resources.ApplyResources(this.m_lblLastUpdated, "m_lblLastUpdated");
			this.m_lblLastUpdated.Name = "m_lblLastUpdated";
			// 
			// m_lblLastUpdatedBy
			// 
			resources.ApplyResources(this.m_lblLastUpdatedBy, "m_lblLastUpdatedBy");
			this.m_lblLastUpdatedBy.Name = "m_lblLastUpdatedBy";
			// 
			// m_lblUnit
			// 
			resources.ApplyResources(this.m_lblUnit, "m_lblUnit");
			this.m_lblUnit.Name = "m_lblUnit";
			// 
			// m_lblDescription
			// 
			resources.ApplyResources(this.m_lblDescription, "m_lblDescription");
			this.m_lblDescription.Name = "m_lblDescription";
			// 
			// m_lblRevision
			// 
			resources.ApplyResources(this.m_lblRevision, "m_lblRevision");
			this.m_lblRevision.Name = "m_lblRevision";
			// 
			// m_lblState
			// 
			resources.ApplyResources(this.m_lblState, "m_lblState");
			this.m_lblState.Name = "m_lblState";
			// 
			// m_txtItemRevDescription
			// 
			resources.ApplyResources(this.m_txtItemRevDescription, "m_txtItemRevDescription");
			this.m_txtItemRevDescription.Name = "m_txtItemRevDescription";
            this.m_txtItemRevDescription.TextChanged += new System.EventHandler(this.m_txtItemRevDescription_TextChanged);
            this.m_txtItemRevDescription.Leave +=  new System.EventHandler(this.m_txtItemRevDescription_Leave);
			// 
			// m_lblType
			// 
			resources.ApplyResources(this.m_lblType, "m_lblType");
			this.m_lblType.Name = "m_lblType";
			// 
			// m_lblTitle
			// 
			resources.ApplyResources(this.m_lblTitle, "m_lblTitle");
			this.m_lblTitle.Name = "m_lblTitle";
			// 
			// m_lblNumber
			// 
			resources.ApplyResources(this.m_lblNumber, "m_lblNumber");
			this.m_lblNumber.Name = "m_lblNumber";
			// 
			// m_txtItemType
			// 
			resources.ApplyResources(this.m_txtItemType, "m_txtItemType");
			this.m_txtItemType.Name = "m_txtItemType";
			this.m_txtItemType.ReadOnly = true;
			// 
			// m_txtItemTitle
			// 
			resources.ApplyResources(this.m_txtItemTitle, "m_txtItemTitle");
			this.m_txtItemTitle.Name = "m_txtItemTitle";
            this.m_txtItemTitle.TextChanged += new System.EventHandler(this.m_txtItemTitle_TextChanged);
            this.m_txtItemTitle.Leave +=  new System.EventHandler(this.m_txtItemTitle_Leave);
			// 
			// m_txtItemNumber
			// 
			resources.ApplyResources(this.m_txtItemNumber, "m_txtItemNumber");
			this.m_txtItemNumber.Name = "m_txtItemNumber";
            this.m_txtItemNumber.TextChanged +=  new System.EventHandler(this.m_txtItemNumber_TextChanged);
			// 
			// m_ItemRevThumbnail
			// 
			resources.ApplyResources(this.m_ItemRevThumbnail, "m_ItemRevThumbnail");
			this.m_ItemRevThumbnail.Name = "m_ItemRevThumbnail";
			this.m_ItemRevThumbnail.Properties.AllowFocused = false;
			this.m_ItemRevThumbnail.Properties.ReadOnly = true;
			// 
			// m_tableLayoutPanel
			// 
			resources.ApplyResources(this.m_tableLayoutPanel, "m_tableLayoutPanel");
			this.m_tableLayoutPanel.Controls.Add(this.panel3, 1, 4);
			this.m_tableLayoutPanel.Controls.Add(this.panel1, 3, 0);
			this.m_tableLayoutPanel.Controls.Add(this.m_txtItemRevDescription, 1, 3);
			this.m_tableLayoutPanel.Controls.Add(this.m_txtItemTitle, 1, 2);
			this.m_tableLayoutPanel.Controls.Add(this.m_lblTitle, 0, 2);
			this.m_tableLayoutPanel.Controls.Add(this.m_lblDescription, 0, 3);
			this.m_tableLayoutPanel.Controls.Add(this.m_lblUnit, 0, 4);
			this.m_tableLayoutPanel.Controls.Add(this.m_lblState, 4, 1);
			this.m_tableLayoutPanel.Controls.Add(this.m_txtItemRevState, 5, 1);
			this.m_tableLayoutPanel.Controls.Add(this.m_lblType, 4, 0);
			this.m_tableLayoutPanel.Controls.Add(this.panel2, 5, 0);
			this.m_tableLayoutPanel.Controls.Add(this.m_lblNumber, 0, 1);
			this.m_tableLayoutPanel.Controls.Add(this.m_txtItemNumber, 1, 1);
			this.m_tableLayoutPanel.Controls.Add(this.m_lblRevision, 0, 0);
			this.m_tableLayoutPanel.Controls.Add(this.m_lblLastUpdatedBy, 4, 2);
			this.m_tableLayoutPanel.Controls.Add(this.m_lblLastUpdated, 4, 3);
			this.m_tableLayoutPanel.Controls.Add(this.m_txtLastUpdatedBy, 5, 2);
			this.m_tableLayoutPanel.Controls.Add(this.m_txtLastUpdateDateTime, 5, 3);
			this.m_tableLayoutPanel.Controls.Add(this.m_itemRevisionSelectionDropDownControl1, 1, 0);
			this.m_tableLayoutPanel.Controls.Add(this.m_splitContainer, 0, 6);
			this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
			// 
			// panel3
			// 
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.Controls.Add(this.m_comboUnit);
			this.panel3.Controls.Add(this.m_txtItemRevUnit);
			this.panel3.Name = "panel3";
			this.panel3.TabStop = true;
			// 
			// m_comboUnit
			// 
			resources.ApplyResources(this.m_comboUnit, "m_comboUnit");
			this.m_comboUnit.Name = "m_comboUnit";
			// 
			// m_txtItemRevUnit
			// 
			resources.ApplyResources(this.m_txtItemRevUnit, "m_txtItemRevUnit");
			this.m_txtItemRevUnit.Name = "m_txtItemRevUnit";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.m_ItemRevThumbnail);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			this.m_tableLayoutPanel.SetRowSpan(this.panel1, 5);
			// 
			// m_txtItemRevState
			// 
			resources.ApplyResources(this.m_txtItemRevState, "m_txtItemRevState");
			this.m_txtItemRevState.Name = "m_txtItemRevState";
			this.m_txtItemRevState.ReadOnly = true;
			this.m_txtItemRevState.TextChanged += new System.EventHandler(this.m_txtItemRevState_TextChanged);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.m_txtItemType);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			this.panel2.TabStop = true;
			// 
			// m_txtLastUpdatedBy
			// 
			resources.ApplyResources(this.m_txtLastUpdatedBy, "m_txtLastUpdatedBy");
			this.m_txtLastUpdatedBy.Name = "m_txtLastUpdatedBy";
			this.m_txtLastUpdatedBy.ReadOnly = true;
			// 
			// m_txtLastUpdateDateTime
			// 
			resources.ApplyResources(this.m_txtLastUpdateDateTime, "m_txtLastUpdateDateTime");
			this.m_txtLastUpdateDateTime.Name = "m_txtLastUpdateDateTime";
			this.m_txtLastUpdateDateTime.ReadOnly = true;
			// 
			// m_itemRevisionSelectionDropDownControl1
			// 
			this.m_itemRevisionSelectionDropDownControl1.DataSource = null;
            resources.ApplyResources(this.m_itemRevisionSelectionDropDownControl1, "m_itemRevisionSelectionDropDownControl1");
			this.m_itemRevisionSelectionDropDownControl1.Name = "m_itemRevisionSelectionDropDownControl1";
			this.m_itemRevisionSelectionDropDownControl1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("m_itemRevisionSelectionDropDownControl1.Properties.Buttons")))});
			this.m_itemRevisionSelectionDropDownControl1.Properties.NullText = resources.GetString("m_itemRevisionSelectionDropDownControl1.Properties.NullText");
			this.m_itemRevisionSelectionDropDownControl1.Properties.PopupFormMinSize = new System.Drawing.Size(181, 120);
			this.m_itemRevisionSelectionDropDownControl1.Properties.View = this.itemRevisionSelectionDropDownControl1View;
			// 
			// itemRevisionSelectionDropDownControl1View
			// 
			this.itemRevisionSelectionDropDownControl1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			this.itemRevisionSelectionDropDownControl1View.Name = "itemRevisionSelectionDropDownControl1View";
			this.itemRevisionSelectionDropDownControl1View.OptionsCustomization.AllowColumnMoving = false;
			this.itemRevisionSelectionDropDownControl1View.OptionsCustomization.AllowFilter = false;
			this.itemRevisionSelectionDropDownControl1View.OptionsCustomization.AllowGroup = false;
			this.itemRevisionSelectionDropDownControl1View.OptionsCustomization.AllowSort = false;
			this.itemRevisionSelectionDropDownControl1View.OptionsMenu.EnableColumnMenu = false;
			this.itemRevisionSelectionDropDownControl1View.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.itemRevisionSelectionDropDownControl1View.OptionsView.ShowGroupPanel = false;
			// 
			// m_splitContainer
			// 
			resources.ApplyResources(this.m_splitContainer, "m_splitContainer");
			this.m_tableLayoutPanel.SetColumnSpan(this.m_splitContainer, 7);
			this.m_splitContainer.Name = "m_splitContainer";
			// 
			// m_splitContainer.Panel1
			// 
			this.m_splitContainer.Panel1.Controls.Add(this.m_associatedFilesTableLayoutPanel);
			// 
			// m_splitContainer.Panel2
			// 
			this.m_splitContainer.Panel2.Controls.Add(this.m_propertiesTableLayoutPanel);
			// 
			// m_associatedFilesTableLayoutPanel
			// 
			resources.ApplyResources(this.m_associatedFilesTableLayoutPanel, "m_associatedFilesTableLayoutPanel");
			this.m_associatedFilesTableLayoutPanel.Controls.Add(this.m_lblAssocFiles, 0, 0);
			this.m_associatedFilesTableLayoutPanel.Controls.Add(this.m_AssocFilesGridCtrl, 0, 1);
			this.m_associatedFilesTableLayoutPanel.Name = "m_associatedFilesTableLayoutPanel";
            // 
			// m_lblAssocFiles
			// 
			resources.ApplyResources(this.m_lblAssocFiles, "m_lblAssocFiles");
			this.m_lblAssocFiles.Name = "m_lblAssocFiles";
			// 
			// m_AssocFilesGridCtrl
			// 
			resources.ApplyResources(this.m_AssocFilesGridCtrl, "m_AssocFilesGridCtrl");
			this.m_AssocFilesGridCtrl.ExplorerDataModel = null;
			this.m_AssocFilesGridCtrl.IsDirty = false;
			this.m_AssocFilesGridCtrl.Mode = ComponentMode.NotSet;
			this.m_AssocFilesGridCtrl.Name = "m_AssocFilesGridCtrl";
			// 
			// m_propertiesTableLayoutPanel
			// 
			resources.ApplyResources(this.m_propertiesTableLayoutPanel, "m_propertiesTableLayoutPanel");
			this.m_propertiesTableLayoutPanel.Controls.Add(this.m_lblProperties, 0, 0);
			this.m_propertiesTableLayoutPanel.Controls.Add(this.m_PropertiesGridCtrl, 0, 1);
			this.m_propertiesTableLayoutPanel.Name = "m_propertiesTableLayoutPanel";
			// 
			// m_lblProperties
			// 
			resources.ApplyResources(this.m_lblProperties, "m_lblProperties");
			this.m_lblProperties.Name = "m_lblProperties";
			// 
			// m_PropertiesGridCtrl
			// 
			resources.ApplyResources(this.m_PropertiesGridCtrl, "m_PropertiesGridCtrl");
			this.m_PropertiesGridCtrl.Category = null;
			this.m_PropertiesGridCtrl.CommandMenu = null;
			this.m_PropertiesGridCtrl.EnableContextMenu = true;
			this.m_PropertiesGridCtrl.IsDirty = false;
			this.m_PropertiesGridCtrl.Name = "m_PropertiesGridCtrl";
			this.m_PropertiesGridCtrl.PropertyDefinitions = null;
			this.m_PropertiesGridCtrl.PropertyItems = null;
			this.m_PropertiesGridCtrl.ReadOnly = false;
			this.m_PropertiesGridCtrl.ValidatePolicies = true;
			// 
			// m_extendedErrorProvider
			// 
			this.m_extendedErrorProvider.ContainerControl = this;
			resources.ApplyResources(this.m_extendedErrorProvider, "m_extendedErrorProvider");
			// 
			// m_itemNumberTooltip
			// 
			this.m_itemNumberTooltip.AutoPopDelay = 5000;
			this.m_itemNumberTooltip.InitialDelay = 200;
			this.m_itemNumberTooltip.ReshowDelay = 100;
			// 
			// m_titleTooltip
			// 
			this.m_titleTooltip.AutoPopDelay = 5000;
			this.m_titleTooltip.InitialDelay = 200;
			this.m_titleTooltip.ReshowDelay = 100;
			// 
			// m_descriptionTooltip
			// 
			this.m_descriptionTooltip.AutoPopDelay = 5000;
			this.m_descriptionTooltip.InitialDelay = 200;
			this.m_descriptionTooltip.ReshowDelay = 100;
			//
			// GeneralControl
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_tableLayoutPanel);
			this.Name = OverrideContextName;
			((System.ComponentModel.ISupportInitialize)(this.m_ItemRevThumbnail.Properties)).EndInit();
			this.m_tableLayoutPanel.ResumeLayout(false);
			this.m_tableLayoutPanel.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_itemRevisionSelectionDropDownControl1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.itemRevisionSelectionDropDownControl1View)).EndInit();
			this.m_splitContainer.Panel1.ResumeLayout(false);
			this.m_splitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).EndInit();
			this.m_splitContainer.ResumeLayout(false);
			this.m_associatedFilesTableLayoutPanel.ResumeLayout(false);
			this.m_associatedFilesTableLayoutPanel.PerformLayout();
			this.m_propertiesTableLayoutPanel.ResumeLayout(false);
			this.m_propertiesTableLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_extendedErrorProvider)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Configure the UI elements relative to the edit mode.
		/// </summary>
		private void ConfigureUI()
		{
			// The combo is cleared with change notifications suppressed. Populate refills it
			// afterwards.
			m_ignoreSelectionChanged = true;
			m_comboUnit.Properties.Items.Clear();
			m_ignoreSelectionChanged = false;
			// Every field becomes read-only for preview, for read-only mode, and for any version
			// that is not editable, whatever the mode.
			if (m_mode == ComponentMode.PREVIEW_MODE || m_mode == ComponentMode.OPEN_READONLY_MODE
				|| !m_isEditableVersion)
			{
				m_txtItemNumber.ReadOnly = true;
				m_txtItemType.Visible = true;
				m_txtItemTitle.ReadOnly = true;
				m_txtItemRevDescription.ReadOnly = true;
				m_txtItemRevUnit.Visible = true;
				m_txtItemRevUnit.ReadOnly = true;
				m_comboUnit.Visible = false;
				m_ItemRevThumbnail.Visible = true;
			}

			else if (ComponentMode.EDIT_MODE == m_mode)
			{
				// In edit mode the title is limited to 128 characters and the description to 512.
				// The unit combo replaces the read-only unit box.
				m_txtItemNumber.ReadOnly = true;
				m_txtItemTitle.ReadOnly = false;
				m_txtItemTitle.Properties.MaxLength = 128;
				m_txtItemRevDescription.Properties.MaxLength = 512;
				m_txtItemRevUnit.Visible = false;
				m_comboUnit.Visible = true;
				m_txtItemRevDescription.ReadOnly = false;
			}
			else if (ComponentMode.NEW_MODE == m_mode)
			{
				//make item Number textbox readonly
				m_txtItemNumber.ReadOnly = true;
				// New mode has the same limits and also inserts the "each" resource string as a
				// plain entry. Populate then appends the UnitOfMeasure objects after it.
				m_txtItemTitle.ReadOnly = false;
				m_txtItemTitle.Properties.MaxLength = 128;
				m_txtItemRevDescription.Properties.MaxLength = 512;
				m_txtItemRevDescription.ReadOnly = false;
				m_txtItemRevUnit.Visible = false;
				m_comboUnit.Visible = true;
				List<string> unitsOfMeasureList = new System.Collections.Generic.List<string>();
				unitsOfMeasureList.Add(Resource.IDS_EACH);
				m_comboUnit.Properties.Items.AddRange(unitsOfMeasureList.ToArray());
			}

			//Set the mode on the Associated Files so that it can be evaluated as to whether its mode is EDIT or PREVIEW.
			m_AssocFilesGridCtrl.Mode = m_mode;
			// The grid's editability follows the version.
			m_PropertiesGridCtrl.ReadOnly = (!this.IsEditableVersion);

            // Units can only be picked from the list, never typed.
            m_comboUnit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
		}
        
		#region Widget event handlers
        /// <summary>
        /// Writes the number straight onto the target revision object, unlike title and
        /// description, which go through uncommitted changes. An iteration id of 0 or less means
        /// there is no target yet, and the change is not recorded.
        /// </summary>
        void m_txtItemNumber_TextChanged(object sender, EventArgs e)
        {
            TextEdit txtItemNum = (TextEdit)sender;
            if (m_itemDataMgr.GetCorrectItemIterationId(OverrideContextName) > 0)
            {
                Connectivity.Services.Item.ItemRevision itemRev = m_itemDataMgr.GetCorrectTargetItemRevision(OverrideContextName, /*refresh:*/true);
                itemRev.ItemNumber = txtItemNum.Text;

                SetTooltip(this.m_itemNumberTooltip, this.m_txtItemNumber);

                m_bDirty = true;
                m_isSaved = false;
            }
        }

        /// <summary>
        /// Records the typed title as an uncommitted "Title(Item,CO)" change. It also marks the
        /// control dirty and unsaved, and sets the typed-text flag on editable versions so Populate
        /// keeps the control dirty.
        /// </summary>
        void m_txtItemTitle_TextChanged(object sender, EventArgs e)
        {
            TextEdit txtItemTitle = (TextEdit)sender;
            if (m_itemDataMgr.GetCorrectItemIterationId(OverrideContextName) > 0)
            {
                Connectivity.Services.Item.ItemRevision itemRev = m_itemDataMgr.GetCorrectTargetItemRevision(OverrideContextName, /*refresh:*/true);
                PropertyDefinition propDef = FoundationRequestWrapper.GetPropertyDefinition("Title(Item,CO)");
                m_itemDataMgr.AddUncommittedPropValueChange(itemRev, propDef, txtItemTitle.Text);

                SetTooltip(this.m_titleTooltip, this.m_txtItemTitle);

                m_bDirty = true;
                m_isSaved = false;
                if (this.IsEditableVersion)
                {
                    m_bTextChanged = true;
                }
            }
        }

        void m_txtItemRevState_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Same pattern as the title, for the "Description(Item,CO)" property.
        /// </summary>
        void m_txtItemRevDescription_TextChanged(object sender, EventArgs e)
        {
            TextEdit txtItemRevDesc = (TextEdit)sender;
            if (m_itemDataMgr.GetCorrectItemIterationId(OverrideContextName) > 0)
            {
                Connectivity.Services.Item.ItemRevision itemRev = m_itemDataMgr.GetCorrectTargetItemRevision(OverrideContextName, /*refresh:*/true);
                PropertyDefinition propDef = FoundationRequestWrapper.GetPropertyDefinition("Description(Item,CO)");
                m_itemDataMgr.AddUncommittedPropValueChange(itemRev, propDef, txtItemRevDesc.Text);

                SetTooltip(this.m_descriptionTooltip, this.m_txtItemRevDescription);

                m_bDirty = true;
                m_isSaved = false;
                if (this.IsEditableVersion)
                {
                    m_bTextChanged = true;
                }
            }
        }

        /// <summary>
        /// Programmatic refills are skipped through the ignore flag. Plain string entries such as
        /// the inserted "each" are skipped by the type check. For a real unit, both its id and its
        /// name are recorded as uncommitted changes.
        /// </summary>
        void m_comboUnit_SelectedIndexChanged(object sender, EventArgs e)
		{
            ComboBoxEdit comboUnit = (ComboBoxEdit)sender;
            if(m_ignoreSelectionChanged == false)
				if (m_itemDataMgr.GetCorrectItemIterationId(OverrideContextName) > 0)
				{
                    if(comboUnit != null
						&& comboUnit.SelectedItem.GetType() == typeof(Connectivity.Services.Item.UnitOfMeasure))
					{

						UnitOfMeasure unit = (UnitOfMeasure)comboUnit.SelectedItem;
						if (unit != null)
						{

							Connectivity.Services.Item.ItemRevision itemRev = m_itemDataMgr.GetCorrectTargetItemRevision(OverrideContextName, /*refresh:*/true);

							PropertyDefinition propDef = FoundationRequestWrapper.GetPropertyDefinition("UnitId");
							m_itemDataMgr.AddUncommittedPropValueChange(itemRev, propDef, unit.Id);

							PropertyDefinition propDef1 = FoundationRequestWrapper.GetPropertyDefinition("Units");
							m_itemDataMgr.AddUncommittedPropValueChange(itemRev, propDef1, unit.UnitName);

							m_bDirty = true;
							m_isSaved = false;
						}
					}
			}
		}

		#endregion

		/// <summary>
		/// OnLoad event handler.
		/// </summary>
		/// <param name="e">The event argument.</param>
		protected override void OnLoad(System.EventArgs e)
		{
			// The stored distance, or the default from the description box's edge, is applied
			// before the handlers are attached, so this initial placement is not saved back as a
			// user choice.
			base.OnLoad(e);
			int ssp = Library.ApplicationPreferences.Get(GeneralControl.SERVICE_NAME, GeneralControl.ASSOC_FILES_VS_PROPERTIES_SLIDER_POS, -1);
			if (ssp == -1)
				this.m_splitContainer.SplitterDistance = this.m_txtItemRevDescription.Right + 4;
			else
				this.m_splitContainer.SplitterDistance = ssp;
			this.m_splitContainer.SplitterMoved += new SplitterEventHandler(m_splitContainer_SplitterMoved);
			this.m_splitContainer.SplitterMoving += new SplitterCancelEventHandler(m_splitContainer_SplitterMoving);
			this.m_splitContainer.DoubleClick += new EventHandler(m_splitContainer_DoubleClick);
		}

		/// <summary>
		/// Access to space the two sections out correctly
		/// </summary>
		public void PositionSlider()
		{
			// Detached while the distance is reset, so the programmatic move is not persisted.
			// Removing works with new delegates because delegates for the same target and method
			// compare equal.
			this.m_splitContainer.SplitterMoved -= new SplitterEventHandler(this.m_splitContainer_SplitterMoved);
			this.m_splitContainer.SplitterMoving -= new SplitterCancelEventHandler(this.m_splitContainer_SplitterMoving);

			int ssp = Library.ApplicationPreferences.Get(GeneralControl.SERVICE_NAME, GeneralControl.ASSOC_FILES_VS_PROPERTIES_SLIDER_POS, -1);
			if (ssp == -1)
				this.m_splitContainer.SplitterDistance = this.m_txtItemRevDescription.Right + 4;
			else
				this.m_splitContainer.SplitterDistance = ssp;

			this.m_splitContainer.SplitterMoved += new SplitterEventHandler(m_splitContainer_SplitterMoved);
			this.m_splitContainer.SplitterMoving += new SplitterCancelEventHandler(m_splitContainer_SplitterMoving);
		}

		/// <summary>
		/// Sets the error tool tip on the upper right of the text edit.
		/// </summary>
		/// <param name="textEdit">the text edit</param>
		/// <param name="errTip">the text to post in the error provider</param>
		private void SetErrorTooltip(TextEdit textEdit, string errTip)
		{
			// Passing null removes the error marker from the box.
			m_extendedErrorProvider.SetError(textEdit, errTip);
		}

		/// <summary>
		/// Check a TextBox to determine if constraints are violated.
		/// </summary>
		/// <param name="textBox">The TextBox being checked.</param>
		private void CheckConstraint(TextEdit textBox)
		{
			// Validates the title or the description box against the ITEM property constraints for
			// the revision's category. It may rewrite the box text with an adjusted value, and it
			// sets or clears the error marker.
			bool restricted = false;
			string errorMessage = string.Empty;
			string contentSourceWarning = string.Empty;
			string restrictionMessage = string.Empty;
			Connectivity.Services.Item.ItemRevision itemRev = m_itemDataMgr.GetCorrectTargetItemRevision(OverrideContextName, /*refresh:*/true);
			long itemCategoryID = itemRev.CategoryId;

			PropertyDefinition propDef = null;
			// The box is matched by control Name. Any other box gets no definition, so no test
			// runs and its error marker is cleared.
			if (textBox.Name == m_txtItemTitle.Name)
			{
				propDef = FoundationRequestWrapper.GetPropertyDefinition("Title(Item,CO)");
			}
			else if (textBox.Name == m_txtItemRevDescription.Name)
			{
				propDef = FoundationRequestWrapper.GetPropertyDefinition("Description(Item,CO)");
			}

            // Ignore property definitions that are not associated with items.
            if (propDef != null)
            {
                // A definition not linked to the ITEM entity class is treated as absent.
                if (
                    propDef.AssociatedEntityClasses
                    .Find(e => e.EntityClass.Id == "ITEM") == null)
                {
                    propDef = null;
                }
            }

			// True when the content source makes the property non-editable. The |= below can only
			// make the box read-only, never editable again.
			bool checkFileSource = (propDef != null ? !ItemUI.IsPropertyEditable(m_contentSourceProviderId, propDef) : false);
			
			// If the file is not editable, disable editing on the title and description property boxes.
			textBox.ReadOnly |= checkFileSource;
			EntityCategory itemCategory = FoundationRequestWrapper.GetCategoryFromId(itemRev.CategoryId);

			if (propDef != null && itemCategory != null)
			{
				// The test runs with checkSave true. When it passes with an adjusted value, that
				// value replaces the text; this raises TextChanged, which records it as an
				// uncommitted change if the handlers are attached.
				TestForConstraintViolation propertyChangeTest = new TestForConstraintViolation(propDef, itemCategory, textBox.Text, /*checkSave*/true);
				RequestRuntimeManager.Instance.RequestExecutor.Execute(propertyChangeTest);

				if (propertyChangeTest.Result.Result)
				{
					if (propertyChangeTest.Result.ChangedValue != null)
					{
						textBox.Text = propertyChangeTest.Result.ChangedValue.ToString();
					}

					restricted = false;
				}
				else
				{
					restrictionMessage = propertyChangeTest.Result.RestrictionMessage;
					restricted = true;
				}
			}

			// Test Content Source restrictions
			if (restricted)
			{
				// The content-source warning is added only to a restriction message, on a new
				// line.
				if (checkFileSource)
				{
					restrictionMessage += Environment.NewLine + Resource.IDS_WARN_PROPERTY_FILE_SOURCE;
				}
				SetErrorTooltip(textBox, restrictionMessage);
			}
			else
			{
				SetErrorTooltip(textBox, null);
			}
		}

		/// <summary>
		/// Check all constraints.
		/// </summary>
		private void CheckAllConstraints()
		{
			// Title, description and every grid row are validated together; this runs after each
			// populate and after category defaults are added.
			CheckConstraint(m_txtItemTitle);
			CheckConstraint(m_txtItemRevDescription);
			m_PropertiesGridCtrl.ValidateAllPropItems();
		}

		/// <summary>
		/// Check to see if the item title is usable.
		/// </summary>
        void m_txtItemTitle_Leave(object sender, EventArgs e)
		{
			// The title is checked when focus leaves it, but only in edit or new mode.
			if (m_mode.IsEditOrNewMode())
			{
				CheckConstraint(m_txtItemTitle);
			}
		}

		/// <summary>
		/// Check to see if the item description is usable.
		/// </summary>
        void m_txtItemRevDescription_Leave(object sender, EventArgs e)
		{
			// The description is checked the same way, in edit or new mode.
			if (m_mode.IsEditOrNewMode())
			{
				CheckConstraint(m_txtItemRevDescription);
			}
		}

		/// <summary>
		/// Validates a selected property against Doc Approval and Change Order Policy constraints. Any User Defined Property is
		/// also validated against any constraints set on it.
		/// </summary>
		/// <param name="sender">defualt param</param>
		/// <param name="e">default param</param>
		private void PropertiesGridCtrl_ValidateProperty(object sender, EventArgs e)
		{
            // Validates one grid row and reports the result through the event args. It refuses to
            // delete required properties, flags required rows that have disappeared, marks rows
            // read-only when the content source forbids editing, and applies the category
            // constraint test.
            Connectivity.Explorer.Framework.ValidatePropertyEventArgs args = e as Connectivity.Explorer.Framework.ValidatePropertyEventArgs;

            if (args.State == PropertyState.DELETED)
            {
                // Deleting a row whose definition the category requires is rejected with an error
                // on column 0.
                if (m_requiredPropDefHash.ContainsKey(args.Property.PropertyDefinitionID))
                {
                    args.ErrorText = Connectivity.Explorer.Item.Resource.IDS_CONSTRAINT_DELETE_REQUIRED_PROPERTY;
                    args.Valid = false;
                    args.Operation = ValidateOperation.DELETE;
                    args.ErrorColumnIndex = 0;
                    return;
                }

                args.ErrorText = string.Empty;
				args.Valid = true;
				args.Operation = ValidateOperation.DELETE;
				args.ErrorColumnIndex = 0;
				return;
            }

            // An unchanged row counts as a deleted required property when its definition is absent
            // from the stored properties and is required, outside NEW_MODE, and when it was not
            // added automatically.
            if (args.State == PropertyState.UNCHANGED)
            {
                //Verify whether the property is required and hasn't been deleted
                List<PropertyItem> propItemList = m_itemProperties.GetPropertyItemList();
                bool propertyExists = false;
                foreach (PropertyItem prop in propItemList)
                {
                    if (prop.PropertyDefinitionID == args.Property.PropertyDefinitionID)
                    {
                        propertyExists = true;
                        break;
                    }
                }

                if (propertyExists == false && m_requiredPropDefHash.ContainsKey(args.Property.PropertyDefinitionID) && m_mode != ComponentMode.NEW_MODE
                    && !m_autoAddedPropDefs.Contains(args.Property.PropertyDefinitionID))
                {
                    args.ErrorText = Connectivity.Explorer.Item.Resource.IDS_CONSTRAINT_DELETE_REQUIRED_PROPERTY;
                    args.Valid = false;
                    args.Operation = ValidateOperation.DELETE;
                    args.ErrorColumnIndex = 0;
                    return;
                }

            }

            // The definition is looked up among all ITEM definitions. An unknown id leaves
            // checkFileSource true, so the row is marked read-only.
            PropertyDefinitionDictionary allProps = FoundationRequestWrapper.GetPropertyDefinitions("ITEM");
            PropertyDefinition propDef = null;
            if (allProps.ContainsKey(args.Property.PropertyDefinitionID))
            {
                propDef = allProps[args.Property.PropertyDefinitionID];
            }
            bool checkFileSource = true;
            if (propDef != null)
                checkFileSource = !ItemUI.IsPropertyEditable(m_contentSourceProviderId, propDef);

            string errorMessage = string.Empty;
            string contentSourceWarning = string.Empty;
            string restrictionMessage = string.Empty;

            // Determines if the property is read only
            if (checkFileSource)
                args.Operation |= ValidateOperation.READ_ONLY;

			Connectivity.Services.Item.ItemRevision itemRev = m_itemDataMgr.GetCorrectTargetItemRevision(OverrideContextName, /*refresh:*/true);
            EntityCategory itemCategory = FoundationRequestWrapper.GetCategoryFromId(itemRev.CategoryId);

			bool restricted = false;
			if (propDef != null && itemCategory != null)
			{
                //true if state changed - not an adequate way to check if this check is performed on save or on edit.
				bool checkSave = (!checkFileSource && m_mode != ComponentMode.PREVIEW_MODE && args.State == PropertyState.MODIFIED);

				TestForConstraintViolation propertyChangeTest = new TestForConstraintViolation(propDef, itemCategory, args.Property.Value, checkSave);
				RequestRuntimeManager.Instance.RequestExecutor.Execute(propertyChangeTest);

				// Both an adjusted value and a failed test set restricted. The adjusted value is
				// written back with PROPERTY_SET; a failure carries the restriction message.
				if (propertyChangeTest.Result.Result)
				{
					if (propertyChangeTest.Result.ChangedValue != null)
					{
						// this will be set in the UPDATE case
						args.Property.Value = propertyChangeTest.Result.ChangedValue.ToString();
						args.Operation |= ValidateOperation.PROPERTY_SET;

						restricted = true;
					}
				}
				else
				{
					restrictionMessage = propertyChangeTest.Result.RestrictionMessage;

					restricted = true;
				}
			}

			// In edit mode, read-only rows get the content-source warning, placed after any
			// restriction message on a new line.
			if (m_mode == ComponentMode.EDIT_MODE && ((args.Operation & ValidateOperation.READ_ONLY) != 0))
			{
				if (restrictionMessage.Length != 0)
				{
					restrictionMessage += Environment.NewLine;
				}

				restrictionMessage += Resource.IDS_WARN_PROPERTY_FILE_SOURCE;
			}

			// Any restriction makes the row invalid and requests an error message.
			args.Valid = !restricted;
			if (restricted)
				args.Operation |= ValidateOperation.ERROR_MESSAGE;
			args.ErrorText = restrictionMessage;
		}						

		private void PropertiesGridCtrl_PropertyValueEdited(object sender, EventArgs e)
		{
            // Other event-args types are ignored. The edited value is stored as an uncommitted
            // change on the target revision.
            PropertyValueEditedEventArgs args = e as PropertyValueEditedEventArgs;
            if (args != null)
            {
                Connectivity.Services.Item.ItemRevision itemRev = m_itemDataMgr.GetCorrectTargetItemRevision(OverrideContextName, /*refresh:*/true);
                m_itemDataMgr.AddUncommittedPropValueChange(itemRev, args.Definition, args.Property.Value);
            }
		}

		/// <summary>
		/// Any change to file links leaves the control dirty and unsaved.
		/// </summary>
		private void m_AssocFilesGridCtrl_FileLinkChangedEvent(object sender, EventArgs eventArgs)
		{
			m_isSaved = false;
			m_bDirty = true;
		}

		/// <summary>
		/// Saves any changes
		/// </summary>
		public void SaveChanges()
		{
			// Runs the Leave validation for whichever box holds focus, because saving does not
			// move focus away. Moving focus off the grid and posting its editor commits a cell
			// value still being edited.
			if (m_txtItemTitle.ContainsFocus)
				m_txtItemTitle_Leave(m_txtItemTitle, null);
			if (m_txtItemRevDescription.ContainsFocus)
				m_txtItemRevDescription_Leave(m_txtItemRevDescription, null);
			if (m_PropertiesGridCtrl.ContainsFocus && m_PropertiesGridCtrl.Parent != null)
					m_PropertiesGridCtrl.Parent.Focus();
			if (m_PropertiesGridCtrl.View != null)
				m_PropertiesGridCtrl.View.PostEditor();
		}

		#region IPrintProvider Members

		/// <summary>
		/// Prints a text value, wrapping it over several lines when it is too long.
		/// </summary>
		/// <param name="text">The text to print.</param>
		/// <param name="ypos">The new y coordinate.</param>
		/// <param name="gr">The graphics pntr to print to.</param>
		private void PrintTextValue(string text, ref int ypos, BrickGraphics gr)
		{
			// Splits text into lines that fit. Each pass drops characters from the end until the
			// measured width is 430 or less. When the cut falls between two characters matched by
			// [A-z], a hyphen is added. For example, "brac" is drawn as "brac-" with "ket" left
			// over. Leading spaces are trimmed before drawing, and each line advances ypos by font
			// height plus 2.
			Rectangle rect = new Rectangle(LABEL_WIDTH + 1, ypos, TEXT_WIDTH, gr.Font.Height + LINE_SPACING);
			string line = text; // text on single line
			// chop text if it is too long
			do
			{
				if (gr.MeasureString(line).Width > MAX_TEXT_WIDTH)
				{
					line = line.Substring(0, line.Length - 1);
					continue;
				}
				else
				{
					char[] trimWords = { ' ' };
					System.Text.RegularExpressions.Regex alphabetRegex = new System.Text.RegularExpressions.Regex("[A-z]");
					// The hyphen test applies only when text remains after this line; the final
					// piece is drawn as it is.
					if (line.Length < text.Length)
					{
						if (alphabetRegex.IsMatch(text[line.Length - 1].ToString()))
						{
							if (alphabetRegex.IsMatch(text[line.Length - 2].ToString()))
							{
								text = text.Remove(0, line.Length);
								line = line + '-';
							}
							else
							{
								text = text.Remove(0, line.Length);
							}
						}
						else
						{
							text = text.Remove(0, line.Length);
						}
					}
					else
					{
						text = text.Remove(0, line.Length);
					}
					
					line = line.TrimStart(trimWords);
					gr.DrawString(line, m_fontColor, rect, BorderSide.None);
					ypos += gr.Font.Height + LINE_SPACING;
					line = text;
					rect = new Rectangle(LABEL_WIDTH + 1, ypos, TEXT_WIDTH, gr.Font.Height + LINE_SPACING);
				}
			}
			while(text.Length > 0);
		}

		/// <summary>
		/// Print the columns
		/// </summary>
		/// <param name="view">The grid view.</param>
		/// <param name="gr">The graphics pntr to print to.</param>
		/// <param name="ypos">The new y coordinate.</param>
		private void PrintColumns(DevExpress.XtraGrid.Views.Grid.GridView view, BrickGraphics gr, ref int ypos, bool wrapText)
		{
			// print header - column captions
			int xpos = 0;
			// Draws a grey header of captions and then each row, one column at a time, at the
			// columns' screen widths. Rows use a local y position, so the caller's ypos is not
			// advanced here and DrawGrids moves it on itself.
			int newYpos = 0;
			Rectangle rect = new Rectangle();
			gr.BackColor = m_gridHeaderColor;

			foreach (DevExpress.XtraGrid.Columns.GridColumn column in view.VisibleColumns)
			{
				rect = new Rectangle(xpos, ypos, column.VisibleWidth, gr.Font.Height);
				gr.DrawString(column.Caption, m_fontColor, rect, BorderSide.All);
				xpos += column.VisibleWidth;
			}

			newYpos = ypos + gr.Font.Height;

			// print grid contents
			gr.BackColor = m_backgroundColor;
			for (int iRow = 0; iRow < view.RowCount; iRow++)
			{
				xpos = 0;
                // With wrapping, each row takes the tallest image in it, or, for text, (font
                // height + 3) times an estimated line count. The count is measured width divided
                // by column width plus 1, so 250 units in a 100-wide column gives 3.
                int rowHeightLocal = gr.Font.Height;
				// evaluating extra line breaks for lines that are wider than the column
				if (wrapText)
				{
					foreach (DevExpress.XtraGrid.Columns.GridColumn column in view.VisibleColumns)
					{
						object cellValue = view.GetRowCellValue(iRow, column);
						if (cellValue is System.Drawing.Image)
						{
							System.Drawing.Image img = cellValue as System.Drawing.Image;
							rowHeightLocal = Math.Max(img.Height, rowHeightLocal);
						}
						else
						{
							string str = cellValue == null ? string.Empty : cellValue.ToString();
							int numNWStr = System.Convert.ToInt32(gr.MeasureString(str).Width) / (column.VisibleWidth) + 1;
							if (numNWStr > 1)
							{
								rowHeightLocal = Math.Max((gr.Font.Height + LINE_SPACING+1) * numNWStr, rowHeightLocal);
							}
						}
					}
				}

				// print row cells
				foreach (DevExpress.XtraGrid.Columns.GridColumn column in view.VisibleColumns)
				{
					object cellValue = view.GetRowCellValue(iRow, column);
					if (cellValue is System.Drawing.Image)
					{
						System.Drawing.Image img = cellValue as System.Drawing.Image;
                        rect = new Rectangle(xpos, newYpos, column.VisibleWidth, rowHeightLocal);
						gr.DrawImage(img, rect);
					}
					else
					{
						string str = cellValue == null ? string.Empty : cellValue.ToString();
                        rect = new Rectangle(xpos, newYpos, column.VisibleWidth, rowHeightLocal);
						gr.DrawString(str, m_fontColor, rect, BorderSide.All);
					}
					xpos += column.VisibleWidth;
				}
				// start printing items below current text
				newYpos += rowHeightLocal;
			}
		}

		/// <summary>
		/// Print the Property Name and Value
		/// </summary>
		/// <param name="gr">The graphics pntr to print to.</param>
		private void PrintTitle(BrickGraphics gr)
		{
			// parameters to draw static text
			Rectangle rect = new Rectangle(0, 0, LABEL_WIDTH, gr.Font.Height + LINE_SPACING);
			// Prints the number label and value on the first line of the page, in the header font
			// set by CreateView.
			string str = m_lblNumber.Text;
			string strVal = m_txtItemNumber.Text;

			// draw title text
			gr.DrawString(str, m_fontColor, rect, BorderSide.None);

			rect = new Rectangle(LABEL_WIDTH + 1, 0, TEXT_WIDTH, gr.Font.Height + LINE_SPACING);
			gr.DrawString(strVal, m_fontColor, rect, BorderSide.None);
		}

		/// <summary>
		/// Print the item summary section.
		/// </summary>
		/// <param name="gr">The graphics pntr to print to.</param>
		/// <param name="ypos">The new y coordinate.</param>
		private void PrintGeneralInfo(BrickGraphics gr, ref int ypos)
		{
			// parameters to draw static text
			Rectangle rect = new Rectangle(0, ypos, LABEL_WIDTH, gr.Font.Height + LINE_SPACING);
			// Each field draws its label at the current ypos; PrintTextValue then draws the value
			// and advances ypos. The type is drawn as a single line.
			string str = m_lblType.Text;
			string strVal = m_txtItemType.Text;

			// draw title text
			gr.DrawString(str, m_fontColor, rect, BorderSide.None);

			rect = new Rectangle(LABEL_WIDTH + 1, ypos, TEXT_WIDTH, gr.Font.Height + LINE_SPACING);
			gr.DrawString(strVal, m_fontColor, rect, BorderSide.None);
			ypos += gr.Font.Height + LINE_SPACING;

			// draw Title field
			rect = new Rectangle(0, ypos, LABEL_WIDTH, gr.Font.Height + LINE_SPACING);
			str = m_lblTitle.Text;
			strVal = m_txtItemTitle.Text;

			// draw title text
			gr.DrawString(str, m_fontColor, rect, BorderSide.None);

			PrintTextValue(strVal, ref ypos, gr);

			// draw description field
			rect = new Rectangle(0, ypos, LABEL_WIDTH, gr.Font.Height + LINE_SPACING);
			str = m_lblDescription.Text;

			// draw description title text
			gr.DrawString(str, m_fontColor, rect, BorderSide.None);

			strVal = m_txtItemRevDescription.Text;

			PrintTextValue(strVal, ref ypos, gr);

			// draw Unit field
			rect = new Rectangle(0, ypos, LABEL_WIDTH, gr.Font.Height + LINE_SPACING);
			str = m_lblUnit.Text;

			// The selected combo unit is preferred. Otherwise the text of the read-only unit box
			// is used, which is the one shown in read-only layouts.
			if (m_comboUnit != null && m_comboUnit.SelectedItem != null)
				strVal = m_comboUnit.SelectedItem.ToString();
			else
				strVal = m_txtItemRevUnit.Text;

			// draw unit title text
			gr.DrawString(str, m_fontColor, rect, BorderSide.None);

			// Do not print out the unit in the third column
			PrintTextValue(strVal, ref ypos, gr);

			// draw LifeCycle State field
			rect = new Rectangle(0, ypos, LABEL_WIDTH, gr.Font.Height + LINE_SPACING);
			str = m_lblState.Text;
			strVal = m_txtItemRevState.Text;

			// draw title text
			gr.DrawString(str, m_fontColor, rect, BorderSide.None);

			PrintTextValue(strVal, ref ypos, gr);

			// draw revision field
			rect = new Rectangle(0, ypos, LABEL_WIDTH, gr.Font.Height + LINE_SPACING);
            // The revision comes from the drop-down's effective revision display, or an empty
            // string when nothing resolves.
            ItemRevisionSelectionDropDownControl.IDataRow srcrow = this.m_itemRevisionSelectionDropDownControl1.GetSelectedDataRow() as ItemRevisionSelectionDropDownControl.IDataRow;

            BOMEffectiveRevision effective;
            Connectivity.Services.Item.ItemRevision selectedItemRev;
            bool isRootRevision;
			ItemRevisionSelectionDropDownControl.GetDataRowInfo(srcrow, this.m_itemDataMgr, out effective, out selectedItemRev, out isRootRevision);

			str = m_lblRevision.Text;
			strVal = (effective ==  null ? string.Empty : effective.RevisionDisplay);

			// draw title text
			gr.DrawString(str, m_fontColor, rect, BorderSide.None);

			PrintTextValue(strVal, ref ypos, gr);

			// draw Last updated field
			rect = new Rectangle(0, ypos, LABEL_WIDTH, gr.Font.Height + LINE_SPACING);
			str = m_lblLastUpdatedBy.Text;
			strVal = m_txtLastUpdatedBy.Text;

			// draw title text
			gr.DrawString(str, m_fontColor, rect, BorderSide.None);
			PrintTextValue(strVal, ref ypos, gr);

			rect = new Rectangle(0, ypos, LABEL_WIDTH, gr.Font.Height + LINE_SPACING);
			str = m_lblLastUpdated.Text;
			strVal = m_txtLastUpdateDateTime.Text;

			gr.DrawString(str, m_fontColor, rect, BorderSide.None);

			PrintTextValue(strVal, ref ypos, gr);
		}

		/// <summary>
		/// Draw the thumbnail
		/// </summary>
		/// <param name="gr">The graphics pntr to print to.</param>
		/// <param name="ypos">The new y coordinate.</param>
		private void DrawThumbnail(BrickGraphics gr, ref int ypos)
		{
			// parameters to draw static text
			Rectangle rect = new Rectangle(0, ypos, LABEL_WIDTH, gr.Font.Height + LINE_SPACING);
			// Advances one line for the label and another before the image, which is drawn at its
			// own pixel size. ypos then moves past the image's height.
			ypos += gr.Font.Height + LINE_SPACING;
			string str = Resource.IDS_THUMBNAIL_NAME;

			// draw title text
			gr.DrawString(str, m_fontColor, rect, BorderSide.None);
            ypos += gr.Font.Height + LINE_SPACING;
			// draw thumbnail
			gr.DrawImage(this.m_ItemRevThumbnail.Image, new System.Drawing.RectangleF(0, ypos, this.m_ItemRevThumbnail.Image.Width, this.m_ItemRevThumbnail.Image.Height), BorderSide.None, gr.BackColor);
			ypos += this.m_ItemRevThumbnail.Image.Height;
		}

		/// <summary>
		/// Print the file association and property grid
		/// </summary>
		/// <param name="gr">The graphics pntr to print to.</param>
		/// <param name="ypos">The new y coordinate.</param>
		private void DrawGrids(BrickGraphics gr, ref int ypos)
		{
			// parameters to draw static text
			Rectangle rect = new Rectangle(0, ypos, LABEL_WIDTH, gr.Font.Height + LINE_SPACING);
			// Prints the files grid without wrapping and then the properties grid with wrapping,
			// each under its label.
			string str = m_lblAssocFiles.Text;

			// draw title text
			gr.DrawString(str, m_fontColor, rect, BorderSide.None);
			ypos += gr.Font.Height + LINE_SPACING;

			DevExpress.XtraGrid.Views.Grid.GridView view = m_AssocFilesGridCtrl.View;
			// print columns
			PrintColumns(view, gr, ref ypos, false);
			gr.BackColor = m_backgroundColor;

			// PrintColumns does not return its end position, so ypos moves by the on-screen row
			// height times the row count, plus 1 and the section gap.
			ypos += (view.RowHeight) * view.RowCount + 1 + SECTION_SPACING;

		 //draw Properties field
			rect = new Rectangle(0, ypos, LABEL_WIDTH, gr.Font.Height + LINE_SPACING);
			str = m_lblProperties.Text;

			// draw title txt
			gr.DrawString(str, m_fontColor, rect, BorderSide.None);
			ypos += gr.Font.Height + LINE_SPACING;

			view = m_PropertiesGridCtrl.View;
			// print columns
			PrintColumns(view, gr, ref ypos, true);
		}

		/// <summary>
		/// Creates the view to print. Must be called between PrintingSystem.Begin() and PrintingSystem.End().
		/// </summary>
		/// <param name="ps">The printing system.</param>
		private void CreateView(PrintingSystem ps)
		{
			PrintingSystem printingSystem = ps;
			BrickGraphics gr = printingSystem.Graph;
			// All drawing happens between Begin and End, as PrintingSystem requires. The title is
			// printed in 12-point bold; the remaining text uses 10-point regular and starts one
			// line plus a section gap lower.
			printingSystem.Begin();

			gr.StringFormat = new BrickStringFormat(StringAlignment.Near, StringAlignment.Near);
			gr.BackColor = m_backgroundColor;

			gr.Font = new System.Drawing.Font(FONT_NAME, HEADER_FONT_SIZE, System.Drawing.FontStyle.Bold);

			PrintTitle(gr);

			gr.Font = new System.Drawing.Font(FONT_NAME, REGULAR_FONT_SIZE, System.Drawing.FontStyle.Regular);
			int ypos = gr.Font.Height + LINE_SPACING + SECTION_SPACING;

			PrintGeneralInfo(gr, ref ypos);
			ypos += SECTION_SPACING;
			DrawThumbnail(gr, ref ypos);
			ypos += SECTION_SPACING;
			DrawGrids(gr, ref ypos);

			printingSystem.End();
		}

		/// <summary>
		/// Print preview the command info.
		/// </summary>
		public void PrintPreview()
		{
			// Uses the shared printing system, fills it with this control's content, and opens its
			// preview form.
			PrintingSystem printingSystem = PrintManager.Instance.PrintingSystem;
			CreateView(printingSystem);
			printingSystem.PreviewFormEx.Show();
		}

		/// <summary>
		/// Print the command info.
		/// </summary>
		/// <param name="show_dialog">Whether to show the print dialog.</param>
		public void Print(bool show_dialog)
		{
			// ShowDialog is set on the shared printing system, so the setting remains in effect
			// for later prints through the same instance.
			PrintManager.Instance.PrintingSystem.ShowDialog = show_dialog;
			PrintingSystem printingSystem = PrintManager.Instance.PrintingSystem;
			CreateView(printingSystem);
			printingSystem.Print();
		}

		#endregion

		#region ICommandPlugin Members

		/// <summary>
		/// Whether the command is enabled for the item control.
		/// </summary>
		/// <param name="pt"></param>
		/// <returns></returns>
		public bool IsEnabled(CommandProviderSet.ProviderType pt)
		{

			// Every command provider type is reported as enabled for this control.
			return true;
		}

		#endregion
        /// <summary>
        /// class helper for sorting generic list of UOM objects
        /// </summary>
        internal class UomCompare : IComparer<UnitOfMeasure>
        {
            public int Compare(UnitOfMeasure x, UnitOfMeasure y)
            {
                // Orders units by name using the culture-sensitive string.Compare; a null name
                // sorts before any other name.
                return string.Compare(x.UnitName, y.UnitName);
            }
        }

        private void m_splitContainer_SplitterMoving(object sender, System.Windows.Forms.SplitterCancelEventArgs e)
        {
            // Marks that the user is dragging, so the next SplitterMoved saves the distance.
            m_splitterMoved = true;
        }

        private void m_splitContainer_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
        {
            if (m_splitterMoved==true)
            {
                    // Saves the distance reached by the drag and resets the marker.
                    Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences.Set(GeneralControl.SERVICE_NAME, GeneralControl.ASSOC_FILES_VS_PROPERTIES_SLIDER_POS, this.m_splitContainer.SplitterDistance);
                    m_splitterMoved = false;
            }
        }

        private void m_splitContainer_DoubleClick(object sender, EventArgs e)
        {
            // Restores the default distance and stores -1, so later loads also fall back to the
            // default position.
            m_splitContainer.SplitterDistance = this.m_txtItemRevDescription.Right + 4;
            Autodesk.DataManagement.Client.Framework.Forms.Library.ApplicationPreferences.Set(GeneralControl.SERVICE_NAME, GeneralControl.ASSOC_FILES_VS_PROPERTIES_SLIDER_POS, -1);
        }

	}         
}  
