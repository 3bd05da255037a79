using System.Collections.Generic;
using System.Linq;
using Connectivity.Request.Foundation.Currency;
using File = Connectivity.Services.Document.File;
using Folder = Connectivity.Services.Document.Folder;

namespace Connectivity.Explorer.Document.ViewModel
{
    /// <summary> Gathers the contents of the selected folders: their sub-folders and the latest versions of their files. </summary>
    public class FolderRelationshipGatherer : EntityRelationshipGatherer
    {
        public FolderRelationshipGatherer(List<IEntity> folders)
            : base(folders)
        {
        }

        protected override IEnumerable<IEntity> GetChildren(IEntity entity)
        {
            Folder folder = entity as Folder;
            if (folder == null)
                return Enumerable.Empty<IEntity>();
            return folder.GetFolders().Cast<IEntity>().Concat(folder.GetLatestFileVersions(File.Attributes.None).Cast<IEntity>());
        }
    }

    /// <summary> Gathers the selected custom objects; the document server keeps no links below them, so they have no children. </summary>
    public class CustomEntityRelationshipGatherer : EntityRelationshipGatherer
    {
        public CustomEntityRelationshipGatherer(IEnumerable<IEntity> customEntities)
            : base(customEntities)
        {
        }

        protected override IEnumerable<IEntity> GetChildren(IEntity entity)
        {
            return Enumerable.Empty<IEntity>();
        }
    }
}
