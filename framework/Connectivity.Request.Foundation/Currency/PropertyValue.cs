namespace Connectivity.Request.Foundation.Currency
{
    /// <summary> The value of one property of one entity. </summary>
    public partial class PropertyValue
    {
        public PropertyValue(object value)
        {
            Value = value;
        }

        public object Value { get; set; }
    }
}
