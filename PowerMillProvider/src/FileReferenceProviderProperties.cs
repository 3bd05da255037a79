/*
 * Supplies the provider properties exposed by the reference service configuration. The list is
 * created empty in the static constructor and nothing here adds to it, so Array returns a fresh
 * empty array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace PowerMillProvider
{
    public static class FileReferenceProviderProperties
    {
        private static readonly List<ProviderProperty> providerProperties;

        static FileReferenceProviderProperties()
        {
            providerProperties = new List<ProviderProperty>();
        }

        public static ProviderProperty[] Array
        {
            get { return providerProperties.ToArray(); }
        }
    }
}
