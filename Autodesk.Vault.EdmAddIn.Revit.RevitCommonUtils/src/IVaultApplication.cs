using Autodesk.Connectivity.WebServices;
using BulkThresholdInfo = Connectivity.Request.Document.Request.File.GetBulkThresholdInfo.BulkThresholdInfo;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    /// <summary>
    /// This interface provides methods to hadle VaultApplication related functions.
    /// </summary>
    public interface IVaultApplication
    {
        /// <summary>
        /// Get RevitServerIntegrationName
        /// </summary>
        string RSIntegrationName { get; }
        /// <summary>
        /// Get RevitServerExtFileUploaderName
        /// </summary>
        string RSExtFileUploaderName { get; }
        /// <summary>
        /// Get RevitServerExtFileUploaderExtension
        /// </summary>
        string RSExtFileUploaderExtension { get; }

        /// <summary>
        /// Get vault name
        /// </summary>
        /// <returns>vault name</returns>
        string GetVaultName();

        /// <summary>
        /// Get specified vault option 
        /// </summary>
        /// <param name="optionName">option name</param>
        /// <returns>corresponding option value</returns>
        string GetVaultOption(string optionName);

        /// <summary>
        /// Set specified vault option
        /// </summary>
        /// <param name="optionName">option name</param>
        /// <param name="optionValue">option value</param>
        void SetVaultOption(string optionName, string optionValue);

        /// <summary>
        /// Get bulk threshold info
        /// </summary>
        /// <returns>bulk threshold info</returns>
        BulkThresholdInfo GetBulkThresholdInfo();

        /// <summary>
        /// Get all supported facilities
        /// </summary>
        /// <returns>supported facilities</returns>
        Facility[] GetSupportedFacilities();
        /// <summary>
        /// Check whether vault is integrated with revit server
        /// </summary>
        /// <returns>Return true if the revit server integration is supported; return false else</returns>
        bool IsRevitServerIntegrationSupported();
        /// <summary>
        /// Check whether the revit server extenal file uploader is supported
        /// </summary>
        /// <returns>Return true if the revit server extenal file uploader is supported; return false else</returns>
        bool IsRevitExternalUploaderSupported();
    }
}
