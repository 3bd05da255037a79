/*
 * Serves as the shared base for the Vault file-picker filters by attaching itself to a
 * CustomEntityFilter and routing the filter's DisplayEntity callback to the subclass's IsVisible.
 * The constructor stores the filter, records the workspace flag, builds the mapped Vault folders
 * from SystemOptions.WorkingFolderMapping and hands them to the filter. Subclass constructors then
 * assign m_FileTypeFilter and call SetFileTypeSearchCondition. At display time each entity goes
 * through OnDisplayEntity to IsVisible, which combines IsEntityInProjectWorkspace,
 * MatchesExtension and, for DWG, IsPureAcadDwgFile.
 */
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Addin.Framework;
using Autodesk.DataManagement.Addin.Framework.Configuration;
using Autodesk.DataManagement.Addin.Framework.Currency;
using Autodesk.DataManagement.Addin.Framework.Utilities;
using Autodesk.DataManagement.Addin.Vault;
using static Autodesk.DataManagement.Addin.Vault.Entry;
using Autodesk.DataManagement.Addin.Vault.Services;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;
using Connectivity.Request.Foundation.Currency;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Folder = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder;
using IEntity = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.IEntity;

namespace Connectivity.Inventor.Forms.Utils
{
    public abstract class SelectFileDialogFilter : IFileTypeFilter
    {
        /// <summary>
        /// This is the caller's filter object, whose DisplayEntity, CustomWorkingFolders and
        /// SearchConditions this class writes.
        /// </summary>
        private Autodesk.DataManagement.Addin.Vault.SelectVaultFileService.CustomEntityFilter m_CustomFileFilter;
        /// <summary>  DM list of folders for workspace mapping</summary>
        private List<Folder> m_customWorkingFolders; // for Project Workspace

        /// <summary>List of file extension types supported by this instance</summary>
        protected FileType m_FileTypeFilter;

        public abstract bool IsVisible(IEntity entity);

        public SelectFileDialogFilter(Autodesk.DataManagement.Addin.Vault.SelectVaultFileService.CustomEntityFilter fileFilter, bool browseWorkspaceOnly)
        {
            m_CustomFileFilter = fileFilter;
            // OnDisplayEntity dispatches to the subclass override. m_FileTypeFilter stays null
            // until the subclass constructor body runs.
            m_CustomFileFilter.DisplayEntity = OnDisplayEntity;
            // The flag is set before InitCustomWorkingFolders, which reads it to decide whether to
            // build the folder list.
            this.BrowsingProjectWorkspaceOnly = browseWorkspaceOnly;
            InitCustomWorkingFolders();
            // This is null when browsing is unrestricted. Otherwise it is a read-only view, which
            // may be empty if no mapped folder resolved.
            m_CustomFileFilter.CustomWorkingFolders = m_customWorkingFolders?.AsReadOnly();
        }

        private bool OnDisplayEntity(IEntity entity, int userParam)
        {
            return IsVisible(entity);
        }

        private void InitCustomWorkingFolders()
        {
            if (!BrowsingProjectWorkspaceOnly)
            {
                this.m_customWorkingFolders = null;
                return;
            }
            this.m_customWorkingFolders = new List<Folder>();

            // Paths that GetVaultFolder cannot resolve are skipped without error.
            Action<string> AddWorkingFolder = (vaultFolderPath) =>
            {
                Autodesk.Connectivity.WebServices.Folder wsFolder = Autodesk.DataManagement.Addin.Vault.Services.Root.SharedInstance.DataController.GetVaultFolder(vaultFolderPath);
                if (null == wsFolder)
                {
                    return;
                }
                Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder dmFolder = new Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder(Autodesk.DataManagement.Addin.Vault.Services.Root.SharedInstance.DataController.Connection, wsFolder);
                m_customWorkingFolders.Add(dmFolder);
            };

            Autodesk.DataManagement.Addin.Framework.Utilities.SingleFolderMapping singleFolderMapping = SystemOptions.WorkingFolderMapping as Autodesk.DataManagement.Addin.Framework.Utilities.SingleFolderMapping;
            if (null != singleFolderMapping)
            {
                AddWorkingFolder(singleFolderMapping.Destination.Root);
                return;
            }

            // From multiple mappings, only SingleFolderMapping entries with a non-empty root are
            // added. If the mapping is neither type, the list stays empty but non-null.
            Autodesk.DataManagement.Addin.Framework.Utilities.MultiFolderMappings multiMappings = SystemOptions.WorkingFolderMapping as Autodesk.DataManagement.Addin.Framework.Utilities.MultiFolderMappings;
            if (null != multiMappings)
            {
                foreach (IFolderMapping mapping in multiMappings.Mappings)
                {
                    SingleFolderMapping sfm = mapping as SingleFolderMapping;
                    string wsFolderPath = sfm?.Destination.Root;
                    if (!String.IsNullOrEmpty(wsFolderPath))
                    {
                        AddWorkingFolder(wsFolderPath);
                    }
                }
            }
        }


        /// <summary>
        /// Sets the extension search condition of the custom file filter.
        /// </summary>
        /// <param name="extensions"></param>
        protected void SetFileTypeSearchCondition(IEnumerable<string> extensions)
        {
            // Null or empty input leaves the existing SearchConditions unchanged.
            if (extensions == null || !extensions.Any())
            {
                return;
            }

            StringBuilder filterString = new StringBuilder();
            // The first entry is appended even if it is empty, and later empty entries are
            // skipped. For example, {"", a} gives " OR a", and {a, "", b} gives "a OR b".
            filterString.Append(extensions.First());
            foreach (string s in extensions.Skip(1))
            {
                if (!string.IsNullOrEmpty(s))
                {
                    filterString.Append(" OR "); // as in: ".CATPART OR .CATPRODUCT OR .cgr"
                    filterString.Append(s);
                }
            }

            // Warning (from doc):
            // If Extension and EntityType are used with an Equals operator, the search will match exactly either the filename extension or the filetype, 
            // otherwise they will be treated as wildcard entries.
            List<SearchCondition> list = new List<SearchCondition>();
            SearchCondition extNameFilter = new SearchCondition("Extension", SearchType.Contains, filterString.ToString());
            list.Add(extNameFilter);
            // Assigning replaces any earlier conditions, so the last call wins.
            m_CustomFileFilter.SearchConditions = list.AsReadOnly();
        }

        /// <summary>
        /// The custom entity filter used by the file picker dialog. Null values are ignored.
        /// </summary>
        public Autodesk.DataManagement.Addin.Vault.SelectVaultFileService.CustomEntityFilter CustomFileFilter
        {
            get
            {
                return m_CustomFileFilter;
            }
            set
            {
                // A new filter set here does not receive the DisplayEntity hook or working
                // folders. Only later SetFileTypeSearchCondition calls write to it.
                if (value != null)
                {
                    m_CustomFileFilter = value;
                }
            }
        }

        /// <summary>
        /// True if browsing project workspace only.
        /// </summary>
        public bool BrowsingProjectWorkspaceOnly { get; set; }

        /// <summary>
        /// When the restriction is off, everything passes. When it is on, a file or folder passes
        /// only if MapToSource returns a non-null local path for its Vault path, and other entity
        /// types fail. Changing the flag later affects this test but not the folder list that was
        /// already built.
        /// </summary>
        protected bool IsEntityInProjectWorkspace(IEntity entity)
        {
            bool visible = false;
            if (BrowsingProjectWorkspaceOnly)
            {
                string destinedSrcPath = null;

                if (entity is FileIteration)
                {
                    FileIteration file = entity as FileIteration;

                    // A file with no parent cannot be mapped, so it is hidden.
                    if (null != file.Parent)
                    {
                        string fileVaultFullPath = System.IO.Path.Combine(file.Parent.FullName, file.EntityName);
                        destinedSrcPath = SystemOptions.WorkingFolderMapping.MapToSource(fileVaultFullPath);
                    }

                    visible = (null != destinedSrcPath);
                }
                else if (entity is Folder)
                {
                    Folder folder = entity as Folder;
                    destinedSrcPath = SystemOptions.WorkingFolderMapping.MapToSource(folder.FullName);
                    visible = (null != destinedSrcPath);
                }
            }
            else
            {
                visible = true;
            }
            return visible;
        }

        protected bool IsEntityVisible(IEntity entity)
        {
            bool visible = false;
            if (IsEntityInProjectWorkspace(entity))
            {
                visible = this.MatchesExtension(entity);
            }
            return visible;
        }

        /// <summary>
        /// Checks a specific entity's extension only.
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        protected bool MatchesExtension(IEntity entity)
        {
            // Non-file entities always pass. A file passes only if its name matches
            // m_FileTypeFilter.
            return ((entity is FileIteration) == false || m_FileTypeFilter.Matches(entity.EntityName));
        }

        /// <summary>
        /// Pure Acad files have "None" FileClassification.
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        protected bool IsPureAcadDwgFile(FileIteration file)
        {
            bool acadDwg = false;
            // Any other classification returns false. FilterForAcadDWGFiles keeps the true case,
            // and FilterForInventorDrawings hides it.
            if (file.FileClassification == FileClassification.None)
            {
                acadDwg = true;
            }
            return acadDwg;
        }
    }
}
