using System.Collections.Generic;

namespace Connectivity.Request.Foundation.Currency
{
    public partial class PropertyDefinition
    {
        /// <summary> The rules on the property's values, per category (the server stand-in keeps none, so it stays empty). </summary>
        public PropertyConstraintCollection Constraints { get; } = new PropertyConstraintCollection();
    }

    /// <summary> The constraints of a property definition. </summary>
    public class PropertyConstraintCollection : List<PropertyConstraint>
    {
        public List<PropertyConstraint> GetAllConstraints()
        {
            return new List<PropertyConstraint>(this);
        }
    }
}
