using JALVIREX.Service.Contracts;
using JALVIREX.WcfClient.SDK;
using System.Collections.Generic;

namespace JALVIREX.Client.SDK

{
    /// <summary>
    /// Api class for handling WCF calls to JALVIREX
    /// </summary>
    public class JalvirexFilePropertyWcfServiceApi : JalvirexWcfServiceApiBase, IJalvirexFilePropertyApi
    {
        #region Publics Methods

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="jalvirexServiceClient"></param>
        public JalvirexFilePropertyWcfServiceApi(JALVIREX.WcfClient.SDK.JALVIREXServiceClient jalvirexServiceClient)
        {
            // The WCF client is supplied by the caller, who owns its lifetime; this class only
            // keeps a reference to it.
            this.m_jalvirexServiceClient = jalvirexServiceClient;
        }

        /// <summary>
        /// Creates custom property definition
        /// </summary>
        /// <param name="file"></param>
        /// <param name="displayName"></param>
        /// <param name="dataType"></param>
        /// <returns></returns>
        public FilePropertyDefinitionResult CreateCustomPropertyDefinition(string file, string displayName, DataTypeEnum dataType)
        {
            // The lambda assigns the result to this variable; it stays null if ExecuteMethod does
            // not complete the call.
            FilePropertyDefinitionResult retService = null;
            // The return value of ExecuteMethod is ignored, so callers see only the captured value
            // or null.
            var result = ExecuteMethod(
                srvClient =>
                {
                    retService = ((IFileOperationsPropertyService)srvClient.FilePropertyService).CreateCustomPropertyDefinition(file, displayName, dataType);
                    return;
                }
            );
            return retService;
        }

        /// <summary>
        /// Gets the properties for the specified path
        /// </summary>
        /// <param name="file">file path   for which properties are requested</param>
        /// <param name="properties">properties with key and value</param>
        /// <returns></returns>
        public GetFilePropertiesResult GetFileProperties(string file, IDictionary<string, string> properties)
        {
            GetFilePropertiesResult retService = null;
            var result = ExecuteMethod(
                srvClient =>
                {
                    // The dictionary is converted by GetPropertiesArray into the array shape the
                    // service contract expects.
                    retService = ((IFileOperationsPropertyService)srvClient.FilePropertyService).GetFileProperties(file, GetPropertiesArray(properties));
                    return;
                }
            );
            return retService;
        }


        /// <summary>
        /// Gets a property definition for the specified property Id and set Id
        /// </summary>
        /// <param name="file">file path   for which properties are requested</param>
        /// <param name="propId"></param>
        ///  <param name="propSetId"></param>
        ///  <param name="dataType"></param>
        /// <returns></returns>
        public FilePropertyDefinitionResult GetFilePropertyDefinition(string file, string propId, string propSetId, DataTypeEnum dataType)
        {
            FilePropertyDefinitionResult retService = null;
            var result = ExecuteMethod(
                srvClient =>
                {
                    retService = ((IFileOperationsPropertyService)srvClient.FilePropertyService).GetFilePropertyDefinition(file, propId, propSetId, dataType);
                    return;
                }
            );
            return retService;
        }



        /// <summary>
        /// Gets or set the properties for the specified file.
        /// </summary>
        /// <param name="file">File path for which properties to be updated</param>
        /// <param name="filePropertiesToBeUpdated">References list to be updated</param>
        /// <param name="properties">Properties used to update the file properties</param>
        /// <returns>The result of operation containing the list of files that has encountered any error while updating the references along with success or failure of the operation.</returns>
        public UpdateFilePropertiesResult UpdateFileProperties(string file, IEnumerable<FilePropertyIn> filePropertiesToBeUpdated, IDictionary<string, string> properties)
        {
            UpdateFilePropertiesResult retService = null;
            
            // Each item is copied into a new FilePropertyIn with only PropId, PropSetId,
            // PropertyDataType and Value, so no other fields are sent over WCF.
            List<FilePropertyIn> filePropsToBeUpdated = new List<FilePropertyIn>();
            // A null filePropertiesToBeUpdated throws here, before any service call is made.
            foreach (FilePropertyIn fPIn in filePropertiesToBeUpdated)
            {
                FilePropertyIn fpIn = new FilePropertyIn();
                fpIn.PropId = fPIn.PropId;
                fpIn.PropSetId = fPIn.PropSetId;
                fpIn.PropertyDataType = fPIn.PropertyDataType;
                fpIn.Value = fPIn.Value;
                filePropsToBeUpdated.Add(fpIn);
            }

            var result = ExecuteMethod(
                srvClient =>
                {
                    // The copied list is turned into an array because the contract takes arrays.
                    retService = ((IFileOperationsPropertyService)srvClient.FilePropertyService).UpdateFileProperties(file, filePropsToBeUpdated.ToArray(), GetPropertiesArray(properties));
                    return;
                }
            );
            return retService;
        }


        /// <summary>
        /// Gets all the providers that support update properties
        /// </summary>
        /// <returns>List of providers</returns>
        public IEnumerable<FilePropertiesConfig> UpdateFilePropertySupported(string file)
        {
            FilePropertiesConfig[] retService = null;
            var result = ExecuteMethod(
                srvClient =>
                {
                    retService = ((IFileOperationsPropertyService)srvClient.FilePropertyService).UpdateFilePropertySupported(file);
                    return;
                }
            );
            // The array is returned as IEnumerable and is null if the call did not complete.
            return retService;
        }

        #endregion
    }
}
