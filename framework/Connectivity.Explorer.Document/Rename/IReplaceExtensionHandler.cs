using System.Collections.Generic;
using Connectivity.Request.Document.Currency;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// Replaces a file in the files that reference it, handed out by an extension handler for
    /// "document.replace": it names the files the replace touches (GetDependents, with the
    /// replaced file first), checks the replacement (ValidateReplaceFile), warns of local changes
    /// that are lost (GetDataLossWarnings), prepares the download (PreDownload) and repoints the
    /// references of the downloaded parents (UpdateReferences).
    /// </summary>
    public interface IReplaceExtensionHandler
    {
        List<PluginOperationNode> GetDependents(FileVersion fileVersion);

        List<PluginOperationNode> GetAdditionalDependents(PluginOperationNode parentOpNode);

        bool IsFixableDependent(PluginOperationNode parent, PluginOperationNode child);

        List<PluginStatus> UpdateReferences(List<PluginOperationNode> opNodes, IProgressNotifier progressNotifier, out string projectNodeUsed);

        string ValidateReplaceFile(File origFile, List<PluginOperationNode> deps, File newFile, Folder newFolder);

        string GetReplaceFileRestriction(string fullFileName);

        bool IsPrecheckRequired(string fileName);

        string GetDataLossWarnings(string parentName, out List<PluginStatus> warningsList);

        bool IsReplaceWithGrandParentAllowed();

        void PreDownload(FileResolutionSettings resolveSettings, Dictionary<string, string> virtualToLocalPathMap);
    }
}
