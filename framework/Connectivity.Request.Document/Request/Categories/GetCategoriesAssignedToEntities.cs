/*
 * Finds the category of each given document entity. One call reads every category from the
 * category service. Each entity's category id, taken from its CategoryInfo, is then matched
 * against that list. The result keeps the input order, with one entry per entity.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;
using IEntity = Connectivity.Request.Foundation.Currency.IEntity;
using File = Connectivity.Services.Document.File;
using Folder = Connectivity.Services.Document.Folder;

namespace Connectivity.Request.Foundation.Requests
{
    /// <summary>
    /// The category each document entity (file, file version, folder, custom object) is in, in
    /// order; an entry's category is null when the entity has none.
    /// (In the document request library: it reads the document entities' category information.)
    /// </summary>
    public class GetCategoriesAssignedToEntities : RequestBase
    {
        private readonly Connection m_connection;
        private readonly List<IEntity> m_entities;

        public GetCategoriesAssignedToEntities(Connection connection, List<IEntity> entities)
        {
            m_connection = connection;
            m_entities = entities;
        }

        public List<ResultValue> Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            // A null response is read as no categories, so every entity then gets a null category.
            Cat[] cats = m_connection.WebServiceManager.CategoryService.GetCategoriesByEntityClassId(null, false) ?? new Cat[0];
            Result = m_entities.Select(e =>
            {
                long id = CategoryId(e);
                // A linear search over all categories for each entity; an id that is not found
                // gives a null category.
                Cat cat = cats.FirstOrDefault(c => c.Id == id);
                // Color.FromArgb reads the stored integer as ARGB. The entity class is built from
                // the category's class id alone, which is passed for three of its arguments along
                // with fixed flags.
                return new ResultValue(e, cat == null ? null : new EntityCategory(cat.Id, Color.FromArgb(cat.Color), cat.SysName, cat.Name, cat.Descr,
                    new EntityClass(cat.EntClassId, cat.EntClassId, cat.EntClassId, true, true, true, true, true, true, true, true, false, true), cat.IsDflt, true));
            }).ToList();
        }

        /// <summary>
        /// The first type that matches decides where the id is read from. Any other entity type
        /// gives 0, which finds a category only if one has id 0.
        /// </summary>
        private static long CategoryId(IEntity entity)
        {
            if (entity is FileVersion)
                return ((FileVersion)entity).CategoryInfo.CategoryId;
            if (entity is File)
                return ((File)entity).CategoryInfo.CategoryId;
            if (entity is Folder)
                return ((Folder)entity).CategoryInfo.CategoryId;
            if (entity is CustomEntity)
                return ((CustomEntity)entity).CategoryInfo.CategoryId;
            return 0;
        }

        /// <summary> One entity and its category. </summary>
        public class ResultValue
        {
            public ResultValue(IEntity entity, EntityCategory category)
            {
                Entity = entity;
                Category = category;
            }

            public IEntity Entity { get; private set; }

            public EntityCategory Category { get; private set; }
        }
    }
}
