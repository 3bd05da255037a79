namespace Connectivity.Services.ChangeOrder
{
    /// <summary>
    /// One condition of a change-order search: the property (by definition id; 0 with
    /// PropertySearchType.All for every property), the comparison (the value of the request's
    /// SearchType) and the text compared with.
    /// </summary>
    public class SearchCondition
    {
        public enum PropertySearchType
        {
            SingleProperty,
            All,
        }

        public long PropertyDefinitionID { get; set; }

        public int SearchOperator { get; set; }

        public string SearchText { get; set; } = string.Empty;

        public PropertySearchType PropSearchType { get; set; }
    }
}
