/*
 * Answers questions about the connected Vault: its name, whether the server supports Revit Server
 * integration and the Revit Server external file uploader, vault option values, and bulk
 * thresholds. Every server call follows one pattern: take the current connection from the
 * ConnectionManager singleton, build a request object, run it through the shared
 * RequestRuntimeManager executor, then read the request's Result. The class keeps no state of its
 * own, so each call sees whichever connection is current at that moment. Facility support is
 * derived from GetSupportedFacilities, and uploader support from the document service's list of
 * registered uploader names.
 */
using Autodesk.Connectivity.WebServices;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Proxies.Document;
using DocumentServiceMethods = Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods.DocumentServiceMethods;
using Connectivity.Request.Document.Request.File;
using System;
using System.Linq;
using Connectivity.Request.Vault.Request.Information;
using Connectivity.Request.Vault.Request.Vault;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl
{
	[ActiveClass(typeof(IVaultApplication))]
	public class VaultApplication : IVaultApplication
	{
		#region - Vault Application definition & calls -
		/// <summary>
		/// These three properties expose the private constants below, so callers can compare
		/// against the same names the support checks use.
		/// </summary>
		public string RSIntegrationName { get { return REVITSERVER_INTEGRATION;} }
		public string RSExtFileUploaderName { get { return REVITSERVER_EXTFILE_UPLOADER;} }
		public string RSExtFileUploaderExtension { get { return REVITSERVER_UPLOADER_EXT;} }
			
		#region --- Revit Server Extension Constant ---
		const string REVITSERVER_INTEGRATION = "RevitServerIntegration";
        const string REVITSERVER_EXTFILE_UPLOADER = "RevitServerExternalFileUploader";
        const string REVITSERVER_UPLOADER_EXT = ".rvt";
		#endregion
		

		#region APIs definition
		public string GetVaultName()
		{
			return ConnectionManager.Instance.Connection.Vault;
		}

        /// <summary>
        /// Checks if the Revit Server Integration is supported
        /// </summary>
        public bool IsRevitServerIntegrationSupported()
        {
            // Throws if the facilities result is null; an empty array simply means not supported.
            var facilities = this.GetSupportedFacilities();
            bool bSupported = false;
            // The loop has no break and always scans the whole array, but the result is the same
            // as stopping at the first match. The name comparison with == is ordinal and
            // case-sensitive.
            foreach (var facility in facilities)
            {
                if (facility.Name == REVITSERVER_INTEGRATION)
                {
                    bSupported = true;
                }
            }
            return bSupported;
        }


        /// <summary>
        /// Checks if the Revit External File Uploader supported
        /// </summary>
        public bool IsRevitExternalUploaderSupported()
        {
            bool bSupported = false;
            // Exact, case-sensitive comparison with the uploader name.
            var uloaders = DocumentServiceMethods.Instance.GetRegisteredExternalFileUploaderNames(ConnectionManager.Instance.Connection);
            // Count() is the LINQ extension, evaluated on each pass. The loop needs an indexable
            // collection because it reads uloaders[i].
            for(int i = 0; i < uloaders.Count();i++)
            {
                // RSExtFileUploaderName returns REVITSERVER_EXTFILE_UPLOADER, so this matches the
                // same constant the property exposes.
                if(uloaders[i] == RSExtFileUploaderName)
                {
                    bSupported = true;
                    break;
                }
            }
            return bSupported;
        }


		/// <summary>
		/// Get vault option
		/// </summary>
		public string GetVaultOption(string optionName)
		{
			var request = new global::Connectivity.Request.Vault.Request.Vault.GetVaultOption(global::Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection, optionName);
			// Execute must run before Result is read; the request object only carries its answer
			// once it has been executed.
			RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
			return request.Result;
		}
		/// <summary>
		/// Set vault option
		/// </summary>
		public void SetVaultOption(string optionName, string optionValue)
		{
			var request = new global::Connectivity.Request.Vault.Request.Vault.SetVaultOption(global::Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection, optionName, optionValue);
			// Nothing is returned, so a caller learns the stored value only through a later
			// GetVaultOption call.
			RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
		}
		/// <summary>
		/// Get bulk thresholds
		/// </summary>
		public GetBulkThresholdInfo.BulkThresholdInfo GetBulkThresholdInfo()
		{
			var request = new GetBulkThresholdInfo(global::Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection);
			RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
			return request.Result;            
		}        

		#endregion

		#endregion

		/// <summary>
		/// Get Facilities supported
		/// </summary>
		public Autodesk.Connectivity.WebServices.Facility[] GetSupportedFacilities()
		{
			var request = new GetSupportedFacilities(global::Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection);
			RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
			// ToArray turns the request's result collection into a new array, which is the form
			// IsRevitServerIntegrationSupported iterates.
			return request.Result.ToArray();
		}
	}
}
