/*
 * Shows the files linked to an item revision in a DevExpress grid, and lets the user change or
 * remove those links, copy a file to the clipboard and paste onto the item. Populate asks the item
 * data manager for the target revision. It gathers the attachment, embedded and assembly
 * associations, fetches their file versions in batches, and hands the visible rows to a
 * GridDriver; the driver then pulls column values through the nested provider, which routes each
 * property to the association provider or the file-version provider. SetFileLinkType and
 * DeleteFileAssociation change the grid and the data manager, mark the control dirty and raise
 * FileAssociationChangedEvent. Application-wide data changes are watched so that rows for edited
 * files are swapped for their newer versions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Autodesk.DataManagement.Client.Framework;
using static Autodesk.DataManagement.Client.Framework.Forms.Library;

using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Foundation.Shared;
using Connectivity.Request.Foundation;
using Connectivity.Request.Runtime;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Common.Windows;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using SWF = System.Windows.Forms;
using ExplorerFramework = Connectivity.Explorer.Framework;


namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// User control for displaying the files associated with an ItemRevision
    /// </summary>
    public class ItemAssocFilesControl : SWF.UserControl, ActiveControlObject, ICopyProvider, ICommandPlugin, IPasteProvider
    {
        #region Members...

        /// <summary>
        /// Name of the grid
        /// </summary>
        public const string SERVICE_NAME = "Item AssocFile Grid";

        /// <summary>
        /// Selection set shared by the grid driver (wired in the grid's Load handler), the context
        /// menus and the copy command; Populate clears it first.
        /// </summary>
        private ExplorerFramework.ExplorerSelectionContainer m_selectionSet = new ExplorerFramework.ExplorerSelectionContainer();
        /// <summary>
        /// Cloaked associations that Populate found, kept out of the grid but still exposed through
        /// CloakedCompFileList and demoted by SetFileLinkType like visible rows.
        /// </summary>
        private List<FileAssociation> m_cloakedCompFiles = new List<FileAssociation>();
        private DevExpress.XtraGrid.GridControl m_itemAssocFilesGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView m_itemAssocFilesGridView;
        private IContainer components;
        /// <summary>
        /// Hit information from the most recent mouse-up on the grid view, used to decide between
        /// the row menu and the background menu.
        /// </summary>
        DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo m_gridHitInfo;

        /// <summary>
        /// The mode of the component
        /// </summary>
        private ComponentMode m_mode;

        /// <summary>
        /// Source of the target item revision; every lookup here passes the "GeneralControl" key.
        /// It must be set through ExplorerDataModel before Populate, SetFileLinkType,
        /// DeleteFileAssociation or PasteHandler run.
        /// </summary>
        private ItemDataMgr m_itemDataMgr;
        /// <summary>
        /// Set to true after a link type change or a delete; only the host clears it, through
        /// IsDirty.
        /// </summary>
        private bool m_blnDirty = false;
        /// <summary>
        /// Set by Populate when any attachment, embedded or assembly association is cloaked; only
        /// Repopulate resets it, so plain Populate calls can only turn it on.
        /// </summary>
        private bool m_fileCloaked = false;

        /// <summary>
        /// The command providers for this control
        /// </summary>
        protected ExplorerFramework.CommandProviderSet m_commandProviders;

        /// <summary>
        /// GridDriver instance for the data grid
        /// </summary>
        private ExplorerFramework.GridDriver m_itemAssocFileGridDriver;

        /// <summary>
        /// Preference key stored under the SERVICE_NAME section; read and written by
        /// ShowNonPrimaryFileLinks.
        /// </summary>
        private const string SHOW_NON_PRIMARY_FILE_LINKS_VALUE_PREFERENCE = "ShowNonPrimaryFileLinks";

        /// <summary>
        /// Key under which the current ComponentMode is placed in the DynamicCommandContext given
        /// to both context menus.
        /// </summary>
        public const string ComponentModeProperty = "ComponentMode";

        /// <summary>
        /// Key under which the clicked row's ComponentUniqueId is placed in the row context menu's
        /// command context.
        /// </summary>
        public const string ComponentUniqueIdProperty = "ComponentUniqueId";

        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
        /// <summary>
        /// Message bar in the second row of the layout panel, under the grid; it shows how many
        /// non-primary links Populate hid and offers a button to show them.
        /// </summary>
        private Connectivity.Common.PopupMessageBarThemed m_popupMessageBar;

        #endregion


        #region Constructor & Destructor...

        /// <summary>
        /// Builds the designer controls first, because the grid driver, drop handler and mouse
        /// hooks all need m_itemAssocFilesGrid and its view to exist.
        /// </summary>
        public ItemAssocFilesControl()
        {
            InitializeComponent();
            m_itemAssocFileGridDriver = new ExplorerFramework.GridDriver(m_itemAssocFilesGrid, ItemAssocFilesControl.SERVICE_NAME);
            
            // Populate turns docked property updates off, and this handler restores them from the
            // mode once the driver reports that population finished.
            m_itemAssocFileGridDriver.PopulateComplete += new EventHandler(itemAssocFileGridDriver_PopulateComplete);

            // Right-button mouse-down is swallowed and the context menu is raised on mouse-up
            // instead.
            m_itemAssocFilesGridView.MouseDown += new SWF.MouseEventHandler(m_itemAssocFilesGridView_MouseDown);
            m_itemAssocFilesGridView.MouseUp += new SWF.MouseEventHandler(this.OnGridMouseUp);
            
            // Drop handler gets this control so that dropped files can be turned into associations
            // on the current item.
            ItemAssocDropHandler handler = new ItemAssocDropHandler(this);
            m_itemAssocFileGridDriver.EnableDragDrop(null, handler);
            
            // Skipped in the designer, so a design surface never registers the control with the
            // application or subscribes to its data-change event.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                ExplorerFramework.ExplorerApp.Application.ActiveControlManager.AddControl(this);
                ExplorerFramework.ExplorerApp.Application.DataChange += new EventHandler<DataChangeEventArgs>(Application_DataChange);
            }
        }

        /// <summary>
        /// The active-control registration is removed on both the dispose and the finalizer paths.
        /// The DataChange handler is only detached when disposing; an application-level event that
        /// kept the handler would keep this control reachable.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            ExplorerFramework.ExplorerApp.Application.ActiveControlManager.RemoveControl(this);
            if (disposing)
            {
                ExplorerFramework.ExplorerApp.Application.DataChange -= Application_DataChange;
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion


        #region Public Properties and Methods...

        /// <summary>
        /// DataModel for the control... This needs to be set by the host component.
        /// </summary>
        public IExplorerDataModel ExplorerDataModel
        {
            // Setter casts directly, so any model that is not an ItemDataMgr throws
            // InvalidCastException when assigned.
            get { return (IExplorerDataModel)this.m_itemDataMgr; }
            set { this.m_itemDataMgr = (ItemDataMgr)value; }
        }

        /// <summary>
        /// Mode of the current component
        /// UI representation should change based on this value.. read only for this control..
        /// </summary>
        public ComponentMode Mode
        {
            get { return m_mode; }
            set
            {
                m_mode = value;
                // The docked properties grid follows this grid's selection only in preview mode.
                m_itemAssocFileGridDriver.UpdateDockedPropertiesGrid = (m_mode == ComponentMode.PREVIEW_MODE);

                if (m_mode.IsEditOrNewMode())
                {
                    // In edit or new mode an empty grid shows the drag-and-drop hint; otherwise it
                    // shows nothing.
                    m_itemAssocFileGridDriver.EmptyGridMessage = Resource.IDS_DRAG_AND_DROP_MSG;
                }
                else
                {
                    m_itemAssocFileGridDriver.EmptyGridMessage = "";
                }
            }
        }

        public DevExpress.XtraGrid.Views.Grid.GridView View
        {
            get
            {
                return m_itemAssocFilesGridView;
            }
        }

        public bool ShowNonPrimaryFileLinks
        {
            get
            {
                // Defaults to true when no preference is stored, so non-primary links are shown
                // unless the user turned them off.
                return ApplicationPreferences.Get(ItemAssocFilesControl.SERVICE_NAME,
                    SHOW_NON_PRIMARY_FILE_LINKS_VALUE_PREFERENCE,
                    true);
            }
            set
            {
                // set the value
                ApplicationPreferences.Set(ItemAssocFilesControl.SERVICE_NAME, SHOW_NON_PRIMARY_FILE_LINKS_VALUE_PREFERENCE, value);

                // refresh the grid
                Populate();
            }
        }
        /// <summary>
        /// Gets the Files List
        /// </summary>
        public void Repopulate()
        {
            // Clears the cloaked flag before rebuilding so that it reflects only the associations
            // found by this populate.
            m_fileCloaked = false;
            // Populates only when the data manager reports a positive item iteration id; with 0 or
            // less the grid is left as it is.
            if (m_itemDataMgr.GetCorrectItemIterationId("GeneralControl") > 0)
                this.Populate();
        }
        public List<FileAssociationExplorerObject> FileList
        {
            get
            {
                // Builds a new list on each call, so callers get a snapshot of the driver's
                // current rows and not a live view.
                List<FileAssociationExplorerObject> files = new List<FileAssociationExplorerObject>();
                foreach (FileAssociationExplorerObject item in m_itemAssocFileGridDriver.GetObjects())
                {
                    files.Add(item);
                }
                return files;
            }
        }
        public List<FileAssociation> CloakedCompFileList
        {
            get
            {
                // Returns the live list, so callers that change it also change the entries
                // SetFileLinkType will later demote.
                return this.m_cloakedCompFiles;
            }
        }
        public bool IsDirty
        {
            get { return m_blnDirty; }
            set { m_blnDirty = value; }
        }
        public bool FileCloaked()
        {
            return this.m_fileCloaked;
        }
        #endregion

        #region Mouse events
        /// <summary>
        /// Keeps the grid current when files are edited elsewhere. Grid rows are indexed by file
        /// master id, and updates for either a file or a file version are matched against that
        /// index. Each hit is recorded under the row's current version iteration id; those ids are
        /// fetched in one call and each returned version replaces its row. Example: a row for
        /// master 10 at iteration 42 and an update for file 10 give changed[42]; version 42 is
        /// fetched and a new row object wraps the same FileAssociation.
        /// </summary>
        private void Application_DataChange(object sender, DataChangeEventArgs e)
        {
            Dictionary<long, FileAssociationExplorerObject> associations = new Dictionary<long, FileAssociationExplorerObject>();
            Dictionary<long, FileAssociationExplorerObject> changed = new Dictionary<long, FileAssociationExplorerObject>();
            foreach (FileAssociationExplorerObject assoc in m_itemAssocFileGridDriver.GetObjects())
            {
                // If two rows share a master id, only the last one seen is matched by later
                // updates.
                associations[assoc.FileVersion.EntityMasterId] = assoc;
            }


            bool changes = false;
            // look for changes...
            foreach (ExplorerChangeList.UpdateContext update in e.ChangeList.Updates)
            {
                FileExplorerObject updeo = update.Object as FileExplorerObject;
                FileVersionExplorerObject updfveo = update.Object as FileVersionExplorerObject;

                // Updates of any other object type leave modifiedFile null and are skipped.
                File modifiedFile = null;
                if (updeo != null)
                {
                    modifiedFile = updeo.File;
                }
                else if (updfveo != null)
                {
                    modifiedFile = updfveo.FileVersion.File;
                }

                // if one of them is one of the associated files...update it's properties...
                if (modifiedFile != null && associations.ContainsKey(modifiedFile.EntityMasterId))
                {
                    FileAssociationExplorerObject feo = associations[modifiedFile.EntityMasterId];
                    // add it's FileVersion EntityIterationId to its FileAssociationExplorerObject value
                    // later on will pass that along to DocServices to figure out the correct file version to return.
                    changed[feo.FileVersion.EntityIterationId] = feo;
                }
            }
            // if we found some changes....
            if (changed.Count > 0)
            {
                // Get the latest versions for the changed files
                List<FileVersion> changedFileVersions = DocServices.Instance.GetFileVersionsByIDs(
                    ConnectionManager.Instance.Connection, changed.Keys.ToArray());

                // Each returned version is looked up by its iteration id, the same key used to
                // fill changed.
                foreach (FileVersion fileVersion in changedFileVersions)
                {                  
                    // find the original assocation that we want to replace...
                    FileAssociationExplorerObject fileOld = changed[fileVersion.EntityIterationId];
                    // create a new association...
                    FileAssociationExplorerObject fileNew = new FileAssociationExplorerObject( fileOld.FileAssociation, new FileVersionExplorerObject(fileVersion));
                   
                    // replace it..
                    m_itemAssocFileGridDriver.ReplaceObject(fileOld, fileNew, false);
                    // Rows are replaced with the apply step deferred, so the grid is refreshed
                    // once after all replacements.
                    changes = true;
                }
            }

            // if changes..the apply them..
            if (changes == true)
            {
                m_itemAssocFileGridDriver.Apply();
            }
        }
        private void m_itemAssocFilesGridView_MouseDown(object sender, SWF.MouseEventArgs e)
        {
            // RMICCORE-7851 - Block a native right-click on a grid when there are selections.
            // Right click menu must be unblocked otherwise table will be locked while the menu is up.
            // note: this is replacement to DevExpress Range.BlockGridAutoRightClickRows attribute
            // (which does not work with ItemAssocFilesControl since it does not use Data<> class
            if (e.Button == SWF.MouseButtons.Right)
            {
                // Marking the DevExpress mouse arguments handled stops the view's own right-click
                // processing; OnGridMouseUp shows the menu afterwards.
                DXMouseEventArgs devexMouseArgs = DXMouseEventArgs.GetMouseArgs(e);
                devexMouseArgs.Handled = true;
            }
        }

        /// <summary>
        /// Opens one of two context menus on right-button release. On a row, the row menu acts on
        /// the selection, or only on the clicked row when that row lies outside the selection.
        /// Elsewhere in the grid, the background menu targets the item revision itself.
        /// </summary>
        private void OnGridMouseUp(object sender, SWF.MouseEventArgs e)
        {
            Point point = new Point(e.X, e.Y);
            // Hit info is recalculated for every button, though only the right button uses it.
            m_gridHitInfo = m_itemAssocFilesGridView.CalcHitInfo(point);
            if (e.Button == MouseButtons.Right)
            {
                // if we right clicked inside the a row...
                if (m_gridHitInfo.InRow)
                {
                    // Focus goes to the grid before the menu opens, so the commands run against
                    // this control's selection.
                    m_itemAssocFilesGrid.Focus();

                    FileAssociationExplorerObject rowItem = m_itemAssocFileGridDriver.GetRowExplorerObject(m_gridHitInfo.RowHandle) as FileAssociationExplorerObject;
                    IList selection = m_itemAssocFileGridDriver.GetSelectedObjects();

                    if ((selection != null) && (rowItem != null) && (!selection.Contains(rowItem)))
                    {
                        // When the clicked row is not part of the current selection, the menu acts
                        // on that row alone through an override.
                        m_itemAssocFileGridDriver.SetOverrideSelection(m_gridHitInfo.RowHandle);
                    }
                    else
                    {
                        // Otherwise int.MinValue is passed in place of a row handle, so the menu
                        // works on the existing selection.
                        m_itemAssocFileGridDriver.SetOverrideSelection(int.MinValue);
                    }
                    using (ExplorerContextMenu sharedMenu = CommandManager.CreateContextMenu(this,
                                    ExplorerApp.Application.CommandConfiguration, "Item.AssociatedFileContextMenu"))
                    {
                        // Closing the menu resets the override selection that was set above.
                        sharedMenu.CloseUp += new EventHandler(menu_CloseUp);
                        DynamicCommandContext context = new DynamicCommandContext();
                        context.Add(ItemAssocFilesControl.ComponentModeProperty, m_mode);
                        // Row commands receive the clicked association's component id along with
                        // the mode.
                        context.Add(ItemAssocFilesControl.ComponentUniqueIdProperty, rowItem.FileAssociation.ComponentUniqueId);

                        sharedMenu.ShowPopup(Cursor.Position, m_selectionSet, rowItem, context);
                    }
                }
                else
                {
                    using (ExplorerContextMenu backgroundMenu = CommandManager.CreateContextMenu(this,
                        ExplorerApp.Application.CommandConfiguration, "Item.AssociatedFileBackgroundContextMenu"))
                    {
                        DynamicCommandContext context = new DynamicCommandContext();
                        context.Add(ItemAssocFilesControl.ComponentModeProperty, m_mode);
                        // The background menu also receives the driver's customizer, under the
                        // "CustomizerProperty" key.
                        context.Add("CustomizerProperty", m_itemAssocFileGridDriver.Customizer);

                        // The item revision becomes the menu's target object, so background
                        // commands act on the item and not on a file.
                        ItemRevisionExplorerObject currentItemRevisionObj =
                            m_itemDataMgr.GetCorrectTargetItemRevisionExplorerObject("GeneralControl");

                        backgroundMenu.ShowPopup(Cursor.Position, m_selectionSet, currentItemRevisionObj, context);
                    }
                }
            }
        }
        private void menu_CloseUp(object sender, System.EventArgs e)
        {
            m_itemAssocFileGridDriver.ResetOverrideSelection();
        }
        #endregion

        private void itemAssocFileGridDriver_PopulateComplete(object sender, System.EventArgs e)
        {
            // BeginInvoke needs a window handle, so nothing happens if the control has not been
            // created yet.
            if (!this.IsHandleCreated) return;

            // Posted to the UI thread, so the flag is set outside the driver's populate
            // notification and after Populate forced it to false.
            this.BeginInvoke((MethodInvoker)(() =>
            {
                m_itemAssocFileGridDriver.UpdateDockedPropertiesGrid = m_mode == ComponentMode.PREVIEW_MODE;
            }));
        }

        private void m_itemAssocFilesGrid_Load(object sender, EventArgs e)
        {
            // In the designer the driver is not configured and no handlers are attached.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return;

            // set the grid's tag to be the driver.  This is used to find the driver during copy-paste
            m_itemAssocFilesGrid.Tag = m_itemAssocFileGridDriver;

            // Grid selections flow into the shared selection set used by menus and Copy.
            m_itemAssocFileGridDriver.SelectionSet = m_selectionSet;
            // Object menus and double-click default commands from the driver are turned off; this
            // control supplies its own context menus in OnGridMouseUp.
            m_itemAssocFileGridDriver.EnableExplorerObjectMenus = false;
            m_itemAssocFileGridDriver.ExecuteDefaultCommandOnDblClk = false;
            // disable drag-drop reordering of documents within the Associated Files grid (RMICCORE-7218)
            m_itemAssocFileGridDriver.Customizer.DefaultCapabilities = ExplorerFramework.Capability.DragDropRowMetaphore |
                                                                   ExplorerFramework.Capability.Prevent_GridMoveDrag |
                                                                   ExplorerFramework.Capability.NoCopyCP;

            // The bar's button turns non-primary links back on.
            this.m_popupMessageBar.ButtonClick += new EventHandler(m_popupMessageBar_Click);
            this.m_popupMessageBar.DefaultStateBackColor = SystemColors.InactiveCaption;
            this.m_popupMessageBar.DefaultStateForeColor = SystemColors.InactiveCaptionText;

        }

        private void m_popupMessageBar_Click(object sender, EventArgs e)
        {
            // Setting the preference also calls Populate, and with every non-cloaked link then
            // visible the hidden count is zero and the bar is hidden.
            this.ShowNonPrimaryFileLinks = true;
        }

        /// <summary>
        /// Sets the type of link a file has with this item
        /// </summary>
        /// <param name="newFileLink">the file and new file link mode to set for this file.</param>
        public void SetFileLinkType(FileAssociation newFileLink)
        {
            // Rows are copied into a separate list before the loop, which then calls UpdateObject
            // on the driver for each row.
            List<FileAssociationExplorerObject> objList = new List<FileAssociationExplorerObject>();
            foreach (FileAssociationExplorerObject item in m_itemAssocFileGridDriver.GetObjects())
            {
                objList.Add(item);
            }

            // This is the same list object as m_cloakedCompFiles, so the demotions below change
            // the stored cloaked associations.
            List<FileAssociation> newCloakedCompFileList = this.CloakedCompFileList;
            foreach (FileAssociationExplorerObject item in objList)
            {
                // Only attachment and embedded links take part; assembly rows keep their link
                // type.
                if (item.FileAssociation.Type.Equals(FileAssociation.AssociationType.Attachment) ||
                    item.FileAssociation.Type.Equals(FileAssociation.AssociationType.Embedded))
                {
                    // if they are making someone else the primary, make sure this is either single secondary or configuration specific secondary
                    if (newFileLink.FileLinkType == ItemFileLinkType.Primary ||
                        newFileLink.FileLinkType == ItemFileLinkType.Standard)
                    {
                        // Making a file Primary or Standard demotes the existing Primary to
                        // Secondary and Standard to ConfigurationSpecific. Example: rows A Primary
                        // and B Secondary, with B set to Primary: A becomes Secondary, then B
                        // matches and becomes Primary.
                        if (item.FileAssociation.FileLinkType == ItemFileLinkType.Primary)
                        {
                            item.FileAssociation.FileLinkType = ItemFileLinkType.Secondary;
                        }
                        else if (item.FileAssociation.FileLinkType == ItemFileLinkType.Standard)
                        {
                            item.FileAssociation.FileLinkType = ItemFileLinkType.ConfigurationSpecific;
                        }
                    }
                    
                    // Matching runs after demotion, so the target file ends with the requested
                    // type even if the step above demoted it.
                    if (item.FileAssociation.FileIterationID.Equals(newFileLink.FileIterationID))
                    {
                        item.FileAssociation.FileLinkType = newFileLink.FileLinkType;
                    }
                    
                    m_itemAssocFileGridDriver.UpdateObject(item);
                }
            }

            // Cloaked associations only get the demotion; none of them is matched against the
            // target file.
            foreach (FileAssociation item in newCloakedCompFileList)
            {
                if (item.Type.Equals(FileAssociation.AssociationType.Attachment) ||
                    item.Type.Equals(FileAssociation.AssociationType.Embedded))
                {
                    // if they are making someone else the primary, make sure this is either single secondary or configuration specific secondary
                    if (newFileLink.FileLinkType == ItemFileLinkType.Primary ||
                        newFileLink.FileLinkType == ItemFileLinkType.Standard)
                    {
                        if (item.FileLinkType == ItemFileLinkType.Primary)
                        {
                            item.FileLinkType = ItemFileLinkType.Secondary;
                        }
                        else if (item.FileLinkType == ItemFileLinkType.Standard)
                        {
                            item.FileLinkType = ItemFileLinkType.ConfigurationSpecific;
                        }
                    }
                }
            }

            // The changed associations are written back to the target revision, then the grid is
            // rebuilt from it, marked dirty, and listeners are told.
            ItemRevision itemRev = m_itemDataMgr.GetCorrectTargetItemRevision("GeneralControl", true);
            m_itemDataMgr.UpdateFileAssociations(itemRev, true, false);
            Populate();
            m_blnDirty = true;

            if (FileAssociationChangedEvent != null)
                FileAssociationChangedEvent(this, new EventArgs());
        }

        /// <summary>
        /// Deletes a file association from an item
        /// </summary>
        /// <param name="delFileLink">the file to delete from the item</param>
        public void DeleteFileAssociation(FileAssociation delFileLink)
        {
            // Rows are copied out before searching so that the driver's collection can be changed
            // in the loop.
            List<FileAssociationExplorerObject> objList = new List<FileAssociationExplorerObject>();
            foreach (FileAssociationExplorerObject item in m_itemAssocFileGridDriver.GetObjects())
            {
                objList.Add(item);
            }

            foreach (FileAssociationExplorerObject item in objList)
            {
                // A row must match on both the file iteration id and the link type; only the first
                // match is removed.
                if (item.FileAssociation.FileIterationID.Equals(delFileLink.FileIterationID) &&
                    item.FileAssociation.FileLinkType == delFileLink.FileLinkType)
                {
                    m_itemAssocFileGridDriver.DeleteObject(item);
                    break;
                }
            }

            // Removal from the revision happens even if no grid row matched; Apply then refreshes
            // the grid.
            ItemRevision itemRev = m_itemDataMgr.GetCorrectTargetItemRevision("GeneralControl", true);
            m_itemDataMgr.RemoveFileAssociation(itemRev, delFileLink);
            m_itemAssocFileGridDriver.Apply();
            m_blnDirty = true;

            if (FileAssociationChangedEvent != null)
                FileAssociationChangedEvent(this, new EventArgs());
        }

        /// <summary>
        /// Populates the grid with associated files
        /// </summary>
        public void Populate()
        {
            // Rebuilds the grid from the target item revision. Attachment and embedded links are
            // split into visible and hidden rows by the ShowNonPrimaryFileLinks preference;
            // cloaked ones go to the cloaked list instead. Assembly links are added afterwards.
            // The first visible Primary or Standard row is selected, and the message bar reports
            // how many rows were hidden.
            try
            {
                // Clearing the selection first keeps menus and Copy from acting on rows that may
                // no longer exist.
                m_selectionSet.Clear();

                List<FileAssociationExplorerObject> visibleFiles = new List<FileAssociationExplorerObject>();
                List<FileAssociationExplorerObject> hiddenFiles = new List<FileAssociationExplorerObject>();

                // Stays null if no visible Primary or Standard link is found, in which case
                // SetSelection is passed null.
                FileAssociationExplorerObject primaryFile = null;

                // add attachments...
                try
                {
                    // pulling in the latest values for the file associations
                    // A file association has some context(ie primary/standard/single)
                    // that it can display... we have to provide the associated ar
                    ItemRevision itemRev = m_itemDataMgr.GetCorrectTargetItemRevision("GeneralControl", true);

                    // FileAttachmentService  doesn't map file links / assocs to versioned files
                    // so need to work with what the ItemRevissuion / m_fileAssocs collection gives me here..
                    List<FileAssociation> fileAssocs = itemRev.GetFileAssociations(ConnectionManager.Instance.Connection,
                        FileAssociation.AssociationType.Attachment);
                    
                    // but Embedded us used for Assembly Components under an ItemRevision
                    // Consider Attachments
                    fileAssocs.AddRange(itemRev.GetFileAssociations(ConnectionManager.Instance.Connection,
                        FileAssociation.AssociationType.Embedded));

                    
                    if (fileAssocs != null)
                    {
                        // One batched lookup fetches the versions for all associations, keyed by
                        // iteration id, instead of one call per file.
                        Dictionary<long, FileVersion> associatedFileVersions = FileAssociationManager.Instance.GetFileVersionsDictionaryByIds(
                            ConnectionManager.Instance.Connection, fileAssocs.Select(fileAssoc => fileAssoc.FileIterationID).ToList());

                        foreach (var item in fileAssocs)
                        {
                            FileVersion newFileVersion = associatedFileVersions[item.FileIterationID];

                            // Cloaked attachments and embedded links never reach the grid; they
                            // are kept in the cloaked list and counted neither as visible nor as
                            // hidden.
                            if (item.FileCloaked)
                            {
                                this.m_cloakedCompFiles.Add(item);
                                this.m_fileCloaked = true;
                            }
                            else
                            {
                                FileAssociationExplorerObject expObj = new FileAssociationExplorerObject(item, new FileVersionExplorerObject(newFileVersion));

                                // Primary, Standard and Assembly links are always shown; other
                                // link types are shown only when the preference is on, and are
                                // hidden otherwise.
                                if (this.ShowNonPrimaryFileLinks ||
                                   item.FileLinkType == ItemFileLinkType.Primary ||
                                   item.FileLinkType == ItemFileLinkType.Standard ||
                                   item.FileLinkType == ItemFileLinkType.Assembly)
                                {
                                    visibleFiles.Add(expObj);
                                    // if we haven't seen a primary yet, let this be the BEST ONE YET
                                    if (primaryFile == null)
                                    {
                                        // ignore assembly at this point
                                        if (item.FileLinkType == ItemFileLinkType.Primary ||
                                            item.FileLinkType == ItemFileLinkType.Standard)
                                        {
                                            // Assembly links in this pass are visible but are
                                            // never picked as the row to select.
                                            primaryFile = expObj;
                                        }
                                    }
                                }
                                else
                                {
                                    // Hidden rows are counted only for the message bar; they are
                                    // not added to the driver.
                                    hiddenFiles.Add(expObj);
                                }
                            }
                        }
                    }
                    // now add the assemblies...

                    fileAssocs = itemRev.GetFileAssociations(ConnectionManager.Instance.Connection, FileAssociation.AssociationType.Assembly);
                    if (fileAssocs != null)
                    {
                        Dictionary<long, FileVersion> associatedFileVersions = FileAssociationManager.Instance.GetFileVersionsDictionaryByIds(
                            ConnectionManager.Instance.Connection, fileAssocs.Select(fileAssoc => fileAssoc.FileIterationID).ToList());
   
                        foreach (var item in fileAssocs)
                        {
                            FileVersion newFileVersion = associatedFileVersions[item.FileIterationID];

                            // Cloaked assembly links set the flag but, unlike the attachment pass,
                            // are not added to the cloaked list.
                            if (item.FileCloaked)
                                this.m_fileCloaked = true;
                            else
                                visibleFiles.Add(new FileAssociationExplorerObject(item, new FileVersionExplorerObject(newFileVersion)));
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Failures while reading associations are reported through the restriction
                    // utility, and the code goes on with whatever rows were already collected.
                    ItemRestrictionUtility.HandleException(exception, 14L);
                }

                // The property cache is cleared only when there are visible rows, so an empty
                // result makes no request.
                if (visibleFiles.Count > 0)
                {
                    // pre-fetch the properties we also need for each file.
                    ClearPropertyCache clearPropertyCacheReq =
                        new ClearPropertyCache(
                            ConnectionManager.Instance.Connection,
                            visibleFiles.Select(x => x.FileVersion),
                            PropertyUtils.EClearType.Duration);
                    // Run before the driver is given its context and objects, so the grid's
                    // property fetch sees fresh values for these file versions.
                    RequestRuntimeManager.Instance.RequestExecutor.Execute(clearPropertyCacheReq);
                }

                // need to show the file name, part #, desc, title, rev, eol in the grid.
                FileAssociationObjectType fileAssocProvider = new FileAssociationObjectType(Resource.ItemAssociatedFilesGridServiceName);
                // Takes a copy of the file-version property provider, so the combined provider
                // here has its own instance.
                PropertyProvider fileProvider = ExplorerApp.PropertyManager.GetProviderCopy(typeof(FileVersionExplorerObject));

                // The nested provider serves both values and definitions, and it takes its
                // persistent grid-state type from the association provider.
                FileAssocAndFileVersionPropertyProvider fileAssocAndFileVersionPropProvider =
                    new FileAssocAndFileVersionPropertyProvider(context => fileAssocProvider.GetPersistentGridStateType(context),
                        fileAssocProvider, fileProvider);

                // The combined provider is named like the association provider, so grid state is
                // saved under that name.
                var combinedIdProvider = new PropertyProvider(typeof(FileAssociationExplorerObject),
                    fileAssocAndFileVersionPropProvider, fileAssocAndFileVersionPropProvider);
                combinedIdProvider.Name = fileAssocProvider.Name;

                m_itemAssocFileGridDriver.SetContext(combinedIdProvider, null, true);

                // add the attachments...
                m_itemAssocFileGridDriver.AddObjects(visibleFiles);

                // update the which dockpropertygrid this represents...
                m_itemAssocFileGridDriver.UpdateDockedPropertiesGrid = false;

                // Apply after AddObjects and before SetSelection, so the primary row exists in the
                // grid when it is selected.
                m_itemAssocFileGridDriver.Apply();

                // set the primary row....
                m_itemAssocFileGridDriver.SetSelection(primaryFile, null);
                // if hidden files exist....
                HandlePopupMessageBar(hiddenFiles.Count);
            }
            finally
            {
                // Logged in finally, so the timing mark is written even when Populate throws.
                PerformanceLoggingUtil.LogPerformanceMessage("ItemAssocFilesControl_Populate_Finished");
            }
        }
        /// <summary>
        /// Shows the bar when at least one link was hidden, and hides it when none were.
        /// </summary>
        private void HandlePopupMessageBar(int hiddenFileCount)
        {
            if (hiddenFileCount > 0)
            {
                ShowPopupMessageBar(hiddenFileCount);
            }
            else
            {
                HidePopupMessageBar();
            }
        }
        private void ShowPopupMessageBar(int hiddenFileCount)
        {
            this.m_popupMessageBar.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Hidden);
            // A count of 1 uses the singular message text; any other count uses the plural text.
            if (hiddenFileCount == 1)
            {
                this.m_popupMessageBar.Message = string.Format(Resource.associatedFilesPanelMessageBarMessageSingular, hiddenFileCount);
            }
            else
            {
                this.m_popupMessageBar.Message = string.Format(Resource.associatedFilesPanelMessageBarMessagePlural, hiddenFileCount);
            }
            this.m_popupMessageBar.ButtonText = Resource.associatedFilesPanelMessageBarShowButton;
            // Show is called only while the bar is hidden, so repeated populates just refresh its
            // text and image.
            if (this.m_popupMessageBar != null && !this.m_popupMessageBar.Visible)
            {
                this.m_popupMessageBar.Show();
            }
        }
        private void HidePopupMessageBar()
        {
            if (this.m_popupMessageBar != null && this.m_popupMessageBar.Visible)
            {
                this.m_popupMessageBar.Hide();
            }
        }
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemAssocFilesControl));
            this.m_itemAssocFilesGrid = new DevExpress.XtraGrid.GridControl();
            this.m_itemAssocFilesGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_popupMessageBar = new Connectivity.Common.PopupMessageBarThemed();
            ((System.ComponentModel.ISupportInitialize)(this.m_itemAssocFilesGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_itemAssocFilesGridView)).BeginInit();
            this.m_tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_itemAssocFilesGrid
            // 
            resources.ApplyResources(this.m_itemAssocFilesGrid, "m_itemAssocFilesGrid");
            this.m_itemAssocFilesGrid.MainView = this.m_itemAssocFilesGridView;
            this.m_itemAssocFilesGrid.Name = "m_itemAssocFilesGrid";
            this.m_itemAssocFilesGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_itemAssocFilesGridView});
            this.m_itemAssocFilesGrid.Load += new System.EventHandler(this.m_itemAssocFilesGrid_Load);
            // 
            // m_itemAssocFilesGridView
            // 
            this.m_itemAssocFilesGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.m_itemAssocFilesGridView.GridControl = this.m_itemAssocFilesGrid;
            this.m_itemAssocFilesGridView.Name = "m_itemAssocFilesGridView";
            this.m_itemAssocFilesGridView.OptionsNavigation.UseTabKey = false;
            this.m_itemAssocFilesGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_itemAssocFilesGridView.OptionsSelection.MultiSelect = true;
            this.m_itemAssocFilesGridView.OptionsView.ShowGroupPanel = false;
            // 
            // m_tableLayoutPanel
            // 
            resources.ApplyResources(this.m_tableLayoutPanel, "m_tableLayoutPanel");
            this.m_tableLayoutPanel.Controls.Add(this.m_itemAssocFilesGrid, 0, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_popupMessageBar, 0, 1);
            this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            // 
            // m_popupMessageBar
            // 
            this.m_popupMessageBar.AllowCloseButton = false;
            resources.ApplyResources(this.m_popupMessageBar, "m_popupMessageBar");
            this.m_popupMessageBar.Image = null;
            this.m_popupMessageBar.Message = " ";
            this.m_popupMessageBar.Name = "m_popupMessageBar";
            this.m_popupMessageBar.ResizeParent = false;
            this.m_popupMessageBar.ToolTip = null;
            // 
            // ItemAssocFilesControl
            // 
            this.Controls.Add(this.m_tableLayoutPanel);
            this.Name = "ItemAssocFilesControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.m_itemAssocFilesGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_itemAssocFilesGridView)).EndInit();
            this.m_tableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region ActiveControlObject Members

        /// <summary>
        /// The active selection collection
        /// </summary>
        public ExplorerFramework.ExplorerSelectionSet SelectionSet
        {
            // Same container the grid driver writes its selections into.
            get { return m_selectionSet; }
        }

        /// <summary>
        /// The control
        /// </summary>
        public SWF.Control Control
        {
            // The grid is given to the active-control manager as this control, not the UserControl
            // around it.
            get { return m_itemAssocFilesGrid; }
        }

        public ExplorerFramework.ICustomizer Customizer
        {
            // No customizer is exposed here; the background menu gets the driver's customizer
            // through its command context.
            get { return null; }
        }

        #endregion

        #region ICommandPlugin Members

        /// <summary>
        /// The command provider set for the plugin
        /// </summary>
        public ExplorerFramework.CommandProviderSet CommandProviders
        {
            get
            {
                // Created on first use, with this control as both copy provider and paste
                // provider.
                if (m_commandProviders == null)
                {
                    m_commandProviders = new ExplorerFramework.CommandProviderSet();
                    m_commandProviders.CopyProvider = this;
                    m_commandProviders.PasteProvider = this;
                }

                return m_commandProviders;
            }
        }

        #endregion

        #region ICopyProvider Members

        /// <summary>
        /// Determines if the provider is enabled
        /// </summary>
        /// <param name="providerType">The command provider type</param>
        /// <returns>The result</returns>
        public bool IsEnabled(ExplorerFramework.CommandProviderSet.ProviderType providerType)
        {
            // Provider types other than Copy and Paste are never enabled.
            bool result = false;

            // if any items selected...enable it..
            switch (providerType)
            {
                case ExplorerFramework.CommandProviderSet.ProviderType.Copy:
                    // Copy is enabled by any selection, though Copy only uses the active one.
                    if (m_selectionSet.Selections.Count > 0)
                        result = true;
                    break;

                case ExplorerFramework.CommandProviderSet.ProviderType.Paste:

                    // always enable pasting into a new or existing component
                    if (m_mode.IsEditOrNewMode())
                    {
                        // Paste needs edit or new mode and a resolvable paste handler that reports
                        // paste as enabled; resolving the handler sets its destination on every
                        // call.
                        result = PasteHandler != null && PasteHandler.IsPasteEnabled();
                    }
                    break;
            }

            return result;
        }

        /// <summary>
        /// Copies the selected files into the clipboard
        /// </summary>
        public void Copy()
        {
            // Only the active selection is copied; other selected rows are ignored.
            if (m_selectionSet.Selections.Count > 0)
            {
                FileAssociationExplorerObject fileExObj =
                    m_selectionSet.ActiveSelection as FileAssociationExplorerObject;
                
                if (fileExObj != null)
                {
                    // get the file of this version
                    File fileToHigherLevel = DocServices.Instance
                                            .GetFileByVersionId(ConnectionManager.Instance.Connection,
                                                                fileExObj.FileAssociation.FileIterationID);
                    FileExplorerObject fileEO = new FileExplorerObject(fileToHigherLevel);
                    List<IExplorerObject> copyItems = new List<IExplorerObject>();
                    copyItems.Add(fileEO);

                    // set the list of files to copy to the common application property
                    CommonApp.Instance.SetProperty("ClipboardExplorerObjects", copyItems);

                    IDataObject glblDataObject = null;

                    // MS Explorer object transfer capability is installed and enabled
                    if (ExplorerApp.Instance.Capabilities.IsCapabilitySupported("Explorer Object Transferring"))
                    {
                        // Convert list of ExplorerObjects to a COM IDataObject (method takes an IEnumberable) 
                        glblDataObject = ExplorerObjectClipboard.Instance.Copy(
                                            ExplorerObjectClipboard.Convert(copyItems));
                    }

                    // In both branches the clipboard carries the file name as Unicode text, and
                    // the richer transfer data is added only when that capability is available.
                    if (glblDataObject != null)
                    {
                        // if we have the VE com data object, replace the custom V1 clipboard data with a minimal V1 entry
                        glblDataObject.SetData(DataFormats.UnicodeText, copyItems[0].Name);
                    }
                    else
                    {
                        // create a new data object with the v1 clipboard string data.  V2 Capability not supported.
                        glblDataObject = new DataObject(DataFormats.UnicodeText, copyItems[0].Name);
                    }

                    ExplorerObjectClipboard.SetDataObject(glblDataObject, false);
                }
            }
        }

        /// <summary>
        /// Handler for current paste operation
        /// </summary>
        public ExplorerFramework.IPasteHandler PasteHandler
        {
            get
            {
                // Paste handlers are resolved from the extension handler manager under this key,
                // and the first returned handler is used.
                string clipboardEntriesKey = "item.paste";
                ExplorerFramework.IPasteHandler pasteHandler = null;

                try
                {
                    pasteHandler = ((object[])ExplorerApp.Instance.ExtHandlerManager.GetCommandHandler(clipboardEntriesKey,
                                                                                                         string.Empty,
                                                                                                         string.Empty))[0] as ExplorerFramework.IPasteHandler;

                    // Each read points the handler at the current target item revision, so a paste
                    // lands on the item being shown.
                    pasteHandler.Destination = new ItemRevisionExplorerObject(
                                        m_itemDataMgr.GetCorrectTargetItemRevision("GeneralControl", true));
                }
                catch
                {
                }

                // Any failure in lookup, cast or setup is caught, and the value assigned so far is
                // returned; when no handler was obtained the result is null, which disables Paste.
                return pasteHandler;
            }
        }
#endregion

        /// <summary>
        /// Raised after SetFileLinkType and DeleteFileAssociation finish changing the grid and the
        /// data manager.
        /// </summary>
        public event FileAssociationChangedEventHandler FileAssociationChangedEvent;
        public delegate void FileAssociationChangedEventHandler(object sender, EventArgs eventArgs);

        /// <summary>
        /// Joins the association provider and the file-version provider into one provider for
        /// FileAssociationExplorerObject rows. Definitions from both are merged, and each request
        /// is split by the system names each side defines. LoadDefinitions must run first, because
        /// splitting and routing read the definition dictionaries it fills.
        /// </summary>
        private class FileAssocAndFileVersionPropertyProvider :
            ExplorerFramework.PropertyProvider.IPropertyValueProvider,
            ExplorerFramework.PropertyProvider.IPropertyDefinitionProvider
        {
			/// <summary>
			/// Supplies the persistent grid-state type; Populate passes the association provider's
			/// lookup.
			/// </summary>
			private Func<string, Type> m_gridStateTypeFunc;

            private ExplorerFramework.PropertyProvider m_fileAssocProvider;
            private ExplorerFramework.PropertyProvider m_fileProvider;
            /// <summary>
            /// Filled only by LoadDefinitions; used to route requests to the association provider.
            /// </summary>
            private PropertyDefinitionDictionary m_fileAssocPropDefs;
            /// <summary>
            /// Filled only by LoadDefinitions; used by splitArgs to pick the properties for the
            /// file-version provider.
            /// </summary>
            private PropertyDefinitionDictionary m_filePropDefs;

            public FileAssocAndFileVersionPropertyProvider(
				Func<string, Type> gridStateTypeFunc,
                ExplorerFramework.PropertyProvider fileAssocProvider,
                ExplorerFramework.PropertyProvider fileProvider)
            {
                this.m_gridStateTypeFunc = gridStateTypeFunc;
				this.m_fileAssocProvider = fileAssocProvider;
                this.m_fileProvider = fileProvider;
            }
            #region IPropertyValueProvider And IPropertyDefinitionProvider Members
            
            /// <summary>
            /// Background path: association values are reported first at 50 percent and
            /// file-version values at 100, so the grid can show association columns before the file
            /// values arrive.
            /// </summary>
            public void GetPropertyValues(System.ComponentModel.BackgroundWorker worker,
                ExplorerFramework.PropertyProvider.PropertyRetrievalArguments args)
            {
                ExplorerFramework.PropertyProvider.PropertyRetrievalArguments fileAssocArgs;
                ExplorerFramework.PropertyProvider.PropertyRetrievalArguments fileVersionArgs;
                splitArgs(args, out fileAssocArgs, out fileVersionArgs);

                var fileAssocPropVals = m_fileAssocProvider.ValueProvider.GetPropertyValues(fileAssocArgs);
                var fileAssocResults = new ExplorerFramework.PropertyProvider.PropertyRetrievalIncrementalResults(fileAssocPropVals, fileAssocArgs.Definitions);
                worker.ReportProgress(50, fileAssocResults);

                // The variable is reused, but these values come from the file-version provider
                // with its own part of the arguments.
                fileAssocPropVals = m_fileProvider.ValueProvider.GetPropertyValues(fileVersionArgs);
                var fileResults = new ExplorerFramework.PropertyProvider.PropertyRetrievalIncrementalResults(fileAssocPropVals, fileVersionArgs.Definitions);
                worker.ReportProgress(100, fileResults);
            }

            /// <summary>
            /// Synchronous path: both providers are queried, and the file-version results are
            /// merged into the association results before returning.
            /// </summary>
            public ExplorerFramework.PropertyProvider.PropertyRetrievalValues GetPropertyValues(
                ExplorerFramework.PropertyProvider.PropertyRetrievalArguments args)
            {
                ExplorerFramework.PropertyProvider.PropertyRetrievalArguments fileAssocArgs;
                ExplorerFramework.PropertyProvider.PropertyRetrievalArguments fileVersionArgs;
                splitArgs(args, out fileAssocArgs, out fileVersionArgs);
                
                ExplorerFramework.PropertyProvider.PropertyRetrievalValues fileAssocPropVals = m_fileAssocProvider.ValueProvider.GetPropertyValues(fileAssocArgs);
                ExplorerFramework.PropertyProvider.PropertyRetrievalValues fileVersionPropVals = m_fileProvider.ValueProvider.GetPropertyValues(fileVersionArgs);
                fileAssocPropVals.Merge(fileVersionPropVals);

                return fileAssocPropVals;
            }

            /// <summary>
            /// Tips for association properties come from the association provider; every other
            /// property, including names unknown to either side, goes to the file-version provider
            /// with the same row object.
            /// </summary>
            public string GetDataTip(IExplorerObject explorerObject, PropertyDefinition propDef, object currentCellValue, string strDisplayValue)
            {
                FileAssociationExplorerObject fileAssocAndVersion = explorerObject as FileAssociationExplorerObject;
                if (m_fileAssocPropDefs.ContainsKey(propDef.SystemName))
                {
                    return m_fileAssocProvider.ValueProvider.GetDataTip(fileAssocAndVersion, propDef, currentCellValue, strDisplayValue);
                }
                else
                {
                    return m_fileProvider.ValueProvider.GetDataTip(fileAssocAndVersion, propDef, currentCellValue, strDisplayValue);
                }
            }
            /// <summary>
            /// Returning null leaves every cell with its normal text.
            /// </summary>
            public string GetCellTextOverride(IExplorerObject explorerObject, PropertyDefinition propDef, string strCurrentValue, object currentValue)
            {
                return null;
            }


            /// <summary>
            /// Header images are routed by the same rule as data tips: association names first,
            /// everything else to the file provider.
            /// </summary>
            public Image GetPropertyHeaderImage(Connectivity.Request.Foundation.Currency.PropertyDefinition propDef)
            {

                if (m_fileAssocPropDefs.ContainsKey(propDef.SystemName))
                {
                    return m_fileAssocProvider.ValueProvider.GetPropertyHeaderImage(propDef);
                }
                else
                {
                    return m_fileProvider.ValueProvider.GetPropertyHeaderImage(propDef);
                }
            }

            public void ModifyCellStyle(IExplorerObject explorerObject, PropertyDefinition propDef, object cellValue, AppearanceObject appearance)
            {
                // do nothing.. we mostly deal with non file state properties..
            }


            /// <summary>
            /// Forwards to the function given at construction.
            /// </summary>
            public Type GetPersistentGridStateType(string context)
            {
                return m_gridStateTypeFunc(context);
            }

            /// <summary>
            /// Property editor that can be used to edit property values
            ///  NOTE: Currently not all property sources support the editing of property values
            /// </summary>
            public ExplorerFramework.IPropertyEditor PropertyEditor
            {
                // Always null, and the setter ignores its value, so these columns get no property
                // editor from this provider.
                get
                {
                    return null;
                }
                set
                {
                }
            }

            /// <summary>
            /// Mechanism to clear dynamic properties
            /// </summary>
            /// <param name="explorerObjects">List of ExplorerObjects that we should clear the dynamic properties for</param>
            public void ClearDynamicPropertyValues(System.Collections.Generic.IList<ExplorerFramework.IExplorerObject> explorerObjects)
            {
                // delegate to both providers...
                IEnumerable<FileAssociationExplorerObject> fileList =
                    explorerObjects.Cast<FileAssociationExplorerObject>();

                // Both providers get their own list with the same association row objects, so each
                // clears its own cached values for those rows.
                IList<ExplorerFramework.IExplorerObject> fileAssocList =
                    new List<ExplorerFramework.IExplorerObject>(fileList.Cast<ExplorerFramework.IExplorerObject>());
                m_fileAssocProvider.ValueProvider.ClearDynamicPropertyValues(fileAssocList);

                var fileVersionList =
                    new List<ExplorerFramework.IExplorerObject>(fileList.Select(fileAssocAndVersion => (ExplorerFramework.IExplorerObject)fileAssocAndVersion));
                m_fileProvider.ValueProvider.ClearDynamicPropertyValues(fileVersionList);
            }

            /// <summary>
            /// Loads the available properties...
            /// </summary>
            /// <returns></returns>
            public PropertyDefinitionDictionary LoadDefinitions()
            {
                // Definitions are reloaded on both providers each time, and the results are kept
                // for routing before the union is built.
                m_fileAssocProvider.ReloadDefinitions();
                m_fileAssocPropDefs = m_fileAssocProvider.Definitions;
                m_fileProvider.ReloadDefinitions();
                m_filePropDefs = m_fileProvider.Definitions;

                var defs = new PropertyDefinitionDictionary();
                // Union drops pairs that are equal in both dictionaries, so a shared definition is
                // added once.
                foreach (var pair in m_fileAssocPropDefs.Union(m_filePropDefs))
                {
                    defs.Add(pair);
                }

                return defs;
            }

            #endregion
            /// <summary>
            /// Splits one request into two by system name. A property known to both providers goes
            /// into both requests, and one known to neither goes into none. Both requests keep the
            /// full list of rows.
            /// </summary>
            private void splitArgs(ExplorerFramework.PropertyProvider.PropertyRetrievalArguments args,
                out ExplorerFramework.PropertyProvider.PropertyRetrievalArguments fileAssocArgs,
                out ExplorerFramework.PropertyProvider.PropertyRetrievalArguments fileVersionArgs)
            {
                List<PropertyDefinition> fileAssocPropDefs = new List<PropertyDefinition>();
                List<PropertyDefinition> fileVersionPropDefs = new List<PropertyDefinition>();
                foreach (var propDef in args.Definitions)
                {
                    if (m_fileAssocPropDefs.ContainsKey(propDef.SystemName))
                    {
                        fileAssocPropDefs.Add(propDef);
                    }
                    if (m_filePropDefs.ContainsKey(propDef.SystemName))
                    {
                        fileVersionPropDefs.Add(propDef);
                    }
                }
                fileAssocArgs = new ExplorerFramework.PropertyProvider.PropertyRetrievalArguments(args.RetrievalObjects, fileAssocPropDefs);
                fileVersionArgs = new ExplorerFramework.PropertyProvider.PropertyRetrievalArguments(args.RetrievalObjects, fileVersionPropDefs);
            }
        }
    }
}
