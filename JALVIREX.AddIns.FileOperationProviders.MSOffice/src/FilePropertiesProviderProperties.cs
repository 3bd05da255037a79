/*
 * Supplies the provider-specific property definitions; the getter builds a new empty array on each
 * read, so none are declared.
 */
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace JALVIREX.AddIns.FileOperationProviders.MSOffice
{
    public static class FilePropertiesProviderProperties
    {
        public static ProviderProperty[] Array
        {
            get
            {
                return new ProviderProperty[] {};
            }
        }
    }
}
