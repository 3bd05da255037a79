/*
 * For each entity, in input order, reads the categories and rule configuration of its class. It
 * then walks the rules in the server's order and takes the first rule whose conditions all hold
 * and whose category exists in that class. If none applies, it falls back to the class default.
 * Result has one entry per entity, in the same positions, with null where nothing applies. Meets
 * judges each condition against the entity's value read fresh from the server.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Runtime;
using IEntity = Connectivity.Request.Foundation.Currency.IEntity;
using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;

namespace Connectivity.Request.Foundation.Requests.Categories
{
    /// <summary>
    /// The category the assignment rules of its entity class give each entity, in order: the first
    /// rule whose conditions the entity's property values all meet, else the class's default
    /// category (null when the class has none).
    /// </summary>
    public class ApplyCategoryRules : RequestBase
    {
        private readonly Connection m_connection;
        private readonly List<IEntity> m_entities;

        public ApplyCategoryRules(Connection connection, List<IEntity> entities)
        {
            m_connection = connection;
            m_entities = entities;
        }

        public List<EntityCategory> Result { get; private set; }

        public override void Execute(RequestContext context)
        {
            CategoryService service = m_connection.WebServiceManager.CategoryService;
            Result = new List<EntityCategory>();
            foreach (IEntity entity in m_entities)
            {
                string classId = entity.ServerEntityClassId;
                // Null replies become empty arrays, so a class with no categories or no rules ends
                // with a null entry instead of an exception.
                Cat[] cats = service.GetCategoriesByEntityClassId(classId, false) ?? new Cat[0];
                CatRule[] rules = service.GetCategoryRuleConfiguration(classId)?.Rules ?? new CatRule[0];
                Cat cat = null;
                foreach (CatRule rule in rules)
                {
                    // All stops at the first failing condition. A rule with no conditions matches
                    // every entity, because All over an empty set is true.
                    if ((rule.Conds ?? new CatRuleCond[0]).All(c => Meets(entity, c)))
                    {
                        // A matching rule whose category id is not among the class's categories is
                        // passed over, and the search goes on to later rules.
                        cat = cats.FirstOrDefault(k => k.Id == rule.CatId);
                        if (cat != null)
                            break;
                    }
                }
                cat = cat ?? cats.FirstOrDefault(k => k.IsDflt);
                // Null entries keep Result aligned with m_entities. With no class passed, the
                // converter builds one from the category's class id.
                Result.Add(cat == null ? null : CategoryRequestUtils.ToEntityCategory(cat, null));
            }
        }

        private bool Meets(IEntity entity, CatRuleCond condition)
        {
            // Each condition runs two requests synchronously, and nothing is cached between
            // conditions or entities, so server traffic grows with entities times conditions.
            GetPropertyDefinitions definitions = new GetPropertyDefinitions(m_connection, entity.ServerEntityClassId);
            definitions.Execute(new RequestContext());
            // A condition on a definition id the class does not have is false, which fails its
            // whole rule.
            PropertyDefinition definition = definitions.Result.Values.FirstOrDefault(d => d.Id == condition.PropDefId);
            if (definition == null)
                return false;
            GetPropertyValues values = new GetPropertyValues(m_connection, new List<IEntity> { entity }, new List<PropertyDefinition> { definition });
            values.Execute(new RequestContext());
            // A missing value converts to empty text, so it meets IsEmpty and fails a Contain.
            // Numbers are formatted in the invariant culture, so 2.5 becomes "2.5".
            string value = Convert.ToString(values.Result.GetValue(entity, definition), CultureInfo.InvariantCulture) ?? string.Empty;
            string wanted = condition.Val ?? string.Empty;
            ConditionOperators op;
            // Oper must parse as a ConditionOperators member; an operator that does not parse
            // makes the condition false.
            if (!Enum.TryParse(condition.Oper, out op))
                return false;
            // Text comparisons are ordinal and ignore case; for example, "ABC" contains "bc".
            StringComparison ic = StringComparison.OrdinalIgnoreCase;
            switch (op)
            {
                case ConditionOperators.EqualsTo: return string.Equals(value, wanted, ic);
                case ConditionOperators.NotEqualsTo: return !string.Equals(value, wanted, ic);
                case ConditionOperators.Contain: return value.IndexOf(wanted, ic) >= 0;
                case ConditionOperators.NotContain: return value.IndexOf(wanted, ic) < 0;
                case ConditionOperators.BeginWith: return value.StartsWith(wanted, ic);
                case ConditionOperators.NotBeginWith: return !value.StartsWith(wanted, ic);
                case ConditionOperators.EndedWith: return value.EndsWith(wanted, ic);
                case ConditionOperators.NotEndedWith: return !value.EndsWith(wanted, ic);
                case ConditionOperators.IsEmpty: return value.Length == 0;
                default:
                    // Both sides must parse as numbers, or the condition is false. Compared
                    // numerically, "10" > "9" holds, though as text it would not. NumberStyles.Any
                    // lets "1,000" read as 1000.
                    double a, b;
                    if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out a) || !double.TryParse(wanted, NumberStyles.Any, CultureInfo.InvariantCulture, out b))
                        return false;
                    switch (op)
                    {
                        case ConditionOperators.GreaterThan: return a > b;
                        case ConditionOperators.GreaterThanEquals: return a >= b;
                        case ConditionOperators.LessThan: return a < b;
                        case ConditionOperators.LessThanEquals: return a <= b;
                        // Between, and any other operator not handled above, is false.
                        default: return false;
                    }
            }
        }
    }
}
