/*
 * Keeps a fixed set of five core operation properties in one static list, filled once by the
 * static constructor and read only through Array. Each entry pairs a dotted name and a fixed Guid
 * with a data type, a localized description and a default value held as a string. The order of the
 * Add calls is the order callers see in the returned array.
 */
using JALVIREX.AddInFramework.FileOperationProviders.HostViews;
using System;
using System.Collections.Generic;

namespace JALVIREX.Core.Internal
{
    /// <summary>
    /// Built-in operation properties the core defines for every provider. Array returns a new copy
    /// each time, so callers cannot change the shared list.
    /// </summary>
    internal class CoreProviderProperties
    {
        /// <summary>
        /// Only the static constructor writes this list. After that it only backs Array.
        /// </summary>
        private static List<AddInFramework.FileOperationProviders.HostViews.ProviderProperty> _providerProperties;

        /// <summary>
        /// The runtime runs this once, before Array is first read, so the list is complete before
        /// any caller sees it.
        /// </summary>
        static CoreProviderProperties()
        {
            _providerProperties = new List<AddInFramework.FileOperationProviders.HostViews.ProviderProperty>();

            // The argument order follows the contract constructor: name, id, data type,
            // description, public flag, read-only flag, default, result property name, result
            // type, result-is-global flag.
            AddInFramework.FileOperationProviders.HostViews.ProviderProperty fileEditedCheck = new AddInFramework.FileOperationProviders.HostViews.ProviderProperty(
                "Operation.FileEdited.Check",
                new Guid("{C8B6840D-B657-4A26-8C53-76FDEDA3ABAB}"),
                PropertyDataType.Boolean,
                Resource.CorePropDesc_OperationFileEditedCheck,
                true,
                false,
                Boolean.FalseString,
                "Operation.FileEdited.Result",
                PropertyDataType.Boolean,
                false);

            // Unlike the file-edited check, this and the following entries pass null as the result
            // property name. Only the file-edited check names a result property,
            // Operation.FileEdited.Result.
            AddInFramework.FileOperationProviders.HostViews.ProviderProperty exitProviderProcess = new AddInFramework.FileOperationProviders.HostViews.ProviderProperty(
                "Operation.ExitProviderProcess",
                new Guid("{62FA7547-830B-4F39-905D-0C9E0DCB198A}"),
                PropertyDataType.Boolean,
                Resource.CorePropDesc_OperationExitProviderProcess,
                true,
                false,
                Boolean.FalseString,
                null,
                PropertyDataType.Boolean,
                false);

            // Read and write preparation default to Boolean.TrueString, so they are on unless
            // overridden. The check and the exit flag default to Boolean.FalseString.
            AddInFramework.FileOperationProviders.HostViews.ProviderProperty prepareFilesForRead = new AddInFramework.FileOperationProviders.HostViews.ProviderProperty(
                "Operation.PrepareFilesForRead",
                new Guid("{5B173FF4-CD2D-403E-8D27-3F64AF39CFBD}"),
                PropertyDataType.Boolean,
                Resource.CorePropDesc_OperationPrepareFilesForRead,
                true,
                false,
                Boolean.TrueString,
                null,
                PropertyDataType.Boolean,
                false);

            AddInFramework.FileOperationProviders.HostViews.ProviderProperty prepareFilesForWrite = new AddInFramework.FileOperationProviders.HostViews.ProviderProperty(
                "Operation.PrepareFilesForWrite",
                new Guid("{DCB98FF0-AF5E-4B8B-B06E-F505D2C5CC4B}"),
                PropertyDataType.Boolean,
                Resource.CorePropDesc_OperationPrepareFilesForWrite,
                true,
                false,
                Boolean.TrueString,
                null,
                PropertyDataType.Boolean,
                false);

            // This is the only String-typed entry, and its result type is String to match. The
            // other four are Boolean.
            AddInFramework.FileOperationProviders.HostViews.ProviderProperty updateReferencesRoot = new AddInFramework.FileOperationProviders.HostViews.ProviderProperty(
                "Operation.UpdateReferencesRoot",
                new Guid("{8C205306-BD8A-4F64-BE9F-E7ACFB0D3E15}"),
                PropertyDataType.String,
                Resource.CorePropDesc_OperationUpdateReferencesRoot,
                true,
                false,
                System.String.Empty,
                null,
                PropertyDataType.String,
                false);

            // Entries are added in this order: edited check, exit, read preparation, write
            // preparation, references root. Array returns them at indices 0 through 4 in that
            // order.
            _providerProperties.Add(fileEditedCheck);
            _providerProperties.Add(exitProviderProcess);
            _providerProperties.Add(prepareFilesForRead);
            _providerProperties.Add(prepareFilesForWrite);
            _providerProperties.Add(updateReferencesRoot);
        }

        public static AddInFramework.FileOperationProviders.HostViews.ProviderProperty[] Array
        {
            get
            {
                // ToArray copies the current list, so writing to an element slot of the result
                // leaves the stored list unchanged.
                return _providerProperties.ToArray();
            }
        }
    }
}
