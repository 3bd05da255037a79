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
            Load(entity, e => GetParents(e as FileVersion, releaseBiased), e => e is FileVersion && ((FileVersion)e).File.Cloaked);
        }

        private static IEnumerable<object> GetParents(FileVersion fileVersion, bool releaseBiased)
        {
            if (fileVersion == null)
                return Enumerable.Empty<object>();
            var request = new GetRevisionFileDependencyAssociations(Connectivity.Explorer.Framework.ExplorerApp.Application.GetVdfConnection(),
                new List<FileVersion> { fileVersion }, FileAssociationTypeEnum.All, false, FileAssociationTypeEnum.None, false, true, false, releaseBiased);
            request.Execute(new RequestContext());
            return (request.Result.FirstOrDefault() ?? new List<FileVersion.Dependency>())
                .Where(d => d.Child != null && d.Child.Id == fileVersion.Id && d.Parent != null)
                .Select(d => (object)d.Parent).Distinct().ToList();
        }
    }
}
