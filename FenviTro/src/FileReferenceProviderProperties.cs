/*
 * Holds the provider's property definitions. Nothing is ever added, so Array always hands callers
 * a fresh, empty copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace FenviTro
{
    public static class FileReferenceProviderProperties
    {
        private static readonly List<ProviderProperty> providerProperties = new List<ProviderProperty>();

        public static ProviderProperty[] Array => providerProperties.ToArray();
    }
}
