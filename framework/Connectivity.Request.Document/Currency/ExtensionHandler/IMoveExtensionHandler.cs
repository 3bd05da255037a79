/*
 * Takes two kinds of input: PluginOperationNode lists for updating references, and File and Folder
 * objects for the checks of a move inside the vault. Results come back as flags, restriction
 * texts, lists of issues, or PluginStatus lists through out parameters.
 */
using System.Collections.Generic;
using Connectivity.Request.Common.Currency;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using File = Connectivity.Services.Document.File;

namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary>
    /// Moves and renames the files of an extension in the vault and repairs the references that
    /// the files moved break.
    /// </summary>
    public interface IMoveExtensionHandler
    {
        bool FileNeedsUpdateReferences(RequestContext rContext, FileVersion.Path vp);

        /// <summary>
        /// Its only output is excludeList, the nodes left out of the update.
        /// </summary>
        void OptimizeFilesToBeUpdated(RequestContext rContext, List<PluginOperationNode> opNodes, out List<PluginOperationNode> excludeList);

        bool ParentNeedsUpdateReferences(RequestContext rContext, FileVersion.Path parentVp, VirtualFolder selectFolder);

        /// <summary>
        /// Returns the extra nodes and gives a restriction text through its out parameter.
        /// </summary>
        List<PluginOperationNode> GatherAdditionalDependencies(RequestContext rContext, PluginOperationNode rootOpNode, out string restriction);

        /// <summary>
        /// This member and UpdateReferences both take a parent node with its file list and report
        /// statuses; UpdateReferences also hands back a node through projectNode.
        /// </summary>
        bool GatherReferences(RequestContext rContext, PluginOperationNode parentNode, List<PluginOperationNode> filesList, IProgressNotifier progressNotifier, out List<PluginStatus> results);

        bool UpdateReferences(RequestContext rContext, PluginOperationNode parentNode, List<PluginOperationNode> filesList, IProgressNotifier progressNotifier, out List<PluginStatus> results, out PluginOperationNode projectNode);

        bool IsPrecheckRequired(RequestContext rContext, FileVersion fv, string fileName);

        string GetMoveRestrictions(RequestContext rContext, FileVersion fv, string fullFileName);

        bool ReferencesAreRelativeToParent(RequestContext rContext, FileVersion fv);

        /// <summary>
        /// Reports by adding to the issues list passed in rather than returning, so the caller
        /// creates and reads that list.
        /// </summary>
        void CheckMoveValidity(RequestContext rContext, List<PluginOperationNode> opNodes, List<string> issues);

        /// <summary>
        /// Takes a map from each file to its dependent nodes plus the target folder, and returns
        /// each message as a short and a long text.
        /// </summary>
        List<RequestStringInformation> GetVaultMoveRestrictions(RequestContext rContext, List<File> filesList, Dictionary<File, List<PluginOperationNode>> parentToDeps, Folder targetFolder);

        bool PostVaultMove(RequestContext rContext, FileVersion fv, Folder sourceFolder, Folder destFolder);

        /// <summary>
        /// Returns a list of strings rather than a flag.
        /// </summary>
        List<string> IsTargetLocationValid(RequestContext rContext, Folder targetFolder, List<File> fileList);

        void EvaluateIfChildRefencesNeedUpdating(RequestContext rContext, List<PluginOperationNode> dependenciesList);

        /// <summary>
        /// Two overloads: one asks about the handler as a whole, the other about a single node.
        /// </summary>
        bool CanUpdateReferences(RequestContext rContext);

        bool CanUpdateReferences(RequestContext rContext, PluginOperationNode opNode);

        List<PluginOperationNode> GetRestrictionsListRequiredFiles(RequestContext rContext, List<File> filesList);

        bool DoesChildReferenceNeedToBeUpdated(RequestContext rContext, PluginOperationNode ParentOpNode, PluginOperationNode ChildOpNode);
    }
}
