using System.Collections.Generic;
using System.Linq;
using Connectivity.Explorer.Foundation.Controls;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Document.Request.File;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document.Controls
{
    /// <summary>
    /// The uses tree: a file version and, level by level, the file versions it references or
    /// attaches, at the revisions its own revision uses (released ones first when asked).
    /// </summary>
    public class FileUsesTree : EntityRelationshipTree
    {
        public FileUsesTree()
        {
        }

        /// <summary> A tree named after the service (the tab) that shows it. </summary>
        public FileUsesTree(string serviceName)
        {
            Name = serviceName;
        }

        public int DirectChildrenCount
        {
            get { return DirectCount; }
        }

        public int TotalChildrenCount
        {
            get { return TotalCount; }
        }

        public PropertyProvider PropertyProvider { get; private set; }

        public FolderViewData FolderViewData { get; private set; }

        public void LoadEntity_RevisionBased(FileVersion fileVersion, PropertyProvider propertyProvider, FolderViewData folderViewData, bool isLatest, bool releaseBiased)
        {
            PropertyProvider = propertyProvider;
            FolderViewData = folderViewData;
            Load(fileVersion, e => GetChildren(e as FileVersion, releaseBiased), e => e is FileVersion && ((FileVersion)e).File.Cloaked);
        }

        private static IEnumerable<object> GetChildren(FileVersion fileVersion, bool releaseBiased)
        {
            if (fileVersion == null)
                return Enumerable.Empty<object>();
            var request = new GetRevisionFileDependencyAssociations(VaultUtils.Connection, new List<FileVersion> { fileVersion },
                FileAssociationTypeEnum.None, false, FileAssociationTypeEnum.All, false, true, false, releaseBiased);
            request.Execute(new RequestContext());
            return (request.Result.FirstOrDefault() ?? new List<FileVersion.Dependency>())
                .Where(d => d.Parent != null && d.Parent.Id == fileVersion.Id && d.Child != null)
                .Select(d => (object)d.Child).Distinct().ToList();
        }
    }
}
