namespace Connectivity.Request.Common
{
    /// <summary> How a search condition compares a property with its value. </summary>
    public enum SearchType
    {
        Contains,
        HasValue,
        HasPropertyDefined
    }

    /// <summary> One condition of a property search: the property's name, the comparison and the value. </summary>
    public class SearchCondition
    {
        public SearchCondition(string propertyName, SearchType searchType)
            : this(propertyName, searchType, string.Empty)
        {
        }

        public SearchCondition(string propertyName, SearchType searchType, string value)
        {
            PropertyName = propertyName;
            SearchType = searchType;
            Value = value;
        }

        public string PropertyName { get; private set; }
        public SearchType SearchType { get; private set; }
        public string Value { get; private set; }

        /// <summary> Whether a property value (null when the entity has none) meets the condition. </summary>
        public bool IsMetBy(bool hasProperty, object value)
        {
            string text = value == null ? string.Empty : value.ToString();
            switch (SearchType)
            {
                case SearchType.HasPropertyDefined:
                    return hasProperty;
                case SearchType.HasValue:
                    return text.Length > 0;
                default:
                    return text.IndexOf(Value ?? string.Empty, System.StringComparison.OrdinalIgnoreCase) >= 0;
            }
        }
    }
}
