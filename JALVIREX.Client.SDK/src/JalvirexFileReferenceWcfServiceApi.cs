using JALVIREX.Service.Contracts;
using JALVIREX.WcfClient.SDK;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

namespace JALVIREX.Client.SDK

{
    /// <summary>
    /// Api class for handling WCF calls to JALVIREX
    /// </summary>
    public class JalvirexFileReferenceWcfServiceApi : JalvirexWcfServiceApiBase, IJalvirexFileReferenceApi
    {
        #region Publics Methods

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="jalvirexServiceClient"></param>
        public JalvirexFileReferenceWcfServiceApi(JALVIREX.WcfClient.SDK.JALVIREXServiceClient jalvirexServiceClient)
        {
            // The caller keeps ownership of the shared client.
            this.m_jalvirexServiceClient = jalvirexServiceClient;
        }

        /// <summary>
        /// Gets the references for the specified path
        /// </summary>
        /// <param name="file">file path requested references file path</param>
        /// <param name="properties">properties with key and value</param>
        /// <returns></returns>
        public GetReferencesResults GetReferences(string file, IDictionary<string, string> properties, OperationCancellationToken cancellationToken, bool goDeep)
        {
            // Stays null unless the remote call assigns it.
            GetReferencesResults retService = null;
            var result = ExecuteMethod(
                srvClient =>
                {
                    // The cancellation token is sent to the service so that the remote operation
                    // can be cancelled.
                    retService = ((IFileOperationsReferenceService)srvClient.FileReferenceService).GetFileReferences(file, GetPropertiesArray(properties), cancellationToken, goDeep);
                    return;
                }
            );
            return retService;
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
            UpdateReferencesResult retService = null;

            // Only Path and RefId are copied into each new FileReferenceIn; any other fields on
            // the input are not sent.
            List<FileReferenceIn> refsToBeUpdated = new List<FileReferenceIn>();
            // A null referencesToBeUpdated throws here, before the remote call.
            foreach (FileReferenceIn refIn in referencesToBeUpdated)
            {
                FileReferenceIn fRefIn = new FileReferenceIn();
                fRefIn.Path = refIn.Path;
                fRefIn.RefId = refIn.RefId;
                refsToBeUpdated.Add(fRefIn);
            }

            var result = ExecuteMethod(
                srvClient =>
                {
                    retService = ((IFileOperationsReferenceService)srvClient.FileReferenceService).UpdateFileReferences(file, refsToBeUpdated.ToArray(), GetPropertiesArray(properties));
                    return;
                }
            );
            return retService;
        }


        /// <summary>
        /// Gets all the providers that support update references
        /// </summary>
        /// <returns>List of providers</returns>
        public IEnumerable<FileReferencesConfig> UpdateReferenceSupported(string file)
        {
            // Stays null when the call does not complete.
            FileReferencesConfig[] retService = null;
            var result = ExecuteMethod(
                srvClient =>
                {
                    retService = ((IFileOperationsReferenceService)srvClient.FileReferenceService).UpdateFileReferenceSupported(file);
                    return;
                }
            );
            return retService;
        }

        #endregion
    }
}
