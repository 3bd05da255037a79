namespace Connectivity.Services.Document
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Sv = Connectivity.Proxies.Document.DocumentServiceProxy;
    using Prop = Connectivity.Proxies.Document.PropertyServiceProxy;
    using Cred = Connectivity.Proxies.Security.CredentialManagementServiceProxy;
    using Connectivity.Services.Document;
    using Connectivity.Services.Foundation;
    using Connectivity.Proxies.Utils;
    using Connectivity.Proxies.Document.DocumentServiceProxy;
    using Connectivity.Proxies.Document;
    using Connectivity.Common.Windows;
    using System.IO;

    /// <summary>
    /// Wraps the vault's document and property web services in client objects. Public methods that
    /// reach the server first invoke m_proxyInfo.BeginCall, then convert each proxy (Sv) result
    /// into its client type. Null arrays from the service come back as empty lists unless a method
    /// says otherwise.
    /// </summary>
    public sealed partial class Files
    {
        private CommonProxyInfo m_proxyInfo;
        /// <summary>
        /// Static, so every Files instance shares one content source configuration, and the most
        /// recently constructed instance decides it. CreatePropertyDefinition is static and reads
        /// it through IsReadOnlyProp.
        /// </summary>
        private static ContentSourceCfg m_ctntSrcCfg = null;


        /// <summary>
        /// A null configuration means no property is read-only. Otherwise a property is read-only
        /// exactly when the configuration does not report it as editable.
        /// </summary>
        private static bool IsReadOnlyProp(PropertyDefinition propDef)
        {
            switch (m_ctntSrcCfg)
            {
                case null:                         //Not associated with a WAN vault
                    return false;                  //There can be no read-only properties

                default:                           //WAN vault
                    if (m_ctntSrcCfg.IsEditableProperty(propDef))
                        return false;              //Property defined as read-write for WAN vault
                    else
                        return true;               //Property defined as read-only for WAN vault
            }
        }

        public Files(CommonProxyInfo proxyInfo)
        {
            m_proxyInfo = proxyInfo;
            // The constructor replaces the shared static configuration, so creating a new Files
            // object also changes read-only flags for definitions built through earlier instances.
            ResetCachedReadOnlyPropertyDefinitions();
        }


        public void ResetCachedReadOnlyPropertyDefinitions()
        {
            // Builds a new ContentSourceCfg from this instance's proxy info and overwrites the
            // static field for all instances.
            m_ctntSrcCfg = new ContentSourceCfg(m_proxyInfo);
    }

    //--------------- HIGH LEVEL FILE API OPERATIONS ---------------
    #region File Operations

    // Retrieves all versions for a specified file.
    public List<FileVersion> GetFileVersions(File file)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        // This calls the web service
        Sv.File[] files = DocumentServiceMethods.GetFilesByMasterId(m_proxyInfo.SecurityContext, file.MasterId);

        // A null reply yields an empty list, so callers cannot tell "no versions" apart from "no
        // data returned".
        List<FileVersion> fileVersions = new List<FileVersion>();
        if (files != null)
        {
            for (int i=0; i < files.Length; ++i)
                fileVersions.Add(new FileVersion(files[i]));
        }

        return fileVersions;
    }

    // Retrieves all versions for a specified list of files.  Ordered by master ids then file ids.
    public List<FileVersion> GetFileVersionsByMasterIds(long[] masterIds)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        List<FileVersion> fileVersion = new List<FileVersion>();
        // An empty id array returns before the web call. BeginCall has still been invoked at that
        // point.
        if (masterIds.Length == 0)
            return fileVersion;

        // This call the web service
        Sv.FileArray[] ret = DocumentServiceMethods.GetFilesByMasterIds(m_proxyInfo.SecurityContext, masterIds);
        // Only the outer array is null-checked. A null Files member inside an element would throw
        // in the foreach.
        if (ret!= null)
        {
            for (int i = 0; i < ret.Length; ++i)
            {
                Sv.File[] versions = ret[i].Files;
                // The versions of all masters are flattened into one list, in the order the
                // service returns them, and the per-master grouping is lost.
                // GetFileVersionListsByMasterIds keeps the grouping.
                foreach (Sv.File version in versions)
                {
                    fileVersion.Add(new FileVersion(version));
                }
            }
        }

        return fileVersion;
    }

    public List<FileVersion> GetFilesByHistoryType(long[] fileVersionIds, Sv.FileHistoryTypeOptions option)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        List<FileVersion> fileVersion = new List<FileVersion>();
        // An empty id array returns an empty list without calling the service.
        if (fileVersionIds.Length == 0)
            return fileVersion;
        
        Sv.FileArray[] fileArray = DocumentServiceMethods.GetFilesByHistoryType(m_proxyInfo.SecurityContext, fileVersionIds, option);
        if(fileArray != null)
        {
            foreach(Sv.FileArray file in fileArray)
            {
                // Unlike the master-id variants, both a null group and a null Files array are
                // skipped here rather than throwing.
                if(file != null && file.Files != null)
                {
                    foreach (Sv.File version in file.Files)
                    {
                        fileVersion.Add(new FileVersion(version));
                    }
                }
            }
        }

        return fileVersion;
    }

    // Retrieves every version for a list of files grouped by masterIDs. If an
    // id is not found, a null will appear in its place.
    public List<List<FileVersion> > GetFileVersionListsByMasterIds(long[] masterIds)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        List<List<FileVersion> > fileLists = new List<List<FileVersion> >();
        // An empty input returns an empty outer list without a web call.
        if (masterIds.Length == 0)
            return fileLists;

        // Calls the web service
        Sv.FileArray[] fileArrays = DocumentServiceMethods.GetFilesByMasterIds(m_proxyInfo.SecurityContext, masterIds);
        if (fileArrays!= null)
        {
            // The capacity comes from the reply. One inner list is added per reply element, so
            // positions line up with the reply, not necessarily with masterIds.
            fileLists = new List<List<FileVersion> >(fileArrays.Length);
            // Converts the web service representation to the client representation
            for (int i=0;i < fileArrays.Length;++i)
            {
                Sv.File[] versions = fileArrays[i].Files;
                // versions.Length is read without a null check, so a group with null Files throws
                // here. It does not come back as a null entry.
                List<FileVersion> fileList = new List<FileVersion>(versions.Length);
                fileLists.Add(fileList);                        // Maintain an ordered list.
                foreach (Sv.File version in versions)
                {
                    fileList.Add(new FileVersion(version));
                }
            }
        }

        return fileLists;
    }

    // Retrieves the latest file revision for a specified file
    public FileVersion GetLatestFileVersion(File file)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        // Calls the web service
        Sv.File ret = DocumentServiceMethods.GetLatestFileByMasterId(m_proxyInfo.SecurityContext, file.MasterId);
        FileVersion fileVersion = null;
        // A null reply yields a null FileVersion, not an exception.
        if (ret != null)
        {
            // Converts the web service  object to the client object.
            fileVersion = new FileVersion(ret);
        }

        return fileVersion;
    }

    // Gets the file object for the latest version of a file
    public File GetFileByMasterId(long masterid)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        // Calls the web service.
        Sv.File retFile = DocumentServiceMethods.GetLatestFileByMasterId(m_proxyInfo.SecurityContext, masterid);

        // Converts the web services object to the client object.
        return new File(retFile);
    }

    // Gets the file object for a file version
    public File GetFileByVersionId(long versionid)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        // Calls the web service.
        Sv.File retFile = DocumentServiceMethods.GetFileById(m_proxyInfo.SecurityContext, versionid);

        // Converts the web services object to the client object.
        return new File(retFile);
    }


    // Retrieves a specific file version.
    public FileVersion GetFileVersion(File file, int versionNumber)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        // Calls the web service
        Sv.File ret = DocumentServiceMethods.GetFileByVersion(m_proxyInfo.SecurityContext, file.MasterId, versionNumber);

        // Converts the web service object to the client object with an associated client instance in context.
        return new FileVersion(ret);
    }

    // Retrieves the restrictions that will prevent deletion of a current file revision.
    public List< File.DeleteRestriction> GetFileDeleteRestrictions(File current)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        // The second argument is passed as -1 with no other value used in this class.
        Sv.FileDelRestric[] results = DocumentServiceMethods.GetFileDeleteRestrictionsByMasterId(m_proxyInfo.SecurityContext, current.MasterId, -1);

        List< File.DeleteRestriction> restrictions = new List< File.DeleteRestriction>();
        // A null reply is treated as "no restrictions" and gives an empty list.
        if (results != null)
        {
            for (int i = 0; i < results.Length; ++i)
            {
                restrictions.Add(new File.DeleteRestriction(results[i]));
            }
        }

        return restrictions;
    }

    // Retrieves the restrictions that will prevent deletion of a set of file masterIDs and folderIDs.
    // Ordering is FileIDs, then FolderIDs.  X[i] is a list of file restrictions for X[i]'s file and
    // a list of folder restrictions for X[i]'s folder.  X[i] is empty if there are no restrictions.
    public List<List< File.DeleteRestriction>> GetFileDeleteRestrictions(File[] files, Folder[] folders)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        // Both id arrays keep the input order of folders and files. The reply is read back
        // positionally, with no ids matched.
        long[] folderIds = new long[folders.Length];
        int j = 0;
        foreach (Folder folder in folders)
        {
            folderIds[j++] = folder.Id;
        }

        long[] fIds = new long[files.Length];
        j = 0;
        foreach (File file in files)
        {
            fIds[j++] = file.MasterId;
        }

        FileDelRestricArray[] results = DocumentServiceMethods.GetFileDeleteRestrictionsByMasterIds(m_proxyInfo.SecurityContext, fIds, folderIds);

        // Capacity is files.Length, but one sub-list is added per reply element. For the mixed
        // file and folder reply described above, the count can exceed the number of files.
        List<List< File.DeleteRestriction>> fileRestrictions = new List<List< File.DeleteRestriction>>(files.Length);
        if (results != null)
        {
            foreach (FileDelRestricArray fileDeleteRestrictions in results)
            {
                List< File.DeleteRestriction> subList = new List< File.DeleteRestriction>();
                // The sub-list is added before it is filled, so an element with no restrictions
                // still takes its position as an empty list.
                fileRestrictions.Add(subList);

                if (fileDeleteRestrictions.FileDeleteRestrictions != null)
                {                
                    foreach (FileDelRestric restric in fileDeleteRestrictions.FileDeleteRestrictions)
                    {
                        subList.Add(new File.DeleteRestriction(restric));
                    }
                }
            }
        }

        return fileRestrictions;
    }

    /// <summary>
    /// Asks which masters cannot be set to UpToDate.
    /// </summary>
    public List<List<DocumentRestriction>> GetMarkCurrentFileStatusRestrictionsByMasterIds(long[] masterIds)
    {
        return GetSetFileStatusRestrictionsByMasterIds(Sv.FileStatus.UpToDate,masterIds);
    }

    /// <summary>
    /// Asks which masters cannot be set to NeedsUpdating.
    /// </summary>
    public List<List<DocumentRestriction>> GetMarkOutOfDateFileStatusRestrictionsByMasterIds(long[] masterIds)
    {
        return GetSetFileStatusRestrictionsByMasterIds(Sv.FileStatus.NeedsUpdating, masterIds);
    }

    public List<List<DocumentRestriction>> GetSetFileStatusRestrictionsByMasterIds(Sv.FileStatus fileStatus, long[] masterIds)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        DocRestricArray[] restrictions = DocumentServiceMethods.GetFileStatusSetRestrictionsByMasterIds(m_proxyInfo.SecurityContext, masterIds, fileStatus);

        // Unlike the other list methods, a null service reply returns null here instead of an
        // empty list.
        List<List<DocumentRestriction>> fileRestrictions = null;
        if (restrictions != null)
        {
            fileRestrictions = new List<List<DocumentRestriction>>(restrictions.Length);
            foreach (DocRestricArray fNameMsgs in restrictions)
            {
                List<DocumentRestriction> subList = new List<DocumentRestriction>();
                fileRestrictions.Add(subList);
                if (fNameMsgs.Restrictions != null)
                {
                    foreach (DocRestric restric in fNameMsgs.Restrictions)
                        subList.Add(new DocumentRestriction(string.Empty,restric));
                }
            }
        }
        return fileRestrictions;
    }
    
    /// <summary>
    /// Normalizes a local path and keeps the normalized form only if the share part resolves as an
    /// existing directory. For example, with a normalized path of \\srv\share\a.ipt, start is the
    /// backslash after "srv", end is the one after "share", and the existence check uses
    /// "\\srv\share". If that directory is missing, the original localSpec is returned unchanged.
    /// </summary>
    private string ConvertLocalSpecToUnc(string localSpec)
    {
        string uncPath = localSpec;

        // A null or empty spec is returned as is, with no normalization.
        if (localSpec != null && localSpec != string.Empty)
        {
            uncPath = NormalizedPath.GetNormalizedPath(localSpec);
            // The search starts at index 2 to skip a leading "\\" pair. A drive path such as
            // "C:\x" has no second separator, so it keeps the normalized form without any
            // existence check.
            int start = uncPath.IndexOf("\\",2);
            int end = uncPath.IndexOf("\\",start + 1);
            if (start >= 0 && end >= 0)
            {
                string uarg = uncPath.Substring(0,end);
                DirectoryInfo d = new DirectoryInfo(uarg);
                if (!d.Exists)
                {
                    uncPath = localSpec;
                }
            }
        }
        return uncPath;
    }

    // Checks out a specified latest file revision for exclusive editing.
    public FileVersion CheckoutLatestFileVersion(Folder folder, File file, string machineName, string localSpec, string comment, string downloadToPath, DocumentServiceMethods.IMultiSiteSyncProvider askToAllowSynchWithRemoteSite)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        // The UNC form, not the raw local path, is what the server records as the checkout
        // location.
        string uncLocalSpec = ConvertLocalSpecToUnc(localSpec);

        bool onSite = true; 
        // Off-site files ask the sync provider first. A refusal returns null with nothing checked
        // out and no local file touched. With no provider, onSite stays true and checkout goes
        // ahead.
        if (!file.FileVersion.OnSite && askToAllowSynchWithRemoteSite != null)
        {
            onSite = askToAllowSynchWithRemoteSite.AskToAllowSynchWithRemoteSite(file, file.Name);
            if (!onSite)
                return null;
        }
        
        // Check out file
        bool setAttribs = (downloadToPath != null && downloadToPath != string.Empty);
        // The local file is made writable before the service call, because the checkout writes to
        // downloadToPath. An existing read-only copy would block that write.
        if (setAttribs)
        {
        	// We need write access 
            FileUtilities.SetLocalFileReadOnlyStatus(downloadToPath, false);
        }       
        
        // Check out latest version in server vault
        Sv.File ret = DocumentServiceMethods.CheckoutFile(m_proxyInfo.SecurityContext, folder.Id, file.FileVersion.VersionId, 
            Sv.CheckoutFileOptions.Master, machineName, uncLocalSpec, comment, downloadToPath, onSite);

        // Client setup
        if (setAttribs)
        {
            // After download, the local timestamp is set to the vault's CreateDate so the local
            // copy matches the vault. This happens only when a download path was given.
            FileUtilities.ApplyDateTimeToLocalFile(downloadToPath, ret.CreateDate);
        }

        return new FileVersion(ret);
    }

    // Cancels an existing checkout, removing the current checked out file revision from the vault.
    public FileVersion UndoCheckout(File file, string downloadToPath)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        // An empty or null path means the server-side undo runs without any local file attribute
        // changes.
        bool setAttribs = (downloadToPath != null && downloadToPath != string.Empty);
        
        if (setAttribs)
        {
        	// We need write access 
            FileUtilities.SetLocalFileReadOnlyStatus(downloadToPath, false);
        }
        
        // Undo checkout file in server vault 
        Sv.File ret = DocumentServiceMethods.UndoCheckoutFile(m_proxyInfo.SecurityContext, file.MasterId, downloadToPath);
        
        // Client setup
        if (setAttribs)
		{
			// After undo, the local copy gets the vault timestamp and is set read-only again,
			// since it is no longer checked out.
			FileInfo localFileInfo = new FileInfo(downloadToPath);
            FileUtilities.ApplyDateTimeToLocalFile(localFileInfo, ret.CreateDate);
            FileUtilities.SetLocalFileReadOnlyStatus(localFileInfo, true);
        }
        
        return new FileVersion(ret);
    }

    // Moves a file from one folder to another.
    public void MoveFile(File file, Folder sourceFolder, Folder destinationFolder)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        // move the file...
        DocumentServiceMethods.MoveFile(m_proxyInfo.SecurityContext, file.MasterId, sourceFolder.Id, destinationFolder.Id);
    }

    /// <summary>
    /// Adds the file master to a second folder while keeping it in the source folder.
    /// </summary>
    public void ShareFile(File file, Folder destinationFolder)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        // share the file...
        DocumentServiceMethods.ShareFile(m_proxyInfo.SecurityContext, file.MasterId, destinationFolder.Id);    
    }

    // Retrieves the property instances that match the supplied file version IDs and property IDs.
    public ArrayList GetProperties(long[] fileVersionIds, long[] propertyIds)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        // The result ArrayList holds PropertyItem objects in reply order. A null reply gives an
        // empty list.
        Sv.PropInst[] properties = DocumentServiceMethods.GetProperties(m_proxyInfo.SecurityContext, fileVersionIds, propertyIds);

        ArrayList items = new ArrayList();
        if (properties != null)
        {
            for (int i=0; i<properties.Length; ++i)
            {
                items.Add(CreatePropertyItem(properties[i]));
            }
        }
        
        return items;
    }


    /// <summary>
    /// Gets a specific property definition.
    /// </summary>
    /// <param name="systemName">The system name of the property definition to retrieve.</param>
    public PropertyDefinition FindPropertyDefinition(string systemName)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());


        // Every call fetches all property definitions and scans them in order. The first one whose
        // SysName matches exactly, case-sensitive, is returned, or null if none matches.
        Prop.PropDefInfo[] propertyDefinitions = Prop.PropertyServices.Instance.GetAllPropertyDefinitions(string.Empty);
        ArrayList items = new ArrayList();
        
        if (propertyDefinitions != null)
        {
            for (int i=0; i<propertyDefinitions.Length; ++i)
            {
                if (propertyDefinitions[i].PropDef.SysName == systemName)
                {
                    return CreatePropertyDefinition(propertyDefinitions[i]);
                }                
            }
        }
        
        return null;
    }


    /// <summary>
    /// Updates the display names of the specified properties (if they exist).
    /// </summary>
    public void UpdatePropertyDisplayNames (List<PropertyDefinition> propDefs)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        // Ids and display names are parallel arrays. Index i of one pairs with index i of the
        // other when sent to the service.
        long[] Ids = new long[propDefs.Count];
        string[] DispNames = new string[propDefs.Count];

        for (int i = 0; i < propDefs.Count; i++)
        {
            PropertyDefinition defn = propDefs[i];

            Ids[i] = defn.Id;
            DispNames[i] = defn.DisplayName;
        }

        DocumentServiceMethods.SetPropertyDefinitionsDisplayNames(m_proxyInfo.SecurityContext, Ids, DispNames);
    }

    /// <summary>
    /// Voids the specified property definitions.
    /// </summary>
    public void VoidPropertyDefinitions(List<PropertyDefinition> propDefs)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        long[] Ids = new long[propDefs.Count];

        for (int i = 0; i < propDefs.Count; i++)
        {
            PropertyDefinition defn = propDefs[i];

            Ids[i] = defn.Id;
        }

        DocumentServiceMethods.VoidPropertyDefinitions(m_proxyInfo.SecurityContext, Ids);
    }


    public void UnvoidPropertyDefinitions(List<PropertyDefinition> propDefs)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        long[] Ids = new long[propDefs.Count];

        for (int i = 0; i < propDefs.Count; i++)
        {
            PropertyDefinition defn = propDefs[i];

            Ids[i] = defn.Id;
        }

        DocumentServiceMethods.UnvoidPropertyDefinitions(m_proxyInfo.SecurityContext, Ids);
    }

    /// <summary>
    /// Get All properties that are valid for the basic search.
    /// </summary>
    public Dictionary<long, string> GetAllBasicSearchPropertyDefinitions()
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        // NOTE: We are only interested in the ids, so we don't have to do all the additional processing that GetAllPropertyDefinitions has to do

        long[] Ids = DocumentServiceMethods.GetAllBasicSearchPropertyDefinitionIds(m_proxyInfo.SecurityContext);

        // NOTE: We are returning this as a dictionary in order to avoid matching up nearly identical code on the client side.

        Dictionary<long, string> answer = new Dictionary<long,string>(Ids.Length);

        // The values are always empty strings. Only the key set is meaningful, for fast membership
        // tests. Duplicate ids in the reply would throw on Add.
        foreach (long id in Ids)
            answer.Add(id, string.Empty);       // No need for the corresponding system name

        return answer;
    }


    /// <summary>
    /// Disables the property definitions for basic search.
    /// </summary>
    public void DisablePropertyDefintionsForBasicSearch(List<PropertyDefinition> propDefs)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        long[] Ids = new long[propDefs.Count];

        for (int i = 0; i < propDefs.Count; i++)
        {
            PropertyDefinition defn = propDefs[i];

            Ids[i] = defn.Id;
        }

        DocumentServiceMethods.DisablePropertyDefintionsForBasicSearch(m_proxyInfo.SecurityContext, Ids);
    }

    /// <summary>
    /// Enables the property definitions for basic search.
    /// </summary>
    public void EnablePropertyDefintionsForBasicSearch(List<PropertyDefinition> propDefs)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        long[] Ids = new long[propDefs.Count];

        for (int i = 0; i < propDefs.Count; i++)
        {
            PropertyDefinition defn = propDefs[i];

            Ids[i] = defn.Id;
        }

        DocumentServiceMethods.EnablePropertyDefintionsForBasicSearch(m_proxyInfo.SecurityContext, Ids);
    }

    /// <summary>
    /// Method used to retrieve all property definitions 
    /// </summary>
    /// <param name="entityId">The entity class to filter by; null or empty returns all definitions.</param>
    public ArrayList GetAllPropertyDefinitionsExtended(string entityId)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());
 
        // The service is always asked for all definitions with an empty string. Filtering by
        // entityId happens client-side below.
        Prop.PropDefInfo[] propertyDefinitions = Prop.PropertyServices.Instance.GetAllPropertyDefinitions(string.Empty);
        ArrayList items = new ArrayList();
        if (propertyDefinitions != null)
        {
            for (int i = 0; i < propertyDefinitions.Length; ++i)
            {
                // A null or empty entityId returns every definition.
                if (String.IsNullOrEmpty(entityId))
                {
                    items.Add(CreatePropertyDefinition(propertyDefinitions[i]));
                }
                else if (propertyDefinitions[i].PropDef.EntClassAssocArray != null)
                {
                    foreach (Prop.EntClassAssoc association in propertyDefinitions[i].PropDef.EntClassAssocArray)
                    {
                        // The break stops a definition from being added twice when it has several
                        // associations with the same entity class.
                        if (association.EntClassId.Equals(entityId))
                        {
                            items.Add(CreatePropertyDefinition(propertyDefinitions[i]));
                            break;
                        }
                    }
                }
            }
        }
        
        return items;
    }


    public void DeleteComponentCustomPropertyDefinition(long propDefId)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        DocumentServiceMethods.DeleteComponentCustomPropertyDefinition(m_proxyInfo.SecurityContext, propDefId);
    }


    /// <summary>
    /// Locates the file(s) that match the supplied search conditions.
    /// </summary>
    /// <param name="folderIds">Either the IDs of the folders to search within or -1 for all folders.</param>
    /// <param name="latestOnly">True to search latest versions only, false to search all.</param>
    /// <param name="fileAttribs">A bit flag indicating which file attributes to search within.</param>
    /// <returns>An ArrayList of File objects when latestOnly is true, otherwise of FileVersion objects.</returns>
     public ArrayList FindFileVersions(long[] folderIds, bool recurseFolders, File.SearchCondition[] searchConditions, IList<PropertySortDefinition> sortConditions, bool latestOnly, File.Attributes fileAttribs, bool removedCloakedFiles, string startBookmark, out string resultBookmark, out int totalHits, out IndexingStatus indexingStatus, out int numberOfCloakedFilesRemoved)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        // fileAttribs is accepted but BuildWebConditions does not use it.
        SrchCond[] webConditions = BuildWebConditions(searchConditions, fileAttribs);
        numberOfCloakedFilesRemoved = 0;

        List<SrchSort> webSorts = new List<SrchSort>();
        for (int propSort = 0; propSort < sortConditions.Count; ++propSort)
        {
            SrchSort webSort = new SrchSort();
            webSort.PropDefId = sortConditions[propSort].PropertyDefinition.Id;
            webSort.SortAsc = sortConditions[propSort].SortAscending;

            webSorts.Add(webSort);
        }

        // The bookmark is passed by ref. The caller's startBookmark goes in, and the service's
        // continuation bookmark comes back out through resultBookmark for paging.
        resultBookmark = startBookmark;
        SrchStatus status;
        Sv.File[] files = DocumentServiceMethods.FindFilesBySearchConditions(m_proxyInfo.SecurityContext, folderIds, recurseFolders, webConditions, webSorts.ToArray(), latestOnly, ref resultBookmark, out status);

        // status is read without a null check, so the service must always fill it.
        totalHits = status.TotalHits;
        indexingStatus = status.IndxStatus;

        ArrayList fileVersions = new ArrayList();
        if (files != null)
        {
            // latestOnly selects the element type: File objects when true, FileVersion objects
            // when false. Callers must cast to match.
            if (latestOnly)
            {
                for (int i = 0; i < files.Length; ++i)
                {
                    // When removedCloakedFiles is set, cloaked results are dropped and counted.
                    // totalHits still includes them, so it can exceed the number of items
                    // returned.
                    if(removedCloakedFiles == false || files[i].Cloaked == false)
                        fileVersions.Add(new File(files[i]));
                    else
                        numberOfCloakedFilesRemoved += 1;
                }
            }
            else
            {
                for (int i = 0; i < files.Length; ++i)
                {
                    if (removedCloakedFiles == false || files[i].Cloaked == false)
                        fileVersions.Add(new FileVersion(files[i]));
                    else
                        numberOfCloakedFilesRemoved += 1;
                }
            }
        }

        return fileVersions;
    }


    /// <summary>
    /// Same search and paging as FindFileVersions, but it returns file and folder pairs and has no
    /// cloaked filtering and no indexing status.
    /// </summary>
    public List<FilePath> FindFilePathsBySearchConditions(long[] folderIds, bool recurseFolders, File.SearchCondition[] searchConditions, IList<PropertySortDefinition> sortConditions, bool latestOnly, File.Attributes fileAttribs, string startBookmark, out string resultBookmark, out int totalHits)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        SrchCond[] webConditions = BuildWebConditions(searchConditions, fileAttribs);

        List<SrchSort> webSorts = new List<SrchSort>();
        for (int propSort = 0; propSort < sortConditions.Count; ++propSort)
        {
            SrchSort webSort = new SrchSort();
            webSort.PropDefId = sortConditions[propSort].PropertyDefinition.Id;
            webSort.SortAsc = sortConditions[propSort].SortAscending;

            webSorts.Add(webSort);
        }

        resultBookmark = startBookmark;
        SrchStatus status;
        FileFolder[] fileFolders = DocumentServiceMethods.FindFileFoldersBySearchConditions(m_proxyInfo.SecurityContext, folderIds, recurseFolders, webConditions, webSorts.ToArray(), latestOnly, ref resultBookmark, out status);

        totalHits = status.TotalHits;

        List<FilePath> fileFolderPairs = new List<FilePath>();
        if (fileFolders != null)
        {
            for (int i = 0; i < fileFolders.Length; ++i)
            {
                fileFolderPairs.Add(new FilePath(fileFolders[i]));
            }
        }

        return fileFolderPairs;
    }


    /// <summary>
    /// Checks in a file with its dependency set, optionally pruning design visualization links.
    /// Afterwards it marks the attachment status as unsynchronized and aligns the local file's
    /// timestamp and read-only flag.
    /// </summary>
    public FileVersion CheckinFileWithDependencies(File file, string comment, bool keepCheckedOut, string fullPathFileName, FileVersion.Dependency[] fileVersionDependencies, string newName, BOMData bomData, bool incRevision, bool copyBOMForward, bool breakDwfLinks)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        FileVersion.Dependency[] adjustedFileVersionDependencies = fileVersionDependencies;
        if (fileVersionDependencies != null)
        {
            // Pruning only happens when breakDwfLinks is set and a dependency array was given.
            // Otherwise the array passes through untouched, including null.
            if (breakDwfLinks)
            {
                // Break the design visualization link if the base names are the same...
                string originalName;
                // The base name comes from newName when the file is being renamed, otherwise from
                // the current name.
                if (newName == null || newName == string.Empty)
                {
                    originalName = Path.GetFileNameWithoutExtension(file.Name);
                }
                else
                {
                    originalName = Path.GetFileNameWithoutExtension(newName);
                }

                List<FileVersion.Dependency> subset = new List<FileVersion.Dependency>();
                for (int i = 0; i < fileVersionDependencies.Length; ++i)
                {
                    if (fileVersionDependencies[i].Child.FileClass == Sv.FileClassification.DesignVisualization)
                    {
                        // The extension is stripped twice, so for example "part.ipt.dwf" becomes
                        // "part" and can match the base name "part".
                        string referenceName = Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(fileVersionDependencies[i].Child.Name));
                        // The comparison is case-insensitive. A visualization child with the same
                        // base name is dropped, and any other visualization child is kept.
                        if (String.Compare(originalName, referenceName, true) != 0)
                        {
                            subset.Add(fileVersionDependencies[i]);
                        }
                    }
                    else
                    {
                        subset.Add(fileVersionDependencies[i]);
                    }
                }

                adjustedFileVersionDependencies = subset.ToArray();
            }
        }

        long[] parIdsA;
        string[] parPathsA;
        long[] cldIdsA;
        string[] cldPathsA;
        FileVersion.Dependency.ConvertToIdArrays(adjustedFileVersionDependencies, out parIdsA, out parPathsA, out cldIdsA, out cldPathsA);

        // Captured before check-in so a new version number can be detected afterwards.
        int oldMaxVerNum = file.MaxCheckedInVersionNumber;

        Sv.File ret = DocumentServiceMethods.CheckinFile(m_proxyInfo.SecurityContext, file.MasterId, comment, keepCheckedOut, fullPathFileName, parIdsA, parPathsA, cldIdsA, cldPathsA, bomData != null ? bomData.ServerState : null, copyBOMForward, newName, file.FileVersion.FileClass, file.Hidden);

        // The attachment status is flagged only when the check-in produced a different version
        // number and the file had an attachment.
        if (ret.VerNum != oldMaxVerNum && file.DesignVisualizationAttachmentStatus != DesignVisualizationAttachmentStatus.NoAttachment)
        {
            // With keepCheckedOut, the flag goes on the client file's own server id. Otherwise it
            // goes on the id of the version just checked in.
            if (keepCheckedOut)
            {
                SetDesignVisualizationAttachmentStatusById(file.ServerState.Id,  DesignVisualizationAttachmentStatus.NotSynchronized);
            }
            else
            {
                SetDesignVisualizationAttachmentStatusById(ret.Id,  DesignVisualizationAttachmentStatus.NotSynchronized);
            }
        }

        FileVersion version = new FileVersion(ret);

        // If checked in to original location, adjust timestamp in order to match what's in the vault
        if (fullPathFileName != null && fullPathFileName != string.Empty)
        {
            FileInfo localFileInfo = new FileInfo(fullPathFileName);
            FileUtilities.ApplyDateTimeToLocalFile(localFileInfo, version.CreateDate);    // UTC
            FileUtilities.SetLocalFileReadOnlyStatus(localFileInfo, true);
        }

        return version;
    }


    // Retrieves a list of folder objects that represent the folders containing a given file.
    public Folder[] GetParentFolders(File file)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        // Calls the web service 
        Sv.Folder[] ret = DocumentServiceMethods.GetFoldersByFileMasterId(m_proxyInfo.SecurityContext, file.MasterId);

        // Converts the web service representation to the client representation
        Folder[] foldersRet = null;
        // A null reply returns a null array, not an empty one.
        if (ret != null)
        {
            int index = 0;
            foldersRet = new Folder[ret.Length];
            foreach (Sv.Folder folder in ret) 
            {
                foldersRet[index++] = new Folder(folder);
            }
        }

        return foldersRet;
    }


    public List<List<Folder> > GetParentFoldersByMasterIds(long[] fileIds)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        FolderArray[] ret = DocumentServiceMethods.GetFoldersByFileMasterIds(m_proxyInfo.SecurityContext, fileIds);

        // A null reply returns null. Inner Folders arrays are not null-checked, so a null one
        // throws.
        if (ret != null)
        {
            List<List<Folder> > folderLists = new List<List<Folder> >(fileIds.Length);
            foreach (FolderArray folders in ret)
            {
                List<Folder> folderList = new List<Folder>(folders.Folders.Length);
                folderLists.Add(folderList);
                foreach (Sv.Folder folder in folders.Folders)
                {
                    folderList.Add(new Folder(folder));
                }
            }

            return folderLists;
        }

        return null;
    }


    public File FindFilebyPath(string filepath)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        string[] filepaths = new string[1]{filepath};
    
        Sv.File[] f = DocumentServiceMethods.FindLatestFilesByPaths(m_proxyInfo.SecurityContext, filepaths);
        // Only a single-element reply is accepted. A null element or an Id of -1 both mean "not
        // found" and return null.
        if (f != null && f.Length == 1)
        {
            if (f[0] == null)
                return null;
            else if (f[0].Id == -1)
                return null;
            else
 				return new File(f[0]);
        }

		return null;
	}


	/// <summary>
	/// BeginCall is passed this as sender here, where the other methods pass null.
	/// </summary>
	public List< File> FindFilesByPaths(string[] filepaths)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(this, new EventArgs());

	    // Output positions match the input paths, with null for each path that was not found. A
	    // null reply returns an empty list.
	    List< File> files = new List< File>(filepaths.Length);
	    Sv.File[] filesI = DocumentServiceMethods.FindLatestFilesByPaths(m_proxyInfo.SecurityContext, filepaths);
	    
	    if (filesI != null)
	    {
		    foreach (Sv.File fileI in filesI)
		    {
			    if (fileI == null || fileI.Id == -1)
				    files.Add(null);
			    else
				    files.Add(new File(fileI));
		    }
	    }

	    return files;
    }    

	// Find files by paths and download checksums.
	public List< File> FindFilesByPathsAndChecksums(List<string> paths, List<int> checksums)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

		string[] arrayPaths = paths.ToArray();
		int[] arrayChecksums = checksums.ToArray();
		Sv.File[] results = DocumentServiceMethods.FindFilesByPathsAndChecksums(m_proxyInfo.SecurityContext, arrayPaths, arrayChecksums);

		List< File> files = new List< File>();

		// Results are used only when the counts line up one-for-one with the paths. Otherwise an
		// empty list is returned. Null elements are not filtered.
		if (results != null && results.Length == paths.Count)
		{
			for (int i = 0; i < results.Length; i++)
			{
				files.Add(new File(results[i]));
			}
		}

		return files;
	}

	
		// Find files by paths, create dates, and download checksums.
	public List< File> FindFilesByCreateDatesPathsAndChecksums(List<string> paths, List<int> checksums, List<DateTime> createDates)
        {
            // callback for lazy logout while waiting for web service call
            m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

            string[] arrayPaths = paths.ToArray();
            DateTime[] arrayCreates = createDates.ToArray();
            int[] arrayChecksums = checksums.ToArray();

            Sv.File[] results = DocumentServiceMethods.FindFilesByDatesPathsAndChecksums(m_proxyInfo.SecurityContext, arrayPaths, arrayChecksums, arrayCreates);

            List< File> files = new List< File>();

            // Returns an empty list unless the reply has exactly one entry per path.
            if (results != null && results.Length == paths.Count)
            {
                for (int i = 0; i < results.Length; i++)
                {
                    files.Add(new File(results[i]));
                }
            }

            return files;
        }


    // Find the latest revision for a list of files.  Ordering is the same as input.
    // If an ID is not found in the vault, a null will appear in its place.
	public List< File> GetLatestFilesByMasterIds(long[] masterIds)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        Sv.File[] fileIds = DocumentServiceMethods.GetLatestFilesByMasterIds(m_proxyInfo.SecurityContext, masterIds);
        
        List< File> files = new List< File>();
        // Each element is wrapped as-is, so a "not found" entry becomes whatever File makes of a
        // null server object.
        if (fileIds != null)
        {
            for (int i = 0; i < fileIds.Length; ++i)
            {
                files.Add(new File(fileIds[i]));
            }
        }
        
        return files;
    }


    public List<FilePath> GetFilePathsByFileIds(long[] fileIds)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        // files is used without a null check. Only the first folder of each file is taken, and
        // FolderArrray is read by position, which assumes one group per file in the same order.
        Sv.File[] files = DocumentServiceMethods.GetFilesByIds(m_proxyInfo.SecurityContext, fileIds);

        //Get a list of file master id's, which we need to get the folders
        long[] masterIds = new long[files.Length];
        for (int i = 0; i < files.Length; ++i)
            masterIds[i] = files[i].MasterId;

        Sv.FolderArray[] FolderArrray = DocumentServiceMethods.GetFoldersByFileMasterIds(m_proxyInfo.SecurityContext, masterIds);

        List<FilePath> filePaths = new List<FilePath>();
        for (int i = 0; i < files.Length; ++i)
        {
            filePaths.Add(new FilePath(files[i], FolderArrray[i].Folders[0]));
        }
        
        return filePaths;
    }


	/// <summary>
	/// Sets every listed master to UpToDate in one call.
	/// </summary>
	public void MarkFilesCurrentByMasterIds(long[] masterIds)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        DocumentServiceMethods.SetFileStatusByMasterIds(m_proxyInfo.SecurityContext, masterIds, Sv.FileStatus.UpToDate);
    }


	/// <summary>
	/// Sets every listed master to NeedsUpdating in one call.
	/// </summary>
	public void MarkFilesNeedUpdatingByMasterIds(long[] masterIds)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        DocumentServiceMethods.SetFileStatusByMasterIds(m_proxyInfo.SecurityContext, masterIds, Sv.FileStatus.NeedsUpdating);
    }


	/// <summary>
	/// Sets every listed master to Unknown in one call.
	/// </summary>
	public void MarkFilesUnknownByMasterIds(long[] masterIds)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        DocumentServiceMethods.SetFileStatusByMasterIds(m_proxyInfo.SecurityContext, masterIds, Sv.FileStatus.Unknown);
    }

    #endregion File Operations

    //--------------- LOW LEVEL FILE API CALLS ---------------

    // Converts the client search conditions into web SrchCond objects.
    private SrchCond[] BuildWebConditions(File.SearchCondition[] conditions, File.Attributes fileAttribs)
    {
        List<SrchCond> webConditions = new List<SrchCond>();

        for (int i=0; i<conditions.Length; ++i)
        {
            // The server-side state of each condition is passed through unchanged, in the given
            // order.
            SrchCond newCondition = conditions[i].ServerState;
            webConditions.Add(newCondition);
        }

        return webConditions.ToArray();
    }
    #region File Series Operations

    public void SetDefaultFileNamingScheme(long schemeId)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        DocumentServiceMethods.SetDefaultFileNamingScheme(m_proxyInfo.SecurityContext, schemeId);
    }
    #endregion File Series Operations

    // Checks out a specified latest file revision for editing (so that its lifecyle state can be changed).
    // This is not intended for general editing - use the other CheckoutLatestFileVersion() function for that.
    // The whole point of having this function additional to the other CheckoutLatestFileVersion() is to take
    // advantage of the DocumentServiceSvc.CheckOutFile() web service
    // WITHOUT_COPY_RULE_PROCESSING option, to avoid unwanted rule processing line multiple lifecycle transitions on CheckIn.
    public FileVersion CheckoutFileForLifeCycleChange(Folder folder, File file, string machineName, string localSpec, string comment, DocumentServiceMethods.IMultiSiteSyncProvider askToAllowSynchWithRemoteSite)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        string uncLocalSpec = ConvertLocalSpecToUnc(localSpec);

        bool onSite = true;
        // Declining the remote-site sync returns null before anything is checked out.
        if (!file.FileVersion.OnSite && askToAllowSynchWithRemoteSite != null)
        {
            onSite = askToAllowSynchWithRemoteSite.AskToAllowSynchWithRemoteSite(file, file.Name);
            if (!onSite)
                return null;
        }

        // Check out latest version in server vault
        Sv.File ret = DocumentServiceMethods.CheckoutFileForLifeCycleChange(m_proxyInfo.SecurityContext, folder.Id, file.MasterId, 
            machineName, uncLocalSpec, comment, onSite);

        return new FileVersion(ret);
    }

    /// <summary>
    /// Determines if file is checked out to the same location and machine that the caller will be downloading to.
    /// </summary>
    private bool IsFileCheckedOutToSameMachineAndLocation(File file, string location)
    {
        // Normalize the two sides before comparing to ensure no syntactical formatting gets on our way
        location = NormalizedPath.GetNormalizedPath(location);

        // Both the machine and the normalized path must match, compared case-insensitively. Only
        // then does a downloaded copy stay writable.
        return file.CheckedOutMachine.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase) && file.CheckedOutSpec.Equals(location, StringComparison.OrdinalIgnoreCase);
    }

    public void DownloadFileVersion(FileVersion fileVer, string downloadToPath, DocumentServiceMethods.IMultiSiteSyncProvider askToAllowSynch)
    {
        // Callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        // Ask user to allow syncronization with remote files if needed
        if (!fileVer.OnSite && askToAllowSynch != null && !askToAllowSynch.AskToAllowSynchWithRemoteSite(fileVer.File,fileVer.Name))
        {
            return;
        }
        
        // With no download path, no local attribute handling happens before or after the download.
        bool setAttribs = (downloadToPath != null && downloadToPath != string.Empty);
        if (setAttribs)
        {
        	// We need write access 
            FileUtilities.SetLocalFileReadOnlyStatus(downloadToPath, false);
        }
        
        // Download file(s)
        DocumentServiceMethods.DownloadFile(m_proxyInfo.SecurityContext, fileVer.Id, downloadToPath, fileVer.Name, true);

        // Client setup
        if (setAttribs)
		{
			// Create date not preserved for compound members
			
			FileInfo localFileInfo = new FileInfo(downloadToPath);
            // The vault create date is stamped before the read-only decision.
            FileUtilities.ApplyDateTimeToLocalFile(localFileInfo, fileVer.CreateDate);
            
            // Do not make file readonly if it is checked out to the same machine/location
            if (!IsFileCheckedOutToSameMachineAndLocation(fileVer.File, downloadToPath))
            {
                FileUtilities.SetLocalFileReadOnlyStatus(localFileInfo, true);
            }
        }

        // Set on site property
        fileVer.OnSite = true;
    }
    /// <summary>
    /// Downloads to the folder of downloadToPath under the name fileName, and sets attributes on
    /// that renamed file rather than on downloadToPath.
    /// </summary>
    public void DownloadFileVersion(FileVersion fileVer, string downloadToPath, string fileName, DocumentServiceMethods.IMultiSiteSyncProvider askToAllowSynch)
    {
        // Callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        // Ask user to allow syncronization with remote files if needed
        if (!fileVer.OnSite && askToAllowSynch != null && !askToAllowSynch.AskToAllowSynchWithRemoteSite(fileVer.File, fileVer.Name))
        {
            return;
        }

        // get full localSpec (includingthe folder path) to set the attributes of the downloded file(changed downloadToPath)
        string folderPath = downloadToPath.Substring(0, downloadToPath.LastIndexOf("\\"));
        string newFileName = folderPath + "\\" + fileName;
        
       	// We need write access 
		FileUtilities.SetLocalFileReadOnlyStatus(newFileName, false);

        // Download file(s)
        DocumentServiceMethods.DownloadFile(m_proxyInfo.SecurityContext, fileVer.VersionId, downloadToPath, fileName, true);

        // Client setup
        // Create date not preserved for compound members
        FileInfo localFileInfo = new FileInfo(newFileName);
        FileUtilities.ApplyDateTimeToLocalFile(localFileInfo, fileVer.CreateDate);

        // Do not make file readonly if it is checked out to the same machine/location
        if (!IsFileCheckedOutToSameMachineAndLocation(fileVer.File, downloadToPath))
        {
            FileUtilities.SetLocalFileReadOnlyStatus(localFileInfo, true);
        }

        // Set on site property
        fileVer.OnSite = true;
    }

    // Get path associations for the specified file version(s).
    public List<List<FileVersion.Path> > GetPathAssociations(FileVersion[] fileVersions, FileVersion.DependencyRelationEnum relations, bool recurse, bool getLatest, File.Attributes fileAttribs, bool releasedBiased)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        // An empty input returns before any id handling.
        if (fileVersions.Length <= 0)
            return new List<List<FileVersion.Path> >(0);
        // None forces master-id lookups, because the folder branch below works by master id.
        if (relations == FileVersion.DependencyRelationEnum.None)
            getLatest = true;

        // client/web service interop
        FilePathArray[] filePathAssocArray = null;

        // getLatest sends master ids, otherwise version ids. The two services expect the matching
        // kind.
        long[] fileIds = new long[fileVersions.Length];
        if (getLatest)
        {
            int i = 0;
            foreach (FileVersion fileVersion in fileVersions)
            {
                fileIds[i++] = fileVersion.File.MasterId;
            }
        }
        else
        {
            int i = 0;
            foreach (FileVersion fileVersion in fileVersions)
            {
                fileIds[i++] = fileVersion.Id;
            }
        }

        // The hidden flag.
        bool hidden = fileAttribs == File.Attributes.Hidden;

        // The direct cast assumes the client enum shares the service enum's numeric values.
        AssociationRelationEnum relation = (AssociationRelationEnum) relations;
        // None returns every folder location of each file itself, with each path built as the
        // folder's FullName + "/" + file name.
        if (relations == FileVersion.DependencyRelationEnum.None)
        {
            // Retrieve the folder paths that these associations are in...
            FolderArray[] folders = DocumentServiceMethods.GetFoldersByFileMasterIds(m_proxyInfo.SecurityContext, fileIds);
            List<List<FileVersion.Path> > pathAssociations = new List<List<FileVersion.Path> >(fileVersions.Length);
            if (folders != null)
            {
                int i = 0;
                foreach (FolderArray folder in folders)
                {
                    List<FileVersion.Path> paths = new List<FileVersion.Path>();
                    pathAssociations.Add(paths);

                    if (folder != null && folder.Folders != null)
                    {
                        foreach (Sv.Folder absFolder in folder.Folders)
                        {
                            // i indexes fileVersions in step with the reply, so the reply must
                            // have one group per input in input order.
                            paths.Add(new FileVersion.Path(fileVersions[i], absFolder.FullName + '/' + fileVersions[i].Name));
                        }
                    }
                    i++;
                }
            }
            return pathAssociations;
        }
        else
        {
            if (getLatest)
            {
                filePathAssocArray = DocumentServiceMethods.GetLatestAssociatedFilePathsByMasterIds(m_proxyInfo.SecurityContext, fileIds, relation, recurse, hidden, releasedBiased);
            }
            else
            {
                filePathAssocArray = DocumentServiceMethods.GetAssociatedFilePathsByIds(m_proxyInfo.SecurityContext, fileIds, relation, recurse, hidden);
            }
        }

        // Converts the web service array into a collection of fileVersions
        List<List<FileVersion.Path> > pathAssocs = new List<List<FileVersion.Path> >(fileVersions.Length);
        if (filePathAssocArray != null)
        {
            foreach (FilePathArray filePathArray in filePathAssocArray)
            {
                List<FileVersion.Path> paths = new List<FileVersion.Path>();
                pathAssocs.Add(paths);
                if (filePathArray.FilePaths != null)
                {
                    foreach (Sv.FilePath filePath in filePathArray.FilePaths)
                    {
                        paths.Add(new FileVersion.Path(new FileVersion(filePath.File),filePath.Path));
                    }
                }
            }
        }

        return pathAssocs;
    }
    
    // Get dependency (or attachment) associations for the specified file version(s).
    public List<List<FileVersion.Dependency> > GetDependencyAssociations(FileVersion[] fileVersions, FileVersion.DependencyRelationEnum relations, bool recurse, bool getLatest, File.Attributes fileAttribs, bool releasedBiased)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        // An empty input or None returns an empty list without a server call.
        if (fileVersions.Length <= 0 || relations == FileVersion.DependencyRelationEnum.None)
            return new List<List<FileVersion.Dependency> >();

        // The relations in the client match those of the svc
        AssociationRelationEnum relation = (AssociationRelationEnum) relations;

        // The hidden flag.
        bool hidden = fileAttribs == File.Attributes.Hidden;
        
        FileAssocArray[] fileAssocArray = null;
        long[] fileIds = new long[fileVersions.Length];
        if (getLatest)
        {
            int i = 0;
            foreach (FileVersion fileVersion in fileVersions)
            {
                fileIds[i++] = fileVersion.File.MasterId;
            }
            
            fileAssocArray = DocumentServiceMethods.GetLatestFileAssociationsByMasterIds(m_proxyInfo.SecurityContext, fileIds, relation, recurse, hidden, releasedBiased);
        }
        else
        {
            int i = 0;
            foreach (FileVersion fileVersion in fileVersions)
            {
                fileIds[i++] = fileVersion.Id;
            }

            fileAssocArray = DocumentServiceMethods.GetFileAssociationsByIds(m_proxyInfo.SecurityContext, fileIds, relation, recurse, hidden);
        }             

        List<List<FileVersion.Dependency> > fileAssociations = new List<List<FileVersion.Dependency>>();

        if (fileAssocArray != null)
        {
            foreach (FileAssocArray fileAssoc in fileAssocArray)
            {
                List<FileVersion.Dependency> innerFileAssocList = new List<FileVersion.Dependency>();
                fileAssociations.Add(innerFileAssocList);
                if (fileAssoc.FileAssocs != null)
                {
                    foreach (FileAssoc fileAssocIn in fileAssoc.FileAssocs)
                    {
                        // The last argument marks whether the association is an attachment.
                        // Otherwise it counts as a dependency.
                        FileVersion.Dependency newDep = new FileVersion.Dependency(new FileVersion(fileAssocIn.ParFile), new FileVersion(fileAssocIn.CldFile), fileAssocIn.Typ == AssociationType.Attachment, fileAssocIn.Source);
                        newDep.CorrectRevision = fileAssocIn.CorrectRev;
                        innerFileAssocList.Add(newDep);
                    }
                }
            }
        }

        return fileAssociations;
    }

    public List<FileVersion> GetFileVersionsByIDs(long[] fileVersionIds)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        Sv.File[] fileIds = DocumentServiceMethods.GetFilesByIds(m_proxyInfo.SecurityContext, fileVersionIds);
        
        List<FileVersion> fileVersions = new List<FileVersion>();
        if (fileIds != null)
        {
            for (int i = 0; i < fileIds.Length; ++i)
            {
                fileVersions.Add(new FileVersion(fileIds[i]));
            }
        }
        
        return fileVersions;
    }

    /// <summary>
    /// Gets the restrictions for deleting the selected child file (or associated child file) from
    /// the parent file
    /// </summary>
    /// <param name="current">The file version whose dependencies are being changed.</param>
    /// <param name="dependencies">The dependencies to be removed.</param>
    public List<FileVersion.DependencyRestriction> GetChildDependencyRestrictions(FileVersion current, FileVersion.Dependency[] dependencies)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        // Only the parent and child id arrays are sent. The path arrays are produced but not
        // passed on.
        long[] parIdsA;
        string[] parPathsA;
        long[] cldIdsA;
        string[] cldPathsA;
        FileVersion.Dependency.ConvertToIdArrays(dependencies, out parIdsA, out parPathsA, out cldIdsA, out cldPathsA);

        FileAssocRestric[] restrictions = DocumentServiceMethods.GetFileAssociationRestrictionsById(m_proxyInfo.SecurityContext, current.Id, parIdsA, cldIdsA);

        List<FileVersion.DependencyRestriction> results = new List<FileVersion.DependencyRestriction>();
        if (restrictions != null)
        {
            for (int i = 0; i < restrictions.Length; ++i)
                results.Add(new FileVersion.DependencyRestriction(restrictions[i]));
        }
        
        return results;
    }
    
    // Retrieves a list of BOMs for a set of fileversionIds
    public List<BOMData> GetBOMDataByIds(long[] fileVersionIds)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        BOM[] boms = DocumentServiceMethods.GetBOMByFileIds(m_proxyInfo.SecurityContext, fileVersionIds);

        List<BOMData> results = new List<BOMData>();
        if (boms != null)
        {
            for (int i = 0; i < boms.Length; ++i)
                results.Add(new BOMData(boms[i]));
        }

        return results;
    }
    
    // Retrieves a BOM for a specified file revision.
    public BOMData GetBOMDataById(long fileVersionId)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        BOM bom = DocumentServiceMethods.GetBOMByFileId(m_proxyInfo.SecurityContext, fileVersionId);

        // A null reply is still wrapped, so BOMData must handle a null server state.
        return new BOMData(bom);
    }

    // Get the latest duplicate paths for multiply located files.
	public List<FileVersion.Path> GetLatestDuplicateVersionPaths()
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        Sv.FilePath[] filePaths = DocumentServiceMethods.GetLatestDuplicateFilePaths(m_proxyInfo.SecurityContext);

        List<FileVersion.Path> FilePaths = new List<FileVersion.Path>();

        if (filePaths != null)
        {
            for (int i = 0; i < filePaths.Length; i++)
            {
                FilePaths.Add(new FileVersion.Path(new FileVersion(filePaths[i].File), filePaths[i].Path));
            }
        }

        return FilePaths;
    }

    // Get the latest visible version paths for specified file names.
    // Note that the result array will have the same dimensions as the input array.
    public List<List< FileVersion.Path>> GetLatestVersionPathsByNames(string[] fileNames)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        Sv.FilePathArray[] filePaths = DocumentServiceMethods.GetLatestFilePathsByNames(m_proxyInfo.SecurityContext, fileNames);
        
        List<List< FileVersion.Path>> FilePaths = new List<List< FileVersion.Path>>();
        if (filePaths != null)
        {
            foreach (FilePathArray filePathArray in filePaths)
            {
                List< FileVersion.Path> subList = new List< FileVersion.Path>();
                FilePaths.Add(subList);
                // Each input name keeps a slot. A null group becomes an empty sub-list.
                if (filePathArray != null && filePathArray.FilePaths != null)
                {
                    foreach (Sv.FilePath filePath in filePathArray.FilePaths)
                    {
                        subList.Add(new FileVersion.Path(new FileVersion(filePath.File),filePath.Path));
                    }
                }
            }
        }

        return FilePaths;
    }

    // Gets the restrictions associated with the purging of all specified file version and their ancestors.
	public List<Purge.Restriction> GetFilePurgeRestrictionsByMasterIds(long[] fileMasterIds, bool deleteUncontrolledVersions, int keepCount, int minAge, string exclude)
	{
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

	    List<Purge.Restriction> restrictions = new List<Purge.Restriction>();

        Sv.FileDelRestricEx[] restricts = DocumentServiceMethods.GetFileVersionDeleteRestrictionsByMasterIds(m_proxyInfo.SecurityContext, fileMasterIds, deleteUncontrolledVersions, keepCount, minAge, exclude);
        
        if (restricts != null)
	    {
		    for (int i = 0; i < restricts.Length; ++i)
		    {
			    Purge.Restriction newRestric = new Purge.Restriction(restricts[i]);
			    restrictions.Add(newRestric);
		    }
	    }

	    return restrictions;
	}

	public List<Purge.Restriction> GetFilePurgeRestrictionsByIterationIds(long[] fileVersionIds)
	{
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

	    List<Purge.Restriction> restrictions = new List<Purge.Restriction>();

        Sv.FileDelRestricEx[] restricts = DocumentServiceMethods.GetFileVersionDeleteRestrictionsByFileIds(m_proxyInfo.SecurityContext, fileVersionIds);
										        
        if (restricts != null)
	    {
		    for (int i = 0; i < restricts.Length; ++i)
		    {
		        Purge.Restriction newRestric = new Purge.Restriction(restricts[i]);
			    restrictions.Add(newRestric);
		    }
	    }

	    return restrictions;
	}
    
	// Purges the set of all specified file vesions and their ancestors.
	// Uses the definition of valid for deletion as in GetFilePurgeRestrictionsByMasterId()
	// except that keepCount and minAge are used in addition to other restrictions.
	public List<Purge.Status> PurgeFilesByMasterIds(long[] fileMasterIds, bool deleteUncontrolledVersions, int keepCount, int minAge, string comment)
	{
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

	    List<Purge.Status> stati = new List<Purge.Status>();
	    
        Sv.FileDelStatus[] statis = DocumentServiceMethods.DeleteFileVersionsByMasterIds(m_proxyInfo.SecurityContext, fileMasterIds, deleteUncontrolledVersions, keepCount, minAge, comment);
    										        									
        if (statis != null)
	    {
		    for (int i = 0; i < statis.Length; ++i)
		    {
		        Purge.Status newDelStat = new Purge.Status(statis[i]);
			    stati.Add(newDelStat);
		    }
	    }

	    return stati;
	}
    
	// Purges the set of all specified file vesions
	// Uses the definition of valid for deletion as in GetFilePurgeRestrictionsByIterationId()
	public List<Purge.Status> PurgeFilesByIterationIds(long[] fileVersionIds)
	{
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

	    List<Purge.Status> stati = new List<Purge.Status>();
	    
        Sv.FileDelStatus[] statis = DocumentServiceMethods.DeleteFileVersions(m_proxyInfo.SecurityContext, fileVersionIds);
										        									
        if (statis != null)
	    {
		    for (int i = 0; i < statis.Length; ++i)
		    {
		        Purge.Status newDelStat = new Purge.Status(statis[i]);
			    stati.Add(newDelStat);
		    }
	    }

	    return stati;
	}

	// Purges the set of all specified file vesions regardless of deletion restrictions.
	public List<Purge.Status> PurgeFilesByIterationIdsUnconditional(long[] fileVersionIds)
	{
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

	    List<Purge.Status> stati = new List<Purge.Status>();

        Sv.FileDelStatus[] statis = DocumentServiceMethods.DeleteFileVersionsUnconditional(m_proxyInfo.SecurityContext, fileVersionIds);
										        									
        if (statis != null)
	    {
		    for (int i = 0; i < statis.Length; ++i)
		    {
		        Purge.Status newDelStat = new Purge.Status(statis[i]);
			    stati.Add(newDelStat);
		    }
	    }

	    return stati;
	}
    
	// Purges the set of all specified file vesions regardless of deletion restrictions.
	public List<Purge.Status> PurgeFilesByMasterIdsUnconditional(long[] fileMasterIds, bool deleteUncontrolledVersions, int keepCount, int minAge, string comment)
	{
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

	    List<Purge.Status> stati = new List<Purge.Status>();
	    
        Sv.FileDelStatus[] statis = DocumentServiceMethods.DeleteFileVersionsByMasterIdsUnconditional(m_proxyInfo.SecurityContext, fileMasterIds, deleteUncontrolledVersions, keepCount, minAge, comment);
										        									
        if (statis != null)
	    {
		    for (int i = 0; i < statis.Length; ++i)
		    {
		        Purge.Status newDelStat = new Purge.Status(statis[i]);
			    stati.Add(newDelStat);
		    }
	    }

	    return stati;
	}

	public List<List< FileRelationship>> GetFileRelationships(long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden)
	{
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        // The client enum values are cast straight across to the service enum.
        Sv.FileAssociationTypeEnum parentRelation = (Sv.FileAssociationTypeEnum)parentAssociationType;
        Sv.FileAssociationTypeEnum childRelation = (Sv.FileAssociationTypeEnum)childAssociationType;

        FileAssocArray[] fileAssocArray = DocumentServiceMethods.GetFileAssociationsByIds(m_proxyInfo.SecurityContext, fileIds, parentRelation, 
            parentRecurse, childRelation , childRecurse, includeRelatedDocuments, includeHidden);
    
        return ConvertFileAssociationsToRelationships(fileAssocArray);
	}

	

	public List<List< FileRelationship>> GetRevisionFileRelationships(long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
	{
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        Sv.FileAssociationTypeEnum parentRelation = (Sv.FileAssociationTypeEnum)parentAssociationType;
        Sv.FileAssociationTypeEnum childRelation = (Sv.FileAssociationTypeEnum)childAssociationType;

        FileAssocArray[] fileAssocArray = DocumentServiceMethods.GetRevisionFileAssociationsByIds(m_proxyInfo.SecurityContext, fileIds, parentRelation, 
            parentRecurse, childRelation , childRecurse, includeRelatedDocuments, includeHidden, releasedBiased);
    
        return ConvertFileAssociationsToRelationships(fileAssocArray);
	}

	public List<List< FileRelationship>> GetLatestFileRelationships(long[] fileMasterIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
	{
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        Sv.FileAssociationTypeEnum parentRelation = (Sv.FileAssociationTypeEnum)parentAssociationType;
        Sv.FileAssociationTypeEnum childRelation = (Sv.FileAssociationTypeEnum)childAssociationType;

        FileAssocArray[] fileAssocArray = DocumentServiceMethods.GetLatestFileAssociationsByMasterIds(m_proxyInfo.SecurityContext, fileMasterIds, parentRelation, 
            parentRecurse, childRelation , childRecurse, includeRelatedDocuments, includeHidden, releasedBiased);
    
        return ConvertFileAssociationsToRelationships(fileAssocArray);
	}

	/// <summary>
	/// Builds relationship lists in reply order and shares one FileInstance per version id across
	/// every relationship. It then fetches folders once per distinct master and fills in each
	/// instance.
	/// </summary>
	private List<List<FileRelationship> > ConvertFileAssociationsToRelationships(FileAssocArray[] fileAssocArray)
	{
        List<List<FileRelationship> > fileRelationshipsOuter = new List<List<FileRelationship> >();

        //we need to track the uniqueness/duplicates of the parent and child files so that
        //we can make our relationships
        //and to do that we need a table keyed by version id...
        Dictionary<long,FileInstance> idToVersions = new Dictionary<long,FileInstance>();

        if (fileAssocArray != null)
        {
            foreach (FileAssocArray fileAssocArrayI in fileAssocArray)
            {
                List<FileRelationship> fileRelationshipsInner = new List<FileRelationship>();
                fileRelationshipsOuter.Add(fileRelationshipsInner);

                if (fileAssocArrayI.FileAssocs != null)
                {
                    foreach (FileAssoc fileAssocI in fileAssocArrayI.FileAssocs)
                    {
                        FileVersion parFile = new FileVersion(fileAssocI.ParFile);
                        FileVersion cldFile = new FileVersion(fileAssocI.CldFile);

                        FileInstance parVers = null;
                        // Deduplication means a file that appears in several relationships becomes
                        // one object. Folder assignment later reaches all of them.
                        if (idToVersions.ContainsKey(parFile.VersionId))
                        {
                            parVers = idToVersions[parFile.VersionId];
                        }
                        else
                        {
                            parVers = new FileInstance(parFile);
                            idToVersions.Add(parFile.VersionId, parVers);
                        }

                        FileInstance cldVers = null;
                        if (idToVersions.ContainsKey(cldFile.VersionId))
                        {
                            cldVers = idToVersions[cldFile.VersionId];
                        }
                        else
                        {
                            cldVers = new FileInstance(cldFile);
                            idToVersions.Add(cldFile.VersionId, cldVers);
                        }

                        RelationType type = RelationType.Dependency;
                        if (fileAssocI.Typ == AssociationType.Attachment)
                            type = RelationType.Attachment;

                        FileRelationship newRelation = new FileRelationship(parVers, cldVers, type, fileAssocI.Source);

                        fileRelationshipsInner.Add(newRelation);
                    }
                }
            }
        } //fileAssocArray != null

        // The folder call is skipped when there were no associations.
        if (idToVersions.Count > 0)
        {
            //group the version ids by their master id
            Dictionary<long, List<long>> uniqueMasterIDs = new Dictionary<long, List<long>>();
            foreach (KeyValuePair<long, FileInstance> pair in idToVersions)
            {
                if (!uniqueMasterIDs.ContainsKey(pair.Value.FileVersion.MasterId))
                {
                    List<long> idsList = new List<long>();
                    idsList.Add(pair.Key);
                    uniqueMasterIDs[pair.Value.FileVersion.MasterId] = idsList;
                }
                else
                {
                    uniqueMasterIDs[pair.Value.FileVersion.MasterId].Add(pair.Key);
                }
            }
            
            long[] masterIDs = new long[uniqueMasterIDs.Keys.Count];
            // Keys are copied once so masterIDs and filesFolders share the same index order.
            uniqueMasterIDs.Keys.CopyTo(masterIDs, 0);

            //Call 'GetFoldersByFileMasterIds(long[]): Folder[][]' to get the folders
            FolderArray[] filesFolders = DocumentServiceMethods.GetFoldersByFileMasterIds(m_proxyInfo.SecurityContext, masterIDs);

            //now loop through and set the folders on each file instance
            for (int n = 0; n < masterIDs.Length; ++n)
            {
                long masterVerID = masterIDs[n];
                foreach (long ver in uniqueMasterIDs[masterVerID])
                {
                    FileInstance par = idToVersions[ver];
                    // filesFolders[n] is assumed to line up with masterIDs[n]. A null Folders
                    // array would throw.
                    Folder[] parFolder = new Folder[filesFolders[n].Folders.Length];
                    for (int i = 0; i < filesFolders[n].Folders.Length; ++i)
                    {
                        Folder fldr = new Folder(filesFolders[n].Folders[i]);
                        parFolder[i] = fldr;
                    }
                    par.Folders = parFolder;
                }
            }
        } //if (idToVersions.Count > 0)

        return fileRelationshipsOuter;
	}

    
	public List<List<FileVersion.Dependency> > GetFileVersionDependencyAssociations(long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden)
	{
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        Sv.FileAssociationTypeEnum parentRelation = (Sv.FileAssociationTypeEnum)parentAssociationType;
        Sv.FileAssociationTypeEnum childRelation = (Sv.FileAssociationTypeEnum)childAssociationType;

        FileAssocArray[] fileAssocArray = DocumentServiceMethods.GetFileAssociationsByIds(m_proxyInfo.SecurityContext, fileIds, parentRelation, 
            parentRecurse, childRelation , childRecurse, includeRelatedDocuments, includeHidden);
    
        return GetDependencies(fileAssocArray);
	}

	public List<List<FileVersion.Dependency> > GetRevisionFileDependencyAssociations(long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
	{
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        Sv.FileAssociationTypeEnum parentRelation = (Sv.FileAssociationTypeEnum)parentAssociationType;
        Sv.FileAssociationTypeEnum childRelation = (Sv.FileAssociationTypeEnum)childAssociationType;

        FileAssocArray[] fileAssocArray = DocumentServiceMethods.GetRevisionFileAssociationsByIds(m_proxyInfo.SecurityContext, fileIds, parentRelation, 
            parentRecurse, childRelation , childRecurse, includeRelatedDocuments, includeHidden, releasedBiased);
    
        return GetDependencies(fileAssocArray);
	}

	public List<List<FileVersion.Dependency> > GetLatestFileDependencyAssociations(long[] fileMasterIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
	{
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        Sv.FileAssociationTypeEnum parentRelation = (Sv.FileAssociationTypeEnum)parentAssociationType;
        Sv.FileAssociationTypeEnum childRelation = (Sv.FileAssociationTypeEnum)childAssociationType;

        FileAssocArray[] fileAssocArray = DocumentServiceMethods.GetLatestFileAssociationsByMasterIds(m_proxyInfo.SecurityContext, fileMasterIds, parentRelation, 
            parentRecurse, childRelation , childRecurse, includeRelatedDocuments, includeHidden, releasedBiased);
    
        return GetDependencies(fileAssocArray);
	}


	private List<List<FileVersion.Dependency> > GetDependencies(FileAssocArray[] fileAssocArray)
	{
        List<List<FileVersion.Dependency> > fileAssociations = new List<List<FileVersion.Dependency> >();

		if (fileAssocArray != null)
		{
			foreach (FileAssocArray fileAssoc in fileAssocArray)
			{
				List<FileVersion.Dependency> innerFileAssocList = new List<FileVersion.Dependency>();
				fileAssociations.Add(innerFileAssocList);
                if (fileAssoc.FileAssocs != null)
                {
                    foreach (FileAssoc fileAssocIn in fileAssoc.FileAssocs)
                    {
                        FileVersion.Dependency newDep = new FileVersion.Dependency(new FileVersion(fileAssocIn.ParFile), new FileVersion(fileAssocIn.CldFile), fileAssocIn.Typ == AssociationType.Attachment, fileAssocIn.Source);
                        newDep.CorrectRevision = fileAssocIn.CorrectRev;
                        innerFileAssocList.Add(newDep);
                    }
                }
			}
		}

        return fileAssociations;
	}


	public List<List<FileVersion.Path> > GetAssociatedFilePaths(long[] fileIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden)
	{
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        Sv.FileAssociationTypeEnum parentRelation = (Sv.FileAssociationTypeEnum)parentAssociationType;
        Sv.FileAssociationTypeEnum childRelation = (Sv.FileAssociationTypeEnum)childAssociationType;

        FilePathArray[] filePathArray = DocumentServiceMethods.GetAssociatedFilePathsByIds(m_proxyInfo.SecurityContext, fileIds, parentRelation, parentRecurse, 
            childRelation, childRecurse, includeRelatedDocuments, includeHidden);
    
        return ConvertToClientFilePaths(filePathArray);
	}

	public List<List<FileVersion.Path> > GetRevisionAssociatedFilePaths(FileVersion[] fileVersions, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
	{
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());
        Sv.FileAssociationTypeEnum parentRelation = (Sv.FileAssociationTypeEnum)parentAssociationType;
        Sv.FileAssociationTypeEnum childRelation = (Sv.FileAssociationTypeEnum)childAssociationType;

        List<long> fileIds = new List<long>();
        foreach (FileVersion fileVersion in fileVersions)
        {
            fileIds.Add(fileVersion.Id);
        }

        // Returns early without a web call when there are no versions.
        if (fileIds.Count <= 0)
        {
            return new List<List< FileVersion.Path>>(0);
        }

        FilePathArray[] filePathArray = DocumentServiceMethods.GetRevisionAssociatedFilePathsByIds(m_proxyInfo.SecurityContext, fileIds.ToArray(),
                                                                                                   parentRelation, parentRecurse, childRelation,
                                                                                                   childRecurse, includeRelatedDocuments, includeHidden, releasedBiased);


        return ConvertToClientFilePaths(filePathArray);
	}

	public List<List<FileVersion.Path> > GetLatestAssociatedFilePaths(long[] fileMasterIds, FileAssociationTypeEnum parentAssociationType, bool parentRecurse, FileAssociationTypeEnum childAssociationType, bool childRecurse, bool includeRelatedDocuments, bool includeHidden, bool releasedBiased)
	{
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        Sv.FileAssociationTypeEnum parentRelation = (Sv.FileAssociationTypeEnum)parentAssociationType;
        Sv.FileAssociationTypeEnum childRelation = (Sv.FileAssociationTypeEnum)childAssociationType;

        FilePathArray[] filePathArray = DocumentServiceMethods.GetLatestAssociatedFilePathsByMasterIds(m_proxyInfo.SecurityContext, fileMasterIds, 
            parentRelation, parentRecurse, childRelation, childRecurse, 
            includeRelatedDocuments, includeHidden, releasedBiased);
    
        return ConvertToClientFilePaths(filePathArray);
	}

    private List<List< FileVersion.Path>> ConvertToClientFilePaths(FilePathArray[] filePathAssocArray)
    {
        // Converts the web service array into a collection of fileVersions
        List<List< FileVersion.Path>> pathAssocs = new List<List< FileVersion.Path>>();
        // Null and empty replies both give an empty list.
        if (filePathAssocArray == null || filePathAssocArray.Length == 0) 
            return pathAssocs;
        
        foreach (FilePathArray filePathArray in filePathAssocArray)
        {
            List< FileVersion.Path> paths = new List< FileVersion.Path>();
            pathAssocs.Add(paths);
            if (filePathArray.FilePaths != null && filePathArray.FilePaths.Length != 0)
            {
                foreach (Sv.FilePath filePath in filePathArray.FilePaths)
                {
                    paths.Add(new FileVersion.Path(new FileVersion(filePath.File),filePath.Path));
                }
            }
        }

        return pathAssocs;
    }


	
	//Build a file instance with its folders for each file version of the list of file versions
	public List<FileInstance> GetFileInstancesByFileVersions(List<FileVersion> fileVersions)
	{
		List<FileInstance> fileInstances = new List<FileInstance>();
 
		// The reply is indexed by j, so it must have one group per input version in order. A null
		// reply throws. No BeginCall is made here.
		long[] masterIds = new long[fileVersions.Count];
        for (int i = 0; i < fileVersions.Count; i++)
        {
            masterIds[i] = fileVersions[i].MasterId;
        }
        
        FolderArray[] folderArrays = DocumentServiceMethods.GetFoldersByFileMasterIds(m_proxyInfo.SecurityContext, masterIds);

		for (int j = 0; j < fileVersions.Count; j++)
		{
			FileInstance fileIns = new FileInstance(fileVersions[j]);
			Folder[] fileFolders = new Folder[folderArrays[j].Folders.Length];
			for (int k = 0; k < folderArrays[j].Folders.Length; k++)
			{
				Folder fiFolder = new Folder(folderArrays[j].Folders[k]);
				fileFolders[k] = fiFolder;				
			}
			fileIns.Folders = fileFolders;
			
			fileInstances.Add(fileIns);
		}

		return fileInstances;
	}

    // Used by attach task to set references between the XREF file and its modified duplicate
    public void AddDesignVisualizationFileAttachment(long fileId, long attachFileId)
    {
        // No BeginCall is made before this web call.
        DocumentServiceMethods.AddDesignVisualizationFileAttachment(m_proxyInfo.SecurityContext, fileId, attachFileId, null);
    }

    // Used by attach task to set DWG reference attachment status
    public void SetDesignVisualizationAttachmentStatusById(long fileId, DesignVisualizationAttachmentStatus status)
    {
        DocumentServiceMethods.SetDesignVisualizationAttachmentStatusById(m_proxyInfo.SecurityContext, fileId, (Sv.DesignVisualizationAttachmentStatus)status);
    }

    // Used by attach task
    public List<FileVersion> GetDesignVisualizationAttachmentByFileMasterIds(List<File> files)
    {
        long[] masterIds = new long[files.Count];
        int index = 0;
        foreach (File file in files)
        {
            masterIds[index++] = file.MasterId;
        }


        FileAssocArray[] revisions = DocumentServiceMethods.GetDesignVisualizationAttachmentsByFileMasterIds(m_proxyInfo.SecurityContext, masterIds);
        List< FileVersion> attachments = new List<FileVersion>();
        if (revisions != null)
        {
            index = 0;
            foreach (FileAssocArray assocArray in revisions)
            {
                // The descending comparer puts the highest version number first. Duplicate version
                // numbers keep the first one seen.
                SortedList<int,FileVersion> specificAttachment = new SortedList<int,FileVersion>(new FvNumberComparerHighToLow());
                if (assocArray.FileAssocs != null)
                {
                    foreach (FileAssoc assoc in assocArray.FileAssocs)
                    {
                        if (assoc.Typ == AssociationType.Attachment)
                        {
                            if (assoc.CldFile.FileClass == Sv.FileClassification.DesignVisualization) 
                            {
                                // Only .dwf and .dwfx attachment children of the visualization
                                // class count.
                                if (Connectivity.Common.Utils.Path.HasExtension(assoc.CldFile.Name, ".dwf") || Connectivity.Common.Utils.Path.HasExtension(assoc.CldFile.Name, ".dwfx"))
                                {
                                    FileVersion attachment = new FileVersion(assoc.CldFile);
                                    if (!specificAttachment.ContainsKey(attachment.VersionNumber))
                                    {
                                        specificAttachment.Add(attachment.VersionNumber,attachment);
                                    }
                                }
                            }
                        }
                    }
                }

                if (specificAttachment.Count == 0)
                {
                    // A null keeps positional alignment with the input files when no attachment
                    // qualifies.
                    attachments.Add(null);
                }
                else
                {
                    // since our sorting order is descending, the first one is the highest version
                    attachments.Add(specificAttachment.Values[0]);
                }
                index += 1;
            }
        }

        return attachments;
    }

    // NOTE: For attach we only look at the highest version
    internal class FvNumberComparerHighToLow : IComparer<int>
    {
		#region IComparer< int> Members

        public int Compare(int versionNum1, int versionNum2)
        {
            // Subtraction reverses the order. For example, 5 and 3 give -2, so 5 sorts first. This
            // holds for version numbers whose difference fits in an int.
            return versionNum2 - versionNum1;
        }

		#endregion
    }

    #region Proxy result (Sv) -> client object helper functions

    private static PropertyItem CreatePropertyItem(Sv.PropInst serverState)
    {
        // The value type is passed on as its enum name.
        return new PropertyItem(serverState.EntityId, serverState.PropDefId, serverState.ValTyp.ToString(), serverState.Val);
    }


    internal static PropertyDefinition CreatePropertyDefinition(Prop.PropDefInfo serverState)
    {
        if (serverState == null)
            return null;

        PropertyDefinition answer = new PropertyDefinition(
                                    serverState.PropDef.Id,
                                    serverState.PropDef.SysName,
                                    serverState.PropDef.DispName,
                                    string.Empty,
                                    serverState.PropDef.Typ.ToString(),
                                    serverState.PropDef.IsSys,              // is System Property
                                    serverState.PropDef.IsAct,              // is Active (Void or not)
                                    serverState.PropDef.UsageCount,
                                    serverState.ListValArray);
        
        // Setting the IsReadOnly flag for WAN job processor
        // This flag caches the information - Propagation between client & server after any update operations from the web options
        if (IsReadOnlyProp(answer) == true)
        {
            // Read-only comes from the shared static configuration at creation time, so a later
            // reset does not update definitions already built.
            answer.IsReadOnly = true;
        }
        answer.Constraints = new PropertyDefinition.DefinitionConstraints();

        return answer;
    }
    #endregion Proxy result (Sv) -> client object helper functions

    #region File Numbering scheme API

    public List<FileNumberingSchemeDescription> GetNumberingSchemes(SchemeCategory choice)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        NumSchm[] numberingSchemeObjs = null;
        // Any other category leaves the array null and returns an empty list.
        switch (choice)
        {
            case SchemeCategory.All:
                numberingSchemeObjs = DocumentServiceMethods.GetNumberingSchemesBySchemeStatus(m_proxyInfo.SecurityContext, NumSchmType.All);
                break;
            case SchemeCategory.Activated:
                numberingSchemeObjs = DocumentServiceMethods.GetNumberingSchemesBySchemeStatus(m_proxyInfo.SecurityContext, NumSchmType.Activated);
                break;
            case SchemeCategory.Deactivated:
                numberingSchemeObjs = DocumentServiceMethods.GetNumberingSchemesBySchemeStatus(m_proxyInfo.SecurityContext, NumSchmType.Deactivated);
                break;
        }

        List<FileNumberingSchemeDescription> retObjs = new List<FileNumberingSchemeDescription>();
        if (numberingSchemeObjs != null)
        {
            foreach (NumSchm sObj in numberingSchemeObjs)
            {
                retObjs.Add(new FileNumberingSchemeDescription(sObj));
            }
        }

        return retObjs;
    }


    public long GetContentSourceId(File file)
    {
        // Callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        long[] ids = DocumentServiceMethods.GetContentSourceIdsByFileIds(m_proxyInfo.SecurityContext, new long[] { file.FileVersion.VersionId });
        // -1 is returned unless exactly one id comes back.
        return (ids != null && ids.Length == 1) ? ids[0] : -1;
    }

    public FileNumberingSchemeDescription AddNumberingScheme(FileNumberingSchemeDescription targetScheme)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        return new FileNumberingSchemeDescription(DocumentServiceMethods.AddNumberingScheme(m_proxyInfo.SecurityContext, targetScheme.Name, targetScheme.ToUpperCase, targetScheme.GetProxyFields()));
    }

    public void UpdateNumberingScheme(FileNumberingSchemeDescription targetScheme)
    {
        // Callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        DocumentServiceMethods.UpdateNumberingScheme(m_proxyInfo.SecurityContext, targetScheme.SchemeID, targetScheme.Name, targetScheme.ToUpperCase, targetScheme.GetProxyFields());
    }

    public void DeleteNumberingScheme(long schemeId)
    {
        // Callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());
        DocumentServiceMethods.DeleteNumberingScheme(m_proxyInfo.SecurityContext, schemeId);
    }

    // Deletes the given SchemeID, regardless of restrictions
    public void DeleteUnconditionalNumberingSceheme(long schemeId)
    {
        // Callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());
        DocumentServiceMethods.DeleteUnconditionalNumberingSceheme(m_proxyInfo.SecurityContext, schemeId);
    }

    // Sets the default file numbering scheme.
    public void SetDefaultNumberingScheme(long? schemeId)
    {
        // Callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());
        // A null scheme id is sent as -1.
        DocumentServiceMethods.SetDefaultNumberingScheme(m_proxyInfo.SecurityContext, schemeId ?? -1);
    }

    public List<FileNumberingSchemeDescription> ActivateNumberingScheme(List<long> schemeIds)
    {
        // Callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        List<FileNumberingSchemeDescription> retObjs = new List<FileNumberingSchemeDescription>();

        NumSchm[] numberingSchemeObjs = DocumentServiceMethods.ActivateNumberingSchemes(m_proxyInfo.SecurityContext, schemeIds.ToArray());

        if (numberingSchemeObjs != null)
        {
            for(int i = 0; i < numberingSchemeObjs.Length; i++)
            {
                retObjs.Add(new FileNumberingSchemeDescription(numberingSchemeObjs[i]));
            }
        }

        return retObjs;
    }

    public List<FileNumberingSchemeDescription> DeactivateNumberingScheme(List<long> schemeIds)
    {
        // Callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        List<FileNumberingSchemeDescription> retObjs = new List<FileNumberingSchemeDescription>();


        NumSchm[] numberingSchemeObjs = DocumentServiceMethods.DeactivateNumberingSchemes(m_proxyInfo.SecurityContext, schemeIds.ToArray());

        if (numberingSchemeObjs != null)
        {
            for (int i = 0; i < numberingSchemeObjs.Length; i++)
            {
                retObjs.Add(new FileNumberingSchemeDescription(numberingSchemeObjs[i]));
            }
        }

        return retObjs;
    }
    
    public List<NumberRecord> GenerateFileNumber(List<NumberRequest> fileNameParameters)
    {
        // Callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        // schemeIds and stringArrays are parallel. Index j holds the request's scheme and its
        // ordered field values.
        long[] schemeIds = new long[fileNameParameters.Count];
        StringArray[] stringArrays = new StringArray[fileNameParameters.Count];
        for (int j = 0; j < fileNameParameters.Count; ++j)
        {
            NumberRequest prm = fileNameParameters[j];
            schemeIds[j] = prm.SchemeID;
            StringArray fieldValues = new StringArray();
            fieldValues.Items = new string[prm.SchemeInputs.Count];
            stringArrays[j] = fieldValues;
            for (int i = 0; i < prm.SchemeInputs.Count; ++i)
            {
                fieldValues.Items[i] = prm.SchemeInputs[i].FieldValue;
            }
        }

        string[] retValues = null;
        retValues = DocumentServiceMethods.GenerateFileNumbers(m_proxyInfo.SecurityContext, schemeIds, stringArrays);
        // A null reply returns null, not an empty list.
        if (retValues == null) return null;

        List<NumberRecord> retVals = new List<NumberRecord>(retValues.Length);
        for (int z = 0; z < retValues.Length; ++z)
        {
            // Every generated number gets -1 as its second value.
            retVals.Add(new NumberRecord(retValues[z], -1));
        }
        return retVals;
    }

    public NumberRecord GenerateFileNumber(NumberRequest fileNameParameter)
    {
        // Callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        long schemeID = fileNameParameter.SchemeID;
        string[] fieldValues = new string[fileNameParameter.SchemeInputs.Count];
        for (int i = 0; i < fileNameParameter.SchemeInputs.Count; ++i)
        {
            fieldValues[i] = fileNameParameter.SchemeInputs[i].FieldValue;
        }

        string retValue = null;

        retValue = DocumentServiceMethods.GenerateFileNumber(m_proxyInfo.SecurityContext, schemeID, fieldValues);

        // A null reply returns null instead of a record.
        if (retValue == null)
            return null;
        
        return new NumberRecord(retValue, -1);
    }

    #endregion File Numbering Scheme API

    public List< File.RenameRestriction> GetFileRenameRestrictionsByMasterId(long fileMasterId, string newFileName)
    {
        // callback for lazy logout while waiting for web service call
        m_proxyInfo.BeginCall.Invoke(null, new EventArgs());

        List< File.RenameRestriction> fileRenameRestriction = new List< File.RenameRestriction>();
        // An empty list means the rename has no restrictions.
        FileRenameRestric[] fileRenameRestric = DocumentServiceMethods.GetFileRenameRestrictionsByMasterId(m_proxyInfo.SecurityContext, fileMasterId, newFileName);
        if (fileRenameRestric != null)
        {
            for (int i = 0; i < fileRenameRestric.Length; ++i)
            {
                fileRenameRestriction.Add(new File.RenameRestriction(fileRenameRestric[i]));
            }
        }
        return fileRenameRestriction;       
    }
}
}
