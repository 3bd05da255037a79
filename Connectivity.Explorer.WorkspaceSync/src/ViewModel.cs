using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml;
using Autodesk.DataManagement.Client.Framework.Internal;
using Autodesk.DataManagement.Client.Framework.Vault.Internal;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.PropertyDefinitions;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Connectivity.Common;
using FileSystemUtils = Connectivity.Common.FileSystemUtils;

using Connectivity.Services.Document;
using Connectivity.Common.Vault.Interfaces;
using Autodesk.DataManagement.Client.Framework.Vault.Interfaces;
namespace Connectivity.Explorer.WorkspaceSync
{
    public class ViewModel
    {
        /// <summary>
        /// the data model backing the treelist
        /// contains all the folders, contained
        /// by reference entries for files
        /// and associated actions/results
        /// </summary>
        private IFileIdentityCache m_localFileIdentityCache;

        /// <summary>
        /// Hashtable mapping physical path to folder
        /// </summary>
        Dictionary<string, Folder> m_mapPhysicalPathToFolder = new Dictionary<string, Folder>();
        /// <summary>
        /// Hashtable mapping vault path to folder
        /// </summary>
        Dictionary<string, Folder> m_mapVaultPathToFolder = new Dictionary<string, Folder>();
        /// <summary>
        /// Hastable mapping physical path to files.
        /// One to one
        /// </summary>
        Dictionary<string, File> m_mapPhysicalPathToFile = new Dictionary<string, File>();
        /// <summary>
        /// Hashtable mapping Vault Paths to files.
        /// One to one
        /// </summary>
        Dictionary<string, File> m_mapVaultPathToFile = new Dictionary<string, File>();
        /// <summary>
        /// Hashtable mapping Files Master Ids to files.
        /// One to one
        /// </summary>
        Dictionary<long, File> m_mapFileMasterIdToFile = new Dictionary<long, File>();


        List<File> m_filesList = new List<File>();
        List<Folder> m_foldersList = new List<Folder>();

        /// <summary>
        /// settings for the UI mode
        /// </summary>
        Settings m_settings = new Settings( true );

        Connectivity.Services.Document.File.Attributes m_hiddenFilesVisibility;

        IMultiSiteSyncProvider m_askToAllowSync;
        
        /// <summary>
        /// per operation settings
        /// arguable if this belongs here as
        /// publically exposed
        /// </summary>
        bool m_deleteFiles = true;

        #region Constructors

        /// <summary>
        /// Creates the view model with the hidden files visibility
        /// and the multi-site sync provider
        /// </summary>
        /// <param name="hiddenFilesVisibility"></param>
        /// <param name="askToAllowSynch"></param>
        public ViewModel(Connectivity.Services.Document.File.Attributes hiddenFilesVisibility, IMultiSiteSyncProvider askToAllowSynch)
            : this()
        {
            m_hiddenFilesVisibility = hiddenFilesVisibility;
            m_askToAllowSync = askToAllowSynch;
        }

        /// <summary>
        /// Default constructor for the view model
        /// </summary>
        public ViewModel()
        {

        }




        #endregion



        /// <summary>
        /// returns a path "prepped" for use with the hash tables
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string PreparePath(string path)
        {
            // Trailing spaces and slashes are trimmed and the text is lower-cased, so "C:\Work\"
            // and "c:\work" map to the same key. Every lookup in the path maps must go through
            // this method, or a differently cased or slash-terminated path will miss its entry.
            return path.TrimEnd( " \\/".ToCharArray() ).ToLower();
        }

        #region Properties

        /// <summary>
        /// Gets/sets the workspace sync settings
        /// </summary>
        public Settings WorkspaceSyncSettings
        {
            get { return m_settings; }
            set { m_settings = value; }
        }

        /// <summary>
        /// Flag indicating if hidden files are visible
        /// </summary>
        public bool HiddenFilesShown
        {
            // Hidden files count as shown only when the visibility value is exactly
            // Attributes.Normal.
            get { return m_hiddenFilesVisibility == Connectivity.Services.Document.File.Attributes.Normal;}
        }
        public Connectivity.Services.Document.File.Attributes HiddenFilesVisibility
        {
            get { return m_hiddenFilesVisibility; }
            set { m_hiddenFilesVisibility = value; }

        }
        public IMultiSiteSyncProvider AskToAllowSynch
        {
            get { return m_askToAllowSync; }
            set { m_askToAllowSync = value; }
        }

        /// <summary>
        /// gets/sets the whether the operate
        /// should delete excess files or leave as is
        /// </summary>
        public bool DeleteFiles
        {
            get { return m_deleteFiles; }
            set { m_deleteFiles = value; }
        }

        /// <summary>
        /// gets/sets the whether the operate
        /// should delete excess folders or leave as is
        /// </summary>
        public bool DeleteFolders
        {
            // This reads from the settings object and is not the per-operation DeleteFiles flag
            // above.
            get { return m_settings.DeleteFolders; }
        }

        /// <summary>
        /// gets/sets the local file identities cache that tracks the 
        /// checksums of files in the local cache and will be saved after the sync
        /// </summary>
        public IFileIdentityCache IdentityCache
        {
            get { return m_localFileIdentityCache; }
            set{ m_localFileIdentityCache = value; }
        }
        #endregion

        #region API

        /// <summary>
        /// gets the copy of settings
        /// </summary>
        /// <returns></returns>
        public Settings GetCopyOfSettings()
        {
            // The result is a deep copy for filters, expirations and overrides, so editing it does
            // not change the live settings until it is assigned back.
            return m_settings.Clone() as Settings;
        }
        /// <summary>
        /// returns all the file objects
        /// mapped hashes are by default physical path so that would
        /// be order in which we return
        /// </summary>
        /// <returns></returns>
        public ICollection<File> GetFiles()
        {
            // The files come from the physical-path map. This includes files that were left out of
            // m_filesList because of a name mismatch. Dictionary enumeration order is not
            // guaranteed.
            return m_mapPhysicalPathToFile.Values;
        }

        /// <summary>
        /// returns all the folder objects in the data model
        /// </summary>
        /// <returns></returns>
        public ICollection<Folder> GetFolders()
        {
            return m_foldersList;
        }

        /// <summary>
        /// returns an individual model file instance
        /// by physical file name
        /// </summary>
        /// <param name="physicalPath"></param>
        /// <returns></returns>
        public File GetFileByPhysicalPath( string physicalPath)
        {
            physicalPath = PreparePath( physicalPath);
            if (m_mapPhysicalPathToFile.ContainsKey(physicalPath))
            {
                return m_mapPhysicalPathToFile[physicalPath];
            }
            return null;
        }

        /// <summary>
        /// returns an individual file by its masterid
        /// </summary>
        /// <param name="masterId"></param>
        /// <returns></returns>
        public File GetFileByMasterId( long masterId )
        {
            if (m_mapFileMasterIdToFile.ContainsKey(masterId))
            {
                return m_mapFileMasterIdToFile[masterId];
            }
            return null;
        }

        /// <summary>
        /// Returns a folder by physical path, elsewhere you may want to use other factor methods
        /// </summary>
        /// <param name="physicalPath"></param>
        /// <returns></returns>
        public Folder GetFolderByPhysicalPath(string physicalPath)
        {
            physicalPath = PreparePath ( physicalPath);
            if (m_mapPhysicalPathToFolder.ContainsKey(physicalPath))
            {
                return m_mapPhysicalPathToFolder[physicalPath];
            }
            return null;
        }

        /// <summary>
        /// adds a folder to the data model
        /// </summary>
        /// <param name="dirInfo">passed when this was triggered from the local filesystem</param>
        /// <param name="vaultFolder">passed in when the data model was initialized from vi parameters</param>
        /// <returns></returns>
        public Folder AddFolder(DirectoryInfo dirInfo, Connectivity.Services.Document.Folder vaultFolder)
        {

            if (dirInfo == null && vaultFolder == null)
            {
                throw new ArgumentNullException("Both dirInfo and vaultFolder are null");
            }
            Folder newFolder = null;

            // if the physical folder exists in the data model
            // pass back the existing instance
            if (dirInfo != null && m_mapPhysicalPathToFolder.ContainsKey(PreparePath(dirInfo.FullName)))
            {
                newFolder = m_mapPhysicalPathToFolder[PreparePath(dirInfo.FullName)];
            }
            // else if the vault folder exists in the data model
            // pass back the existing instance
            else if (vaultFolder != null && m_mapVaultPathToFolder.ContainsKey(PreparePath(vaultFolder.FullName)))
            {
                newFolder = m_mapVaultPathToFolder[PreparePath(vaultFolder.FullName)];
            }
            //  we dont know about this at all
            //  add to the data model
            //  generate the context folder
            // add to the hashtables
            else
            {
                // Folder's constructor throws on a null dirInfo, so a vault-only call that matches
                // nothing fails here.
                newFolder = new Folder(dirInfo, vaultFolder);
                m_foldersList.Add(newFolder);
                if (dirInfo != null)
                {
                    m_mapPhysicalPathToFolder.Add(PreparePath(dirInfo.FullName), newFolder);
                }
                if (vaultFolder != null)
                {
                    m_mapVaultPathToFolder.Add(PreparePath(vaultFolder.FullName), newFolder);
                }
            }
            return newFolder;
        }

        /// <summary>
        /// Removes a folder from the model, this is only
        /// used when the operation is asked to delete folders
        /// </summary>
        /// <param name="dirInfo"></param>
        public void DeleteFolder( DirectoryInfo dirInfo )
        {
            Folder folderToDelete = null;
            // PreparePath runs before the null test, so a null dirInfo throws
            // NullReferenceException rather than being skipped.
            string path = PreparePath(dirInfo.FullName);
            if (dirInfo != null && m_mapPhysicalPathToFolder.ContainsKey(path))
            {
                folderToDelete = m_mapPhysicalPathToFolder[path];
            }
            if (folderToDelete != null)
            {
                // Folders paired with a vault folder stay in the model. Only purely local folders
                // are dropped. The vault-path map is never touched here.
                if (folderToDelete.VaultFolder == null)
                {
                    // only remove from the hashtable and treelist
                    // vault contexts the folder physical existence is redundant
                    m_mapPhysicalPathToFolder.Remove(path);
                    m_foldersList.Remove(folderToDelete);
                }
            }
        }

        /// <summary>
        /// Adds a file to the data model. The operate uses
        /// both a physical fileinfo and a vault file to represent a pair.
        /// The vaultfile can be null if the file being processed is 
        /// not nested under the vault working folder
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <param name="vaultFile"></param>
        /// <param name="contextFolder"></param>
        /// <returns></returns>
        public File AddFile ( FileInfo fileInfo, Connectivity.Services.Document.File vaultFile, Connectivity.Services.Document.Folder contextFolder)
        {
            return this.AddFile( fileInfo, vaultFile, contextFolder, true );
        }

        // Internal method for adding files, allows control of checking the context folder.
        public File AddFile ( FileInfo fileInfo, Connectivity.Services.Document.File vaultFile, Connectivity.Services.Document.Folder contextFolder, bool checkContext)
        {
            bool addToList = true;
            // test parameters held only for debugging right now...
            if (fileInfo == null && vaultFile == null)
            {
                throw new ArgumentNullException("Both fileInfo and vaultFile cannot be null");
            }
            if (checkContext && (vaultFile != null && contextFolder == null))
            {
                throw new ArgumentNullException("A context folder must be specified if a vault file is specified");
            }
            // A physical file is always required. This is because File's constructor and the
            // physical-path map both depend on it, even when a vault file is given.
            if ( (fileInfo == null) )
            {
                throw new ArgumentException ( "FileInfo must be supplied if no context folder is supplied.");
            }

            // add to the hashtable
            File newFile = null;
            // mounted as part of the drive structure.
            // always happens for the check point scenario
            // and in the cache if the user is "popping"
            //
            if (contextFolder == null)
            {
                // get the context folder from the dataModel
                // if its not in there we have a problem!
                string contextPhysicalFolderPath = PreparePath(fileInfo.DirectoryName);
                if (!m_mapPhysicalPathToFolder.ContainsKey(contextPhysicalFolderPath))
                {
                    throw new Exception("Physical context folder not added to data model");
                }
                Folder contextModelFolder = m_mapPhysicalPathToFolder[contextPhysicalFolderPath];
                newFile = new File(fileInfo, vaultFile, contextModelFolder);
                // The File constructor already calls AddFile on its context folder. Folder.AddFile
                // ignores the repeat, so the file is listed once.
                contextModelFolder.AddFile(newFile);
            }
            // physical file is not necessarily in a mounted folder...
            else
            {
                string contextVaultPathFolder = PreparePath(contextFolder.FullName);
                if (!m_mapVaultPathToFolder.ContainsKey(contextVaultPathFolder))
                {
                    throw new Exception("Vault context folder not added to data model");
                }
                Folder contextModelFolder = m_mapVaultPathToFolder[contextVaultPathFolder];
                newFile = new File(fileInfo, vaultFile, contextModelFolder);
                contextModelFolder.AddFile(newFile);
            }

            if (fileInfo != null)
            {
                // Dictionary.Add throws if the same physical path is added twice. Callers must add
                // each local file only once.
                m_mapPhysicalPathToFile.Add(PreparePath(fileInfo.FullName), newFile);
            }

            // a strange case, the vault file is the same
            // file as the child with a different case!
            // 2010 was calc'ing the wrong vault path 
            // Without a given context folder, the vault folder paired with the model folder that
            // holds the file is used. If there is none, the vault maps are not updated.
            Connectivity.Services.Document.Folder vaultContextFolder = contextFolder != null ? contextFolder : newFile.ContextFolder.VaultFolder;
            if (vaultFile != null && vaultContextFolder != null)
            {
                string join = vaultContextFolder.FullName;
                
                // Vault paths use '/'. A separator is inserted unless the folder path already ends
                // with one. For example, "$/Proj" plus "a.dwg" gives "$/proj/a.dwg" after
                // PreparePath.
                if (!join.EndsWith('/'.ToString()))
                {
                    join = join + "/" + vaultFile.Name;
                }
                else
                {
                    join = join + vaultFile.Name;
                }
                
                string vaultPath = PreparePath(join);
                // When the local name and the vault name differ by more than case, the file stays
                // out of the vault-path map, the master-id map and m_filesList. It is still in the
                // physical-path map and its folder.
                if (String.Compare(fileInfo.Name, vaultFile.Name, true ) != 0)
                {
                    return newFile;
                }
                    // Dictionary.Add throws on a second file with the same prepared vault path.
                    m_mapVaultPathToFile.Add(vaultPath, newFile);
                // Several local files can share one vault master id. Only the first one added is
                // kept for GetFileByMasterId.
                if (!m_mapFileMasterIdToFile.ContainsKey(newFile.VaultFile.MasterId))
                {
                    m_mapFileMasterIdToFile.Add(newFile.VaultFile.MasterId, newFile);
                }
            }
            // check if it should be added to the list
            // applying some rules for not to add files that physically exist on the filesystem
            // just to record that the data is currently known
            // 
            // this captures files under all the working folders and not yet associated
            // working folders
            if (addToList)
            {
                m_filesList.Add(newFile);
            }
            return newFile;
        }

        /// <summary>
        /// this removes a local file from the model
        /// this only happens if were not really caring about the 
        /// non vault controlled files and we are planning to remove them by performing 
        /// a file-folder wildcard delete. As a result the only way the model
        /// would know about this is if its a vaulted file whis is currently 
        /// "under cache" e.g exists on the filesystem but not under one of the working folders
        /// that the operation is aware of
        /// </summary>
        /// <param name="fileInfo"></param>
        public void DeleteFile( FileInfo fileInfo )
        {
            File fileToRemove = null;
            // A null fileInfo throws here before the null test below.
            string path = PreparePath(fileInfo.FullName);
            if (fileInfo != null && m_mapPhysicalPathToFile.ContainsKey(path))
            {
                fileToRemove = m_mapPhysicalPathToFile[path];
            }
            if (fileToRemove != null)
            {
                // Only files with no vault pairing are removed. Vaulted entries stay mapped by
                // physical path, vault path and master id.
                if (fileToRemove.VaultFile == null)
                {
                    // only remove from the hashtable and treelist
                    // vault contexts the folder physical existence is redundant
                    m_mapPhysicalPathToFile.Remove(path);
                    m_filesList.Remove(fileToRemove);
                }
            }
        }

        /// <summary>
        /// Assigns an action type to a File
        /// calls on overload with a flag to say to assign the shared instance
        /// to the model.
        /// If the file is already processed and performed an action
        /// that successfully it will not reassign the action 
        /// checks for path-file type settings
        /// </summary>
        /// <param name="action"></param>
        /// <param name="file"></param>
        public void AssignAction(ActionType action, File file)
        {
            AssignAction(action, file, true);
        }

        /// <summary>
        /// Assigns an action type to a File optionally stopping shared instance assignment
        /// the internal check handles the case where the miss linked instance is forced against
        /// the model
        /// If the file is already processed and performed an action
        /// this will return 
        /// </summary>
        /// <param name="action"></param>
        /// <param name="file"></param>
        /// <param name="assignShareInstance"></param>
        private void AssignAction(ActionType action, File file, bool assignShareInstance)
        {
            if (file == null)
            {
                throw new ArgumentNullException("file");
            }
            // The action is overwritten unconditionally. The assignShareInstance flag has no
            // effect on this path.
            file.Action = action;
        }

        /// <summary>
        /// Checks the file against the "surface" settings
        /// eg the common settings that might be exposed on a dialog
        /// common being autodelete and expirations
        /// this function assumes that the file is inexistance and skips checking file existance
        /// </summary>
        /// <param name="file"></param>
        /// <returns>returnsdefaultfileAction</returns>
        public ActionType CheckFileAgainstAutoDeleteFilters( File file)
        {
            if (file == null)
            {
                throw new ArgumentNullException("file");
            }
            // The return value is the action the caller should assign; file.Action itself is left
            // unchanged. The order of checks is: no filters or a missing file keeps the current
            // action, and only a neutral or auto-delete state can become AutoDeleteFiltered.
            ActionType currentFileAction = file.Action;
            if (WorkspaceSyncSettings.AutoDeleteFilters.Count == 0)
            {
                return currentFileAction;
            }
            if (!file.FileInfo.Exists)
            {
                return currentFileAction;
            }
            // Actions such as DownloadNew or RemoveExpiredVaulted are never replaced by a filter
            // match. RemoveExpiredNonVaulted can be upgraded to AutoDeleteFiltered.
            if (currentFileAction == ActionType.None || currentFileAction == ActionType.AutoDeleteFiltered
                || currentFileAction == ActionType.Unassigned || currentFileAction == ActionType.RemoveExpiredNonVaulted)
            {
                foreach (AutoDeleteFilter filter in WorkspaceSyncSettings.AutoDeleteFilters)
                {
                    if (filter.FileMatchesFilter(file))
                    {
                        return ActionType.AutoDeleteFiltered;
                    }
                }
            }
            // When no enabled filter matches any more, an earlier AutoDeleteFiltered or Unassigned
            // action falls back to None.
            if (currentFileAction == ActionType.AutoDeleteFiltered)
            {
                return ActionType.None;
            }
            else if (currentFileAction == ActionType.Unassigned)
            {
                return ActionType.None;
            }
            else
            {
                return currentFileAction;
            }
        }

        /// <summary>
        /// Checks the file against the "surface" settings
        /// eg the common settings that might be exposed on a dialog
        /// common being autodelete and expirations
        /// this function assumes that the file is inexistance and skips checking file existance
        /// </summary>
        /// <param name="file"></param>
        /// <returns>returnsdefaultfileAction</returns>
        public ActionType CheckFileAgainstExpirationSettings(  File file )
        {
            if (file == null)
            {
                throw new ArgumentNullException("file");
            }
            ActionType currentFileAction = file.Action;

            // An auto-delete result takes precedence over global expiration and is returned
            // untouched.
            if (currentFileAction == ActionType.AutoDeleteFiltered)
            {
                return currentFileAction;
            }
            if (!file.FileInfo.Exists)
            {
                return currentFileAction;
            }
            // non vaulted file
            if (file.VaultFile == null)
            {
                // The non-vaulted and vaulted settings are separate. With default settings,
                // non-vaulted files expire after 3 weeks and vaulted files after 2 weeks.
                if (m_settings.NonVaultedFilesExpiration.IsFileExpired(file))
                {
                    return ActionType.RemoveExpiredNonVaulted;
                }
                else
                {
                    // An earlier expiry verdict is undone when the file no longer qualifies. Other
                    // actions pass through unchanged.
                    if (currentFileAction == ActionType.RemoveExpiredNonVaulted)
                    {
                        return ActionType.None;
                    }
                }
            }
            // vaulted file
            else
            {
                if (m_settings.VaultedFilesExpiration.IsFileExpired(file))
                {
                    // A hidden vaulted file gets its own action only while hidden files are not
                    // shown.
                    if (file.VaultFile.Hidden == true && this.HiddenFilesShown == false)
                    {
                        return ActionType.RemoveExpiredVaultedHidden;
                    }
                    else
                    {
                        return ActionType.RemoveExpiredVaulted;
                    }
                }
                else
                {
                    if (currentFileAction == ActionType.RemoveExpiredVaultedHidden ||
                    currentFileAction == ActionType.RemoveExpiredVaulted)
                    {
                        return ActionType.None;
                    }
                }
            }
            return currentFileAction;
        }



        /// <summary>
        /// Checks the file agains the expiration overrides's
        /// trying to locate a override path that matches the files location
        /// if one is found it uses that expiration override settings to check expiration
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public ActionType CheckFileAgainstExpirationOverrides( File file )
        {
            if (file == null)
            {
                throw new ArgumentNullException("file");
            }
            ActionType currentFileAction = file.Action; 
            
            if (!file.FileInfo.Exists)
            {
                return currentFileAction;
            }

            string foundPath = string.Empty;
            ExpirationOverride foundOverride = null;
            // The matching override with the longest normalized path wins, so the most specific
            // folder or file override applies. For example, "c:\work\a" beats "c:\work". An
            // override of equal length found later does not replace the first one.
            foreach (ExpirationOverride xpOverride in m_settings.ExpirationOverrides.Values)
            {
                if (xpOverride.NormalizedPath.Length > foundPath.Length)
                {
                    if (xpOverride.DoesOverrideMatchPath(file) == true)
                    {
                        foundOverride = xpOverride;
                        foundPath = xpOverride.NormalizedPath;
                    }
                }
            }

            if (foundOverride != null)
            {
                // With a matching override, a never-expire setting cancels an auto-delete verdict.
                // Any other override keeps it.
                if (file.Action == ActionType.AutoDeleteFiltered)
                {
                    if (foundOverride.NeverExpire)
                    {
                        return ActionType.None;
                    }
                    else
                    {
                        return ActionType.AutoDeleteFiltered;
                    }
                }
                // checkPath is false because DoesOverrideMatchPath was already confirmed in the
                // loop above.
                if (foundOverride.IsFileExpired(file, false ) == true)
                {
                    if (file.VaultFile == null)
                    {
                        return ActionType.RemoveExpiredNonVaulted;
                    }
                    else
                    {
                        if (file.VaultFile.Hidden == true && this.HiddenFilesShown == false)
                        {
                            return ActionType.RemoveExpiredVaultedHidden;
                        }
                        else
                        {
                            return ActionType.RemoveExpiredVaulted;
                        }
                    }
                }
                else
                {
                    // Any earlier expiry verdict is reset to None, as in
                    // CheckFileAgainstExpirationSettings.
                    if (file.Action == ActionType.RemoveExpiredNonVaulted ||
                        file.Action == ActionType.RemoveExpiredVaulted ||
                        file.Action == ActionType.RemoveExpiredVaultedHidden)
                    {
                        return ActionType.None;
                    }
                }
            }
          
            return currentFileAction;
        }

        #endregion

        #region utility methods

        /// <summary>
        /// Internal method for workspace syncs to get the 
        /// right folders meta data. Takes a file path and determine the
        /// folder paths.
        /// </summary>
        /// <param name="vaultPath"></param>
        /// <returns></returns>
        public static string GetVaultFolderPath(string vaultPath)
        {
            string ret = string.Empty;
            // Trailing '/' is ignored before the search. For example, "$/a/b.dwg" gives "$/a", and
            // "$/a/" gives "$". A path with no '/' is returned unchanged.
            int index = vaultPath.TrimEnd('/').LastIndexOf(
                '/');
            if (index == -1)
            {
                ret = vaultPath;
            }
            else
            {
                ret = vaultPath.Substring(0, index);
            }
            return ret;
        }
        #endregion

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #region Local File Id Cache Methods
        public void SaveIdentityCache(Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vdfConn, bool updateCache)
        {
            // The cache is changed only for successful actions. Files that failed or were not
            // processed keep their old identity. The cache is saved even when updateCache is
            // false.
            if (updateCache)
            {
                // update the cache and then save the cache with all other files and their checksums
                foreach (File modelFile in this.GetFiles())
                {
                    switch (modelFile.Action)
                    {
                        // these 3 are diff cases
                        case ActionType.DownloadNew:
                        case ActionType.DownloadOverwrite:
                        case ActionType.ResetTimeStamp:
                            {
                                if (modelFile.VaultFile != null && modelFile.FileInfo != null &&
                                    modelFile.Result == ResultType.Successful)
                                {
                                    IdentityCache.UpdateFileIdentity(
                                        new Autodesk.DataManagement.Client.Framework.Currency.FilePathAbsolute(modelFile.FileInfo.FullName), (int)modelFile.VaultFile.FileVersion.Checksum);
                                        
                                }
                            }
                            break;

                        // These are all plain delete case
                        case ActionType.RemoveExpiredVaulted:
                        case ActionType.RemoveExpiredNonVaulted:
                        case ActionType.RemoveExpiredVaultedHidden:
                        case ActionType.AutoDeleteFiltered:
                        case ActionType.DeleteRemovedFromVault:
                            {
                                // The delete cases drop the identity without needing a vault file,
                                // so non-vaulted removals are also cleared.
                                if (modelFile.FileInfo != null && modelFile.Result == ResultType.Successful)
                                {
                                    IdentityCache.DeleteFileIdentity(new Autodesk.DataManagement.Client.Framework.Currency.FilePathAbsolute(modelFile.FileInfo.FullName));
                                }
                            }
                            break;
                    }
                }
            }
            IdentityCachePersister.SaveCache(vdfConn, this.IdentityCache);
        }
        #endregion Local File Id Cache Methods
        #endregion

        #region Nested class decleration
        /// <summary>
        /// Represents the concept of a indvidual file in a pair
        /// </summary>
        /// Connectivity.Explorer.WorkspaceSync.ViewModel.File class
        public class File
        {
            #region fields

            /// <summary>
            /// Vault metadata is available if the file is in the ExtendedWorkingFolder
            /// Otherwise, it's just the physical file.
            /// </summary>
            Connectivity.Services.Document.File m_vaultFile;
            FileInfo m_physicalFile;
            long m_physicalFileChecksum; 

            /// <summary>
            /// What kind of action was supplied to this data model file
            /// </summary>
            ActionType m_actionType;

            /// <summary>
            /// Indicator if the file is checked out
            /// </summary>
            bool m_physicalFileLocked;

            /// <summary>
            /// Flag indicating if this file should be included in the
            /// synchronization operation.
            /// </summary>
            bool m_includedInSync = true;

            /// <summary>
            /// Indicator if this file can ever be excluded
            /// using the exclude selection toggle button.
            /// Some files cannot ever be excluded (i.e. checked out files)
            /// </summary>
            bool m_canBeExcluded = true;


            /// <summary>
            /// Gets/sets the context folder of the file.
            /// This can be null
            /// </summary>
            Folder m_contextFolder;

            /// <summary>
            /// Tracks the result type the action has had against this file 
            /// i.e successful/unsuccessful/notattempted etc
            /// </summary>
            ResultType m_resultType;

            /// <summary>
            /// Result text performed
            /// </summary>
            string m_resultText = string.Empty;

            #region data mapping
            #region Dictionaries
            /// <summary>
            /// Dependencies who this file depends upon. This is also 
            /// duplicated as a list for data representation. Indexed
            /// by MasterId
            /// </summary>
            Dictionary<long, File> m_parentDependencies = new Dictionary<long, File>();

            /// <summary>
            /// Dependencies what files depends upon this file. This is also 
            /// dupliated in a list for data representation. Indexed by MasterId
            /// </summary>
            Dictionary<long, File> m_childDependencies = new Dictionary<long, File>();
            #endregion Dictionaries
            #region Collections
            /// <summary>
            /// Enumerates the parents of a file
            /// </summary>
            public IEnumerable<File> Parents
            {
                get { return m_parentDependencies.Values; }
            }

            /// <summary>
            /// Enumerates the children of a file
            /// </summary>
            public IEnumerable<File> Children
            {
                get { return m_childDependencies.Values; }
            }
            #endregion Collections
            #endregion data mapping

            #region expiration
            List<AutoDeleteFilter> m_parentAutoDeleteFilters = new List<AutoDeleteFilter>();
            /// <summary>
            /// File created date...
            /// </summary>
            DateTime m_createDate;

            /// <summary>
            /// All file versions info of this file
            /// </summary>
            List<FileVersion> m_allFileVersions = null;
            #endregion expiration
            #endregion fields
            #region Construction/Finalization
            /// <summary>
            /// Construction registers the file with its context folder. The view model's AddFile
            /// then registers it again, and that duplicate is ignored.
            /// </summary>
            public File( FileInfo physicalFile, Connectivity.Services.Document.File vaultFile, Folder contextFolder)
            {
                if (physicalFile == null)
                {
                    throw new ArgumentNullException("physicalFile");
                }
                if (contextFolder == null)
                {
                    throw new ArgumentNullException("contextFolder");
                }
                m_physicalFile = physicalFile;
                m_vaultFile = vaultFile;
                m_contextFolder = contextFolder;
                m_contextFolder.AddFile(this);

            }
            #endregion Construction/Finalization
            #region properties
            /// <summary>
            /// gets/sets the Connectivity.Services.Document.File for this item
            /// </summary>
            public Connectivity.Services.Document.File VaultFile
            {
                get { return m_vaultFile; }
                set { m_vaultFile = value; }
            }

            /// <summary>
            /// returns whether this file is on server or not.
            /// </summary>
            public bool IsOnServer
            {
                get { return !(m_vaultFile == null); }
            }

            /// <summary>
            /// gets/sets the context folder
            /// </summary>
            public Folder ContextFolder
            {
                get { return m_contextFolder; }
                set { m_contextFolder = value; }
            }
            /// <summary>
            /// Gets the Physical File location
            /// </summary>
            public FileInfo FileInfo
            {
                get { return m_physicalFile; }
            }

            /// <summary>
            /// gets/sets the action enum type
            /// </summary>
            public ActionType Action
            {
                get { return m_actionType; }
                set { m_actionType = value; }
            }

            /// <summary>
            /// gets/sets whether this file is excluded from sync operation.
            /// It sets this off automatically if the file is checked out.
            /// 
            /// Don't allow setting the value to true if the file is checked out.
            /// </summary>
            public bool IncludeInSync
            {
                get { return m_includedInSync; }
                // A locked file can never be included. Setting true while Locked is set leaves the
                // value false.
                set 
                {
                    m_includedInSync = value;

                    // if the file physically locked, then
                    // its not subject to any operation
                    if (m_physicalFileLocked)
                    {
                        m_includedInSync = false;
                    }
                }
            }

            /// <summary>
            /// gets/sets whether the file can be excluded from 
            /// the sync operation.  It sets to false automatically if the file is checked out.
            /// It is set to false if the file association is null
            /// 
            /// That means its an unassociated file
            /// </summary>
            public bool CanBeExcluded
            {
                get { return m_canBeExcluded; }
                set { m_canBeExcluded = value; }
            }

            /// <summary>
            /// gets/sets the status of the result set
            /// </summary>
            public ResultType Result
            {
                get { return m_resultType; }
                set { m_resultType = value; }
            }

            /// <summary>
            /// gets/sets the result text
            /// </summary>
            public string ResultText
            {
                get { return m_resultText; }
                set { m_resultText = value; }
            }

            string m_vaultStatus = string.Empty;
            /// <summary>
            /// Applies a vault status text
            /// </summary>
            public string VaultStatus
            {
                get { return m_vaultStatus; }
                set { m_vaultStatus = value; }
            }

            /// <summary>
            /// gets/sets if the physical file is locked,
            /// AutoCAD does this, but also the UI should always make this qucik to respond to
            /// </summary>
            public bool Locked
            {
                get { return m_physicalFileLocked; }
                // Locking forces exclusion. Unlocking does not restore inclusion, so the flag must
                // be set again afterwards.
                set { m_physicalFileLocked = value;

                if (m_physicalFileLocked)
                {
                    m_includedInSync = false;
                }
            }
            }

            /// <summary>
            /// gets/set checksum of file.
            /// </summary>
            public long Checksum
            {
                get { return m_physicalFileChecksum; }
                set { m_physicalFileChecksum = value; }
            }

            public DateTime CreateDate
            {
                get { return m_createDate; }
                set { m_createDate = value; }
            }

            public List<FileVersion> AllFileVersions
            {
                get { return m_allFileVersions; }
                set { m_allFileVersions = value; }
            }

            #endregion properties
            #region methods

            /// <summary>
            /// group a pair association
            /// </summary>
            /// <param name="child"></param>
            public void AddChild(File child)
            {
                if (child == null)
                {
                    throw new ArgumentNullException("child");
                }
                // Dependencies are keyed by master id, so files without a vault pairing cannot be
                // linked, and duplicates are ignored.
                if (child.VaultFile == null)
                {
                    return;
                }
                if (!m_childDependencies.ContainsKey(child.VaultFile.MasterId))
                {
                    m_childDependencies.Add(child.VaultFile.MasterId, child);
                }
            }

            /// <summary>
            /// group a pair association
            /// </summary>
            /// <param name="parent"></param>
            public void AddParent(File parent)
            {
                if (parent == null)
                {
                    throw new ArgumentNullException("parent");
                }
                if (parent.VaultFile == null)
                {
                    return;
                }
                if (!m_parentDependencies.ContainsKey(parent.VaultFile.MasterId))
                {
                    m_parentDependencies.Add(parent.VaultFile.MasterId, parent);
                }
            }

            #endregion methods
        }

        /// <summary>
        /// ViewModel.Folder
        /// </summary>
        public class Folder
        {
            #region Fields
            /// <summary>
            /// reference to the  folder
            /// </summary>
            Connectivity.Services.Document.Folder m_vaultFolder;
            /// <summary>
            /// reference to the physical folder might be null on construction
            /// </summary>
            DirectoryInfo m_physicalFolder;

            string m_workingFolder = string.Empty;

            List<File> m_containedFiles = new List<File>();
            #endregion Fields

            #region construction finalization
            /// <summary>
            /// Initializes a new instance of a Folder
            /// based on a file and the file context location
            /// if the file and context are the same... +user/..c could be its the same
            /// </summary>
            /// <param name="physicalFolder"></param>
            /// <param name="vaultFolder"></param>
            public Folder(DirectoryInfo physicalFolder, Connectivity.Services.Document.Folder vaultFolder)
            {
                //test parameters held only for debugging right now...
                if (physicalFolder == null)
                {
                    throw new ArgumentNullException("physicalFolder");
                }
                m_physicalFolder = physicalFolder;
                m_vaultFolder = vaultFolder;
            }
            #endregion construction/finalization
            #region Properties

            /// <summary>
            /// Gets the contained files for the folder
            /// </summary>
            public IList<File> ContainedFiles
            {
                get { return m_containedFiles; }
            }
            /// <summary>
            /// Helper for grouping files that are in the folder
            /// </summary>
            /// <param name="file"></param>
            public void AddFile( File file)
            {
                // Repeated adds are ignored, and an existing context folder on the file is never
                // replaced.
                if (!m_containedFiles.Contains(file))
                {
                    m_containedFiles.Add(file);
                }
                if (file.ContextFolder == null)
                {
                    file.ContextFolder = this;
                }
            }
            /// <summary>
            /// gets the vault folder information
            /// may be null if its a pure filesystem based folder
            /// </summary>
            public Connectivity.Services.Document.Folder VaultFolder
            {
                get { return m_vaultFolder; }
            }

            /// <summary>
            /// gets the physical folder that exists on disk
            /// </summary>
            public string PhysicalFolder
            {
                get
                {
                    return m_physicalFolder.FullName;
                }
            }
            #endregion Properties
        }

        /// <summary>
        /// General Settings
        /// </summary>
        [XmlRoot("Settings"), XmlInclude(typeof(ExpirationOverride)),
        XmlInclude(typeof(AutoDeleteFilter)), XmlInclude(typeof(ExpirationSettings))]
        public class SettingsBase
        {
            #region fields

            protected bool m_includeHiddenFiles = false;
            protected bool m_deleteFiles = false;
            protected TargetVersionSettings m_targetVersionSettings = new TargetVersionSettings();

            protected List<AutoDeleteFilter> m_autoDeleteFilters = new List<AutoDeleteFilter>();

            // Vaulted files expiration settings.
            // Initialize default value for filters.
            protected ExpirationSettings m_vaultedFilesExpiration = new ExpirationSettings(true, TimeUnit.Weeks, 2 );
            // Non-vaulted files expiration settings.
            // Initialize default value for filters.
            protected ExpirationSettings m_nonVaultedFilesExpiration = new ExpirationSettings(true, TimeUnit.Weeks, 3);

            protected Dictionary<string, ExpirationOverride> m_expirationOverrides = new Dictionary<string, ExpirationOverride>();

            protected bool m_autoReplicate = true;

            protected string m_serverName = string.Empty;
            protected string m_vaultName = string.Empty;

            protected bool m_deleteFolders = true;
            #endregion fields

            #region Construction

            public SettingsBase()
            {
            }

            public SettingsBase(SettingsBase settingsBase)
            {
                this.Clone(settingsBase, this);
            }
            #endregion Construction
            #region properties

            /// <summary>
            /// gets/sets the serever name of the setting
            /// </summary>
            public string StandAloneOnlySettingServerName
            {
                get { return m_serverName; }
                set { m_serverName = value; }
            }

            /// <summary>
            /// gets/sets the vault name of the setting
            /// </summary>
            public string StandAloneOnlySettingVaultName
            {
                get { return m_vaultName; }
                set { m_vaultName = value; }
            }

            /// <summary>
            /// Flag indicating if hidden files are included 
            /// </summary>
            public bool StandAloneOnlySettingIncludeHiddenFiles
            {
                get { return m_includeHiddenFiles; }
                set { m_includeHiddenFiles = value; }
            }

            /// <summary>
            /// Flag indicating if Auto replicate of adlk files should happen
            /// </summary>
            public bool StandAloneOnlySettingAutoReplicate
            {
                get { return m_autoReplicate; }
                set { m_autoReplicate = value; }
            }

            /// <summary>
            /// indicator whether to delete files not under the jurisdiction
            /// of the tool when it synchronizes
            /// </summary>
            public bool StandAloneOnlySettingDeleteFiles
            {
                get { return m_deleteFiles; }
                set { m_deleteFiles = value; }
            }

            /// <summary>
            /// gets/sets the deleet folders
            /// </summary>
            public bool DeleteFolders
            {
                get { return m_deleteFolders; }
                set { m_deleteFolders = value; }
            }
            
            /// <summary>
            /// gets/sets the prefered target version for file retrieval
            /// </summary>
            public TargetVersionSettings TargetFileVersionSettings
            {
                get { return m_targetVersionSettings; }
                set { m_targetVersionSettings = value; }
            }

            /// <summary>
            /// returns all the auto delete filters that have
            /// been applied to the model
            /// </summary>
            [XmlArray, XmlArrayItem(Type = typeof(AutoDeleteFilter), ElementName = "AutoDeleteFilter")]
            public List<AutoDeleteFilter> AutoDeleteFilters
            {
                get { return m_autoDeleteFilters; }
            }

            /// <summary>
            /// gets/sets the vaulted files expiration settings
            /// </summary>
            public ExpirationSettings VaultedFilesExpiration
            {
                get { return m_vaultedFilesExpiration; }
                set { m_vaultedFilesExpiration = value; }
            }

            /// <summary>
            /// gets/sets the non-vaulted files expiration settings
            /// </summary>
            public ExpirationSettings NonVaultedFilesExpiration
            {
                get { return m_nonVaultedFilesExpiration; }
                set { m_nonVaultedFilesExpiration = value; }
            }

            /// <summary>
            /// returns all the exp override instances in a dictionary
            /// indexed by the "prepped" path string
            /// </summary>
            [XmlIgnore]
            public IDictionary<string, ExpirationOverride> ExpirationOverrides
            {
                get { return m_expirationOverrides; }
            }

            /// <summary>
            /// special handling method to serialize out the hashtable expiration overrides
            /// this is necessary because dictionarys dont serialize well 
            /// </summary>
            [XmlArray("ExpirationOverrides"), XmlArrayItem(Type = typeof(DictionaryEntry), ElementName = "Record")]
            public DictionaryEntry[] _Record
            {
                get
                {
                    // XmlSerializer cannot handle Dictionary, so overrides are written out as
                    // DictionaryEntry records keyed by the prepared path.
                    DictionaryEntry[] entries = new DictionaryEntry[m_expirationOverrides.Count];
                    int index = 0;
                    foreach (KeyValuePair<string, ExpirationOverride> pair in m_expirationOverrides)
                    {
                        DictionaryEntry entry = new DictionaryEntry();
                        entry.Key = pair.Key;
                        entry.Value = pair.Value;
                        entries[index] = entry;
                        index++;
                    }
                    return entries;
                }
                set
                {
                    // On deserialize, the setter rebuilds the dictionary from the records. A
                    // record key that appears twice makes Add throw.
                    m_expirationOverrides.Clear();
                    for (int i = 0; i < value.Length; i++)
                    {
                        m_expirationOverrides.Add(value[i].Key.ToString(), (ExpirationOverride)value[i].Value);
                    }
                }
            }

            #endregion properties

            #region methods

            public void AddExpirationOverride(ExpirationOverride expirationOverride)
            {
                string path = PreparePath(expirationOverride.Path);
                if (!m_expirationOverrides.ContainsKey(path))
                {
                    m_expirationOverrides.Add(path, expirationOverride);
                }
                else
                {
                    throw new Exception("Path '" + path + "' already added.");
                }
            }

            public ExpirationOverride FindExpirationOverrideByPath(string path)
            {
                string expirationOverridePath = PreparePath(path);
                if (m_expirationOverrides.ContainsKey(expirationOverridePath))
                {
                    return m_expirationOverrides[expirationOverridePath];
                }
                return null;
            }

            public bool RemoveExpirationOverride(ExpirationOverride expirationOverride)
            {
                string path = PreparePath(expirationOverride.Path);
                if (m_expirationOverrides.ContainsKey(path))
                {
                    m_expirationOverrides.Remove(path);
                    return true;
                }
                return false;
            }

            #endregion methods

            #region clone
            /// <summary>
            /// internal method for cloning settings
            /// </summary>
            /// <param name="source"></param>
            /// <param name="target"></param>
            protected void Clone(SettingsBase source, SettingsBase target)
            {
                // Filters and overrides are appended to the target rather than replacing its
                // contents. The target should therefore start empty, which is why Clone uses
                // Settings(false).
                if (target != null && source != null && source != target)
                {
                    target.m_targetVersionSettings = source.TargetFileVersionSettings.Clone() as TargetVersionSettings;
                    foreach (AutoDeleteFilter filter in source.AutoDeleteFilters)
                    {
                        target.m_autoDeleteFilters.Add(filter.Clone() as AutoDeleteFilter);
                    }
                    target.m_vaultedFilesExpiration = source.VaultedFilesExpiration.Clone() as ExpirationSettings;
                    target.m_nonVaultedFilesExpiration = source.NonVaultedFilesExpiration.Clone() as ExpirationSettings;
                    foreach (string path in source.ExpirationOverrides.Keys)
                    {
                        ExpirationOverride expirationOverride = source.ExpirationOverrides[path] as ExpirationOverride;
                        // The source key is reused as is, so keys must already be prepared paths.
                        target.m_expirationOverrides.Add(path, expirationOverride.Clone() as ExpirationOverride);
                    }

                    target.m_serverName = source.StandAloneOnlySettingServerName;
                    target.m_vaultName = source.StandAloneOnlySettingVaultName;
                    target.m_includeHiddenFiles = source.StandAloneOnlySettingIncludeHiddenFiles;
                    target.m_autoReplicate = source.StandAloneOnlySettingAutoReplicate;
                    target.m_deleteFiles = source.StandAloneOnlySettingDeleteFiles;
                    target.m_deleteFolders = source.DeleteFolders;
                }
            }
            #endregion clone
        }

        public class Settings : SettingsBase, ICloneable
        {
            #region constructors

            /// <summary>
            /// Creates a instance of the settings.
            /// This is also used as the basis for init the singleton settings instance
            /// </summary>
            public Settings(bool useDefaultFilters)
                : base()
            {
                if (useDefaultFilters)
                {
                    // The default log and backup filters start disabled, so a new Settings
                    // instance deletes nothing until a user enables one.
                    AutoDeleteFilter logFilter = new AutoDeleteFilter();
                    logFilter.Enabled = false;
                    logFilter.Name = Resource.LogFilesFilterName;
                    logFilter.Extensions = "log";
                    AutoDeleteFilter bakFilter = new AutoDeleteFilter();
                    bakFilter.Enabled = false;
                    bakFilter.Name = Resource.AcadBackupFilesFilterName;
                    bakFilter.Extensions = "bak,ac$";

                    m_autoDeleteFilters.Add(logFilter);
                    m_autoDeleteFilters.Add(bakFilter);
                }
            }

            /// <summary>
            /// Creates an instance of the settings
            /// this will create no filters
            /// </summary>
            /// <param name="settingsBase"></param>
            public Settings ( SettingsBase settingsBase )
                : base(settingsBase)
            {

            }
            #endregion constructors
            #region ICloneable Members

            /// <summary>
            /// Returns a typed safe copy of the settings
            /// </summary>
            /// <returns></returns>
            public object Clone()
            {
                // false skips the default filters, which would otherwise be duplicated by the
                // copied ones.
                Settings clone = new Settings(false);
                this.Clone(this, clone);
                return clone;
            }

            #endregion

            #region fileoperations

            /// <summary>
            /// Adds an expiration override for the list of paths
            /// </summary>
            /// <param name="folderPaths"></param>
            /// <returns></returns>
            public AddExpirationOverrideResult AddFolderExpirationOverrides(List<string> folderPaths, List<Folder> processedFolders )
            {
                if (folderPaths == null)
                {
                    throw new ArgumentNullException("folderPaths");
                }

                List<ExpirationOverride> addedOverrides = new List<ExpirationOverride>(folderPaths.Count);
                List<string> removedPaths = new List<string>();
                foreach (string folderPath in new List<string>(folderPaths))
                {
                    bool exists = false;

                    foreach (Folder processedFolder in processedFolders)
                    {
                        // Both sides go through PreparePath. A folder path is kept when it equals
                        // a processed folder or starts with one. The test is a plain prefix, so
                        // "c:\work2" also counts as lying under "c:\work".
                        string path = PreparePath (new DirectoryInfo(folderPath).FullName);
                        string otherPath = PreparePath(processedFolder.PhysicalFolder);

                        if (path == otherPath || path.StartsWith(otherPath))
                        {
                            exists = true;
                            break;
                        }
                    }
                    if (!exists)
                    {
                        // This removes from the caller's list while iterating over a copy. After
                        // the call, folderPaths holds only the paths that were kept, and the
                        // rejected ones come back in RemovedPaths.
                        folderPaths.Remove(folderPath);
                        removedPaths.Add(folderPath);
                    }
                }

                foreach (string path in folderPaths)
                {
                    ExpirationOverride expirationOverride = new ExpirationOverride();
                    expirationOverride.DirectoryPath = path;
                    expirationOverride.NeverExpire = true;
                    expirationOverride.TimeUnit = TimeUnit.Weeks;
                    expirationOverride.NonVaultedTimeValue=1;
                    expirationOverride.VaultedTimeValue=1;
                    // AddExpirationOverride throws when the prepared path is already in the
                    // dictionary. A duplicate path stops the loop partway, and the overrides added
                    // before it stay in the settings.
                    this.AddExpirationOverride(expirationOverride);
                    addedOverrides.Add(expirationOverride);
                }
                return new AddExpirationOverrideResult() { AddedOverrides = addedOverrides, RemovedPaths = removedPaths };
            }



            /// <summary>
            /// Adds an expiration override for the list of paths
            /// </summary>
            /// <param name="filePaths"></param>
            /// <returns></returns>
            public AddExpirationOverrideResult AddFileExpirationOverrides(List<string> filePaths, List<Folder> processedFolders )
            {
                if (filePaths == null)
                {
                    throw new ArgumentNullException("filePaths");
                }
                List<string> removedPaths = new List<string>();

                List<ExpirationOverride> addedOverrides = new List<ExpirationOverride>(filePaths.Count);
                foreach (string filePath in new List<string>(filePaths))
                {
                    bool exists = false;
                    foreach (Folder processedFolder in processedFolders)
                    {
                        FileInfo fileInfo = new FileInfo(filePath);
                        // For file overrides, the containing directory is tested against the
                        // processed folders, not the file path itself.
                        string path = PreparePath( fileInfo.Directory.FullName );
                        string otherPath = PreparePath( processedFolder.PhysicalFolder);

                        if (path == otherPath || path.StartsWith(otherPath))
                        {
                            exists = true;
                            break;
                        }
                    }
                    if (!exists)
                    {
                        // This mutates the caller's list in the same way as the folder variant.
                        // Only surviving paths remain in filePaths.
                        filePaths.Remove(filePath);
                        removedPaths.Add(filePath);
                    }
                }
                foreach (string path in filePaths)
                {
                    ExpirationOverride expirationOverride = new ExpirationOverride();
                    expirationOverride.FilePath = path;
                    expirationOverride.NeverExpire = true;
                    expirationOverride.TimeUnit = TimeUnit.Weeks;
                    expirationOverride.NonVaultedTimeValue = 1;
                    expirationOverride.VaultedTimeValue = 1;
                    this.AddExpirationOverride(expirationOverride);
                    addedOverrides.Add(expirationOverride);
                }
                return new AddExpirationOverrideResult() { AddedOverrides = addedOverrides, RemovedPaths = removedPaths };
            }

            #endregion fileoperations

            #region settingsoperations

            #region AutoDeleteFilters
            /// <summary>
            /// Adds an new AutoDeleteFilter with default values.
            /// </summary>
            public AutoDeleteFilter AddAutoDeleteFilter()
            {
                AutoDeleteFilter newAutoDeleteFilter = new AutoDeleteFilter();
                newAutoDeleteFilter.Enabled = true;
                newAutoDeleteFilter.Extensions = Resource.AutoDeleteDefaultFilterExtension;
                newAutoDeleteFilter.Name = Resource.AutoDeleteDefaultFilterName;
                this.AutoDeleteFilters.Add(newAutoDeleteFilter);
                return newAutoDeleteFilter;
            }

            public void RemoveAutoDeleteFilters(List<AutoDeleteFilter> removeList)
            {
                foreach (AutoDeleteFilter removeItem in removeList)
                {
                    this.AutoDeleteFilters.Remove(removeItem);
                }
            }

            public bool ModifyAutoDeleteFilter(AutoDeleteFilter filterToModify, bool enableState, string filterName, string extensions)
            {
                bool settingChanged = false;

                if (filterToModify.Enabled != enableState ||
                    filterToModify.Name != filterName ||
                    filterToModify.Extensions != extensions)
                {
                    settingChanged = true;
                }
                filterToModify.Enabled = enableState;
                filterToModify.Name = filterName;
                filterToModify.Extensions = extensions;
                return settingChanged;
            }
            #endregion AutoDeleteFilters
            #region ExpirationSettings
            public bool ModifyVaultedFilesExpirationSettings(bool enableState, TimeUnit timeUnit, int timeValue)
            {
                bool settingChanged = false;
                if (this.VaultedFilesExpiration.Enabled != enableState ||
                    this.VaultedFilesExpiration.TimeUnit != timeUnit ||
                    this.VaultedFilesExpiration.TimeValue != timeValue)
                {
                    settingChanged = true;
                }
                this.VaultedFilesExpiration.Enabled = enableState;
                this.VaultedFilesExpiration.TimeUnit = timeUnit;
                this.VaultedFilesExpiration.TimeValue = timeValue;
                return settingChanged;
            }

            public bool ModifyNonVaultedFilesExpirationSettings(bool enableState, TimeUnit timeUnit, int timeValue)
            {
                bool settingChanged = false;
                if (this.NonVaultedFilesExpiration.Enabled != enableState ||
                    this.NonVaultedFilesExpiration.TimeUnit != timeUnit ||
                    this.NonVaultedFilesExpiration.TimeValue != timeValue)
                {
                    settingChanged = true;
                }
                this.NonVaultedFilesExpiration.Enabled = enableState;
                this.NonVaultedFilesExpiration.TimeUnit = timeUnit;
                this.NonVaultedFilesExpiration.TimeValue = timeValue;
                return settingChanged;
            }

            /// <summary>
            /// Removes a list of Expiration override objects
            /// </summary>
            /// <param name="removeList">The list of expiration overrides to remove</param>
            public void RemoveExpirationOverrides(List<ExpirationOverride> removeList)
            {
                if (removeList == null)
                {
                    throw new ArgumentNullException("removeList");
                }
                foreach (ExpirationOverride expirationOverride in removeList)
                {
                    this.RemoveExpirationOverride(expirationOverride);
                }
            }
            #endregion ExpirationSettings
            #region ExpirationOverride
            public bool ModifyExpirationOverride(ExpirationOverride overrideToModify, bool neverExpire,
                TimeUnit timeUnit, int nonVaultedTimeValue, int vaultedTimeValue)
            {
                if (overrideToModify == null)
                {
                    throw new ArgumentNullException("overrideToModify");
                }
                bool settingsChanged = false;
                // When the override already never expires and stays that way, the time values are
                // left alone and no change is reported.
                if (neverExpire && overrideToModify.NeverExpire)
                {
                    return false;
                }
                if (overrideToModify.NeverExpire != neverExpire
                    || overrideToModify.TimeUnit != timeUnit
                    || overrideToModify.NonVaultedTimeValue != nonVaultedTimeValue
                    || overrideToModify.VaultedTimeValue != vaultedTimeValue
                    )
                {
                    settingsChanged = true;
                }
                overrideToModify.NeverExpire = neverExpire;
                overrideToModify.TimeUnit = timeUnit;
                overrideToModify.NonVaultedTimeValue = nonVaultedTimeValue;
                overrideToModify.VaultedTimeValue = vaultedTimeValue;

                return settingsChanged;
            }
            #endregion ExpirationOverride
            #region TargetVersionType 
            /// <summary>
            /// Modifies the settings related to UI TargetVersion
            /// </summary>
            /// <param name="targetVersionType">indicating version or revision</param>
            /// <param name="releasedBiased">indicating targeting the released version</param>
            /// <returns>true when something changed, otherwise false</returns>
            public bool ModifyTargetVersionSettings(TargetVersionType targetVersionType, bool releasedBiased)
            {
                // Values are written only when one of them differs, so the return value reflects
                // an actual change.
                if (this.TargetFileVersionSettings.TargetFileVersionType != targetVersionType ||
                    this.TargetFileVersionSettings.ReleasedBiased != releasedBiased)
                {
                    this.TargetFileVersionSettings.TargetFileVersionType = targetVersionType;
                    this.TargetFileVersionSettings.ReleasedBiased = releasedBiased;
                    return true;
                }
                return false;
            }
            #endregion TargetVersionType

            #endregion settingsoperations

            #region serialization

            public bool ExportSettings(string filePath)
            {
                
                if (StringUtils.IsNullOrEmpty(filePath))
                {
                    throw new ArgumentNullException("filePath");
                }
                return Util.SerializeSettings(filePath, this);
            }

            /// <summary>
            /// this should only be called once by the constructor
            /// to initialize the singleton
            /// </summary>
            /// <param name="filePath"></param>
            /// <returns></returns>
            public Settings ImportSettings( Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vdfConn, string filePath)
            {
                if (StringUtils.IsNullOrEmpty(filePath))
                {
                    throw new ArgumentNullException("filePath");
                }
                Settings settings = Util.DeserializeSettings(vdfConn, filePath);

                return settings;
            }
            #endregion serialization
        }

        /// <summary>
        /// AutoDeleteFilter
        /// </summary>
        public class AutoDeleteFilter : ICloneable
        {
            #region fields
            bool m_enabled = false;
            string m_name = string.Empty;
            string m_extensions = string.Empty;
            bool m_valid = true;
            // Any of the chars listed here is not allowed.
            private const string ILLEGAL_CHARS = "?*<>/:|\"\\.";
            // Extensions should be separated by EXTENSION_SEPARATOR
            private const char EXTENSION_SEPARATOR = ',';
            #endregion fields  
            /// <summary>
            /// returns whether the filter handles a particular extension or not
            /// </summary>
            /// <param name="checkExtension"></param>
            /// <returns></returns>
            public bool HandlesExtension(string checkExtension )
            {
                if (checkExtension == null || checkExtension == string.Empty)
                {
                    return false;
                }
                // Extensions are compared case-insensitively and without their dot. "bak,ac$"
                // matches "BAK" and "ac$".
                string[] extensions = m_extensions.Split( EXTENSION_SEPARATOR );
                if (extensions.Length == 0)
                {
                    return false;
                }
                foreach ( string s in extensions )
                {
                    if (String.Compare(checkExtension, s, true) == 0)
                    {
                        return true;
                    }
                }
                return false;
            }
            /// <summary>
            /// Returns whether a file matches this
            /// </summary>
            /// <param name="file"></param>
            /// <returns></returns>
            public bool FileMatchesFilter(File file)
            {
                if (file == null)
                {
                    throw new ArgumentNullException("file");
                }
                // Vaulted files never match a filter, so only local-only files can be
                // auto-deleted.
                if (file.VaultFile != null)
                {
                    return false;
                }
                if (m_enabled)
                {
                    string checkExtension = file.FileInfo.Extension;
                    if (checkExtension.StartsWith("."))
                    {
                        checkExtension = checkExtension.Substring( 1 );
                    }
                    if (this.HandlesExtension(checkExtension))
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Trims and validates the extensions.
            /// After validation, "Extensions" will contain the clean extensions.
            /// Returns true if validation passed, false if failed.
            /// Extensions cannot be empty.
            /// Extensions cannot contain any of the chars in IllegalChars.
            /// Any combination of EXTENSION_SEPARATOR and spaces are allowed as extensions separators.
            /// </summary>
            /// <returns></returns>
            private bool ValidateExtensions()
            {
                // Extensions cannot be empty.
                if (StringUtils.IsNullOrEmpty(m_extensions))
                {
                    return false;
                }

                // Assume extensions are legal.
                bool extensionsAreValid = true;

                // This will temporarily hold all the extensions without extra spaces (EXTENSION_SEPARATOR).
                string newExtensions = string.Empty;

                // These chars arn't allowed in the filter.
                string illegalChars = ILLEGAL_CHARS;

                // If the extensions contain any illegal chars
                // then the extensions aren't valid.
                if (m_extensions.IndexOfAny(illegalChars.ToCharArray()) != -1)
                {
                    extensionsAreValid = false;
                }

                // Tries to "clean" all the EXTENSION_SEPARATOR's.
                string[] splittedExtensions = m_extensions.Split(EXTENSION_SEPARATOR);

                // Check individual extensions
                // Extensions cannot start or end with space separator.
                // I.e. something like ", , filter, ,log, "
                // Empty extensions are not allowed.
                foreach (string extension in splittedExtensions)
                {
                    if (StringUtils.IsNullOrEmpty(extension) || StringUtils.IsNullOrEmpty(extension.Trim()))
                    {
                        extensionsAreValid = false;
                    }

                    // Each part is trimmed and rejoined, so " log , bak" is stored as "log,bak"
                    // even when validation fails.
                    newExtensions += EXTENSION_SEPARATOR + extension.Trim();
                }

                // This removes the leading separator. Split always returns at least one element,
                // so newExtensions is never empty here.
                m_extensions = newExtensions.Remove(0, 1); // Remove the separator at the beginning.

                return extensionsAreValid;
            }

            private void UpdateEnabled()
            {
                // An invalid filter is forced off, and it stays off until valid extensions are
                // set.
                if (!m_valid)
                {
                    m_enabled = false;
                }
            }

            #region properties
            /// <summary>
            /// gets/sets if the filter flag is enabled or not
            /// </summary>
            public bool Enabled
            {
                get { return m_enabled; }
                set 
                { 
                    m_enabled = value;
                    UpdateEnabled();
                }
            }

            /// <summary>
            /// gets/sets the name of the filter
            /// </summary>
            public string Name
            {
                get { return m_name; }
                set { m_name = value; }
            }

            /// <summary>
            /// gets/sets the extensions
            /// </summary>
            public string Extensions
            {
                get { return m_extensions; }
                set 
                {
                    m_extensions = value;
                    // Because the constructor does not validate, Enabled must be set after
                    // Extensions in deserialized or constructed filters. Otherwise Enabled can
                    // stay true with invalid text.
                    m_valid = ValidateExtensions();
                    UpdateEnabled();
                }
            }

            [XmlIgnore]
            public bool Valid
            {
                get { return m_valid; }
            }
            #endregion properties
            #region clone
            /// <summary>
            /// Clones the filter
            /// </summary>
            /// <returns></returns>
            public object Clone()
            {
                AutoDeleteFilter clone = new AutoDeleteFilter();
                clone.m_enabled = this.m_enabled;
                clone.m_name = m_name;
                clone.m_extensions = m_extensions;
                clone.m_valid = m_valid;
                return clone;
            }
            #endregion clone
        }

        /// <summary>
        /// class repersenting a global expiration setting
        /// </summary>
        public class ExpirationSettings:ICloneable
        {
            #region fields
            /// <summary>
            /// evaluate the expiration settings
            /// </summary>
            bool m_enabled = false;
            int m_timeValue = 0;
            /// <summary>
            /// the time unit of the expiration
            /// </summary>
            TimeUnit m_timeUnit = TimeUnit.Weeks;
            #endregion fields 


            #region constructors
            public ExpirationSettings()
            {
                this.m_enabled = false;
                this.m_timeValue = 0;
            }

            public ExpirationSettings(bool enabled, TimeUnit timeUnit, int timeValue)
            {
                m_enabled = enabled;
                m_timeUnit = timeUnit;
                this.m_timeValue = timeValue;
            }
            #endregion constructors

            /// <summary>
            /// internal method for calculating whether the file has been last modiifed
            /// outside the time period.
            /// </summary>
            /// <param name="file"></param>
            /// <returns></returns>
            public bool IsFileExpired(File file)
            {
                if (file == null)
                {
                    throw new ArgumentNullException("file");
                }

                if (!m_enabled)
                {
                    return false;
                }
                if (!file.FileInfo.Exists)
                {
                    return false;
                }

                // A time value of 0 means immediate expiry for every existing file when the
                // setting is enabled.
                if (this.m_timeValue == 0)
                {
                    return true;
                }

                // The later of the write time and the vault metadata time is used, so a recently
                // synced vaulted file is treated as fresh.
                DateTime lastWriteTime = file.FileInfo.LastWriteTime;
                // take the larger of the two times...
                if (file.VaultFile != null)
                {
                    DateTime? metaDataModifiedTime = VaultLocalFileMetaDataUtils.GetMetaDataModifiedTime(new Autodesk.DataManagement.Client.Framework.Currency.FilePathAbsolute(file.FileInfo.FullName));
                    if (metaDataModifiedTime != null && metaDataModifiedTime.Value > lastWriteTime)
                    {
                        lastWriteTime = metaDataModifiedTime.Value;
                    }
                }
                TimeSpan timeSpan = DateTime.Now - lastWriteTime;
                if (m_timeUnit == TimeUnit.Days)
                {
                    // The check uses whole days, inclusive. With 2 weeks, a file last written 14
                    // days ago is expired.
                    if (timeSpan.Days >= this.m_timeValue)
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    if (m_timeUnit == TimeUnit.Weeks)
                    {
                        if (timeSpan.Days >= this.m_timeValue * 7)
                        {
                            return true;
                        }
                        return false;
                    }
                }
                return false;
            }

            #region properties
            /// <summary>
            /// gets/sets indicator whether the expiration settings is enabled or not
            /// </summary>
            public bool Enabled
            {
                get { return m_enabled; }
                set { m_enabled = value; }
            }

            /// <summary>
            /// gets/sets the time unit span value
            /// </summary>
            public TimeUnit TimeUnit
            {
                get { return m_timeUnit; }
                set { m_timeUnit = value; }
            }

            /// <summary>
            /// gets/sets the time unit value
            /// </summary>
            public int TimeValue
            {
                get { return m_timeValue; }
                set { m_timeValue = value; }
            }
            #endregion properties

            #region ICloneable Members

            /// <summary>
            /// Copy of the instance
            /// </summary>
            /// <returns></returns>
            public object Clone()
            {
                ExpirationSettings clone = new ExpirationSettings();
                clone.m_enabled = this.m_enabled;
                clone.m_timeUnit = this.m_timeUnit;
                clone.m_timeValue = this.m_timeValue;
                return clone;
            }

            #endregion
        }

        /// <summary>
        /// class represents a file based expiration replacement
        /// </summary>
        public class ExpirationOverride:ICloneable 
        {
            #region fields

            DirectoryInfo m_dirInfo = null;
            FileInfo m_fileInfo = null;
            int m_vaultedTimeVal = 0;
            int m_nonVaultedTimeVal = 0;
            bool m_neverExpire = true;
            TimeUnit m_timeUnit = TimeUnit.Weeks;

            /// <summary>
            /// this is used to cache the normalized path
            /// to avoid repeated disk lookups
            /// </summary>
            string m_normalizedPath = string.Empty;
            /// <summary>
            /// This cache is static and shared by all overrides. It maps a prepared directory to
            /// its normalized form, and it keeps entries until ClearNormalizedPathCache is called.
            /// </summary>
            static Dictionary<string, string> m_mapPathToNormalizedPath = new Dictionary<string, string>();
            #endregion fields
            #region constructors
            public ExpirationOverride()
            {

            }

            /// <summary>
            /// Initializes a instance of the ExpirationOverride class
            /// </summary>
            /// <param name="dirInfo"></param>
            public ExpirationOverride(DirectoryInfo dirInfo)
            {
                if (dirInfo == null)
                {
                    throw new ArgumentNullException("dirInfo");
                }
                m_dirInfo = dirInfo;
            }

            /// <summary>
            /// Initializes a instance of the ExpirationOverride class
            /// </summary>
            /// <param name="fileInfo"></param>
            public ExpirationOverride(FileInfo fileInfo)
            {
                if (fileInfo == null)
                {
                    throw new ArgumentNullException("fileInfo");
                }
                m_fileInfo = fileInfo;
            }
            #endregion constructors
            #region methods
            
            /// <summary>
            /// Clears the cache of normalized path
            /// </summary>
            public static void ClearNormalizedPathCache()
            {
                m_mapPathToNormalizedPath.Clear();
            }

            /// <summary>
            /// internal method
            /// </summary>
            /// <returns></returns>
            public bool IsDirectory()
            {
                return (m_dirInfo != null);
            }

            /// <summary>
            /// determine whether the override settings have a match
            /// on the file instance provided
            /// </summary>
            /// <param name="file"></param>
            /// <returns></returns>
            public bool DoesOverrideMatchPath(File file)
            {
                if (file == null)
                {
                    throw new ArgumentNullException("file");
                }
                if (!file.FileInfo.Exists)
                {
                    return false;
                }

                // lookup directory list to see if it is already a normalize path
                string directoryPath = PreparePath (file.FileInfo.DirectoryName);
                string filePath;
                if (m_mapPathToNormalizedPath.ContainsKey(directoryPath))
                {
                    filePath = m_mapPathToNormalizedPath[directoryPath];
                }
                else
                {
                    filePath = FileSystemUtils.GetNormalizedPath(file.FileInfo.DirectoryName);
                    filePath = PreparePath(filePath);
                    m_mapPathToNormalizedPath.Add(directoryPath, filePath );
                }
                // The normalized directory and the lower-cased file name are joined. Matching then
                // needs the override's prepared normalized path to equal it or to be a whole-folder
                // prefix of it, both paths rooted.
                filePath = filePath + System.IO.Path.DirectorySeparatorChar + file.FileInfo.Name.ToLower();

                string otherPath = PreparePath ( this.NormalizedPath );
                if (System.IO.Path.IsPathRooted(otherPath) && System.IO.Path.IsPathRooted(filePath) &&
                    (filePath == otherPath || filePath.StartsWith(otherPath + System.IO.Path.DirectorySeparatorChar)))
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// determines whether a file expired match against the expiration rules for the path
            /// </summary>
            /// <param name="file"></param>
            /// <returns></returns>
            public bool IsFileExpired(File file,bool checkPath)
            {
                if (file == null)
                {
                    throw new ArgumentNullException("file");
                }
                if (!file.FileInfo.Exists)
                {
                    return false;
                }
                // speed this up as it's highly called
                if (checkPath)
                {
                    bool match = DoesOverrideMatchPath(file);
                    if (!match)
                    {
                        return false;
                    }
                }
                // speed this up as it's highly called
                if (m_neverExpire)
                {
                    return false;
                }
                // Overrides carry separate time values for vaulted and non-vaulted files, sharing
                // one unit.
                int timeVal = file.VaultFile == null ? m_nonVaultedTimeVal : m_vaultedTimeVal;
                if (timeVal == 0)
                {
                    return true;
                }
                DateTime lastWriteTime = file.FileInfo.LastWriteTime;

                // take the larger of the two times...
                if (file.VaultFile != null)
                {
                    DateTime? metaDataModifiedTime = VaultLocalFileMetaDataUtils.GetMetaDataModifiedTime(new Autodesk.DataManagement.Client.Framework.Currency.FilePathAbsolute(file.FileInfo.FullName));
                    if (metaDataModifiedTime != null && metaDataModifiedTime.Value > lastWriteTime)
                    {
                        lastWriteTime = metaDataModifiedTime.Value;
                    }
                }

                TimeSpan timeSpan = DateTime.Now - lastWriteTime;
                if (m_timeUnit == TimeUnit.Days)
                {
                    // The comparison is strict, unlike the global settings. With 1 week, the file
                    // expires only at day 8 or later.
                    if (timeSpan.Days > timeVal)
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    if (m_timeUnit == TimeUnit.Weeks)
                    {
                        if (timeSpan.Days > timeVal * 7)
                        {
                            return true;
                        }
                        return false;
                    }
                }
                return false;
            }
            #endregion methods
            #region properties
            
            /// <summary>
            /// returns the current representation of the wrapped
            /// file or directory info
            /// returns null if a file system object has not been assigned
            /// </summary>
            [XmlIgnore]
            public DirectoryInfo DirectoryInfo
            {
                get { return m_dirInfo; }
            }

            /// <summary>
            /// returns the current representation of the wrapped
            /// file or directory info
            /// returns null if a file system object has not been assigned
            /// </summary>
            [XmlIgnore]
            public FileInfo FileInfo
            {
                get { return m_fileInfo; }
            }

            /// <summary>
            /// Returns the string representation of the full path for a directory
            /// </summary>
            public string DirectoryPath
            {
                get { 
                    if (m_dirInfo != null)
                    {
                        return m_dirInfo.FullName;
                    }
                    return string.Empty;
                }
                set {
                    // An empty string clears the wrapped path, so serialization round-trips an
                    // override that is file-only or directory-only.
                    if (value == string.Empty)
                    {
                        m_dirInfo = null;
                        return;
                    }
                    m_dirInfo = new DirectoryInfo(value); }
            }

            /// <summary>
            /// Returns the string representation of the full path for a file
            /// </summary>
            public string FilePath
            {
                get { 
                    if (m_fileInfo != null)
                    {
                        return m_fileInfo.FullName;
                    }
                    return string.Empty;
                }
                set {
                    if (value == string.Empty)
                    {
                        m_fileInfo = null;
                        return;
                    }
                    m_fileInfo = new FileInfo(value); }
            }

            /// <summary>
            /// gets/sets the time unit for this path test
            /// </summary>
            public TimeUnit TimeUnit
            {
                get { return m_timeUnit; }
                set { m_timeUnit = value; }
            }

            /// <summary>
            /// internal implementer
            /// </summary>
            [XmlIgnore]
            public string Path
            {
                get
                {
                    // Path is used as the dictionary key. Reading it on an override with neither
                    // path set throws.
                    if (m_dirInfo == null && m_fileInfo == null)
                    {
                        throw new ArgumentException("expirationOverride.DirectoryInfo == null && expirationOverride.FileInfo == null");
                    }
                    if (m_dirInfo != null)
                    {
                        return m_dirInfo.FullName;
                    }
                    return m_fileInfo.FullName;
                }
            }

            /// <summary>
            /// gets/sets the vaulted time value
            /// </summary>
            public int VaultedTimeValue
            {
                get { return m_vaultedTimeVal; }
                set 
                {
                    if (value < 0)
                    {
                        throw new ArgumentOutOfRangeException("value");
                    }
                    m_vaultedTimeVal = value; 
                }
            }

            /// <summary>
            /// gets/sets the non-vaulted time value
            /// </summary>
            public int NonVaultedTimeValue
            {
                get { return m_nonVaultedTimeVal; }
                set 
                {
                    if (value < 0)
                    {
                        throw new ArgumentOutOfRangeException("value");
                    }
                    m_nonVaultedTimeVal = value; 
                }
            }

            /// <summary>
            /// gets/sets the whether the path expiratuion is
            /// enabled or not
            /// </summary>
            public bool NeverExpire
            {
                get { return m_neverExpire; }
                set { m_neverExpire = value; }
            }

            /// <summary>
            /// gets the normalized path
            /// </summary>
            [XmlIgnore]
            public string NormalizedPath
            {
                get 
                {
                    // The normalized path is computed once and then cached. The wrapped path has
                    // no setter-side reset, so changing DirectoryPath or FilePath afterwards does
                    // not refresh it.
                    if (m_normalizedPath == string.Empty)
                    {
                        m_normalizedPath = FileSystemUtils.GetNormalizedPath(Path);
                    }
                    return m_normalizedPath;
                }
            }

            #endregion properties

            #region ICloneable Members

            /// <summary>
            /// Clone the instance
            /// </summary>
            /// <returns></returns>
            public object Clone()
            {
                ExpirationOverride clone = new ExpirationOverride();
                clone.m_neverExpire = m_neverExpire;
                clone.m_timeUnit = m_timeUnit;
                clone.m_vaultedTimeVal = m_vaultedTimeVal;
                clone.m_nonVaultedTimeVal = m_nonVaultedTimeVal;
                // The DirectoryInfo and FileInfo references are shared with the source rather than
                // copied. The normalized-path cache is not carried over and is recomputed on first
                // use.
                clone.m_dirInfo = m_dirInfo;
                clone.m_fileInfo = m_fileInfo;

                return clone;
            }
            #endregion
        }

        #region Ennumerations
        public enum TimeUnit
        {
            [XmlEnum( Name="Days")]
            Days,
            [XmlEnum( Name="Weeks")]
            Weeks
        }

        public enum ActionType
        {
            Unassigned,
            None,
            CheckedOut,
            DownloadNew,
            DownloadOverwrite,
            ResetTimeStamp,

            RemoveExpiredVaulted,
            RemoveExpiredNonVaulted,
            RemoveExpiredVaultedHidden,
            AutoDeleteFiltered,
            DeleteRemovedFromVault
        }


        public enum ResultType
        {
            NotProcessed,
            Unsuccessful,
            Successful
        }

        public delegate void RaiseRestrictionHandler(Dictionary<string, string> mapFileOrFolderToError);
        public delegate bool ThresholdWarningHandler(string message);

        /// <summary>
        /// User selection of ReleaseBiased applies mainly to the non-checkpoint mode.
        /// </summary>
        public enum TargetVersionType
        {
            [XmlEnum(Name = "Latest Version")]
            LatestVersion,
            [XmlEnum(Name = "Current Revision")]
            CurrentRevision
        };

        public delegate void LockedFileParticipationChangeWarningHandler(string message);

        #endregion Ennumerations
        #region Custom classs
        /// <summary>
        /// Class represeting a Target File Version, including how it is expressed
        /// through the UI versus how its persisted within the analytical
        /// </summary>
        public class TargetVersionSettings : ICloneable
        {
            #region fields
            /// <summary>
            /// UI Drop down value to indicate whether to target 
            /// latest version, or the latest version of the current revision
            /// </summary>
            TargetVersionType m_targetVersionType = TargetVersionType.CurrentRevision;
            /// <summary>
            /// UI Indicator whether to apply release bias when selecting the target
            /// </summary>
            bool m_releasedBiased = false;

            #endregion fields
            #region properties
            /// <summary>
            /// the current revision bias setting
            /// </summary>
            public TargetVersionType TargetFileVersionType
            {
                get { return m_targetVersionType; }
                set { m_targetVersionType = value; }
            }
            /// <summary>
            /// the property represents the released bias indicator
            /// </summary>
            public bool ReleasedBiased
            {
                get { return m_releasedBiased; }
                set { m_releasedBiased = value; }
            }
            #endregion properties
            #region ICloneable Members

            /// <summary>
            /// Copies the properties of the instance
            /// </summary>
            /// <returns></returns>
            public object Clone()
            {
                TargetVersionSettings clone = new TargetVersionSettings();
                clone.m_targetVersionType = this.m_targetVersionType;
                clone.m_releasedBiased = this.m_releasedBiased;
                return clone;
            }
            #endregion


        }
        #endregion Custom classes
        #region Struct
        public class AddExpirationOverrideResult
        {
            #region properties
            /// <summary>
            /// the overrides added as a result of the operation
            /// </summary>
            public List<ExpirationOverride> AddedOverrides
            {
                get;
                set;
            }

            /// <summary>
            /// the paths that did not pass validation
            /// </summary>
            public List<string> RemovedPaths
            {
                get;
                set;
            }
            #endregion properties
        }

        #endregion Struct
        #endregion Nested class decleration
    }
}
