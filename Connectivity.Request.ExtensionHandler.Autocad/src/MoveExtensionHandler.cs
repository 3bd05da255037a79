using System;
using System.Collections.Generic;
using Connectivity.Request.Common.Currency;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Services;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using Connectivity.Request.ExtensionHandler.Inventor.Internal;
using System.Text;

namespace Connectivity.Request.ExtensionHandler.Autocad.Internal
{

    #region MoveExtensionHandler Class
    /// <summary>
    /// Represents the move handler for Autodesk Vault to execute standard actions under
    /// request move.
    /// 
    /// There should be an one to one mapping with an IExtensionHandler class and the 
    /// specific extensions that the plugin is responsible for
    /// </summary>    
    [ExtensionHandler(new string[] {"dwg", "dws", "dgn", "hlm", "s01", "sht", "dgnlib", "rdl", "wdp", "dsh", "dsu", "dss", "c3ddata", "wdt", "wdl",
                                    ".wdd", ".wdw", ".loc", ".mst", ".inst", ".wdr", ".wdx", ".wdi", ".wdf", ".mdb", ".wdn", ".wda", "aepx"}, FileOwner = FileOwner.Derived)]
    public class MoveExtensionHandler : IMoveExtensionHandler
    {
        #region StaticVariables
        // These flags are static, so they carry state from GetVaultMoveRestrictions into
        // GatherAdditionalDependencies across calls and across instances; every exit path of
        // GatherAdditionalDependencies that acts on them resets them.
        private static bool isAceProjectMoving = false;
        public static bool IsAceProjectMoving
        {
            get { return MoveExtensionHandler.isAceProjectMoving; }
            set { MoveExtensionHandler.isAceProjectMoving = value; }
        }
        private static bool isOnlyAceConfigfileMoving = false;
        public static bool IsOnlyAceConfigfileMoving
        {
            get { return MoveExtensionHandler.isOnlyAceConfigfileMoving; }
            set { MoveExtensionHandler.isOnlyAceConfigfileMoving = value; }
        }
        private static bool isDrawingFileMoving = false;
        public static bool IsDrawingFileMoving
        {
            get { return MoveExtensionHandler.isDrawingFileMoving; }
            set { MoveExtensionHandler.isDrawingFileMoving = value; }
        }
        // Collects config file names queued by GetVaultMoveRestrictions; it is cleared only by
        // ResetAllAceVariables, so names build up until a gather call resets them.
        private static List<string> aceConfigFiles = new List<string>();

        public static List<string> AceConfigFiles
        {
            get { return MoveExtensionHandler.aceConfigFiles; }
            set { MoveExtensionHandler.aceConfigFiles = value; }
        }
        #endregion

        #region MemberVariables

        // Filled by GatherReferences and read by UpdateReferences, so both calls must happen on
        // the same instance and in that order; if GatherReferences never ran, the map is null and
        // UpdateReferences reports zero files.
        private Dictionary<string, List<PluginVersionDependency>> m_oldRefMap;
        #endregion
       
        #region IMoveExtensionHandler Members

        /// <summary>
        /// This function is called for each file, to determine if this plugin should be consulted
        /// for referential references in the file. 
        /// For example - 
        /// IF a DWG file has the ability to update attachments, then it should return yes for a DWG file
        /// </summary>
        /// <param name="rContext"></param>
        /// <param name="vp"></param>
        /// <returns></returns>
        public bool FileNeedsUpdateReferences(Connectivity.Request.Runtime.RequestContext rContext, Connectivity.Services.Document.FileVersion.Path vp)
        {
            return false;
        }

        /// <summary>
        /// This function is called to determine if the move is possible. 
        /// For example - 
        /// If this Handler is in charge of Autodesk Inventor File, then this may be called with a folder. 
        /// If the folder contains Project files.
        /// Then this would let the request manager know that the move is allowed.
        /// </summary>
        /// <param name="rContext"></param>
        /// <param name="parentVp"></param>
        /// <param name="selectFolder"></param>
        /// <returns></returns>
        public bool ParentNeedsUpdateReferences(Connectivity.Request.Runtime.RequestContext rContext, Connectivity.Services.Document.FileVersion.Path parentVp, Connectivity.Request.Document.Currency.VirtualFolder selectFolder)
        {
            return true;
        }

        // Builds excludeList from opNodes without changing opNodes; a node can be added at most
        // once because each add is followed by a break or a continue, or happens after the child
        // loop.
        public void OptimizeFilesToBeUpdated(Connectivity.Request.Runtime.RequestContext rContext, List<PluginOperationNode> opNodes, out List<PluginOperationNode> excludeList)
        {
            excludeList = new List<PluginOperationNode>();
            #region Remove File's which have a common parent

            foreach (PluginOperationNode dependencyNode in opNodes)
            {
                bool bAdded = false;

                foreach (PluginVersionDependency childNode in dependencyNode.ChildDependencies)
                {
                    //If the dependent is being strict referenced ignore it. A move does not REQUIRE
                    //these nodes to be moved
                    if (dependencyNode.OperationType == PluginOperationNode.FileOperationType.Locationing ||
                        dependencyNode.OperationType == PluginOperationNode.FileOperationType.Manual ||
                        dependencyNode.OperationType == PluginOperationNode.FileOperationType.None)
                    {
                        if (childNode.OperationNode.OperationType == PluginOperationNode.FileOperationType.Locationing ||
                            childNode.OperationNode.OperationType == PluginOperationNode.FileOperationType.Manual ||
                            childNode.OperationNode.OperationType == PluginOperationNode.FileOperationType.None)
                        {
                            excludeList.Add(dependencyNode);
                            bAdded = true;
                            break;
                        }
                    }
                }

                if (!bAdded)
                {
                    if (dependencyNode.OperationType == PluginOperationNode.FileOperationType.Locationing)
                    {
                        // A Locationing node with no parents and no children is excluded outright.
                        if (dependencyNode.ParentDependencies.Count == 0 && dependencyNode.ChildDependencies.Count == 0)
                        {
                            excludeList.Add(dependencyNode);
                            continue;
                        }

                        // Otherwise a Locationing node is kept only if a parent or child is
                        // Manual.
                        bool bCanIgnore = true;
                        foreach (PluginOperationNode parentNode in dependencyNode.ParentDependencies)
                        {
                            if (parentNode.OperationType == PluginOperationNode.FileOperationType.Manual)
                            {
                                bCanIgnore = false;
                                break;
                            }
                                                    
                        }
                        if (bCanIgnore)
                        {
                            foreach (PluginVersionDependency childNode in dependencyNode.ChildDependencies)
                            {
                                if (childNode.OperationNode.OperationType == PluginOperationNode.FileOperationType.Manual)
                                {
                                    bCanIgnore = false;
                                    break;
                                }
                            }
                        }

                        if (bCanIgnore)
                        {
                            excludeList.Add(dependencyNode);

                        }

                    }
                }

            }

            #endregion

        }

        #region Autocad handling for ACE Project Files

        /// <summary>
        /// Resets the static global variables indicating what might be the scenario.
        /// </summary>
        private void ResetAllAceVariables()
        {
            // Clears every flag and the config list so the next move starts with no scenario set.
            IsOnlyAceConfigfileMoving = false;
            IsDrawingFileMoving = false;
            IsAceProjectMoving = false;
            AceConfigFiles.Clear();
        }
        /// <summary>
        /// A dependencies gatherer to identify the files that are of interest for the current activity
        /// </summary>
        /// <param name="rContext">Current request context</param>
        /// <param name="rootOpNode">Root file that is going under check</param>
        /// <param name="restriction">A reason to block this operation from the current context</param>
        /// <returns>A list of files as plugin nodes of which move operation is resptricted</returns>
        public List<PluginOperationNode> GatherAdditionalDependencies(RequestContext rContext, PluginOperationNode rootOpNode, out string restriction)
        {
            FixReferenceUtils fixRefUtils = new FixReferenceUtils(rContext);
            //If the selected node is a project file, and the user has chosen ot move it
            //then we need to identify the config files related to existing and move them along
            if (fixRefUtils.IsAceProjectFile(rootOpNode.FileVersion.Name) && IsAceProjectMoving)
            {
                foreach (PluginVersionDependency childNode in rootOpNode.ChildDependencies)
                {
                    if (fixRefUtils.IsAceConfigFile(childNode.OperationNode.FileVersion.Name))
                    {
                        childNode.OperationNode.SetOperationType(rContext, PluginOperationNode.FileOperationType.Locationing);
                    }
                }
                //Once done, reset all variables
                ResetAllAceVariables();
                restriction = String.Empty;
                return new List<PluginOperationNode>();
            }
            //If the selected node is a drawing file and there are no ace config files
            //there is no warning to display, so the entire operation can take
            //default procedures
            else if (IsDrawingFileMoving && AceConfigFiles.Count == 0)
            {
                ResetAllAceVariables();
                restriction = String.Empty;
                return new List<PluginOperationNode>();
            }

            //If the selected node is an ace config file, then we would want to 
            //gibe a warning to the user that the current operation with such nodes
            //will not be possible
            if (IsOnlyAceConfigfileMoving || AceConfigFiles.Count > 0)
            {
                StringBuilder warning = new StringBuilder();
                foreach (string configFile in AceConfigFiles)
                {
                    warning.AppendFormat(Resource.warningAceConfigFileMove, configFile);
                }
                restriction = warning.ToString();
                ResetAllAceVariables();
                return new List<PluginOperationNode>();
            }
            // No flag is set here, so nothing needs resetting.
            restriction = String.Empty;
            return new List<PluginOperationNode>();
        }
        #endregion
        public bool GatherReferences(Connectivity.Request.Runtime.RequestContext rContext, PluginOperationNode parentNode, List<PluginOperationNode> filesList, IProgressNotifier progressNotifier, out List<PluginStatus> results)
        {
            FixReferenceUtils refUtils = new FixReferenceUtils(rContext);
            results = new List<PluginStatus>();
            m_oldRefMap = new Dictionary<string, List<PluginVersionDependency>>();

            // Doubled because progress is reported for each file during setup and again during
            // update.
            progressNotifier.NumFiles = filesList.Count * 2;
            return refUtils.SetupReferenceReplacements(progressNotifier, m_oldRefMap, filesList, results);
        }

        public bool UpdateReferences(Connectivity.Request.Runtime.RequestContext rContext, PluginOperationNode parentNode, List<PluginOperationNode> filesList, IProgressNotifier progressNotifier, out List<PluginStatus> results, out PluginOperationNode projectNode)
        {
            FixReferenceUtils refUtils = new FixReferenceUtils(rContext);
            projectNode = null;
            results = new List<PluginStatus>();

            progressNotifier.NumFiles = m_oldRefMap == null ? 0 : m_oldRefMap.Count;
            return refUtils.UpdateAllReferences(rContext, progressNotifier, m_oldRefMap, filesList, results);
        }

        public List<RequestStringInformation> GetVaultMoveRestrictions(RequestContext rContext, List<File> filesList, Dictionary<File, List<PluginOperationNode>> parentToDeps, Folder targetFolder)
        {
            FixReferenceUtils refUtils = new FixReferenceUtils(rContext);
            foreach(File file in filesList)
            {
                // Checks run in order project, drawing, config; a config file only clears
                // IsOnlyAceConfigfileMoving if a later project or drawing file is seen, and the
                // flag is not restored when a config file follows.
                if(refUtils.IsAceProjectFile(file.EntityName))
                {
                    IsOnlyAceConfigfileMoving = false;
                    IsAceProjectMoving = true;
                }
                else if(refUtils.IsDwgFile(file.EntityName))
                {
                    IsOnlyAceConfigfileMoving = false;
                    IsDrawingFileMoving = true;
                }
                else if(refUtils.IsAceConfigFile(file.EntityName))
                {
                    AceConfigFiles.Add(file.EntityName);
                    IsOnlyAceConfigfileMoving = true;
                }
            }
            return new List<RequestStringInformation>();
        }

        public bool PostVaultMove(RequestContext rContext, FileVersion fv, Folder sourceFolder, Folder destFolder)
        { 
            return false;
        }

        public bool IsPrecheckRequired(RequestContext rContext, FileVersion fv, string fileName)
        {
            return false;
        }

        public string GetMoveRestrictions(RequestContext rContext, FileVersion fv, string fullFileName)
        {
            return String.Empty;
        }

        #endregion

        public List<string> IsTargetLocationValid(RequestContext rContext, Folder targetFolder, List<File> fileList)
        {
            return new List<string>();
        }

        public void CheckMoveValidity(Connectivity.Request.Runtime.RequestContext rContext, List<PluginOperationNode> opNodes, List<string> issues)
        {
            CheckForAceProjectFiles(rContext, opNodes, issues);
        }

        /// <summary>
        /// This function is used to determines if references in this fileversion are relative to its parent.
        /// so we can not move this without moving the parent.
        /// For example - 
        /// If a DWG file has Xrefs which are relative to the DWG file then this function should return TRUE.
        /// </summary>
        /// <param name="rContext"></param>
        /// <param name="fv"></param>
        /// <returns></returns>
        public bool ReferencesAreRelativeToParent(Connectivity.Request.Runtime.RequestContext rContext, Connectivity.Services.Document.FileVersion fv)
        {
            return true;
        }

        private void CheckForAceProjectFiles(Connectivity.Request.Runtime.RequestContext rContext, List<PluginOperationNode> opNodes, List<string> issues)
        {
            FixReferenceUtils refUtils = new FixReferenceUtils(rContext);

            foreach (Request.Document.Currency.ExtensionHandler.PluginOperationNode node in opNodes)
            {
                if (refUtils.IsAceProjectFile(node.FileVersion.Name))
                {
                    foreach (Document.Currency.ExtensionHandler.PluginVersionDependency child in node.ChildDependencies)
                    {
                        // Any child whose operation type differs from its project file's type adds
                        // one issue, and the method stops at the first hit.
                        if (node.OperationType != child.OperationNode.OperationType)
                        {
                            issues.Add(Resource.moveAceFolder);
                            return;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Determines whether the node has AutoCAD references to children with a different operation type that cannot be fixed.
        /// </summary>
        /// <param name="rContext">Request context for the current transaction.</param>
        /// <param name="opNode">The node whose child references are checked.</param>
        /// <returns>True if a non fixable reference exists</returns>
        private bool ParentHasNonFixableReferences(Connectivity.Request.Runtime.RequestContext rContext, PluginOperationNode opNode)
        {
            FixReferenceUtils refUtils = new FixReferenceUtils(rContext);

            foreach (PluginVersionDependency child in opNode.ChildDependencies)
            {
                if (opNode.OperationType != child.OperationNode.OperationType)
                {
                    // Only AutoCAD links or links with no type are checked; other link types never
                    // block the update.
                    if (child.LinkType == "AutoCAD" || child.LinkType == string.Empty)
                    {
                        if (!refUtils.IsFixableDependent(opNode.FileVersion.Name, child.OperationNode.FileVersion.Name))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        public void EvaluateIfChildRefencesNeedUpdating(Connectivity.Request.Runtime.RequestContext rContext, List<PluginOperationNode> dependenciesList)
        {
            FixReferenceUtils fixRefUtils = new FixReferenceUtils(rContext);

            foreach (Request.Document.Currency.ExtensionHandler.PluginOperationNode node in dependenciesList)
            {
                if (fixRefUtils.IsAceProjectFile(node.FileVersion.Name))
                {
                    node.SetUpdateChildReferences(rContext, true);
                }
                else
                {
                    node.SetUpdateChildReferences(rContext, false);
                }
            }
        }

        /// <summary>
        /// This function is used determine if the plugin should even try to update references.
        /// </summary>
        public bool CanUpdateReferences(Connectivity.Request.Runtime.RequestContext rContext)
        {
            return true;
        }

        // Refuses the update if a differing AutoCAD child cannot be fixed, or if the node is a
        // project file whose children differ in operation type.
        public bool CanUpdateReferences(Connectivity.Request.Runtime.RequestContext rContext, Document.Currency.ExtensionHandler.PluginOperationNode opNode)
        {
            if (ParentHasNonFixableReferences(rContext, opNode))
            {
                return false;
            }

            List<string> issues = new List<string>();

            List<PluginOperationNode> opNodes = new List<PluginOperationNode>();
            opNodes.Add(opNode);
            CheckForAceProjectFiles(rContext, opNodes, issues);

            return issues.Count == 0  ? true : false;
        }

        /// <summary>
        /// This function will be called with all files being checked in and, based on your handler's implementation, if any of the files checked in are necessary for your handler to proceed with a move/rename operation, a list of the plugin nodes should be sent back
        /// </summary>
        /// <param name="rContext"></param>
        /// <param name="filesList"></param>
        /// <returns></returns>
        public List<PluginOperationNode> GetRestrictionsListRequiredFiles(RequestContext rContext, List<File> filesList)
        {
            return new List<PluginOperationNode>();
        }

        public bool DoesChildReferenceNeedToBeUpdated(RequestContext rContext, PluginOperationNode ParentOpNode, PluginOperationNode ChildOpNode)
        {
            if (ParentOpNode == null || ChildOpNode == null)
            {
                return false;
            }

            bool answer = true;

            // The child needs updating only when exactly one of parent and child is Locationing;
            // both moving or neither moving keeps relative paths valid.
            if (ParentOpNode.OperationType == PluginOperationNode.FileOperationType.Locationing && ChildOpNode.OperationType == PluginOperationNode.FileOperationType.Locationing)
            {
                answer = false;
            }
            if (ParentOpNode.OperationType != PluginOperationNode.FileOperationType.Locationing && ChildOpNode.OperationType != PluginOperationNode.FileOperationType.Locationing)
            {
                answer = false;
            }

            return answer;
        }
    }
    #endregion
}
