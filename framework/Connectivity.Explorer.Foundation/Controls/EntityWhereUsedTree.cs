using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Document.Request.File;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Foundation.Controls
{
    /// <summary>
    /// The where-used tree: a file version and, level by level, the file versions that reference or
    /// attach it (at their latest or, when asked, released revisions).
    /// </summary>
    public class EntityWhereUsedTree : EntityRelationshipTree
    {
        public int DirectParents
        {
            get { return DirectCount; }
        }

        public int TotalParents
        {
            get { return TotalCount; }
        }

        /// <summary> The property provider of the tree's columns. </summary>
        public PropertyProvider PropertyProvider { get; private set; }

        public void LoadEntity(object entity, PropertyProvider propertyProvider, bool isLatest, bool releaseBiased, IEnumerable filterOptions)
        {
            PropertyProvider = propertyProvider;
            Load(entity, e => GetParents(e as FileVersion, isLatest, releaseBiased), e => e is FileVersion && ((FileVersion)e).File.Cloaked);
        }

        /// <summary>
        /// The files linking a version of the version's revision or, at latest, any version of its
        /// file; each file once, in its newest linking version.
        /// </summary>
        private static IEnumerable<object> GetParents(FileVersion fileVersion, bool isLatest, bool releaseBiased)
        {
            if (fileVersion == null)
                return Enumerable.Empty<object>();
            var connection = Connectivity.Explorer.Framework.ExplorerApp.Application.GetVdfConnection();
            var versions = new GetFileVersions(connection, fileVersion.File, false);
            versions.Execute(new RequestContext());
            List<FileVersion> children = versions.Result.Where(v => isLatest || v.RevisionInfo.Order == fileVersion.RevisionInfo.Order).ToList();
            var request = new GetRevisionFileDependencyAssociations(connection, children, FileAssociationTypeEnum.All, false, FileAssociationTypeEnum.None, false, true, false, releaseBiased);
            request.Execute(new RequestContext());
            return request.Result.Where(l => l != null).SelectMany(l => l)
                .Where(d => d.Child != null && children.Any(c => c.Id == d.Child.Id) && d.Parent != null)
                .GroupBy(d => d.Parent.MasterId).Select(g => (object)g.OrderBy(d => d.Parent.VersionNumber).Last().Parent).ToList();
        }
    }
}
