/*
 * Collects the files that a given file references by calling a remote file-operations service, and
 * returns them with any per-file errors. The constructor stores an instance id from app config in
 * shared application state. GetReferences builds provider options and calls the service inside the
 * client's ExecuteMethod callback. It then records errors for failed entries and maps every
 * returned file reference to a Reference, using a GUID table to name the provider and metadata to
 * flag cloud files. The method returns whatever the callback added to its two lists.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem.JALVIREX;
using Guid = System.Guid;
using JALVIREX.Service.Contracts;
using JALVIREX.WcfClient.SDK;
using MetaData = JALVIREX.Service.Contracts.MetaData;
using Property = JALVIREX.Service.Contracts.Property;
using GetReferencesResult = Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem.JALVIREX.GetReferencesResult;
using IFileOperationsService = Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem.JALVIREX.IFileOperationsService;
using JALVIREX.Common.Utils;

namespace Autodesk.DataManagement.Client.Framework.JALVIREX
{
    public class FileOperationsService : IFileOperationsService
    {
        public FileOperationsService()
        {
            // Falls back to "JALVIREXWindowsService" when the config has no JALVIREXInstanceId setting.
            ApplicationState.Instance.JALVIREXInstanceId = ConfigurationManager.AppSettings["JALVIREXInstanceId"] ?? "JALVIREXWindowsService";
        }

        /// <summary>
        /// A null or empty jalvirexIpjPath only leaves out the Inventor project property; the other
        /// options are sent unchanged.
        /// </summary>
        public GetReferencesResult GetReferences(string file, string jalvirexIpjPath)
        {
            // These lists are captured by the callback below, which fills them; they are converted
            // to arrays on return.
            var refs = new List<Reference>();
            var getRefErrors = new List<GetReferenceError>();

            var client = new JALVIREXServiceClient();
            client.ExecuteMethod(srvClient =>
            {
                // Each AutoCAD inclusion option is passed as "False" on every call.
                var properties = new List<Property>
                {
                    new Property { Name = "AutoCAD.IncludeFontFiles", Value = "False" },
                    new Property { Name = "AutoCAD.IncludePlotFiles", Value = "False" },
                    new Property { Name = "AutoCAD.IncludePhotoMetricFiles", Value = "False" },
                    new Property { Name = "AutoCAD.IncludeMaterialTextureFiles", Value = "False" }
                };
                if (!String.IsNullOrEmpty(jalvirexIpjPath))
                {
                    properties.Add(new Property { Name = "Inventor.ProjectFile", Value = jalvirexIpjPath });
                }
                // No cancellation token is supplied, so the request cannot be cancelled through
                // this call.
                var gfResult = ((IFileOperationsReferenceService)srvClient.FileOperationService).GetFileReferences(file, properties.ToArray(), (OperationCancellationToken)null, true);

                // Errors are gathered only when FailuresMap has entries; within it, a map entry
                // counts as failed if it has exception text or its provider-failure flag is set.
                if (gfResult != null && gfResult.FailuresMap != null && gfResult.FailuresMap.Any())
                {
                    var gfrResults = gfResult.GetFileReferencesMap.Where(f =>
                    {
                        return !String.IsNullOrWhiteSpace(f.ReferenceResult.Exception) ||
                               f.ReferenceResult.ProviderFailureOccurred;
                    });
                    if (gfrResults != null && gfrResults.Any())
                    {
                        foreach (var result in gfrResults)
                        {
                            var providerName = string.Empty;
                            var filename = result.FileName;
                            var ex = string.Empty;
                            if (!String.IsNullOrWhiteSpace(result.ReferenceResult.Exception))
                            {
                                ex = result.ReferenceResult.Exception;
                            }

                            // When provider results exist, the first provider's name and exception
                            // replace the file-level exception, even if the provider exception is
                            // empty. For example, file exception "X" with provider exception null
                            // gives ex = null.
                            if (result.ReferenceResult.FileReferenceProviderResults.Length > 0)
                            {
                                var providerResult = result.ReferenceResult.FileReferenceProviderResults[0];
                                providerName = providerResult.Name;
                                ex = providerResult.Exception;
                            }

                            var getRefError = new GetReferenceError(providerName, filename, ex);
                            getRefErrors.Add(getRefError);
                        }
                    }
                }

                // A null service result yields no references. Failed entries are still walked
                // here, so a file can contribute both an error and references.
                var maps = gfResult?.GetFileReferencesMap;
                if (maps != null && maps.Length > 0)
                {
                    foreach (var map in maps)
                    {
                        var refResult = map.ReferenceResult;
                        foreach (var fileReference in refResult.FileReferences)
                        {
                            // An unknown provider id gives a null provider name rather than an
                            // error.
                            var providerSrc = DetermineSourceProvider(fileReference.OperationProviderId);
                            var isCloud = IsCloudReference(fileReference.Metadata);
                            var gref = new Reference(refResult.FileName, fileReference.FullPath, providerSrc, fileReference.RefId, isCloud, true);
                            refs.Add(gref);
                        }
                    }
                }

                // The client is disposed inside the callback, after both lists are filled.
                client.Dispose();
            });
            
            return new GetReferencesResult(refs.ToArray(), getRefErrors.ToArray());
        }

        /// <summary>
        /// Maps operation-provider ids to provider names; only these two ids resolve.
        /// </summary>
        private static Dictionary<System.Guid, string> _providerMapping = new Dictionary<System.Guid, string>{
            { new Guid("{E0AFF62A-CEB7-4B2E-B710-90AD2CB8BFD3}"), "AutoCAD" },
            { new Guid("{8373CCDD-82C6-4D9F-9430-FCB3F9CEC0DE}"), "INVENTOR" }
        };
        
        private const string IsCloudMetadata = "Inventor.Reference.IsCloudFile.Result";

        /// <summary>
        /// The Guid constructor requires exactly 16 bytes and throws ArgumentException otherwise.
        /// </summary>
        private string DetermineSourceProvider(byte[] operationProvider)
        {
            var g = new Guid(operationProvider);
            if (!_providerMapping.ContainsKey(g))
            {
                return null;
            }
            return _providerMapping[g];
        }

        private static bool IsCloudReference(MetaData[] meta)
        {
            // A missing key makes found null, and comparing "True" with null is nonzero, so the
            // result is false. The comparison ignores case, so "true" or "TRUE" also count as
            // cloud.
            var found = meta.FirstOrDefault(m => m.Key == IsCloudMetadata);
            return String.Compare("True", found?.Value, true) == 0;
        }

    }
}
