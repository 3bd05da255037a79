using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using Autodesk.DataManagement.Client.Framework.Library;
using Autodesk.DataManagement.Client.Framework.Forms;

using Connectivity.Application.VaultBase;

using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Item;
using Connectivity.Services.Document;
using Connectivity.Services.Item;

using Resource=Connectivity.Explorer.ChangeOrderFW.Properties.Resources;

namespace Connectivity.Explorer.ChangeOrderFW
{
	/// <summary>
	/// control to display "File Associated Items" in a grid.
	/// This tab page will only be visible if there is a file version selected.
	/// </summary>
	public class FileAssociatedItemsControl : TabPageControl, ActiveControlObject, IViewFileHandler, INavigateObjectHandler
	{
		bool m_visible = true;

		public const string SERVICE_NAME = "File Associated Items Grid";

		GridDriver m_gridDriver;
		ExplorerSelectionContainer m_selectionSet = new ExplorerSelectionContainer();

		/// <summary>
		/// Holds the item revisions now in the grid, keyed by item master id, so each item appears
		/// at most once. Application_DataChange checks an updated item against these keys to decide
		/// whether to reload.
		/// </summary>
		Dictionary<long, ItemRevision> m_masterIdToItemRevs = new Dictionary<long, ItemRevision>();
		ComponentMode m_mode;

		bool m_isActived = false;

		FileVersion m_currentFileVersion;

		IContainer components = null;
		PopupMessageBarThemed m_messageBar;
		GridControl m_gridControl;
		GridView m_gridView;

		/// <summary>
		/// default constructor
		/// </summary>
		public FileAssociatedItemsControl()
		{
			// Must run first, because the grid, view and message bar are created here.
			InitializeComponent();

			m_gridDriver = new GridDriver(m_gridControl, SERVICE_NAME);

			m_selectionSet.DefaultType = typeof(ItemRevisionExplorerObject);

			//These two next statement is used by the runtime to hook up various events
			m_gridControl.Tag = m_gridDriver;
			m_gridDriver.SelectionSet = m_selectionSet;

			//disable the menus controlled by the explorer object
			m_gridDriver.EnableExplorerObjectMenus = false;
			// Double click is handled in m_gridView_DoubleClick instead, using the default command
			// of this tab's own context menu.
			m_gridDriver.ExecuteDefaultCommandOnDblClk = false;

			m_gridDriver.EmptyGridMessage = Resource.fileAssocItemsEmptyGridMessage;

			// The message bar stays hidden until a populate fails with code "303".
			m_messageBar.Hide();

			m_gridView.MouseUp += new MouseEventHandler(m_gridView_MouseUp);
			m_gridView.DoubleClick +=new EventHandler(m_gridView_DoubleClick);
		}

		/// <summary>
		/// Defines the component mode: supports preview and full mode.
		/// </summary>
		public ComponentMode Mode
		{
			get
			{
				return m_mode;
			}

			set
			{
				m_mode = value;

				// The docked properties grid follows the selection only in preview mode, and never
				// in the designer.
				m_gridDriver.UpdateDockedPropertiesGrid = (!DesignMode && m_mode == ComponentMode.PREVIEW_MODE);
			}
		}

		#region TabPageControl methods

		/// <summary>
		/// Gets the tab page Title
		/// </summary>
		public override string Label
		{
			get
			{
				return Resource.fileAssociatedItemsTabTitle;
			}
		}

		/// <summary>
		/// Gets the help context for this component
		/// </summary>
		public override string HelpContext
		{
			get
			{
				return string.Empty;
			}
		}

		#endregion

		#region ActiveControlObject members

		/// <summary>
		/// Gets the Control associated with the ActiveControlObject
		/// </summary>
		public Control Control
		{
			get
			{
				return this;
			}
		}

		/// <summary>
		/// Gets the SelectionSet associated with the ActiveControlObject
		/// </summary>
		public ExplorerSelectionSet SelectionSet
		{
			get
			{
				return m_selectionSet;
			}
		}

		/// <summary>
		/// Gets the Customizer object for the Control associated with the ActiveControlObject
		/// </summary>
		public ICustomizer Customizer
		{
			get
			{
				if (m_gridDriver != null)
				{
					return m_gridDriver.Customizer;
				}

				return null;
			}
		}

		/// <summary>
		/// Gets the CommandProviderSet associated with the ActiveControlObject.
		/// </summary>
		public CommandProviderSet CommandProviders
		{
			get
			{
				if (m_gridDriver != null)
				{
					return m_gridDriver.DefaultProviderSet;
				}

				return null;
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Shows the file associated items for the specified file.
		/// </summary>
		/// <param name="fileVersion">FileVersion</param>
		private void Populate(FileVersion fileVersion)
		{ 
			try
			{
				// The map is rebuilt on every populate, so change tracking follows only the latest
				// listing.
				m_masterIdToItemRevs.Clear();

				List<ItemRevisionExplorerObject> newExplorers;

				if (fileVersion != null)
				{
					m_currentFileVersion = fileVersion;

					List<ItemRevision> allRevs = new List<ItemRevision>();

					//get all item revisions associated with this file
					List<ItemRevision> revs = ItemServices.Instance.GetItemRevisionsByFileId(ConnectionManager.Instance.Connection, fileVersion.VersionId);

					//list up all the items with no duplication
					foreach (ItemRevision rev in revs)
					{
						// Linked revisions go into the map before the attachment query runs, so
						// they take precedence over attachments of the same master.
						m_masterIdToItemRevs[rev.MasterId] = rev;
						allRevs.Add(rev);
					}

					//get all items associated with this file, as attachment
					List<ItemRevision> revsAttach = ItemServices.Instance.GetItemRevisionsByAttachmentId(ConnectionManager.Instance.Connection, fileVersion.VersionId);

					//list up all the items with no duplication
					foreach (ItemRevision rev in revsAttach)
					{
						//if it is not in the list of linked items, add it as attachment
						if (!m_masterIdToItemRevs.ContainsKey(rev.MasterId))
						{
							// An item that both links to the file and holds it as an attachment is
							// listed once, as the revision returned by the linked-items query.
							m_masterIdToItemRevs[rev.MasterId] = rev;
							allRevs.Add(rev);
						}
					}

					newExplorers = ItemRevisionExplorerObject.ToExplorer(allRevs);
				}
				else
				{
					// A null file version only empties the grid. m_currentFileVersion keeps its
					// earlier value.
					newExplorers = new List<ItemRevisionExplorerObject>();
				}

				PropertyProvider newProvider = ExplorerApp.PropertyManager.GetProviderCache( typeof(ItemRevisionExplorerObject) );
				// The item revision property provider must be set as context before the objects
				// are added and applied.
				m_gridDriver.SetContext(newProvider, null, true);
				m_gridDriver.AddObjects(newExplorers);
				m_gridDriver.Apply();
			}
			catch (Exception e)
			{
				// Only error code "303" is shown in the tab's own message bar as information.
				// Every other failure goes to the standard error dialog.
				if (ExceptionParser.GetErrorCode(e) == "303")
				{
					//set error message
					m_messageBar.Message = ExceptionParser.GetMessage(e);
					m_messageBar.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.MessageInformation);
					m_messageBar.Show();
				}
				else
				{
					Library.ShowError(e, null);
				}
			}
		}

		/// <summary>
		/// Handler for change events for objects from explorer.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">An explorer ChangeList.</param>
		void Application_DataChange(object sender, DataChangeEventArgs e)
		{
			bool updated = false;

			//loop thru the update list to see if current selected file is get udpated
			//then update this control
			foreach (ExplorerChangeList.UpdateContext updateContext in e.ChangeList.Updates)
			{
				FileVersion updatedFileVersion = null;

				if (updateContext.Object is FileExplorerObject)
				{
					updatedFileVersion = ((Connectivity.Services.Document.File)((FileExplorerObject)updateContext.Object).File).FileVersion;
				}
				else if (updateContext.Object is FileVersionExplorerObject)
				{
					updatedFileVersion = ((FileVersionExplorerObject)updateContext.Object).FileVersion;
				}

				// Comparing master ids means a change to any version of the shown file triggers a
				// reload, not only a change to the displayed version.
				if (updatedFileVersion != null 
					&& m_currentFileVersion != null 
					&& updatedFileVersion.MasterId == m_currentFileVersion.MasterId)
				{
					updated = true;
					break;
				}
				else
				{
					ItemRevision updatedRev = null;
				
					if (updateContext.Object is ItemRevisionExplorerObject)
					{
						updatedRev = ((ItemRevisionExplorerObject)updateContext.Object).ItemRevision;
					}
					else if (updateContext.Object is ItemUIObject)
					{
						ItemRevisionExplorerObject revEx = ((ItemUIObject)updateContext.Object).ItemRevision;
						if (revEx != null)
						{
							updatedRev = revEx.ItemRevision;
						}
					}

					if (updatedRev != null && m_masterIdToItemRevs.ContainsKey(updatedRev.MasterId))
					{
						updated = true;
						break;
					}
				}
			}
			
			if (updated && m_currentFileVersion != null)
			{
				// The reload goes through ViewFile, which hides any message bar. It takes the
				// version from the file object again instead of reusing m_currentFileVersion
				// directly.
				ViewFile(new FileExplorerObject(m_currentFileVersion.File));
			}
		}

		#endregion

		#region Grid specific code

		/// <summary>
		/// Event handler for grid double click
		/// </summary>
		/// <param name="sender">grid view object</param>
		/// <param name="e">EventArgs</param>
		void m_gridView_DoubleClick(object sender, EventArgs e)
		{
			// DoubleClick gives plain EventArgs. Only double clicks that arrive as MouseEventArgs
			// with the left button run the default command.
			MouseEventArgs me = e as MouseEventArgs;

			if (me == null)
				return;

			if (me.Button != MouseButtons.Left)
				return;

			Point p = new Point(me.X, me.Y);
			GridHitInfo info = m_gridView.CalcHitInfo(p);

			if (info.InRow == false)
				return;

			// Negative row handles are not data rows, so they do not run the default command.
			if (info.RowHandle >= 0 && info.RowHandle != GridControl.InvalidRowHandle )
			{

				using (ExplorerContextMenu contextMenu = CommandManager.CreateContextMenu(this, ExplorerApp.Application.CommandConfiguration, "CO.FileAssociatedItemsContextMenu" ) )
				{
					try
					{
						// The control is registered as active only while the default command runs,
						// so the command resolves against this grid's selection. The finally block
						// unregisters it even if the command throws or the method returns early.
						ExplorerApp.Application.ActiveControlManager.AddControl( this );

						//if no default command, return
						ExplorerCommand cmd = contextMenu.GetDefaultCommand();
						if (cmd != null)
						{
							cmd.Execute();
						}

						return;
					}
					finally
					{
						ExplorerApp.Application.ActiveControlManager.RemoveControl( this );
					}
				}
			}
		}

		/// <summary>
		/// Event handler for grid mouse Up event which is used to show the context menu on the current selected item.
		/// This is used, because mousedown event usually does not push any selection even existed.
		/// </summary>
		/// <param name="sender">grid view object</param>
		/// <param name="e">MouseEventArgs</param>
		void m_gridView_MouseUp(object sender, MouseEventArgs e)
		{
			Point p = new Point(e.X, e.Y);
			GridHitInfo info = m_gridView.CalcHitInfo(p);

			if (e.Button == MouseButtons.Right && info.InRow == true)
			{
				m_gridControl.Focus();

				//select the row
				m_gridView.SelectRow(info.RowHandle);

				ItemRevisionExplorerObject ex = m_gridDriver.GetRowExplorerObject(info.RowHandle) as ItemRevisionExplorerObject;

				if (ex != null)
				{
					using (ExplorerContextMenu contextMenu = CommandManager.CreateContextMenu(this, ExplorerApp.Application.CommandConfiguration, "CO.FileAssociatedItemsContextMenu" ) )
					{
						//add this object to the active object previous to the popup
						//so the commands will enable failry
						ExplorerApp.Application.ActiveControlManager.AddControl( this );
						contextMenu.CloseUp += new EventHandler(OnContextMenuCloseUp);

						//show the popup at the cursor position
						contextMenu.ShowPopup(Cursor.Position, m_selectionSet,ex);
					}
				}
			}
		}

		/// <summary>
		/// Event handler for the context menu close up 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void OnContextMenuCloseUp(object sender, EventArgs e)
		{
			ExplorerApp.Application.ActiveControlManager.RemoveControl(this);
		}

		#endregion

		#region IViewFileHandler members

		/// <summary>
		/// Shows the item references for the specified file.
		/// </summary>
		/// <param name="explorerObj">IExplorerObject</param>
		public void  ViewFile(IExplorerObject explorerObj)
		{
			// Clears any message left by the previous populate before reloading.
			if (m_messageBar.Visible)
				m_messageBar.Hide();

			FileVersion fileVersion = GetFileVersion(explorerObj);

			Populate(fileVersion);
		}

		/// <summary>
		/// Activates this instance.
		/// </summary>
		public void Activate()
		{
			//Hook up to the files properties event.
			if ( !m_isActived )
			{
				ExplorerApp.Application.DataChange += new EventHandler<DataChangeEventArgs>(Application_DataChange);
				m_isActived = true;
			}
		}

		/// <summary>
		/// Deactivates this instance.
		/// </summary>
		public void Deactivate()
		{
			//unhook up to the files properties event.
			ExplorerApp.Application.DataChange -= new EventHandler<DataChangeEventArgs>(Application_DataChange);
			m_gridDriver.ClearObjects();

			// Clearing the file and the item keys stops any later change event from refreshing for
			// the file shown before deactivation.
			m_isActived = false;
			m_currentFileVersion = null;
			m_masterIdToItemRevs.Clear();
		}

		/// <summary>
		/// Check if this item type is enabled for both file version and item to be viewable and also if it has any linked item
		/// or attached item as well
		/// </summary>
		/// <param name="explorerObj">IExplorerObject</param>
		/// <returns></returns>
		bool IViewFileHandler.Visible(IExplorerObject explorerObj)
		{
			// When item enablement is on, the tab is always shown and no server call is made.
			// Otherwise it is shown only if the file has linked or attached items, and any failure
			// while asking hides it. If no file version can be taken from the object, the previous
			// answer is returned.
			if (ItemCOUIEnablementCache.Instance.ItemEnabled)
			{
				m_visible = true;
			}
			else
			{
				FileVersion fileVersion = GetFileVersion(explorerObj);

				if (fileVersion != null)
				{
					try
					{
						//get all item revisions associated with this file
						List<ItemRevision> revs = ItemServices.Instance.GetItemRevisionsByFileId(ConnectionManager.Instance.Connection, fileVersion.VersionId);

						if (revs != null && revs.Count > 0)
						{
							m_visible = true;
						}
						else
						{
							//get all items associated with this file, as attachment
							List<ItemRevision> revsAttach = ItemServices.Instance.GetItemRevisionsByAttachmentId(ConnectionManager.Instance.Connection, fileVersion.VersionId);

							if (revsAttach != null && revsAttach.Count > 0)
							{
								m_visible = true;
							}
							else
							{
								m_visible = false;
							}
						}
					}
					catch
					{
						m_visible = false;
					}
				}
			}

			return m_visible;
		}

		/// <summary>
		/// Gets the file version associated with the explorer obj
		/// </summary>
		/// <param name="explorerObj"></param>
		/// <returns></returns>
		private static FileVersion GetFileVersion(IExplorerObject explorerObj)
		{
			// Any other object type, or null, gives null, which Populate shows as an empty grid.
			FileVersion fileVersion = null;

			if (explorerObj is FileExplorerObject)
			{
				fileVersion = ((Connectivity.Services.Document.File)((FileExplorerObject)explorerObj).File).FileVersion;
			}
			else if (explorerObj is FileVersionExplorerObject)
			{
				fileVersion = ((FileVersionExplorerObject)explorerObj).FileVersion;
			}
			return fileVersion;
		}

		#endregion

		#region INavigateObjectHandler members

		/// <summary>
		/// Navigates the object.
		/// </summary>
		/// <param name="explorerObj">explorerObj IExplorerObject</param>
		public void NavigateObject(IExplorerObject explorerObj)
		{
			if (explorerObj == null)
				return;

			m_gridDriver.SetSelection(explorerObj, null);
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FileAssociatedItemsControl));
			m_messageBar = new PopupMessageBarThemed();
			m_gridControl = new GridControl();
			m_gridView = new GridView();
			((ISupportInitialize)m_gridControl).BeginInit();
			((ISupportInitialize)m_gridView).BeginInit();
			SuspendLayout();
			// 
			// m_messageBar
			// 
			m_messageBar.AllowCloseButton = true;
			resources.ApplyResources(m_messageBar, "m_messageBar");
			m_messageBar.Image = null;
			m_messageBar.Message = "message goes here...";
			m_messageBar.Name = "m_messageBar";
			m_messageBar.ResizeParent = false;
			m_messageBar.ToolTip = null;
			// 
			// m_gridControl
			// 
			resources.ApplyResources(m_gridControl, "m_gridControl");
			m_gridControl.MainView = m_gridView;
			m_gridControl.Name = "m_gridControl";
			m_gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { m_gridView });
			// 
			// m_gridView
			// 
			m_gridView.GridControl = m_gridControl;
			m_gridView.Name = "m_gridView";
			m_gridView.OptionsNavigation.UseTabKey = false;
			m_gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			m_gridView.OptionsSelection.MultiSelect = true;
			m_gridView.OptionsView.ShowGroupPanel = false;
			// 
			// FileAssociatedItemsControl
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(m_gridControl);
			Controls.Add(m_messageBar);
			Name = "FileAssociatedItemsControl";
			((ISupportInitialize)m_gridControl).EndInit();
			((ISupportInitialize)m_gridView).EndInit();
			ResumeLayout(false);
		}

		#endregion

	}
}
