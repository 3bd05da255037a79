/*
 * Holds the reference properties this provider declares; the list is created empty and Array
 * returns a new copy of it on each read.
 */
using System.Collections.Generic;

using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;

namespace FeatureCAMProvider
{
	public static class FileReferenceProviderProperties
	{
		private static readonly List<ProviderProperty> providerProperties;

		public static ProviderProperty[] Array => providerProperties.ToArray();

		static FileReferenceProviderProperties()
		{
			providerProperties = new List<ProviderProperty>();
		}

	}
}
