using JALVIREX.Core.Extensions.Services;
using JALVIREX.Service.Contracts;
using System.Collections.Generic;
using System.Linq;

namespace JALVIREX.Client.SDK

{
    /// <summary>
    /// In-process reference API; like the other core wrappers it keeps no state and creates a
    /// service object per call.
    /// </summary>
    public class JalvirexFileReferenceCoreApi : IJalvirexFileReferenceApi
    {

        /// <summary>
        /// Gets the references for the specified path
        /// </summary>
        /// <param name="file">file path requested references file path</param>
        /// <param name="properties">properties with key and value</param>
        /// <param name="cancellationToken">Operation Cancellation Token</param>
        /// <returns></returns>
        public GetReferencesResults GetReferences(string file, IDictionary<string, string> properties, OperationCancellationToken cancellationToken, bool goDeep )
        {
            // goDeep is passed through unchanged; the token lets a caller stop this operation
            // later through CancelOperation.
            return new FileReferencesService().GetFileReferences(file, properties, cancellationToken, goDeep);
        }

        /// <summary>
        /// Gets or set the references for the specified file.
        /// </summary>
        /// <param name="file">File path for which references to be updated</param>
        /// <param name="referencesToBeUpdated">References list to be updated</param>
        /// <param name="properties">Properties used to update the file references</param>
        /// <returns>The result of operation containing the list of files that has encountered any error while updating the references along with success or failure of the operation.</returns>
        public UpdateReferencesResult UpdateReferences(string file, IEnumerable<FileReferenceIn> referencesToBeUpdated, IDictionary<string, string> properties)
        {
            // The input sequence is materialised once with ToArray, so a null sequence throws
            // before any service work starts.
            return new FileReferencesService().UpdateFileReferences(file, referencesToBeUpdated.ToArray(), properties);
        }



        /// <summary>
        /// Gets all the providers that support update references
        /// </summary>
        /// <returns>List of providers</returns>
        public IEnumerable<FileReferencesConfig> UpdateReferenceSupported(string file)
        {
            // Returns the reference providers that can update the given file.
            return new FileReferencesService().UpdateFileReferenceSupported(file);
        }
    }
}
