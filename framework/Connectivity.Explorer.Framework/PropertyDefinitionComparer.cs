using System;
using System.Collections.Generic;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Framework
{
    /// <summary> Orders property definitions by display name (ignoring case), as the property lists show them. </summary>
    public class PropertyDefinitionComparer : IComparer<PropertyDefinition>
    {
        public int Compare(PropertyDefinition x, PropertyDefinition y)
        {
            if (x == null || y == null)
                return x == null ? (y == null ? 0 : -1) : 1;
            return StringComparer.CurrentCultureIgnoreCase.Compare(x.DisplayName, y.DisplayName);
        }
    }
}
