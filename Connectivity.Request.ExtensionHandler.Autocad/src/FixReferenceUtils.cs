/*
 * Classifies files by extension for an AutoCAD copy workflow and rewrites the references that
 * copied parents hold to their children. SetupReferenceReplacements runs first. It walks the
 * operation nodes, removes delete operations from the list, and fills a shared map from each
 * parent's destination path to its AutoCAD-linked child dependencies. UpdateAllProjectReferences
 * then reads that map for .wdp project files through AceCDProject. UpdateAllReferences reads it
 * for DWG, DWS and DGN parents: it opens each drawing with DwgDatabase, repairs or removes its
 * xref paths, and saves only when something changed. Both update passes add per-file results to a
 * caller-supplied status list and return true when they see a cancellation request.
 */
using System;
using System.IO;
using Autodesk.Connectivity.WebServices;
using System.Collections.Generic;
using Connectivity.Request.Common;
using Connectivity.Request.Document;
using AceCopyDesign;
using Connectivity.Request.Vault;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Common.Internal;
using Connectivity.Request.Common.Internal.Utils;
using DWGDBXEngineWrapper;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.ExtensionHandler.Autocad.Internal;
using Connectivity.Request.ExtensionHandler.Inventor.Internal;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.ExtensionHandler.Autocad.Internal
{
    /// <summary>
    /// Holds one request context and one FileUtils built from it. Every instance predicate routes
    /// its extension check through that FileUtils, so an instance must be built with a context
    /// before any classification call.
    /// </summary>
    internal class FixReferenceUtils
    {
        /// <summary>
        /// Used for the IsAutoPublishingDocumentation checks in UpdateAllReferences. The update
        /// methods also take a context parameter, which they use only to build FolderUtils.
        /// </summary>
        private RequestContext m_rContext;
        /// <summary>
        /// Shared helper for every HasExtension test here; it is also passed into
        /// DwgDatabase.NewRepairRelativePaths during repairs.
        /// </summary>
        private FileUtils m_fileUtils; 
		/// <summary>
		/// The one non-empty link type that FilterChildrenOnACADLink keeps. It is matched with ==,
		/// so the case must agree exactly.
		/// </summary>
		public const string ACAD_LINK_TYPE = "AutoCAD";
        public const string SYNERGY_INVENTOR_REFID_PREFIX = "SYN_INV:";
        /// <summary>
        /// The FileUtils is built from the same context, so both fields always refer to one
        /// request.
        /// </summary>
        public FixReferenceUtils(RequestContext reqContext)
        {
            m_rContext = reqContext;
            m_fileUtils = new FileUtils(reqContext);
        }

        /// <summary>
        /// Extensions recognised by IsAceConfigFile. The .wdp project extension is not in this list
        /// and is tested separately by IsAceProjectFile.
        /// </summary>
        private static readonly string[] aceConfigFileExtensions = new string[]
        {
            ".wdt",
            ".wdl",
            ".wdd",
            ".wdw",
            ".loc",
            ".mst",
            ".inst",
            ".wdr",
            ".wdx",
            ".wdi",
            ".wdf",
            ".mdb",
            ".wdn",
            ".wda",
            ".aepx"

        };

        /// <summary>
        /// .dws is grouped with .dwg. IsDwgFile, and every path that relies on it, therefore treats
        /// drawing standards files as drawings: reference repair, the fixable-dependent rule and
        /// project child selection.
        /// </summary>
        private static readonly string[] DwgFileExtensions = new string[]
        {
            ".dwg", ".dws"
        };

        /// <summary>
        /// Child extensions that IsFixableDependent rejects under a DWG parent, unless the child is
        /// itself a DWG.
        /// </summary>
        private static readonly string[] nonFixableDependentExtensions = new string[]
        {
            ".ipt", ".iam", ".xls", ".xlsx"
        };

        /// <summary>
        /// This list and the four after it each back one Is...File predicate and are not read
        /// anywhere else in this class.
        /// </summary>
        private static readonly string[] civil3DFileExtensions = new string[]
        {
            ".stm", ".spf", ".sol", ".rof", ".rff", ".ppo", ".duh", ".dpo", ".bck", ".dat"
        };

        private static readonly string[] architectureFileExtensions = new string[]
        {
            ".ppl", ".cbl", ".apj"
        };

        private static readonly string[] map3DFileExtensions = new string[]
        {
            ".sdf", ".idm"
        };

        private static readonly string[] MEPFileExtensions = new string[]
        {
            ".epd", ".apc"
        };
        
        private static readonly string[] pointCloudFileExtensions = new string[]
        {
            ".rcs", ".rcp"
        };
        
        /// <summary>
        /// True only for the .wdp extension. SetupReferenceReplacements uses it to keep a project's
        /// dependency list, and UpdateAllProjectReferences repeats the same .wdp test on map keys.
        /// </summary>
        public bool IsAceProjectFile(string fileName)
        {
            if (m_fileUtils.HasExtension(fileName, ".wdp"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Matches any of the configuration extensions listed above; .wdp itself returns false
        /// here.
        /// </summary>
        public bool IsAceConfigFile(string fileName)
        {
            return m_fileUtils.HasExtension(fileName, aceConfigFileExtensions);
        }

        /// <summary>
        /// Treats both .dwg and .dws as drawings. This decides which parents UpdateAllReferences
        /// opens and which project children UpdateAllProjectReferences passes on.
        /// </summary>
        public bool IsDwgFile(string fileName)
        {
            if (m_fileUtils.HasExtension(fileName, DwgFileExtensions))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The extension check comes first, so a name ending in .dgn returns true without reaching
        /// the DwgDatabase check.
        /// </summary>
        public bool IsDgnFile(string fileName)
        {
            if (m_fileUtils.HasExtension(fileName, ".dgn"))
            {
                return true;
            }

            // Other names fall back to DwgDatabase.CheckForDgnFile, so a file without the .dgn
            // extension can still count as DGN when that check says so.
            return DwgDatabase.CheckForDgnFile(fileName);
        }

        /// <summary>
        /// Accepts .dwf and .dwfx. The extension array is built anew on each call.
        /// </summary>
        public bool IsDwfFile(string fileName)
        {
            if (m_fileUtils.HasExtension(fileName, new string[] { ".dwf", ".dwfx" }))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only a DWG parent with a non-DWG child of a listed extension is unfixable; every other
        /// pairing returns true.
        /// </summary>
        public bool IsFixableDependent(string parent, string child)
        {
            // Worked cases: parent a.dwg with child b.ipt gives false. a.dwg with b.dwg gives
            // true. a.dgn with b.ipt gives true, because .dgn is not in DwgFileExtensions. a.dwg
            // with b.pdf gives true, because .pdf is not listed.
            return (!IsDwgFile(parent) || IsDwgFile(child) || !m_fileUtils.HasExtension(child, nonFixableDependentExtensions));
        }

        public bool IsCivil3DFile(string fileName)
        {
            if (m_fileUtils.HasExtension(fileName, civil3DFileExtensions))
            {
                return true;
            }
            return false;
        }

        public bool IsArchitectureFile(string fileName)
        {
            if (m_fileUtils.HasExtension(fileName, architectureFileExtensions))
            {
                return true;
            }
            return false;
        }

        public bool IsMap3DFile(string fileName)
        {
            if (m_fileUtils.HasExtension(fileName, map3DFileExtensions))
            {
                return true;
            }
            return false;
        }

        public bool IsMEPFile(string fileName)
        {
            if (m_fileUtils.HasExtension(fileName, MEPFileExtensions))
            {
                return true;
            }
            return false;
        }
        
        public bool IsPointCloudFile(string fileName)
        {
            if (m_fileUtils.HasExtension(fileName, pointCloudFileExtensions))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Keeps only dependencies with no link type or the AutoCAD link type and returns them in a
        /// new list. A null input yields an empty list, never null, so callers can read Count
        /// directly.
        /// </summary>
        public static List<PluginVersionDependency> FilterChildrenOnACADLink(List<PluginVersionDependency> children)
        {
        	List<PluginVersionDependency> returnChildren = new List<PluginVersionDependency>();
        	if (children != null)
        	{
	        	foreach (PluginVersionDependency child in children)
	        	{
	        		// A null or empty LinkType counts as AutoCAD-linked. Any other value must
	        		// equal ACAD_LINK_TYPE exactly.
	        		if (string.IsNullOrEmpty(child.LinkType) || (child.LinkType == FixReferenceUtils.ACAD_LINK_TYPE))
		        	{
		        		returnChildren.Add(child);
		        	}
	        	}
        	}
        	return returnChildren;
        }

        /// <summary>
        /// Compile a list of files which will need to be processed when searching for references.
        /// </summary>
        /// <param name="opNodes">List of PluginOperationNodes, e.g. the main ops for this file.</param>
        /// <param name="copyResults">Status messages to be displayed if this method fails.</param>
        public bool SetupReferenceReplacements(IProgressNotifier iProgressNotifier, Dictionary<string, List<PluginVersionDependency>> oldRefMap, List<PluginOperationNode> opNodes, List<PluginStatus> copyResults)
        {
            // Set only when the notifier reports cancellation. Operations visited before the break
            // keep their map entries.
            bool cancel = false;
            // Deletes are collected here and removed after the loop, because removing from opNodes
            // while the foreach enumerates it would throw.
            List<PluginOperationNode> deleteList = new List<PluginOperationNode>();

            foreach (PluginOperationNode op in opNodes)
            {
                if (iProgressNotifier.CancellationPending)
                {
                    cancel = true;
                    break;
                }
                    
                // A delete operation never gets a map entry, even if it has child dependencies.
                if (op.OperationType == PluginOperationNode.FileOperationType.Delete)
                {
                    deleteList.Add(op);
                }
                else
                {
                    List<PluginVersionDependency> oldDependencies = op.ChildDependencies;

                    // Only AutoCAD-linked or untyped children count. A parent whose children all
                    // have other link types gets no entry at all.
                    oldDependencies = FilterChildrenOnACADLink(oldDependencies);

                    if (oldDependencies.Count > 0)
                    {
                        List<PluginVersionDependency> fileDependencies = new List<PluginVersionDependency>();
                        // Only DWG, DGN and .wdp parents keep their dependency list. Any other
                        // parent with AutoCAD-linked children is still mapped, but to an empty
                        // list, so the update passes find nothing to repair for it.
                        if (IsDwgFile(op.LocalPath) || IsDgnFile(op.LocalPath) || IsAceProjectFile(op.LocalPath))
                        {
                            fileDependencies = oldDependencies;
                        }
         
                        string newPath = string.Empty;
                        // Normalises the target folder so it ends in exactly one separator. An
                        // empty NewFilePath leaves newPath empty, and the key becomes just a file
                        // name.
                        if (op.NewFilePath.Length > 0)
                        {
                            if (op.NewFilePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                            {
                                newPath = op.NewFilePath;
                            }
                            else
                            {
                                newPath = op.NewFilePath + System.IO.Path.DirectorySeparatorChar.ToString();
                            }
                        }

                        string destinationPath;
                        // A new name takes precedence over the original name. Example: NewFilePath
                        // Out, an empty NewFileName and OriginalFileName a.dwg give Out, then the
                        // separator, then a.dwg.
                        if (op.NewFileName.Length > 0)
                        {
                            destinationPath = newPath + op.NewFileName;
                        }
                        else
                        {
                            destinationPath = newPath + op.OriginalFileName;
                        }

                        // Keyed by destination path; the update passes find the parent operation
                        // by comparing FullyQualifiedNewFile with this key. The indexer assignment
                        // means a later operation with the same destination replaces the earlier
                        // entry.
                        oldRefMap[destinationPath] = fileDependencies;
                    }
                }
            }

            // Delete is an atomic operation; no dependencies are ever returned for a delete operation.
            foreach (PluginOperationNode deleteOp in deleteList)
            {
                // Removes each collected delete, including those gathered before a cancellation
                // break.
                if (deleteOp != null)
                {
                    opNodes.Remove(deleteOp);
                }
            }

            // True means cancellation was seen, and the map may be only partly filled.
            return cancel;
        }

        /// <summary>
        /// For each .wdp key in the map, updates the project through AceCDProject.UpdateProject.
        /// The project itself goes first as an Add node, followed by its DWG children. Returns true
        /// on cancellation or at the first project the utility fails to update.
        /// </summary>
        public bool UpdateAllProjectReferences(RequestContext rContext, IProgressNotifier iProgressNotifier, Dictionary<string, List<PluginVersionDependency>> oldRefMap, List<PluginOperationNode> opNodes, List<PluginStatus> copyResults)
        {
            bool cancel = false;
            AceCDProject copyUtility = new AceCDProject();

            foreach (KeyValuePair<string, List<PluginVersionDependency>> item in oldRefMap)
            {
                if (iProgressNotifier.CancellationPending)
                {
                    cancel = true;
                    break;
                }

                // Progress advances once per map entry, including entries that are not projects
                // and are skipped below.
                iProgressNotifier.IncrementProgress();

                string key = item.Key;
                List<PluginVersionDependency> value = item.Value;
                // Only .wdp keys are handled here; drawing keys in the same map are left to
                // UpdateAllReferences.
                if (m_fileUtils.HasExtension(key, ".wdp"))
                {
                    PluginOperationNode parentOp = null;
                    // Finds the project's own operation by an exact, case-sensitive comparison of
                    // FullyQualifiedNewFile with the key. UpdateAllReferences does the same match
                    // ignoring case.
                    foreach (PluginOperationNode searchOp in opNodes)
                    {
                        if (searchOp.FullyQualifiedNewFile == key)
                        {
                            parentOp = searchOp;
                            break;
                        }
                    }

                    List<AceOperationNode> aceOpsList = new List<AceOperationNode>();
                    // The project node is built from parentOp, so every .wdp key needs a matching
                    // operation in opNodes.
                    AceOperationNode mainParent = new AceOperationNode(parentOp.LocalPath, parentOp.NewFileName, parentOp.NewFilePath, AceOperationNode.FileOperationType.Add);
                    aceOpsList.Add(mainParent);
                    foreach (PluginVersionDependency depOp in value)
                    {
                        PluginOperationNode childOp = depOp.OperationNode;
                        FolderUtils folderUtils = new FolderUtils(rContext);
                        string msg = string.Format(Resource.copyUpdateReferencesLabel, childOp.NewFileName);
                        // A status line naming the child is shown for every dependency, even those
                        // that are not passed to the project update.
                        iProgressNotifier.Status = folderUtils.FormatUserReadablePath(msg, Path.DirectorySeparatorChar);
                    
                        // Only DWG children are forwarded: an Update becomes an Add node and a
                        // Delete becomes a Copy node. Gets, other operation types and non-DWG
                        // children are left out.
                        if (childOp.OperationType == PluginOperationNode.FileOperationType.Update && IsDwgFile(childOp.NewFileName))
                        {
                            AceOperationNode aceOp = new AceOperationNode(childOp.LocalPath, childOp.NewFileName, childOp.NewFilePath, AceOperationNode.FileOperationType.Add);
                            aceOpsList.Add(aceOp);
                        }
                        else if (childOp.OperationType == PluginOperationNode.FileOperationType.Delete && IsDwgFile(childOp.NewFileName))
                        {
                            AceOperationNode aceOp = new AceOperationNode(childOp.LocalPath, childOp.NewFileName, childOp.NewFilePath, AceOperationNode.FileOperationType.Copy);
                            aceOpsList.Add(aceOp);
                        }
                    }

                    // UpdateProject takes an array, so the list is copied out in order, with the
                    // project node first.
                    AceOperationNode[] aceOps = new AceOperationNode[aceOpsList.Count];
                    aceOpsList.CopyTo(aceOps);

                    // Called once per project even when no child was forwarded; in that case only
                    // the project node is sent.
                    AceCDProject.Error copyResult = copyUtility.UpdateProject(key, aceOps);
                    if (copyResult != AceCDProject.Error.None)
                    {
                        // The first failure records an error under the project's file name and
                        // ends the whole pass, leaving later projects unprocessed.
                        copyResults.Add(new PluginStatus(Path.GetFileName(key), PluginStatus.PluginStatusCode.Error, string.Format(Resource.acadRepairError, Path.GetFileName(key))));
                        cancel = true;
                        break;
                    }
                }
            }

            return cancel;
        }


        /// <summary>
        /// Repairs xref paths in each DWG, DWS or DGN map key. For each parent it reads the old
        /// child paths from the local file as it was before copying, then opens the file at its new
        /// location. It rewrites or removes references according to each child's operation and
        /// saves only when the drawing reports edits. Returns true on cancellation. A hard failure
        /// adds an error status and returns false, so callers see it only through copyResults.
        /// </summary>
        public bool UpdateAllReferences(RequestContext rContext, IProgressNotifier iProgressNotifier, Dictionary<string, List<PluginVersionDependency>> oldRefMap, List<PluginOperationNode> opNodes, List<PluginStatus> copyResults)
        {

            bool cancel = false;
            // One variable is reused across parents; each repaired parent is closed at the end of
            // its turn.
            DwgDatabase dwgDatabase = null;

            foreach (KeyValuePair<string, List<PluginVersionDependency>> item in oldRefMap)
            {
                if (iProgressNotifier.CancellationPending)
                {
                    cancel = true;
                    break;
                }

                // Progress advances once per map entry, whether or not the key is a drawing.
                iProgressNotifier.IncrementProgress();

                string key = item.Key;
                List<PluginVersionDependency> value = item.Value;
                // Handle file types for which references need to be updated.
                if (IsDwgFile(key) || IsDgnFile(key))
                {
                    // Actual parent file is the one that needs it's dependencies updated. Since we have a dwg(dws, dgn) parent,
                    // these are the same thing.
                    PluginOperationNode parentOp = null;
                    // Matches the parent operation ignoring case. A key with no matching operation
                    // is skipped without any status.
                    foreach (PluginOperationNode searchOp in opNodes)
                    {
                        if (string.Compare(searchOp.FullyQualifiedNewFile, key, true) == 0)
                        {
                            parentOp = searchOp;
                            break;
                        }
                    }

                    // Everything below needs parentOp for local paths and status names, so
                    // unmatched keys never reach it.
                    if (parentOp != null)
                    {
                        // Check for no updates to be done in the parent.
                        bool skip = true;
                        // skip turns false at the first child that would need a path change, and
                        // the scan stops there. Manual additions, auto-published documentation and
                        // unfixable children never clear it.
                        foreach (PluginVersionDependency dependency in value)
                        {
                            PluginOperationNode checkOp = dependency.OperationNode;
                            // A child counts only when it is not auto-published documentation, was
                            // not added manually, and passes IsFixableDependent against the
                            // parent's new path.
                            if (!checkOp.IsAutoPublishingDocumentation(m_rContext) && !dependency.ManualAdd
                                && IsFixableDependent(parentOp.FullyQualifiedNewFile, checkOp.FullyQualifiedNewFile))
                            {
                                // A fetched reference whose parent stays in the same directory doesn't need changing.
                                if (checkOp.OperationType == PluginOperationNode.FileOperationType.Get)
                                {
                                    // For a Get child, a change is needed only when the parent's
                                    // local folder differs from its destination folder. Example:
                                    // Work/a.dwg copied to Work/b.dwg keeps skip true, while a
                                    // copy to Other/a.dwg clears it. The comparison is an exact
                                    // string match, so a difference in case also clears it.
                                    if (!Path.GetDirectoryName(parentOp.LocalPath).Equals(Path.GetDirectoryName(key)))
                                    {
                                        skip = false;
                                    }
                                }
                                else
                                {
                                    skip = false;
                                }
                            }

                            if (!skip)
                            {
                                break;
                            }
                        }
                        if (!skip)
                        {
                            // Stays null only if the open throws, and in that case the method
                            // returns before the value is used.
                            List<string> dwgChildren = null;
                            try
                            {
                                // The local copy is opened first because it still holds the
                                // references as written before the copy. Those stored strings are
                                // needed to match each child below.
                                dwgDatabase = new DwgDatabase(this, parentOp.LocalPath);
                                dwgChildren = GetOldChildPathsFromParent(dwgDatabase);     // dwgDatabase reference from file version where file is NOT yet copied will be used here. 
                            }
                            catch (Exception e)
                            {
                                copyResults.Add(new PluginStatus(Path.GetFileName(parentOp.LocalPath), PluginStatus.PluginStatusCode.Error, e.Message));
                                return false;
                            }

                            // Open and repair the replacement drawing (even if there are no files to be updated).
                            if (string.Compare(parentOp.LocalPath, key, true) != 0)
                            {
                                // When the destination differs from the local path, the local
                                // database is closed and the destination file is opened in its
                                // place, so repairs are written to the copy.
                                dwgDatabase.Close(); // Close dwgDatabase open above using the local version

                                try
                                {
                                    dwgDatabase = new DwgDatabase(this, key);
                                }
                                catch
                                {
                                    copyResults.Add(new PluginStatus(Path.GetFileName(key), PluginStatus.PluginStatusCode.Error,
                                        string.Format(Resource.copyCannotOpenFile, Path.GetFileName(key))));
                                    // An unopenable destination ends the whole pass after
                                    // recording which file failed.
                                    return false;
                                }
                            }
                            // Checked on whichever database is now open, which is the destination
                            // when it differs, before any edit is made.
                            if (! dwgDatabase.IsSupportedFileVersion())
                            {
                                copyResults.Add(new PluginStatus(Path.GetFileName(key), PluginStatus.PluginStatusCode.Error,
                                    Resource.copyDesignACADOldVersion));
                                return false;
                            }

                            // we found the version dependencies for this drawing from the database above,
                            // here we'll repair the drawing
                            List<PluginVersionDependency> deleteList = new List<PluginVersionDependency>();
                            // Set for any non-manual fixable child, including auto-published
                            // documentation that is not itself repaired. Together with IsEdited,
                            // it decides whether to save.
                            bool checkEdit = false;
                            foreach (PluginVersionDependency dependency in value)
                            {
                                PluginOperationNode childOp = dependency.OperationNode;
                                // Manual additions and unfixable children are not touched and do
                                // not count toward checkEdit.
                                if (!dependency.ManualAdd && IsFixableDependent(parentOp.FullyQualifiedNewFile, childOp.FullyQualifiedNewFile))
                                {
                                    checkEdit = true;
                                    // Auto-published documentation children count toward checkEdit
                                    // but are otherwise left alone.
                                    if (!childOp.IsAutoPublishingDocumentation(m_rContext))
                                    {
                                        FolderUtils folderUtils = new FolderUtils(rContext);
                                        string msg = string.Format(Resource.copyUpdateReferencesLabel, childOp.NewFileName);
                                        iProgressNotifier.Status = folderUtils.FormatUserReadablePath(msg, Path.DirectorySeparatorChar);

                                        // All three update-style operations are repaired the same
                                        // way: the old reference is located in dwgChildren and
                                        // pointed at the child's new full path.
                                        if (childOp.OperationType == PluginOperationNode.FileOperationType.Update ||
                                            childOp.OperationType == PluginOperationNode.FileOperationType.ClonedUpdate ||
                                            childOp.OperationType == PluginOperationNode.FileOperationType.WIPClonedUpdate)
                                        {
                                            try
                                            {
                                                // The relative paths are used only in status
                                                // messages. The repair itself receives the stored
                                                // old reference and the child's new full path.
                                                string newRelativeRefPath = Utilities.FindRelativePath(Path.GetDirectoryName(key), childOp.FullyQualifiedNewFile);
                                                string oldRelativeRefPath = Utilities.FindRelativePath(Path.GetDirectoryName(parentOp.LocalPath), childOp.LocalPath);

                                                // GetOldChildPath prefers the reference string as
                                                // stored in the drawing, so a stored relative or
                                                // differently cased path still lines up with the
                                                // child's local path.
                                                if (dwgDatabase.NewRepairRelativePaths(this, m_fileUtils, parentOp.LocalPath, GetOldChildPath(dwgChildren, childOp.LocalPath), childOp.FullyQualifiedNewFile))
                                                {
                                                    // A successful repair is reported only when the
                                                    // database says it was edited. A success with no
                                                    // edit adds no status.
                                                    if (dwgDatabase.IsEdited)
                                                    {
                                                        string message1 = string.Format(Resource.referenceUpdated, Path.GetFileName(parentOp.FileVersion.Name), Path.GetFileName(oldRelativeRefPath), Path.GetFileName(newRelativeRefPath));
                                                        copyResults.Add(new PluginStatus(parentOp.FileVersion.Name, PluginStatus.PluginStatusCode.OK, message1));
                                                    }
                                                }
                                                else
                                                {
                                                    string message2 = string.Format(Resource.referenceUpdateFailed, Path.GetFileName(parentOp.FileVersion.Name), Path.GetFileName(oldRelativeRefPath), Path.GetFileName(newRelativeRefPath));
                                                    copyResults.Add(new PluginStatus(parentOp.FileVersion.Name, PluginStatus.PluginStatusCode.Error, message2));
                                                }
                                                // Moves on to the next dependency whatever the
                                                // outcome. A false result is recorded but does not
                                                // stop the pass, unlike an exception below.
                                                continue;
                                            }
                                            catch
                                            {
                                                // An exception during repair, unlike a false result,
                                                // ends the whole method.
                                                copyResults.Add(new PluginStatus(childOp.NewFileName, PluginStatus.PluginStatusCode.Error,
                                                                    String.Format(Resource.acadRepairError, Path.GetFileName(childOp.NewFileName))));
                                                return false;
                                            }
                                        }
                                        else if (childOp.OperationType == PluginOperationNode.FileOperationType.Delete)
                                        {
                                            deleteList.Add(dependency);
                                            try
                                            {
                                                // The xref to remove is named by the child's old
                                                // path, made relative to the parent's local folder.
                                                string oldRelativePath = Utilities.FindRelativePath(Path.GetDirectoryName(parentOp.LocalPath), childOp.LocalPath);
                                                dwgDatabase.RemoveXrefBlock(oldRelativePath);

                                                string message = string.Format(Resource.referenceRemoved, Path.GetFileName(parentOp.FileVersion.Name), Path.GetFileName(oldRelativePath));
                                                copyResults.Add(new PluginStatus(parentOp.FileVersion.Name, PluginStatus.PluginStatusCode.OK, message));
                                            }
                                            catch
                                            {
                                                copyResults.Add(new PluginStatus(childOp.OriginalFileName, PluginStatus.PluginStatusCode.Error,
                                                                    String.Format(Resource.acadRepairError, Path.GetFileName(childOp.OriginalFileName))));
                                                return false;
                                            }
                                        }
                                        else if (childOp.OperationType == PluginOperationNode.FileOperationType.Get && parentOp != null)
                                        {
                                            // Handles both COPY and COPY AS operations.  For Move, the referencing file isn't GETted if its in the same folder as the linked
                                            // file.  Refer to the MovePublisher class and the ReferenceResolver classes.
                                            if (!Path.GetDirectoryName(parentOp.LocalPath).Equals(Path.GetDirectoryName(key)))
                                            {
                                                try
                                                {
                                                    string newRelativeRefPath = Utilities.FindRelativePath(Path.GetDirectoryName(key), childOp.FullyQualifiedNewFile);
                                                    string oldRelativeRefPath = Utilities.FindRelativePath(Path.GetDirectoryName(parentOp.LocalPath), childOp.LocalPath);

                                                    // Same repair as for updates, but here the OK status
                                                    // is added without checking IsEdited.
                                                    if (dwgDatabase.NewRepairRelativePaths(this, m_fileUtils, parentOp.LocalPath, GetOldChildPath(dwgChildren, childOp.LocalPath), childOp.FullyQualifiedNewFile))
                                                    {
                                                        string message = string.Format(Resource.referenceUpdated, Path.GetFileName(parentOp.FileVersion.Name), Path.GetFileName(oldRelativeRefPath), Path.GetFileName(newRelativeRefPath));
                                                        copyResults.Add(new PluginStatus(parentOp.FileVersion.Name, PluginStatus.PluginStatusCode.OK, message));
                                                    }
                                                    else
                                                    {
                                                        string message = string.Format(Resource.referenceUpdateFailed, Path.GetFileName(parentOp.FileVersion.Name), Path.GetFileName(oldRelativeRefPath), Path.GetFileName(newRelativeRefPath));
                                                        copyResults.Add(new PluginStatus(parentOp.FileVersion.Name, PluginStatus.PluginStatusCode.Error, message));
                                                    }
                                                }
                                                catch
                                                {
                                                    // As with updates, an exception while repairing a
                                                    // fetched child ends the whole method.
                                                    copyResults.Add(new PluginStatus(childOp.NewFileName, PluginStatus.PluginStatusCode.Error,
                                                                        String.Format(Resource.acadRepairError, Path.GetFileName(childOp.NewFileName))));
                                                    return false;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // Save the repaired file, but only if it's been updated.
                            try
                            {
                                // checkEdit alone does not force a save. The database must also
                                // report an edit, so an untouched drawing is not rewritten.
                                if (checkEdit)
                                {
                                    if (dwgDatabase.IsEdited)
                                    {
                                        dwgDatabase.Save(false);
                                    }
                                }
                            }
                            catch
                            {
                                // A failed save records the error under the full key rather than
                                // the file name, then ends the method.
                                copyResults.Add(new PluginStatus(key, PluginStatus.PluginStatusCode.Error, Resource.acadFileSaveError));
                                return false;
                            }
                            // Closes this parent's drawing before the next map entry reuses the
                            // variable.
                            dwgDatabase.Close();
                        } // end if(!skip)
                    }
                }
            }

            return cancel;
        }

        /// <summary>
        /// Passes null to GetDependencies, whereas GetOldChildPathFromParent passes a parent path.
        /// </summary>
        public List<string> GetOldChildPathsFromParent(DwgDatabase dwgDatabase)
        {
            return dwgDatabase.GetDependencies(null);
        }

        /// <summary>
        /// Maps a child's current path to the reference string as stored in the parent drawing. A
        /// null list returns the input. A full-path match ignoring case also returns the input.
        /// Otherwise the first stored entry with the same file name, ignoring case, is returned.
        /// With no match at all, the input comes back unchanged.
        /// </summary>
        public string GetOldChildPath(List<string> dwgChildren, string availableRefPath)
        {
            if (dwgChildren == null)
            {
                return availableRefPath;
            }

            bool matchFound = false;
            foreach (string childFile in dwgChildren)
            {
                if (string.Compare(childFile, availableRefPath, true) == 0)
                {
                    matchFound = true;
                }
            }

            if (matchFound)
            {
                return availableRefPath;
            }
            else
            {
                // Example: a stored ../xrefs/Base.dwg and an input Work/xrefs/base.dwg do not
                // match as full paths. Their file names base.dwg and Base.dwg are equal ignoring
                // case, so ../xrefs/Base.dwg is returned. If two stored entries share a name, the
                // first in list order wins.
                string availablePathFileName = Path.GetFileName(availableRefPath);
                foreach (string childFile in dwgChildren)
                {
                    // File names are compared with current-culture case-insensitive rules, while
                    // the full-path test above uses string.Compare with ignoreCase.
                    if (availablePathFileName.Equals(Path.GetFileName(childFile), StringComparison.CurrentCultureIgnoreCase))
                    {
                        return childFile;
                    }
                }
                return availableRefPath;
            }
        }

        /// <summary>
        /// Same lookup as GetOldChildPath, but the stored references are read with the given parent
        /// path passed to GetDependencies.
        /// </summary>
        public string GetOldChildPathFromParent(DwgDatabase dwgDatabase, string parentPath, string availableRefPath)
        {
            List<string> dwgChildren = dwgDatabase.GetDependencies(parentPath);

            return GetOldChildPath(dwgChildren, availableRefPath);
        }
    }
}
