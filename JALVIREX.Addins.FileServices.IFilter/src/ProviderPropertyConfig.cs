/*
 * Declares the name strings for the IFilter provider settings and builds the single provider
 * property definition the add-in exposes, which FilePropertyService reads back by name.
 */
namespace JALVIREX.Addins.FileServices.IFilter
{
    using System;
    using System.Collections.Generic;

    using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
    using JALVIREX.Common.Utils;

    public static class ProviderPropertyNames
    {
        public static readonly string ReturnBasicPropertiesIfIFilterNotFound =
            "IFilter.NotFound.ReturnBasicProperties";

        public static readonly string IFilterNotFoundResult = "IFilter.NotFound.Result";
    }

    public static class FilePropertiesProviderProperties
    {
        private static readonly List<ProviderProperty> _providerProperties = new List<ProviderProperty>();

        static FilePropertiesProviderProperties()
        {
            // These literal names must stay equal to the ProviderPropertyNames values. The result
            // entry is typed Boolean, matching the True/False text FilePropertyService writes.
            ProviderProperty _property = new ProviderProperty(
                "IFilter.NotFound.ReturnBasicProperties",
                new Guid("{B1F3A244-CB3D-432C-9260-2A16B0F9DB7D}"),
                PropertyDataType.Boolean,
                Resource.IFilterPropDesc_ReturnBasicPropertiesIfIFilterNotFound,
                  true
                , false, "True", "IFilter.NotFound.Result", /*Provider property Result DataType*/ PropertyDataType.Boolean, false);
            _providerProperties.Add(_property);
        }

        /// <summary>
        /// List.ToArray copies the list, so each read returns a fresh array and callers cannot
        /// change the stored list.
        /// </summary>
        public static ProviderProperty[] Array => _providerProperties.ToArray();
    }
}
