using System.Collections.Generic;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// The application's say in a rename: told the renamed file's node first, then asked for each
    /// parent whether its children still allow the rename.
    /// </summary>
    public interface IRenameProvider
    {
        void PrepareToProcessParent(PluginOperationNode targetNode);

        bool ProcessParentChildren(PluginOperationNode parentNode, List<FileVersion.Dependency> allChildren);
    }
}
