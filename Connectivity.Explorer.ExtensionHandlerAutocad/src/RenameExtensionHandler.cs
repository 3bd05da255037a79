/*
 * Handles renames of AutoCAD drawings and ACE projects. GetDependents builds the operation-node
 * tree for a file, re-adds ACE configuration dependents for projects, refuses other kinds of
 * parents, and sets default operation types. AcquireRename records each requested rename and the
 * reference fixes it needs into an AutocadRenameCache. DoRename runs that cache and then discards
 * it. The cache field is created lazily by GetDependents or AcquireRename and is shared between
 * them and DoRename. GetRenameFileRestriction opens a candidate file to decide whether a rename is
 * allowed.
 */
using System;
using System.Collections.Generic;
using Connectivity.Explorer;
using System.IO;
using Connectivity.Explorer.Document;
using Connectivity.Services.Document;
using Connectivity.Request.Document.Currency;
using Autodesk.Connectivity.WebServices;
using GetFileVersionDependentsHelper = Connectivity.Explorer.Document.GetFileVersionDependentsHelper;
using FileClassification = Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification;
namespace Connectivity.Explorer.ExtensionHandlerAutocad
{
    /// <summary>
    /// Builds its message from the file names without paths, and ends each message with CRLF so
    /// several results can be joined into lines.
    /// </summary>
    class AutocadRenameFileResult : RenameResult
    {
        public AutocadRenameFileResult(string oldName, string newName, bool success)
            : base (oldName, newName, success)
        {
        }

        public override string Message
        {
            get
            {
                if (this.Success)
                    return string.Format(Strings.renameRenamed, StripOffPath(OldFileName), StripOffPath(NewFileName)) + "\r\n";
                else
                    return string.Format(Strings.renameRenameError, StripOffPath(OldFileName), StripOffPath(NewFileName)) + "\r\n";
            }
        }

    }



    public class RenameExtensionHandler : IRenameExtensionHandler
    {
        /// <summary>
        /// Null until the first node is added; DoRename resets it, so each rename batch starts with
        /// a fresh cache.
        /// </summary>
        private AutocadRenameCache m_renameCache = null;

        public RenameExtensionHandler()
        {
        }

        /// <summary>
        /// Returns true when the parent lists this exact child node among its dependencies with
        /// ManualAdd set. Nodes are compared by reference.
        /// </summary>
        private bool IsManualAttachment(PluginOperationNode parent, PluginOperationNode child)
        {
            foreach (Connectivity.Explorer.Document.PluginVersionDependency pvd in parent.ChildDependencies)
            {
                if (pvd.OperationNode == child)
                {
                    if (pvd.ManualAdd == true)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Marks the first unprocessed node for the file with the new name, keeping the renamed
        /// file in its current folder. For example, LocalPath C:\W\a.dwg with newName b.dwg gives
        /// C:\W\b.dwg. Every other node that is neither auto-published nor a manual attachment gets
        /// a reference replacement. A plain rename is recorded only when no such node exists.
        /// </summary>
        public void AcquireRename(Connectivity.Services.Document.File childFile, string newName, bool updatePartNumber, List<PluginOperationNode> opNodes)
        {
            if (m_renameCache == null)
                m_renameCache = new AutocadRenameCache();

            Connectivity.Explorer.Document.PluginOperationNode rootNode = null;
            foreach (Connectivity.Explorer.Document.PluginOperationNode opNode in opNodes)
            {
                if (!opNode.Processed && opNode.FileVersion.File.Id == childFile.Id)
                {
                    opNode.NewFileName = newName;
                    rootNode = opNode;
                    break;
                }
            }

            FileInfo fi = new FileInfo(rootNode.LocalPath);
            string newFullName = fi.DirectoryName + System.IO.Path.DirectorySeparatorChar + newName;

            // if no dependents, add node as a rename operation
            bool handled = false;
            foreach (Connectivity.Explorer.Document.PluginOperationNode depAdd in opNodes)
            {
                // Compares paths case-insensitively by lowering both, so the renamed node itself
                // is skipped.
                if (depAdd.LocalPath.ToLower() == rootNode.LocalPath.ToLower())
                {
                    continue;
                }

                if (depAdd.IsAutoPublishingDocumentation() || IsManualAttachment(depAdd, rootNode))
                {
                    continue;
                }

                m_renameCache.AddReferenceReplace(rootNode.LocalPath, newFullName, depAdd);
                handled = true;
            }

            if (!handled)
            {
                m_renameCache.AddRename(rootNode.LocalPath, newFullName);
            }

            // if this is a drawing project, grab config files and use as a rename
            if (FixReferenceUtils.IsAceProjectFile(rootNode.FileVersion.Name))
            {
                // For a project, each configuration child is also queued as a reference
                // replacement. It is then renamed by swapping the project's base name in its file
                // name; for example, renaming Plant.wdp to Site.wdp gives prefixes "Plant" and
                // "Site".
                foreach (Connectivity.Explorer.Document.PluginVersionDependency depChildren in rootNode.ChildDependencies)
                {
                    if (FixReferenceUtils.IsAceConfigFile(depChildren.OperationNode.FileVersion.Name))
                    {
                        m_renameCache.AddReferenceReplace(rootNode.LocalPath, newFullName, depChildren.OperationNode);

                        // update the config name so it matches the replacement name of the parent file name
                        string oldPrefix = Path.GetFileNameWithoutExtension(rootNode.FileVersion.Name);
                        string newPrefix = Path.GetFileNameWithoutExtension(newFullName);
                        depChildren.OperationNode.NewFileName =
                            Connectivity.Common.FileSystemRequest.ReplaceString(depChildren.OperationNode.FileVersion.Name, oldPrefix, newPrefix);
                    }
                }
            }
        }

        /// <summary>
        /// mapProjectNodeUsed is always returned empty. Without a cache, renameResults is null and
        /// the method returns false. Otherwise the result is PerformRename's error flag.
        /// </summary>
        public bool DoRename(IProgressNotifier progressNotifier, out List<RenameResult> renameResults, out Dictionary<string, string> mapProjectNodeUsed)
        {
            mapProjectNodeUsed = new Dictionary<string, string>();

            if (m_renameCache == null)
            {
                renameResults = null;
                return false;
            }
            bool foundError = m_renameCache.PerformRename(progressNotifier, out renameResults);
            // The cache is cleared even when errors were found, so a retry must acquire its
            // renames again.
            m_renameCache = null;
            return foundError;
        }

        public bool PostProcess(IProgressNotifier progressNotifier, out List<RenameResult> renameResults)
        {
            // not implemented
            renameResults = new List<RenameResult>();
            return false;
        }

        public List<PluginOperationNode> GetDependents(FileVersion fileVersion, bool includeDwf, ref GetFileVersionDependentsHelper fvdh)
        {
            List<PluginOperationNode> removedDependentOpNodes;
            List<PluginOperationNode> removedExtraParents;
            List<PluginOperationNode> addedOpNodes = RenameExtHandler.GetDependentOperationNodes(fileVersion, includeDwf, this.FilterParent, ref fvdh, out removedDependentOpNodes, out removedExtraParents);

            //Check if removed parent is an ACE project, because of currency issues we have to make sure we capture
            //files marked as 'Download at use' that are part of the propject. If we are unable to do this, then we will
            //not rename the file because of incomplete dependencies.
            if (FixReferenceUtils.IsAceProjectFile(fileVersion.Name))
            {
                // For a project this takes the first removed extra parent, or null when there
                // is none.
                PluginOperationNode projectParent = removedExtraParents.Count > 0 ? removedExtraParents[0] : null;

                //Handle dependants that were removed from the tree such as aepx files etc
                foreach (PluginOperationNode removedDependant in removedDependentOpNodes)
                {
                    // For projects, removed dependents that are neither drawings nor projects are
                    // added back into the tree and registered as configuration files in the cache.
                    // They are marked OnlyCopyName so they are renamed as files in their own
                    // right.
                    if (!FixReferenceUtils.IsDwgFile(removedDependant.FileVersion.Name) &&
                        !FixReferenceUtils.IsAceProjectFile(removedDependant.FileVersion.Name))
                    {
                        addedOpNodes.Add(removedDependant);

                        if (m_renameCache == null)
                            m_renameCache = new AutocadRenameCache();

                        m_renameCache.AddConfigFiles(removedDependant);

                        //We don't want any children for as we want to add it onto the rename cache as the source file being renamed
                        //and to do this we do not want it to interfere with the current dependency tree.
                        removedDependant.CopyNameType = PluginOperationNode.GenCopyFileName.OnlyCopyName;
                    }
                }
            }
            else
            {
                // The .aepx children are collected first and appended after the loop, because
                // adding to addedOpNodes while enumerating it would throw
                // InvalidOperationException.
                List<PluginOperationNode> aepxChildDependencyList = new List<PluginOperationNode>();
                foreach (PluginOperationNode operNode in addedOpNodes)
                {
                    if(FixReferenceUtils.IsAceProjectFile(operNode.FileVersion.Name))
                    {
                        foreach (Connectivity.Explorer.Document.PluginVersionDependency aepxChildDependency in operNode.ChildDependencies)
                        {
                            // The extension is taken from the file version's string form and
                            // compared case-sensitively.
                            if (Path.GetExtension(aepxChildDependency.OperationNode.FileVersion.ToString()) == ".aepx")
                            {
                                aepxChildDependencyList.Add(aepxChildDependency.OperationNode);
                            }
                        }
                    }
                    // handle dependents of the project manager file (xrefs, dwf) that must be added as manual
                    if (operNode.FileVersion.File.MasterId != fileVersion.File.MasterId &&
                        !FixReferenceUtils.IsDwgFile(operNode.FileVersion.Name)  &&
                        !FixReferenceUtils.IsDgnFile(operNode.FileVersion.Name)  &&
                        !FixReferenceUtils.IsAceProjectFile(operNode.FileVersion.Name) &&
                        operNode.FileVersion.FileClass != FileClassification.DesignVisualization)
                    {
                        string msg = string.Format(Strings.renameFileParentRestriction, operNode.FileVersion.Name);
                        throw new Exception(msg);
                    }
                }
                if(aepxChildDependencyList.Count > 0)
                {
                    addedOpNodes.AddRange(aepxChildDependencyList);
                }
            }

            // Virtual paths are resolved before default operation types are applied.
            fvdh.GetVirtualPaths(addedOpNodes);

            // set tree defaults
            SetDefaultOpTypes(addedOpNodes);

            return addedOpNodes;

        }

        public List<PluginOperationNode> GetAdditionalDependents(PluginOperationNode parentOpNode)
        {
            // no new dependents created in dwg rename
            return new List<PluginOperationNode>();
        }

        public void OnRenameSucceeded(ref List<RenameResult> renameResults)
        {
            //no-op
        }

        /// <summary>
        /// Applies the file-level rule to the two nodes' file version names.
        /// </summary>
        public bool IsFixableDependent(PluginOperationNode parent, PluginOperationNode child)
        {
            return FixReferenceUtils.IsFixableDependent(parent.FileVersion.Name, child.FileVersion.Name);
        }

        /// <summary>
        /// Passed to GetDependentOperationNodes as the parent filter; it matches only dependencies
        /// whose parent is a .wdp project.
        /// </summary>
        public bool FilterParent(FileVersion.Dependency fvd)
        {
            if (FixReferenceUtils.IsAceProjectFile(fvd.Parent.Name))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A null result means the rename is allowed. Projects are allowed without opening the
        /// file, and configuration files are always refused. Any other file is opened with
        /// FileShare.ReadWrite; an exception while opening returns its message, and an unsupported
        /// version returns the old-version message.
        /// </summary>
        public string GetRenameFileRestriction(string fullFileName)
        {
            string msg = null;

            if (FixReferenceUtils.IsAceProjectFile(fullFileName))
                return msg;

            if (FixReferenceUtils.IsAceConfigFile(fullFileName))
                return String.Format(Strings.renameFileIsAcadEConfig, Path.GetFileName(fullFileName));

            // Cadfile check
            DwgDatabase cadFile = null;
            int retErr = 0;
            try
            {
                cadFile = new DwgDatabase(fullFileName, FileShare.ReadWrite, out retErr);
            }
            catch (System.Exception e)
            {
                return e.Message;
            }

            // maintain previous errors/exceptions/msgs
            if (retErr == 1203)
            {
                return Strings.renameFileIsProtectedByPassword;
            }

            // test version(s) supported
            bool isSupported = cadFile.IsSupportedFileVersion();
            if (isSupported == false)
            {
                cadFile.Close();
                return Strings.renameACADOldVersion;
            }

            cadFile.Close();

            return msg;
        }

        /// <summary>
        /// Prechecks apply only to drawings and ACE configuration files; projects and DGN files are
        /// not prechecked.
        /// </summary>
        public bool IsPrecheckRequired(FileVersion fileVersion)
        {
            if (FixReferenceUtils.IsDwgFile(fileVersion.Name) || FixReferenceUtils.IsAceConfigFile(fileVersion.Name))
            {
                return true;
            }
            return false;
        }

        public bool SupportsPartNumber(string fileName)
        {
            return false;
        }

        public bool IsProjectFile(string fileName)
        {
            return false;
        }

        /// <summary>
        /// Expects a non-empty list whose first node is the renamed root; the root is set to
        /// Unchanged. Every other node not already Unchanged becomes Unchanged if it is a project's
        /// configuration file or the root's associated DWF (matched by master id). All remaining
        /// nodes become Link.
        /// </summary>
        private void SetDefaultOpTypes(List<PluginOperationNode> dependents)
        {
            // unchecked on root node
            PluginOperationNode masterRoot = dependents[0];
            masterRoot.OperationType = PluginOperationNode.FileOperationType.Unchanged;

            bool isAceProjectFile = FixReferenceUtils.IsAceProjectFile(masterRoot.FileVersion.Name);
            FileVersion associatedDWFFileVersion = RequestWrapper.GetAssociatedDWFFileVersionRequestWrapper(masterRoot.FileVersion);

            for (int j = 1; j < dependents.Count; ++j)
            {
                PluginOperationNode node = dependents[j];
                if (node.OperationType != PluginOperationNode.FileOperationType.Unchanged)
                {
                    if (isAceProjectFile && FixReferenceUtils.IsAceConfigFile(node.FileVersion.Name))
                    {
                        node.OperationType = PluginOperationNode.FileOperationType.Unchanged;
                    }
                    else if (associatedDWFFileVersion != null && associatedDWFFileVersion.MasterId == node.FileVersion.MasterId)
                    {
                        node.OperationType = PluginOperationNode.FileOperationType.Unchanged;
                    }
                    else
                    {
                        node.OperationType = PluginOperationNode.FileOperationType.Link;
                    }
                }
            }

        }

    }
}
