/*
 * Handles moves of Navisworks files, and most members give fixed answers: false, empty lists, or
 * success with no results, so this handler rewrites no references itself. The main logic is
 * OptimizeFilesToBeUpdated. It puts a node on the exclude list when the node has no links at all.
 * It also excludes a node when each of its non-manual parent and child links has the NAVISWORKS
 * type and joins two nodes whose operation is Move, Pin or None. CanUpdateReferences for a single
 * node and EvaluateIfChildRefencesNeedUpdating use the same test for a child link that blocks
 * updating or needs updating.
 */
using System;
using System.Collections.Generic;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Services;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.ExtensionHandler.Navisworks.Internal
{
    /// <summary>
    /// Registers the handler for the three Navisworks extensions with Autodesk as file owner, the
    /// same set the command validator uses.
    /// </summary>
    [ExtensionHandler("nwf" , "nwd" , "nwc", FileOwner = FileOwner.Autodesk)]
    class MoveExtensionHandler : IMoveExtensionHandler
    {
        #region link types
        // Link type is the relationship of the child doc to the parent (ie xref or attachment)
        private const string NAVISWORKSLINKTYPE = "NAVISWORKS";
        #endregion
        /// <summary>
        /// A moved Navisworks file is never reported as needing its own references rewritten.
        /// </summary>
        public bool FileNeedsUpdateReferences(
            RequestContext rContext, 
            FileVersion.Path vp)
        {
            return false;
        
        }

        /// <summary>
        /// Fills excludeList with the nodes of opNodes that can be left out of the reference
        /// update, and leaves the rest to be updated; an empty opNodes gives an empty excludeList.
        /// </summary>
        public void OptimizeFilesToBeUpdated(
            RequestContext rContext,
            List<PluginOperationNode> opNodes,
            out List<PluginOperationNode> excludeList)
        {
            excludeList = new List<PluginOperationNode>();
            foreach (PluginOperationNode opNode in opNodes)
            {
                // A node with no parent and no child links has nothing to keep in step, so it is
                // excluded without further checks.
                if (opNode.ParentDependencies.Count == 0 && opNode.ChildDependencies.Count == 0)
                {
                    excludeList.Add(opNode);
                    continue;
                }

                bool canExclude = true;
                // Each parent must pass before the node's own children are checked; one failing
                // parent ends the parent loop.
                foreach (PluginOperationNode parentNode in opNode.ParentDependencies)
                {
                    PluginVersionDependency linkToNode = null;
                    foreach (PluginVersionDependency childRef in parentNode.ChildDependencies)
                    {
                        // Matches by object identity, not equality; if the parent holds several
                        // links to this node, only the last one found is checked.
                        if (ReferenceEquals(childRef.OperationNode, opNode))
                            linkToNode = childRef;
                    }
                    // A parent with no link back to this node, or with a manually added link,
                    // never blocks exclusion. For example, a Move node under a Move parent joined
                    // by a NAVISWORKS link stays excludable, but the same link with type XREF sets
                    // canExclude to false.
                    if (linkToNode != null && !linkToNode.ManualAdd
                        && !IsNavisworksLinkUnaffected(opNode, parentNode, linkToNode))
                    {
                        canExclude = false;
                        break;
                    }
                }

                // The child links are checked only when every parent link has passed.
                if (canExclude)
                {
                    foreach (PluginVersionDependency childRef in opNode.ChildDependencies)
                    {
                        // A child link keeps the node in the update when it was not added by hand
                        // and either end's operation is not optimizable or the link type is not
                        // NAVISWORKS.
                        if (!childRef.ManualAdd
                            && !IsNavisworksLinkUnaffected(opNode, childRef.OperationNode, childRef))
                        {
                            canExclude = false;
                            break;
                        }
                    }
                }

                if (canExclude)
                    excludeList.Add(opNode);
            }
        }

        /// <summary>
        /// Returns true only when both nodes' operations are Move, Pin or None and the link type
        /// equals NAVISWORKS exactly; the string comparison is case-sensitive, so "Navisworks"
        /// fails.
        /// </summary>
        private static bool IsNavisworksLinkUnaffected(PluginOperationNode node, PluginOperationNode otherNode, PluginVersionDependency link)
        {
            return IsOptimizableOperation(node.OperationType)
                && IsOptimizableOperation(otherNode.OperationType)
                && link.LinkType == NAVISWORKSLINKTYPE;
        }

        /// <summary>
        /// Move, Pin and None are the only operation types that let a link be skipped; any other
        /// type returns false.
        /// </summary>
        private static bool IsOptimizableOperation(PluginOperationNode.FileOperationType operationType)
        {
            return operationType == PluginOperationNode.FileOperationType.Move
                || operationType == PluginOperationNode.FileOperationType.Pin
                || operationType == PluginOperationNode.FileOperationType.None;
        }

        /// <summary>
        /// A parent is never reported as needing its references updated when a Navisworks file
        /// moves into the selected folder.
        /// </summary>
        public bool ParentNeedsUpdateReferences(
            RequestContext rContext, 
            FileVersion.Path parentVp, 
            VirtualFolder selectFolder)
        {
            return false;
        }

        /// <summary>
        /// Adds no extra dependencies and reports an empty restriction string.
        /// </summary>
        public List<PluginOperationNode> GatherAdditionalDependencies(
            RequestContext rContext, 
            PluginOperationNode rootOpNode, out string restriction)
        {
            restriction = string.Empty;
            return new List<PluginOperationNode>();
        }

        /// <summary>
        /// Reports success with an empty status list, so no references are gathered for the parent.
        /// </summary>
        public bool GatherReferences(
            RequestContext rContext,
            PluginOperationNode parentNode,
            List<PluginOperationNode> filesList,
            IProgressNotifier progressNotifier, 
            out List<PluginStatus> results)
        {
            results = new List<PluginStatus>();
            return true;
        }

        /// <summary>
        /// Reports success with no statuses and a null projectNode, so callers must allow for a
        /// null project node.
        /// </summary>
        public bool UpdateReferences(
            RequestContext rContext, 
            PluginOperationNode parentNode, 
            List<PluginOperationNode> filesList,
            IProgressNotifier progressNotifier, 
            out List<PluginStatus> results, out PluginOperationNode projectNode)
        {
            results = new List<PluginStatus>();
            projectNode = null;
            return true;
        }

        /// <summary>
        /// No precheck is requested before a Navisworks file is moved.
        /// </summary>
        public bool IsPrecheckRequired(RequestContext rContext, Connectivity.Services.Document.FileVersion fv, string fileName)
        {
            return false;
        }

        /// <summary>
        /// Returns an empty list, so no move restrictions are added for any file or target folder.
        /// </summary>
        public List<Request.Common.Currency.RequestStringInformation> GetVaultMoveRestrictions(RequestContext rContext, List<Connectivity.Services.Document.File> fileList, Dictionary<Connectivity.Services.Document.File, List<PluginOperationNode>> parentToDeps, Folder targetFolder)
        {
            return new List<Request.Common.Currency.RequestStringInformation>();
        }

        public string GetMoveRestrictions(RequestContext rContext, Connectivity.Services.Document.FileVersion fv, string fileName)
        {
            //I Only needed this function for vault 2011 version of the software.  Since 2012 version we are returning empty string.
            return string.Empty; 
        }

        /// <summary>
        /// Adds nothing to issues, so no move validity problems are raised here.
        /// </summary>
        public void CheckMoveValidity(RequestContext rContext, List<PluginOperationNode> opNodes, List<string> issues)
        {
        }

        /// <summary>
        /// Returns false after each move and does no follow-up work.
        /// </summary>
        public bool PostVaultMove(RequestContext rContext, Connectivity.Services.Document.FileVersion fv, Connectivity.Services.Document.Folder sourceFolder, Connectivity.Services.Document.Folder destFolder)
        {
            return false;
        }

        /// <summary>
        /// An empty issue list means any target folder is accepted for these files.
        /// </summary>
        public List<string> IsTargetLocationValid(RequestContext rContext, Folder targetFolder, List<File> FileList)
        {
            return new List<string>();
        }

        /// <summary>
        /// EvaluateIfChildRefencesNeedUpdating
        /// --Was privously used to determine if a child reference needed updating
        /// </summary>
        /// <param name="rContext"></param>
        /// <param name="dependenciesList"></param>
        public void EvaluateIfChildRefencesNeedUpdating(RequestContext rContext, List<PluginOperationNode> dependenciesList)
        {
            // Sets the update-child-references flag on every node in the list, false unless one
            // child link meets the test below.
            foreach (PluginOperationNode opNode in dependenciesList)
            {
                bool needToUpdate = false;
                // A null or empty child list sets the flag to false explicitly instead of leaving
                // it unset.
                if (opNode.ChildDependencies == null || opNode.ChildDependencies.Count <= 0)
                {
                    opNode.SetUpdateChildReferences(rContext, needToUpdate);
                    continue;
                }
                else
                {
                    foreach (PluginVersionDependency childRef in opNode.ChildDependencies)
                    {
                        // A child link needs updating when it was not added by hand, is not a
                        // NAVISWORKS link, points to a file not classed as DesignVisualization,
                        // and its node's operation differs from the parent's. For example, a Move
                        // parent with an XREF link to a Pin child sets the flag to true.
                        if ((!childRef.ManualAdd)
                            && (childRef.LinkType != NAVISWORKSLINKTYPE)
                            && (childRef.OperationNode.FileVersion.FileClass != Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification.DesignVisualization)
                            && childRef.OperationNode.OperationType != opNode.OperationType)
                        {
                            needToUpdate = true;
                            break;
                        }
                    }
                    opNode.SetUpdateChildReferences(rContext, needToUpdate);
                }
                
            }
        }

        /// <summary>
        /// The overload without a node always answers false, while the per-node overload below can
        /// answer true.
        /// </summary>
        public bool CanUpdateReferences(RequestContext rContext)
        {
            return false;
        }

        public bool CanUpdateReferences(RequestContext rContext, PluginOperationNode opNode)
        {         
            bool canUpdate = true;
            // Only Move or Pin nodes can have their references updated; any other operation gives
            // false without checking children.
            if (opNode.OperationType == PluginOperationNode.FileOperationType.Move || opNode.OperationType == PluginOperationNode.FileOperationType.Pin)
            {
                foreach (PluginVersionDependency childRef in opNode.ChildDependencies)
                {
                    // Uses the same child test as EvaluateIfChildRefencesNeedUpdating; a matching
                    // link makes canUpdate false, so a Move node with no child links returns true.
                    if ((!childRef.ManualAdd)
                            && (childRef.LinkType != NAVISWORKSLINKTYPE)
                            && (childRef.OperationNode.FileVersion.FileClass != Connectivity.Proxies.Document.DocumentServiceProxy.FileClassification.DesignVisualization)
                            && childRef.OperationNode.OperationType != opNode.OperationType)
                    {
                        canUpdate = false;
                        break;
                    }
                }
            }
            else
            {
                canUpdate = false;
            }
            return canUpdate;
        }
        
        /// <summary>
        /// No extra required files are listed for restrictions.
        /// </summary>
        public List<PluginOperationNode> GetRestrictionsListRequiredFiles(RequestContext rContext, List<File> filesList)
        {
            return new List<PluginOperationNode>();
        }
            
        /// <summary>
        /// References inside these files are never treated as relative to the parent.
        /// </summary>
        public bool ReferencesAreRelativeToParent(RequestContext rContext, Connectivity.Services.Document.FileVersion fv)
        {
                return false;
        }

        /// <summary>
        /// No child reference is reported as needing an update, whatever the parent and child nodes
        /// are.
        /// </summary>
        public bool DoesChildReferenceNeedToBeUpdated(RequestContext rContext, PluginOperationNode ParentOpNode, PluginOperationNode ChildOpNode)
        {
            return false;
        }
    }
}
