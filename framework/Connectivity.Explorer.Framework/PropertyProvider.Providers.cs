using System;

namespace Connectivity.Explorer.Framework
{
    public partial class PropertyProvider
    {
        /// <summary> A provider of the object type whose values and definitions the given providers give. </summary>
        public PropertyProvider(Type objectType, IPropertyValueProvider valueProvider, IPropertyDefinitionProvider definitionProvider)
            : this(objectType)
        {
            ValueProvider = valueProvider;
            DefinitionProvider = definitionProvider;
        }
    }
}
