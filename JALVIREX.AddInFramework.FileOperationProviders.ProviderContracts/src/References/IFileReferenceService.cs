/*
 * The contract for reading a file's references and, where SupportsUpdate allows, rewriting them
 * from FileReferenceIn inputs. It shares IFileService's provider-property methods with the
 * property service.
 */
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using System.Collections.Generic;

namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderContracts.References
{
    public interface IFileReferenceService : IFileService, IContract
    {
        #region Retrieve
        GetReferencesResult GetReferences(SourceFile file, IDictionary<string, string> properties);
        #endregion Retrieve

        #region Supports update?
        bool SupportsUpdate { get; }
        #endregion Supports update?

        #region Update
        UpdateReferencesResult UpdateReferences(SourceFile file, FileReferenceIn[] references, IDictionary<string, string> properties);
        #endregion Update
	}
}
