/*
 * Declares what a pack-and-go asks of the handler for a file's extension: the files a version
 * takes along, the project file that goes with a file, and a step run on the project file's
 * version with its vault and local paths.
 */
using System.Collections.Generic;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using File = Connectivity.Services.Document.File;

namespace Connectivity.Request.Document.Currency.ExtensionHandler
{
    /// <summary> Gathers the files a pack-and-go of a file of the extension takes along. </summary>
    public interface IPackAndGoExtensionHandler
    {
        /// <summary>
        /// Gives its results only through the out parameters, as a list of nodes and a separate
        /// project-file node, and the boolean flags are passed in unchanged.
        /// </summary>
        void GetDependents(RequestContext rContext, FileVersion fileVersion, bool getLatest, bool releasedBiased, bool isRevisionSupported, bool includeRelatedDocs, bool includeParents, bool recurseParents, bool includeDependents, bool includeAttachments, out List<PluginOperationNode> opNodeList, out PluginOperationNode projectFile);

        File GetProjectForFile(RequestContext rContext, File file);

        void PreProcess(RequestContext rContext, FileVersion projectFileVersion, string projectFileVirtualPath, string projectFileLocalPath);
    }
}
