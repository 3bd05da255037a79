using System.Collections.Generic;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Request.Document.Shared.Utils
{
    /// <summary> The files a pack-and-go package takes along with the selected one. </summary>
    public static class PackAndGoHelperMethods
    {
        /// <summary>
        /// The selected version's vault path first, then the paths of its dependents (all levels)
        /// and of its parents (all levels, or the direct ones) as asked. Related documents and
        /// attachments stand among the dependencies the server gives, so they come with them.
        /// </summary>
        public static List<FileVersion.Path> GetAssociatedFilePaths(RequestContext rContext, FileVersion fileVersion, bool getLatest, bool releasedBiased, bool isRevisionSupported,
            bool includeRelatedDocs, bool includeParents, bool recurseParents, bool includeDependents, bool includeAttachments)
        {
            List<FileVersion.Path> paths = new List<FileVersion.Path> { new FileVersion.Path(fileVersion, FileUtils.VirtualPathOf(fileVersion)) };
            File.Attributes attributes = File.Attributes.None;
            if (includeDependents)
                paths.AddRange(fileVersion.GetChildPaths(true, getLatest, attributes, releasedBiased));
            if (includeParents)
            {
                List<List<FileVersion.Path>> parents = DocServices.Instance.GetPathAssociations(new[] { fileVersion }, FileVersion.DependencyRelationEnum.Parents, recurseParents, getLatest, attributes, releasedBiased);
                if (parents.Count > 0)
                    paths.AddRange(parents[0]);
            }
            return paths;
        }

        /// <summary>
        /// The nodes of the files <see cref="GetAssociatedFilePaths"/> names, the selected one first:
        /// one node per file, at the vault path it is first named under, holding the newest version
        /// named.
        /// </summary>
        public static List<PluginOperationNode> GetAllDependents(RequestContext rContext, FileVersion fileVersion, bool getLatest, bool releasedBiased, bool isRevisionSupported,
            bool includeRelatedDocs, bool includeParents, bool recurseParents, bool includeDependents, bool includeAttachments)
        {
            List<PluginOperationNode> nodes = new List<PluginOperationNode>();
            Dictionary<long, PluginOperationNode> byMaster = new Dictionary<long, PluginOperationNode>();
            foreach (FileVersion.Path path in GetAssociatedFilePaths(rContext, fileVersion, getLatest, releasedBiased, isRevisionSupported,
                includeRelatedDocs, includeParents, recurseParents, includeDependents, includeAttachments))
            {
                PluginOperationNode node;
                if (!byMaster.TryGetValue(path.File.MasterId, out node))
                {
                    node = new PluginOperationNode(path.FileVersion, path.VirtualPath);
                    byMaster.Add(path.File.MasterId, node);
                    nodes.Add(node);
                }
                else if (path.FileVersion.VersionNumber > node.FileVersion.VersionNumber)
                {
                    node.FileVersion = path.FileVersion;
                }
            }
            return nodes;
        }
    }
}
