using System;
using System.Globalization;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Foundation.Admin.Utils
{
    /// <summary> A property definition as the administration pages show it. </summary>
    public partial class PropertyDefinitionViewModel
    {
        public PropertyDefinitionViewModel(PropertyDefinition propertyDefinition)
        {
            PropertyDefinition = propertyDefinition;
        }

        public PropertyDefinition PropertyDefinition { get; private set; }

        /// <summary> The default value that new entities get, as text; empty when the definition has none. </summary>
        public string DefaultValueDisplayString
        {
            get
            {
                object value = PropertyDefinition == null || PropertyDefinition.ServerDefinition == null ? null : PropertyDefinition.ServerDefinition.DfltVal;
                if (value == null)
                    return string.Empty;
                if (value is DateTime)
                    return ((DateTime)value).ToString(CultureInfo.CurrentCulture);
                return Convert.ToString(value, CultureInfo.CurrentCulture);
            }
        }
    }
}
