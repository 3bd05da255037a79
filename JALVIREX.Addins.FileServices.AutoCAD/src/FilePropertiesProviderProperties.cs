/*
 * Exposes an empty provider property array, so this provider declares no ProviderProperty entries
 * of its own.
 */
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ProviderProperty;
using static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ProviderProperty.Values;

namespace JALVIREX.Addins.FileServices.AutoCAD
{   
    public static class FilePropertiesProviderProperties
    {
        public static ProviderProperty[] Array { get; } = new ProviderProperty[0];
    }
}
