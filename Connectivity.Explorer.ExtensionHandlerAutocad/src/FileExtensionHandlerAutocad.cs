/*
 * Classifies files by extension (drawings, DGN, DWF, ACE project and configuration files) and
 * repairs the references between them after a copy or move. SetupReferenceReplacements fills a map
 * from each operation node's new full path to its AutoCAD-linked children and drops Delete nodes
 * from the shared opNodes list. UpdateAllProjectReferences and UpdateAllReferences then walk that
 * same map: the first rewrites .wdp projects through AceCDProject, and the second opens each
 * drawing through DwgDatabase, repairs xref and DWF paths or removes xref blocks, and saves. Both
 * update passes look up parents in opNodes, so the setup pass must run first. Failures are
 * reported as entries in copyResults. A paste handler in the second namespace offers no sources.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Document;
using Connectivity.Common;
using Connectivity.Request.Document.Currency;
using AceCopyDesign;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;

namespace Connectivity.Explorer.ExtensionHandlerAutocad
{
    public class FixReferenceUtils
    {
        /// <summary>
        /// Decides by extension only: a name ending in .wdp counts as an ACE project, and no file
        /// content is read.
        /// </summary>
        public static bool IsAceProjectFile(string fileName)
        {
            if (Connectivity.Common.Utils.Path.HasExtension(fileName, ".wdp"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Extensions treated as ACE configuration files; the rename handler uses this list to
        /// refuse direct renames of these files and to rename them along with their project.
        /// </summary>
        private static readonly string[] aceConfigFileExtensions = { ".wdt", ".wdl",
																	   ".wdd", ".dat", ".wdw", ".loc", ".mst", ".inst", ".wdr", ".wdx", ".wdi", ".wdf",
																	   ".mdb", ".wdn", ".wda", ".aepx" };

        public static bool IsAceConfigFile(string fileName)
        {
            // is this an Ace specifc Configuration file
            if (Connectivity.Common.Utils.Path.HasExtension(fileName, aceConfigFileExtensions))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Link type kept by FilterChildrenOnACADLink, alongside dependencies whose link type is
        /// null or empty.
        /// </summary>
        public const string ACAD_LINK_TYPE = "AutoCAD";

        /// <summary>
        /// Both .dwg and .dws count as drawings, so every drawing check in this file also accepts
        /// .dws files.
        /// </summary>
        private static readonly string[] DwgFileExtensions = { ".dwg", ".dws" };

        public static bool IsDwgFile(string fileName)
        {
            if (Connectivity.Common.Utils.Path.HasExtension(fileName, DwgFileExtensions))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Unlike the other checks, this one can return true for a file without a .dgn extension,
        /// because it falls back to DwgDatabase.CheckForDgnFile with the file name.
        /// </summary>
        public static bool IsDgnFile(string fileName)
        {
            if (Connectivity.Common.Utils.Path.HasExtension(fileName, ".dgn"))
            {
                return true;
            }
            return DwgDatabase.CheckForDgnFile(fileName);
        }

        public static bool IsDwfFile(string fileName)
        {
            if (Connectivity.Common.Utils.Path.HasExtension(fileName, new string[] { ".dwf", ".dwfx" }))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Children with these extensions cannot be repaired when the parent is a drawing; see
        /// IsFixableDependent.
        /// </summary>
        private static readonly string[] nonFixableDependentExtensions = { ".ipt", ".iam", ".xls", ".xlsx" };

        /// <summary>
        /// Returns false only when the parent is a drawing, the child is not, and the child has one
        /// of the non-fixable extensions. Examples: a.dwg → b.xls gives false; a.dwg → b.dwg gives
        /// true; a.wdp → b.xls gives true; a.dwg → b.dwf gives true.
        /// </summary>
        public static bool IsFixableDependent(string parent, string child)
        {
            return !IsDwgFile(parent) || IsDwgFile(child) || !Connectivity.Common.Utils.Path.HasExtension(child, nonFixableDependentExtensions);
        }

        /// <summary>
        /// Always returns a new list, never null; a null input yields an empty list. Children are
        /// kept in their original order.
        /// </summary>
        public static List<PluginVersionDependency> FilterChildrenOnACADLink(List<PluginVersionDependency> children)
        {
            List<PluginVersionDependency> filteredVersions = new List<PluginVersionDependency>();

            if (children != null)
            {
                foreach (PluginVersionDependency pvd in children)
                {
                    if (StringUtils.IsNullOrEmpty(pvd.LinkType) || pvd.LinkType == ACAD_LINK_TYPE)
                    {
                        filteredVersions.Add(pvd);
                    }
                }
            }
            return filteredVersions;
        }


        //
        // SetupReferenceReplacements
        //
        public static bool SetupReferenceReplacements(Dictionary<string, List<PluginVersionDependency>> oldRefMap,
                                                      List<PluginOperationNode> opNodes,
                                                      List<PluginStatus> copyResults,
                                                      IProgressNotifier progressNotifier)
        {
            // Returns true only when cancellation was requested. Entries added before the
            // cancellation stay in oldRefMap, and Delete nodes collected so far are still removed
            // from opNodes.
            bool cancelled = false;

            // Delete nodes are gathered here and removed after the loop, because removing items
            // from opNodes while enumerating it would throw InvalidOperationException.
            List<PluginOperationNode> removePOPNs = new List<PluginOperationNode>();
            foreach (PluginOperationNode pop in opNodes)
            {
                if (progressNotifier.CancellationPending)
                {
                    cancelled = true;
                    break;
                }

                // Deleted nodes get no map entry, and they are dropped from opNodes so the update
                // passes never match them as parents.
                if (pop.OperationType == PluginOperationNode.FileOperationType.Delete)
                {
                    removePOPNs.Add(pop);
                    continue;
                }

                List<PluginVersionDependency> children = pop.ChildDependencies;
                children = FilterChildrenOnACADLink(children);

                // Only nodes with at least one AutoCAD-linked child get a map entry.
                if (children.Count > 0)
                {
                    List<PluginVersionDependency> parentList = new List<PluginVersionDependency>();
                    // Other parent types still get an entry, but with an empty child list. The
                    // update passes skip such keys by extension, though they still advance
                    // progress for them.
                    if (FixReferenceUtils.IsDwgFile(pop.LocalPath) ||
                        FixReferenceUtils.IsDgnFile(pop.LocalPath) ||
                        FixReferenceUtils.IsAceProjectFile(pop.LocalPath))
                    {
                        parentList = children;
                    }

                    // Ensures exactly one trailing separator. For example, "C:\Work" becomes
                    // "C:\Work\" and "C:\Work\" is kept as is. An empty NewFilePath leaves dir
                    // empty, so the key is just the file name.
                    string dir = string.Empty;
                    if (pop.NewFilePath.Length > 0)
                    {
                        if (pop.NewFilePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                        {
                            dir = pop.NewFilePath;
                        }
                        else
                        {
                            dir = pop.NewFilePath + System.IO.Path.DirectorySeparatorChar.ToString();
                        }
                    }

                    string newName;
                    // When no new name is set, the original name is used, so the key still points
                    // at the file's destination folder.
                    if (!string.IsNullOrEmpty(pop.NewFileName))
                    {
                        newName = dir + pop.NewFileName;
                    }
                    else
                    {
                        newName = dir + pop.OriginalFileName;
                    }
                    // The indexer overwrites, so if two nodes resolve to the same new path, the
                    // later node's children replace the earlier ones.
                    oldRefMap[newName] = parentList;
                }
            }

            // post-process remove delete operation nodes
            foreach (var opNode in removePOPNs)
            {
                if (opNode != null)
                {
                    opNodes.Remove(opNode);
                }
            }

            return cancelled;
        }

        //
        // UpdateAllProjectReferences
        //
        public static bool UpdateAllProjectReferences(Dictionary<string, List<PluginVersionDependency>> oldRefMap,
                                                      List<PluginOperationNode> opNodes,
                                                      List<PluginStatus> copyResults,
                                                      IProgressNotifier progressNotifier)
        {
            // Set on cancellation and also when a project repair fails; both cases end the loop.
            bool cancelled = false;

            // One AceCDProject instance is reused for every project in the map.
            AceCDProject repairer = new AceCDProject();
            foreach (KeyValuePair<string, List<PluginVersionDependency>> kvp in oldRefMap)
            {
                if (progressNotifier.CancellationPending)
                {
                    cancelled = true;
                    break;
                }

                // update increments to next child file
                progressNotifier.IncrementProgress();

                // kvp pairings:
                // key   = fully qualified path of new local file that will get downloaded (fix up paths if this is a project file)
                // value = list of child relatives
                string fullPath = kvp.Key;
                List<PluginVersionDependency> children = kvp.Value;
                // Only .wdp keys are processed here; every other key only advances progress, and
                // drawings are handled by UpdateAllReferences.
                if (Connectivity.Common.Utils.Path.HasExtension(fullPath, ".wdp"))
                {
                    // get an Ace Project Node that is associated with this file
                    PluginOperationNode parentNode = null;
                    // The parent is matched by exact string equality against
                    // FullyQualifiedNewFile, which is the same path SetupReferenceReplacements
                    // used to build the key.
                    foreach (PluginOperationNode pon in opNodes)
                    {
                        if (pon.FullyQualifiedNewFile == fullPath)
                        {
                            parentNode = pon;
                            break;
                        }
                    }

                    List<AceOperationNode> aceOpNodes = new List<AceOperationNode>();
                    // The project itself is always the first node in the array, passed as a Move
                    // from its local path to its new name and folder.
                    var parentNodeOp = new AceOperationNode(parentNode.LocalPath,
                        parentNode.NewFileName,
                        parentNode.NewFilePath, AceOperationNode.FileOperationType.Move);
                    aceOpNodes.Add(parentNodeOp);

                    foreach (PluginVersionDependency dep in children)
                    {
                        PluginOperationNode ponChild = dep.OperationNode;

                        // Update status text
                        progressNotifier.Status = RequestWrapper.FormatUserReadablePath(
                            string.Format(Strings.copyUpdateReferencesLabel, ponChild.NewFileName),
                            System.IO.Path.DirectorySeparatorChar);

                        // Only drawing children are passed on: Copy becomes Move, and Delete
                        // becomes Remove. Any other operation type, and any non-drawing child, is
                        // left out of the project update.
                        if (ponChild.OperationType == PluginOperationNode.FileOperationType.Copy
                            && FixReferenceUtils.IsDwgFile(ponChild.NewFileName))
                        {
                            var childOpNode =
                                new AceOperationNode(ponChild.LocalPath,
                                    ponChild.NewFileName,
                                    ponChild.NewFilePath,
                                    AceOperationNode.FileOperationType.Move);
                            aceOpNodes.Add(childOpNode);
                        }
                        else if (ponChild.OperationType == PluginOperationNode.FileOperationType.Delete
                                 && FixReferenceUtils.IsDwgFile(ponChild.NewFileName))
                        {
                            var childOpNode =
                                new AceOperationNode(ponChild.LocalPath,
                                    ponChild.NewFileName,
                                    ponChild.NewFilePath,
                                    AceOperationNode.FileOperationType.Remove);
                            aceOpNodes.Add(childOpNode);
                        }
                    }

                    // The list is copied into an array because UpdateProject takes an array of
                    // nodes.
                    AceOperationNode[] arrAceOpNodes = new AceOperationNode[aceOpNodes.Count];

                    aceOpNodes.CopyTo(arrAceOpNodes);

                    AceCDProject.Error error = repairer.UpdateProject(fullPath, arrAceOpNodes);
                    // Any result other than kNoError records a Fail status for the project and
                    // stops the loop, leaving later projects in the map unprocessed.
                    if (error != AceCDProject.Error.kNoError)
                    {
                        copyResults.Add(new PluginStatus(Path.GetFileName(fullPath),
                                                         PluginStatus.PluginStatusCode.Fail,
                                                         string.Format(Strings.acadRepairError,
                                                            System.IO.Path.GetFileName(fullPath))));
                        cancelled = true;
                        break;
                    }
                }
            }

            return cancelled;
        }

        //
        // UpdateAllReferences
        //
        public static bool UpdateAllReferences(Dictionary<string, List<PluginVersionDependency>> oldRefMap,
                                               List<PluginOperationNode> opNodes,
                                               List<PluginStatus> copyResults,
                                               IProgressNotifier progressNotifier)
        {
            // Only cancellation sets this flag. Every failure path below adds a Fail status and
            // returns false, so a false result alone does not mean every drawing was repaired.
            bool cancelled = false;

            // A single variable is reused for each parent drawing; each database opened for repair
            // is closed before the next map entry.
            DwgDatabase dwgDatabase = null;

            foreach (KeyValuePair<string, List<PluginVersionDependency>> kvp in oldRefMap)
            {
                if (progressNotifier.CancellationPending)
                {
                    cancelled = true;
                    break;
                }

                // update increments to next child file
                progressNotifier.IncrementProgress();

                // kvp pairings:
                // key   = fully qualified path of new local file that will get downloaded (fix up paths if this is a dwg file)
                // value = list of child relatives
                string newLocalPathName = kvp.Key;
                List<PluginVersionDependency> children = kvp.Value;

                // Only drawing and DGN keys are repaired here; project keys are handled by
                // UpdateAllProjectReferences.
                if (IsDwgFile(newLocalPathName) || IsDgnFile(newLocalPathName))
                {
                    // get the node associated with this parent path
                    PluginOperationNode parent = null;
                    foreach (PluginOperationNode pon in opNodes)
                    {
                        // Unlike the project pass, the parent lookup here ignores case.
                        if (String.Compare(pon.FullyQualifiedNewFile, newLocalPathName, true) == 0)
                        {
                            parent = pon;
                            break;
                        }
                    }

                    // repair reference attachments and overlays
                    if (parent != null)
                    {
                        // find out whether any child requires the drawing to be opened
                        bool needToOpenDwg = false;
                        // A first scan decides whether the drawing must be opened at all. A child
                        // requires it when it is not auto-published documentation, was not added
                        // manually, and is fixable. A Link child qualifies only if the parent's
                        // folder changed. For example, a Link child of a parent moved from C:\A to
                        // C:\B forces the open, while the same child with the parent staying in
                        // C:\A does not.
                        foreach (PluginVersionDependency child in children)
                        {
                            PluginOperationNode ponChild = child.OperationNode;
                            if (!ponChild.IsAutoPublishingDocumentation() && !child.ManualAdd &&
                                IsFixableDependent(parent.FullyQualifiedNewFile, ponChild.FullyQualifiedNewFile))
                            {
                                if (ponChild.OperationType == PluginOperationNode.FileOperationType.Link)
                                {
                                    if (!Path.GetDirectoryName(parent.LocalPath).Equals(Path.GetDirectoryName(newLocalPathName)))
                                    {
                                        needToOpenDwg = true;
                                    }
                                }
                                else
                                {
                                    needToOpenDwg = true;
                                }
                            }
                            if (needToOpenDwg)
                            {
                                break;
                            }
                        }

                        if (needToOpenDwg)
                        {
                            List<string> oldChildPaths = null;
                            try
                            {
                                // The original drawing is opened first to read the child paths as
                                // they are stored in it, before any move. These paths are needed
                                // later to find the exact entry to rewrite.
                                dwgDatabase = new DwgDatabase(parent.LocalPath);
                                oldChildPaths = GetOldChildPathsFromParent(dwgDatabase);
                            }
                            catch (Exception ex)
                            {
                                copyResults.Add(new PluginStatus(Path.GetFileName(parent.LocalPath), PluginStatus.PluginStatusCode.Fail, ex.Message));
                                return false;
                            }

                            // When the new path differs from the original, ignoring case, the
                            // original is closed and the new copy is opened for editing. When the
                            // paths are the same, the already open database is edited directly.
                            if (String.Compare(parent.LocalPath, newLocalPathName, true) != 0)
                            {
                                dwgDatabase.Close();
                                try
                                {
                                    dwgDatabase = new DwgDatabase(newLocalPathName);
                                }
                                catch
                                {
                                    copyResults.Add(new PluginStatus(Path.GetFileName(newLocalPathName), PluginStatus.PluginStatusCode.Fail,
                                                                     string.Format(Strings.copyCannotOpenFile, Path.GetFileName(newLocalPathName))));
                                    return false;
                                }
                            }

                            // Unsupported file versions are closed and reported, and the whole
                            // pass stops.
                            if (!dwgDatabase.IsSupportedFileVersion())
                            {
                                dwgDatabase.Close();
                                copyResults.Add(new PluginStatus(Path.GetFileName(newLocalPathName), PluginStatus.PluginStatusCode.Fail, Strings.copyDesignACADOldVersion));
                                return false;
                            }

                            // Set by any fixable child that was not added manually, including
                            // auto-published ones. The drawing is saved only when this flag is set
                            // and the database also reports edits.
                            bool needToWriteDwg = false;
                            foreach (PluginVersionDependency child in children)
                            {
                                PluginOperationNode ponChild = child.OperationNode;
                                if (child.ManualAdd || !FixReferenceUtils.IsFixableDependent(parent.FullyQualifiedNewFile, ponChild.FullyQualifiedNewFile))
                                {
                                    continue;
                                }
                                needToWriteDwg = true;

                                // No need to fix for layout related dwg child, as the original dwg child
                                // would have already been fixed
                                if (ponChild.IsAutoPublishingDocumentation())
                                {
                                    continue;
                                }

                                progressNotifier.Status = RequestWrapper.FormatUserReadablePath(
                                    string.Format(Strings.copyUpdateReferencesLabel, ponChild.NewFileName),
                                    System.IO.Path.DirectorySeparatorChar);

                                // Move, Copy and Publish children get their stored path rewritten,
                                // and Delete children have their xref removed. Link children are
                                // rewritten only when the parent's folder changed. Any other type
                                // skips to the next child through the continue.
                                switch (ponChild.OperationType)
                                {
                                    case PluginOperationNode.FileOperationType.Move:
                                    case PluginOperationNode.FileOperationType.Copy:
                                    case PluginOperationNode.FileOperationType.Publish:
                                        //Depending on whether or not the target folder in ACD is the same as the one in AutoCAD the dependent files
                                        //may have different names, to resolve correct name the location in ACD must be found as well as the
                                        //location from the drawing (ponChild.LocalPath) and used to make a relative path to the the file referred
                                        //to in the drawing
                                        try
                                        {
                                            // localPath and acadPath feed only the status
                                            // messages. The repair itself receives the original
                                            // parent path, the path stored in the drawing, and the
                                            // child's new full path.
                                            string localFolder = Path.GetDirectoryName(newLocalPathName);
                                            string localPath = Utilities.FindRelativePath(localFolder, ponChild.FullyQualifiedNewFile);

                                            string acadFolder = Path.GetDirectoryName(parent.LocalPath);
                                            string acadPath = Utilities.FindRelativePath(acadFolder, ponChild.LocalPath);

                                            // Maps the child's old local path to the exact string
                                            // stored in the drawing, falling back to a file-name
                                            // match; see GetOldChildPath.
                                            string oldRelativeFullPath = GetOldChildPath(oldChildPaths, ponChild.LocalPath);

                                            if (dwgDatabase.NewRepairRelativePaths(
                                                parent.LocalPath,
                                                oldRelativeFullPath,
                                                ponChild.FullyQualifiedNewFile))
                                            {
                                                //Log only if there was an update. As multiple instances of the
                                                //xref/formatting block also refer to the same file.
                                                if (dwgDatabase.IsEdited)
                                                {
                                                    string note = string.Format(Strings.ReferenceUpdated, Path.GetFileName(parent.FileVersion.Name), Path.GetFileName(acadPath), Path.GetFileName(localPath));
                                                    copyResults.Add(new PluginStatus(parent.FileVersion.Name, PluginStatus.PluginStatusCode.Success, note));
                                                }
                                            }
                                            else
                                            {
                                                string note = string.Format(Strings.ReferenceUpdateFailed, Path.GetFileName(parent.FileVersion.Name), Path.GetFileName(acadPath), Path.GetFileName(localPath));
                                                copyResults.Add(new PluginStatus(parent.FileVersion.Name, PluginStatus.PluginStatusCode.Fail, note));
                                            }
                                        }
                                        catch
                                        {
                                            // update status failure
                                            copyResults.Add(new PluginStatus(ponChild.NewFileName, PluginStatus.PluginStatusCode.Fail,
                                                                             string.Format(Strings.acadRepairError,
                                                                                 System.IO.Path.GetFileName(ponChild.NewFileName))));
                                            return false;
                                        }
                                        break;
                                    case PluginOperationNode.FileOperationType.Delete:
                                        try
                                        {
                                            // The child's path is made relative to the original
                                            // parent folder, the one the drawing was created in,
                                            // rather than its new folder.
                                            string localFolder = Path.GetDirectoryName(parent.LocalPath);
                                            string localPath = Utilities.FindRelativePath(localFolder, ponChild.LocalPath);
                                            dwgDatabase.RemoveXrefBlock(localPath);
                                            string note = string.Format(Strings.ReferenceRemoved, Path.GetFileName(parent.FileVersion.Name), Path.GetFileName(localPath));
                                            copyResults.Add(new PluginStatus(parent.FileVersion.Name, PluginStatus.PluginStatusCode.Success, note));
                                        }
                                        catch
                                        {
                                            // update status failure
                                            copyResults.Add(new PluginStatus(ponChild.OriginalFileName, PluginStatus.PluginStatusCode.Fail,
                                                                             string.Format(Strings.acadRepairError,
                                                                                 System.IO.Path.GetFileName(ponChild.OriginalFileName))));
                                            return false;
                                        }
                                        break;
                                    case PluginOperationNode.FileOperationType.Link:
                                        //the parent file can be at two different locations and no dwf paths should be
                                        //damages so in the newparent case the child paths have to be updated
                                        if (parent != null && !Path.GetDirectoryName(parent.LocalPath).Equals(Path.GetDirectoryName(newLocalPathName)))
                                        {
                                            try
                                            {
                                                string newParentFolder = Path.GetDirectoryName(newLocalPathName);
                                                string localPath = Utilities.FindRelativePath(newParentFolder, ponChild.FullyQualifiedNewFile);

                                                string acadParentFolder = Path.GetDirectoryName(parent.LocalPath);
                                                string acadPath = Utilities.FindRelativePath(acadParentFolder, ponChild.LocalPath);

                                                string oldRelativeFullPath = GetOldChildPath(oldChildPaths, ponChild.LocalPath);

                                                if (dwgDatabase.NewRepairRelativePaths(
                                                    parent.LocalPath,
                                                    oldRelativeFullPath,
                                                    ponChild.FullyQualifiedNewFile))
                                                {
                                                    string note = string.Format(Strings.ReferenceUpdated, Path.GetFileName(parent.FileVersion.Name), Path.GetFileName(acadPath), Path.GetFileName(localPath));
                                                    copyResults.Add(new PluginStatus(parent.FileVersion.Name, PluginStatus.PluginStatusCode.Success, note));
                                                }
                                                else
                                                {
                                                    string note = string.Format(Strings.ReferenceUpdateFailed, Path.GetFileName(parent.FileVersion.Name), Path.GetFileName(acadPath), Path.GetFileName(localPath));
                                                    copyResults.Add(new PluginStatus(parent.FileVersion.Name, PluginStatus.PluginStatusCode.Fail, note));
                                                }
                                            }
                                            catch
                                            {
                                                // update status failure
                                                copyResults.Add(new PluginStatus(ponChild.NewFileName, PluginStatus.PluginStatusCode.Fail,
                                                                                 string.Format(Strings.acadRepairError,
                                                                                     System.IO.Path.GetFileName(ponChild.NewFileName))));
                                                return false;
                                            }
                                        }
                                        break;
                                    default:
                                        continue;
                                }
                            }

                            try
                            {
                                if (needToWriteDwg && dwgDatabase.IsEdited)
                                {
                                    dwgDatabase.Save(false);
                                }
                            }
                            catch
                            {
                                copyResults.Add(new PluginStatus(newLocalPathName, PluginStatus.PluginStatusCode.Fail, Strings.acadFileSaveError));
                                return false;
                            }
                            // Reached after a successful save or when nothing was saved; the
                            // failure returns above exit before this line.
                            dwgDatabase.Close();
                        }
                    }
                }  // if (IsDwgFile(newLocalPath))
            }  // foreach

            return cancelled;
        }

        /// <summary>
        /// Passes null where GetOldChildPathFromParent passes the parent's path to GetDependencies.
        /// </summary>
        public static List<string> GetOldChildPathsFromParent(DwgDatabase dwgDatabase)
        {
            //get xref and dwf paths relative to the root drawing
            return dwgDatabase.GetDependencies(null);
        }

        /// <summary>
        /// Get the old relative location of a child (file reference - DWF/XREF) from the dependencies of its parent drawing.
        /// </summary>
        /// <param name="dwgChildren">The file references found in the parent drawing</param>
        /// <param name="availableRefPath">Path that the file reference (xref or DWF) is now available at in the local folder.  This is used only to get the file name.</param>
        /// <returns>The same FileName as availableRefPath but with the directory found in the parent drawing.</returns>
        public static string GetOldChildPath(List<string> dwgChildren, string availableRefPath)
        {
            //if the child is unavailable the exact path can't be recovered
            if (dwgChildren == null)
            {
                // Without the parent's dependency list, the given path is returned unchanged.
                return availableRefPath;
            }

            //check for matches
            bool matchFound = false;
            // First tries a full-path match ignoring case; if one is found, the given path is
            // returned unchanged.
            foreach (string oldChildPath in dwgChildren)
            {
                if (string.Compare(oldChildPath, availableRefPath, true) == 0)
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
                //When actual child path differs only by double extensions
                //matching exact path doesn't work.
                //e.g. availablechild = src/abc.dwf; Actual child entry = src/abc.dwf.dwf => incorrect old child found => missing reference created
                string availableFileName = Path.GetFileName(availableRefPath);
                // Falls back to the first stored entry whose file name matches, ignoring case. For
                // example, with available path "C:\Out\abc.dwf" and stored entries
                // ["..\src\abc.dwf"], the result is "..\src\abc.dwf". If no file name matches, the
                // given path is returned.
                foreach (string oldChildPath in dwgChildren)
                {
                    if (availableFileName.Equals(Path.GetFileName(oldChildPath), StringComparison.CurrentCultureIgnoreCase))
                    {
                        return oldChildPath;
                    }
                }
                return availableRefPath;
            }
        }

        /// <summary>
        /// Get the old relative location of a child (file reference - DWF/XREF) from its parent drawing.
        /// </summary>
        /// <param name="dwgDatabase">A DWG database object opened for Read</param>
        /// <param name="parentPath">Full path of the parent associated with this DWG database</param>
        /// <param name="availableRefPath">Path that the file reference (xref or DWF) is now available at in the local folder.  This is used only to get the file name.</param>
        /// <returns>The same FileName as availableRefPath but with the directory found in the parent drawing.</returns>
        public static string GetOldChildPathFromParent(DwgDatabase dwgDatabase, string parentPath, string availableRefPath)
        {
            //get xref and dwf paths relative to the root drawing
            List<string> dwgChildren = dwgDatabase.GetDependencies(parentPath);
            // Same lookup as GetOldChildPath, but the dependency list is read with the parent's
            // path instead of null.
            return GetOldChildPath(dwgChildren, availableRefPath);
        }
    }

}


     
     
      
namespace Connectivity.Explorer.ExtensionHandlerAutocad
{
    /// <summary>
    /// Reports itself invalid, rejects every check and returns no sources, so it never contributes
    /// objects to a paste.
    /// </summary>
    class PastableFileExtensionHandler : IPastableObjectHandler
    {

        public bool Valid
        {
            get { return false; }
        }


        public bool Check(ref List<IPastable> objs, ExplorerObjectClipboard.CheckTypeEnum checkType)
        {
            return false;
        }

        public List<object> GetSources(List<Connectivity.Explorer.Framework.IPastable> objs)
        {
            return null;
        }
    }
}
