using System;
using System.Linq;
using DevExpress.Utils;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections;
using Connectivity.Services.Item;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Document;
using Connectivity.Common;
using Connectivity.Application.VaultBase;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Foundation.Shared;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using static Autodesk.DataManagement.Client.Framework.Forms.Library;
using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using Connectivity.Common.Utils;

namespace Connectivity.Explorer.Item
{
	/// <summary>
	/// Summary description for EditCreateForm.
	/// </summary>
	[Connectivity.Common.XtraCommonDialog.NoAcceptButtonAttribute]
	[Connectivity.Common.XtraCommonDialog.NoCancelButtonAttribute]
	public class EditCreateForm : Connectivity.Explorer.Framework.XtraExplorerDialog, IContextMenuProvider
	{
		#region Component Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private DevExpress.XtraBars.BarManager m_barManager;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.Bar m_MainBar;
		private DevExpress.XtraBars.Bar m_ToolBar;
		private DevExpress.XtraBars.Bar m_BOMToolBar;
		private ItemPreviewTabControl m_ItemPreviewTabControl;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
		private DevExpress.XtraBars.Bar m_advancedBar;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit2;

		/// <summary>
		/// These handlers will be invoked when the dialog is closed on behalf of ModelessFormCloseReceiver.
		/// These handlers will NOT be invoked when the owner is closed, and ModelessFormCloseData will not
		/// usually be of use in that case anyway (except when ModelessFormCloseData gets set elsewhere).
		/// 
		/// N.B. If virtual functions are used
		/// instead of this public event based architecture, the virtual functions would be invoked regardless
		/// of whether the doWork or Closed methods were used to display the form. If an additional "ShowDialog"
		/// function were written to allow the event-based architecture to be used by calling ShowDialog instead
		/// of a direct call to the window or VaultExplorerFacade object, then if someone happens to call the 
		/// standard "ShowDialog" method all of the virtual functions would break for anyone who relied on them,
		/// whereas the event-based architecture fails gracefully as expected.
		/// </summary>
		public event EventHandler<ModelessFormCloseEventArgs> ModelessFormClosed;

		/// <summary>
		/// This field must be public so that ModelessCommandBase-derived classes can access it
		/// </summary>
		public object ModelessFormCloseData;

		public class ModelessFormCloseEventArgs : EventArgs
		{
			public object ModelessFormCloseData;
			public DialogResult Result;

			public ModelessFormCloseEventArgs(object modelessFormCloseData,
			                                  DialogResult result)
			{
				ModelessFormCloseData = modelessFormCloseData;
				Result = result;
			}
		}

		#endregion

		private ComponentMode m_mode;
		private ItemRevisionExplorerObject m_pendingItemRevision;
		private bool m_loadComplete = false;

		private ActiveControlObject m_activeControlObject;
		private CommandManager m_commandManager;
		private bool m_refresh = false;
		
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox m_itemComboBox;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox m_itemRevisionsComboBox;

		private List<string> m_compareItemNumber = new List<string>();

		private string m_currentItem = string.Empty;
		private string m_currentRevision = string.Empty;

		private bool m_execute = false;
		private ViewStyleManager.ViewStyleGroup m_preActiveGroup;
		private ViewStyleManager.ViewStyleGroup m_currentActiveGroup;
		private ViewStyleManager ViewStyleManager
		{
			get
			{
				return ExplorerApp.ViewStyleManager;
			}
		}

		Dictionary<string, ItemRevision> m_revisions = new Dictionary<string, ItemRevision>();
		Dictionary<string, DateTime> m_dates = new Dictionary<string, DateTime>();
		BomSelectionContext m_BomSelectionContext;
		BarEditItem m_compareEffectiveRevListBarItem;

		private bool m_validateItem = false;

		private bool m_loseFocusTag = false;

		private DWFUtils.WatermarkDelegate m_storedWatermarkDelegate;

		private ExplorerCommandContext m_context;

		public const string EditFormContext = "EditForm";

		#region InFormCounter code

		// EditCreateForm considers instances that maintain flags pertaining to edit ownership and
		// those independent of edit ownershiip. These instance flags are verified against static class
		// flags which are consistent with the flags of any EditCreateForm instance owning entry into 
		// edit mode. The static and instance flags are exposed via the properties below:
		//
		// - Static / Inconditional: EditModeDialogExists is the static flag which indicates that an
		// EditCreateForm instance owns entry into edit mode.
		// 
		// - Static / Conditional: EditInstance is the static property which enforces the constraint that
		// an EditCreateForm instance may not be grabbed by reference via EditInstance's web of static
		// reference unless that instance also satisfies EditModeDialogExists. 
		//
		// - Instance: IsInEditMode checks the ComponentMode of the instance and returns true if the
		// dialog is in any type of edit mode.
		// 
		// - Instance / Conditional: m_instanceSetEditMode only returns true if the instance both 
		// satisfies IsInEditMode and also actually triggered the construction of the EditCreateForm which
		// has remained open since creation. This flag is the mechanism by which the static and instance
		// flags mentioned above are kept consistent with each other. This is the most important
		// member as it is responsible for taking and releasing ownerhip of edit mode. This flag
		// is also not an exposed property and is instead managed internally by SetMode.

		private static bool m_editModeDialogExists;
		public static bool EditModeDialogExists
		{
			get
			{
				return m_editModeDialogExists;
			}

			private set
			{
				m_editModeDialogExists = value;
			}
		}

		private static EditCreateForm m_editInstance = null;
		public static EditCreateForm EditInstance
		{
			get
			{
				return m_editInstance;
			}
		}

		private bool m_instanceSetEditMode = false;

		#endregion

		#region BOM Compare Code

		public System.Collections.Generic.Dictionary<string, Connectivity.Services.Item.ItemRevision> EffectiveRevisions
		{
			get { return m_revisions; }
		}

		public DateTime CompareDate
		{
			get 
			{
				if ((m_dates.ContainsKey(m_compareEffectiveRevListBarItem.EditValue.ToString())))
				{
					return m_dates[m_compareEffectiveRevListBarItem.EditValue.ToString()];
				}
				else
				{
					return DateTime.Now;
				}
			}
		}

		public Connectivity.Services.Item.BOMLinkAndRevisions.BOMType CompareType
		{
			get
			{
				if (m_compareEffectiveRevListBarItem.EditValue.Equals(Connectivity.Explorer.Item.Resource.IDS_BOM_REVISION_LATEST))
				{
					return Connectivity.Services.Item.BOMLinkAndRevisions.BOMType.Latest;
				}
				else
				{
					return Connectivity.Services.Item.BOMLinkAndRevisions.BOMType.SpecificVersion;
				}
			}
		}

		#endregion

		public ItemPreviewTabControl TabControl
		{
			get
			{
				return m_ItemPreviewTabControl;
			}
		}

		public CommandManager CommandManager
		{
			get
			{
				return m_commandManager;
			}
		}

		public void ExitCompareModeIfComparingEditableVersion()
		{
			BomUIMgr bomEditor = TabControl.BomControl.BomEditor as BomUIMgr;
			if (bomEditor != null)
			{
				ItemRevision compareToRev = bomEditor.GetCompareToItemRev();
				if (compareToRev != null && compareToRev.IsEditableVersion)
				{
					bool tabSelectChanged = true;
					BOMCompareCommand.DoBomCompare(this, null ,ref tabSelectChanged, ref compareToRev);

					DevExpress.XtraBars.BarButtonItem barItem = m_commandManager.FindBarItem("ItemEdit.BomCompare") as DevExpress.XtraBars.BarButtonItem;

					if (barItem != null)
					{
						barItem.Down = tabSelectChanged;
					}
				}
			}
		}

		public EditCreateForm(ExplorerCommandContext context, ItemDataMgr itemDataMgr)
		{
			//
			// Required for Windows Form Designer support
			//
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}

			m_context = context;

			if (itemDataMgr == null)
			{
				throw new ArgumentNullException("itemDataMgr");
			}

			m_itemDataMgr = itemDataMgr;

			InitializeComponent();
			m_ItemPreviewTabControl.BomControl.BomSelection += new BomSelectionEventHandler(BomControl_BomSelection);
			

			// We override the default implementation to set specific properites here.
			// These need to be set in code because this form is in am assembly that is shared by several
			// applications, and not all have the same product name.
			HelpProductName = Framework.ExplorerApp.Application.HelpProductName;
			HelpKeyword = "item_rec_menu.htm";

			PopupMessageBarControl.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.id16_ExplorerWarning);
			PopupMessageBarControl.Message = Resource.IDS_PERMISSIONS_CLOAKED_OBJECTS;
			PopupMessageBarControl.Click += new EventHandler(PopupMessageBarControl_Click);

			m_activeControlObject = new EditCreateFormControlObject(this);
			ExplorerApp.Application.ActiveControlManager.AddControl(m_activeControlObject);

			m_commandManager = new CommandManager(m_barManager);
			ShowInTaskbar = true;

			TopMost = false;
			Owner = null;
			SetOwnerIfNone = false;

			m_preActiveGroup = this.ViewStyleManager.ActiveGroup;

			BarManager = m_barManager;

			VaultExplorerAppBase.Instance.AppSigningOut += AppSigningOut;
			ExplorerApp.Application.ApplicationExiting += AppSigningOut;
		}

		/// <summary>
		/// Handles the case where the user is trying to logout while editing dialog is open
		/// This is especially crucial if this is a non-modal dialog such as in OpenMe
		/// </summary>>
		private void AppSigningOut(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (IsInEditMode() && IsDirty)
			{
				string promptMessage = string.Format(Resource.CannotLogoutDueToEditDialogPrompt,
				                                     this.m_itemDataMgr.GetTargetItemRevision(true).Name);

				Library.ShowError(promptMessage,
				                  Resource.CannotLogoutDueToEditDialogTitle);

				e.Cancel = true;

				if (WindowState == FormWindowState.Minimized)
				{
					WindowState = FormWindowState.Normal;
				}

				this.BringToFront();
			}
			else
			{
				CloseForm();
			}
		}

		#region Properties

		public IExplorerDataModel ExplorerDataModel
		{
			get
			{
				return m_itemDataMgr;
			}

			set
			{
				m_itemDataMgr = value as ItemDataMgr;
				m_ItemPreviewTabControl.ExplorerDataModel = value;
			}
		}

		public ItemPreviewTabControl ItemPreviewTabControl
		{
			get
			{
				return m_ItemPreviewTabControl;
			}
		}

		public ComponentMode Mode
		{
			get
			{
				return m_mode;
			}
			
		}

		public void SetMode(ComponentMode mode, bool refresh = true)
		{
			bool isEditMode = mode.IsEditOrNewMode();
			bool currentInstanceIsInEditMode = IsInEditMode();

			// These error conditions are sanity checks for logic flow
			// This should never fail because of how this static instance counter approach is intended to be used
			if ( m_instanceSetEditMode != currentInstanceIsInEditMode )
			{
				throw new Exception( "Instance edit mode and edit mode ownership do no match (current mode = "
				                     + currentInstanceIsInEditMode
				                     + ", edit ownership = " + m_instanceSetEditMode.ToString() + ")." );
			}

			// This error condition is a sanity check for logic flow
			// This should never fail because of how this static instance counter approach is intended to be used
			if ( m_instanceSetEditMode && !EditModeDialogExists )
			{
				if ( currentInstanceIsInEditMode )
				{
					throw new Exception( "Instance reports owning edit mode and is in edit mode, " +
					                     "but no edit mode dialog exists." );
				}
				else
				{
					throw new Exception( "Instance reports owning edit mode, but is not in edit mode and " +
					                     "no edit mode dialog exists." );
				}
			}

			// The rest of these errors should never happen by the time this becomes release code
			// This should never fail because of how this static instance counter approach is intended to be used
			if ( ( EditModeDialogExists && !m_instanceSetEditMode ) && isEditMode)
			{
				throw new Exception ( "Cannot enter edit mode when an edit dialog already exists." );
			}

			// This code must execute before this ItemEditDlg edit mode flag is modified
			// because it handles the case of entering edit mode - which must happen
			// after m_mode is modified, and also the case of leaving edit mode - which
			// must happen before m_mode is actually changed
			m_mode = mode;
			m_ItemPreviewTabControl.SetMode( m_mode, refresh );
			if ( ComponentModeExtensionMethods.IsEditOrNewMode(m_mode) )
			{
				m_ItemPreviewTabControl.ContextMenuProvider = this;
			}
			else
			{
				m_ItemPreviewTabControl.ContextMenuProvider = null;
			}
			
			// Each instance takes responsibility for setting edit mode when it wants entry into
			// edit mode and it isn't already in edit mode.
			// Note that the state of the static EditModeDialogExists is the main mechanism
			// used to enforce that only one instance has ownership of edit mode at a time.
			if ( !EditModeDialogExists && isEditMode )
			{
				EditModeDialogExists = true;
				m_editInstance = this;
				m_instanceSetEditMode = true;
			}
			// Each instance invokes SetMode on itself at least once to leave edit mode
			// This is only here to handle the corner case of whether or not the static flag should change,
			// without accidentally changing it back to false when it doesn't need to be changed.
			else if ( EditModeDialogExists && m_instanceSetEditMode )
			{
				EditModeDialogExists = isEditMode;
				if ( ! isEditMode )
				{
					m_editInstance = null;
				}
				m_instanceSetEditMode = isEditMode;
			}

			if (currentInstanceIsInEditMode && ! isEditMode)
			{
				m_itemDataMgr.ClearEditModeCaches();
				SaveDisabledError = null;
			}
		}
		#endregion

		public void SetDialogTitle()
		{
			if (m_itemDataMgr.TargetItemIterationId < 1)
			{
				return;
			}
			ItemRevision targetItemRev = m_itemDataMgr.GetTargetItemRevision(true);

            m_ItemPreviewTabControl.GeneralControl.SetDisplayNumber(targetItemRev.FullName);            
            Text = targetItemRev.ItemNumber + " - " + ItemUI.LifecycleStateName(targetItemRev) + " - " + Connectivity.Explorer.Item.Resource.IDS_ITEM;
            if (m_mode == ComponentMode.OPEN_READONLY_MODE)
            {
                Text = Text + Connectivity.Explorer.Item.Resource.IDS_READ_ONLY;
            }
		}

		public ICollection<ItemRevisionExplorerObject> GetEditedItemRevisions()
		{
			List<ItemRevision> itemRevisions = new List<ItemRevision>(
				m_itemDataMgr.GetReservedItemRevisions()
				);

			return itemRevisions.ConvertAll(delegate(ItemRevision x)
			                                {
			                                	return new ItemRevisionExplorerObject(x);
			                                });
		}

		public bool IsRefreshed
		{
			get
			{
				return m_refresh;
			}
		}

		public bool IsInEditMode()
		{
			return ComponentModeExtensionMethods.IsEditOrNewMode(m_mode);
		}

		/// <summary>
		/// An exception that would normally be thrown indicating a valiation error for saving the form, used when 
		/// that exception should be delayed until a CommitToServerAndBroadcast call - as opposed to being 
		/// thrown immediately upon save. If the form can be saved properly (not disabled), this is null.
		/// </summary>
		public Exception SaveDisabledError { get; set; }

		public void SetItemRevision(ItemRevisionExplorerObject revision, bool refresh = true)
		{
			if (!m_loadComplete)
			{
				m_pendingItemRevision = revision;
				return;
			}

			m_itemDataMgr.TargetItemIterationId = (revision == null) ? 0 : revision.ItemRevision.EntityIterationId;
			if (revision != null)
			{
				m_itemDataMgr.AddItemRevision(revision.ItemRevision);

				SetDialogTitle();
				m_ItemPreviewTabControl.SetItemRevision(revision, refresh);


				if (ComponentMode.NEW_MODE != m_mode)
				{
					m_currentItem = revision.Name;

					ItemRevWhereUsedControl whereUsedControl = TabControl.VisibleControl as ItemRevWhereUsedControl;

					if (whereUsedControl == null)
					{
						AddItem();
					}
				}

				if (m_ItemPreviewTabControl.VisibleControl == m_ItemPreviewTabControl.GeneralControl)
				{
					if (m_ItemPreviewTabControl.FileCloaked())
					{
						this.PopupMessageBarControl.Show();
					}
					else
					{
						this.PopupMessageBarControl.Hide();
					}
				}
			}
		}

		public List<ItemRevisionAndUsage> GetChildItemRevisionAndUsages()
		{
			return m_ItemPreviewTabControl.GetFinalIRUList();
		}

		/// <summary>
		/// This function will sync up to the version that your edit mode was based off of and get a
		/// a new edit mode based off that and save all the changes you have made
		/// </summary>
		/// <returns>bool: if successful, false to display error message to indicate save fail</returns>
		public bool SyncAndSave(ItemDataMgr itemDataMgr, string commandString)
		{
			bool result = true;

			if (Mode != ComponentMode.EDIT_MODE && Mode != ComponentMode.NEW_MODE)
			{
				return result;
			}

			//// In the case that bomEncounteredInvalidWindow is true -
			//// the command would be enabled because dirty - but
			//// the prompt asking for whether or not to save changes will
			//// have initiated this bom execute close and warn prompt - just exit with a false
			if (HasBomEditErrors())
			{
				return false;
			}

			//check if edit mode object dirty,
			if (IsDirty || Mode == ComponentMode.NEW_MODE)
			{
				//// message to user to save before opening a new dialog
				string saveTitle = Resource.IDS_SAVE_CHANGE_BEFORE_PROCEED;
				string strTitle = FormatCommandStringPromptSaveTitle(commandString);
				DialogResult saveReply = Library.ShowMessage(saveTitle, strTitle, ButtonConfiguration.YesNo);

				if (saveReply != DialogResult.Yes)
				{
					return false;
				}

				if (!GatherEdits())
				{
					return false;
				}

				try
				{
					this.CommitToServerAndBroadcastUpdate(null);
				}
				catch (ItemRevisionToCommitFailuresException irtcfE)
				{
					ItemRestrictionUtility.HandleItemRevisionToCommitFailuresException(irtcfE);
					return false;
				}
				catch (Exception e)
				{
					ItemRestrictionUtility.HandleException(e, ItemClientException.ErrorType.SaveInSyncAndSave);
					return false;
				}

				// Get the updated item revision
				ItemDataMgr itemDataMgrExisting = ExplorerDataModel as ItemDataMgr;
				ItemRevision targetItemRevision = itemDataMgrExisting.GetTargetItemRevision( true );
				ItemRevision itemRev = Connectivity.Services.Item.ItemServices.Instance.GetTipItemRevision( ConnectionManager.Instance.Connection, targetItemRevision.MasterID, true);
				ItemDataMgr itemDataMgrNew = new ItemDataMgr();

				itemDataMgrNew.AddItemRevision(itemRev);

				itemDataMgrNew.TargetItemIterationId = itemRev.EntityIterationId;

				this.ExplorerDataModel = itemDataMgrNew;
				this.SetMode(ComponentMode.OPEN_READONLY_MODE);

				this.SetItemRevision(new ItemRevisionExplorerObject(itemRev));
				this.RefreshGeneralData(itemRev);
                TabControl.GeneralControl.IsDirty = false;
                TabControl.BomControl.IsDirty = false;
			}

			//// check if edit mode object explicit sync up to tip is applicable
			else if (Mode == ComponentMode.EDIT_MODE)
			{
				ItemDataMgr itemDataMgrExisting = ExplorerDataModel as ItemDataMgr;
				ItemRevision itemRevBegin = itemDataMgrExisting.GetTargetItemRevision(true);
				try
				{
					itemDataMgrExisting.DeleteUncommittedItems();
				}
				catch
				{ /* ignore error */ } // don't need to propagate the error, because this item revision will be over-written below

                ItemRevision itemRev = Connectivity.Services.Item.ItemServices.Instance.GetTipItemRevision( ConnectionManager.Instance.Connection, itemRevBegin.MasterID, true);
				ItemDataMgr itemDataMgrNew = new ItemDataMgr();

				itemDataMgrNew.AddItemRevision(itemRev);
				itemDataMgrNew.TargetItemIterationId = itemRev.EntityIterationId;

				this.ExplorerDataModel = itemDataMgrNew;
				this.SetMode(ComponentMode.OPEN_READONLY_MODE);

				this.SetItemRevision(new ItemRevisionExplorerObject(itemRev));
				this.RefreshGeneralData(itemRev);
			}

			return result;
		}

		/// <summary>
		/// The string that the case of prompting to save must replace all & chars in command strings with the empty
		/// string to effectively utilize the format wildcard "{0}"
		/// </summary>
		private string FormatCommandStringPromptSaveTitle(string commandString)
		{
			if (!commandString.Contains("&"))
			{
				return commandString;
			}

			var titleSB = new System.Text.StringBuilder();
			foreach (var c in commandString)
			{
				if (c == '&')
					continue;

				titleSB.Append(c);
			}

			return titleSB.ToString();
		}

		public bool IsDirty
		{
			get { return m_ItemPreviewTabControl.IsDirty(); }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            if (disposing)
            {
                if (m_commandManager != null)
                {
                    m_commandManager.Dispose();
                }

                if (m_itemComboBox != null)
                {
                    m_itemComboBox.Enter -= m_itemComboBox_Enter;
                    m_itemComboBox.Leave -= m_itemComboBox_Leave;
                    m_itemComboBox.EditValueChanged -= m_itemComboBox_EditValueChanged;
                    m_itemComboBox.CloseUp -= m_itemComboBox_CloseUp;
                    m_itemComboBox.KeyDown -= m_itemComboBox_KeyDown;
                    m_itemComboBox.ParseEditValue -= m_itemComboBox_ParseEditValue;
                }

                ItemSettingsCache.ShowAllItemVersionsChanged -= ItemSettingsCache_ShowAllItemVersionsChanged;

                if (components != null)
                {
                    components.Dispose();
                }

                Connectivity.Explorer.Framework.PInvoke.DestroyIcon(this.Icon.Handle);
            }
            
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditCreateForm));
			this.m_barManager = new DevExpress.XtraBars.BarManager(this.components);
			this.m_MainBar = new DevExpress.XtraBars.Bar();
			this.m_ToolBar = new DevExpress.XtraBars.Bar();
			this.m_BOMToolBar = new DevExpress.XtraBars.Bar();
			this.m_advancedBar = new DevExpress.XtraBars.Bar();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.repositoryItemTextEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.m_ItemPreviewTabControl = new Connectivity.Explorer.Item.ItemPreviewTabControl();
			((System.ComponentModel.ISupportInitialize)(this.m_barManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).BeginInit();
			this.SuspendLayout();
			// 
			// m_barManager
			// 
			this.m_barManager.AllowCustomization = false;
			this.m_barManager.AllowQuickCustomization = false;
			this.m_barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.m_MainBar,
            this.m_ToolBar,
            this.m_BOMToolBar,
            this.m_advancedBar});
			this.m_barManager.DockControls.Add(this.barDockControlTop);
			this.m_barManager.DockControls.Add(this.barDockControlBottom);
			this.m_barManager.DockControls.Add(this.barDockControlLeft);
			this.m_barManager.DockControls.Add(this.barDockControlRight);
			this.m_barManager.Form = this;
			this.m_barManager.MainMenu = this.m_MainBar;
			this.m_barManager.MaxItemId = 85;
			this.m_barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemComboBox1,
            this.repositoryItemTextEdit1,
            this.repositoryItemTextEdit2});
			// 
			// m_MainBar
			// 
			this.m_MainBar.BarName = "Main";
			this.m_MainBar.DockCol = 0;
			this.m_MainBar.DockRow = 0;
			this.m_MainBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.m_MainBar.OptionsBar.DisableClose = true;
			this.m_MainBar.OptionsBar.DisableCustomization = true;
			this.m_MainBar.OptionsBar.DrawDragBorder = false;
			this.m_MainBar.OptionsBar.MultiLine = true;
			this.m_MainBar.OptionsBar.UseWholeRow = true;
			resources.ApplyResources(this.m_MainBar, "m_MainBar");
			// 
			// m_ToolBar
			// 
			this.m_ToolBar.BarName = "Custom 2";
			this.m_ToolBar.DockCol = 0;
			this.m_ToolBar.DockRow = 1;
			this.m_ToolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			resources.ApplyResources(this.m_ToolBar, "m_ToolBar");
			// 
			// m_BOMToolBar
			// 
			this.m_BOMToolBar.BarName = "Custom 3";
			this.m_BOMToolBar.DockCol = 2;
			this.m_BOMToolBar.DockRow = 1;
			this.m_BOMToolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.m_BOMToolBar.Offset = 36;
			resources.ApplyResources(this.m_BOMToolBar, "m_BOMToolBar");
			// 
			// m_advancedBar
			// 
			this.m_advancedBar.BarName = "Advanced";
			this.m_advancedBar.DockCol = 1;
			this.m_advancedBar.DockRow = 1;
			this.m_advancedBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.m_advancedBar.Offset = 36;
			resources.ApplyResources(this.m_advancedBar, "m_advancedBar");
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
			this.m_helpProviderDialog.SetShowHelp(this.barDockControlTop, ((bool)(resources.GetObject("barDockControlTop.ShowHelp"))));
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
			this.m_helpProviderDialog.SetShowHelp(this.barDockControlBottom, ((bool)(resources.GetObject("barDockControlBottom.ShowHelp"))));
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
			this.m_helpProviderDialog.SetShowHelp(this.barDockControlLeft, ((bool)(resources.GetObject("barDockControlLeft.ShowHelp"))));
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
			this.m_helpProviderDialog.SetShowHelp(this.barDockControlRight, ((bool)(resources.GetObject("barDockControlRight.ShowHelp"))));
			// 
			// repositoryItemComboBox1
			// 
			resources.ApplyResources(this.repositoryItemComboBox1, "repositoryItemComboBox1");
			this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox1.Buttons"))))});
			this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
			this.repositoryItemComboBox1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			// 
			// repositoryItemTextEdit1
			// 
			resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
			this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
			// 
			// repositoryItemTextEdit2
			// 
			resources.ApplyResources(this.repositoryItemTextEdit2, "repositoryItemTextEdit2");
			this.repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";
			// 
			// m_ItemPreviewTabControl
			// 
			resources.ApplyResources(this.m_ItemPreviewTabControl, "m_ItemPreviewTabControl");
			this.m_ItemPreviewTabControl.Name = "m_ItemPreviewTabControl";
			this.m_helpProviderDialog.SetShowHelp(this.m_ItemPreviewTabControl, ((bool)(resources.GetObject("m_ItemPreviewTabControl.ShowHelp"))));
			// 
			// EditCreateForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.m_ItemPreviewTabControl);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.KeyPreview = true;
			this.MaximizeBox = true;
			this.MinimizeBox = true;
			this.Name = "EditCreateForm";
			this.PersistLocation = true;
			this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditCreateForm_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.EditCreateForm_FormClosed);
			this.Load += new System.EventHandler(this.EditCreateForm_Load);
			this.Shown += new System.EventHandler(this.EditCreateForm_Shown);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EditCreateForm_KeyPress);
			((System.ComponentModel.ISupportInitialize)(this.m_barManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region "IContextMenuProvider"

		public PopupMenu GetContextMenu()
		{
			return null;
		}
		#endregion

		#region "ComponentManager passthru and Dialog Code"
		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);

			// the added if statement I believe is necessary because stepping
			// away from Vault, for example with a print dialog; which docs say
			// can be asynchronous .. and thus steps away from vault here to switch
			// window back to vault caused null reference upon closing of the dialog
			if (ExplorerApp.Application.GetVdfConnection() == null)
			{
				return;
			}

			if (this.ViewStyleManager.ActiveGroup == m_currentActiveGroup)
			{
				return;
			}

			m_preActiveGroup = this.ViewStyleManager.ActiveGroup;

			ViewStyleManager.ViewStyleGroup itemViewStyleGroup = this.ViewStyleManager.GetGroup(typeof(ItemRevBomControl));

			this.ViewStyleManager.ActiveGroup = itemViewStyleGroup;
			m_currentActiveGroup = itemViewStyleGroup;
		}

		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
			// adding this if statement because apparently if some external API we open
			// wants to be cheeky and do some activation changing, then we reset what
			// we believe should be the active group back to what it was when we arrived
			// here at the deactivation point.
			if (this.ViewStyleManager.ActiveGroup == m_currentActiveGroup)
			{
				this.ViewStyleManager.ActiveGroup = m_preActiveGroup;
			}
		}

		///<param name="bWarnIfEdited">if true, warn if there are modifications, otherwise don't warn if begin edit fails</param>
		public void RefreshView(bool bWarnIfEdited = true)
		{
			try
			{
				ItemDataMgr itemDataMgr = m_itemDataMgr;

				if (itemDataMgr != null)
				{
					// If the item is read-only, refresh it.
					if (m_mode == ComponentMode.OPEN_READONLY_MODE)
					{
						//clear the UDP cache so FindPropDef picks up the new Boolean UDPs
						itemDataMgr.PropertyManager.ClearUserDefinedPropertyDefinitions();

						// Get our latest item information from the server.
						ItemRevision itemRev = m_itemDataMgr.GetTargetItemRevision(true);
						ItemRevision newItemRev = itemDataMgr.SyncToServerTip(itemRev, true);

						m_ItemPreviewTabControl.BomControl.Refresh();

						SetItemRevision(new ItemRevisionExplorerObject(newItemRev), true);

						// Track this so we can notify the window.
						m_refresh = true;
					}
					else if (m_mode == ComponentMode.EDIT_MODE)
					{
						if (bWarnIfEdited && this.m_ItemPreviewTabControl.IsDirty())
						{
							string saveTitle = Resource.IDS_REFRESH_DATA_LOSS_MESSAGE;
							string msgTitle = Resource.IDS_WARNING_TITLE;
							var saveReply = Library.ShowMessage(saveTitle, msgTitle,
							                                    ButtonConfiguration.YesNo);
							if (saveReply == DialogResult.No || saveReply == DialogResult.Cancel)
							{
								return;
							}
						}

						//clear the UDP cache so FindPropDef picks up the new Boolean UDPs
						itemDataMgr.PropertyManager.ClearUserDefinedPropertyDefinitions();

						//// Get our latest item information from the server.
						ItemRevision itemRev = m_itemDataMgr.GetTargetItemRevision(true);
						ItemRevision newItemRev = itemDataMgr.SyncToServerTip(itemRev, true);
						TabControl.GeneralControl.RevisionInitialized = false;

						//// cache new item locally - fine since user already warned if dirty
						itemDataMgr.AddItemRevisionToCache(newItemRev);

						try
						{
							itemDataMgr.DeleteUncommittedItems();
						}
						catch
						{
						} //failure is benign. GetWorkingVersion on the next line will fail if there are no working versions
						itemDataMgr.ClearEditModeCaches();

						//// get the new working version of this new item - fine since user already warned if dirty
						ItemRevision editRev = newItemRev;
						
						try
						{
							editRev = itemDataMgr.EditItemRevision(newItemRev, true);
						}
						catch (Exception e)
						{
							ItemRestrictionUtility.HandleException(e, ItemClientException.ErrorType.EditOnRefresh);
							this.SetMode(ComponentMode.OPEN_READONLY_MODE, false);
						}

						ItemRevisionExplorerObject ireObj = new ItemRevisionExplorerObject(editRev);

						//// make it show in UI
						this.SetItemRevision(ireObj);

						//// Calls BomUIMgr.BuildBase - which uses editable version of item revision
						//// requires previous call to SetItemRevision to establish editable version value for BOM UI Mgr
						TabControl.BomControl.RefreshData(editRev);
						RefreshGeneralData(editRev);
                        TabControl.GeneralControl.IsDirty = false;
						// Track this so we can notify the window.
						m_refresh = true;

					}
				}
			}
			catch (Exception e)
			{
				ItemRestrictionUtility.HandleException(e, ItemClientException.ErrorType.RefreshView);
				
				if (!(e is ItemClientException))
				{
					IList<Autodesk.DataManagement.Client.Framework.Currency.ExceptionRestriction> restrictions = Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetRestrictions(e);
					if (restrictions.Count == 0)
					{
						CloseForm();
					}
				}
			}
		}

		public void EnterEditMode(ItemRevisionExplorerObject itemRevExpObj)
		{
			SaveDisabledError = null;

			this.SetMode(ComponentMode.EDIT_MODE, false);

			//// setItemRevision which will trigger tabcontrol change and do the remaining gather - and should be fine basing off the
			//// itemRevision checked out since initially setting this UI, since this includes iteration id, etc
			this.SetItemRevision(itemRevExpObj);
		}

		#endregion

		public bool CheckPropertyComplianceForSave()
		{
			if ( this.GatherEdits() == false )
			{
				return false;
			}

			bool isValid = true;
			string invalidReason = string.Empty;

			ItemRevisionExplorerObject itemRevObj = (ItemRevisionExplorerObject)m_itemDataMgr.GetTargetItemRevisionExplorerObject();
			using ( new CurrentCursorChanger( Cursors.WaitCursor ) )
			{
				//Update UDPs before checking property compliance on server
				TabControl.GeneralControl.UpdateItemPropertiesForEditableRev();

				isValid = ItemUI.IsValidRevision(itemRevObj, m_itemDataMgr, out invalidReason);
			}

			if ( !isValid )
			{
				ArrayList restrictedItemsToReasons = new ArrayList();
				restrictedItemsToReasons.Add( new RestrictionsDialog.RestrictionReasonPair( itemRevObj.ItemRevision.ItemNumber, invalidReason ) );
				using ( var restrictionsDialog = new RestrictionsDialog( restrictedItemsToReasons ) )
				{
					restrictionsDialog.Type = RestrictionsDialog.DialogType.SaveItemDialog;
					restrictionsDialog.Buttons = RestrictionsDialog.ButtonConfiguration.YesNo;

					restrictionsDialog.SetMessagesExplicit( Resource.IDS_WARNING_PROPERTY_COMPLIANCE_TITLE,
					                                        Resource.IDS_ITEM_WARNING_PROPERTY_COMPLIANCE_INFO,
					                                        Resource.IDS_WARNING_PROPERTY_COMPLIANCE_QUESTION,
					                                        Resource.IDS_ITEM_WARNING_PROPERTY_COMPLIANCE_LIST );

					DialogResult res = restrictionsDialog.ShowDialog();
					if ( res == DialogResult.No || res == DialogResult.Cancel )
					{
						return false;
					}
				}
			}

			return true;
		}

		public void SaveAndClose()
		{
			if (!CheckPropertyComplianceForSave())
			{
				return;
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		public bool HasBomEditErrors()
		{
			bool bomEncounteredInvalidWindow = m_ItemPreviewTabControl.BomControl.EditError;

			m_ItemPreviewTabControl.BomControl.EditError = false;

			// Switch form focus from any control we were just in, forcing validation of any pending edits
			this.Focus();

			if (bomEncounteredInvalidWindow == true && m_ItemPreviewTabControl.BomControl.EditError == false)
			{
				m_ItemPreviewTabControl.BomControl.EditError = true;
			}

			return ( bomEncounteredInvalidWindow || m_ItemPreviewTabControl.BomControl.EditError );
		}
		
		public bool GatherEdits()
		{
			// abort when BOM contains edit errors
			if (HasBomEditErrors())
			{
				return false;
			}

			m_ItemPreviewTabControl.GeneralControl.SaveChanges();
			m_ItemPreviewTabControl.SaveSyncPreferences();

			if (m_mode == ComponentMode.NEW_MODE)
			{
				GeneralControl generalControl = m_ItemPreviewTabControl.GeneralControl;
				generalControl.UpdateItemProperties();
			}

			return true;
		}

		public void RepaintView()
		{
			BomUIMgr bomEditor = TabControl.BomControl.BomEditor as BomUIMgr;
			
			if (bomEditor != null)
			{
				bomEditor.FireRefreshItemEvent();
			}
		}

		public void RepopulateBOMTree()
		{
			BomUIMgr bomEditor = TabControl.BomControl.BomEditor as BomUIMgr;
			
			if (bomEditor != null)
			{
				bomEditor.BuildBase();
			}
		}

		/// <summary>
		/// <para>
		/// Saves the current edit mode version to the database. The EditCreteForm may also make
		/// service calls back to the calling window to ensure broader updates occur.
		/// </para>
		/// </summary>
		public void CommitToServerAndBroadcastUpdate (Action<EditCreateForm, ItemRevisionExplorerObject, Exception> callback)
		{
			if (SaveDisabledError != null)
			{
				if (callback != null)
				{
					callback (this, null, SaveDisabledError);
				}
				else
				{
					throw SaveDisabledError;
				}

				return;
			}

			m_cachedCommitToServerResult = null;
			try
			{
				using (var progressBar = new Connectivity.Common.CommonProgressDlg(
					Resource.SaveItemProgressDialogTitle,
					Resource.SaveItemProgressDialogMessage,
					string.Empty, string.Empty, true))
				{
					CommitToServerThreadData commitToServerThreadData = new CommitToServerThreadData();
					commitToServerThreadData.Callback = callback;
					commitToServerThreadData.BomUIMgr = TabControl.BomControl.BomEditor as BomUIMgr;

					progressBar.DoWork += progressBar_DoWork;
					progressBar.RunWorkerCompleted += progressBar_RunWorkerCompleted;
					progressBar.Argument = commitToServerThreadData;
					progressBar.AllowCancel = false;
					progressBar.ShowDialog();

					if (callback == null && m_cachedCommitToServerResult != null && m_cachedCommitToServerResult.Exception != null)
					{
						throw m_cachedCommitToServerResult.Exception;
					}
				}
			}
			finally
			{
				m_cachedCommitToServerResult = null;
			}
		}

		private void progressBar_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			CommitToServerResults commitToServerResults = e.Result as CommitToServerResults;
			UpdateAndBroadcast( commitToServerResults );
			if ( commitToServerResults.Callback != null )
			{
				commitToServerResults.Callback (this, commitToServerResults.CommittedRootItemRevExpObj, commitToServerResults.Exception);
			}
			else
			{
				m_cachedCommitToServerResult = commitToServerResults;
			}
		}

		private void progressBar_DoWork (object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			CommitToServerThreadData commitToServerThreadData = e.Argument as CommitToServerThreadData;
			CommitToServerResults commitToServerResults = new CommitToServerResults();
			try
			{
				commitToServerResults = CommitToServer( commitToServerThreadData.BomUIMgr );
			}
			catch (Exception exception)
			{
				commitToServerResults.Exception = exception;
			}

			commitToServerResults.Callback = commitToServerThreadData.Callback;
			e.Result = commitToServerResults;
		}

		private class CommitToServerResults
		{
			public ItemRevisionExplorerObject CommittedRootItemRevExpObj;
			public List<ItemRevision> EditedItemRevs;
			public Dictionary<ItemRevisionExplorerObject, bool> UpdatedItemRevsToNewFlag;
			public Action<EditCreateForm, ItemRevisionExplorerObject, Exception> Callback;
			public Exception Exception;
		}

		private class CommitToServerThreadData
		{
			public Action<EditCreateForm, ItemRevisionExplorerObject, Exception> Callback;
			public BomUIMgr BomUIMgr;
		}

		/// <summary>
		/// This function checks in the object and return the itemRevExpObj from the new check in
		/// also get all the edited object, and it will return the true if the edited dialog contains the master item
		/// </summary>
		/// <returns>
		/// returns the commit result that allows access to the original checkedin object
		/// </returns>
		private CommitToServerResults CommitToServer (BomUIMgr bomUIMgr)
		{
			CommitToServerResults commitToServerResults = new CommitToServerResults();
			GeneralControl generalControl = TabControl.GeneralControl;
			ItemRevision itemRevMaster = m_itemDataMgr.GetTargetItemRevision(true);
			commitToServerResults.EditedItemRevs = m_itemDataMgr.GetReservedItemRevisions();

			Dictionary<ItemRevision, Exception> exceptionsPerItemRevision = new Dictionary<ItemRevision, Exception>();

			bool targetItemRevInDialogAlreadyCommitted = false;
			Exception targetItemRevInDialogException = null;

			//// get the item iteration objects that we need to keep to check in and that need to be deleted
			List<ItemRevision> editedItemRevsToDelete = new List<ItemRevision>();

			List<ItemRevision> newItemRevisions = new List<ItemRevision>();
			commitToServerResults.UpdatedItemRevsToNewFlag = new Dictionary<ItemRevisionExplorerObject, bool>();

			generalControl.UpdateItemPropertiesForEditableRev();

			List<ItemUIObject> itemUIObjects = null;

			foreach (ItemRevision editedItemRev in commitToServerResults.EditedItemRevs)
			{
				bool bRootItem = (itemRevMaster.EntityMasterId == editedItemRev.EntityMasterId);
				if (bRootItem)
				{
					targetItemRevInDialogAlreadyCommitted = true;
				}

				try
				{
					if (bomUIMgr != null)
					{
						if (itemUIObjects == null)
						{
							List<ItemRevision> itemRevisionForTreeGeneration = new List<ItemRevision>() {itemRevMaster};
							bool flatten = false;
							List<ItemIterationDependency> itemDependencyNotLongerObsolete = null;
							Dictionary<string, List<IExplorerObject>> masterIdToDependencies = null;
							BomUIMgr.StaticGenerateTree(m_itemDataMgr, m_mode, itemRevisionForTreeGeneration, out itemUIObjects, out masterIdToDependencies, flatten, null, out itemDependencyNotLongerObsolete, DateTime.MinValue, Connectivity.Services.Item.BOMLinkAndRevisions.BOMType.Latest, true);
						}

						ItemUIObject itemUIObject = null;
						if (itemUIObjects != null && itemUIObjects.Count > 0)
						{
							itemUIObject = ItemUIObject.GetItemUIObjectForItemRevision(itemUIObjects[0], editedItemRev);
						}

						if (itemUIObject == null)
						{
							editedItemRevsToDelete.Add(editedItemRev);
							continue;
						}

						var childDepsWhichMadeItemObsolete = BOMHelper.BOMUpdateLinks(m_itemDataMgr, itemUIObject);
					}

					newItemRevisions.Add(editedItemRev);
				}
				catch (Exception e)
				{
					exceptionsPerItemRevision.Add(editedItemRev, e);
					if (bRootItem)
					{
						targetItemRevInDialogException = e;
					}
				}
			}

			//// update and commit all the new item revision objects that we need to
			try
			{
				if (editedItemRevsToDelete.Count != 0)
				{
					//// We might have UDPs updated on master Item Iterations.
					//// Remove these uncommitted UDPs from master iterations while deleting
					//// it for BOM family which has been added to BOM.
					m_itemDataMgr.RemoveUncommittedPropValues(editedItemRevsToDelete, true, true);
				}

				m_itemDataMgr.PostUDPEditsToServer();
				
				List<ItemRevision> updatedItemRevisions = m_itemDataMgr.UpdateAndCommitItems(newItemRevisions);

				foreach (ItemRevision updatedItemRev in updatedItemRevisions)
				{
					ItemRevisionExplorerObject item = new ItemRevisionExplorerObject(updatedItemRev);

					ItemRevision iterationItem = commitToServerResults.EditedItemRevs.Find(delegate(ItemRevision itemRev) { return itemRev.IterationID == updatedItemRev.IterationID; });

					//false for new file ver, true for new file iter only and we don't care about anything else
					bool newIteration = (iterationItem == null || iterationItem.TipCommittedIterationId == 0);

					commitToServerResults.UpdatedItemRevsToNewFlag.Add(item, newIteration);

					if (itemRevMaster.EntityMasterId == updatedItemRev.EntityMasterId)
					{
						commitToServerResults.CommittedRootItemRevExpObj = item;
					}
				}
			}
			catch (Exception e)
			{
				exceptionsPerItemRevision.Add(newItemRevisions[0], e);
				if (targetItemRevInDialogAlreadyCommitted)
				{
					targetItemRevInDialogException = e;
				}
			}

			// delete item iterations
			if (editedItemRevsToDelete.Count != 0)
			{
				m_itemDataMgr.DeleteItemIterations(editedItemRevsToDelete, true);
				commitToServerResults.EditedItemRevs.RemoveAll(editedItemRevsToDelete.Contains);
			}

			try
			{
				m_itemDataMgr.DeleteUncommittedItems();
			}
			catch
			{
			}

			if (targetItemRevInDialogAlreadyCommitted && commitToServerResults.CommittedRootItemRevExpObj == null)
			{
				ItemRevision checkedInRev = m_itemDataMgr.GetItemRevisionByIterationID(itemRevMaster.TipCommittedIterationId);
				commitToServerResults.CommittedRootItemRevExpObj = new ItemRevisionExplorerObject(checkedInRev);
				if (targetItemRevInDialogException == null)
				{
					exceptionsPerItemRevision.Add(itemRevMaster, new Exception (Resource.CommitFailureRootNodeExceptionText));
				}
			}

			if (exceptionsPerItemRevision.Count > 0)
			{
				ItemRevisionToCommitFailuresException failureException = new ItemRevisionToCommitFailuresException(exceptionsPerItemRevision);
				if (commitToServerResults.CommittedRootItemRevExpObj != null)
				{
					failureException.Properties.Add("CommittedRootItemRevExpObj", commitToServerResults.CommittedRootItemRevExpObj);
				}
				throw failureException;
			}

			m_ItemPreviewTabControl.SetAsClean();

			return commitToServerResults;
		}

		private CommitToServerResults m_cachedCommitToServerResult;

		private void UpdateAndBroadcast (CommitToServerResults commitToServerResults)
		{
			ExplorerChangeList changeList = new ExplorerChangeList();

			if (commitToServerResults.CommittedRootItemRevExpObj != null)
			{
				SetItemRevision(commitToServerResults.CommittedRootItemRevExpObj, false);
			}

			if (commitToServerResults.UpdatedItemRevsToNewFlag != null)
			{
				foreach (var kvp in commitToServerResults.UpdatedItemRevsToNewFlag)
				{
					if (kvp.Value)
					{
						changeList.OnAddition(kvp.Key, null);
					}
					else
					{
						changeList.OnUpdate(kvp.Key, true);
					}
				}
			}

			if (commitToServerResults.EditedItemRevs != null)
			{
				// Get the entire file associations list
				List<ItemFileLink> itemFileLinks = m_itemDataMgr.BulkGetFileAssociationList(commitToServerResults.EditedItemRevs);

				if (itemFileLinks.Any())
				{
					var fileVers = Connectivity.Services.Document.DocServices.Instance.GetLatestFilesByIds(ConnectionManager.Instance.Connection, itemFileLinks.Select(itemFileLink => itemFileLink.FileIterationID).ToArray());


					// Remove the file object cache
					var refreshPropertiesCommand = new ClearPropertyCache(ConnectionManager.Instance.Connection, fileVers, PropertyUtils.EClearType.FILEOBJECTCACHE);
					Connectivity.Common.RequestRuntimeManager.Instance.RequestExecutor.Execute(refreshPropertiesCommand);

					IEnumerable<FileExplorerObject> filesExpObjs = fileVers.Select(fileVer => new FileExplorerObject(fileVer));

					foreach (var file in filesExpObjs)
					{
						changeList.OnUpdate(file, true);
					}
				}
			}

			// Post the change list
			if (changeList.HasChanges)
			{
				ExplorerApp.Application.OnDataChange(changeList);
			}
		}

		#region BOM Compare Code
		private string GenerateBomCompareVersionKey(ItemRevision rev)
		{
			string who = string.Empty;
			string state = ItemUI.LifecycleStateName(rev.HistoricalLifecycleStateId);
			if (string.IsNullOrEmpty(state))
			{
				who = string.Format(Resource.CompareDropListVersionFormatStringNoLifecycle,
					rev.Revision,
					rev.VersionNumber);
			}
			else
			{
				who = string.Format(Resource.CompareDropListVersionFormatStringWithLifecycle,
					rev.Revision,
					rev.VersionNumber,
					state);
			}

			return who;
		}

		ItemDataMgr m_itemDataMgr;
		ItemRevision m_itemForLastCompareListPopulate;
		bool m_showAllItemVersionsSettingForLastCompareListPopulate;

		private void PopulateItemEffectiveRevision(ItemRevision currentItemRev)
		{
			ItemRevision previousRevisionObject = null;
			bool previousSelectedWasLatestRev = false;

			//// check for a previously selected effective revision to be restored after cached dictionaries are
			//// repopulated
			if (m_showAllItemVersionsSettingForLastCompareListPopulate != ItemSettingsCache.ShowAllItemVersions
				&& m_itemForLastCompareListPopulate != null
				&& m_itemForLastCompareListPopulate.MasterId == currentItemRev.MasterId
				&& m_compareEffectiveRevListBarItem != null
				&& m_revisions.ContainsKey(m_compareEffectiveRevListBarItem.EditValue as string))
			{
				if (m_compareEffectiveRevListBarItem.EditValue as string == Resource.IDS_BOM_REVISION_LATEST)
				{
					previousSelectedWasLatestRev = true;
				}

				previousRevisionObject = m_revisions[m_compareEffectiveRevListBarItem.EditValue as string];
			}

			m_itemRevisionsComboBox.BeginUpdate();
			m_itemRevisionsComboBox.Items.Clear();
			m_revisions.Clear();
			m_dates.Clear();

			ItemDataMgr itemDataMgr = this.m_ItemPreviewTabControl.ExplorerDataModel as ItemDataMgr;

			if (itemDataMgr == null)
			{
				return;
			}

			//// How many iterations should we show?
			//// Method: Always start at the top, going up... skip until we hit
			//// the iteration with this versionNumber

			m_itemForLastCompareListPopulate = currentItemRev;
			m_showAllItemVersionsSettingForLastCompareListPopulate = ItemSettingsCache.ShowAllItemVersions;

			List<ItemRevision> itemRevs = ItemUI.GetAllItemRevisionsByItemMasterId(currentItemRev.MasterId);
			ItemRevision latestItemRevision = null;
			List<ItemRevision> allItemRevisionObjectsOptionSet =
				ItemUI.FilterAllItemVersionsListToRevisionItemList(itemRevs, false, out latestItemRevision);

			List<ItemRevision> revisionsForEffectiveRevListBarItem = m_showAllItemVersionsSettingForLastCompareListPopulate
				                                                         ? itemRevs.FindAll(x => x.VersionNumber != 0)
				                                                         : allItemRevisionObjectsOptionSet;

			if (previousRevisionObject != null && !revisionsForEffectiveRevListBarItem.Contains(previousRevisionObject))
			{
				revisionsForEffectiveRevListBarItem.Add(previousRevisionObject);
				revisionsForEffectiveRevListBarItem = revisionsForEffectiveRevListBarItem.OrderByDescending(x => x.VersionNumber).ToList();
			}
			
			// The best way to make sure that Latest is ordered differently from all the rest is to 
			// explicitly add Latest to the dictionary first and to the UI item repo first as well - rather than sort
			// This is because both the drop down and the dictionary are lexically sorted - and depending how the
			// database is sorting, the results might be undefined - esp for Show All Versions
			m_revisions.Add(Resource.IDS_BOM_REVISION_LATEST, latestItemRevision);
			m_itemRevisionsComboBox.Items.Add(Resource.IDS_BOM_REVISION_LATEST);
			m_dates.Add(Resource.IDS_BOM_REVISION_LATEST, System.DateTime.Now);

			foreach (ItemRevision rev in revisionsForEffectiveRevListBarItem)
			{
				// use the effective revision to show the item rev version because revision can be empty
				string who = GenerateBomCompareVersionKey(rev);

				// when option changes to show all item versions at runtime, we must refresh our cache based on new result
				m_dates[who] = rev.LastModDate;
				if (m_revisions.ContainsKey(who))
				{
					m_revisions.Remove(who);
				}
				m_revisions.Add(who, rev);

				if (!m_itemRevisionsComboBox.Items.Contains(who))
				{
					m_itemRevisionsComboBox.Items.Add(who);
				}

			}

			// When compare editor is not loaded yet, it is not created, and at that time
			// load Current View needs to call this method to populate revision list.
			if (m_compareEffectiveRevListBarItem != null)
			{
				int currentEffVersionIndex = -1;

				// Try to restore selection
				if (previousRevisionObject != null && !previousSelectedWasLatestRev)
				{
					string versionString = GenerateBomCompareVersionKey(previousRevisionObject);
					currentEffVersionIndex = m_itemRevisionsComboBox.Items.IndexOf(versionString);
				}

				m_compareEffectiveRevListBarItem.EditValueChanged -= new System.EventHandler(this.m_compareEffectiveRevListBarItem_EditValueChanged);
				
				m_compareEffectiveRevListBarItem.EditValue = currentEffVersionIndex == -1
					? m_itemRevisionsComboBox.Items[0]
					: m_itemRevisionsComboBox.Items[currentEffVersionIndex];

				m_compareEffectiveRevListBarItem.EditValueChanged += new System.EventHandler(this.m_compareEffectiveRevListBarItem_EditValueChanged);
				m_currentRevision = m_compareEffectiveRevListBarItem.EditValue.ToString();
			}
			
			m_itemRevisionsComboBox.EndUpdate();
		}


		void BomControl_BomSelection(object sender, BomSelectionEventArgs e)
		{
			// The bomSelectionContext is stronger than the command manager bomControl.SelectionSet
			// because it remains as opposed to being cleared based on other selections
			// besides BOM (such as clicking in the property grid, whereupon bomControl.SelectionSet
			// may return empty
			if (e.Context == null || e.Context.Root == null)
			{
				m_BomSelectionContext = null;
			}
			else
			{
				m_BomSelectionContext = e.Context;
			}
		}

		private void m_compareEffectiveRevListBarItem_EditValueChanged(object sender, EventArgs e)
		{
			CompareItem();
		}

		#endregion

		private void CloseForm()
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		public void EditCreateForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (ModelessFormClosed != null)
			{
				ModelessFormClosed(this, new ModelessFormCloseEventArgs(ModelessFormCloseData, DialogResult));
			}

			Connectivity.Application.VaultBase.VaultExplorerAppBase.Instance.AppSigningOut -= AppSigningOut;
			ExplorerApp.Application.ApplicationExiting -= AppSigningOut;

			m_itemDataMgr.ClearEditModeCaches();
			m_itemDataMgr = null;
			m_editInstance = null;

			Dispose();
		}

		public void EditCreateForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Exit if the edit error condition exists
			if (m_ItemPreviewTabControl.BomControl.EditError)
			{
				e.Cancel = true;
				return;
			}

			if (this.DialogResult == 0)
			{
				this.DialogResult = DialogResult.Cancel;
			}

			if (this.DialogResult == DialogResult.Cancel)
			{
				if (m_ItemPreviewTabControl.IsDirty() &&
					m_mode != ComponentMode.NEW_MODE &&
					m_mode != ComponentMode.OPEN_READONLY_MODE
					||
					m_mode == ComponentMode.NEW_MODE)
				{
					DialogResult result = Library.ShowWarning(Resource.IDS_DATA_LOSS_MESSAGE,
						ExplorerApp.Application.Title,
						ButtonConfiguration.YesNoCancel);
					if (result == DialogResult.Cancel)
					{
						e.Cancel = true;
						return;
					}
					else if (result == DialogResult.Yes)
					{
						if (!CheckPropertyComplianceForSave())
						{
							e.Cancel = true;
							return;
						}

						this.DialogResult = DialogResult.OK;
					}
				}
			}

			if (this.DialogResult == DialogResult.Cancel)
			{
				m_ItemPreviewTabControl.SaveSyncPreferences();
			}

			if (IsInEditMode())
			{
				//when close via escape or X
				if (this.DialogResult == DialogResult.OK)
				{
					try
					{
						this.CommitToServerAndBroadcastUpdate(null);
					}
					catch (ItemRevisionToCommitFailuresException irtcfE)
					{
						ItemRestrictionUtility.HandleItemRevisionToCommitFailuresException(irtcfE);
						this.DialogResult = DialogResult.None; //stops the close event so the user can fix problems
						e.Cancel = true;
						return;
					}
					catch (Exception exc)
					{
						DialogResult = DialogResult.None;  //stops the close event so the user can fix problems
						ItemRestrictionUtility.HandleException(exc, ItemClientException.ErrorType.SaveOnClose);
						e.Cancel = true;
						return;
					}
				}
				else
				{
					// existing uncommitted edits remember the 
					List<ItemRevision> ireObjectsToUpdateWhenRemoved = m_itemDataMgr.GetReservedItemRevisions();

					try
					{
						m_itemDataMgr.DeleteUncommittedItems();
					}
					catch
					{
					}

					//// the item revision objects that will be updated when removed
					foreach (ItemRevision irObject in ireObjectsToUpdateWhenRemoved)
					{
						try
						{
							if(irObject.TipCommittedIterationId != 0)
							{
								ItemRevisionExplorerObject nonedit = new ItemRevisionExplorerObject(m_itemDataMgr.SyncToServerTip(irObject, false));
								nonedit.ForceRefresh = TabControl.IsFileViewUpdated;
								m_context.ChangeList.OnUpdate(nonedit, true);
							}
						}
						catch (Autodesk.Connectivity.WebServices.VaultServiceErrorException vseE)
						{
							if (vseE.ErrorCode != 1200 ) // item not found error
							{
								throw;
							}
						}
					}
				}
			}
			else if (IsRefreshed || TabControl.IsFileViewUpdated)
			{
				ItemRevisionExplorerObject updatedItem = m_itemDataMgr.GetTargetItemRevisionExplorerObject();
				if (TabControl.IsFileViewUpdated)
				{
					updatedItem.ForceRefresh = true;
				}
				m_context.ChangeList.OnUpdate(updatedItem, true);
			}

			// Notify the change list
			if (m_context.ChangeList.HasChanges)
			{
				ExplorerApp.Application.OnDataChange(m_context.ChangeList);
			}

			// Remove this form from the active control manager.
			ExplorerApp.Application.ActiveControlManager.RemoveControl(m_activeControlObject);

			if (this.ViewStyleManager.ActiveGroup == m_currentActiveGroup)
			{
				this.ViewStyleManager.ActiveGroup = m_preActiveGroup;
			}

			if (m_instanceSetEditMode)
			{
				EditModeDialogExists = false;
			}

			m_ItemPreviewTabControl.Deactivate();

			// Restore previous watermark delegate
			if (DWFUtils.WatermarkInfoDelegate != m_storedWatermarkDelegate)
			{
				DWFUtils.WatermarkInfoDelegate = m_storedWatermarkDelegate;
			}
		}

		public void RefreshGeneralData(ItemRevision itemRev)
		{
			ItemDataMgr itemDataMgr = m_itemDataMgr;

			//it is not a call to the server, just the cache of FileLinks
			if (itemDataMgr != null)
			{
				itemRev.GetFileAssociations(ConnectionManager.Instance.Connection,
					Connectivity.Services.Item.FileAssociation.AssociationType.Attachment);
				itemRev.GetFileAssociations(ConnectionManager.Instance.Connection,
					Connectivity.Services.Item.FileAssociation.AssociationType.Dependency);
				itemRev.GetFileAssociations(ConnectionManager.Instance.Connection,
					Connectivity.Services.Item.FileAssociation.AssociationType.PrimaryContent);

			}

			if (itemDataMgr.IsLatestVersion(itemRev, false))
			{
                // use the ItemRevision in the parameter, we have the most up to date value of UDPs
				m_ItemPreviewTabControl.GeneralControl.RefreshModifiedUDP(itemRev);
			}
		}

		#region Event Codes

		private void EditCreateForm_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char) 27)
			{
				Close();
				e.Handled = true;
			}
			else if (e.KeyChar == (char) 13)
			{
				SendKeys.Send("{TAB}");
				e.Handled = true;
			}
		}

		private void EditCreateForm_Shown(object sender, EventArgs e)
		{
			Framework.PerformanceLoggingUtil.LogPerformanceMessage( "EditCreateForm_Shown" );
			Activate();
		}

		public void SetSaveCommandInfo()
		{
			SaveItemShownInMenu.IsSaveAndClose = false;

			BarItem saveCompositeObjFromMenu = m_commandManager.FindBarItem("ItemEdit.SaveCompositeNotVisibleWhenNotAvailable");
			BarItem savedCommandInfo = m_commandManager.FindBarItem("ItemEdit.SaveNotVisibleWhenNotAvailable");

			if (!saveCompositeObjFromMenu.Caption.Equals(savedCommandInfo.Caption))
			{
				saveCompositeObjFromMenu.Tag = savedCommandInfo.Tag;
				saveCompositeObjFromMenu.Caption  = savedCommandInfo.Caption;
				saveCompositeObjFromMenu.Hint = savedCommandInfo.Hint;
				saveCompositeObjFromMenu.ImageIndex = savedCommandInfo.ImageIndex;
				saveCompositeObjFromMenu.Description = savedCommandInfo.Description;
				saveCompositeObjFromMenu.ItemShortcut = savedCommandInfo.ItemShortcut;
			}
		}

		public void SetSaveAndCloseInfo()
		{
			SaveItemShownInMenu.IsSaveAndClose = true;

			BarItem saveCompositeObjFromMenu = m_commandManager.FindBarItem("ItemEdit.SaveCompositeNotVisibleWhenNotAvailable");
			BarItem savedAndCloseCommandInfo = m_commandManager.FindBarItem("ItemEdit.SaveAndCloseNotVisibleWhenNotAvailable");

			if (!saveCompositeObjFromMenu.Caption.Equals(savedAndCloseCommandInfo.Caption))
			{
				saveCompositeObjFromMenu.Tag = savedAndCloseCommandInfo.Tag;
				saveCompositeObjFromMenu.Caption = savedAndCloseCommandInfo.Caption;
				saveCompositeObjFromMenu.Hint = savedAndCloseCommandInfo.Hint;
				saveCompositeObjFromMenu.ImageIndex = savedAndCloseCommandInfo.ImageIndex;
				saveCompositeObjFromMenu.Description = savedAndCloseCommandInfo.Description;
				saveCompositeObjFromMenu.ItemShortcut = savedAndCloseCommandInfo.ItemShortcut;
			}
		}

		private void EditCreateForm_Load(object sender, EventArgs e)
		{
			m_commandManager.DynamicContext.Add(EditFormContext, this);
			m_commandManager.PopulateMenu(m_MainBar, ExplorerApp.Application.CommandConfiguration, "ItemEdit.DialogMenu");
			m_commandManager.PopulateToolbar(m_ToolBar, ExplorerApp.Application.CommandConfiguration, "ItemEdit.MainToolbar");
			m_commandManager.PopulateToolbar(m_advancedBar, ExplorerApp.Application.CommandConfiguration, "ItemEdit.AdvancedToolbar");
			m_commandManager.PopulateToolbar(m_BOMToolBar, ExplorerApp.Application.CommandConfiguration, "ItemEdit.BomItemToolbar");


			if (SaveItemShownInMenu.IsSaveAndClose)
			{
				SetSaveAndCloseInfo();
			}
			else
			{
				SetSaveCommandInfo();
			}

			m_compareEffectiveRevListBarItem = m_commandManager.FindBarItem("ItemEdit.BomCompareRevisionsEditor") as BarEditItem;

			if (m_compareEffectiveRevListBarItem != null)
			{
				m_itemRevisionsComboBox = m_compareEffectiveRevListBarItem.Edit as DevExpress.XtraEditors.Repository.RepositoryItemComboBox;
				ItemSettingsCache.ShowAllItemVersionsChanged += ItemSettingsCache_ShowAllItemVersionsChanged;
				m_compareEffectiveRevListBarItem.EditValueChanged += new System.EventHandler(this.m_compareEffectiveRevListBarItem_EditValueChanged);
			}

			BOMCompareCommand command = m_commandManager.FindExplorerCommand("ItemEdit.BomCompare") as BOMCompareCommand;
			if (command != null)
			{
				command.Editor = m_compareEffectiveRevListBarItem;
			}


			BarEditItem itemEditor = m_commandManager.FindBarItem("ItemEdit.BomCompareEditor") as BarEditItem;
			if (itemEditor != null)
			{
				m_itemComboBox = itemEditor.Edit as DevExpress.XtraEditors.Repository.RepositoryItemComboBox;
				if (m_itemComboBox != null)
				{
					m_itemComboBox.NullText = Resource.IDS_GOTO_ITEM_NULLTEXT;
					m_itemComboBox.Enter += new System.EventHandler(m_itemComboBox_Enter);
					m_itemComboBox.Leave += new System.EventHandler(m_itemComboBox_Leave);
					m_itemComboBox.EditValueChanged += new System.EventHandler(m_itemComboBox_EditValueChanged);
					m_itemComboBox.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(m_itemComboBox_CloseUp);
					m_itemComboBox.KeyDown += new System.Windows.Forms.KeyEventHandler(m_itemComboBox_KeyDown);
					m_itemComboBox.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(m_itemComboBox_ParseEditValue);
				}
			}


			BarButtonItem btnCompareItemSearch = m_commandManager.FindBarItem("ItemEdit.Find") as BarButtonItem;
			if (btnCompareItemSearch != null)
			{
				btnCompareItemSearch.ItemClick += new ItemClickEventHandler(m_btnCompareItemSearch_ItemClick);
			}

			BarEditItem viewSelectorEditItem = m_commandManager.FindBarItem("ItemEdit.ViewSelector") as BarEditItem;
			if (viewSelectorEditItem != null)
			{
				viewSelectorEditItem.EditValueChanged += new System.EventHandler(this.m_viewSelector_EditValueChanged);
			}

			this.UpdateViewSelector(typeof(ItemRevBomControl));
			m_storedWatermarkDelegate = DWFUtils.WatermarkInfoDelegate;

			m_loadComplete = true;

			//// MUST COME AFTER m_loadComplete to pass submitChangesOnBOM logic for tabcontrol
			m_ItemPreviewTabControl.ExplorerDataModel = m_itemDataMgr;

			if (m_pendingItemRevision != null)
			{
				this.SetItemRevision(m_pendingItemRevision);
			}
			
			m_pendingItemRevision = null;

			DevExpress.XtraBars.BarItem item = m_commandManager.FindBarItem("Item.AddRow");
			if (item != null)
			{
				item.PaintStyle = BarItemPaintStyle.CaptionInMenu;
			}
		}

		private void UpdateViewSelector(Type selectionType)
		{
			BarEditItem cbEdit = m_commandManager.FindBarItem("ItemEdit.ViewSelector") as BarEditItem;
			if (cbEdit == null)
				return;

			ViewStyleManager.ViewStyleGroup viewStyleGroup = this.ViewStyleManager.GetGroup(selectionType);

			this.ViewStyleManager.ActiveGroup = viewStyleGroup;
			m_currentActiveGroup = viewStyleGroup;

			RepositoryItemComboBox items = cbEdit.Edit as RepositoryItemComboBox;

			items.Items.Clear();

			cbEdit.EditValue = null;
			if (viewStyleGroup != null)
			{
				foreach (ViewStyleManager.ViewStyleDefinition viewDef in viewStyleGroup.StockStyles)
				{
					items.Items.Add(viewDef);
				}
				foreach (ViewStyleManager.ViewStyleDefinition viewDef in viewStyleGroup.Styles )
				{
					items.Items.Add(viewDef);
				}
				items.Items.Add(Resource.IDS_EDITCREATEFORM_DEFINECUSTOMVIEWS_NAME);

				//select the last used view
				if (TabControl.BomControl.BomTreeViewStyle != null && items.Items.Contains(TabControl.BomControl.BomTreeViewStyle))
				{
					cbEdit.EditValue = TabControl.BomControl.BomTreeViewStyle;
				}
				else
				{
					cbEdit.EditValue =  viewStyleGroup.DefaultStyle;
				}

				items.Enabled = true;
			}
		}

		private void UpdateComparedItemCombox()
		{
			List<string> itemNumberUsedByBOMCompared = FrequentlyComparedItemNumbers.Instance().ItemNumbers;
			m_itemComboBox.BeginUpdate();
			foreach (string itemNumber in itemNumberUsedByBOMCompared)
			{
				if (!m_compareItemNumber.Contains(itemNumber))
				{
					m_itemComboBox.Items.Add(itemNumber);
				}
			}
			m_itemComboBox.EndUpdate();
		}

		private void m_viewSelector_EditValueChanged(object sender, EventArgs e)
		{
			BarEditItem cbEdit = m_commandManager.FindBarItem("ItemEdit.ViewSelector") as BarEditItem ;
			
			if (cbEdit == null)
				return;

			//the user selected one of our views, so turn it on , the change event will fire and init the controls
			ViewStyleManager.ViewStyleDefinition viewStyleDef = cbEdit.EditValue as ViewStyleManager.ViewStyleDefinition;
			if (viewStyleDef != null)
			{
				//when it has definition cast, the editValue is always the last view - Could be different from the view
				//in BomControl because the view can be changed in compare mode
				ViewStyleChangedEventArgs vsChangedEventArgs = new ViewStyleChangedEventArgs();
				vsChangedEventArgs.AddChangedView(viewStyleDef, ChangeViewType.Changed);
				TabControl.BomControl.OnViewStyleChanged(vsChangedEventArgs, viewStyleDef);
			}
			else
			{
				//in this case it will be the "Manage custom view" item
				//this is the only way to get the selected view style group selection type, because TreeBomControl.TreeFilter will be wrong.
				//reset the cbEdit before it. Because in the m_viewSelector_EditValueChanged(s,e) cbEdit.EditValue will be set for the 2. time when TreeBomControl.TreeFilter will be correct.

				if (cbEdit.EditValue is string)
				{
					UpdateViewSelector(typeof(Connectivity.Explorer.Item.ItemRevBomControl));
					ManageCustomViewsForm dlgManageCustomViews = new ManageCustomViewsForm(ExplorerApp.ViewStyleManager.ActiveGroup);
					try
					{
						dlgManageCustomViews.Customizer = TabControl.BomControl.Customizer;
						dlgManageCustomViews.ShowDialog();

						if (dlgManageCustomViews.LastNewStyle != null || dlgManageCustomViews.Dirty)
						{
							if (dlgManageCustomViews.ChangedViewStyles.Count > 0)
							{
								foreach (object key in dlgManageCustomViews.ChangedViewStyles.Keys)
								{
									ViewStyleManager.ViewStyleDefinition changedViewsWithContext = key as ViewStyleManager.ViewStyleDefinition;
									if (changedViewsWithContext != null)
									{
										ViewStyleChangedEventArgs vsChangedEventArgs = new ViewStyleChangedEventArgs();
										vsChangedEventArgs.AddChangedView(changedViewsWithContext, ChangeViewType.Changed);
										string prefix = changedViewsWithContext.ContextName;
										string postFix = "BOMTree";
										string key1 = prefix + postFix;

										//when the name is changed, and not when the view is deleted, LoadCurrentView() or OnViewStyleChanged() method should be performed
										if (dlgManageCustomViews.ChangedViewStyles[key] != null && !dlgManageCustomViews.ChangedViewStyles[key].Equals(ChangeViewType.Deleted))
										{
											if (ExplorerApp.Application.PersistenceObjMgr.KeyExists(key1))
											{
												//remove and copy the new name key - cascade remove will take care of others
												ExplorerApp.Application.PersistenceObjMgr.Remove(key1);
											}
											//copy removed old view to key1 - SizingPacket, SortingPacket, FilteringPacket, and VisiblePropertiesPacket are copyed Automaticly
											GridState.Copy(key1, ExplorerApp.Application.PersistenceObjMgr.Acquire(prefix) as GridState);
											TabControl.BomControl.OnViewStyleChanged(vsChangedEventArgs, changedViewsWithContext);
										}
									}
								}
								if (dlgManageCustomViews.LastNewStyle != null && dlgManageCustomViews.ChangedViewStyles.Contains(dlgManageCustomViews.LastNewStyle))
								{
									if (dlgManageCustomViews.ChangedViewStyles[dlgManageCustomViews.LastNewStyle].Equals(ChangeViewType.Added))
									{
										TabControl.BomControl.OnViewStyleChanged(new ViewStyleChangedEventArgs(dlgManageCustomViews.ChangedViewStyles), dlgManageCustomViews.LastNewStyle);
										UpdateViewSelector(typeof(ItemRevBomControl));
										return;
									}
								}
								UpdateViewSelector(typeof(ItemRevBomControl));
								if (TabControl.BomControl.BomTreeViewStyle != null)
								{
									TabControl.BomControl.OnViewStyleChanged(new ViewStyleChangedEventArgs(dlgManageCustomViews.ChangedViewStyles), TabControl.BomControl.BomTreeViewStyle);
								}
								else
								{
									TabControl.BomControl.OnViewStyleChanged(new ViewStyleChangedEventArgs(dlgManageCustomViews.ChangedViewStyles), null);
								}
							}
						}
					}
					finally
					{
						if (dlgManageCustomViews != null)
						{
							dlgManageCustomViews.Dispose();
						}
					}
				}
			}
		}

		private void m_btnCompareItemSearch_ItemClick(object sender, ItemClickEventArgs e)
		{
			BarEditItem itemEditor = m_commandManager.FindBarItem("ItemEdit.BomCompareEditor") as BarEditItem;
			if (itemEditor == null)
			{
				return;
			}

			AdvancedSearchForm searchForm = new AdvancedSearchForm(true, false);
			searchForm.SetInitialSearchProvider(ExplorerApp.PropertyManager.GetProviderCache(typeof(ItemRevisionExplorerObject)));
			searchForm.SearchResultDblClicked += new AdvancedSearchForm.SearchResultDblClickHandler(OnSearchResultDoubleClicked);
			if (searchForm.ShowDialog() == DialogResult.OK)
			{
				IExplorerObject expObj = (IExplorerObject)searchForm.SelectionSet.Objects[0];
				ItemRevisionExplorerObject irObj = expObj as ItemRevisionExplorerObject;
				if (irObj != null && itemEditor != null)
				{
					List<string> temp = new List<string>(m_compareItemNumber);
					temp.Reverse();
					if (!temp.Contains(irObj.ItemRevision.ItemNumber))
					{
						temp.Add(irObj.ItemRevision.ItemNumber);
					}
					else
					{
						temp.Remove(irObj.ItemRevision.ItemNumber);
						temp.Add(irObj.ItemRevision.ItemNumber);
					}
					temp.Reverse();
					m_compareItemNumber = temp;

					m_itemComboBox.BeginUpdate();
					m_itemComboBox.Items.Clear();

					foreach (string number in m_compareItemNumber)
					{
						m_itemComboBox.Items.Add(number);
						if (m_itemComboBox.Items.Count > FrequentlyComparedItemNumbers.Instance().MaxNumberOfItemNumbers)
						{
							m_itemComboBox.Items.RemoveAt(m_itemComboBox.Items.Count - 1);
						}
						else
						{
							FrequentlyComparedItemNumbers.Instance().AddItemNumber(number);
						}
					}

					UpdateComparedItemCombox();

					m_itemComboBox.EndUpdate();

					itemEditor.EditValue = m_itemComboBox.Items[0];
					m_currentItem = itemEditor.EditValue.ToString();
					m_itemComboBox.Appearance.ForeColor = ThemeState.WindowTextColor;

					PopulateItemEffectiveRevision(irObj.ItemRevision);
					CompareItem();
				}
			}
		}

		private void OnSearchResultDoubleClicked(object sender, IExplorerObject explorerObject)
		{
			// Close the EvAdvancedSearchForm, but in a safe way
			ExplorerDialog dialog = sender as ExplorerDialog;
			if (dialog != null)
			{
				dialog.DialogResult = DialogResult.OK;
				dialog.Close();
			}
		}

		#region Compare Item
		/// <summary>
		/// For comparing, enter the item number in the enabled combo box and use the compare function
		/// it will show an item whose data can be edited - but it is NOT an edit mode object or
		/// associated with any edit mode item dialog (in fact it's a readonly object)
		/// </summary>
		private void AddItem()
		{
			BarEditItem itemEditor = m_commandManager.FindBarItem("ItemEdit.BomCompareEditor") as BarEditItem;
			if (itemEditor == null)
			{
				return;
			}

			m_validateItem = false;

			ItemRevision itemRevision = ResolveNamedObject(m_currentItem);

			if (itemRevision != null && itemEditor != null)
			{

				List<string> temp = new List<string>(m_compareItemNumber);
				temp.Reverse();
				if (!temp.Contains(itemRevision.ItemNumber))
				{
					temp.Add(itemRevision.ItemNumber);
				}
				else
				{
					temp.Remove(itemRevision.ItemNumber);
					temp.Add(itemRevision.ItemNumber);
				}
				temp.Reverse();
				m_compareItemNumber = temp;

				m_itemComboBox.BeginUpdate();
				m_itemComboBox.Items.Clear();

				foreach (string number in m_compareItemNumber)
				{
					m_itemComboBox.Items.Add(number);
					if (m_itemComboBox.Items.Count > FrequentlyComparedItemNumbers.Instance().MaxNumberOfItemNumbers)
					{
						m_itemComboBox.Items.RemoveAt(m_itemComboBox.Items.Count - 1);
					}
					else
					{
						FrequentlyComparedItemNumbers.Instance().AddItemNumber(number);
					}
				}

				UpdateComparedItemCombox();

				m_itemComboBox.EndUpdate();

				itemEditor.EditValue = m_itemComboBox.Items[0];

				PopulateItemEffectiveRevision(itemRevision);
				CompareItem();
			}
			else
			{
				if (itemEditor != null && m_itemComboBox.Items.Count > 0)
				{
					itemEditor.EditValue = m_itemComboBox.Items[0];
					m_currentItem = itemEditor.EditValue.ToString();
				}
			}
		}
        
		void ItemSettingsCache_ShowAllItemVersionsChanged()
		{
			BarEditItem itemEditor = m_commandManager.FindBarItem("ItemEdit.BomCompareEditor") as BarEditItem;
			if (itemEditor == null)
			{
				return;
			}

			m_validateItem = false;

			ItemRevision itemRevision = ResolveNamedObject(m_currentItem);

			if (itemRevision != null && itemEditor != null)
			{
				PopulateItemEffectiveRevision(itemRevision);
			}
		}

		private void m_itemComboBox_Enter(object sender, EventArgs e)
		{
			DevExpress.XtraEditors.ComboBoxEdit comboBox = sender as DevExpress.XtraEditors.ComboBoxEdit;
			if (comboBox != null)
			{
				comboBox.ForeColor = ThemeState.WindowTextColor;
			}
		}

		private void m_itemComboBox_Leave(object sender, EventArgs e)
		{
			BarButtonItem barItem = m_commandManager.FindBarItem("ItemEdit.BomCompare") as BarButtonItem;
			if (barItem == null)
			{
				return;
			}
			if (m_currentItem == null)
			{
				m_itemComboBox.Appearance.ForeColor = ThemeState.GrayTextColor;
			}
			else
			{
				m_itemComboBox.Appearance.ForeColor = ThemeState.WindowTextColor;
			}

			if (this.m_execute)
			{
				m_execute = false;
				if (barItem.Enabled && barItem.Down)
				{
					m_loseFocusTag = true;
				}
				AddItem();
			}
			else
			{
				if (this.m_loseFocusTag)
				{
					if (barItem.Enabled && barItem.Down)
					{
						m_loseFocusTag = !m_loseFocusTag;
					}
					return;
				}
				if (!m_validateItem)
				{
					if (barItem.Enabled && barItem.Down)
					{
						m_loseFocusTag = !m_loseFocusTag;
					}
					AddItem();
				}
			}
		}

		private void m_itemComboBox_EditValueChanged(object sender, EventArgs e)
		{
			DevExpress.XtraEditors.ComboBoxEdit comboBox = sender as DevExpress.XtraEditors.ComboBoxEdit;
			if (comboBox != null)
			{
				m_currentItem = comboBox.EditValue as string;
			}
		}

		private ItemRevision ResolveNamedObject(string objectName)
		{
			try
			{
				if (StringUtils.IsNullOrEmpty(objectName))
				{
					HandleErrors(ErrorType.EmptyItemNumber);
					return null;
				}

				ItemRevision editRev = m_itemDataMgr.GetTargetItemRevision( true );
				if (String.Compare(objectName, editRev.ItemNumber, true) == 0)
				{
					return editRev;
				}

                ItemDataMgr itemDataMgr = m_itemDataMgr;

				if (itemDataMgr == null)
				{
					return null;
				}

				ItemRevision itemRevision = itemDataMgr.GetItemRevision(objectName);

				if (itemRevision == null)
				{
					HandleErrors(ErrorType.NoSuchItemRevision);
					return null;
				}

				return itemRevision;
			}
			catch (Exception ex)
			{
				Library.ShowError(ex);
				return null;
			}
		}

		#endregion

		private void m_itemComboBox_CloseUp(object sender, DevExpress.XtraEditors.Controls.CloseUpEventArgs e)
		{
			if (e.Value != null)
			{
				this.m_execute = true;
				this.m_validateItem = true;
			}
		}

		private void m_itemComboBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				this.m_execute = true;
				this.m_validateItem = true;
			}
		}

		private void m_itemComboBox_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
		{
			string val = e.Value as string;
			if (val != null && val.Length == 0)
			{
				e.Value = null;
			}
		}

		#region Error Handling
		private void HandleErrors(ErrorType errorType)
		{
			switch (errorType)
			{
				case ErrorType.EmptyItemNumber :
					{
						string connMsg = Resource.IDS_ENTER_ITEMNUMBER_FIRST;
						string connCaption = Resource.IDS_INVALID_ITEM_NUMBER_CAPTION;
						Library.ShowError(connMsg, connCaption);
					}
					break;
				case ErrorType.NoSuchItemRevision :
					{
						string connMsg = Resource.IDS_INVALID_ITEMNUMBER;
						string connCaption = Resource.IDS_INVALID_ITEM_NUMBER_CAPTION;
						Library.ShowError(connMsg, connCaption);
					}
					break;
			}
		}
		#endregion

		private enum ErrorType
		{
			EmptyItemNumber = 1,
			NoSuchItemRevision = 2,
		}
		#endregion

		private void PopupMessageBarControl_Click(object sender, EventArgs e)
		{
			Library.ShowMessage(Resource.IDS_PERMISSIONS_CLOAKED_OBJECTS, ExplorerApp.Application.Title,
				ButtonConfiguration.Ok);
		}

		private void CompareItem()
		{
			BarButtonItem barItem = m_commandManager.FindBarItem("ItemEdit.BomCompare") as BarButtonItem;
			if (barItem == null)
			{
				return;
			}
			BarEditItem itemEditor = m_commandManager.FindBarItem("ItemEdit.BomCompareEditor") as BarEditItem;
			if (itemEditor == null)
			{
				return;
			}

			if ( null != m_compareEffectiveRevListBarItem && null != itemEditor && false == m_revisions.ContainsKey( m_compareEffectiveRevListBarItem.EditValue as string ) )
			{
				m_compareEffectiveRevListBarItem.EditValue = m_currentRevision;
			}
            m_currentRevision = m_compareEffectiveRevListBarItem.EditValue.ToString();

			if (!barItem.Enabled || !barItem.Down)
			{
				return;
			}

			ItemRevision rev = null;

			if (m_compareEffectiveRevListBarItem != null && m_revisions.ContainsKey(m_compareEffectiveRevListBarItem.EditValue as string))
			{
				rev = m_revisions[m_compareEffectiveRevListBarItem.EditValue as string];
				if (rev != null)
				{
					try
					{
						m_ItemPreviewTabControl.BomControl.SetCompareToItemRev(rev, this.CompareDate, this.CompareType);
						m_ItemPreviewTabControl.BomDiffNavigator.SetCompareToItemRev(rev);
					}
					catch (Exception vsEx)
					{
						ItemRestrictionUtility.HandleException(vsEx, ItemClientException.ErrorType.CompareItem);
						m_ItemPreviewTabControl.BomControl.SetCompareToItemRev(null, this.CompareDate, this.CompareType);
						m_ItemPreviewTabControl.BomDiffNavigator.SetCompareToItemRev(null);
						m_ItemPreviewTabControl.SetBomDiffNavVisibility(false);
					}
				}
			}
		}

		public override void ShowHelp()
		{
		}

		protected override void XtraCommonDialog_Load(object sender, EventArgs e)
		{
			base.XtraCommonDialog_Load(sender, e);

			m_ItemPreviewTabControl.GeneralControl.PositionSlider();

			Bitmap bitmap32x32 = FrameworkImages.GetImage(FrameworkImages.ImageIds32.Item) as Bitmap;
			this.Icon = System.Drawing.Icon.FromHandle(bitmap32x32.GetHicon());
		}

		public void SuppressDrawing()
		{
			this.SuspendDraw();
			m_ItemPreviewTabControl.SuppressDrawing();
		}

		public void ResumeDrawing( bool invalidate = true )
		{
			m_ItemPreviewTabControl.ResumeDrawing(invalidate);
			this.ResumeDraw();
			
			if (invalidate)
			{
				Invalidate(true);
			}
		}

        #region Nested type: EditCreateFormControlObject

        internal class EditCreateFormControlObject : ActiveControlObject
		{
			private EditCreateForm m_editCreateForm;

			public EditCreateFormControlObject(EditCreateForm editCreateForm)
			{
				m_editCreateForm = editCreateForm;
			}

			public ICustomizer Customizer
			{
				get
				{
					return m_editCreateForm.TabControl.Customizer;
				}
			}

			public Control Control
			{
				get
				{
					return m_editCreateForm;
				}
			}

			public object Tag
			{
				get
				{
					return m_editCreateForm;
				}
			}

			public ExplorerSelectionSet SelectionSet
			{
				get
				{
					ExplorerSelectionContainer container = new ExplorerSelectionContainer();

					// If the visible tab is the where-used tab we want to return the record we are editting
					// unless that is the only selection
					IExplorerControl selectableSelectionControl = m_editCreateForm.TabControl.VisibleControl as IExplorerControl;
					if (selectableSelectionControl == null || selectableSelectionControl.SelectionSet == null || selectableSelectionControl is ItemCoWhereUsedControl)
					{
						// If the user hasn't selected the BOM tab, then set the selection to
						// the item that Edit has on whack.
						ItemRevisionExplorerObject item = m_editCreateForm.m_itemDataMgr.GetTargetItemRevisionExplorerObject();
						container.Add(item, false);

						return container;
					}

					return selectableSelectionControl.SelectionSet;
				}
			}

			public CommandProviderSet CommandProviders
			{
				get
				{
					return m_editCreateForm.TabControl.CommandProviders;
				}
			}
		}

		#endregion

		#region Nested type: ExitCommand

		public class ExitCommand : MenuVisibilityCommand
		{
			public override void OnExecute(ExplorerCommandContext context)
			{
				EditCreateForm form = context.DynamicContext[EditFormContext] as EditCreateForm;
				form.CloseForm();
			}
		}

		#endregion

		#region Nested type: ItemHelpCommand

		public class ItemHelpCommand : HelpCommand
		{
			public ItemHelpCommand()
				: base(ExplorerApp.Application.HelpProductName, "item_rec_menu.htm")
			{}
		}

		#endregion

		#region Nested type: AppHelpCommand

		public class AppHelpCommand : HelpCommand
		{
			public AppHelpCommand()
				: base(ExplorerApp.Application.HelpProductName, "HELPMAP_EXP_ABOUT_VAULT_CP")
			{}
		}

		#endregion
	}
}
