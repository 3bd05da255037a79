using Connectivity.Request.Foundation.Currency;
using DevExpress.Utils;

namespace Connectivity.Explorer.Framework
{
    /// <summary> The cell look that value providers also give when they describe their definitions. </summary>
    public static class PropertyValueProviderCellStyleExtensions
    {
        /// <summary> Lets the value provider change the cell's look when it also describes its definitions; otherwise the look stays. </summary>
        public static void ModifyCellStyle(this PropertyProvider.IPropertyValueProvider valueProvider, IExplorerObject explorerObject, PropertyDefinition propDef, object cellValue, AppearanceObject appearance)
        {
            PropertyProvider.IPropertyDefinitionProvider definitions = valueProvider as PropertyProvider.IPropertyDefinitionProvider;
            if (definitions != null)
                definitions.ModifyCellStyle(explorerObject, propDef, cellValue, appearance);
        }
    }
}
