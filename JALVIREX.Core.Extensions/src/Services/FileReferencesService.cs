/*
 * Passes file-reference operations between the contract types and the core layer. Reading
 * references goes through CancellableServiceManager with a wrapped cancellation token, while
 * updates go straight to Core.References. As with file properties, each operation has an overload
 * that takes a converter and one that builds a new FileRefsCurrencyConverter.
 */
using JALVIREX.Core.Configuration.Currencies;
using JALVIREX.Core.Extensions.CurrencyConverters;
using JALVIREX.Service.Contracts;
using System.Collections.Generic;
using System.Linq;

namespace JALVIREX.Core.Extensions.Services
{
    public class FileReferencesService : ServiceBase
    {
        public GetReferencesResults GetFileReferences(string fileName, IDictionary<string, string> properties, OperationCancellationToken opToken, bool goDeep, FileRefsCurrencyConverter fileRefsCurncyCnvrtr)
        {
            // A null contract token is not wrapped and is passed on as null.
            var cancelToken = opToken!=null ? new JALVIREX.Core.Extensions.Currency.OperationCancellationToken(opToken) : null;
            return CancellableServiceManager.ExecuteGetReferences(fileName, properties, cancelToken, goDeep, fileRefsCurncyCnvrtr);
        }
        
        public GetReferencesResults GetFileReferences(string fileName, IDictionary<string, string> properties, OperationCancellationToken opToken, bool goDeep)
        {
            return GetFileReferences(fileName, properties, opToken, goDeep, new FileRefsCurrencyConverter());
        }

        public UpdateReferencesResult UpdateFileReferences(string fileName, FileReferenceIn[] referencesToBeUpdated, IDictionary<string, string> properties, FileRefsCurrencyConverter fileRefsCurncyCnvrtr)
        {
            var updateFileReferences = new List<JALVIREX.Core.FileReferences.FileReferenceIn>();
            // Only RefId and Path are taken from each contract reference for the core
            // FileReferenceIn. A null array throws in foreach.
            foreach (var file in referencesToBeUpdated)
            {
                updateFileReferences.Add(new JALVIREX.Core.FileReferences.FileReferenceIn(file.RefId, file.Path));
            }
            var updateResult = Core.References.UpdateReferences(fileName, updateFileReferences.ToArray(), properties);
            // A null core result is returned as null rather than converted.
            if (updateResult == null)
            {
                return null;
            }
            return fileRefsCurncyCnvrtr.ToUpdateReferencesResult(updateResult);
        }

        public UpdateReferencesResult UpdateFileReferences(string fileName, FileReferenceIn[] referencesToBeUpdated, IDictionary<string, string> properties)
        {
            return UpdateFileReferences(fileName,referencesToBeUpdated, properties, new FileRefsCurrencyConverter());
        }

        public FileReferencesConfig[] UpdateFileReferenceSupported(string fileName)
        {
            // A null or empty sequence gives an empty array; otherwise the static
            // CurrencyConverter maps each ReferencesCfg.
            IEnumerable<ReferencesCfg> propertyCfgs = Core.References.UpdateSupported(fileName);
            if (propertyCfgs == null || !propertyCfgs.Any())
            {
                return new List<FileReferencesConfig>().ToArray();
            }
            return propertyCfgs.Select(item => CurrencyConverter.ToReferencesConfig(item)).ToArray();
        }
    }

}
