using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests.ResultData;
using Connectivity.Request.Foundation.Requests.Revisions;
using Connectivity.Request.Runtime;
using EntityClass = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass;

namespace Connectivity.Explorer.Foundation
{
    /// <summary>
    /// Entity classes, their categories and the revision schemes assigned to categories, read and
    /// written under the signed-in connection.
    /// </summary>
    public static partial class FoundationRequestWrapper
    {
        /// <summary> The behavior kind under which revision schemes are assigned to categories. </summary>
        public const string RevisionSchemeBehavior = "RevisionScheme";

        private static readonly EntityClass[] s_entityClasses =
        {
            new EntityClass("FILE", "FILE", "File", true, true, true, true, true, true, true, true, false, true),
            new EntityClass("FLDR", "FLDR", "Folder", true, true, true, true, true, false, true, true, false, true),
            new EntityClass("ITEM", "ITEM", "Item", true, true, true, true, true, true, true, true, false, true),
            new EntityClass("CO", "CO", "Change Order", true, true, true, true, true, false, true, true, false, true),
            new EntityClass("CUSTENT", "CUSTENT", "Custom Object", true, true, true, true, true, false, true, true, true, true),
        };

        private static Connection Connection
        {
            get { return ExplorerApp.Application.GetVdfConnection(); }
        }

        /// <summary> The entity class of an id ("FILE", "CO", ...); null for an unknown id. </summary>
        public static EntityClass GetEntityClass(string entityClassId)
        {
            return s_entityClasses.FirstOrDefault(c => c.Id == entityClassId);
        }

        public static List<EntityClass> GetEntityClassesThatSupportCategories()
        {
            return s_entityClasses.Where(c => c.SupportsCategories).ToList();
        }

        /// <summary> The categories of an entity class (all classes for null). </summary>
        public static List<EntityCategory> GetAvailableCategories(string entityClassId)
        {
            return GetAvailableCategories(entityClassId, false);
        }

        /// <summary> The categories of an entity class (all classes for null); activeOnly as the server's category query takes it. </summary>
        public static List<EntityCategory> GetAvailableCategories(string entityClassId, bool activeOnly)
        {
            return (Connection.WebServiceManager.CategoryService.GetCategoriesByEntityClassId(entityClassId, activeOnly) ?? new Cat[0])
                .Select(ToEntityCategory)
                .ToList();
        }

        public static List<RevisionScheme> GetAssignedRevisionsOfCategory(EntityCategory category)
        {
            List<CatBhv> assigned = RevisionSchemeAssignments().Where(b => b.CatId == category.ID).ToList();
            return AllRevisionSchemes().Where(r => assigned.Any(b => b.BhvId == r.ID)).ToList();
        }

        /// <summary> The category's default revision scheme; null when it has none. </summary>
        public static RevisionScheme GetDefaultRevisionOfCategory(EntityCategory category)
        {
            CatBhv assigned = RevisionSchemeAssignments().FirstOrDefault(b => b.CatId == category.ID && b.IsDflt);
            return assigned == null ? null : AllRevisionSchemes().FirstOrDefault(r => r.ID == assigned.BhvId);
        }

        /// <summary> Sets the complete list of revision schemes of a category, and its default (null or the null scheme for none). </summary>
        public static void AssignRevisionSchemesToCategory(List<RevisionScheme> revisionSchemes, RevisionScheme defaultRevisionScheme, EntityCategory category)
        {
            long defaultId = defaultRevisionScheme == null || defaultRevisionScheme.ID <= 0 ? 0 : defaultRevisionScheme.ID;
            long[] ids = (revisionSchemes ?? new List<RevisionScheme>()).Where(r => r != null && r.ID > 0).Select(r => r.ID).ToArray();
            Connection.WebServiceManager.CategoryService.SetCategoryBehaviors(category.ID, RevisionSchemeBehavior, ids, defaultId);
        }

        /// <summary>
        /// Moves one revision scheme from the categories it was assigned to (before) to the ones it
        /// should be assigned to now: it is added to or removed from each changed category's list,
        /// which keep their other schemes and defaults (a removed default leaves none).
        /// </summary>
        public static void AssignRevisionSchemeToCategories(RevisionScheme revisionScheme, IEnumerable<EntityCategory> before, IEnumerable<EntityCategory> now)
        {
            List<long> beforeIds = (before ?? Enumerable.Empty<EntityCategory>()).Select(c => c.ID).ToList();
            List<EntityCategory> nowList = (now ?? Enumerable.Empty<EntityCategory>()).ToList();
            List<CatBhv> assignments = RevisionSchemeAssignments().ToList();
            CategoryService service = Connection.WebServiceManager.CategoryService;
            foreach (EntityCategory added in nowList.Where(c => !beforeIds.Contains(c.ID)))
            {
                List<CatBhv> current = assignments.Where(b => b.CatId == added.ID).ToList();
                CatBhv currentDefault = current.FirstOrDefault(b => b.IsDflt);
                long[] ids = current.Select(b => b.BhvId).Concat(new[] { revisionScheme.ID }).Distinct().ToArray();
                service.SetCategoryBehaviors(added.ID, RevisionSchemeBehavior, ids, currentDefault == null ? 0 : currentDefault.BhvId);
            }
            foreach (long removedId in beforeIds.Where(id => !nowList.Any(c => c.ID == id)))
            {
                List<CatBhv> current = assignments.Where(b => b.CatId == removedId && b.BhvId != revisionScheme.ID).ToList();
                CatBhv currentDefault = current.FirstOrDefault(b => b.IsDflt);
                service.SetCategoryBehaviors(removedId, RevisionSchemeBehavior, current.Select(b => b.BhvId).ToArray(), currentDefault == null ? 0 : currentDefault.BhvId);
            }
        }

        /// <summary> The categories a revision scheme is assigned to, and those that have it as default. </summary>
        public static CategoryAssociation GetCategoriesAssociatedWithRevision(RevisionScheme revisionScheme)
        {
            CategoryAssociation association = new CategoryAssociation();
            List<CatBhv> assigned = RevisionSchemeAssignments().Where(b => b.BhvId == revisionScheme.ID).ToList();
            foreach (EntityCategory category in GetAvailableCategories(null))
            {
                CatBhv assignment = assigned.FirstOrDefault(b => b.CatId == category.ID);
                if (assignment == null)
                    continue;
                association.AllAssociatedCategories.Add(category);
                if (assignment.IsDflt)
                    association.DefaultAssociatedCategories.Add(category);
            }
            return association;
        }

        /// <summary> Why a revision scheme can't be deleted: one ASSIGNED_TO_CATEGORY restriction while any category has it. </summary>
        public static List<BehaviorDeleteRestriction> GetRevisionSchemeDeleteRestrictions(RevisionScheme revisionScheme)
        {
            List<BehaviorDeleteRestriction> restrictions = new List<BehaviorDeleteRestriction>();
            if (RevisionSchemeAssignments().Any(b => b.BhvId == revisionScheme.ID))
                restrictions.Add(new BehaviorDeleteRestriction(BehaviorDeleteRestriction.CODE.ASSIGNED_TO_CATEGORY));
            return restrictions;
        }

        private static CatBhv[] RevisionSchemeAssignments()
        {
            return Connection.WebServiceManager.CategoryService.GetCategoryBehaviors(RevisionSchemeBehavior) ?? new CatBhv[0];
        }

        private static List<RevisionScheme> AllRevisionSchemes()
        {
            GetAllRevisionInfo request = new GetAllRevisionInfo(Connection);
            request.Execute(new RequestContext());
            return request.Result.RevisionSchemes;
        }

        private static EntityCategory ToEntityCategory(Cat cat)
        {
            EntityClass entityClass = GetEntityClass(cat.EntClassId)
                ?? new EntityClass(cat.EntClassId, cat.EntClassId, cat.EntClassId, true, true, false, true, true, false, true, true, false, true);
            return new EntityCategory(cat.Id, Color.FromArgb(cat.Color), cat.SysName, cat.Name, cat.Descr, entityClass, cat.IsDflt, true);
        }
    }
}
