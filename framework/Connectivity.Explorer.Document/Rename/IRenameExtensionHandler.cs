using System.Collections.Generic;
using Connectivity.Request.Document.Currency;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// Renames the local copies of one kind of file for the rename command, handed out by an
    /// extension handler for "document.rename": it names the files that must change with the file
    /// (GetDependents), records each new name (AcquireRename), renames (DoRename) and finishes
    /// (PostProcess, OnRenameSucceeded).
    /// </summary>
    public interface IRenameExtensionHandler
    {
        List<PluginOperationNode> GetDependents(FileVersion fileVersion, bool includeDwf, ref GetFileVersionDependentsHelper fvdHelper);

        List<PluginOperationNode> GetAdditionalDependents(PluginOperationNode parentOpNode);

        bool IsFixableDependent(PluginOperationNode parent, PluginOperationNode child);

        void AcquireRename(File childFile, string newName, bool updatePartNumber, List<PluginOperationNode> opNodes);

        bool DoRename(IProgressNotifier progressNotifier, out List<RenameResult> renameResults, out Dictionary<string, string> mapProjectNodeUsed);

        bool PostProcess(IProgressNotifier progressNotifier, out List<RenameResult> renameResults);

        string GetRenameFileRestriction(string fullFileName);

        bool IsPrecheckRequired(FileVersion fileVersion);

        bool SupportsPartNumber(string fileName);

        bool IsProjectFile(string fileName);

        void OnRenameSucceeded(ref List<RenameResult> renameResults);
    }
}
