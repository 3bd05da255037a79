namespace Connectivity.Request.Foundation.Currency
{
    /// <summary> How a search condition compares a property with its value. </summary>
    public enum SearchType
    {
        EqualsTo, EqualsValue, NotEqualsTo, NotEqual,
        Contain, Contains, NotContain, NotContainAllOf, NotContainAnyOf,
        BeginWith, Begins, NotBeginWith, EndedWith, Ends, NotEndedWith,
        GreaterThan, Greater, GreaterThanEquals, GreaterOrEqual,
        LessThan, Less, LessThanEquals, LessOrEqual,
        NumericallyGreater, NumericallyGreaterOrEqual, NumericallyLess, NumericallyLessOrEqual,
        Between,
        IsEmpty, Empty, NotEmpty, IsNotEmpty, ValueIsEmpty, ValueIsNotEmpty,
        IsUnset, ValueIsUnset, ValueIsNotUnset, HasValue,
        BooleanTrue, BooleanFalse,
        Today, Yesterday, Tomorrow, ThisWeek, LastWeek, NextWeek, DaysPrior, DaysAfter,
        DateInTheLast, Is, AND
    }

    /// <summary> One condition of a search or rule: a property (by key), the comparison and the value (null for value-less comparisons). </summary>
    public class SearchCondition
    {
        public SearchCondition()
        {
        }

        public SearchCondition(string propertyKey, SearchType type, string value)
        {
            PropertyKey = propertyKey;
            Type = type;
            Value = value;
        }

        public string PropertyKey { get; set; }
        public SearchType Type { get; set; }
        public string Value { get; set; }

        /// <summary> The conditions the server searches by for this one: a condition on a property is searched as it is. </summary>
        public System.Collections.Generic.IEnumerable<SearchCondition> GetServerSearchConditions()
        {
            return new[] { this };
        }
    }
}
