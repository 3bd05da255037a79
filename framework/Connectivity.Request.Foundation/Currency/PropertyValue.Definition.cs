namespace Connectivity.Request.Foundation.Currency
{
    public partial class PropertyValue
    {
        /// <summary> The definition the value belongs to (set when the values are listed together). </summary>
        public PropertyDefinition PropertyDefinition { get; set; }
    }
}
