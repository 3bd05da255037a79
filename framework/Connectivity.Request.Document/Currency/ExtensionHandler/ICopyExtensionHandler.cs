/*
 * Most members work on PluginOperationNode lists: GetDependents builds nodes from a file version,
 * other members rework or inspect those lists, and the copy members report outcomes through out
 * lists of PluginStatus. Nearly every member takes the request context first.
 */
using System.Collections.Generic;
using Connectivity.Request.Document.Internal.Utils;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using File = Connectivity.Services.Document.File;

namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary>
    /// Copies the files of an extension with their references (copy design): gathers the
    /// dependents, offers the operations each file allows and writes the copies with their
    /// references repointed.
    /// </summary>
    public interface ICopyExtensionHandler
    {
        /// <summary>
        /// Works on a bare file version rather than an operation node.
        /// </summary>
        bool OperationIsSupportedForSelection(RequestContext rContext, FileVersion fv);

        /// <summary>
        /// These four each take the copy list and return a list, so a caller should use the
        /// returned list rather than assume the one passed in was changed.
        /// </summary>
        List<PluginOperationNode> RemoveDocumentation(RequestContext rContext, List<PluginOperationNode> copyList);

        List<PluginOperationNode> IncludeDocumentation(RequestContext rContext, List<PluginOperationNode> copyList);

        List<PluginOperationNode> IncludeAttachments(RequestContext rContext, List<PluginOperationNode> copyList);

        List<PluginOperationNode> ExcludeAttachments(RequestContext rContext, List<PluginOperationNode> copyList);

        /// <summary>
        /// includeRelatedDocs and getLatest choose which dependents come back; the
        /// CircularReferenceManager comes from the caller, so one manager can be shared across
        /// several calls.
        /// </summary>
        List<PluginOperationNode> GetDependents(RequestContext rContext, FileVersion fileVersion, bool includeRelatedDocs, bool getLatest, CircularReferenceManager circularReferenceManager);

        /// <summary>
        /// Returns an overall flag, gives a status list through copyResults and reports progress to
        /// the notifier passed in.
        /// </summary>
        bool DoCopy(RequestContext rContext, IProgressNotifier iProgressNotifier, List<PluginOperationNode> depNodes, out List<PluginStatus> copyResults);

        bool PreCopy(RequestContext rContext, List<PluginOperationNode> copyFiles);

        /// <summary>
        /// Besides the statuses, gives mapProjectNodeUsed, a dictionary from node to string.
        /// </summary>
        bool PostCopy(RequestContext rContext, IProgressNotifier iProgressNotifier, out List<PluginStatus> copyResults, out Dictionary<PluginOperationNode, string> mapProjectNodeUsed);

        /// <summary>
        /// This member and GetStateChangeAction both take the operation to switch to and the node;
        /// one returns a restriction text, the other a state-change action.
        /// </summary>
        string GetOperationStateRestriction(RequestContext rContext, PluginOperationNode.FileOperationType newOpType, PluginOperationNode opNode);

        /// <summary>
        /// Takes the whole list together with one node, coneNode, so the operations can be worked
        /// out again across the list.
        /// </summary>
        void RecalculateAvailableOperations(RequestContext rContext, List<PluginOperationNode> copyFilesList, PluginOperationNode coneNode);

        string GetCopyRestrictions(RequestContext rContext, string fullFileName, PluginOperationNode rootOpNode);

        PluginOperationNode.FileOperationType[] GetAvailableOperations(RequestContext rContext, PluginOperationNode opNode);

        void MatchName(RequestContext rContext, PluginOperationNode opNode);

        bool IsFileAffectedByChildDeps(RequestContext rContext, PluginOperationNode opNode);

        PluginStateChangeAction GetStateChangeAction(RequestContext rContext, PluginOperationNode.FileOperationType newOp, PluginOperationNode opNode);

        bool IsDocumentationAvailable(RequestContext rContext);

        bool IsSupportingDocumentation(RequestContext rContext, FileVersion fv);

        bool IsProjectFile(RequestContext rContext, string fileName);

        VirtualFolder GetRootFolderName(RequestContext rContext);

        bool GetCopyToNewFolder(RequestContext rContext);

        VirtualFolder GetBaseFolderName(RequestContext rContext);

        /// <summary>
        /// Returns a text and fills warningsList with statuses for the given parents.
        /// </summary>
        string GetDataLossWarnings(RequestContext rContext, List<PluginOperationNode> parentsList, out List<PluginStatus> warningsList);

        /// <summary>
        /// Set here and read back by GetUpdatePartNumber, so the handler keeps this flag between
        /// calls.
        /// </summary>
        void SetUpdatePartNumber(RequestContext rContext, bool updatePartNumer);

        bool GetUpdatePartNumber(RequestContext rContext);

        bool GetSupportsPartNumber(RequestContext rContext);

        bool GetHasCloakedFiles(RequestContext rContext);

        bool GetConifyChildren(RequestContext rContext);

        string ValidateReplaceFile(RequestContext rContext, File originalFile, File newFile);

        bool IsOutOfConeLibrary(RequestContext rContext, PluginOperationNode opNode);

        bool IsOperationSupported(RequestContext rContext, PluginOperationNode opNode, PluginOperationNode.FileOperationType opType, bool checkAdditional);
    }
}
