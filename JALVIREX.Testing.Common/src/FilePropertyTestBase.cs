/*
 * Test helpers for file property calls on the Jalvirex API. Each helper builds a request from its
 * arguments and calls FilePropertyApi. The baseline variants then pass the result, the
 * GenBaseLines flag and a baseline path of the form root\testName\testName_identity.xml to
 * FilePropertyTestUtil for checking. CreateCustomFileProperty and
 * CreateListOfFilePropDefToBeUpdated prepare inputs for the update helpers. UpdateBlockConfig
 * edits a provider's block filter names and sends the changed provider back through the
 * configuration API.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assert = Microsoft.VisualStudio.TestTools.UnitTesting.Assert;
using JALVIREX.Service.Contracts;
using JALVIREX.SDK.UnitTest.Utils;
using System.ServiceProcess;
using Autodesk.Common;


namespace JALVIREX.Testing.Common
{
    public class FilePropertyTestBase : TestBase
    {                
        public FilePropertyTestBase()
            : base()
        {
        }

        #region jalvirex api file property test functions

        /// <summary>
        /// Turns the number into the baseline identity and throws away the result; for example
        /// testName GetProps with number 3 checks against GetProps\GetProps_3.xml.
        /// </summary>
        protected void GetFileProperties(string dataSetFileName, string testName, int baselineNo)
        {
            GetFileProperties(dataSetFileName, testName, baselineNo.ToString());
        }

        protected GetFilePropertiesResult GetFileProperties(string dataSetFileName, string testName, string baselineIdentity)
        {
            var results = JalvirexApiHelper.JalvirexApi.FilePropertyApi.GetFileProperties(dataSetFileName, null);
            // The baseline file sits in a subfolder named after the test, and the same name
            // pattern is used by the update helpers.
            string baseLineFileName = Path.Combine(m_baselineRootFolder, testName, string.Format("{0}_{1}.xml", testName, baselineIdentity));
            FilePropertyTestUtil.ValidateGetFilePropertiesResults(results, m_dirtiedProperties, baseLineFileName, false, GenBaseLines);

            return results;
        }

        /// <summary>
        /// The four arrays are parallel and are read by the index of propId, so each must be at
        /// least as long as propId; a shorter one throws IndexOutOfRangeException.
        /// </summary>
        protected UpdateFilePropertiesResult UpdateFileProperties(string dataSetFileName,

            string[] propId, string[] propSetId, DataTypeEnum[] propertyDataType, object[] value,  IDictionary<string, string> properties)
        {
            var propDicList = new List<FilePropertyIn>();
            for (int i = 0; i < propId.Length; i++)
            {
                propDicList.Add(new FilePropertyIn()
                {
                    PropId = propId[i],
                    PropSetId = propSetId[i],
                    PropertyDataType = propertyDataType[i],
                    Value = value[i]
                });
            }

            return JalvirexApiHelper.JalvirexApi.FilePropertyApi.UpdateFileProperties(dataSetFileName, propDicList, properties);
        }

        /// <summary>
        /// Sends the update without any baseline check; the caller checks the returned result
        /// itself.
        /// </summary>
        protected UpdateFilePropertiesResult UpdateFileProperties(string dataSetFileName, List<FilePropertyDefinition> filePropDefs, IDictionary<string, string> properties)
        {
            //convert a list of FilePropertyDefinition to FilePropertyIn
            FilePropsCurrencyConverter converter = new FilePropsCurrencyConverter();
            List<FilePropertyIn> filePropsIn = converter.ListFilePropDefToListFilePropIn(filePropDefs);

            return JalvirexApiHelper.JalvirexApi.FilePropertyApi.UpdateFileProperties(dataSetFileName, filePropsIn, properties);
        }

        protected UpdateFilePropertiesResult UpdateFileProperties(string dataSetFileName, List<FilePropertyDefinition> filePropDefs, IDictionary<string, string> properties,
            string testName, string baselineIdentity)
        {
            //convert a list of FilePropertyDefinition to FilePropertyIn
            FilePropsCurrencyConverter converter = new FilePropsCurrencyConverter();
            List<FilePropertyIn> filePropsIn = converter.ListFilePropDefToListFilePropIn(filePropDefs);

            var result = JalvirexApiHelper.JalvirexApi.FilePropertyApi.UpdateFileProperties(dataSetFileName, filePropsIn, properties);

            var baselineFileName = Path.Combine(m_baselineRootFolder, testName, string.Format("{0}_{1}.xml", testName, baselineIdentity));

            // The cast requires the caller to pass a List of SerializableKeyValuePair as
            // properties; any other IDictionary throws InvalidCastException here.
            FilePropertyTestUtil.ValidateUpdateFilePropertiesResults(result, (List<SerializableKeyValuePair<string, string>>)properties, baselineFileName, GenBaseLines);

            return result;
        }

        /// <summary>
        /// Method to update custom file properties. 
        /// Same as UpdateFileProperties(string dataSetFileName, List<FilePropertyDefinition> filePropDefs, IDictionary<string, string> properties,string baselineIdentity)
        /// but of type FileProperty
        /// </summary>
        /// <param name="dataSetFileName"></param>
        /// <param name="filePropDefs"></param>
        /// <param name="properties"></param>
        /// <param name="testName"></param>
        /// <param name="baselineIdentity"></param>
        /// <returns></returns>
        protected UpdateFilePropertiesResult UpdateCustomFileProperties(string dataSetFileName, List<FileProperty> filePropDefs, IDictionary<string, string> properties,
           string testName, string baselineIdentity)
        {
            //convert a list of FileProperty to FilePropertyIn
            FilePropsCurrencyConverter converter = new FilePropsCurrencyConverter();
            // Uses the FileProperty converter; the rest follows the same steps and has the same
            // cast requirement as the FilePropertyDefinition overload.
            List<FilePropertyIn> filePropsIn = converter.ListFilePropToListFilePropIn(filePropDefs);

            var result = JalvirexApiHelper.JalvirexApi.FilePropertyApi.UpdateFileProperties(dataSetFileName, filePropsIn, properties);

            var baselineFileName = Path.Combine(m_baselineRootFolder, testName, string.Format("{0}_{1}.xml", testName, baselineIdentity));

            FilePropertyTestUtil.ValidateUpdateFilePropertiesResults(result, (List<SerializableKeyValuePair<string, string>>)properties, baselineFileName, GenBaseLines);

            return result;
        }

        /// <summary>
        /// Asserts that the overall call succeeded with an empty exception text, then reads only
        /// the first provider result. On success it returns that definition with the given value
        /// filled in. Otherwise it returns an empty FileProperty that carries only the provider's
        /// exception text. An empty provider result list throws on index 0.
        /// </summary>
        protected FileProperty CreateCustomFileProperty(string dataSetFileName, string displayName, DataTypeEnum propertyDataType,object value)
        {
            FileProperty result = new FileProperty();
            var createCustomPropertyResult = JalvirexApiHelper.JalvirexApi.FilePropertyApi.CreateCustomPropertyDefinition(dataSetFileName, displayName, propertyDataType);
            Assert.IsTrue(createCustomPropertyResult.Success);
            Assert.IsTrue(createCustomPropertyResult.Exception.Equals(string.Empty));
            if (createCustomPropertyResult.FilePropertyDefinitionProviderResults[0].Exception.Equals(string.Empty))
            {
                result = createCustomPropertyResult.FilePropertyDefinitionProviderResults[0].FilePropertyDefinition;
                result.Value = value;
            }
            else
            {
                result.Exception = createCustomPropertyResult.FilePropertyDefinitionProviderResults[0].Exception;
            }
            return result;
        }

        /// <summary>
        /// Makes a new value for each property from its position i, so values differ between
        /// entries and from typical defaults.
        /// </summary>
        protected List<FilePropertyDefinition> CreateListOfFilePropDefToBeUpdated(FileProperty[] fileProps)
        {
            List<FilePropertyDefinition> filePropDefList = new List<FilePropertyDefinition>();
            //generate a list of new FilePropertyDefinition to be updated
            for (int i = 0; i < fileProps.Length; i++)
            {
                object value = null;
                //generate a new value for each type
                switch (fileProps[i].PropertyDataType)
                {
                    case DataTypeEnum.String:
                        value = "N3w $+r!n& Pr(@)perty " + i.ToString();
                        break;
                    case DataTypeEnum.Numeric:
                        // Boxes the int index itself, so the third entry gets the value 2.
                        value = i;
                        break;
                    case DataTypeEnum.DateTime:
                        // Adds i days to a fixed base date, so the third entry gets the base date
                        // plus two days.
                        value = new DateTime(2017, 1, 1).AddDays(i);
                        break;
                    case DataTypeEnum.Bool:
                        // Flips the current value, which must be a boxed bool; a null or non-bool
                        // value throws here.
                        value = !(bool)fileProps[i].Value;
                        break;
                    case DataTypeEnum.Image:
                        // A byte array of length i, so the first entry gets an empty array.
                        value = new byte[i];
                        break;
                    default:
                        // Any other data type keeps a null value.
                        break;
                }
                filePropDefList.Add(new FilePropertyDefinition(fileProps[i].PropId, fileProps[i].PropSetId, fileProps[i].PropertyDataType, value));
            }
            return filePropDefList;
        }

        /// <summary>
        /// Changes the provider only when the provider, its custom config and its block config all
        /// exist and block properties are supported; otherwise nothing is sent.
        /// </summary>
        protected static void UpdateBlockConfig(ProviderConfig acadProvider, List<string> blockNames, bool appendExistingBlockNamesList)
        {
            if (acadProvider != null)
            {
                FilePropertiesCustomConfig customProps = acadProvider.FileProperties.CustomConfig;
                if (customProps != null)
                {
                    BlockPropertyConfig blockconfig = customProps.BlockPropConfig;
                    if (blockconfig != null && blockconfig.SupportBlockProperty.Value)
                    {
                        if (appendExistingBlockNamesList)
                        {
                            //combine the block name list
                            List<string> blockNameList = new List<string>(blockconfig.BlockFilterNames.Value);
                            // Appending keeps duplicates: existing A, B plus new B, C gives A, B,
                            // B, C.
                            blockNameList.AddRange(blockNames);
                            blockconfig.BlockFilterNames.Value = blockNameList.ToArray();
                        }
                        else
                        {
                            //replace with the parsed block name list
                            blockconfig.BlockFilterNames.Value = blockNames.ToArray();
                        }
                        // Sends the whole changed provider back through the configuration API.
                        JalvirexApiHelper.JalvirexApi.ConfigurationApi.UpdateProvider(acadProvider);
                    }
                }
            }
        }
        #endregion
    }
}
