using System.Collections.Generic;
using System.Linq;
using Connectivity.Request.Foundation.Currency;
using CustomEntity = Connectivity.Services.Document.CustomEntity;

namespace Connectivity.Explorer.Document
{
    public static partial class RequestWrapper
    {
        /// <summary> Links the folder to each entity; the entities that are now linked. </summary>
        public static List<IEntity> AddFolderLinksRequestWrapper(Autodesk.Connectivity.WebServices.Folder folder, List<IEntity> entities)
        {
            return AddLinks("FLDR", folder.Id, entities);
        }

        /// <summary> Links the custom object to each entity; the entities that are now linked. </summary>
        public static List<IEntity> AddCustomEntityLinksRequestWrapper(CustomEntity customEntity, List<IEntity> entities)
        {
            return AddLinks("CUSTENT", customEntity.Id, entities);
        }

        private static List<IEntity> AddLinks(string parentClassId, long parentId, List<IEntity> entities)
        {
            long[] linked = VaultUtils.Connection.WebServiceManager.DocumentService.AddLinks(parentClassId, parentId,
                entities.Select(e => e.ServerEntityClassId).ToArray(), entities.Select(e => e.EntityMasterId).ToArray());
            return entities.Where(e => linked.Contains(e.EntityMasterId)).ToList();
        }
    }
}
