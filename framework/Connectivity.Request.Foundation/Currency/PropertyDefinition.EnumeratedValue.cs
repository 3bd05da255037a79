namespace Connectivity.Request.Foundation.Currency
{
    public partial class PropertyDefinition
    {
        /// <summary> A value picked from a property's list, with the text it is shown by. </summary>
        public class EnumeratedValue
        {
            public EnumeratedValue(object value, string displayName)
            {
                Value = value;
                DisplayName = displayName;
            }

            public object Value { get; set; }

            public string DisplayName { get; set; }

            public override string ToString()
            {
                return DisplayName ?? (Value == null ? string.Empty : Value.ToString());
            }
        }
    }
}
