using System.Collections.Generic;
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
    }
}
