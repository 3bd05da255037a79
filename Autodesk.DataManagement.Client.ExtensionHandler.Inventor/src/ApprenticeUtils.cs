using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Autodesk.DataManagement.Client.ExtensionHandler.Inventor
{
    public class ApprenticeUtils : IDisposable
    {
        private global::Inventor.ApprenticeServerComponentClass m_apprenticeServer;
        private global::Inventor.ApprenticeServerDocument m_openDoc;
        private System.String m_inventorDefaultProject;
        private bool m_needRemoveCurrentActiveProject;
        private Dictionary<string, ReferenceFileCacheEntry> m_rfCache;

        // These prefixes are used when we need to add a moniker rf entry which needs its own moniker
        // Each reference file component has to have a unique moniker associated with it
        public const String MonikerPrefix = "INV:";
        public const String ForeignReferenceIdPrefix = "Foreign:";

        public ApprenticeUtils()
        {
        }

        // when the property is read, create one if it doesn't exist
        private global::Inventor.ApprenticeServerComponentClass Server
        {
            get
            {
                if (m_apprenticeServer != null)
                    return m_apprenticeServer;

                // Initializes an instance of the ApprenticeServer
                m_apprenticeServer = new global::Inventor.ApprenticeServerComponentClass();

                // Hang onto the Inventor default project so we can set 
                // it back when we're done.
                m_inventorDefaultProject = m_apprenticeServer.FileLocations.FileLocationsFile;

                return m_apprenticeServer;
            }
        }

        // this releases the Inventor Apprentice Server object
        private void ReleaseServer()
        {
            if (Doc != null)
                CloseDoc();

            if (m_apprenticeServer != null)
            {
                // The active project is only put back when it was changed, and only if a default
                // project was recorded when the server was created.
                if (m_apprenticeServer.FileLocations.FileLocationsFile != m_inventorDefaultProject && m_inventorDefaultProject != null)
                {
                    long version = InventorVersion;
                    if ( version >= 15)
                    {
                        global::Inventor.DesignProject activeProject = m_apprenticeServer.DesignProjectManager.ActiveDesignProject;
                        // The default is reactivated, and the project that was active before is
                        // removed only when this object added it.
                        if (ActiveProject(m_inventorDefaultProject) && m_needRemoveCurrentActiveProject)
                            activeProject.Remove();
                    }
                    else
                    {
                        // set it back so that the project used in Inventor doesn't change.
                        m_apprenticeServer.FileLocations.FileLocationsFile = m_inventorDefaultProject;
                        // Older servers have no design projects, so the locations file is set back
                        // directly and then applied.
                        m_apprenticeServer.FileLocations._ApplyCurrentSettings();
                    }
                }

                m_apprenticeServer = null;
            }
        }

        // open Inventor file
        private global::Inventor.ApprenticeServerDocument Doc
        {
            get
            {
                return m_openDoc;
            }
        }

        // get database revision id for a file
        public String DatabaseRevisionId
        {
            get
            {
                if (m_openDoc != null)
                    return m_openDoc.File.DatabaseRevisionId;
                return String.Empty;
            }
        }

        // get the relative paths of the referenced documents
        public List<String> ReferenceDocumentRelativePaths
        {
            get
            {
                List<String> refPathList = new List<String>();
                if (m_openDoc == null || m_openDoc.ReferencedDocuments == null)
                    return refPathList;

                // Resolved names are only read here, and references whose name can't be resolved
                // are skipped.
                foreach (object descriptor in Doc.File.ReferencedFileDescriptors)
                {
                    global::Inventor.FileDescriptor des = descriptor as global::Inventor.FileDescriptor;
                    // why try/catch? one of the docs will throw exception when you access
                    // the respective ResolvedFullFileName property, and we just want to
                    // move on rather than fail
                    try
                    {
                        string resolvedPath = des.ResolvedFullFileName;
                    }
                    catch (COMException)
                    { }
                }

                foreach (global::Inventor.DocumentDescriptor docDescriptor in m_openDoc.ReferencedDocumentDescriptors)
                {
                    if (docDescriptor != null)
                    {
                        refPathList.Add(docDescriptor.ReferencedFileDescriptor.RelativeFileName);
                    }
                }
                return refPathList;
            }
        }

        public void DumpProps()
        {
            foreach (object propertySet in m_openDoc.PropertySets)
            {
                System.Collections.IEnumerator idt = ((global::Inventor.PropertySet)propertySet).GetEnumerator();
                while(idt.MoveNext())
                {
                    global::Inventor.Property m = idt.Current as global::Inventor.Property;
                    if (m != null)
                    {
                        bool isthumb = m.Name == "Thumbnail";
                    }
                }
            }
        }
        public String _GetReferenceInfo()
        {
            String logicalName = String.Empty;
            String lastSavedLocation = String.Empty;
            object referenceIndices;
            object originalPaths;
            object currentPaths;
            bool skipUnreferenced = true;

            m_openDoc._GetReferenceInfo(out logicalName, out lastSavedLocation, out referenceIndices,
                                        out originalPaths, out currentPaths, skipUnreferenced);
            string debugString = "Database revision Id: " + logicalName.ToString() + Environment.NewLine;
            debugString += "Last saved location: " + lastSavedLocation + Environment.NewLine;
            int[] origIndicies = referenceIndices as int[];
            string[] tmpCurPaths = currentPaths as string[];
            string[] tmpOriginalPaths = originalPaths as string[];

            int cntr = 0;
            foreach (int i in origIndicies)
            {
                debugString += "File " + i.ToString() + ":" + Environment.NewLine;
                debugString += "\tOld path: " + (string.IsNullOrEmpty(tmpOriginalPaths[cntr]) ? "null" : tmpOriginalPaths[cntr]) + Environment.NewLine;
                debugString += "\tCurrentPath: " + (string.IsNullOrEmpty(tmpCurPaths[cntr]) ? "null" : tmpCurPaths[cntr]) + Environment.NewLine;
                cntr++;
            }

            debugString += "Skip unreferenced: " + skipUnreferenced.ToString() + Environment.NewLine;

            return debugString;
        }

        public bool BreakConfigMemberLink()
        {
            // A document that still needs migrating can't be saved, so it is rejected before
            // anything is changed.
            if (Doc.NeedsMigrating)
            {
                throw new Exception(String.Format(ApprenticeResource.FileNeedsToBeMigrated, Path.GetFileName(Doc.File.FullFileName)));
            }
            bool retVal = false;

            // Check if dealing with an assembly or part
            global::Inventor.AssemblyComponentDefinition compDef = m_openDoc.ComponentDefinition as global::Inventor.AssemblyComponentDefinition;
            if (compDef != null)
            {
                //See if a iAssemblyMember exists, and break the link if it does
                if (compDef.IsiAssemblyMember && compDef.iAssemblyMember != null)
                {
                    compDef.iAssemblyMember.BreakLinkToFactory();
                    retVal = true;
                }
            }
            else
            {
                global::Inventor.PartComponentDefinition partCompDef = m_openDoc.ComponentDefinition as global::Inventor.PartComponentDefinition;
                if (partCompDef != null)
                {
                    //See if a iPartMember exists, and break the link if it does
                    if (partCompDef.IsiPartMember && partCompDef.iPartMember != null)
                    {
                        partCompDef.iPartMember.BreakLinkToFactory();
                        retVal = true;
                    }
                }
            }
            // The document is saved even when no link was broken.
            SaveDoc();

            return retVal;
        }

        public String Workspace
        {
            get
            {
                return Server.FileLocations.Workspace;
            }
            set
            {
                Server.FileLocations.Workspace = value;
            }
        }

        // Test if file is InventorDWG. Inventor 10 and earlier don't have this method so files are assumed not to be DWG.
        public bool IsInventorDWG(String fullFileName)
        {
            return InventorVersion >= 12 && Server.FileManager.IsInventorDWG(fullFileName);
        }

        public void OpenDoc(String docName)
        {
            // Only one document can be open at a time; the open document has to be closed first.
            if (m_openDoc != null)
                throw new Exception(ApprenticeResource.RenameOpenTwoApprenticeDocs);

            global::Inventor.NameValueMap openOptions = Server.TransientObjects.CreateNameValueMap();

            // References are not resolved on open. The reference cache is cleared because it
            // belonged to the document that was open before.
            openOptions.set_Value("IgnoreResolutionForAllReferencedFiles", true);
            m_openDoc = Server.OpenWithOptions(docName, openOptions);

            m_rfCache = null;
        }

        public void CloseDoc()
        {
            // Close is called on the server before the document's COM object is released.
            Server.Close();

            if (m_openDoc != null && Marshal.IsComObject(m_openDoc))
                Marshal.ReleaseComObject(m_openDoc);
            m_openDoc = null;
        }

        /// <summary>
        /// Both URIs are file paths. The base is a file inside the base folder, which is why
        /// callers add "\test.txt" to folder paths, so that the folder itself counts as the base.
        /// </summary>
        private String MakeRelativePathWithoutBackingUp(Uri fromUri, Uri toUri)
        {
            Uri relUri = fromUri.MakeRelativeUri(toUri);
            // When MakeRelativeUri cannot relate the two paths it returns the absolute path, and
            // that is treated as "no relative path".
            if (relUri.OriginalString == toUri.AbsolutePath)
                return string.Empty;

            string path = Uri.UnescapeDataString(relUri.OriginalString);
            // A path that climbs above the base would point outside the workspace, so it gives an
            // empty string.
            if (path.StartsWith(".."))
                return string.Empty; // so it doesn't go outside the workspace since we cannot create that

            // Only the folder part is returned. A file directly in the base folder gives ".\", and
            // "sub/dir/a.ipt" gives "sub\dir".
            int pos = path.IndexOf('/');
            if (-1 == pos)
                return @".\";

            path = path.Replace('/', '\\');
            path = path.Substring(0, path.LastIndexOf('\\'));
            return path;
        }

        public void SaveRedirectionInfo(String localRootDir)
        {
            SaveRedirectionInfo(localRootDir, true, null);
        }

        /// <summary>
        /// Merges the cached references that have a new name into the redirection XML stored on the
        /// open document. Entries without a new name are skipped, and nothing is written when none
        /// have one.
        /// </summary>
        public void SaveRedirectionInfo(String localRootDir, bool updateOriginalFile, Dictionary<String, Result> refIdToResultsMap)
        {
            if (InventorVersion >= 10)
            {
                if (InventorVersion == 10)
                {
                    string spString = Server.SoftwareVersion.ServicePack;
                }
            }

            // save off a copy of the cache
            Dictionary<string, ReferenceFileCacheEntry> cachedItem = new Dictionary<string, ReferenceFileCacheEntry>();
            if (m_rfCache != null)
            {
                // copy this into our new Dictionary. since we're doing this anyway 
                // we can cherry pick the entries that have a NewFullFileName
                // because those are the only new items we need to store in the 
                // redirection contents
                System.Collections.IDictionaryEnumerator cacheEnumerator = m_rfCache.GetEnumerator();
                while (cacheEnumerator.MoveNext())
                {
                    ReferenceFileCacheEntry refFile = cacheEnumerator.Value as ReferenceFileCacheEntry;
                    if ((refFile != null) && (refFile.NewFullFileName != null))
                    {
                        cachedItem[cacheEnumerator.Key.ToString()] = refFile;
                    }
                }
            }

            if (cachedItem.Count == 0)
                return;

            // Create an Inventor redirection xml document, which will be a merge of the input and new data
            String currentXml = RedirectionInfo;
            Autodesk.DataManagement.Client.ExtensionHandler.Inventor.XmlHelpers.RedirectionsOuterTag redirectionsOuterTag;
            if (currentXml != string.Empty)
            {
                XmlSerializer deserializer = new XmlSerializer(typeof(Autodesk.DataManagement.Client.ExtensionHandler.Inventor.
                                                                       XmlHelpers.RedirectionsOuterTag));

                System.IO.StringReader sr = new System.IO.StringReader(currentXml);
        
                redirectionsOuterTag = (Autodesk.DataManagement.Client.ExtensionHandler.Inventor.
                                         XmlHelpers.RedirectionsOuterTag)deserializer.Deserialize(sr);
            }
            else
            {
                redirectionsOuterTag = new Autodesk.DataManagement.Client.ExtensionHandler.Inventor.
                                                   XmlHelpers.RedirectionsOuterTag();
            }

            redirectionsOuterTag.LastSave = new Autodesk.DataManagement.Client.ExtensionHandler.Inventor.XmlHelpers.LastSave();
            redirectionsOuterTag.LastSave.RevisionID = this.DatabaseRevisionId;

            // If a file is saved under the exact same IPJ, the database revision will not change, and so Inventor will not re-read the
            // redirection file. Create a new unique is and add it to the redirection file to get around this issue
            redirectionsOuterTag.LastSave.RedirectionRevID = "{" + Guid.NewGuid().ToString() + "}";

            redirectionsOuterTag.OldLoc = new Autodesk.DataManagement.Client.ExtensionHandler.Inventor.XmlHelpers.Location();
            redirectionsOuterTag.OldLoc.FullPath = m_openDoc.FullFileName;
            String relativeOldLoc = MakeRelativePathWithoutBackingUp(GetWorkspacePath(), new Uri(redirectionsOuterTag.OldLoc.FullPath));
            if (relativeOldLoc != string.Empty)
                redirectionsOuterTag.OldLoc.RelativePath = relativeOldLoc;

            // NewLoc and OldLoc are the same object, so a later change to one shows in the other.
            redirectionsOuterTag.NewLoc = redirectionsOuterTag.OldLoc;

            if (null == redirectionsOuterTag.DatabaseRedirections)
            {
                redirectionsOuterTag.DatabaseRedirections = new Autodesk.DataManagement.Client.ExtensionHandler.Inventor.
                     XmlHelpers.Redirections();
                redirectionsOuterTag.DatabaseRedirections.Redirection =
                    new List<Autodesk.DataManagement.Client.ExtensionHandler.Inventor.XmlHelpers.Redirection>();
            }

            if (null == redirectionsOuterTag.DocumentRedirections)
            {
                redirectionsOuterTag.DocumentRedirections = new Autodesk.DataManagement.Client.ExtensionHandler.Inventor.
                     XmlHelpers.Redirections();
                redirectionsOuterTag.DocumentRedirections.Redirection =
                    new List<Autodesk.DataManagement.Client.ExtensionHandler.Inventor.XmlHelpers.Redirection>();
            }
         
            System.Collections.IDictionaryEnumerator refFileCacheEntriesEnumerator = cachedItem.GetEnumerator();
            while (refFileCacheEntriesEnumerator.MoveNext())
            {
                ReferenceFileCacheEntry rfcEntry = refFileCacheEntriesEnumerator.Value as ReferenceFileCacheEntry;
                if (rfcEntry != null)
                // only get the files with new paths (ResolvedPath should already point here)
                {
                    String newLibraryOverrideRelPath = string.Empty;
                    // Existing redirections are matched by index and kind; only the new location,
                    // library and result are changed, and the old location is left as it was.
                    Autodesk.DataManagement.Client.ExtensionHandler.Inventor.XmlHelpers.Redirection redirect = redirectionsOuterTag.FindRedirectionByIndex(rfcEntry.RedirectionIndex,
                                                                                               rfcEntry.IsDatabaseRedirection);
                    if (redirect != null)
                    // the entry already exists in the redirect file, just override the NewFullFileName
                    {
                        redirect.NewLoc.FullPath = (newLibraryOverrideRelPath == string.Empty ? rfcEntry.NewFullFileName : newLibraryOverrideRelPath);
                        relativeOldLoc = MakeRelativePathForRfcEntry(rfcEntry, true);
                        if (relativeOldLoc != string.Empty)
                        {
                            redirect.NewLoc.RelativePath = relativeOldLoc;
                            if (refIdToResultsMap != null)
                            {
                                Result result = new Result(true, string.Empty);
                                // Dictionary.Add throws when the same redirection id is added
                                // twice, so each id may appear only once in the map the caller
                                // passes in.
                                refIdToResultsMap.Add(rfcEntry.RedirectionId, result);
                            }
                        }
                        else if (refIdToResultsMap != null)
                        {
                            string message = String.Format(ApprenticeResource.RedirStreamPreviousRedirIpjPathFailure,
                                rfcEntry.NewFullFileName, this.ProjectFile);
                            Result result = new Result(false, message);
                            refIdToResultsMap.Add(rfcEntry.RedirectionId, result);
                        }
                        redirect.NewLoc.LibraryName = rfcEntry.NewLibraryName;
                    }
                    else
                    {
                        // we have to create a new entry, and add it to the appropriate list
                        redirect = new Autodesk.DataManagement.Client.ExtensionHandler.Inventor.XmlHelpers.Redirection();
                        redirect.Index = rfcEntry.RedirectionIndex;

                        redirect.OldLoc = new Autodesk.DataManagement.Client.ExtensionHandler.Inventor.XmlHelpers.Location();
                        redirect.OldLoc.FullPath = refFileCacheEntriesEnumerator.Key.ToString();
                        relativeOldLoc = MakeRelativePathForRfcEntry(rfcEntry, false);
                        if (relativeOldLoc != string.Empty)
                            redirect.OldLoc.RelativePath = relativeOldLoc;
                        redirect.OldLoc.LibraryName = rfcEntry.OriginalLibraryName;

                        redirect.NewLoc = new Autodesk.DataManagement.Client.ExtensionHandler.Inventor.XmlHelpers.Location();
                        redirect.NewLoc.FullPath = (newLibraryOverrideRelPath == string.Empty ? rfcEntry.NewFullFileName : newLibraryOverrideRelPath);
                        relativeOldLoc = MakeRelativePathForRfcEntry(rfcEntry, true);
                        if (relativeOldLoc != string.Empty)
                        {
                            redirect.NewLoc.RelativePath = relativeOldLoc;
                            if (refIdToResultsMap != null)
                            {
                                Result result = new Result(true, string.Empty);
                                refIdToResultsMap.Add(rfcEntry.RedirectionId, result);
                            }
                        }
                        else if (refIdToResultsMap != null)
                        {
                            string message = String.Format(ApprenticeResource.RedirStreamNewRedirIpjPathFailure,
                                                                            rfcEntry.NewFullFileName, this.ProjectFile);
                            Result result = new Result(false, message);
                            refIdToResultsMap.Add(rfcEntry.RedirectionId, result);
                        }
                        redirect.NewLoc.LibraryName = rfcEntry.NewLibraryName;

                        // add redirect to the appropriate array
                        if (rfcEntry.IsDatabaseRedirection)
                            redirectionsOuterTag.DatabaseRedirections.Redirection.Add(redirect);
                        else
                            redirectionsOuterTag.DocumentRedirections.Redirection.Add(redirect);
                    }
                }
            }

            String outputRedirectionXml = Autodesk.DataManagement.Client.ExtensionHandler.Inventor.XmlHelpers.CustomXmlSerialization.SerializeToString(redirectionsOuterTag);
            // With updateOriginalFile false the merged XML is built but never stored on the
            // document.
            if (updateOriginalFile)
                RedirectionInfo = outputRedirectionXml;
        }

        // created for bug fix 25685
        private Uri GetWorkspacePath()
        {
            if ((Workspace != null) && (Workspace != string.Empty))
            {
                // if we're in a workspace, make sure we use the top level workspace or we could end up with
                // relative paths that are backed up one extra level (when not needed).
                return new Uri(Workspace + @"\test.txt");
            }

            // if we're not using a workspace, we need to make sure we're using the ipj file that
            // contains the file we're dealing with, or the relative path may try to back out 
            // above that file.
            return new Uri(ProjectFile);
        }

        // created for bug fix 25685
        private String MakeRelativePathForRfcEntry(ReferenceFileCacheEntry rfcEntry, bool bForNewName)
        {
            string returnString = string.Empty;
            if (bForNewName)
            {
                if (rfcEntry.NewLibraryPath != null && rfcEntry.NewLibraryPath != string.Empty)
                    returnString = MakeRelativePathWithoutBackingUp(new Uri(rfcEntry.NewLibraryPath + @"\test.txt"), new Uri(rfcEntry.NewFullFileName));
                else
                    returnString = MakeRelativePathWithoutBackingUp(GetWorkspacePath(), new Uri(rfcEntry.NewFullFileName));
            }
            else
            {
                if (rfcEntry.OriginalLibraryPath != null && rfcEntry.OriginalLibraryPath != string.Empty)
                    returnString = MakeRelativePathWithoutBackingUp(new Uri(rfcEntry.OriginalLibraryPath + @"\test.txt"), new Uri(rfcEntry.OriginalFullFileName));
                else
                    returnString = MakeRelativePathWithoutBackingUp(GetWorkspacePath(), new Uri(rfcEntry.OriginalFullFileName));
            }

            return returnString;
        }

        private void SaveDoc()
        {
            if (m_openDoc == null)
                throw new Exception(ApprenticeResource.RenameNoDocToSave);

            // save
            global::Inventor.FileSaveAs saveAs = Server.FileSaveAs;
            String fileName = m_openDoc.FullFileName;
            saveAs.AddFileToSave(m_openDoc, fileName);
            saveAs.ExecuteSave();
        }

        public String ProjectFile
        {
            get
            {
                return Server.FileLocations.FileLocationsFile;
            }
            set
            {
                long version = InventorVersion;
                    
                // From version 15 the project is switched through the design project manager. A
                // path that does not exist is ignored, and a project already listed is just
                // activated.
                if (version >= 15)
                {   
                    // don't try to switch to a project file that doesn't exist
                    FileInfo fileInfo = new FileInfo(value);
                    if (!fileInfo.Exists)
                        return;

                    if (ActiveProject(value))
                        return;

                    // Marks that this object added the project, so that ReleaseServer removes it
                    // again.
                    m_needRemoveCurrentActiveProject = true;

                    Server.DesignProjectManager.DesignProjects.AddExisting(value);                    
                    ActiveProject(value);
                }
                else
                {
                    // older apis don't have design projects so use this
                    global::Inventor.FileLocations fileLocations = Server.FileLocations;
                    fileLocations.FileLocationsFile = value;
                    fileLocations._ApplyCurrentSettings();
                }
            }
        }

        private bool ActiveProject(string projectFullFileName)
        {
            foreach (global::Inventor.DesignProject designProject in Server.DesignProjectManager.DesignProjects)
            {
                if (string.Compare(designProject.FullFileName, projectFullFileName, true) == 0)
                {
                    designProject.Activate(false);
                    return true;
                }
            }
            return false;
        }

        public String GetProjectVaultFolder()
        {
            global::Inventor.FileLocations fileLocations = Server.FileLocations;
            String dummy1, dummy2, vaultFolder, dummy3;
            dummy1 = dummy2 = vaultFolder = dummy3 = string.Empty;
            fileLocations.GetVaultData(out dummy1, out dummy2, out vaultFolder, out dummy3);
            return vaultFolder;
        }

        public void SetProjectVaultFolder(String vaultFolder)
        {
            global::Inventor.FileLocations fileLocations = Server.FileLocations;
            String dummy1, dummy2, curVaultFolder, dummy3;
            dummy1 = dummy2 = curVaultFolder = dummy3 = string.Empty;
            // The current vault data is read first so that every value except the vault folder is
            // written back unchanged.
            fileLocations.GetVaultData(out dummy1, out dummy2, out curVaultFolder, out dummy3);
            fileLocations.SetVaultData(dummy1, dummy2, vaultFolder, dummy3);
        }

        public void Libraries(out int numLibs, ref String[] libNamesArray, ref String[] libPathsArray)
        {
            Server.FileLocations.Libraries(out numLibs, ref libNamesArray, ref libPathsArray);
        }

        private bool IsEqualOrSubFolderOf(string virtualFolderPathToCheck, string virtualParentPathToCheckAgainst)
        {
            // An empty path never counts as a subfolder; any other path that starts with the
            // parent, ignoring case, counts.
            if (virtualFolderPathToCheck.Length == 0)
                return false; // just to save time

            if (virtualFolderPathToCheck.StartsWith(virtualParentPathToCheckAgainst, StringComparison.InvariantCultureIgnoreCase))
                return true;

            // in case they're the exact same
            if (string.Compare(virtualFolderPathToCheck, virtualParentPathToCheckAgainst, true) == 0)
                return true;

            return false;
        }

        public bool IsLibrary(String vaultPath)
        {
            bool bLib = false;
            Int32 numLibs = 0;
            String[] libNamesArray = new String[0];
            String[] libPathsArray = new String[0];
            Libraries(out numLibs, ref libNamesArray, ref libPathsArray);

            for (int i = 0; i < numLibs; i++)
            {
                if (IsEqualOrSubFolderOf(vaultPath, GetLibraryVault(libNamesArray[i])))
                {
                    bLib = true;
                    break;
                }
            }

            return bLib;
        }

        public String GetLibraryVault(string libName)
        {
            return Server.FileLocations._GetLibraryVault(libName);
        }

        public void SetLibrary(String label, String physPath, String vaultPath)
        {
            String ccName = ContentCenterLibraryName;

            // if it's the Content Center Name, we have to do this to avoid an AddLibrary exception
            if (label.ToLower() == ccName.ToLower())
            {
                global::Inventor.FileLocations fileLocations = Server.FileLocations;
                fileLocations.ContentCenterPath = physPath;
                fileLocations._SetLibraryVault(ccName, vaultPath);

                fileLocations._ApplyCurrentSettings();
            }
            else
            {
                global::Inventor.FileLocations fileLocations = Server.FileLocations;

                // replace the library with the new path
                fileLocations.RemoveLibrary(label);
                fileLocations.AddLibrary(label, physPath);

                fileLocations._SetLibraryVault(label, vaultPath);

                fileLocations._ApplyCurrentSettings();
            }
        }

        public String ContentCenterLibraryName
        {
            get
            {
                Int32 numLibs = 0;
                String[] libNamesArray = new String[0];
                String[] libPathsArray = new String[0];

                Server.FileLocations.Libraries(out numLibs, ref libNamesArray, ref libPathsArray);
                // Index 0 of the library list is taken as the Content Center library. An empty
                // list throws here.
                return libNamesArray[0];
            }
        }

        public String ContentCenterLibraryPath
        {
            get
            {
                Int32 numLibs = 0;
                String[] libNamesArray = new String[0];
                String[] libPathsArray = new String[0];

                Server.FileLocations.Libraries(out numLibs, ref libNamesArray, ref libPathsArray);
                return libPathsArray[0];
            }
        }

        public int GetReferencedFileCount()
        {
            // After version 10, reference descriptors come from the File object; on older servers
            // they come from the document.
            if (InventorVersion > 10)
                return Doc.File.ReferencedFileDescriptors.Count;
            else
                return Doc.ReferencedFileDescriptors.Count;
        }

        public Dictionary<String, ReferenceFileCacheEntry> GetCacheReferencedFiles()
        {
            // if this is the first to create the RFC
            if (m_rfCache == null)
                FillCachedRefFiles();

            // copy and return a new enumerator
            Dictionary<String, ReferenceFileCacheEntry> rfcBackCopy =
                                            new Dictionary<String, ReferenceFileCacheEntry>(m_rfCache.Count);
            System.Collections.IDictionaryEnumerator enumerator = m_rfCache.GetEnumerator();
            while (enumerator.MoveNext())
            {
                ReferenceFileCacheEntry rfcEntry = enumerator.Value as ReferenceFileCacheEntry;
                if (rfcEntry != null)
                {
                    //  I had the resolved path first because we always want a resolved path and not a full filename
                    // in case our last location isn't as good as the resolved path. However, this only matters when
                    // using the library or other shortcut folders, and therefore, the resolvedPath can also then
                    // be stripped and the fullFileName can be used in its place (since it would also be stripped).
                    // Therefore, we can keep the resolved path check first but need to check for duplicates since
                    // the last location could be a full path to a library like $/library/test.iam and the resolved
                    // path could be $/library/test.iam as well.
                    if ((rfcEntry.ResolvedPath != null) && (!rfcBackCopy.ContainsKey(rfcEntry.ResolvedPath.ToLower())))
                        rfcBackCopy.Add(rfcEntry.ResolvedPath.ToLower(), rfcEntry);
                    else if ((rfcEntry.FullFileName != null) && (!rfcBackCopy.ContainsKey(rfcEntry.FullFileName.ToLower())))
                        rfcBackCopy.Add(rfcEntry.FullFileName.ToLower(), rfcEntry);
                }
            }
            return rfcBackCopy;
        }

        public class Result
        {
            public Result(bool success, string message)
            {
                Success = success;
                Message = message;
            }

            public bool Success { get; private set; }

            public string Message { get; private set; }
        }

        private class ReferenceInfo
        {
            private string[] m_indices;
            private string[] m_currentPaths;

            private String[] ConvertIntIndicesToStringIndices(Int32[] intIndices, String prefix)
            {
                string[] stringIndices = new String[intIndices.Length];
                for (int i = 0; i < intIndices.Length; i++)
                {
                    stringIndices[i] = prefix + intIndices[i].ToString();
                }
                return stringIndices;
            }

            /// <summary>
            /// Builds parallel arrays of redirection index strings and current paths, normal
            /// references first and foreign references after, for lookup by full file name.
            /// </summary>
            public ReferenceInfo(global::Inventor.ApprenticeServerComponentClass serverCompClass, global::Inventor.ApprenticeServerDocument apprenticeServerDocument)
            {
                global::Inventor.ApprenticeServerDocuments referenceAllDescriptors = apprenticeServerDocument.AllReferencedFiles;

                string logicalName = string.Empty;
                string lastSavedLocation = string.Empty;
                object comInternalIndices;
                object comOriginalPaths;
                object comCurrentPaths;

                bool skipNonReferencedFiles = true;

                apprenticeServerDocument._GetReferenceInfo(out logicalName, out lastSavedLocation,
                    out comInternalIndices, out comOriginalPaths, out comCurrentPaths, skipNonReferencedFiles);

                // Inventor does not always set the CurrentPath. Assign and Instance shortcut in a drawing can cause this. Fill the current path with the original path in this case
                string[] currentPath = comCurrentPaths as string[];
                string[] originalPath = comOriginalPaths as string[];
                // Current paths are matched against file names later, so an empty slot would never
                // match; copying the original path in keeps every index findable.
                for (int i = 0; i < currentPath.GetLength(0); i++)
                {
                    if (string.IsNullOrEmpty(currentPath[i]))
                        currentPath[i] = originalPath[i];
                }

                // Check if we can look for Foreign:ID refs
                if (serverCompClass.SoftwareVersion.Major >= 13)
                {
                    object comForeignFileIndices;
                    object comForeignFilePaths;
                    apprenticeServerDocument._GetForeignFileReferenceInfo(out comForeignFileIndices, out comForeignFilePaths);
                    int[] normalFilesIndices = comInternalIndices as int[];
                    int[] foreignFilesIndices = comForeignFileIndices as int[];
                    string[] foreignFilesPaths = comForeignFilePaths as string[];

                    // Check if there are any foreign files
                    if (foreignFilesIndices.GetLength(0) == 0)
                    {
                        // Just fill temp arrays with the normal refs
                        m_indices = ConvertIntIndicesToStringIndices(normalFilesIndices, string.Empty);
                        m_currentPaths = currentPath;
                    }
                    else
                    {
                        // We have both normal and foreign references. Fill out the require temp arrays with the values
                        int numElements = normalFilesIndices.GetLength(0) + foreignFilesIndices.GetLength(0);
                        string[] tmpIndices = new string[numElements];
                        string[] tmpCurrentPaths = new string[numElements];
                        int i;
                        for (i = 0; i < normalFilesIndices.GetLength(0); i++)
                        {
                            tmpIndices[i] = normalFilesIndices[i].ToString();
                            tmpCurrentPaths[i] = currentPath[i];
                        }
                        for (int j = 0; j < foreignFilesIndices.GetLength(0); j++)
                        {
                            tmpIndices[i + j] = ApprenticeUtils.ForeignReferenceIdPrefix + foreignFilesIndices[j].ToString();
                            tmpCurrentPaths[i + j] = foreignFilesPaths[j];
                        }
                        m_indices = tmpIndices;
                        m_currentPaths = tmpCurrentPaths;
                    }
                }
                else
                {
                    // Fallback to our 'crude' way of accessing OLE rfs
                    global::Inventor.ReferencedOLEFileDescriptors oleFileDescriptors = apprenticeServerDocument.ReferencedOLEFileDescriptors;
                    int[] normalFilesIndices = comInternalIndices as int[];
                    if (oleFileDescriptors.Count == 0)
                    {
                        // Just fill temp arrays with the normal refs
                        m_indices = ConvertIntIndicesToStringIndices(normalFilesIndices, string.Empty);
                        m_currentPaths = currentPath;
                    }
                    else
                    {
                        // We have both normal and foreign references. Fill out the require temp arrays with the values
                        int numElements = normalFilesIndices.GetLength(0) + oleFileDescriptors.Count;
                        string[] tmpIndices = new string[numElements];
                        string[] tmpCurrentPaths = new string[numElements];

                        int i;
                        for (i = 0; i < normalFilesIndices.GetLength(0); i++)
                        {
                            tmpIndices[i] = normalFilesIndices[i].ToString();
                            tmpCurrentPaths[i] = currentPath[i];
                        }

                        // add the foreign file data to the struct
                        for (int j = 0; j < oleFileDescriptors.Count; j++)
                        {
                            string logicalName1 = oleFileDescriptors[j + 1].LogicalName;
                            int retVal = -1;
                            if ((logicalName1 != null) && (logicalName1 != string.Empty))
                                retVal = Convert.ToInt32(logicalName1.Substring(0, logicalName1.IndexOf(':', 0)));
                            tmpIndices[i + j] = ApprenticeUtils.ForeignReferenceIdPrefix + retVal.ToString();
                            tmpCurrentPaths[i + j] = oleFileDescriptors[j + 1].FullFileName;
                        }

                        m_indices = tmpIndices;
                        m_currentPaths = tmpCurrentPaths;
                    }
                }

                // release the catalog
                if (referenceAllDescriptors != null)
                {
                    Marshal.ReleaseComObject(referenceAllDescriptors);
                    referenceAllDescriptors = null;
                }
            }

            // after this instance is built, call this function with a value of the full file name
            //  for the file in question to get the redirection Index
            public String RedirectionIndexFromFullFileName(String fullFileName)
            {
                // The match is case-insensitive and the first match wins; a name with no match
                // gives an empty string.
                for (int i = 0; i < m_indices.GetLength(0); i++)
                {
                    if (string.Compare(fullFileName, m_currentPaths[i] , true) == 0)
                        return m_indices[i];
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Builds the reference cache for the open document from its file descriptors and the
        /// redirection indices reported by the server. A document must be open, because Doc is used
        /// with no null check.
        /// </summary>
        private void FillCachedRefFiles()
        {
            m_rfCache = new Dictionary<string, ReferenceFileCacheEntry>();
            ReferenceInfo refInfo = new ReferenceInfo(Server, Doc);

            string logicalName_ = string.Empty;
            string lastSavedLocation_ = string.Empty;
            object originalPaths;
            object currentPaths;
            object redirectionIndices;

            bool skipNonReferencedFiles = true;

            Doc._GetReferenceInfo(out logicalName_, out lastSavedLocation_, out redirectionIndices,
                out originalPaths, out currentPaths, skipNonReferencedFiles);

            System.Collections.IEnumerable descriptors = InventorVersion > 10
                ? (System.Collections.IEnumerable)Doc.File.ReferencedFileDescriptors
                : (System.Collections.IEnumerable)Doc.ReferencedFileDescriptors;
            foreach (object rfd in descriptors)
            {
                Boolean databaseRedirection;
                String lastLocation;
                String ResolvedPath = null;
                String originalLibraryName = null;
                String originalLibraryPath = null;

                if (InventorVersion > 10)
                {
                    global::Inventor.FileDescriptor fileDesc = rfd as global::Inventor.FileDescriptor;
                    // OLE and in-situ OLE content go into the document redirections list; every
                    // other reference type is a database redirection.
                    databaseRedirection =
                      ((fileDesc.ReferencedFileType == global::Inventor.ReferencedFileTypeEnum.kOLEContentReferencedFileType) ||
                       (fileDesc.ReferencedFileType == global::Inventor.ReferencedFileTypeEnum.kInSituOLEContentReferencedFileType))
                           ? false : true;

                    lastLocation = fileDesc.FullFileName;
                    try
                    {
                        // Resolving can throw for some references; the path then stays null and
                        // the entry falls back to its full file name when the cache is copied out.
                        ResolvedPath = fileDesc.ResolvedFullFileName;
                    }
                    catch (COMException)
                    {}
                    
                    // LibraryName is only read on version 12 or later, so on older servers the
                    // original library name and path stay null.
                    if (InventorVersion >= 12)
                        originalLibraryName = fileDesc.LibraryName;
                    
                    if ((originalLibraryName != null) && (originalLibraryName != String.Empty))
                    {
                        int numLibs = 0;
                        String[] libNamesArray = new String[0];
                        String[] libPathsArray = new String[0];
                        Libraries(out numLibs, ref libNamesArray, ref libPathsArray);

                        for (int i = 0; i < numLibs; i++)
                        {
                            String libName = libNamesArray[i];
                            String libPath = libPathsArray[i];
                            if (string.Compare(libName, originalLibraryName, true) == 0)
                            {
                                originalLibraryPath = libPath;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    global::Inventor.ReferencedFileDescriptor refFileDesc = rfd as global::Inventor.ReferencedFileDescriptor;
                    // Older servers expose ReferencedFileDescriptor instead of FileDescriptor, and
                    // only foreign model documents count as document redirections there.
                    databaseRedirection = (refFileDesc.DocumentType == global::Inventor.DocumentTypeEnum.kForeignModelDocumentObject) ? false : true;
                    lastLocation = refFileDesc.FullFileName;
                }

                String[] originalPathArray = originalPaths as String[];
                String[] currentPathArray = currentPaths as String[];
                String origPath = lastLocation;

                // Maps the descriptor's last location back to the path it was saved with; when no
                // current path matches, the last location itself stands as the original path.
                for (int loop = 0; loop < currentPathArray.GetLength(0); loop++)
                {
                    if (string.Compare(currentPathArray[loop], lastLocation,true) == 0)
                    {
                        origPath = originalPathArray[loop];
                        break;
                    }
                }

                String redirIndex = refInfo.RedirectionIndexFromFullFileName(lastLocation);
                int redirectionIndex = -1;
                // A value that does not parse as an integer leaves the index at -1 instead of
                // failing the whole cache fill, and -1 is what SetCacheReferencedFileName treats
                // as "no index yet".
                try
                {
                    if (!string.IsNullOrEmpty(redirIndex))
                    {
                        // Foreign references carry the shared prefix ahead of their number, so it
                        // is stripped before parsing; "Foreign:7" gives 7 and a plain "12" gives
                        // 12.
                        if (redirIndex.StartsWith(ApprenticeUtils.ForeignReferenceIdPrefix))
                        {
                            redirectionIndex = Convert.ToInt32(redirIndex.Substring(ApprenticeUtils.ForeignReferenceIdPrefix.Length));
                        } else
                        {
                            redirectionIndex = Convert.ToInt32(redirIndex);
                        }
                    }
                }
                catch {}

                ReferenceFileCacheEntry refCacheEntry = new ReferenceFileCacheEntry(lastLocation, databaseRedirection, redirIndex, redirectionIndex, originalLibraryName, originalLibraryPath, origPath.ToLower(), ResolvedPath);
                // The cache is keyed by the lower-cased original path, so two descriptors with the
                // same original path collapse to one entry and the later one wins.
                m_rfCache[origPath.ToLower()] = refCacheEntry;
            }
        }

        // This function sets newName in the RefFileCache for the given RefFileEntry.
        // Yes, there is a bit confused naming going on here. A RefFileCacheEntry within the RefFileCache might have a NewFullFileName property.
        // This is not a new name the user wants a reference to become however, it's rather an indication that this entry has an entry in the IPJ's redirection XML with a NewLoc.RelativePath, which will be updated
        // during the next save of the document. This function does not change anything in the IPJ XML.
        public void SetCacheReferencedFileName(ReferenceFileCacheEntry refCacheEntry, String newName)
        {
            List<ReferenceFileCacheEntry> refEntries = new List<ReferenceFileCacheEntry>(1);
            refEntries.Add(refCacheEntry);
            SetCacheReferencedFileName(refEntries, newName);
        }

        // This function sets newName in the RefFileCache for the given RefFileEntries.
        // Yes, there's confusing naming going on here. A RefFileCacheEntry within the RefFileCache might have a NewFullFileName property.
        // This is not a new name the user wants a reference to become however, it's rather an indication that this entry has an entry in the IPJ's redirection XML with a NewLoc.RelativePath, which will be updated
        // during the next save of the document. This function does not change anything in the IPJ XML.
        // This version of the function takes a List of entries
        public void SetCacheReferencedFileName(List<ReferenceFileCacheEntry> oldRefEntries, String newName)
        {
            if (m_rfCache == null)
                FillCachedRefFiles();

            // We fetch the first cache entry that matches the last known location of any oldRefEntries. We should really only be able to supply one entry at a time anyway.
            ReferenceFileCacheEntry refCacheEntry = null;
            foreach (ReferenceFileCacheEntry refCacheEntryArg in oldRefEntries)
            {
                // The cache is keyed by lower-cased original path, so LastLocation only finds an
                // entry if it is given in that form.
                if (m_rfCache.ContainsKey(refCacheEntryArg.LastLocation))
                {
                    refCacheEntry = m_rfCache[refCacheEntryArg.LastLocation];
                    break;
                }
            }

            if (refCacheEntry == null) // if it's not in the cache, we can't change it
                return;

            refCacheEntry.NewFullFileName = newName;
            // An entry that had no index from the server takes the index of the first argument
            // entry.
            if (refCacheEntry.RedirectionIndex == -1)
                refCacheEntry.RedirectionIndex = oldRefEntries[0].RedirectionIndex;

            // see if it matches library name. for IV 10 and prior, this is never true since a target library is needed for a rename operation
            // since we're affecting the results of a rename, we need to make sure the IPJ file is correct (since this could have been
            // initialized based on a workspace and not an IPJ
            int numLibs = 0;
            String[] libNamesArray = new String[0];
            String[] libPathsArray = new String[0];
            Libraries(out numLibs, ref libNamesArray, ref libPathsArray);

            for (int i = 0; i < numLibs; i++)
            {
                String libName = libNamesArray[i];
                String libPath = libPathsArray[i];

                // A library matches only when the new name sits below its folder, with a separator
                // right after the library path; "C:\Lib\a.ipt" matches "C:\Lib", but
                // "C:\Library\a.ipt" does not.
                if (!String.IsNullOrEmpty(libPath) && newName.StartsWith(libPath, StringComparison.CurrentCultureIgnoreCase) &&
                    (newName.Length > libPath.Length) && (newName[libPath.Length] == Path.DirectorySeparatorChar))
                {
                    refCacheEntry.NewLibraryName = libName;
                    refCacheEntry.NewLibraryPath = libPath;
                    break;
                }
            }
        }

        public global::Inventor.MultiUserModeEnum MultiUserMode
        {
            get
            {
                return Server.MultiUserMode;
            }
            set
            {
                Server.MultiUserMode = value;
            }
        }

        public String RedirectionInfo
        {
            get
            {
                if (m_openDoc == null)
                    return String.Empty;
                string retVal = m_openDoc.RedirectionInfo;
                if (retVal == null)
                    return String.Empty;
                return retVal;
            }
            set
            {
                String currentValue = value;
                if (currentValue == null)
                    currentValue = String.Empty;

                if (m_openDoc == null)
                    return;
                // The same value is assigned twice on purpose; the second assignment must stay.
                m_openDoc.RedirectionInfo = currentValue;
                m_openDoc.RedirectionInfo = currentValue;
            }
        }

        public long InventorVersion
        {
            get
            {
                return Server.SoftwareVersion.Major;
            }
        }

        public void Dispose()
        {
            ReleaseServer();
        }
    }
}
