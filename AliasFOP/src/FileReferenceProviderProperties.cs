using System;
using System.Collections.Generic;
using System.Linq;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace AliasFOP
{
    /// <summary>
    /// Holds the property definitions that the reference service config exposes. Nothing adds to
    /// the list, so each read of Array returns a new empty array.
    /// </summary>
    public static class FileReferenceProviderProperties
    {
        private static readonly List<ProviderProperty> providerProperties = new List<ProviderProperty>();

        public static ProviderProperty[] Array
        {
            get { return providerProperties.ToArray(); }
        }
    }
}
