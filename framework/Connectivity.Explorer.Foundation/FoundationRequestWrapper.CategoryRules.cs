/*
 * Converts an entity class's category rules between the server's rule configuration and the
 * CategoryRuleSetCfg the rules dialog edits. Reading fetches the configuration and the class's
 * categories and maps each server rule in order. Saving strips the catch-all rule, sends the rest
 * and maps the configuration the server returns. Both paths go through the same mapping, which
 * always appends a catch-all rule for the class's default category.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Foundation
{
    public static partial class FoundationRequestWrapper
    {
        /// <summary>
        /// The category assignment rules of an entity class, in order, followed by the catch-all
        /// rule (id CategoryRuleSet.DefaultRuleSetId) of the class's default category, which the
        /// rules dialog keeps last.
        /// </summary>
        public static CategoryRuleSetCfg GetCategoryRuleSetCfg(string entityClassId)
        {
            CategoryService service = Connection.WebServiceManager.CategoryService;
            // A null category list becomes empty, so rule names come out empty and the catch-all
            // rule gets category 0.
            return ToCategoryRuleSetCfg(service.GetCategoryRuleConfiguration(entityClassId), service.GetCategoriesByEntityClassId(entityClassId, false) ?? new Cat[0]);
        }

        /// <summary> Saves the rules of an entity class (without the catch-all rule, which is dropped if present) and returns them as read back. </summary>
        public static CategoryRuleSetCfg UpdateCategoryRuleSetCfg(string entityClassId, CategoryRuleSetCfg cfg)
        {
            // A rule without a rule set is still sent, with no description and no conditions; an
            // operator is sent as its enum name, which the mapping parses back.
            CatRule[] rules = cfg.CateRuleSets
                .Where(r => r.RuleSet == null || r.RuleSet.Id != CategoryRuleSet.DefaultRuleSetId)
                .Select(r => new CatRule
                {
                    CatId = r.CategoryId,
                    Name = r.RuleName,
                    Descr = r.RuleSet == null ? null : r.RuleSet.Description,
                    Conds = (r.RuleSet == null ? new List<Condition>() : r.RuleSet.Conditions)
                        .Select(c => new CatRuleCond { PropDefId = c.PropDefID, Oper = c.Operator.ToString(), Val = c.Value })
                        .ToArray()
                })
                .ToArray();
            CategoryService service = Connection.WebServiceManager.CategoryService;
            // The reply, not the edited cfg, is mapped, so the result carries the server's rule
            // ids plus a fresh catch-all rule.
            CatRuleCfg saved = service.SetCategoryRuleConfiguration(entityClassId, cfg.ApplyToNewEntity, rules);
            return ToCategoryRuleSetCfg(saved, service.GetCategoriesByEntityClassId(entityClassId, false) ?? new Cat[0]);
        }

        private static CategoryRuleSetCfg ToCategoryRuleSetCfg(CatRuleCfg serverCfg, Cat[] categories)
        {
            CategoryRuleSetCfg cfg = new CategoryRuleSetCfg { ApplyToNewEntity = serverCfg.ApplyToNew };
            foreach (CatRule rule in serverCfg.Rules ?? new CatRule[0])
            {
                // A rule whose category is not among the class's categories gets an empty name and
                // Color.Empty.
                Cat cat = categories.FirstOrDefault(c => c.Id == rule.CatId);
                // Enum.Parse is case-sensitive and throws for an operator name that
                // ConditionOperators lacks.
                List<Condition> conditions = (rule.Conds ?? new CatRuleCond[0])
                    .Select(c => new Condition(c.PropDefId, (ConditionOperators)Enum.Parse(typeof(ConditionOperators), c.Oper), c.Val))
                    .ToList();
                cfg.CateRuleSets.Add(new CategoryRuleSet(rule.CatId, new RuleSet(conditions, rule.Id, rule.Name, rule.Descr),
                    cat == null ? string.Empty : cat.Name, cat == null ? Color.Empty : Color.FromArgb(cat.Color), true));
            }
            // The first category flagged as default is used; when none is flagged, the catch-all
            // rule points at category 0 with no name.
            Cat defaultCat = categories.FirstOrDefault(c => c.IsDflt);
            // This is appended even when the server returned no rules, so the list is never empty.
            cfg.CateRuleSets.Add(new CategoryRuleSet(defaultCat == null ? 0 : defaultCat.Id,
                new RuleSet(new List<Condition>(), CategoryRuleSet.DefaultRuleSetId, "Default", string.Empty),
                defaultCat == null ? string.Empty : defaultCat.Name, defaultCat == null ? Color.Empty : Color.FromArgb(defaultCat.Color), true));
            return cfg;
        }
    }
}
