using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Connectivity.Request.Foundation.Currency
{
    public enum PropertyConstraintType
    {
        ValueRequired,
        MinimumLength,
        MaximumLength,
        CaseSensitivity,
        MinimumValue,
        MaximumValue,
        MinimumDate,
        MaximumDate,
        ListOfValues,
    }

    /// <summary>
    /// A rule on a property's values within one category: the kind of rule and its value (a
    /// length, a bound, a case, a date, the list of values).
    /// </summary>
    public class PropertyConstraint
    {
        public long ID { get; set; }
        public long PropDefID { get; set; }
        public EntityCategory EntityCategory { get; set; }
        public PropertyConstraintType ConstraintType { get; set; }
        public object ConstraintValue { get; set; }
    }
}
