/*
 * Wraps the Vault operations used while extracting a bill of materials: downloading a file
 * version, building a BOM from a downloaded local copy through an injected factory, reading named
 * file properties, and writing a BOM back to the file. Connection and request execution come from
 * shared singleton managers rather than from fields.
 */
using System.Collections.Generic;
using System.Linq;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Request.Document.Currency;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;
using Connectivity.Services.BOM;
using Connectivity.Services.Document;
using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.Document;

namespace Connectivity.Explorer.JobHandler.ExtractBOM.Vault
{
    public class VaultContext : IVaultContext
    {
        private readonly IBomFactory _bomFactory;

        public VaultContext(IBomFactory bomFactory)
        {
            _bomFactory = bomFactory;
        }

        /// <summary>
        /// Each call returns a new downloader bound to the given version; none is cached here.
        /// </summary>
        public IVaultFileDownloader Download(FileVersion file)
        {
            return new VaultFileDownloader(file);
        }

        /// <summary>
        /// Only the record's local path reaches the factory.
        /// </summary>
        public BOM GenerateFileBom(FileOperationRecord downloadedFile)
        {
            return _bomFactory.Create(downloadedFile.LocalPath);
        }

        public IEnumerable<Property> GetProperties(FileVersion file, IEnumerable<string> names)
        {
            // Only active, non-internal file property definitions are considered.
            var requestPropertyDefinitions = new GetPropertyDefinitions(ConnectionManager.Instance.Connection, "FILE")
            {                
                FilterByActive = true, 
                OmitInternalPropdefs = true
            };
            // Execute fills Result, which the next statement reads, so it must run first.
            RequestRuntimeManager.Instance.RequestExecutor.Execute(requestPropertyDefinitions);
            // Names not found among those definitions are silently dropped, so fewer properties
            // than names may return.
            var propertyDefinitions = requestPropertyDefinitions.Result.Values.Where(p => names.Contains(p.SystemName)).ToList();
            // Values are fetched for the single file entity, limited to the matched definitions.
            var properties = RequestWrapper.GetPropertyValuesWrapper(null, new List<IEntity> { file.File }, propertyDefinitions).GetValues();
            return properties.Select(pV => new Property { Name = pV.PropertyDefinition.SystemName, Value = pV.Value });
        }

        public void SetFileBom(FileVersion file, BOM bom)
        {
            // The BOM is stored against the version's id directly through the document web
            // service, not through the request executor.
            ConnectionManager.Instance.Connection.WebServiceManager.DocumentService.SetBomByFileId(file.Id, bom);
        }

        public bool HasFileBom(FileVersion file)
        {
            // If the property is absent, FirstOrDefault gives a default Property whose null value
            // is treated as false.
            var property = GetProperties(file, new[] {"ItemAssignable"}).FirstOrDefault();
            // The answer comes from the ItemAssignable property's boolean value, not from whether
            // a BOM is stored.
            return property.Value != null && property.GetValue<bool>();
        }
    }
}
