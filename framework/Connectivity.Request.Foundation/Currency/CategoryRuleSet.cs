using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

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
            CategoryColor = categoryColor.ToArgb().ToString(CultureInfo.InvariantCulture);
            CategoryEnabled = categoryEnabled;
        }

        /// <summary> A rule whose category colour is given as its ARGB value in a string. </summary>
        public CategoryRuleSet(long categoryId, RuleSet ruleSet, string categoryName, string categoryColor, bool categoryEnabled)
            : this(categoryId, ruleSet, categoryName, Color.Empty, categoryEnabled)
        {
            CategoryColor = categoryColor;
        }

        public long CategoryId { get; set; }
        public RuleSet RuleSet { get; set; }
        public string CategoryName { get; set; }
        /// <summary> The category's colour as its ARGB value in a string, the key of the category glyphs. </summary>
        public string CategoryColor { get; set; }
        public bool CategoryEnabled { get; set; }

        public string RuleName
        {
            get { return RuleSet != null ? RuleSet.Name : string.Empty; }
            set { RuleSet.Name = value; }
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
