/*
 * Reads and writes which lifecycle definitions categories carry, through the category service.
 * Each request loads every lifecycle assignment with LifecycleCategoryUtils.Assignments and
 * filters it in memory by category id or definition id. The two readers then look up full
 * definitions from LifecycleServices. The two writers send one SetCategoryBehaviors call per
 * category, with its full list of definition ids and a default id, where 0 stands for none. Inputs
 * are kept from construction and used only in Execute, which sets Result.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Request.Common;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Request.Foundation.Requests.ResultData;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.DocumentPS.Requests.Lifecycles
{
    // Which lifecycle definitions a category's files may use (the category's lifecycle behaviors).

    /// <summary> The category's default lifecycle definition; null when it has none. </summary>
    public class GetDefaultLifecycleDefinitionOfCategory : CommonRequest<LifecycleDefinition>
    {
        private readonly Connection m_connection;
        private readonly EntityCategory m_category;

        public GetDefaultLifecycleDefinitionOfCategory(Connection connection, EntityCategory category)
        {
            m_connection = connection;
            m_category = category;
        }

        public override void Execute(RequestContext context)
        {
            // If several assignments carried IsDflt, the first would win. With no default, Result
            // is null and no definitions are fetched. It is also null when the default's id is not
            // among all definitions.
            CatBhv assignment = LifecycleCategoryUtils.Assignments(m_connection).FirstOrDefault(b => b.CatId == m_category.ID && b.IsDflt);
            Result = assignment == null ? null : LifecycleServices.Instance.GetAllLifecycleDefinitions(m_connection).FirstOrDefault(d => d.Id == assignment.BhvId);
        }
    }

    /// <summary> The lifecycle definitions assigned to the category. </summary>
    public class GetAssignedLifecycleDefinitionsOfCategory : CommonRequest<List<LifecycleDefinition>>
    {
        private readonly Connection m_connection;
        private readonly EntityCategory m_category;

        public GetAssignedLifecycleDefinitionsOfCategory(Connection connection, EntityCategory category)
        {
            m_connection = connection;
            m_category = category;
        }

        public override void Execute(RequestContext context)
        {
            // A set of the category's definition ids keeps each membership test fast. The result
            // follows the order of GetAllLifecycleDefinitions, not of the assignments, and is
            // empty when the category has none.
            HashSet<long> ids = new HashSet<long>(LifecycleCategoryUtils.Assignments(m_connection).Where(b => b.CatId == m_category.ID).Select(b => b.BhvId));
            Result = LifecycleServices.Instance.GetAllLifecycleDefinitions(m_connection).Where(d => ids.Contains(d.Id)).ToList();
        }
    }

    /// <summary> Makes the definitions the ones of the category, the given one its default. </summary>
    public class AssignLifecycleDefinitionsToCategory : CommonRequest<bool>
    {
        private readonly Connection m_connection;
        private readonly List<LifecycleDefinition> m_definitions;
        private readonly LifecycleDefinition m_defaultDefinition;
        private readonly EntityCategory m_category;

        public AssignLifecycleDefinitionsToCategory(Connection connection, List<LifecycleDefinition> definitions, LifecycleDefinition defaultDefinition, EntityCategory category)
        {
            m_connection = connection;
            // A null list becomes empty, so Execute sends an empty id array instead of throwing.
            m_definitions = definitions ?? new List<LifecycleDefinition>();
            m_defaultDefinition = defaultDefinition;
            m_category = category;
        }

        public override void Execute(RequestContext context)
        {
            // Ids are sent in list order, and a null default is sent as 0.
            m_connection.WebServiceManager.CategoryService.SetCategoryBehaviors(m_category.ID, LifeCycleService.LifecycleBehavior,
                m_definitions.Select(d => d.Id).ToArray(), m_defaultDefinition == null ? 0 : m_defaultDefinition.Id);
            Result = true;
        }
    }

    /// <summary>
    /// Assigns the definition to the categories newly in the list and takes it from those no
    /// longer in it; a category's default stays, or becomes this definition when it had none.
    /// </summary>
    public class AssignLifecycleDefinitionToCategories : CommonRequest<bool>
    {
        private readonly Connection m_connection;
        private readonly LifecycleDefinition m_definition;
        private readonly List<EntityCategory> m_original;
        private readonly List<EntityCategory> m_assigned;

        public AssignLifecycleDefinitionToCategories(Connection connection, LifecycleDefinition definition,
            List<EntityCategory> originalAssignedCategories, List<EntityCategory> assignedCategories)
        {
            m_connection = connection;
            m_definition = definition;
            m_original = originalAssignedCategories ?? new List<EntityCategory>();
            m_assigned = assignedCategories ?? new List<EntityCategory>();
        }

        public override void Execute(RequestContext context)
        {
            CategoryService service = m_connection.WebServiceManager.CategoryService;
            // Assignments are read once, before the loop, and every category's new list is built
            // from this snapshot. This works because each category id is visited only once.
            CatBhv[] assignments = LifecycleCategoryUtils.Assignments(m_connection);
            HashSet<long> before = new HashSet<long>(m_original.Select(c => c.ID));
            HashSet<long> after = new HashSet<long>(m_assigned.Select(c => c.ID));
            foreach (long categoryId in before.Union(after))
            {
                // Categories in both lists or in neither keep their assignments and cost no server
                // call; only added or removed ones are written.
                if (before.Contains(categoryId) == after.Contains(categoryId))
                    continue;
                List<CatBhv> current = assignments.Where(b => b.CatId == categoryId).ToList();
                // The definition is taken out first, so adding it below never duplicates it and
                // removing it just leaves it out.
                List<long> ids = current.Select(b => b.BhvId).Where(id => id != m_definition.Id).ToList();
                // FirstOrDefault on long gives 0 when the category has no default, the value the
                // checks below treat as none.
                long defaultId = current.Where(b => b.IsDflt).Select(b => b.BhvId).FirstOrDefault();
                if (after.Contains(categoryId))
                {
                    ids.Add(m_definition.Id);
                    // Adding the definition to a category without a default makes it the default;
                    // an existing default stays.
                    if (defaultId == 0)
                        defaultId = m_definition.Id;
                }
                else if (defaultId == m_definition.Id)
                {
                    // Example: a category has definitions 5 (default) and 7. Removing 7 gives ids
                    // [5] with default 5. Removing 5 gives ids [7], and the default moves to 7,
                    // the first one left. If none were left, the default would be 0.
                    defaultId = ids.FirstOrDefault();
                }
                service.SetCategoryBehaviors(categoryId, LifeCycleService.LifecycleBehavior, ids.ToArray(), defaultId);
            }
            Result = true;
        }
    }

    /// <summary> The file categories the definition is assigned to, and those it is the default of. </summary>
    public class GetCategoriesAssociatedWithLifecycle : CommonRequest<CategoryAssociation>
    {
        private readonly Connection m_connection;
        private readonly LifecycleDefinition m_definition;

        public GetCategoriesAssociatedWithLifecycle(Connection connection, LifecycleDefinition definition)
        {
            m_connection = connection;
            m_definition = definition;
        }

        public override void Execute(RequestContext context)
        {
            // Only this definition's assignments are kept, so a category is listed only if it is a
            // file category that has one.
            List<CatBhv> assignments = LifecycleCategoryUtils.Assignments(m_connection).Where(b => b.BhvId == m_definition.Id).ToList();
            CategoryAssociation association = new CategoryAssociation();
            foreach (Cat cat in m_connection.WebServiceManager.CategoryService.GetCategoriesByEntityClassId("FILE", false))
            {
                CatBhv assignment = assignments.FirstOrDefault(b => b.CatId == cat.Id);
                if (assignment == null)
                    continue;
                // The EntityCategory is built straight from the server record: its colour from the
                // stored ARGB integer and its entity class from EntClassId.
                EntityCategory category = new EntityCategory(cat.Id, Color.FromArgb(cat.Color), cat.SysName, cat.Name, cat.Descr,
                    new Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.EntityClass(cat.EntClassId, cat.EntClassId, cat.EntClassId, true, true, true, true, true, true, true, true, false, true), cat.IsDflt, true);
                association.AllAssociatedCategories.Add(category);
                // Every matching category goes into the full list, but into the default list only
                // where this definition is its default.
                if (assignment.IsDflt)
                    association.DefaultAssociatedCategories.Add(category);
            }
            Result = association;
        }
    }

    internal static class LifecycleCategoryUtils
    {
        public static CatBhv[] Assignments(Connection connection)
        {
            // A null reply becomes an empty array, so callers' LINQ filters give empty results
            // instead of throwing.
            return connection.WebServiceManager.CategoryService.GetCategoryBehaviors(LifeCycleService.LifecycleBehavior) ?? new CatBhv[0];
        }
    }
}
