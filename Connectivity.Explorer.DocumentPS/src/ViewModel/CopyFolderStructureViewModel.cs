/*
 * Copies a Vault folder to a destination the user picks, optionally with its subfolders, folder
 * property values and permissions. The constructor chooses a default destination.
 * GetCopyToLocation lets the user pick another one, and IsValidName checks the new name and stores
 * it. DoCopy then builds a tree of FolderWrap snapshots and gathers ACLs, properties and
 * restrictions for them. It asks the user to confirm if any restrictions were found, then creates
 * the copies depth-first. The root copy's name comes from m_newFolderName, which is set only by
 * IsValidName, so that call must come before DoCopy; m_aclDict is filled while the tree is built
 * and read while folders are created.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.DocumentPS.ViewModel;
using static Connectivity.Explorer.Framework.RestrictionsDialog;
using Connectivity.Request.Document;
using Connectivity.Request.Document.Request.Acls;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Common.Services;
using Connectivity.Services.Document;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Forms;
using Autodesk.DataManagement.Client.Framework.Interfaces;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using VaultFolder = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder;
using Folder = Connectivity.Services.Document.Folder;
using EntAclSet = Connectivity.Request.Document.Request.Acls.EntAclSet;
using Autodesk.Connectivity.WebServices;
using Connectivity.Common.Enum;
using Connectivity.Request.Document.Request;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.DocumentPS.ViewModel
{
    public class CopyFolderStructureViewModel
    {
        /// <summary>
        /// Upper bound on a folder's full path length. ValidateName subtracts the destination path
        /// and one separator, so for a destination "$/Projects" (10 characters) the new name may be
        /// up to 256 - 11 = 245 characters.
        /// </summary>
        private const int MAX_LENGTH = 256;

        private Connection m_conn = ConnectionManager.Instance.Connection;

        private Folder m_sourceFolder;

        private string m_newFolderName;

        /// <summary>
        /// Source ACLs keyed by ACL id. It is filled only when CopyPermissions is set, and
        /// CreateFolder looks up both the normal and the system ACL of each folder here.
        /// </summary>
        private Dictionary<long, Request.Foundation.Currency.Acl> m_aclDict;

        /// <summary>
        /// Folders that the user is warned about before copying. BuildFolderHierarchy replaces this
        /// list on every call, and CheckForRestrictions reads it.
        /// </summary>
        private List<RestrictionReasonPair> m_restrictedFolders;

        public bool CopySubFolders { get; internal set; }

        public bool CopyPermissions { get; internal set; }

        public bool CopyProperties { get; internal set; }

        /// <summary>
        /// Root of the new copy, set by DoCopy. It is null if cancellation was requested before the
        /// root was created, or if the root is a library folder and the destination is neither a
        /// library nor the vault root.
        /// </summary>
        public Folder CreatedRootFolder { get; private set; }

        public Folder CopyToLocation { get; private set; }

        /// <summary>
        /// The default destination is the source's parent. For the vault root, which has no parent,
        /// the destination is the root itself.
        /// </summary>
        public CopyFolderStructureViewModel(Folder folder)
        {
            m_sourceFolder = folder;
            if (folder.IsVaultRoot)
            {
                CopyToLocation = folder;
            }
            else
            {
                CopyToLocation = RequestWrapper.GetParentFolderRequestWrapper(folder);
            }
        }

        /// <summary>
        /// Shows the Vault folder picker with the vault root as its only root, expanded one level.
        /// The same CanSelectFolder rules decide which folders can be picked and which rows are
        /// greyed out. If the dialog returns no folder, the previous destination is kept and
        /// returned.
        /// </summary>
        internal Folder GetCopyToLocation()
        {
            // Prepare required settings.
            var select = new SelectVaultFolderSettings(ExplorerApp.Application.GetVdfConnection());

            List<VaultFolder> rootFolders = new List<VaultFolder>();

            Autodesk.Connectivity.WebServices.Folder vaultRootFolder = ConnectionManager.Instance.Connection.WebServiceManager.DocumentService.GetFolderRoot();
            rootFolders.Add(new VaultFolder(ConnectionManager.Instance.Connection, vaultRootFolder));
            select.RootFolders = rootFolders;
            select.AllowNewFolderCreation = true;
            select.InitialLevelsOfTreeExpansion = 1;
            select.PersistenceKey = "CopyFolderSelectFolder";
            select.HelpContext = "ID_COPYFOLDER";
            select.ShowLinkedFolders = true;

            select.OptionsExtensibility.CanSelectFolderHandler = ((folder, path) =>
            {
                return this.CanSelectFolder(folder);
            });

            // Rows the user may not pick get the read-only background and inactive text colours,
            // so the tree shows the same rules the selection handler enforces.
            select.OptionsExtensibility.GetRowStyleHandler = (style, entity) =>
            {
                VaultFolder folder = entity as VaultFolder;
                if (folder != null && !this.CanSelectFolder(folder))
                {
                    style.BackColor = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ThemeState.ReadOnlyGridBackgroundColor;
                    style.ForeColor = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ThemeState.InactiveTextColor;
                }
            };

            var results = Library.SelectVaultFolder(select);

            if (results?.SelectedFolder != null)
            {
                CopyToLocation = new Folder(results.SelectedFolder);
            }
            return CopyToLocation;
        }

        /// <summary>
        /// Runs the name check first and checks uniqueness under the destination only if the name
        /// is valid. m_newFolderName receives the validator's final name even when the result is
        /// invalid. The method returns true exactly when no message was set.
        /// </summary>
        internal bool IsValidName(string text, out string message)
        {
            message = string.Empty;
            var vResult = this.ValidateName(text);
            if (!vResult.valid)
            {
                message = vResult.msg;
            }
            else if (!this.IsNameUnique(this.CopyToLocation.FullName + "/" + text))
            {
                message = Resource.NameNotUnique;
            }
            m_newFolderName = vResult.name;
            return string.IsNullOrEmpty(message);
        }

        /// <summary>
        /// A locked destination cannot receive the copy.
        /// </summary>
        internal bool IsValidPath()
        {
            return !CopyToLocation.Locked;
        }

        /// <summary>
        /// Probes whether the source folder's ACLs can be read. Service errors 303 and 309 mean
        /// false; any other service error is rethrown to the caller.
        /// </summary>
        internal bool CanChangePermissions()
        {
            try
            {
                RequestWrapper.GetEntityAclSetsRequestWrapper(m_sourceFolder);
            }
            catch (VaultServiceErrorException ex)
            {
                if (ex.ErrorCode == 303 || ex.ErrorCode == 309)
                {
                    return false;
                }

                throw ex;
            }

            return true;
        }

        /// <summary>
        /// Returns false only when restrictions were found and the user did not confirm. A
        /// cancelled run still returns true, and CreatedRootFolder may then hold a partial tree or
        /// null. Progress counts up from zero as each folder is created, out of the number of
        /// fetched subfolders.
        /// </summary>
        internal bool DoCopy(CancellationToken ctn, IProgressReporter reporter)
        {
            // build list of all subfolders
            FolderWrap sourceFolder = BuildFolderHierarchy(m_sourceFolder, out int childCount);

            // check for any folders user cannot update
            if (CheckForRestrictions())
            {
                return false;
            }

            // recurse through the hierarchy and copy folders
            int current = 0;
            CreatedRootFolder = CreateFolder(sourceFolder, CopyToLocation, ctn, reporter, ref current, childCount);

            return true;
        }

        /// <summary>
        /// Returns true when the copy should be aborted, that is, when there are restrictions and
        /// the user closed the dialog with anything other than Yes. Without restrictions no dialog
        /// is shown.
        /// </summary>
        private bool CheckForRestrictions()
        {
            if (m_restrictedFolders != null && m_restrictedFolders.Any())
            {
                // user does not have permissions on one or more folders
                // and/or the hierarchy contains a library folder but we
                // aren't copying to a library
                using (RestrictionsDialog errorList = new RestrictionsDialog(new System.Collections.ArrayList(m_restrictedFolders)))
                {
                    errorList.ItemsDisplay = true;
                    errorList.HasOverride = false;
                    errorList.Buttons = RestrictionsDialog.ButtonConfiguration.YesNo;
                    errorList.Type = RestrictionsDialog.DialogType.Warning;
                    errorList.ShowRestrictionTableLabel = true;

                    var msg = Resource.CopyFolderConfirm;
                    var info = Resource.CopyFolderRestrictionsInfo;
                    var yes = Resource.CopyFolderContinue;
                    var restriction = Resource.CopyFolderRestrictions;
                    errorList.SetColumnHeadersExplicit(Resource.CopyFolderSubFldrName, string.Empty);
                    errorList.SetMessagesExplicit(msg, info, yes, restriction);

                    return errorList.ShowDialog() != System.Windows.Forms.DialogResult.Yes;
                }
            }

            return false;
        }

        private bool IsNameUnique(string text)
        {
            return !RequestWrapper.FolderPathExistsRequestWrapper(text);
        }

        /// <summary>
        /// Maps the validator's error code to a result and a message. The message for BlankName and
        /// BlankFinalName is the same. Codes not listed give an invalid result with an empty
        /// message. Every result carries the validator's final name.
        /// </summary>
        private (bool valid, string msg, string name) ValidateName(string text)
        {
            // check name is valid
            // calculate the length allowed as destination might be deep within the tree
            int lenAllowed = MAX_LENGTH - (CopyToLocation.FullName.Length + 1);
            ValidateNameResultData valName = RequestWrapper.ValidateFolderNameWithMaxLengthRequestWrapper(text, lenAllowed);
            switch (valName.errorCode)
            {
                case ValidateNameErrorCode.NoError:
                    return (true, string.Empty, valName.finalName);
                case ValidateNameErrorCode.BlankName:
                    return (false, Resource.EmptyName, valName.finalName);
                case ValidateNameErrorCode.MaxLengthExceeded:
                    return (false, Resource.WarningMaxLength, valName.finalName);
                case ValidateNameErrorCode.IllegalCharacters:
                    return (false, Resource.WarningIllegalCharacters, valName.finalName);
                case ValidateNameErrorCode.BlankFinalName:
                    return (false, Resource.EmptyName, valName.finalName);
                default:
                    return (false, string.Empty, valName.finalName);
            }
        }

        /// <summary>
        /// A null folder is allowed. A locked folder is never allowed. A non-library source cannot
        /// go into a library folder. A library source can go only into library folders or the vault
        /// root.
        /// </summary>
        private bool CanSelectFolder(VaultFolder fldr)
        {
            if (fldr == null)
            {
                return true;
            }

            if (fldr.Locked)
            {
                return false;
            }

            // do not allow toggle between task and library folders
            if (!m_sourceFolder.IsLibrary && fldr.IsLibraryFolder)
            {
                return false;
            }

            if (m_sourceFolder.IsLibrary && !fldr.IsLibraryFolder && !fldr.IsVaultRoot)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fetches all subfolders of the source (called with true) in one request, and their count
        /// becomes the progress total. Each subfolder is wrapped, keyed by id. The source is added
        /// under the new name, so it is the only wrapper renamed.
        /// </summary>
        private FolderWrap BuildFolderHierarchy(Folder source, out int totalChildren)
        {
            // get list of all subfolders
            var subFolders = RequestWrapper.GetFoldersRequestWrapper(source, true);
            totalChildren = subFolders.Count;

            var folderWraps = subFolders.Select(x => new FolderWrap(x)).ToDictionary(x => x.ID, y => y);

            folderWraps.Add(m_sourceFolder.Id, new FolderWrap(m_sourceFolder, m_newFolderName));

            m_restrictedFolders = new List<RestrictionReasonPair>();

            if (CopyPermissions)
            {
                // Fetches the ACL sets of the source and all subfolders in one batch, so the
                // per-folder loop below works only on dictionaries.
                var folderAcls = RequestWrapper.GetEntityAclSetsRequestWrapper(folderWraps.Values.Select(x => x.Folder).ToArray());

                m_aclDict = folderAcls.Acls.ToDictionary(x => x.Id, y => y);

                var entAclDict = folderAcls.EntAcls.ToDictionary(x => x.EntityId, y => y);

                foreach (var idVal in folderWraps)
                {
                    var fw = folderWraps[idVal.Key];
                    fw.AclSet = entAclDict[idVal.Key];
                    // The folder's own ACL is used first. If it is not found and the set has
                    // SysOverrideBeh, the system ACL is checked instead; otherwise the folder is
                    // not checked for restrictions.
                    m_aclDict.TryGetValue(fw.AclSet.AclId, out Request.Foundation.Currency.Acl acl);
                    if (acl == null)
                    {
                        // get the system acl as fallback, only if parent override set
                        if (fw.AclSet.SysOverrideBeh)
                        {
                            m_aclDict.TryGetValue(fw.AclSet.SystemAclId, out acl);
                        }
                    }

                    if (acl != null)
                    {
                        // If the user has grant on the acl, continue to set Permissions
                        var useracePermissions = acl.Aces.Where(x => x.GroupUserId == ConnectionManager.Instance.Connection.UserID).Where(x => x.AccessPermissions.Any(y => y.Id == 2 && y.Value));
                        if (!useracePermissions.Any())
                        {
                            m_restrictedFolders.Add(new RestrictionReasonPair(fw.Folder.FullName, Resource.CopyFolderPermissionsRestrictions));
                            fw.HasPermissionsRestriction = true;
                        }
                    }
                }
            }

            if (CopySubFolders)
            {
                if (!source.IsLibrary)
                {
                    // When subfolders are copied from a non-library source, every library folder
                    // in the tree is listed as a restriction. CreateFolder later skips such
                    // folders, and their subtrees, unless the parent copy is a library or the
                    // vault root.
                    if (folderWraps.Values.Any(x => x.IsLib))
                    {
                        m_restrictedFolders.AddRange(folderWraps.Values.Where(x => x.IsLib).Select(x => new Explorer.Framework.RestrictionsDialog.RestrictionReasonPair(x.Folder.FullName, Resource.CopyFolderLibFolderRestrictions)));
                    }
                }
            }

            if (CopyProperties)
            {
                GatherProperties(folderWraps.Values.ToList());
            }

            // Links each wrapper to its parent's Children list. The source's parent is not in the
            // dictionary, so the source stays the single top of the tree that is returned.
            foreach (var idVal in folderWraps)
            {
                if (folderWraps.ContainsKey(idVal.Value.ParentID))
                {
                    folderWraps[idVal.Value.ParentID].Children.Add(idVal.Value);
                }
            }

            return folderWraps[m_sourceFolder.Id];
        }

        /// <summary>
        /// Reads all folder property definitions ("FLDR") and the values for every wrapped folder
        /// in one batched call, then gives each wrapper its own value map for CreateFolder to write
        /// back.
        /// </summary>
        private void GatherProperties(List<FolderWrap> folderWraps)
        {
            var foldrs = folderWraps.Select(x => x.Folder);
            var propDefs = RequestWrapper.GetPropertyDefinitions("FLDR");
            var propVals = RequestWrapper.GetPropertyValuesWrapper(new List<Request.Foundation.Currency.IEntity>(foldrs), propDefs);
            folderWraps.ForEach(x => x.PropertyValues = propVals.GetValues(x.Folder));
        }

        /// <summary>
        /// Creates one copy and then its children, depth-first, under the new folder. Cancellation
        /// is checked before each folder, so after a cancel no further folders are created and null
        /// is returned. The return values of the children are not used.
        /// </summary>
        private Folder CreateFolder(FolderWrap folder, Folder parentFolder, CancellationToken ctn, IProgressReporter reporter, ref int i, int total)
        {
            if (ctn.IsCancellationRequested)
            {
                return null;
            }

            if (folder.IsLib && !parentFolder.IsLibrary && !parentFolder.IsVaultRoot)
            {
                return null;
            }

            Folder newFolder = null;

            var fldrVdf = parentFolder.ConvertToVdfIEntity(m_conn) as VaultFolder;

            // A folder with a category is created through the folder manager so that the category
            // is kept. Otherwise the parent's AddFolder creates it without one.
            if (folder.Category != null)
            {
                newFolder = new Folder(m_conn.FolderManager.CreateFolder(fldrVdf, folder.Name, folder.IsLib, folder.Category));
            }
            else
            {
                newFolder = parentFolder.AddFolder(m_conn, folder.Name, folder.IsLib);
            }

            if (CopyProperties)
            {
                // Writes back each property value keyed by its definition. PropertyValues is set
                // only by GatherProperties, which runs under the same CopyProperties flag.
                RequestWrapper.UpdateFolderProperties(newFolder, folder.PropertyValues.ToDictionary(x => x.Key, y => (object)y.Value.Value));
            }

            // Copies the normal ACL and the system ACL separately, each only if it was fetched,
            // with propagation disabled.
            if (CopyPermissions && folder.AclSet != null && !folder.HasPermissionsRestriction)
            {
                if (m_aclDict.TryGetValue(folder.AclSet.AclId, out Request.Foundation.Currency.Acl fldrAcl))
                {
                    var updateFolderACL = new UpdateACL(ConnectionManager.Instance.Connection, newFolder, fldrAcl.Aces, PropagateType.Disabled);
                    RequestRuntimeManager.Instance.RequestExecutor.Execute(updateFolderACL);
                }

                if (m_aclDict.TryGetValue(folder.AclSet.SystemAclId, out Request.Foundation.Currency.Acl fldrSysAcl))
                {
                    var updateFolderSysACL = new UpdateSystemACL(ConnectionManager.Instance.Connection, newFolder, fldrSysAcl.Aces, PropagateType.Disabled);
                    RequestRuntimeManager.Instance.RequestExecutor.Execute(updateFolderSysACL);
                }
            }

            // Increments the shared counter before reporting, so the text reads like "3/10" after
            // the third folder.
            reporter.ReportProgress((++i).ToString() + "/" + total.ToString(), null, -1);

            if (CopySubFolders)
            {
                foreach (var child in folder.Children)
                {
                    CreateFolder(child, newFolder, ctn, reporter, ref i, total);
                }
            }

            return newFolder;
        }

        /// <summary>
        /// Snapshot of one source folder: its ids, the name to give the copy, library flag,
        /// resolved category, gathered ACL set and property values, and the wrappers of its direct
        /// children.
        /// </summary>
        private class FolderWrap
        {
            public FolderWrap(Folder folder, string name)
            {
                Folder = folder;
                ParentID = folder.ParentId;
                ID = folder.Id;
                Name = name;
                IsLib = folder.IsLibrary;
                // The category is looked up by id through the connection's category manager. It is
                // left null when the folder has no category info, which sends CreateFolder down
                // the AddFolder path.
                Category = folder.CategoryInfo == null ? null : m_conn.CategoryManager.FindCategory(folder.CategoryInfo.CategoryId);
                Children = new List<FolderWrap>();
            }

            /// <summary>
            /// Subfolders keep their source names; only the root is created under a new name.
            /// </summary>
            public FolderWrap(Folder fldr) : this(fldr, fldr.Name) { }

            public Folder Folder { get; set; }

            public long ParentID { get; }

            public long ID { get; }

            public string Name { get; }

            public List<FolderWrap> Children { get; }

            public bool IsLib { get; }

            public EntityCategory Category { get; }

            public Dictionary<Request.Foundation.Currency.PropertyDefinition, Request.Foundation.Currency.PropertyValue> PropertyValues { get; internal set; }

            public EntAclSet AclSet { get; internal set; }

            public bool HasPermissionsRestriction { get; set; }

            private Connection m_conn = ConnectionManager.Instance.Connection;
        }
    }
}
