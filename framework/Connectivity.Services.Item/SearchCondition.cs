namespace Connectivity.Services.Item
{
    /// <summary>A condition of an item search: a property (or all properties), an operator and a text.</summary>
    public class SearchCondition
    {
        public enum PropertySearchType
        {
            SingleProperty,
            AllProperties,
        }

        public long PropertyDefinitionID { get; set; }

        public long SearchOperator { get; set; }

        public string SearchText { get; set; }

        public PropertySearchType PropSearchType { get; set; }
    }
}
