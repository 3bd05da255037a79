using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using FRMWrapperUtils.XmlHelpers;

namespace FRMWrapperUtils
{
    /// <summary>
    /// Exposes some of the InventorFileReferenceManager APIs to be used by the Project Manager.
    /// </summary>
    public class FileReferenceMgr : IDisposable
	{
        #region Members

        private InventorFileReferenceManager.FileReferenceManager m_ReferenceMgr = null;
        private InventorFileReferenceManager.Document m_openDoc = null;
        readonly Int64 INVALID_FILEVERSION;
        #endregion

        #region Constructors and Destructors
        public FileReferenceMgr()
        { }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~FileReferenceMgr()
        {
            // With disposing false nothing is released, so the COM objects are freed only when
            // Dispose() is called.
            Dispose(false);
        }
        #endregion

        /// <summary>
        /// Created on first use. After ReleaseServer a later access creates a new manager.
        /// </summary>
        private InventorFileReferenceManager.FileReferenceManager ReferenceManager
        {
            get
            {
                if (m_ReferenceMgr != null)
                    return m_ReferenceMgr;
                else
                    m_ReferenceMgr = new InventorFileReferenceManager.FileReferenceManager();
                return m_ReferenceMgr;
            }
        }

        /// <summary>
        /// Call to free COM resources.
        /// </summary>
        private void ReleaseServer()
        {
            // The document must be closed before the manager is disposed. CloseDoc goes through
            // ReferenceManager, which would otherwise create a new manager just to close the
            // document.
            if (m_openDoc != null)
                CloseDoc();
            if (m_ReferenceMgr != null)
            {
                m_ReferenceMgr.Dispose();
                m_ReferenceMgr = null;
            }
        }


        private InventorFileReferenceManager.Document Doc
        {
            get { return m_openDoc; }
        }
        /// <summary>
        /// Gets the DatabaseRevisionId of the currently opened document, or empty string if no document is open
        /// </summary>
        public string DatabaseRevisionId
        {
            get
            {
                if (m_openDoc != null)
                    return m_openDoc.GetDatabaseRevisionId();
                // Empty when no document is open.
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the workspace, it makes a COM call.
        /// </summary>
        public string Workspace
        {
            get
            {
                return ReferenceManager.GetWorkspace();
            }
        }

        /// <summary>
        /// It makes a COM call.
        /// </summary>
        public string InstallPath
        {
            get
            {
                return ReferenceManager.GetInstallLocation();
            }
        }

        public bool IsInventorDWG(string fullFileName)
        {
            return ReferenceManager.IsInventorDWG(fullFileName);
        }


        /// <summary>
        /// Gets a value that represents the Inventor software version.
        /// </summary>
        public Int64 SoftwareVersion
        {
            get
            {
                return ReferenceManager.GetSoftwareVersion().Major;
            }
        }

        public string DisplayVersion
        {
            get
            {
                InventorFileReferenceManager.SoftwareVersion version = ReferenceManager.GetSoftwareVersion();
                if (version != null)
                    return version.DisplayVersion;
                // Empty when the manager reports no version.
                return string.Empty;
            }
        }

        private Int64 GetSoftwareVersionSaved(string docName)
        {
            InventorFileReferenceManager.SoftwareVersion version = ReferenceManager.GetSoftwareVersionSaved(docName);
            if (version != null)
                return version.Major;
            // A missing saved version is reported as INVALID_FILEVERSION, which OpenDoc turns into
            // InvalidFile.
            return INVALID_FILEVERSION;
        }

        /// <summary>
        /// Opens the referenced file.
        /// </summary>
        public FileOpenResult OpenDoc(string docName)
        {
            // Only one document can be open at a time. Call CloseDoc before opening another.
            if (m_openDoc != null)
                throw new Exception(Resource.OpenMultipleDocs);

            // The saved version is checked before opening, so a file saved by a newer major
            // version is never opened.
            Int64 docSoftwareVersion = GetSoftwareVersionSaved(docName);
            if (docSoftwareVersion == INVALID_FILEVERSION)
                return FileOpenResult.InvalidFile;
            else if (docSoftwareVersion > SoftwareVersion)
                return FileOpenResult.NewerVersionFile;

            m_openDoc = ReferenceManager.OpenDocument(docName);
            if (m_openDoc == null)
                return FileOpenResult.Failure;
            // Drops the cache of the previous document, so references are read again from this one
            // on first use.
            m_rfCache = null;
            return FileOpenResult.Success;
        }

        /// <summary>
        /// Close a file open in command line mode.
        /// </summary>
        public void CloseDoc()
        {
            if (m_openDoc != null)
            {
                // The manager closes the document before its wrapper is disposed and the field is
                // cleared.
                ReferenceManager.CloseDocument(m_openDoc);
                m_openDoc.Dispose();
                m_openDoc = null;
            }
        }
        /// <summary>
        /// Creates relative path from one to another taking into account that the relPath can 
        /// contain paths that point "outside" the item folder if it doesn't cross the RedirectionRules
        /// boundary (are 'under' the workspace).  Returns empty string if a valid relative path cannot be created
        /// </summary>
        private static string MakeRelativePathWithoutBackingUp(Uri fromUri, Uri toUri)
        {
            // A null base means neither a workspace nor a project is set, so no relative path is
            // possible.
            if (fromUri == null)
                return string.Empty;
            Uri relativeUri = fromUri.MakeRelativeUri(toUri);
            //If they have nothing in common, Uri will return the absolute path
            if (relativeUri.OriginalString == toUri.AbsolutePath)
                return string.Empty;
            if (Path.IsPathRooted(relativeUri.OriginalString))
                return string.Empty;

            // Uri's use a forward slash as directory separator (even on windows), so change them to backslashes
            string relativePath = Uri.UnescapeDataString(relativeUri.OriginalString);
            // A target outside the base folder, for example "../X/a.ipt" for "C:\X\a.ipt", yields
            // empty. Callers treat an empty result as "no relative path can be made".
            if (relativePath.StartsWith(".."))
                return string.Empty;

            // A target directly in the base folder has no separator, for example "a.ipt" from
            // "C:\W\test.txt", so it is returned as ".\" rather than as an empty folder.
            if (relativePath.IndexOf('/') == -1)
                return ".\\"; //This is a path to the file in the same folder as the workspace.ipj
            // Get rid of file name portion
            relativePath = relativePath.Replace('/', '\\');
            // Only the folder is kept. For example, from "C:\W\test.txt" to "C:\W\Parts\Sub\a.ipt"
            // the relative Uri is "Parts/Sub/a.ipt", which becomes "Parts\Sub".
            relativePath = relativePath.Substring(0, relativePath.LastIndexOf('\\'));
            return relativePath;
        }

        /// <summary>
        /// Saves the redirections of the current RFCache into the open document.
        /// </summary>
        /// <param name="localRootDirectory">Local root directory.</param>
        /// <param name="updateOriginalFile">Whether the document's redirection info is updated.</param>
        /// <param name="refIdToResultsMap">Optional map receiving a result per redirection id.</param>
        public void SaveRedirectionInfo(string localRootDirectory, bool updateOriginalFile, Dictionary<string, Result> refIdToResultsMap)
        {
            // Make a copy of the m_rfCache minus the entries that are not updated.
            Dictionary<string, ReferenceFileCacheEntry> updatedReferences = new Dictionary<string, ReferenceFileCacheEntry>();
            if (m_rfCache != null)
            {
                IDictionaryEnumerator cacheEnumerator = m_rfCache.GetEnumerator();
                while (cacheEnumerator.MoveNext())
                {
                    ReferenceFileCacheEntry refEntry = cacheEnumerator.Value as ReferenceFileCacheEntry;
                    if (refEntry != null && refEntry.NewFullFileName != null)
                        updatedReferences[cacheEnumerator.Key.ToString()] = refEntry;
                }
            }

            // Nothing to do
            if (updatedReferences.Count == 0)
                return;

            // Retrieve previous redirections
            string oldRedirectionInfo = RedirectionInfo;
            RedirectionsOuterTag outerTag = null;
            if (!string.IsNullOrEmpty(oldRedirectionInfo))
            {
                XmlSerializer ser = new XmlSerializer(typeof(RedirectionsOuterTag));
                using (StringReader sr = new StringReader(oldRedirectionInfo))
                {
                    // Previously stored redirections are loaded and extended rather than replaced.
                    // XmlSerializer throws InvalidOperationException if the stored text is not
                    // valid for RedirectionsOuterTag.
                    outerTag = (RedirectionsOuterTag)ser.Deserialize(sr);
                }
            }
            else
                outerTag = new RedirectionsOuterTag();

            outerTag.LastSave = new LastSave();
            outerTag.LastSave.RevisionID = DatabaseRevisionId;
            // Every save replaces LastSave, so a new braced GUID is written even when earlier
            // redirections are kept.
            outerTag.LastSave.RedirectionRevID = "{" + System.Guid.NewGuid().ToString() + "}";

            outerTag.OldLoc = new Location();
            // An open document is required here, because m_openDoc is used without a null check.
            outerTag.OldLoc.FullPath = m_openDoc.GetFullFileName();

            string relativePathForDocFullName = MakeRelativePathWithoutBackingUp(GetWorkspacePath(), new Uri(outerTag.OldLoc.FullPath));
            if (!string.IsNullOrEmpty(relativePathForDocFullName))
                outerTag.OldLoc.RelativePath = relativePathForDocFullName;

            // The document itself does not move, so its old and new locations share one Location
            // instance.
            outerTag.NewLoc = outerTag.OldLoc;

            if (outerTag.DatabaseRedirections == null)
            {
                outerTag.DatabaseRedirections = new Redirections();
                outerTag.DatabaseRedirections.Redirection = new List<Redirection>();
            }
            if (outerTag.DocumentRedirections == null)
            {
                outerTag.DocumentRedirections = new Redirections();
                outerTag.DocumentRedirections.Redirection = new List<Redirection>();
            }
            IDictionaryEnumerator en = updatedReferences.GetEnumerator();
            while (en.MoveNext())
            {
                ReferenceFileCacheEntry refEntry = en.Value as ReferenceFileCacheEntry;
                if (refEntry != null)
                {
                    String propagatedFile = String.Empty;

                    // An existing redirection is matched by index and by database/document kind.
                    // Only its new location is replaced; the stored old location is kept.
                    Redirection redirection = outerTag.FindRedirectionByIndex(refEntry.RedirectionIndex, refEntry.IsDatabaseRedirection);
                    if (redirection != null)
                    {
                        // Update an existing redirection
                        //Rename precedence:
                        //  1. If propagated with IPJ PropagationFile property
                        //  2. If renamed because of a library or IPJ redirection rule
                        redirection.NewLoc = new Location();
                        redirection.NewLoc.FullPath = string.IsNullOrEmpty(propagatedFile) ? refEntry.NewFullFileName : propagatedFile;
                        relativePathForDocFullName = MakeRelativePathForRfcEntry(refEntry, true);
                        if (!string.IsNullOrEmpty(relativePathForDocFullName))
                        {
                            redirection.NewLoc.RelativePath = relativePathForDocFullName;
                            if (refIdToResultsMap != null)
                            {
                                // Add a rename status entry for a redirect.
                                Result result = new Result(true, string.Empty);
                                // Dictionary.Add throws if the same RedirectionId is already in
                                // the map, including one left by an earlier call.
                                refIdToResultsMap.Add(refEntry.RedirectionId, result);
                            }
                        }
                        else
                        {
                            // When the file referenced is not part of the workspace, a relative path cannot be made
                            //      Happens when the referenced file is outside the ipj <RedirectionRefesh> in the IPJ or not in the workspace path.
                            if (refIdToResultsMap != null)
                            {
                                string logErrorMsg = string.Format(FRMWrapperUtils.Resource.RedirStreamPreviousRedirIpjPathOutOfCone, refEntry.NewFullFileName, this.ProjectFile);
                                // Success stays true when no relative path can be made. Only the
                                // message records that the new file lies outside the workspace or
                                // project.
                                Result result = new Result(true, logErrorMsg);
                                refIdToResultsMap.Add(refEntry.RedirectionId, result);
                            }
                        }
                        redirection.NewLoc.LibraryName = refEntry.NewLibraryName;
                    }
                    else
                    {
                        Redirection redir = new Redirection();
                        redir.Index = refEntry.RedirectionIndex;
                        redir.OldLoc = new Location();
                        redir.OldLoc.FullPath = en.Key.ToString();
                        relativePathForDocFullName = MakeRelativePathForRfcEntry(refEntry, false);
                        if (!string.IsNullOrEmpty(relativePathForDocFullName))
                            redir.OldLoc.RelativePath = relativePathForDocFullName;
                        redir.OldLoc.LibraryName = refEntry.OriginalLibraryName;

                        redir.NewLoc = new Location();
                        //Rename precedence:
                        //  1. If propagated with IPJ PropagationFile property
                        //  2. If renamed because of a library or IPJ redirection rule
                        redir.NewLoc.FullPath = string.IsNullOrEmpty(propagatedFile) ? refEntry.NewFullFileName : propagatedFile;
                        relativePathForDocFullName = MakeRelativePathForRfcEntry(refEntry, true);
                        if (!string.IsNullOrEmpty(relativePathForDocFullName))
                        {
                            redir.NewLoc.RelativePath = relativePathForDocFullName;
                            if (refIdToResultsMap != null)
                            {
                                // Add a rename status entry for a redirect.
                                Result result = new Result(true, string.Empty);
                                refIdToResultsMap.Add(refEntry.RedirectionId, result);
                            }
                        }
                        else
                        {
                            // When the file referenced is not part of the workspace, a relative path cannot be made
                            //      Happens when the referenced file is outside the ipj <RedirectionRefesh> in the IPJ or not in the workspace path.
                            if (refIdToResultsMap != null)
                            {
                                string logErrorMsg = string.Format(CultureInfo.CurrentCulture, FRMWrapperUtils.Resource.RedirStreamNewRedirIpjPathOutOfCone, refEntry.NewFullFileName, this.ProjectFile);
                                Result result = new Result(true, logErrorMsg);
                                refIdToResultsMap.Add(refEntry.RedirectionId, result);
                            }
                        }

                        redir.NewLoc.LibraryName = refEntry.NewLibraryName;

                        if (refEntry.IsDatabaseRedirection)
                            outerTag.DatabaseRedirections.Redirection.Add(redir);
                        else
                            outerTag.DocumentRedirections.Redirection.Add(redir);
                    }
                }
            }

            string newRedirectionInfo = FRMWrapperUtils.XmlHelpers.CustomXmlSerialization.SerializeToString(outerTag);

            // The XML is always built, and the result map is always filled. It is written back
            // only when asked for and a document is open.
            if (updateOriginalFile && m_openDoc != null)
                RedirectionInfo = newRedirectionInfo;
        }

        public Uri GetWorkspacePath()
        {
            // Each use of Workspace is a separate COM call.
            if (!string.IsNullOrEmpty(Workspace))
            {
                // The dummy file name makes the workspace folder itself the base for
                // Uri.MakeRelativeUri, which drops the last segment of the base as a file name.
                // Without it, "C:\W" would be read as a file in "C:\", and every relative path
                // would gain a leading "W" folder.
                return new Uri(Workspace + '\\' + "test.txt");
            }
            // With no workspace, the project file serves as the base, and its folder becomes the
            // root for relative paths.
            if (!string.IsNullOrEmpty(ProjectFile))
            {
                // Project based redirection - it's ok to try to get the path to the project and not the workspace
                return new Uri(ProjectFile);
            }
            return null;
        }

        private string MakeRelativePathForRfcEntry(ReferenceFileCacheEntry rfcEntry, bool bForNewName)
        {
            string relativePathForDocFullName = string.Empty;
            if (bForNewName)
            {
                // A library path takes precedence over the workspace as the base, so library files
                // are stored relative to their own library.
                if (!string.IsNullOrEmpty(rfcEntry.NewLibraryPath))
                    relativePathForDocFullName = MakeRelativePathWithoutBackingUp(new Uri(rfcEntry.NewLibraryPath + '\\' + "test.txt"), new Uri(rfcEntry.NewFullFileName));
                else
                    relativePathForDocFullName = MakeRelativePathWithoutBackingUp(GetWorkspacePath(), new Uri(rfcEntry.NewFullFileName));
            }
            else
            {
                if (!string.IsNullOrEmpty(rfcEntry.OriginalLibraryPath))
                    relativePathForDocFullName = MakeRelativePathWithoutBackingUp(new Uri(rfcEntry.OriginalLibraryPath + '\\' + "test.txt"), new Uri(rfcEntry.OriginalFullFileName));
                else
                    relativePathForDocFullName = MakeRelativePathWithoutBackingUp(GetWorkspacePath(), new Uri(rfcEntry.OriginalFullFileName));
            }

            return relativePathForDocFullName;
        }


        /// <summary>
        /// Gets the project name (full path). Empty string if default.
        /// </summary>
        public string ProjectFile
        {
            get
            {
                return ReferenceManager.GetProject() ?? String.Empty;
            }
            set
            {
                // The project set here never becomes the default project.
                SetProjectFile(value, false);
            }
        }

        private void SetProjectFile(string projectFullFileName, bool setAsDefaultProject = false)
        {
            ReferenceManager.SetProject(projectFullFileName, setAsDefaultProject);
        }

        /// <summary>
        /// Gets all the configured libraries, makes a COM call.
        /// </summary>
        public void Libraries(Dictionary<string, string> libraries)
        {
            ReferenceManager.GetLibraries(libraries);
        }

        /// <summary>
        /// Gets referenced files.
        /// </summary>

        public Dictionary<string, ReferenceFileCacheEntry> GetCacheReferencedFiles()
        {
            if (m_rfCache == null)
                FillCachedRefFiles();
            Dictionary<string, ReferenceFileCacheEntry> refFiles = new Dictionary<string, ReferenceFileCacheEntry>(m_rfCache.Count);
            IDictionaryEnumerator en = m_rfCache.GetEnumerator();
            while (en.MoveNext())
            {
                ReferenceFileCacheEntry refEntry = en.Value as ReferenceFileCacheEntry;
                if (refEntry != null)
                {
                    // Entries are keyed by lowered resolved path, or by full name when the
                    // resolved path is empty. On a clash the first entry wins, and entries with
                    // neither name are left out.
                    if (!string.IsNullOrEmpty(refEntry.ResolvedPath) && !refFiles.ContainsKey(refEntry.ResolvedPath.ToLower()))
                        refFiles.Add(refEntry.ResolvedPath.ToLower(), refEntry);
                    else if (!string.IsNullOrEmpty(refEntry.FullFileName) && !refFiles.ContainsKey(refEntry.FullFileName.ToLower()))
                        refFiles.Add(refEntry.FullFileName.ToLower(), refEntry);
                }
            }
            // The dictionary is new, but it holds the cached entry objects themselves, so changes
            // to an entry are seen by the cache.
            return refFiles;
        }

        private Dictionary<string, ReferenceFileCacheEntry> m_rfCache;

        /// <summary>
        /// Fills the cache referenced files, filling the Cached Referenced files list.
        /// </summary>
        private void FillCachedRefFiles()
        {
            m_rfCache = new Dictionary<string, ReferenceFileCacheEntry>();

            List<InventorFileReferenceManager.FileDescriptor> references = new List<InventorFileReferenceManager.FileDescriptor>();
            // Requires an open document.
            if (!m_openDoc.GetReferences(references))
                throw new Exception(Resource.FailedToGetDocumentReferences);
            foreach (InventorFileReferenceManager.FileDescriptor fd in references)
            {
                string fileName = null;
                string resolvedName = null;
                string lastSavedLocation = null;

                bool isDocument = !fd.m_IsForeignReference;
                fileName = fd.m_FullFileName;
                try
                {
                    resolvedName = fd.m_ResolvedFullFileName;
                }
                catch (System.Runtime.InteropServices.COMException) { } //The file being handed in is already full path, cannot ask for Resolved name
                string originalLibraryName = fd.m_LibraryName;

                long masterId = fd.m_FileID;

                string keyForCache = fileName;
                // The cache value id is the file id written as a decimal string.
                string cacheValueId = masterId.ToString();
                lastSavedLocation = fd.m_LastSavedLocation;
                string lowerCase = lastSavedLocation.ToLower(CultureInfo.InvariantCulture);

                // Keys are the last saved locations lowered with the invariant culture. A later
                // reference with the same location overwrites an earlier one.
                m_rfCache[lowerCase] = new ReferenceFileCacheEntry(keyForCache, isDocument, cacheValueId,
                    fd.m_FileID, originalLibraryName, null, lowerCase, resolvedName, lastSavedLocation, fd.m_IsCloudFile, fd.m_PermanentDriveId);
            }
        }

        /// <summary>
        /// Helper to set the name of new files only in the RFCache.
        /// </summary>
        public void SetCacheReferencedFileName(ReferenceFileCacheEntry refCacheEntry, string newName)
        {
            List<ReferenceFileCacheEntry> refEntryList = new List<ReferenceFileCacheEntry>(1);
            refEntryList.Add(refCacheEntry);
            SetCacheReferencedFileName(refEntryList, newName);
        }

        public void SetCacheReferencedFileName(IList<ReferenceFileCacheEntry> oldRefEntries, string newName)
        {
            if (oldRefEntries == null)
                throw new ArgumentNullException(nameof(oldRefEntries));
            if (newName == null)
                throw new ArgumentNullException(nameof(newName));
            if (m_rfCache == null)
                FillCachedRefFiles();
            //Get the New Library Name
            ReferenceFileCacheEntry refEntry = null;
            // The first given entry found in the cache wins. If none is found, nothing is changed.
            foreach (ReferenceFileCacheEntry rfe in oldRefEntries)
                if (m_rfCache.ContainsKey(rfe.LastLocation))
                {
                    refEntry = m_rfCache[rfe.LastLocation];
                    break;
                }
            //may as well bail if it doesn't exist in the cache yet, can't set the new name for a missing reference.
            if (refEntry == null)
                return;
            refEntry.NewFullFileName = newName;
            if (refEntry.RedirectionIndex == -1)
                refEntry.RedirectionIndex = oldRefEntries[0].RedirectionIndex;
            Dictionary<string, string> libs = new Dictionary<string, string>();
            Libraries(libs);
            // For each Library, let's see if the path is there.
            foreach (KeyValuePair<string, string> kvp in libs)
            {
                string key = kvp.Key as string;
                string libraryPath = kvp.Value as string;
                if (string.IsNullOrEmpty(libraryPath))
                    continue;
                if (newName.StartsWith(libraryPath, StringComparison.CurrentCultureIgnoreCase))
                {
                    // A matching prefix must be followed by a separator, so library "C:\Lib" does
                    // not claim "C:\Library\a.ipt". A name equal to the library path is not
                    // matched either.
                    if (newName.Length > libraryPath.Length && newName[libraryPath.Length] == Path.DirectorySeparatorChar)
                    {
                        refEntry.NewLibraryName = key;
                        refEntry.NewLibraryPath = libraryPath;
                        // The first matching library in enumeration order wins. If none matches,
                        // NewLibraryName and NewLibraryPath keep their earlier values.
                        break;
                    }
                }
            }
        }

        public string RedirectionInfo
        {
            get
            {
                if (m_openDoc == null)
                    return string.Empty;
                string val = m_openDoc.GetRedirectionInfo();
                if (val == null)
                    val = string.Empty;
                return val;
            }
            set
            {
                // Without an open document the value is ignored.
                if (m_openDoc == null)
                    return;
                string strVal = value;
                if (strVal == null)
                    strVal = string.Empty;
                m_openDoc.SetRedirectionInfo(strVal);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes references to COM objects.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Implements the Dispose pattern.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseServer();
            }
        }

        #endregion

        public class Result
        {
            public bool Success { get; private set; }
            public string Message { get; private set; }

            /// <summary>
            /// Both values are fixed at construction.
            /// </summary>
            public Result(bool success, string message)
            {
                Success = success;
                Message = message;
            }
        }

        public enum FileOpenResult
        {
            NewerVersionFile,
            InvalidFile,
            Failure,
            Success,
            WhereUsedHasNewerVersion = NewerVersionFile,
            Failed = Failure,
        }

    }
}
