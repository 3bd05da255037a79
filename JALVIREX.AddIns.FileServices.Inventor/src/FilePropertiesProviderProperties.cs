using System;

namespace JALVIREX.AddIns.FileServices.Inventor
{
    /// <summary>
    /// This provider exposes no file-property options; Array is always empty.
    /// </summary>
    public static class FilePropertiesProviderProperties
    {
        /// <summary>
        /// Returns a provider property array, all provider properties defined in this class.
        /// </summary>
        public static AddInFramework.FileOperationProviders.ProviderViews.ProviderProperty[] Array
        {
            get
            {
                return System.Array.Empty<AddInFramework.FileOperationProviders.ProviderViews.ProviderProperty>();
            }
        }
    }
}
