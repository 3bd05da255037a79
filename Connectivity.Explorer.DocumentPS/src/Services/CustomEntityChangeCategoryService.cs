namespace Connectivity.Explorer.DocumentPS.Services
{
    using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
    using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
    using Connectivity.Request.Foundation.Shared;
    using System.Collections.Generic;
    using System.Linq;
    using IEntity = Connectivity.Request.Foundation.Currency.IEntity;
    using Resource = Connectivity.Explorer.DocumentPS.Resource;
    using CustomEntity = Connectivity.Services.Document.CustomEntity;

    /// <summary>
    /// Category service for custom objects. It works as the folders' service does, with the
    /// custom objects' relationship features, view option, settings key, update call and title.
    /// </summary>
    public class CustomEntityChangeCategoryService : FolderChangeCategoryService
    {
        public override RelationshipFeatures GetSupportedRelationshipFeatures()
        {
            // As for state changes, custom objects have no dependencies or where-used relations.
            return new RelationshipFeatures(ERelationshipFeatures.IncludeRecursiveChildren | ERelationshipFeatures.IncludeLinks);
        }

        public override EViewOptions GetSupportedViewOptions()
        {
            return EViewOptions.Relationships;
        }

        public override string RelationshipPreferencesCategoryName()
        {
            return "ChangeCustomEntityCategory Dialog RelationshipOptions";
        }

        public override IList<IEntity> SubmitChanges(Connection vdfConn,
            IEnumerable<IEntity> entities, List<EntityCategory> categories, string comments)
        {
            // Entities and categories are paired by position. A count mismatch returns null
            // without sending any request.
            if (entities.Count() != categories.Count())
                return null;

            // Every entity must be a CustomEntity, or Cast throws.
            var customEntities = entities.Cast<CustomEntity>().ToList();
            long[] updated = vdfConn.WebServiceManager.CustomEntityService.UpdateCustomEntityCategories(
                customEntities.Select(c => c.Id).ToArray(), categories.Select(c => c.ID).ToArray());

            // The result holds the custom objects the server reports as changed.
            return new List<IEntity>(customEntities.Where(c => updated.Contains(c.Id)).Cast<IEntity>());
        }

        /// <returns>the category id of the custom object or -1 if id unavailable</returns>
        public override long CategoryId(IEntity entity)
        {
            return (entity as CustomEntity)?.CategoryInfo?.CategoryId ?? -1;
        }

        public override string MultipleObjectsTitle(IEntity entity)
        {
            return Resource.ChangeBehaviorForMultipleEntitiesTitle;
        }
    }
}
