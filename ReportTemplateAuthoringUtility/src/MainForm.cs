/*
 * A window that logs in to a Vault server, lists the property definitions for a chosen report
 * object type as checkable fields, and writes the checked set into an RDLC report template.
 * MainForm_Load logs in and then calls EnableControls. EnableControls reads SupportedReportTypes,
 * which queries the server's products once and may add custom-entity entries to the New menu. Each
 * New or Open handler first sets mReportDoc and then calls InitPropertyList, which rebuilds
 * mPropertyMap and the list box together. Save turns the checked labels back into ReportField
 * objects through mPropertyMap. Exit and form closing both log out.
 */
namespace ReportTemplateAuthoringUtility
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Autodesk.DataManagement.Client.Framework.Vault.Currency.PropertyDefinitions;
	using Autodesk.DataManagement.Client.Framework.Vault.Library;
	using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;
	using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
	using Autodesk.Connectivity.WebServicesTools;
	using Autodesk.Connectivity.WebServices;
	using Autodesk.DataManagement.Client.Framework.Vault.Forms;
	using Connectivity.Request.Foundation.Requests;
	using Connectivity.Request.Common;
	using Connectivity.Request.Runtime;
	using Connectivity.Request.Vault.Request.Information;

	/// <summary>
	/// Main window for authoring report templates.
	/// </summary>
	public class MainForm : Form
	{
		#region Initialization Boilerplate

		/// <summary>
		/// Keyed by the exact label shown in mPropertyListBox, including any "*" suffix added to
		/// make it unique. Save looks checked labels up here, so the keys and the list items must
		/// be rebuilt together, as InitPropertyList does.
		/// </summary>
		private Dictionary<string, ReportField> mPropertyMap;

        /// <summary>
        /// Template fields that could not be matched to a distinct property definition. They are
        /// filled through the out parameter of CreateSystemNameToReportFieldMap and appended
        /// unchanged to the fields written on save.
        /// </summary>
        private List<ReportField> mLegacyFields;

        /// <summary>
        /// Cache behind SupportedReportTypes; it stays null until the first read that finds a
        /// non-empty server name.
        /// </summary>
        private List<RdlDocument.ReportObjectType> mSupportedReportTypes;
		/// <summary>
		/// System names that must not become ItemBOM report parameters: the client-side definitions
		/// and BOM definitions with no ITEM association. Recreated on each InitPropertyList.
		/// </summary>
		private HashSet<string> mExcludedFields;
        /// <summary>
        /// Parameter names read from the last opened template and passed to SetReportPararms on
        /// save. They are cleared and refilled only when a template is opened.
        /// </summary>
        private HashSet<string> mExistingParamNames;
        /// <summary>
        /// The template being edited. It is null until a New or Open handler assigns it, and
        /// EnableControls enables Save only while it is set.
        /// </summary>
        private RdlDocument mReportDoc;
		private IContainer components;
		private CheckedListBox mPropertyListBox;
		private MenuStrip menuStrip1;
		private ToolStripMenuItem fileToolStripMenuItem;
		private ToolStripMenuItem newToolStripMenuItem;
		private ToolStripMenuItem newFileReportToolStripMenuItem;
		private ToolStripMenuItem newItemReportToolStripMenuItem;
		private ToolStripMenuItem newChangeOrderReportToolStripMenuItem;
		private ToolStripMenuItem openToolStripMenuItem;
		private ToolStripMenuItem saveToolStripMenuItem;
		private ToolStripMenuItem exitToolStripMenuItem;
		private ToolStripMenuItem newFolderReportToolStripMenuItem;
        private ToolStripMenuItem newItemBOMReportToolStripMenuItem;
        /// <summary>
        /// The type passed to the last InitPropertyList call. For an opened template with no stored
        /// type this is the type the user picked, and save writes it into the document.
        /// </summary>
        private RdlDocument.ReportObjectType mReportType;
		private const string TemplateFolderName = "Report Templates";
		/// <summary>
		/// Set by MainForm_Load and reset to null by logout; every server request in this form goes
		/// through it.
		/// </summary>
		private Connection m_vdfConn;

		public MainForm()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			// mExcludedFields and mLegacyFields are not created here; InitPropertyList creates
			// them before anything reads them.
			mPropertyMap = new Dictionary<string, ReportField>();
            mExistingParamNames = new HashSet<string>();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// From the Dispose pattern (IDisposable)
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
		/// Designer layout: text, sizes and positions come from the form's resource file through
		/// ApplyResources. This wires the menu Click handlers plus Load and FormClosing.
		/// Custom-entity menu entries are not created here; they are added at run time by
		/// RetrieveSupportedReportTypes.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
			mPropertyListBox = new CheckedListBox();
			menuStrip1 = new MenuStrip();
			fileToolStripMenuItem = new ToolStripMenuItem();
			newToolStripMenuItem = new ToolStripMenuItem();
			newFolderReportToolStripMenuItem = new ToolStripMenuItem();
			newFileReportToolStripMenuItem = new ToolStripMenuItem();
			newItemReportToolStripMenuItem = new ToolStripMenuItem();
			newItemBOMReportToolStripMenuItem = new ToolStripMenuItem();
			newChangeOrderReportToolStripMenuItem = new ToolStripMenuItem();
			openToolStripMenuItem = new ToolStripMenuItem();
			saveToolStripMenuItem = new ToolStripMenuItem();
			exitToolStripMenuItem = new ToolStripMenuItem();
			menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// mPropertyListBox
			// 
			mPropertyListBox.CausesValidation = false;
			mPropertyListBox.CheckOnClick = true;
			resources.ApplyResources(mPropertyListBox, "mPropertyListBox");
			mPropertyListBox.FormattingEnabled = true;
			mPropertyListBox.Name = "mPropertyListBox";
			// 
			// menuStrip1
			// 
			menuStrip1.Items.AddRange(new ToolStripItem[] { fileToolStripMenuItem });
			resources.ApplyResources(menuStrip1, "menuStrip1");
			menuStrip1.Name = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { newToolStripMenuItem, openToolStripMenuItem, saveToolStripMenuItem, exitToolStripMenuItem });
			fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			resources.ApplyResources(fileToolStripMenuItem, "fileToolStripMenuItem");
			// 
			// newToolStripMenuItem
			// 
			newToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { newFolderReportToolStripMenuItem, newFileReportToolStripMenuItem, newItemReportToolStripMenuItem, newItemBOMReportToolStripMenuItem, newChangeOrderReportToolStripMenuItem });
			newToolStripMenuItem.Name = "newToolStripMenuItem";
			resources.ApplyResources(newToolStripMenuItem, "newToolStripMenuItem");
			// 
			// newFolderReportToolStripMenuItem
			// 
			newFolderReportToolStripMenuItem.Name = "newFolderReportToolStripMenuItem";
			resources.ApplyResources(newFolderReportToolStripMenuItem, "newFolderReportToolStripMenuItem");
			newFolderReportToolStripMenuItem.Click += new EventHandler(newFolderReportToolStripMenuItem_Click);
			// 
			// newFileReportToolStripMenuItem
			// 
			newFileReportToolStripMenuItem.Name = "newFileReportToolStripMenuItem";
			resources.ApplyResources(newFileReportToolStripMenuItem, "newFileReportToolStripMenuItem");
			newFileReportToolStripMenuItem.Click += new EventHandler(newFileReportToolStripMenuItem_Click);
			// 
			// newItemReportToolStripMenuItem
			// 
			newItemReportToolStripMenuItem.Name = "newItemReportToolStripMenuItem";
			resources.ApplyResources(newItemReportToolStripMenuItem, "newItemReportToolStripMenuItem");
			newItemReportToolStripMenuItem.Click += new EventHandler(newItemReportToolStripMenuItem_Click);
			// 
			// newItemBOMReportToolStripMenuItem
			// 
			newItemBOMReportToolStripMenuItem.Name = "newItemBOMReportToolStripMenuItem";
			resources.ApplyResources(newItemBOMReportToolStripMenuItem, "newItemBOMReportToolStripMenuItem");
			newItemBOMReportToolStripMenuItem.Click += new EventHandler(newItemBOMReportToolStripMenuItem_Click);
			// 
			// newChangeOrderReportToolStripMenuItem
			// 
			newChangeOrderReportToolStripMenuItem.Name = "newChangeOrderReportToolStripMenuItem";
			resources.ApplyResources(newChangeOrderReportToolStripMenuItem, "newChangeOrderReportToolStripMenuItem");
			newChangeOrderReportToolStripMenuItem.Click += new EventHandler(newChangeOrderReportToolStripMenuItem_Click);
			// 
			// openToolStripMenuItem
			// 
			openToolStripMenuItem.Name = "openToolStripMenuItem";
			resources.ApplyResources(openToolStripMenuItem, "openToolStripMenuItem");
			openToolStripMenuItem.Click += new EventHandler(openToolStripMenuItem_Click);
			// 
			// saveToolStripMenuItem
			// 
			saveToolStripMenuItem.Name = "saveToolStripMenuItem";
			resources.ApplyResources(saveToolStripMenuItem, "saveToolStripMenuItem");
			saveToolStripMenuItem.Click += new EventHandler(saveToolStripMenuItem_Click);
			// 
			// exitToolStripMenuItem
			// 
			exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			resources.ApplyResources(exitToolStripMenuItem, "exitToolStripMenuItem");
			exitToolStripMenuItem.Click += new EventHandler(exitToolStripMenuItem_Click);
			// 
			// MainForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(mPropertyListBox);
			this.Controls.Add(menuStrip1);
			this.MainMenuStrip = menuStrip1;
			this.Name = "MainForm";
			this.FormClosing += new FormClosingEventHandler(MainForm_Closing);
			this.Load += new EventHandler(MainForm_Load);
			menuStrip1.ResumeLayout(false);
			menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

        /// <summary>
        /// Lazily asks the server which report types its products allow. It dereferences m_vdfConn,
        /// so it must not be read before MainForm_Load has logged in.
        /// </summary>
        public List<RdlDocument.ReportObjectType> SupportedReportTypes
        {
            get
            {
				if (mSupportedReportTypes == null)
				{
					// An empty server name returns a fresh empty list without caching it, so a
					// later read tries the server again.
					if (m_vdfConn.Server.Equals( string.Empty))
						return new List<RdlDocument.ReportObjectType>();
					// Caching matters beyond speed: RetrieveSupportedReportTypes also adds menu
					// entries, and a second call would add them again.
					mSupportedReportTypes = RetrieveSupportedReportTypes();
				}
                return mSupportedReportTypes;
            }
        }

        public RdlDocument.ReportObjectType ReportType 
		{
            get { return mReportType; }
            set { mReportType = value; }
        }

        #endregion

        /// <summary>
        /// Maps each product flag to report types. A collaboration edition yields File and Folder.
        /// A professional edition yields Item, ItemBOM and ECO, and also adds one New-menu entry
        /// per custom entity subtype. CustomEntity itself is never put in the returned list; those
        /// reports are reached only through the added menu entries. A type can appear twice if
        /// several products set the same flag; callers only use Contains.
        /// </summary>
        private List<RdlDocument.ReportObjectType> RetrieveSupportedReportTypes()
        {
			GetSupportedProducts getSupportedProd = new GetSupportedProducts(m_vdfConn);
			new RequestRuntime().CreateExecutor().Execute(getSupportedProd);
			Product[] supportedProds = getSupportedProd.Result.ToArray<Product>();

			List<RdlDocument.ReportObjectType> types = new List<RdlDocument.ReportObjectType>();
			foreach (Product product in supportedProds)
			{
				if (product.IsCollaborationEdition)
				{
					types.Add(RdlDocument.ReportObjectType.File);
					types.Add(RdlDocument.ReportObjectType.Folder);
				}
                if (product.IsProfessionalEdition)
                {
                    types.Add(RdlDocument.ReportObjectType.Item);
                    types.Add(RdlDocument.ReportObjectType.ItemBOM);
                    types.Add(RdlDocument.ReportObjectType.ECO);
					GetCustomEntitySubtypes getSubtypes = new GetCustomEntitySubtypes(m_vdfConn);
					Connectivity.Common.RequestRuntimeManager.Instance.RequestExecutor.Execute(getSubtypes);
					var subtypes = getSubtypes.Result;
					// Sorting by display name fixes the order in which the entries are appended
					// under the New menu, after the designer-built items.
					subtypes.Sort((x, y) => x.DisplayName.CompareTo(y.DisplayName));

					// Create a menu item for each custom entity type
					foreach(var subtype in subtypes)
					{
						ToolStripMenuItem reportEntry = new ToolStripMenuItem(string.Format(Resource.ReportMenuEntry, subtype.DisplayName));
						newToolStripMenuItem.DropDownItems.Add(reportEntry);
						reportEntry.Tag = subtype;
						reportEntry.Click += newCustomEntityReportToolStripMenuItem_Click;
					}
				}
			}

            return types;
        }

		/// <summary>
		/// Applies the system icon-title font, declares that a workgroup product is required and
		/// the other products are optional, and logs in with saved settings restored and executed
		/// automatically. A null or disconnected result closes the form.
		/// </summary>
		private void MainForm_Load(object sender, EventArgs e)
		{
			SetFont(SystemFonts.IconTitleFont);

            VaultProductRequirements prodReqs = new VaultProductRequirements();
            prodReqs.Vault.Requirement = VaultProduct.Requirements.NotRequired;
            prodReqs.Workgroup.Requirement = VaultProduct.Requirements.Required;
            prodReqs.Collaboration.Requirement = VaultProduct.Requirements.NotRequired;
            prodReqs.Professional.Requirement = VaultProduct.Requirements.NotRequired;
            ConnectionManager.SetProductRequirements(prodReqs);

            LoginSettings ls = new LoginSettings();
            ls.AutoLoginMode = LoginSettings.AutoLoginModeValues.RestoreAndExecute;

			m_vdfConn = Library.Login(ls);
			if (m_vdfConn == null || !m_vdfConn.IsConnected)
				Close();
			else
			{
				// Any exception from the entity-class registration, the proxy update or
				// EnableControls is reported as a login failure and closes the form. This includes
				// the product query that EnableControls triggers.
				try
				{
					//add BOM_ROW entity class if it doesn't exist
					m_vdfConn.ConfigurationManager.AddInternalEntityClass("BOM_ROW", "BOM_ROW", true, false, false, false, true, false, false, false, false);
					// The SOAP headers are used externally. If using VDF, you are required to update
					// the CommonProxyInfo object using the credentials provided by the VDF connection.
					WebServiceManager.Internal.CommonProxyInfo.Instance.ConnectionChanged(m_vdfConn.Ticket);
					// This first read of SupportedReportTypes performs the server product query
					// and builds the custom-entity menu entries.
					EnableControls();
				}
				catch
				{
					MessageBox.Show(Resource.LoginFailed, Resource.Error);
					Close();
				}
			}
		}

		/// <summary>
		/// Called from both Exit and FormClosing. Because m_vdfConn is cleared afterwards, a second
		/// call finds it null and does nothing.
		/// </summary>
		private void logout()
		{
			// Don't keep the connection open between executions;  
			// This will generate a "LoggingOut" advisory in the audit trail
			if (m_vdfConn != null && m_vdfConn.IsConnected)
				ConnectionManager.LogOut(m_vdfConn);
			m_vdfConn = null;
		}

		/// <summary>
		/// Sets the font on the form and on its direct child controls only; controls nested deeper
		/// are not visited by this loop.
		/// </summary>
		private void SetFont(Font font)
		{
			this.Font = font;
			foreach (Control ctrl in this.Controls)
			{
				ctrl.Font = font;
			}
		}

		/// <summary>
		/// Only the Item, ItemBOM and ECO entries depend on the server's products. Folder and File
		/// entries are left as the designer set them. Save follows whether a document is loaded.
		/// </summary>
		private void EnableControls()
		{
			if (SupportedReportTypes.Contains(RdlDocument.ReportObjectType.Item))
			{
				newItemReportToolStripMenuItem.Enabled = true;
			}
			else
			{
				newItemReportToolStripMenuItem.Enabled = false;
			}
            if (SupportedReportTypes.Contains(RdlDocument.ReportObjectType.ItemBOM))
            {
                newItemBOMReportToolStripMenuItem.Enabled = true;
            }
            else
            {
                newItemBOMReportToolStripMenuItem.Enabled = false;
            }
            if (SupportedReportTypes.Contains(RdlDocument.ReportObjectType.ECO))
			{
				newChangeOrderReportToolStripMenuItem.Enabled = true;
			}
			else
			{
				newChangeOrderReportToolStripMenuItem.Enabled = false;
            }
            saveToolStripMenuItem.Enabled = mReportDoc != null;
		}

		/// <summary>
		/// Links fields read from a template to property system names. The method returns null for
		/// a null or empty list, and callers treat a null map as "nothing checked". legacyFields is
		/// always a non-null list, even in that case. Fields that cannot be placed in the map go to
		/// legacyFields.
		/// </summary>
		private Dictionary<string, ReportField> CreateSystemNameToReportFieldMap(List<ReportField> templateFields, out List<ReportField> legacyFields)
		{
            legacyFields = new List<ReportField>();
			if (templateFields == null || templateFields.Count < 1)
				return null;

            Dictionary<string, ReportField> propertyDefSystemNameMap = new Dictionary<string, ReportField>();
            // Version "1.0" templates store older property names rather than system names. These
            // are upper-cased and sent to the server in one request; the returned dictionary is
            // keyed by the upper-cased name.
            if (this.mReportDoc.ReportVersion == "1.0")
            {
                List<string> templateFieldNames = new List<string>();

                foreach (ReportField field in templateFields)
                {
                    templateFieldNames.Add(field.Key.ToUpper());
                }

                Connectivity.Request.Foundation.Requests.ConvertPropertyTriplicatesToSystemNames request = new Connectivity.Request.Foundation.Requests.ConvertPropertyTriplicatesToSystemNames(m_vdfConn, templateFieldNames);
                Connectivity.Common.RequestRuntimeManager.Instance.RequestExecutor.Execute(request);

                Dictionary<string, string> s = request.Result;

                // Example: if fields "A" and "B" both resolve to system name "Title", "A" is
                // mapped. "B" goes to legacyFields as a new ReportField built from B's display
                // name, the resolved name "Title" and B's type.
                foreach (ReportField field in templateFields)
                {
                    if (s.ContainsKey(field.Key.ToUpper()))
                    {
                        if (!s[field.Key.ToUpper()].Equals(string.Empty))
                        {
                            // check if the key is already in use
                            if (!propertyDefSystemNameMap.ContainsKey(s[field.Key.ToUpper()]))
                            {
                                // add the map
                                propertyDefSystemNameMap.Add(s[field.Key.ToUpper()], field);
                            }
                            else
                            {
                                // bad. this means we have more than one legacy field referring to the same property definition.
                                // It can't be mapped in the new system
                                legacyFields.Add(new ReportField(field.DisplayName, field.DisplayName, s[field.Key.ToUpper()], field.TypeName));
                            }
                        }
                        else
                        {
                            // The server returned an empty name, so the field cannot be matched
                            // and is kept only as a legacy field.
                            legacyFields.Add(field);
                        }

                    }
                    else
                    {
                        legacyFields.Add(field);
                    }

                }
            }
            else
            {
                // Later templates already store system names as keys. The first field for a key
                // wins, and any repeat is kept as a legacy field.
                foreach (ReportField field in templateFields)
                {
                    if (!propertyDefSystemNameMap.ContainsKey(field.Key))
                        propertyDefSystemNameMap.Add(field.Key, field);
                    else
                        legacyFields.Add(field);
                }

            }

            return propertyDefSystemNameMap;
		}

		/// <summary>
		/// Used for new templates: no fields come pre-checked, and mLegacyFields becomes an empty
		/// list.
		/// </summary>
		private void InitPropertyList(RdlDocument.ReportObjectType reportType)
		{
			InitPropertyList(reportType, null);
		}

		/// <summary>
		/// Rebuilds the field list for reportType. The method fetches the relevant property
		/// definitions, adds BOM-only client definitions for ItemBOM, and gives each definition a
		/// unique label. A definition whose system name appears in the template's fields is checked
		/// and keeps the template's display name. For a type not handled by the switch, such as
		/// None, the list stays empty but ReportType is still set.
		/// </summary>
		private void InitPropertyList(RdlDocument.ReportObjectType reportType, List<ReportField> checkedFields)
		{
			ReportType = reportType;

			// templates created with an assistant will be version 3.0 with field entries already including other information
			// however, hand coded templates still do not have this info.  We may want to upgrade these.
            Dictionary<string, ReportField> fieldMap = CreateSystemNameToReportFieldMap(checkedFields, out mLegacyFields);

			mPropertyMap.Clear();
			mPropertyListBox.Items.Clear();

			List<Connectivity.Request.Foundation.Currency.PropertyDefinition> items = null;
            mExcludedFields = new HashSet<string>();
			switch( reportType)
			{
			// Folder and custom-entity reports fetch every property definition without an
			// entity-class filter.
			case RdlDocument.ReportObjectType.Folder:
				case RdlDocument.ReportObjectType.CustomEntity:
				{
					GetPropertyDefinitions request = new GetPropertyDefinitions(m_vdfConn);
					request.OmitInternalPropdefs = false;
					Connectivity.Common.RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
					items = new List<Connectivity.Request.Foundation.Currency.PropertyDefinition>(request.Result.Values);
					break;
				}
			case RdlDocument.ReportObjectType.File:
				{
					GetPropertyDefinitions request = new GetPropertyDefinitions(m_vdfConn, "FILE");
					request.OmitInternalPropdefs = false;
					Connectivity.Common.RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
					items = new List<Connectivity.Request.Foundation.Currency.PropertyDefinition>(request.Result.Values);
					break;
				}
			// ItemBOM fetches all definitions and keeps those associated with BOM_ROW or ITEM.
			case RdlDocument.ReportObjectType.ItemBOM:
				{
					GetPropertyDefinitions request = new GetPropertyDefinitions(m_vdfConn);
					request.OmitInternalPropdefs = false;
					Connectivity.Common.RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
					items = new List<Connectivity.Request.Foundation.Currency.PropertyDefinition>();
					foreach (Connectivity.Request.Foundation.Currency.PropertyDefinition item in request.Result.Values)
					{
						// ITEM_BOM_ROW will have an association with BOM_ROW and ITEM
						if (item.AssociatedEntityClasses.Any(n => n.EntityClass.Id == "BOM_ROW" || n.EntityClass.Id == "ITEM"))
						{
							items.Add(item);
							// A definition tied only to BOM_ROW is listed, but it is kept out of
							// the report parameters built on save.
							if (!item.AssociatedEntityClasses.Any(n => n.EntityClass.Id == "ITEM"))
							{
                                mExcludedFields.Add(item.SystemName);
							}
						}
					}
					break;
				}
				case RdlDocument.ReportObjectType.Item:
				{
					GetPropertyDefinitions request = new GetPropertyDefinitions(m_vdfConn, "ITEM");
					request.OmitInternalPropdefs = false;
					Connectivity.Common.RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
					items = new List<Connectivity.Request.Foundation.Currency.PropertyDefinition>(request.Result.Values);
					break;
				}
			case RdlDocument.ReportObjectType.ECO:
				{
					GetPropertyDefinitions request = new GetPropertyDefinitions(m_vdfConn, "CO");
					request.OmitInternalPropdefs = false;
					Connectivity.Common.RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
					items = new List<Connectivity.Request.Foundation.Currency.PropertyDefinition>(request.Result.Values);
					break;
				}
			}

			if (items != null)
			{
				#region Create Client Property Definitions

                // The client definitions below exist only in this list and are never fetched from
                // the server. CreateClientPropDef marks each one as excluded, so none of them
                // becomes a parameter.
                if (reportType == RdlDocument.ReportObjectType.ItemBOM)
                {
                   
                    CreateClientPropDef("ItemQty_BomRow", Resource.QuantityPropDefName, items);
                  
                    CreateClientPropDef("ItemDetailId_BomRow", Resource.DetailIdPropDefName, items);
                  
                    CreateClientPropDef("LatestObsolete_BomRow", Resource.LatestObsoletePropDefName, items);
                   
                    CreateClientPropDef("ItemIncluded_BomRow", Resource.ItemIncludedPropDefName, items);
                  
                    CreateClientPropDef("ItemBomOrder_BomRow", Resource.RowOrderPropDefName, items);
                   
                    CreateClientPropDef("PositionNumber_BomRow", Resource.PositionNumberPropDefName, items);
                   
                    CreateClientPropDef("ItemAssocFile_BomRow", Resource.PrimaryFileNamePropDefName, items);
                   
                    CreateClientPropDef("ItemAssocFileVersion_BomRow", Resource.PrimaryFileVersionPropDefName, items);
                   
                    CreateClientPropDef("GroupType", Resource.GroupTypePropDefName, items);
                   
                    CreateClientPropDef("RowType", Resource.RowTypePropDefName, items);

                    CreateClientPropDef("UnitQty", Resource.UnitQtyPropDefName, items);
                   
                    // ItemQty is the only client definition created as Float, so
                    // PropertyValueDataType gives it the double type; the others are strings.
                    CreateClientPropDef("ItemQty", Resource.ItemQtyPropDefName, Connectivity.Request.Foundation.Currency.PropertyDefinition.EDataType.Float, items);
                   
				}

					#endregion //Create Client Property Definitions

					#region Create property names

				List<FieldListItem> listItems = new List<FieldListItem>();
				foreach(Connectivity.Request.Foundation.Currency.PropertyDefinition item in items)
				{
					bool isChecked = false;
					// The encoded name is taken before any "*" suffix is added below. Two
					// definitions both named "Title" therefore get labels "Title" and "Title*",
					// but both share the encoded name derived from "Title".
					string encodedName = Connectivity.Common.StringUtils.EncodeClsCompliantName(item.DisplayName);
					string val = encodedName;

					// fieldMap is keyed by system name. A matching template field supplies the
					// display name written back on save, instead of the encoded name.
					if (fieldMap != null && fieldMap.ContainsKey(item.SystemName))
					{
						val = fieldMap[item.SystemName].DisplayName; 
						isChecked = true;
					}
					// The suffix is written onto the definition's DisplayName itself, and "*" is
					// added repeatedly until the label is unused in mPropertyMap.
					while (mPropertyMap.ContainsKey(item.DisplayName))
					{
						// this is a hack to get around the fact that we can't have multiple keys of the same value
						// there may be cases in which this is not sufficient.
						item.DisplayName += "*";
					}
					mPropertyMap.Add(item.DisplayName, new ReportField(val, encodedName, item.SystemName, PropertyValueDataType(item)));
					listItems.Add(new FieldListItem(item.DisplayName, isChecked));
				}

				#endregion //Create property names

				// Sorting happens after the suffixes are added, so each "*" label sorts by its
				// full text; CompareTo uses the current culture's ordering.
				listItems.Sort((i1, i2) => i1.Label.CompareTo(i2.Label));

				foreach (FieldListItem item in listItems)
				{
					mPropertyListBox.Items.Add(item.Label);
					// Count - 1 is the index of the item just added, so the check state stays
					// paired with its label.
					mPropertyListBox.SetItemChecked(mPropertyListBox.Items.Count - 1, item.IsChecked);
				}
			}
		}

        private void CreateClientPropDef(string systemName, string displayName, List<Connectivity.Request.Foundation.Currency.PropertyDefinition> propDefs)
		{
			CreateClientPropDef( systemName, displayName, Connectivity.Request.Foundation.Currency.PropertyDefinition.EDataType.String, propDefs);
		}

        /// <summary>
        /// Builds a definition with id 0 and a null second argument, appends it to propDefs, and
        /// records its system name in mExcludedFields. It relies on InitPropertyList having created
        /// that set first.
        /// </summary>
        private void CreateClientPropDef(string systemName, string displayName, Connectivity.Request.Foundation.Currency.PropertyDefinition.EDataType dataType, List<Connectivity.Request.Foundation.Currency.PropertyDefinition> propDefs)
		{
            Connectivity.Request.Foundation.Currency.PropertyDefinition newPropDef = new Connectivity.Request.Foundation.Currency.PropertyDefinition(0, null, systemName, displayName, dataType);
			propDefs.Add(newPropDef);
			mExcludedFields.Add(newPropDef.SystemName);
		}

		private void mExitBtn_Click(object sender, EventArgs e)
		{
			this.Dispose();
		}


        #region Utility methods
        /// <summary>
        /// Any definition with a non-empty value list is treated as a string, whatever its data
        /// type. Otherwise Boolean, Float and Timestamp map to bool, double and datetime, and every
        /// other type maps to string. Example: a Float definition with a value list yields the
        /// string type.
        /// </summary>
        public static string PropertyValueDataType(Connectivity.Request.Foundation.Currency.PropertyDefinition def)
		{
            string dataType = null;
            if (def.ValueList != null && def.ValueList.Count > 0)
            {
                dataType = ReportField.STRING_DATA_TYPE;
            }
            else
            {
                switch (def.DataType)
                {
                    case Connectivity.Request.Foundation.Currency.PropertyDefinition.EDataType.Boolean:
                        dataType = ReportField.BOOL_DATA_TYPE;
                        break;
                    case Connectivity.Request.Foundation.Currency.PropertyDefinition.EDataType.Float:
                        dataType = ReportField.DOUBLE_DATA_TYPE;
                        break;
                    case Connectivity.Request.Foundation.Currency.PropertyDefinition.EDataType.Timestamp:
                        dataType = ReportField.DATETIME_DATA_TYPE;
                        break;
                    case Connectivity.Request.Foundation.Currency.PropertyDefinition.EDataType.MultiLineText:
                        dataType = ReportField.STRING_DATA_TYPE;
                        break;
                    case Connectivity.Request.Foundation.Currency.PropertyDefinition.EDataType.String:
                        dataType = ReportField.STRING_DATA_TYPE;
                        break;
                    default:
                        dataType = ReportField.STRING_DATA_TYPE;
                        break;
                }
            }
            return dataType;
		}

        #endregion

        /// <summary>
        /// Writes the current selection into mReportDoc at a path chosen by the user. Any exception
        /// is shown in full in a message box, and the document is not saved.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mReportDoc != null)
            {
                try
                {
                    SaveFileDialog theDialog = new SaveFileDialog();
                    theDialog.DefaultExt = "rdlc";
                    theDialog.Filter = Resource.ReportTemplateFiles + " (*.rdlc)|*.rdlc";
                    theDialog.AddExtension = true;
                    theDialog.RestoreDirectory = true;
                    theDialog.Title = Resource.SaveTemplate;

                    if (theDialog.ShowDialog() == DialogResult.OK)
                    {
                        string FilePath = theDialog.FileName;
                        theDialog.Dispose();

                        // Save our selected properties
                        List<ReportField> reportFields = new List<ReportField>();

                        foreach (string name in mPropertyListBox.CheckedItems)
                        {
                            // The lookup succeeds because every list label was added to
                            // mPropertyMap under the same text in InitPropertyList.
                            ReportField field = mPropertyMap[name];
                                //add the new report filed to the list (as well as existing ones that remain)
                            reportFields.Add(field);
                        }
                        // make sure that all legacy fields are added in
                        reportFields.AddRange(mLegacyFields);
                        
                        // the report fields that the user wants to remain in the report
                        mReportDoc.SetReportFields(reportFields);
                        // all fields that are related to item-bom will be extracted as parameters
                        if (ReportType == RdlDocument.ReportObjectType.ItemBOM)
                        {
                            // The filter keeps only fields whose key is not in mExcludedFields, so
                            // client-side and BOM_ROW-only definitions are left out of the ItemBOM
                            // parameters.
                            var itemBomReportParams = reportFields.Where(n => !mExcludedFields.Contains(n.Key));

                            mReportDoc.SetReportPararms(
                                itemBomReportParams.ToList(),
                                ReportParameter.ITEM_BOM_PREFIX, mExistingParamNames);
                            // The parameters with the BOM view prefix are cleared before
                            // EffectiveDate and IsTipRevision are added again with their datetime
                            // and bool types.
                            mReportDoc.ClearReportParams(ReportParameter.BOM_VIEW_PREFIX);
                            mReportDoc.AddParam(new ReportParameter(ReportParameter.BOM_VIEW_PREFIX + "EffectiveDate", ReportParameter.DATETIME_DATA_TYPE));
                            mReportDoc.AddParam(new ReportParameter(ReportParameter.BOM_VIEW_PREFIX + "IsTipRevision", ReportParameter.BOOL_DATA_TYPE));
                        }

                        // Saved templates are marked "3.0". When reopened, their keys are treated
                        // as system names instead of being converted through the server.
                        mReportDoc.ReportVersion = "3.0";
                        // Storing the chosen type means a template opened with no type asks the
                        // user only the first time.
                        mReportDoc.ReportType = ReportType;
                        mReportDoc.Save(FilePath);
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.ToString());
                }
            }

        }

        /// <summary>
        /// Logs out first, while m_vdfConn is still set, and then disposes the form.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            logout();
            Dispose();
        }

        /// <summary>
        /// Each New handler replaces the document, refills the field list for its type and
        /// refreshes the menus, which enables Save.
        /// </summary>
        private void newFolderReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mReportDoc = new RdlDocument(RdlDocument.ReportObjectType.Folder);
            this.InitPropertyList(RdlDocument.ReportObjectType.Folder);
            this.EnableControls();
        }

        private void newFileReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mReportDoc = new RdlDocument(RdlDocument.ReportObjectType.File);

            this.InitPropertyList(RdlDocument.ReportObjectType.File);

            this.EnableControls();
        }

        private void newItemReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mReportDoc = new RdlDocument(RdlDocument.ReportObjectType.Item);
            this.InitPropertyList(RdlDocument.ReportObjectType.Item);

            this.EnableControls();
        }

        private void newItemBOMReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mReportDoc = new RdlDocument(RdlDocument.ReportObjectType.ItemBOM);
            this.InitPropertyList(RdlDocument.ReportObjectType.ItemBOM);

            this.EnableControls();
		}

		private void newChangeOrderReportToolStripMenuItem_Click(object sender, EventArgs e)
		{
			mReportDoc = new RdlDocument(RdlDocument.ReportObjectType.ECO);
			this.InitPropertyList(RdlDocument.ReportObjectType.ECO);

			this.EnableControls();
		}
		/// <summary>
		/// Every custom-entity entry added by RetrieveSupportedReportTypes uses this handler; the
		/// field list is filled the same way as for a folder report.
		/// </summary>
		private void newCustomEntityReportToolStripMenuItem_Click(object sender, EventArgs e)
		{
			mReportDoc = new RdlDocument(RdlDocument.ReportObjectType.CustomEntity);
			this.InitPropertyList(RdlDocument.ReportObjectType.CustomEntity);

			this.EnableControls();
		}

		/// <summary>
		/// Loads a template from the "Report Templates" folder under the application's base
		/// directory. Its existing fields come pre-checked, and its parameter names are remembered
		/// for the next save. Any exception while reading the template shows a generic read error.
		/// </summary>
		private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog theDialog = new OpenFileDialog();
            theDialog.Filter = Resource.ReportTemplateFiles + " (*.rdlc)|*.rdlc";
            theDialog.Title = Resource.SelectTemplateFile;

			// templates are located in the "Report Templates" folder
			theDialog.InitialDirectory = System.AppDomain.CurrentDomain.BaseDirectory + TemplateFolderName;

            if (theDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
					string fileName = theDialog.FileName;
					mReportDoc = new RdlDocument(fileName);

					RdlDocument.ReportObjectType type = mReportDoc.ReportType;
					// A template with no stored type asks the user. Cancelling shows an error,
					// drops the document and leaves the list as it was.
					if (type == RdlDocument.ReportObjectType.None)
					{
						ReportTypeDialog typeDialog = new ReportTypeDialog();
						if (typeDialog.ShowDialog() != DialogResult.OK)
						{
							System.Windows.Forms.MessageBox.Show(Resource.UndeterminedReportTypeError);
							mReportDoc = null;
							return;
						}
						else
							type = typeDialog.ReportType;
					}

					var reportFields = mReportDoc.GetReportFields();
					var reportParams = mReportDoc.GetReportParams();
                    // The set is cleared before refilling, so only this template's parameter names
                    // are kept.
                    mExistingParamNames.Clear();
                    mExistingParamNames.UnionWith(reportParams.Select(n => n.Name));
					InitPropertyList(type, reportFields);
					EnableControls();


                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show(Resource.ErrorReadingTemplateFile, Resource.Error);
                }
            }
        }

        /// <summary>
        /// Runs on every close, including the Close calls made by MainForm_Load when login fails;
        /// logout does nothing when there is no open connection.
        /// </summary>
        private void MainForm_Closing(object sender, FormClosingEventArgs e)
        {
            logout();
        }


	}
}
