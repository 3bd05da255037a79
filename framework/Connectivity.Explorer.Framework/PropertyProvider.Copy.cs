using System;
using System.Drawing;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Framework
{
    public partial class PropertyProvider
    {
        /// <summary> A provider of the object type with the given value and definition providers, and the search provider (null for none). </summary>
        public PropertyProvider(Type objectType, IPropertyValueProvider valueProvider, IPropertyDefinitionProvider definitionProvider, ISearchProvider searchProvider)
            : this(objectType, valueProvider, definitionProvider)
        {
            SearchProvider = searchProvider;
        }

        /// <summary> A copy of the provider that a screen may change (its name, its providers) without changing the registered one. </summary>
        public PropertyProvider Copy()
        {
            return (PropertyProvider)MemberwiseClone();
        }
    }

    public partial class ExplorerPropertyManager
    {
        /// <summary> A copy of the registered provider of the type, or null when none is registered. </summary>
        public PropertyProvider GetProviderCopy(Type type)
        {
            PropertyProvider provider = GetProviderCache(type);
            return provider == null ? null : provider.Copy();
        }
    }

    /// <summary> The look of cells that value providers also give when they describe their definitions. </summary>
    public static class PropertyValueProviderExtensions
    {
        /// <summary> The data tip of the cell from the value provider when it also describes its definitions; otherwise none. </summary>
        public static string GetDataTip(this PropertyProvider.IPropertyValueProvider valueProvider, IExplorerObject explorerObject, PropertyDefinition propDef, object currentCellValue, string strDisplayValue)
        {
            PropertyProvider.IPropertyDefinitionProvider definitions = valueProvider as PropertyProvider.IPropertyDefinitionProvider;
            return definitions == null ? null : definitions.GetDataTip(explorerObject, propDef, currentCellValue, strDisplayValue);
        }

        /// <summary> The header image of the column from the value provider when it also describes its definitions; otherwise none. </summary>
        public static Image GetPropertyHeaderImage(this PropertyProvider.IPropertyValueProvider valueProvider, PropertyDefinition propDef)
        {
            PropertyProvider.IPropertyDefinitionProvider definitions = valueProvider as PropertyProvider.IPropertyDefinitionProvider;
            return definitions == null ? null : definitions.GetPropertyHeaderImage(propDef);
        }
    }
}
