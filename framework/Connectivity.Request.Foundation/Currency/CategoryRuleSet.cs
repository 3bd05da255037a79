using System.Collections.Generic;
using System.Drawing;

namespace Connectivity.Request.Foundation.Currency
{
    /// <summary> A category assignment rule: the conditions that put a new entity in a category. </summary>
    public class CategoryRuleSet
    {
        /// <summary> The id of the last, catch-all rule of an entity class, which cannot be edited away. </summary>
        public const long DefaultRuleSetId = -1;

        public CategoryRuleSet(long categoryId, RuleSet ruleSet, string categoryName, Color categoryColor, bool categoryEnabled)
        {
            CategoryId = categoryId;
            RuleSet = ruleSet;
            CategoryName = categoryName;
            CategoryColor = categoryColor;
            CategoryEnabled = categoryEnabled;
        }

        public long CategoryId { get; set; }
        public RuleSet RuleSet { get; set; }
        public string CategoryName { get; set; }
        public Color CategoryColor { get; set; }
        public bool CategoryEnabled { get; set; }

        public string RuleName
        {
            get { return RuleSet != null ? RuleSet.Name : string.Empty; }
        }
    }

    /// <summary> An entity class's ordered assignment rules, and whether they apply to new entities. </summary>
    public class CategoryRuleSetCfg
    {
        public CategoryRuleSetCfg()
        {
            CateRuleSets = new List<CategoryRuleSet>();
        }

        public List<CategoryRuleSet> CateRuleSets { get; set; }
        public bool ApplyToNewEntity { get; set; }
    }
}
