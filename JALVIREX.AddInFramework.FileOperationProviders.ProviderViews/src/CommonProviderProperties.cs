using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using System;
using System.Collections.Generic;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews
{
    /// <summary>
    /// Provides a group of common FOP file properties
    /// </summary>
    public static class CommonProviderProperties
    {
        private static readonly List<ProviderProperty> _providerProperties;

        /// <summary>
        /// The list is built once per AppDomain, on first use of the class. Add new common
        /// properties here.
        /// </summary>
        static CommonProviderProperties()
        {
            _providerProperties = new List<ProviderProperty>();

            // The check property is a public, writable Bool whose default is the string "False".
            // Its outcome is reported under the separate String result property.
            var checkThumbnailSource = new ProviderProperty(ProviderPropertyNames.FilePropertyThumbnailSourceCheck
                , new Guid("{8D6BE950-EAF0-418F-9960-36D2FB6E369B}")
                , PropertyDataType.Bool
                , Resource.PropDesc_CheckThumbnailSource
                , true
                , false
                , "False"
                , ProviderPropertyNames.FilePropertyThumbnailSourceResult
                , PropertyDataType.String
                , false);
            _providerProperties.Add(checkThumbnailSource);
        }

        /// <summary>
        /// Gets a collection of common FOP file properties
        /// </summary>
        /// <value>
        /// A collection of common FOP (<see cref="ProviderViews.ProviderProperty"/>).
        /// </value>
        public static ProviderProperty[] Array
        {
            get
            {
                // Each call returns a new array, so callers cannot change the shared list.
                return _providerProperties.ToArray();
            }
        }
    }
}
