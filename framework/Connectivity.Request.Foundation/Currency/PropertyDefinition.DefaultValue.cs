namespace Connectivity.Request.Foundation.Currency
{
    public partial class PropertyDefinition
    {
        /// <summary> The value shown for an entity that has no value of this property. </summary>
        public object DefaultValue { get; set; }
    }
}
