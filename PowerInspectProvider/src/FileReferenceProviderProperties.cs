/*
 * Supplies the reference service's property list. Nothing in this class adds to the list, so Array
 * yields an empty array.
 */
using System.Collections.Generic;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace PowerInspectProvider {

    public static class FileReferenceProviderProperties {
        private static readonly List<ProviderProperty> providerProperties = new List<ProviderProperty>();

        /// <summary>
        /// Each read returns a new array copy, so callers cannot change the shared list.
        /// </summary>
        public static ProviderProperty[] Array => providerProperties.ToArray();

    }
}
