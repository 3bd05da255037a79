using System.Collections.Generic;

namespace Connectivity.Request.Foundation.Currency
{
    /// <summary> A named set of conditions (a transition's criteria or a peer-review rule). </summary>
    public class RuleSet
    {
        public RuleSet(List<Condition> conditions, string name, string description)
            : this(conditions, 0, name, description)
        {
        }

        public RuleSet(List<Condition> conditions, long id, string name, string description)
        {
            Conditions = conditions ?? new List<Condition>();
            Id = id;
            Name = name;
            Description = description;
        }

        public long Id { get; set; }
        public List<Condition> Conditions { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }

    /// <summary> One condition of a rule set: a property compared with a value. </summary>
    public class Condition
    {
        public Condition(long propDefId, ConditionOperators conditionOperator, string value)
        {
            PropDefID = propDefId;
            Operator = conditionOperator;
            Value = value;
        }

        public long PropDefID { get; set; }
        public ConditionOperators Operator { get; set; }
        public string Value { get; set; }
    }

    /// <summary> The comparisons a rule condition can make. </summary>
    public enum ConditionOperators
    {
        EqualsTo,
        NotEqualsTo,
        Contain,
        NotContain,
        BeginWith,
        NotBeginWith,
        EndedWith,
        NotEndedWith,
        GreaterThan,
        GreaterThanEquals,
        LessThan,
        LessThanEquals,
        Between,
        IsEmpty
    }
}
