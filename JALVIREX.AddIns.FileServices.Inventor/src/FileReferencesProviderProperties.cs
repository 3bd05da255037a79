/*
 * Builds a fixed list of five provider properties for Inventor file references in a static
 * constructor and hands out copies of it through Array. The list is filled once, before the first
 * access to the class, in this order: project file, project file as reference, resolved project,
 * cloud reference and permanent drive id. Callers cannot change the shared list through the array
 * they receive.
 */
using System;
using System.Collections.Generic;

namespace JALVIREX.AddIns.FileServices.Inventor
{
    public static class FileReferencesProviderProperties
    {
        /// <summary>
        /// Filled only by the static constructor. Array never exposes the list itself, so its
        /// contents stay the five entries added below.
        /// </summary>
        private static readonly List<AddInFramework.FileOperationProviders.ProviderViews.ProviderProperty> _providerProperties =
            new List<AddInFramework.FileOperationProviders.ProviderViews.ProviderProperty>();

        /// <summary>
        /// Each property gets a literal Guid, so its identifier is the same on every run. The
        /// arguments are positional: the third and ninth are data types, and the seventh is a
        /// string. That string is empty for the project file, bool.FalseString for the as-reference
        /// entry and bool.TrueString for the other three.
        /// </summary>
        static FileReferencesProviderProperties()
        {
            var projectFile = new AddInFramework.FileOperationProviders.ProviderViews.ProviderProperty(
                ProviderPropertyNames.InventorProjectFile,
                new Guid("{36E716D0-6FAA-4105-8E21-8C3184BC6A52}"),
                AddInFramework.FileOperationProviders.ProviderViews.PropertyDataType.String,
                Resource.InvPropDesc_ProjectFile,
                true,
                false,
                string.Empty,
                ProviderPropertyNames.InventorProjectFileUsed,
                AddInFramework.FileOperationProviders.ProviderViews.PropertyDataType.String,
                false);

            var referenceAsProject = new AddInFramework.FileOperationProviders.ProviderViews.ProviderProperty(
                ProviderPropertyNames.InventorProjectFileAsRef,
                new Guid("{41F571CC-B639-4130-A4E6-0316C30BA037}"),
                AddInFramework.FileOperationProviders.ProviderViews.PropertyDataType.Bool,
                Resource.InvPropDesc_ProjectFileAsRef,
                true,
                false,
                bool.FalseString,
                string.Empty,
                AddInFramework.FileOperationProviders.ProviderViews.PropertyDataType.String,
                false);

            var referenceResolvedProject = new AddInFramework.FileOperationProviders.ProviderViews.ProviderProperty(
                ProviderPropertyNames.InventorProjectFileResolvedWithReturn,
                new Guid("{4C1372E8-DDCF-41E9-8ABB-0B8EA3DD9705}"),
                AddInFramework.FileOperationProviders.ProviderViews.PropertyDataType.Bool,
                Resource.InvPropDesc_ProjectFileResolvedWithReturn,
                true,
                false,
                bool.TrueString,
                ProviderPropertyNames.InventorProjectFileResolvedWithResult,
                AddInFramework.FileOperationProviders.ProviderViews.PropertyDataType.Bool,
                false);

            // The cloud and permanent drive entries pass true in the sixth and tenth positions,
            // where the first three entries pass false.
            var isCloudReference = new AddInFramework.FileOperationProviders.ProviderViews.ProviderProperty(
                ProviderPropertyNames.InventorReferenceIsCloudFileReturn,
                new Guid("{3B154931-AC46-4334-B868-B4766799EA3E}"),
                AddInFramework.FileOperationProviders.ProviderViews.PropertyDataType.Bool,
                Resource.InvPropDesc_ReferenceIsCloudFileReturn,
                true,
                true,
                bool.TrueString,
                ProviderPropertyNames.InventorReferenceIsCloudFileResult,
                AddInFramework.FileOperationProviders.ProviderViews.PropertyDataType.Bool,
                true);

            var referencePermanentDriveId = new AddInFramework.FileOperationProviders.ProviderViews.ProviderProperty(
                ProviderPropertyNames.InventorReferencePermanentDriveIdReturn,
                new Guid("{A5E29934-E916-40BB-9ABE-9808C5BCFA9A}"),
                AddInFramework.FileOperationProviders.ProviderViews.PropertyDataType.Bool,
                Resource.InvPropDesc_ReferencePermanentDriveIdReturn,
                true,
                true,
                bool.TrueString,
                ProviderPropertyNames.InventorReferencePermanentDriveIdResult,
                AddInFramework.FileOperationProviders.ProviderViews.PropertyDataType.String,
                true);

            // Insertion order here is the order of the returned array.
            _providerProperties.Add(projectFile);
            _providerProperties.Add(referenceAsProject);
            _providerProperties.Add(referenceResolvedProject);
            _providerProperties.Add(isCloudReference);
            _providerProperties.Add(referencePermanentDriveId);
        }

        /// <summary>
        /// Returns a provider property array, all provider properties defined in this class.
        /// </summary>
        public static AddInFramework.FileOperationProviders.ProviderViews.ProviderProperty[] Array
        {
            get
            {
                // ToArray copies the list on every call, so each caller gets a fresh array and
                // writes to it never reach the shared list.
                return _providerProperties.ToArray();
            }
        }
    }
}
