/*
 * Builds, once per process, the fixed list of ten provider properties that describe the AutoCAD
 * file-references options, and hands out copies of it as an array. The static constructor fills
 * the list in a set order. It takes each description from resources and one value from application
 * configuration. The Array property copies that list on every read, and nothing changes the list
 * after construction.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.Addins.FileServices.Common.DbxUtils;

namespace JALVIREX.Addins.FileServices.AutoCAD
{
    public static class FileReferencesProviderProperties
    {
        /// <summary>
        /// Filled only by the static constructor. The order of the Add calls there is the order
        /// callers see through Array.
        /// </summary>
        private static readonly List<ProviderProperty> _providerProperties;

        /// <summary>
        /// Fetch the Product Key for Machine Registry Key Name
        /// </summary>
        /// <returns>Name of the Machine Registry Key</returns>
        private static string GetMachineRegistryProductKey()
        {
            // A missing Autocad.MachineRegistryProductKey setting gives an empty string rather
            // than null, so the machine key property always receives a non-null value. The setting
            // is read once, during static construction, so later configuration changes are not
            // picked up.
            return ConfigurationManager.AppSettings["Autocad.MachineRegistryProductKey"] ?? string.Empty;
        }

        /// <summary>
        /// Runs once, before the first use of the class, so the list is complete before Array can
        /// be read.
        /// </summary>
        static FileReferencesProviderProperties()
        {
            _providerProperties = new List<ProviderProperty>();

            // Each property pairs a name with a fixed GUID, a data type and a resource
            // description. The String-typed properties pass string.Empty after the two flags,
            // where the Boolean ones pass the text "False".
            ProviderProperty searchPaths = new ProviderProperty(DbxPropertyNames.SearchPaths, new Guid("{2FD94B7B-0932-4F7A-8E41-D46FE1E0E1FE}"),
                                                                PropertyDataType.String, Resource.AcadPropDesc_SearchPaths, true, 
                                                                false, string.Empty, string.Empty, PropertyDataType.String, false);
            _providerProperties.Add(searchPaths);

            // Unlike the other String-typed properties, this one takes the value after the two
            // flags from application configuration instead of an empty string.
            ProviderProperty machineKey = new ProviderProperty(DbxPropertyNames.MachineRegistryProductKey, new Guid("{C22AAEE7-5ED8-4316-BA56-4FC26C02649E}"),
                                                                PropertyDataType.String, Resource.AcadPropDesc_MachineRegistryProductKey, true,
                                                                false, GetMachineRegistryProductKey(), string.Empty, PropertyDataType.String, false);
            _providerProperties.Add(machineKey);

            ProviderProperty userKey = new ProviderProperty(DbxPropertyNames.UserRegistryProductKey, new Guid("{54197333-5287-48DB-A6E7-54B9069D710D}"),
                                                                PropertyDataType.String, Resource.AcadPropDesc_UserRegistryProductKey, true,
                                                                false, string.Empty, string.Empty, PropertyDataType.String, false);
            _providerProperties.Add(userKey);

            // The Boolean options from here on, except ReturnAutoCADFileType, pass the text
            // "False" and the same flag pattern. Only their names, GUIDs and descriptions differ.
            ProviderProperty includeFontFiles = new ProviderProperty(DbxPropertyNames.IncludeFontFiles, new Guid("{F9633EA0-C186-443A-91B9-BA14D3AC9305}"),
                                                                PropertyDataType.Boolean, Resource.AcadPropDesc_IncludeFontFiles, true,
                                                                false, "False", string.Empty, PropertyDataType.String, false);
            _providerProperties.Add(includeFontFiles);

            ProviderProperty includePlotFiles = new ProviderProperty(DbxPropertyNames.IncludePlotFiles, new Guid("{7E0D8C17-8498-4288-9010-FB122FE2BDA9}"),
                                                                PropertyDataType.Boolean, Resource.AcadPropDesc_IncludePlotFiles, true,
                                                                false, "False", string.Empty, PropertyDataType.String, false);
            _providerProperties.Add(includePlotFiles);

            ProviderProperty includePhotMetFiles = new ProviderProperty(DbxPropertyNames.IncludePhotoMetricFiles, new Guid("{22E805D8-9BCE-4CB9-938F-A664075B6A0F}"),
                                                                PropertyDataType.Boolean, Resource.AcadPropDesc_IncludePhotometricFiles, true,
                                                                false, "False", string.Empty, PropertyDataType.String, false);
            _providerProperties.Add(includePhotMetFiles);

            ProviderProperty includeMaterialTextureFiles = new ProviderProperty(DbxPropertyNames.IncludeMaterialTextureFiles, new Guid("{04BFCA56-16FE-4E8C-ACCB-5E907877ED82}"),
                                                                PropertyDataType.Boolean, Resource.AcadPropDesc_IncludeMaterialTextureFiles, true,
                                                                false, "False", string.Empty, PropertyDataType.String, false);
            _providerProperties.Add(includeMaterialTextureFiles);

            ProviderProperty includeReferenceMetadata = new ProviderProperty(DbxPropertyNames.IncludeReferenceMetadata, new Guid("{01437F38-EC37-4EFC-8D8A-17C53AEDF76A}"),
                                                                PropertyDataType.Boolean, Resource.AcadPropDesc_IncludeReferenceMetadata, true,
                                                                false, "False", string.Empty, PropertyDataType.String, false);
            _providerProperties.Add(includeReferenceMetadata);

            // Differs from all the others: its name comes from ProviderPropertyNames rather than
            // DbxPropertyNames, and its second flag and last argument are true. Its value is
            // "True", and it names AutoCADFileTypeResult where the rest pass an empty string.
            ProviderProperty returnAutoCADFileType = new ProviderProperty(ProviderPropertyNames.ReturnAutoCADFileType, new Guid("{48916F1D-9BF6-4861-932C-F5A094796897}"),
                                                                PropertyDataType.Boolean, Resource.AcadPropDesc_ReturnAutoCADFileType, true,
                                                                true, "True", ProviderPropertyNames.AutoCADFileTypeResult, PropertyDataType.String, true);
            _providerProperties.Add(returnAutoCADFileType);

            ProviderProperty useStoredPaths = new ProviderProperty(DbxPropertyNames.UseStoredPaths, new Guid("{DEB20C6A-4559-4258-A2A6-23DFBE1B8C7A}"),
                                                                PropertyDataType.Boolean, Resource.AcadPropDesc_UseStoredPaths, true,
                                                                 false, "False", string.Empty, PropertyDataType.String, false);
            _providerProperties.Add(useStoredPaths);

        }


        /// <summary>
        /// Returns the Provider Properties array
        /// </summary>
        public static ProviderProperty[] Array
        {
            // ToArray builds a new array on each read, so a caller that changes the returned array
            // leaves the stored list and other callers untouched.
            get { return _providerProperties.ToArray(); }
        }

    }
}
