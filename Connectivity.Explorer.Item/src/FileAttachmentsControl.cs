/*
 * Shows the files attached to an item revision in a grid, lets the user attach and detach files,
 * change an attachment's version or pinned flag, and keeps a per-file pinned map that the host
 * reads back. Populate stores the parent container, selects a revision in the drop-down, and
 * CreateDataSource loads that revision's attachment ids from the parent, resolves them to file
 * versions and rebuilds the GridDriver through OnContentChanged. Attach, detach and in-grid edits
 * change m_attachmentsPinnedHashtable and copy it into m_latestRevisionHash, which
 * GetPinnedAttachments turns into parallel arrays. Detached files are kept in
 * m_detachmentsTempHashtable so a reload does not bring them back, and m_bDataSourceChanging is
 * set around grid rebuilds so the detach handler and version validation ignore calls made
 * meanwhile. Populate must run before any member that reads m_parent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Connectivity.Explorer.Framework;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Results;
using VDF = Autodesk.DataManagement.Client.Framework;
using Connectivity.Explorer.Document;
using Connectivity.Services.Item;
using Connectivity.Services.Document;
using Connectivity.Application.VaultBase;

namespace Connectivity.Explorer.Item
{
    public partial class FileAttachmentsControl : System.Windows.Forms.UserControl, ActiveControlObject, IPropertyEditor
    {
        /// <summary>
        /// Key handed to the GridDriver; the attach dialog uses FILEATTACHMENTS_SERVICE_NAME as its
        /// persistence key instead.
        /// </summary>
        public const string SERVICE_NAME = "ItemAttachmentsForm";

        /// <summary>
        /// Builds the designer layout, then, outside design time, wires the grid and drop-down
        /// events, sets up the GridDriver with object menus and the double-click default command
        /// turned off, and registers with the ActiveControlManager; Dispose removes the
        /// registration.
        /// </summary>
        public FileAttachmentsControl()
        {
            this.InitializeComponent();

            // Returning here means a design-time host never subscribes events, creates
            // m_gridOptions or registers the control.
            if (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime
                || this.DesignMode)
            {
                return;
            }

            (this.m_attachmentsGridView).SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.OnAttachemntsGridView_SelectionChanged);
            (this.m_attachmentsGridView).CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.m_attachmentsGridView_CellValueChanging);
            m_gridOptions = new GridDriver(this.m_attachmentsGridCtrl, SERVICE_NAME);

            m_gridOptions.EnableExplorerObjectMenus = false;
            m_gridOptions.ExecuteDefaultCommandOnDblClk = false;

            // Rows the grid puts into the selection set are treated as File objects by default.
            m_selectionSet.DefaultType = typeof(File);
            m_gridOptions.SelectionSet = m_selectionSet;

            m_itemRevisionSelectionDropDownControl.SelectionChanged += new EventHandler(m_itemRevisionSelectionDropDownControl_SelectionChanged);

            Connectivity.Explorer.Framework.ExplorerApp.Application.ActiveControlManager.AddControl(this);
        }

        /// <summary>
        /// Points the drop-down at the parent's current revision and selects its first row. The
        /// SelectionChanged handler is detached around SelectDataSourceByIndex so the selection
        /// does not run CreateDataSource and CurrentRevisionChanged, which Populate calls itself
        /// right after; without this both would run twice.
        /// </summary>
        void PopulateRevisions()
        {
            m_itemRevisionSelectionDropDownControl.ItemRevision = m_parent.GetCurrRevision();

            if (m_itemRevisionSelectionDropDownControl.DataSource != null)
            {
                m_itemRevisionSelectionDropDownControl.SelectionChanged -= new EventHandler(m_itemRevisionSelectionDropDownControl_SelectionChanged);
                m_itemRevisionSelectionDropDownControl.SelectDataSourceByIndex(0);
                m_itemRevisionSelectionDropDownControl.SelectionChanged += new EventHandler(m_itemRevisionSelectionDropDownControl_SelectionChanged);
            }
        }

        /// <summary>
        /// Set to true by CreateDataSource when an attached file in an editable revision is
        /// cloaked; this class never sets it back to false.
        /// </summary>
        public bool FileCloaked { get; set; }

        /// <summary>
        /// ReadOnly reads the mode on every call, but button visibility follows it only through
        /// ConfigureUI, which runs at the end of Populate, so the mode should be set before
        /// Populate.
        /// </summary>
        public ControlMode Mode
        {
            get
            {
                return this.m_mode;
            }
            set
            {
                this.m_mode = value;
            }
        }

        /// <summary>
        /// The order matters: m_parent is set first because PopulateRevisions, SelectedItemRevision
        /// and ReadOnly all dereference it. A null folder falls back to the root folder, which
        /// becomes the start folder of the attach dialog.
        /// </summary>
        public void Populate(IFileAttachmentsContainer parent, ExplorerCommandContext context, Folder folder, File file)
        {
            m_parent = parent;
            m_context = context;

            if (folder != null)
            {
                m_folder = folder;
            }
            else
            {
                m_folder = RequestWrapper.GetRootFolderRequestWrapper();
            }
            m_file = file;

            // Read once per Populate; when false every attachment is recorded as unpinned and the
            // parent's pinnedValues are not read.
            m_bAllowPinning = m_parent.SupportsPinning();

            PopulateRevisions();
            // The parent learns which revision is shown before its attachments are loaded.
            m_parent.CurrentRevisionChanged(SelectedItemRevision);

            this.CreateDataSource();

            this.ConfigureUI();
        }

        /// <summary>
        /// Resolves the drop-down's selected row through GetDataRowInfo into an ItemRevision and
        /// returns its IterationID, discarding the BOM view and purchase-only outputs; it is
        /// evaluated afresh on each access, so it follows the drop-down.
        /// </summary>
        private long SelectedItemRevision
        {
            get
            {
                ItemRevisionSelectionDropDownControl.IDataRow dataSource = this.m_itemRevisionSelectionDropDownControl.SelectedDataSource;

                BOMEffectiveRevision bomView;
                ItemRevision itemRev;
                bool isPurchOnly;

                ItemRevisionSelectionDropDownControl.GetDataRowInfo(dataSource, m_parent.ItemDataMgr, out bomView, out itemRev, out isPurchOnly);

                return itemRev.IterationID;
            }
        }

        /// <summary>
        /// True in view mode or when the parent says the selected revision is not the latest; for
        /// example EDIT_MODE on an older revision still gives true.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return (m_mode == ControlMode.VIEW_MODE || !m_parent.IsLatestVersion(SelectedItemRevision));
            }
        }

        /// <summary>
        /// Turns m_latestRevisionHash into parallel arrays in dictionary enumeration order: index i
        /// holds the VersionId of that File's current FileVersion and its pinned flag. For {A:
        /// true, B: false} the result is ids [A's VersionId, B's VersionId] and pinned [true,
        /// false]. An empty map yields zero-length arrays, never null.
        /// </summary>
        public void GetPinnedAttachments(out long[] fileIterationIds, out bool[] pinnedValues)
        {
            if (m_latestRevisionHash.Count > 0)
            {
                fileIterationIds = new long[m_latestRevisionHash.Count];
                pinnedValues = new bool[m_latestRevisionHash.Count];
                int i = 0;
                foreach (File file in m_latestRevisionHash.Keys)
                {
                    fileIterationIds[i] = file.FileVersion.VersionId;
                    pinnedValues[i] = Convert.ToBoolean(m_latestRevisionHash[file]);
                    i++;
                }
            }
            else
            {
                fileIterationIds = new long[0];
                pinnedValues = new bool[0];
            }
        }

        /// <summary>
        /// Reloads attachments for the selected revision. The editable path merges into
        /// m_attachmentsPinnedHashtable without clearing it, so entries added earlier stay; the
        /// read-only path fills the separate read-only dictionary, which is cleared first.
        /// </summary>
        private void CreateDataSource()
        {
            m_attachmentsPinnedHashtableReadOnly.Clear();

            if (!ReadOnly)
            {
                //Retrieve the item's list of attachments.
                List<long> fileIterationIds;
                List<bool> pinnedValues;
                // pinnedValues is paired with the resolved versions by position, so the i-th
                // returned FileVersion takes pinnedValues[i].
                m_parent.GetFileIterationIds(this.SelectedItemRevision, out fileIterationIds, out pinnedValues);
                List<FileVersion> fileVersions = new List<FileVersion>();
                // With null or no ids the server is not called and the loop below does nothing.
                if (fileIterationIds != null && fileIterationIds.Count > 0)
                {
                    fileVersions = FileAssociationManager.Instance.GetFileVersionsByIDs(ConnectionManager.Instance.Connection, fileIterationIds);
                }

                IEnumerator<FileVersion> itr = fileVersions.GetEnumerator();
                int i = 0;
                while (itr.MoveNext())
                {
                    FileVersion fileVersion = itr.Current;
                    if (fileVersion.File.Cloaked)
                    {
                        FileCloaked = true;
                    }
                    bool isPinned = false;
                    if (m_bAllowPinning)
                    {
                        isPinned = pinnedValues[i];
                    }
                    File file = fileVersion.File;
                    // Remove before setting makes the new File instance the key; assigning through
                    // the indexer alone would keep the old key object, and later code reads the
                    // key's FileVersion for the grid and for GetPinnedAttachments.
                    m_attachmentsPinnedHashtable.Remove(file);
                    m_attachmentsPinnedHashtable[file] = isPinned;
                    i++;
                }
                // Runs after the merge, since the merge would otherwise put back files the user
                // detached but the host has not yet saved.
                if (m_detachmentsTempHashtable.Count > 0)
                {
                    // If any detachments exists, remove them from m_attachmentsPinnedTable as the information might be stale.
                    // User may have pinned/unpinned the file in interim since coming to the page.
                    foreach (File file in m_detachmentsTempHashtable.Keys)
                    {
                        if (m_attachmentsPinnedHashtable.ContainsKey(file))
                        {
                            m_attachmentsPinnedHashtable.Remove(file);
                        }
                    }
                }

                // A copy, not a shared reference, so later edits to the working table reach the
                // snapshot only where it is copied again.
                if (m_parent.IsLatestVersion(this.SelectedItemRevision))
                    m_latestRevisionHash = new Dictionary<File, bool>(m_attachmentsPinnedHashtable);

                OnContentChanged(m_attachmentsPinnedHashtable);

                m_btnAttach.Enabled = true;
                // Detach is enabled only when the rebuilt grid still has a selected row.
                if (m_gridOptions.GetSelectedObjects().Count > 0)
                {
                    m_btnDetach.Enabled = true;
                }
                else
                {
                    m_btnDetach.Enabled = false;
                }
            }
            else
            {
                //Retrieve the item's list of attachments.
                List<long> fileIterationIds;
                List<bool> pinnedValues;
                m_parent.GetFileIterationIds(this.SelectedItemRevision, out fileIterationIds, out pinnedValues);

                List<FileVersion> fileVersions = new List<FileVersion>();
                if (fileIterationIds != null && fileIterationIds.Count > 0)
                {
                    fileVersions = FileAssociationManager.Instance.GetFileVersionsByIDs(ConnectionManager.Instance.Connection,fileIterationIds);
                }

                IEnumerator<FileVersion> itr = fileVersions.GetEnumerator();
                int i = 0;
                while (itr.MoveNext())
                {
                    FileVersion fileVersion = itr.Current;
                    bool isPinned = false;
                    if (m_bAllowPinning)
                    {
                        isPinned = pinnedValues[i];
                    }
                    File file = fileVersion.File;
                    m_attachmentsPinnedHashtableReadOnly.Remove(file);
                    m_attachmentsPinnedHashtableReadOnly[file] = isPinned;
                    i++;
                }

                // The flag makes ValidatePropertyEdit skip version changes and the detach handler
                // return while the grid is rebound.
                m_bDataSourceChanging = true;
                OnContentChanged(m_attachmentsPinnedHashtableReadOnly);
                m_bDataSourceChanging = false;

                // Both buttons stay disabled while read-only; ConfigureUI also hides them in view
                // mode.
                m_btnAttach.Enabled = false;
                m_btnDetach.Enabled = false;
            }
        }

        /// <summary>
        /// Only hides the buttons; nothing here shows them again, so switching back to EDIT_MODE
        /// after Populate leaves them hidden.
        /// </summary>
        private void ConfigureUI()
        {
            if (ControlMode.VIEW_MODE == m_mode)
            {
                m_btnAttach.Visible = false;
                m_btnDetach.Visible = false;
            }
        }

        /// <summary>
        /// Rejects the whole selection, with an error message, as soon as one entity's name counts
        /// as a design document under IsDesiginDocument; otherwise returns true.
        /// </summary>
        private bool ValidateHandler(SelectEntityResults results)
        {
            foreach (VDF.Vault.Currency.Entities.IEntity entity in results.SelectedEntities)
            {
                if (ExplorerApp.IsDesiginDocument(entity.EntityName))
                {
                    VDF.Forms.Library.ShowError(Resource.attachFilesVOError, Resource.attachFilesVOTitle);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Opens the vault file browser at m_folder and m_file. Each chosen version is added as
        /// unpinned, unless the same file at the same version number is already attached, and any
        /// pending detachment of that file is cancelled; a checked-out file uses the last entry of
        /// its version list instead.
        /// </summary>
        private void m_btnAttach_Click(object sender, EventArgs e)
        {
            SelectVaultEntityWrapper.Settings settings = new SelectVaultEntityWrapper.Settings()
            {
                Title = Resource.IDS_ATTACHFILESDIALOGTITLE,
                CurrentFolder = m_folder,
                CurrentFile = m_file,
                UseDefaultFilters = true,
                DisplayRestrictionsFormAction = DuplicateFileUtil.DisplayRestrictionsForm,
                PersistenceKey = FILEATTACHMENTS_SERVICE_NAME,
                HelpContext = "ID_ITEM_SELECTFILETOATTACH"

            };
            // The design-document check is attached only when running as Vault Office.
            if (ExplorerApp.IsVaultOffice)
            {
                settings.ValidateHandler = ValidateHandler;
            }


            SelectVaultEntityWrapper documentBrowser = new SelectVaultEntityWrapper();
            SelectVaultEntityWrapper.Results results = documentBrowser.SelectVaultFiles(settings);

            if (!results.Cancelled)
            {
                FileVersion[] filesNew = results.GetSelectedFilesAsFileVersionArray();
                foreach (FileVersion fileVersionNew in filesNew)
                {
                    FileVersion fileVersion = fileVersionNew;
                    if (fileVersionNew.File.CheckedOut)
                    {
                        List<FileVersion> fileVersions = RequestWrapper.GetFileVersionsRequestWrapper(fileVersionNew.File, true);
                        if (fileVersions != null && fileVersions.Count > 0)
                        {
                            // If there are more than one fileversion, 
                            // choose the latest one. The type can be local and rest assured
                            // that the onus of uploading the bits has been taken care by the common vault
                            // So no extra logic to bother about CheckinMethod needs handling here.
                            fileVersion = (FileVersion)fileVersions[fileVersions.Count - 1];
                        }
                    }

                    File file = fileVersion.File;
                    
                    // Attempt to add Multiple versions of the same file
                    if (m_attachmentsPinnedHashtable.ContainsKey(file))
                    {
                        // Scans the keys for the same file and compares the stored key's version
                        // number. With A v3 attached, choosing A v3 again is skipped and keeps its
                        // pinned flag; choosing A v5 falls through and replaces the entry with A
                        // v5, unpinned.
                        bool bFileVersionMatchFound = false;
                        foreach (File tempFile in m_attachmentsPinnedHashtable.Keys)
                        {
                            if (tempFile.Equals(file) && tempFile.FileVersion.VersionNumber == fileVersion.VersionNumber)
                            {
                                bFileVersionMatchFound = true;
                                break;
                            }
                        }

                        if (bFileVersionMatchFound)
                        {
                            continue;
                        }
                    }

                    // Remove then Add so the key becomes the newly chosen File instance carrying
                    // the chosen version; Add alone throws on an existing key.
                    if (m_attachmentsPinnedHashtable.ContainsKey(file))
                    {
                        m_attachmentsPinnedHashtable.Remove(file);
                        m_attachmentsPinnedHashtable.Add(file, false);
                    }
                    else
                    {
                        m_attachmentsPinnedHashtable.Add(file, false);
                    }

                    //In case that the file was previously detached then re-attach.
                    if (m_detachmentsTempHashtable.ContainsKey(file))
                        m_detachmentsTempHashtable.Remove(file);
                }

                // The grid is rebuilt under the flag so the detach handler and version validation
                // ignore events raised meanwhile.
                m_bDataSourceChanging = true;
                OnContentChanged(m_attachmentsPinnedHashtable);
                m_bDataSourceChanging = false;

                if (m_gridOptions.GetSelectedObjects().Count > 0)
                {
                    m_btnDetach.Enabled = true;
                }
                else
                {
                    m_btnDetach.Enabled = false;
                }
            }

            // Runs even when the dialog was cancelled, so the snapshot is always refreshed from
            // the working table.
            m_latestRevisionHash = new Dictionary<File, bool>(m_attachmentsPinnedHashtable);
        }

        /// <summary>
        /// Returns during a rebuild. Removes each selected row's file from the working table and
        /// records it once in m_detachmentsTempHashtable, so CreateDataSource keeps it out after a
        /// reload. Selected objects are cast to FileVersionExplorerObject, the only row type
        /// OnContentChanged adds.
        /// </summary>
        private void m_btnDetach_Click(object sender, EventArgs e)
        {
            if (m_bDataSourceChanging)
                return;

            IList results = m_gridOptions.GetSelectedObjects();

            if (results != null)
            {
                foreach (FileVersionExplorerObject fileVersionExplorerObj in results)
                {
                    File file = fileVersionExplorerObj.FileVersion.File;
                    m_attachmentsPinnedHashtable.Remove(file);

                    //Build the list of file iteration Ids that will be detached from the parent container.
                    if (!m_detachmentsTempHashtable.ContainsKey(file))
                        m_detachmentsTempHashtable.Add(file, false);
                }

                m_bDataSourceChanging = true;
                OnContentChanged(m_attachmentsPinnedHashtable);
                m_bDataSourceChanging = false;

                if (m_gridOptions.GetSelectedObjects().Count > 0)
                {
                    m_btnDetach.Enabled = true;
                }
                else
                {
                    m_btnDetach.Enabled = false;
                }
            }

            m_latestRevisionHash = new Dictionary<File, bool>(m_attachmentsPinnedHashtable);
        }

        /// <summary>
        /// Rebuilds the grid from the given dictionary: a new property provider carries the
        /// ReadOnly state and names this control as PropertyEditor, so the grid asks it through the
        /// IPropertyEditor methods below whether and how cells are edited. A row is added for each
        /// non-cloaked file, using the File's current FileVersion; cloaked files stay in the
        /// dictionary and in GetPinnedAttachments but are not shown.
        /// </summary>
        private void OnContentChanged(Dictionary<File, bool> attachmentsPinnedHashtable)
        {
            ItemFileAttachmentFormTypePropertyProvider typePropProvider = new ItemFileAttachmentFormTypePropertyProvider(attachmentsPinnedHashtable, true);

            typePropProvider.ReadOnly = ReadOnly;

            typePropProvider.ValueProvider.PropertyEditor = this;
            m_gridOptions.SetContext(typePropProvider, null, true);

            ArrayList tempList = new ArrayList();
            foreach (File file in attachmentsPinnedHashtable.Keys)
            {
                if (!file.Cloaked)
                {
                    tempList.Add(new FileVersionExplorerObject(file.FileVersion));
                }
            }

            this.m_gridOptions.AddObjects(tempList);

            m_gridOptions.Apply();
        }

        #region PropertyEditor
        /// <summary>
        /// Always false when read-only. The VersionNumber cell of a file in the working table is
        /// editable only when it is pinned, since unpinning moves the row to the latest version;
        /// all other properties, and files not in the table, are editable.
        /// </summary>
        public bool IsPropertyEditable(IExplorerObject explorerObject, Connectivity.Request.Foundation.Currency.PropertyDefinition propDef)
        {
            if (ReadOnly)
                return false;

            if (propDef.SystemName == "VersionNumber")
            {
                File file = null;
                FileVersion fileVersion = null;
                if (explorerObject is FileExplorerObject)
                {
                    file = ((FileExplorerObject)explorerObject).File;
                    fileVersion = file.FileVersion;
                }
                else if (explorerObject is FileVersionExplorerObject)
                {
                    fileVersion = ((FileVersionExplorerObject)explorerObject).FileVersion;
                    file = fileVersion.File;
                }

                if (m_attachmentsPinnedHashtable.ContainsKey(file))
                {
                    return Convert.ToBoolean(m_attachmentsPinnedHashtable[file]);
                }
            }
            return true;
        }

        /// <summary>
        /// Fills the combo editor with every version number of the row's file and rebuilds
        /// m_mapVersionToObject keyed by the number's string form, which CellValueChanging and
        /// ValidatePropertyEdit look up. The map is cleared each time, so it holds only versions of
        /// the file last opened in the editor.
        /// </summary>
        public void InitializePropertyEdit(IExplorerObject explorerObject, Connectivity.Request.Foundation.Currency.PropertyDefinition propDef, DevExpress.XtraEditors.BaseEdit editor)
        {
            if (ReadOnly)
                return;

            FileVersionExplorerObject fileVersionExplorerObject = explorerObject as FileVersionExplorerObject;
            if (fileVersionExplorerObject == null)
                return;

            DevExpress.XtraEditors.ComboBoxEdit cbe = editor as DevExpress.XtraEditors.ComboBoxEdit;
            if (cbe == null)
                return;

            cbe.Properties.Items.Clear();
            this.m_mapVersionToObject.Clear();

            ArrayList items = new ArrayList();
            List<FileVersion> versions = RequestWrapper.GetFileVersionsRequestWrapper(fileVersionExplorerObject.FileVersion.File, true);

            foreach (FileVersion version in versions)
            {
                this.m_mapVersionToObject[version.VersionNumber.ToString()] = version;
                items.Add(version.VersionNumber);
            }

            cbe.Properties.Items.AddRange(items.ToArray());
        }

        /// <summary>
        /// Returns false when read-only or when the row is not a FileVersionExplorerObject. A
        /// chosen version replaces the row; the pinned column stores the edited flag. Both paths
        /// end by copying the working table into the snapshot.
        /// </summary>
        public bool ValidatePropertyEdit(IExplorerObject explorerObject, Connectivity.Request.Foundation.Currency.PropertyDefinition propDef, object editValue, ref string errorText)
        {
            if (ReadOnly)
                return false;

            FileVersionExplorerObject fileVersionExplorerObject = explorerObject as FileVersionExplorerObject;
            if (fileVersionExplorerObject == null)
                return false;

            if (propDef.SystemName == "VersionNumber")
            {
                if (!m_bDataSourceChanging)
                {
                    Int32 fileVersion = Convert.ToInt32(editValue);
                    // Negative values are skipped, leaving the row unchanged.
                    if (fileVersion >= 0)
                    {
                        // Looked up by editValue.ToString(), matching the strings
                        // InitializePropertyEdit stored; a value of 4 finds key "4".
                        FileVersion versionNumberFileVersion = this.m_mapVersionToObject[editValue.ToString()];
                        // Instances are compared first and numbers second, so a different instance
                        // with the same number replaces the row without changing its pinned flag,
                        // while a different number also pins the file.
                        if (versionNumberFileVersion != fileVersionExplorerObject.FileVersion)
                        {
                            if (versionNumberFileVersion.VersionNumber != fileVersionExplorerObject.FileVersion.VersionNumber)
                            {
                                //Any attachment's version that is changed will be pinned by default.
                                File file = versionNumberFileVersion.File;
                                m_attachmentsPinnedHashtable.Remove(file);
                                m_attachmentsPinnedHashtable[file] = true;
                            }

                            FileVersionExplorerObject newFileVo = new FileVersionExplorerObject(versionNumberFileVersion);
                            m_gridOptions.ReplaceObject(fileVersionExplorerObject, newFileVo, true);
                        }
                    }
                }
            }
            else if (propDef.SystemName == "Pinned{Internal}")
            {
                bool pinned = Convert.ToBoolean(editValue);
                File attachedFile = fileVersionExplorerObject.FileVersion.File;
                m_attachmentsPinnedHashtable.Remove(attachedFile);
                m_attachmentsPinnedHashtable[attachedFile] = pinned;
            }

            m_latestRevisionHash = new Dictionary<File, bool>(m_attachmentsPinnedHashtable);
            return true;
        }

        /// <summary>
        /// The edit value is left as the grid supplied it.
        /// </summary>
        public void UpdateDisplayValue(Connectivity.Request.Foundation.Currency.PropertyDefinition propDef, ref object editValue)
        {
        }


        #endregion


        #region ActiveControlObject

        /// <summary>
        /// The same container the GridDriver was given in the constructor, so it reflects the
        /// grid's row selection.
        /// </summary>
        public ExplorerSelectionSet SelectionSet
        {
            get
            {
                return m_selectionSet;
            }
        }

        /// <summary>
        /// The grid itself, not the whole user control, is what the ActiveControlManager sees.
        /// </summary>
        public System.Windows.Forms.Control Control
        {
            get
            {
                return this.m_attachmentsGridCtrl;
            }
        }

        public ICustomizer Customizer
        {
            get
            {
                return m_gridOptions.Customizer;
            }
        }

        public CommandProviderSet CommandProviders
        {
            get
            {
                return m_gridOptions.DefaultProviderSet;
            }
        }

        #endregion


        /// <summary>
        /// Detach is enabled only when the revision is editable and a row is selected; under Vault
        /// Office it is disabled again if any selected file name counts as a design document,
        /// matching the check made when attaching.
        /// </summary>
        private void OnAttachemntsGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            if (!ReadOnly)
            {
                if (m_gridOptions.GetSelectedObjects().Count > 0)
                {
                    m_btnDetach.Enabled = true;
                    if (ExplorerApp.IsVaultOffice)
                    {

                        IList results = m_gridOptions.GetSelectedObjects();

                        if (results != null)
                        {
                            foreach (FileVersionExplorerObject fileVersionExplorerObj in results)
                            {
                                File file = fileVersionExplorerObj.FileVersion.File;

                                if (ExplorerApp.IsDesiginDocument(file.Name))
                                {
                                    m_btnDetach.Enabled = false;
                                }
                            }
                        }

                    }
                }
                else
                {
                    m_btnDetach.Enabled = false;
                }
            }
            else
            {
                m_btnDetach.Enabled = false;
            }
        }

        /// <summary>
        /// Runs while a cell value is being changed. Unpinning (new value false) moves the row to
        /// the file's latest version and records it unpinned; choosing a version moves the row to
        /// that version and records it pinned. Setting the pin to true matches neither branch and
        /// is left to ValidatePropertyEdit.
        /// </summary>
        private void m_attachmentsGridView_CellValueChanging(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            string fieldName = e.Column.FieldName;
            FileVersion oldFileVersion = null;
            FileVersion newFileVersion = null;
            bool setPinned = false;

            if (fieldName == "Pinned{Internal}" && (bool)e.Value == false)
            {
                FileVersionExplorerObject fileVersionExplorerObject = m_gridOptions.GetRowExplorerObject(e.RowHandle) as FileVersionExplorerObject;

                if (fileVersionExplorerObject != null)
                {
                    oldFileVersion = fileVersionExplorerObject.FileVersion;
                    // If unpinned, estimate a latest version.
                    newFileVersion = RequestWrapper.GetLatestFileVersionRequestWrapper(oldFileVersion.File, true);
                }

            }
            else if (fieldName == "VersionNumber")
            {
                FileVersionExplorerObject fileVersionExplorerObject = m_gridOptions.GetRowExplorerObject(e.RowHandle) as FileVersionExplorerObject;

                if (fileVersionExplorerObject != null)
                {
                    oldFileVersion = fileVersionExplorerObject.FileVersion;
                    newFileVersion = this.m_mapVersionToObject[e.Value.ToString()];
                    setPinned = true;
                }

            }

            // Both versions must be known and differ as objects; otherwise nothing is changed.
            if (oldFileVersion != null && newFileVersion != null && oldFileVersion != newFileVersion)
            {
                File newFile = newFileVersion.File;
                m_attachmentsPinnedHashtable.Remove(newFile);
                m_attachmentsPinnedHashtable[newFile] = setPinned;
                ((ItemFileAttachmentFormTypePropertyProvider)m_gridOptions.Customizer.PropertyProvider).PinnedFilesHashtable[newFile] = setPinned;
                m_gridOptions.ReplaceObject(new FileVersionExplorerObject(oldFileVersion), new FileVersionExplorerObject(newFileVersion), true);

                File oldFile = oldFileVersion.File;
                // The old file is removed before Add, since Add throws when the key is already
                // present.
                m_latestRevisionHash.Remove(oldFile);
                m_latestRevisionHash.Add(newFile, setPinned);
            }
        }

        /// <summary>
        /// VIEW_MODE hides the attach and detach buttons and makes ReadOnly true; EDIT_MODE is the
        /// default in the designer file.
        /// </summary>
        public enum ControlMode
        {
            VIEW_MODE = 1,
            EDIT_MODE = 2
        }

        /// <summary>
        /// Reloads first, so ReadOnly and the grid match the new revision before the parent is told
        /// the new revision id.
        /// </summary>
        private void m_itemRevisionSelectionDropDownControl_SelectionChanged(object sender, EventArgs e)
        {
            CreateDataSource();

            m_parent.CurrentRevisionChanged(this.SelectedItemRevision);
            this.m_btnDetach.Enabled = (this.m_gridOptions.GetSelectedObjects().Count > 0);
        }

    }
}
