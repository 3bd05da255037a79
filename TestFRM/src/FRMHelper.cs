using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.InteropServices; // for COMException
using System.Globalization;

using InventorFileReferenceManager;

namespace TestFRM
{
    /// <summary>
    /// Helper class for accessing FileReferenceManger.
    /// </summary>
    /// <remarks>
    /// The class helps to handle the error.
    /// </remarks>
    public class FRMHelper : IDisposable
    {
        private FileReferenceManager m_ReferenceMgr;
        private Document m_openDoc; // opened document
        private readonly long INVALID_FILEVERSION;

        // THE KEY to this dictionary is the full file name to a referenced file lower cased
        private Dictionary<string, ReferenceFileCacheEntry> m_rfCache;

        /// <summary>
        /// Constructor
        /// </summary>
        public FRMHelper()
        {
        }

        ~FRMHelper()
        {
            Dispose(false);
        }

        /// <summary>
        /// Provide access to FileReferenceManager.
        /// </summary>
        /// <remarks>Create an instance if it does not exist.</remarks>
        FileReferenceManager ReferenceManager
        {
            get
            {
                // Created lazily. After ReleaseServer, the next access creates a fresh manager.
                if (m_ReferenceMgr != null)
                {
                    return m_ReferenceMgr;
                }

                m_ReferenceMgr = new FileReferenceManager();
                return m_ReferenceMgr;
            }
        }

        /// <summary>
        /// Release the reference mgr server.
        /// </summary>
        /// <remarks>
        /// Dispose the instance if it exists.
        /// </remarks>
        void ReleaseServer()
        {
            // The document is closed through the manager that opened it, so this must run before
            // the manager is disposed. Once m_ReferenceMgr is null, the getter would create a new
            // manager instead.
            if (m_openDoc != null)
                // Make sure close the document.
                CloseDoc();

            if (m_ReferenceMgr != null)
            {
                m_ReferenceMgr.Dispose();
                m_ReferenceMgr = null;
            }
        }

        /// <summary>
        /// Provide access to the opened document.
        /// </summary>
        Document Doc
        {
            get
            {
                return m_openDoc;
            }
        }

        /// <summary>
        /// Gets database revision for the open document
        /// </summary>
        public string DatabaseRevisionId
        {
            get
            {
                if (m_openDoc != null)
                {
                    return m_openDoc.GetDatabaseRevisionId();
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the current active workspace.
        /// </summary>
        public string Workspace
        {
            get
            {
                return ReferenceManager.GetWorkspace();
            }
        }

        /// <summary>
        /// Gets the installation location of the current inventor.
        /// </summary>
        public string InstallPath
        {
            get
            {
                return ReferenceManager.GetInstallLocation();
            }
        }

        /// <summary>
        /// Checks if the document is an inventor DWG document.
        /// </summary>
        /// <returns>True if it's an inventor document, false else wise.</returns>
        public bool IsInventorDWG(string fullFileName)
        {
            return ReferenceManager.IsInventorDWG(fullFileName);
        }

        /// <summary>
        /// Gets the size software version.
        /// </summary>
        public SoftwareVersion SoftwareVersion
        {
            get
            {
                return ReferenceManager.GetSoftwareVersion();
            }
        }

        /// <summary>
        /// Gets the display milestone version.
        /// </summary>
        public string DisplayVersion
        {
            get
            {
                SoftwareVersion sv = ReferenceManager.GetSoftwareVersion();
                if (sv != null)
                    return sv.DisplayVersion;
                return string.Empty;
            }
        }

        private Int64 GetSoftwareVersionSaved(string docName)
        {
            SoftwareVersion version = ReferenceManager.GetSoftwareVersionSaved(docName);
            if (version != null)
                return version.Major;
            return INVALID_FILEVERSION;
        }

        /// <summary>
        ///  Open the document.
        /// </summary>
        /// <param name="docName">The full file name of the doc to be opened.</param>
        /// <returns>An opened document object.</returns>
        public FileOpenResult OpenDoc(string docName)
        {
            // Only one document can be open at a time; CloseDoc must be called before opening
            // another.
            if (m_openDoc != null)
            {
                throw new Exception("Doc has been opened yet");
            }

            // The saved version is checked before opening, so a file from a newer major version is
            // rejected without being loaded. Only the major number is compared.
            Int64 fileVer = GetSoftwareVersionSaved(docName);
            if (fileVer == INVALID_FILEVERSION)
            {
                return FileOpenResult.InvalidFile;
            }

            if (fileVer > SoftwareVersion.Major)
            {
                return FileOpenResult.NewerVersionFile;
            }

            m_openDoc = ReferenceManager.OpenDocument(docName);
            if (m_openDoc == null)
            {
                return FileOpenResult.Failure;
            }

            // The cache is dropped only after a successful open, so it is rebuilt lazily for the
            // new document.
            m_rfCache = null;  // clear the cache as a new document is opened

            return FileOpenResult.Success;
        }

        /// <summary>
        /// Close the opened document.
        /// </summary>
        public void CloseDoc()
        {
            if (m_openDoc != null)
            {
                // The document is closed in the manager before its own object is disposed.
                ReferenceManager.CloseDocument(m_openDoc);
                m_openDoc.Dispose();

                m_openDoc = null;
                m_rfCache = null; // clear the cache for referenced files
            }
        }

        /// <summary>
        /// Returns the folder of toUri relative to the folder of fromUri. It returns empty when
        /// fromUri is null, when no relative form exists, or when the target lies outside that
        /// folder. With base C:\WS\test.txt, C:\WS\Parts\Sub\A.ipt gives "Parts\Sub", C:\WS\A.ipt
        /// gives ".\", and C:\Other\A.ipt gives empty. Callers treat empty as "write no
        /// RelativePath".
        /// </summary>
        private static string MakeRelativePathWithoutBackingUp(Uri fromUri, Uri toUri)
        {
            if (fromUri == null)
                return string.Empty;

            Uri relativeUri = fromUri.MakeRelativeUri(toUri);

            // MakeRelativeUri returns the input as is if there is no way to make it relative to the base path
            if (relativeUri.OriginalString == toUri.AbsolutePath)
            {
                return string.Empty;
            }

            // do not return a fully-qualified URI
            if (Path.IsPathRooted(relativeUri.OriginalString))
            {
                return string.Empty;
            }

            // The relative Uri keeps percent escapes, for example a space arrives as "%20", so it
            // is unescaped before being used as a path.
            string relativePath = Uri.UnescapeDataString(relativeUri.OriginalString);

            // do not return a path that backs up from the original folder
            if( relativePath.StartsWith("..") ) 
            {
                return string.Empty;
            }

            // if relative path has no folder, we need to add ".\" at the beginning. 
            // This is needed for redirection information to fully define the old and new filenames.
            if (-1 == relativePath.IndexOf('/'))
            {
                return @".\";
            }

            // if the relative path has folders, we still need to remove the filename
            relativePath = relativePath.Replace('/', '\\');
            // At least one separator exists here because of the check above, so cutting at the
            // last one drops only the file name.
            relativePath = relativePath.Substring(0, relativePath.LastIndexOf('\\'));

            return relativePath;
        }

        /// <summary>
        /// Generate redirection information from the referenced files cache
        /// </summary>
        public string GenerateRedirectionInfo()
        {
            // Requires an open document, because filling the cache and reading the root file name
            // both dereference m_openDoc.
            if (m_rfCache == null)
                FillCachedRefFiles();

            string oldRedirectionInfo = RedirectionInfo;
            XmlHelpers.RedirectionsOuterTag redirectionInfos;
            string relativePath;

            // load up old redirection info to preserve unused redirection entries
            if (!String.IsNullOrEmpty(oldRedirectionInfo))
            {
                // Loading the existing XML keeps redirection entries that match no current
                // reference, and those entries are serialized back unchanged.
                XmlSerializer serializer = new XmlSerializer(typeof(XmlHelpers.RedirectionsOuterTag));
                using (StringReader reader = new StringReader(oldRedirectionInfo))
                using (XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    redirectionInfos = serializer.Deserialize(xmlReader) as XmlHelpers.RedirectionsOuterTag;
                }
            }
            else
            {
                // create a new redirection info from scratch
                redirectionInfos = new XmlHelpers.RedirectionsOuterTag();
            }

            // adjust the last save info
            redirectionInfos.LastSave = new XmlHelpers.LastSave();
            redirectionInfos.LastSave.RevisionID = DatabaseRevisionId;
            // A fresh GUID is generated on every call, so two calls on an unchanged document still
            // produce different XML.
            redirectionInfos.LastSave.RedirectionRevID = "{" + System.Guid.NewGuid().ToString() + "}"; // generate new random GUID


            // set the root document location
            string rootFileName = m_openDoc.GetFullFileName();
            redirectionInfos.OldLoc = new XmlHelpers.Location();
            redirectionInfos.OldLoc.FullPath = rootFileName; // root file name stays without modifications
            relativePath = MakeRelativePathWithoutBackingUp(GetWorkspacePath(), new Uri(rootFileName));
            if (!String.IsNullOrEmpty(relativePath))
            {
                redirectionInfos.OldLoc.RelativePath = relativePath;
            }
            // The root document is not relocated, so NewLoc is the same object as OldLoc. A later
            // change to either one changes both.
            redirectionInfos.NewLoc = redirectionInfos.OldLoc;

            // set the redirections that exist by default
            if (null == redirectionInfos.DatabaseRedirections)
            {
                redirectionInfos.DatabaseRedirections = new XmlHelpers.Redirections();
                redirectionInfos.DatabaseRedirections.Redirection = new List<XmlHelpers.Redirection>();
            }

            if (null == redirectionInfos.DocumentRedirections)
            {
                redirectionInfos.DocumentRedirections = new XmlHelpers.Redirections();
                redirectionInfos.DocumentRedirections.Redirection = new List<XmlHelpers.Redirection>();
            }

            // go through the cached referenced files to create new redirection info
            foreach (var fileEntry in m_rfCache)
            {
                ReferenceFileCacheEntry refFileCacheEntry = fileEntry.Value;

                if (null != refFileCacheEntry)
                {
                    // try to find redirection for the referenced file from the old data
                    XmlHelpers.Redirection redirectionInfo = redirectionInfos.FindRedirectionByIndex(refFileCacheEntry.RedirectionIndex, refFileCacheEntry.IsDatabaseRedirection);
                    // A match is looked up by redirection index and by database versus document
                    // kind. Only its NewLoc is replaced; its OldLoc stays as stored.
                    if (null != redirectionInfo)
                    {
                        // file was found in redirection info, adjust it now
                        redirectionInfo.NewLoc = new XmlHelpers.Location();
                        redirectionInfo.NewLoc.FullPath = refFileCacheEntry.FullFileName;

                        relativePath = MakeRelativePathForRfcEntry(refFileCacheEntry, true);
                        if (!String.IsNullOrEmpty(relativePath))
                        {
                            redirectionInfo.NewLoc.RelativePath = relativePath;
                        }
                        redirectionInfo.NewLoc.LibraryName = refFileCacheEntry.NewLibraryName;

                    }
                    else
                    {
                        // A reference with no old entry gets a new entry that records both the
                        // original and the new location. It is appended to the list matching its
                        // kind.
                        XmlHelpers.Redirection newRedirectionInfo = new XmlHelpers.Redirection();
                        newRedirectionInfo.Index = refFileCacheEntry.RedirectionIndex;

                        // old location
                        newRedirectionInfo.OldLoc = new XmlHelpers.Location();
                        newRedirectionInfo.OldLoc.FullPath = refFileCacheEntry.OriginalFullFileName;

                        relativePath = MakeRelativePathForRfcEntry(refFileCacheEntry, false);
                        if (!String.IsNullOrEmpty(relativePath))
                        {
                            newRedirectionInfo.OldLoc.RelativePath = relativePath;
                        }

                        newRedirectionInfo.OldLoc.LibraryName = refFileCacheEntry.OriginalLibraryName;

                        // new location
                        newRedirectionInfo.NewLoc = new XmlHelpers.Location();
                        newRedirectionInfo.NewLoc.FullPath = refFileCacheEntry.FullFileName;

                        relativePath = MakeRelativePathForRfcEntry(refFileCacheEntry, true);
                        if (!String.IsNullOrEmpty(relativePath))
                        {
                            newRedirectionInfo.NewLoc.RelativePath = relativePath;
                        }

                        newRedirectionInfo.NewLoc.LibraryName = refFileCacheEntry.NewLibraryName;

                        // depending what kind of redirection this is, add appropriately
                        if (refFileCacheEntry.IsDatabaseRedirection)
                        {
                            redirectionInfos.DatabaseRedirections.Redirection.Add(newRedirectionInfo);
                        }
                        else
                        {
                            redirectionInfos.DocumentRedirections.Redirection.Add(newRedirectionInfo);
                        }
                    }
                }
            }

            return XmlHelpers.CustomXmlSerialization.SerializeToString(redirectionInfos);
        }


        /// <summary>
        /// If there is a workspace, get one Uri that is in the workspace, if there is a project, get the Uri of the project.
        /// If neither one, just return null to get the full path for the file.
        /// It is used to make relative path for the files.
        /// </summary>
        public Uri GetWorkspacePath()
        {
            // A workspace takes precedence over a project. Returning null makes
            // MakeRelativePathWithoutBackingUp return empty, so only full paths are written.
            if (!string.IsNullOrEmpty(Workspace))
            {
                // The appended file name gives the Uri a last segment, so MakeRelativeUri works
                // from the workspace folder itself. The file need not exist. Without it, a
                // workspace of C:\WS and a target of C:\WS\Parts\A.ipt would give "WS/Parts/A.ipt"
                // instead of "Parts/A.ipt".
                return new Uri(Workspace + "\\test.txt");
            }
            else if (!string.IsNullOrEmpty(ProjectFile))
            {
                // A project file is itself a file, so its folder becomes the base for relative
                // paths.
                return new Uri(ProjectFile);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Builds the relative path based on the new or old name for the referenced file cache entry.
        /// </summary>
        /// <param name="rfcEntry">Referenced file cache entry</param>
        /// <param name="bForNewName">If 'true' builds from new name.</param>
        /// <returns>Relative path string</returns>
        private string MakeRelativePathForRfcEntry(ReferenceFileCacheEntry rfcEntry, bool bForNewName)
        {
            string relativePath = string.Empty;

            // The new name is used only once one has been set. With bForNewName true and no new
            // name, the path is built from the original name and library, so it equals the
            // relative path of the old location.
            if (bForNewName && !String.IsNullOrEmpty(rfcEntry.NewFullFileName))
            {
                // A library path takes precedence over the workspace or project as the base
                // folder.
                if (!String.IsNullOrEmpty(rfcEntry.NewLibraryPath))
                {
                    // Same appended file name as in GetWorkspacePath, so the library folder itself
                    // is the base.
                    relativePath = MakeRelativePathWithoutBackingUp(new Uri(rfcEntry.NewLibraryPath + "\\test.txt"), new Uri(rfcEntry.NewFullFileName));
                }
                else
                {
                    relativePath = MakeRelativePathWithoutBackingUp(GetWorkspacePath(), new Uri(rfcEntry.NewFullFileName));
                }
            }
            else
            {
                if (!String.IsNullOrEmpty(rfcEntry.OriginalLibraryPath))
                {
                    relativePath = MakeRelativePathWithoutBackingUp(new Uri(rfcEntry.OriginalLibraryPath + "\\test.txt"), new Uri(rfcEntry.OriginalFullFileName));
                }
                else
                {
                    relativePath = MakeRelativePathWithoutBackingUp(GetWorkspacePath(), new Uri(rfcEntry.OriginalFullFileName));
                }

            }

            return relativePath;
        }

        /// <summary>
        /// Gets the current active project for the current aglorimth.
        /// </summary>
        public string ProjectFile
        {
            get
            {
                return ReferenceManager.GetProject() ?? string.Empty;
            }
        }

        /// <summary>
        /// Sets the project file name
        /// </summary>
        /// <param name="projectFullFileName">The full project file name with extension.</param>
        /// <param name="setAsDefaultProject">Whether set as the default project.</param>
        public void SetProjectFile(string projectFullFileName, bool setAsDefaultProject = false)
        {
            ReferenceManager.SetProject(projectFullFileName, setAsDefaultProject);
        }

        /// <summary>
        /// Gets the library list.
        /// </summary>
        /// <param name="libraries">The dictionary containing library name and its path.</param>
        public void Libraries(Dictionary<string, string> libraries)
        {
            ReferenceManager.GetLibraries(libraries);
        }

        /// <summary>
        /// Returns dicitonary of all cache entries for referenced files.
        /// </summary>
        public Dictionary<string, ReferenceFileCacheEntry> GetCacheReferencedFiles()
        {
            if (m_rfCache == null)
                FillCachedRefFiles();

            Dictionary<string, ReferenceFileCacheEntry> resolvedRefFileCache =new Dictionary<string, ReferenceFileCacheEntry>(m_rfCache.Count);

            System.Collections.IDictionaryEnumerator enu = m_rfCache.GetEnumerator();
            while (enu.MoveNext())
            {
                ReferenceFileCacheEntry rfe = enu.Value as ReferenceFileCacheEntry;
                if (null != rfe)
                {
                    // The result is keyed by the lower-cased resolved path. It falls back to the
                    // lower-cased full file name when there is no resolved path or that key is
                    // already taken. Entries whose both keys are taken, or that have neither, are
                    // left out. These keys differ from the m_rfCache keys, which use the last
                    // saved location.
                    if (!string.IsNullOrEmpty(rfe.ResolvedPath) && !resolvedRefFileCache.ContainsKey(rfe.ResolvedPath.ToLower()))
                    {
                        resolvedRefFileCache.Add(rfe.ResolvedPath.ToLower(), rfe);
                    }
                    else if (!string.IsNullOrEmpty(rfe.FullFileName) && !resolvedRefFileCache.ContainsKey(rfe.FullFileName.ToLower()))
                    {
                        resolvedRefFileCache.Add(rfe.FullFileName.ToLower(), rfe);
                    }
                }
            }

            return resolvedRefFileCache;
        }

        /// <summary>
        /// Fills up dictionary with referenced files for the open document
        /// </summary>
        private void FillCachedRefFiles()
        {
            // cache up references in dictionary where lower-cased last location of file is the key
            m_rfCache = new Dictionary<string, ReferenceFileCacheEntry>();

            List<FileDescriptor> references = new List<FileDescriptor>();
            // m_rfCache is already assigned here, so after this throws it stays an empty, non-null
            // dictionary and later calls do not refill it.
            if (!(m_openDoc.GetReferences(references)))
                throw new System.Exception("Failed to get document references.");

            foreach (var reference in references)
            {
                bool bNeedsResolve = false;
                string fullFileName = null;
                string resolvedFullPath = null;
                string pseudoFileName = null;
                string libraryName = null;

                // Only non-foreign references are marked as needing resolution.
                bNeedsResolve = !reference.m_IsForeignReference;
                fullFileName = reference.m_FullFileName;

                // With the resolved referenced files, should validate, because some files may not be resolved.
                // probably an error was incurred, to handle it we are catching the exception
                try
                {
                    // Reading the resolved name may throw COMException for an unresolved
                    // reference. The entry then keeps a null resolved path, and
                    // GetCacheReferencedFiles falls back to the full file name.
                    resolvedFullPath = reference.m_ResolvedFullFileName;
                }
                catch (COMException)
                {
                    // we are not resolved we do nothing use the FullFileName
                }
                libraryName = reference.m_LibraryName;

                string fileLastLoc = reference.m_LastSavedLocation;
                string fileID = reference.m_FileID.ToString();
                string lastSaveLocation = fileLastLoc;
                // Any lookup into m_rfCache must use this invariant lower-cased form. Two
                // references with the same last saved location share one entry, and the later one
                // wins.
                string lastSavedName = fileLastLoc.ToLower(System.Globalization.CultureInfo.InvariantCulture);

                m_rfCache[lastSavedName] = new ReferenceFileCacheEntry(
                    fullFileName, bNeedsResolve, fileID, reference.m_FileID, 
                    libraryName, pseudoFileName, lastSavedName, resolvedFullPath, 
                    lastSaveLocation, reference.m_IsCloudFile, reference.m_PermanentDriveId);
            }
        }

        /// <summary>
        /// Sets up referenced file name in the file referenced cache
        /// </summary>
        public void SetCacheReferencedFileName(ReferenceFileCacheEntry refCacheEntry, string newName)
        {
            List<ReferenceFileCacheEntry> oldRefEntries = new List<ReferenceFileCacheEntry>(1);
            oldRefEntries.Add(refCacheEntry);

            SetCacheReferencedFileName(oldRefEntries, newName);
        }

        /// <summary>
        /// Sets up referenced files from the file referenced cache
        /// </summary>
        /// <param name="oldRefEntries">The cache entries to look up.</param>
        /// <param name="newName">The new full file name.</param>
        public void SetCacheReferencedFileName(IList<ReferenceFileCacheEntry> oldRefEntries, string newName)
        {
            if (oldRefEntries == null)
                throw new ArgumentNullException("oldRefEntries");

            if (newName == null)
                throw new ArgumentNullException("newName");

            if (m_rfCache == null)
                FillCachedRefFiles();

            ReferenceFileCacheEntry referenceFile = null;
            // Only the first entry found in the cache is updated. The rest of the list is ignored,
            // and if none is found the call changes nothing.
            foreach (var oldRefEntrie in oldRefEntries)
            {
                if (m_rfCache.ContainsKey(oldRefEntrie.LastLocation))
                {
                    referenceFile = m_rfCache[oldRefEntrie.LastLocation];
                    break;
                }
            }

            if (referenceFile == null)
                return;

            // adjust new file name
            referenceFile.NewFullFileName = newName;
            // An index of -1 is replaced with the index of the first list entry, which need not be
            // the entry that matched.
            if (referenceFile.RedirectionIndex == -1)
            {
                referenceFile.RedirectionIndex = oldRefEntries[0].RedirectionIndex;
            }

            // now library paths and names to see if file belongs to any library
            Dictionary<string, string> libraries = new Dictionary<string, string>();
            Libraries(libraries);

            foreach (KeyValuePair<string, string> library in libraries)
            {
                string libName = library.Key;
                string libPath = library.Value;

                // The next character must be a directory separator, so C:\Lib does not match
                // C:\Library\A.ipt, and a name equal to the library path itself does not match.
                // The first matching library in dictionary order wins.
                if (!String.IsNullOrEmpty(libPath) && newName.StartsWith(libPath, StringComparison.CurrentCultureIgnoreCase) &&
                    newName.Length > libPath.Length && newName[libPath.Length] == Path.DirectorySeparatorChar)
                {
                    // this file is relative to one of the libraries
                    referenceFile.NewLibraryName = libName;
                    referenceFile.NewLibraryPath = libPath;
                    break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the redirection information of document.
        /// </summary>
        public string RedirectionInfo
        {
            get
            {
                // Returns empty rather than null when no document is open or none is stored.
                if (m_openDoc == null)
                    return string.Empty;


                string redInfo = m_openDoc.GetRedirectionInfo();
                if (redInfo == null)
                    redInfo = string.Empty;
                return redInfo;
            }

            set
            {
                if (m_openDoc == null)
                    return;

                // Null is stored as an empty string. Without an open document the value is
                // discarded.
                string redInfo = value;
                if (redInfo == null)
                    redInfo = string.Empty;

                m_openDoc.SetRedirectionInfo(redInfo);
            }
        }


        // Standard IDispose implementation
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the Dispose() path releases the document and manager. When called from the
        /// finalizer with false, nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseServer();
            }
        }

        /// <summary>
        /// Result for API methods.
        /// </summary>
        public class Result
        {
            /// <summary>
            /// Construcor with parameters.
            /// </summary>
            /// <param name="success">Whether api call succeeds.</param>
            /// <param name="message">The message.</param>
            public Result(bool success, string message)
            {
                Success = success;
                Message = message;
            }

            /// <summary>
            /// Gets whether api call succeeds.
            /// </summary>
            public bool Success { get; private set; }

            /// <summary>
            /// Gets the message for failing.
            /// </summary>
            public string Message { get; private set; }
        }

        /// <summary>
        /// File open result.
        /// </summary>
        public enum FileOpenResult
        {
            /// <summary>
            /// File is saved by a newer version of Inventor, so it cannot be opened by current Inventor.
            /// </summary>
            NewerVersionFile,
            /// <summary>
            /// It's not a valid Inventor file.
            /// </summary>
            InvalidFile,
            /// <summary>
            /// The file or some dependency file cannot be found.
            /// </summary>
            Failure,
            /// <summary>
            /// The file is opened successfully.
            /// </summary>
            Success
        }
    }
}
