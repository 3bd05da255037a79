using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.SDK.UnitTest.DataType;
using JALVIREX.SDK.UnitTest.Utils;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using File = System.IO.File;
using FileInfo = System.IO.FileInfo;
using Path = System.IO.Path;
using FileProperty = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.FileProperty;
using FilePropertyIn = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.FilePropertyIn;
using UpdatedFileProperty = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.UpdatedFileProperty;
using ProviderPropertyResult = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ProviderPropertyResult;
using DataTypeEnum = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.DataTypeEnum;

namespace JALVIREX.SDK.UnitTest.ProviderTests
{
    /// <summary>
    /// This class provides test functions for Provider File Property API
    /// </summary>
    public class ProviderFilePropertyServiceTestTemplate<T> where T: class, IFileOperationProvider, new()
    {
        /// <summary>
        /// One provider instance is shared by every call on this template, so state set through
        /// SetProperties carries into later tests on the same instance.
        /// </summary>
        private T _prov = new T();

        /// <summary>
        /// Passes the properties and values straight to the provider's property service.
        /// </summary>
        public void SetProperties(ProviderProperty[] properties, List<string> values)
        {
            _prov.FilePropertyService.SetProperties(properties, values);
        }

        public void GetFilePropertiesTest(string fileToUse, IDictionary<string, string> props, out FileProperty[] fileProps, out Exception ex, out ProviderPropertyResult[] resultProperties)
        {
            GetFilePropertiesTest(fileToUse, props, false, out fileProps, out ex, out resultProperties);
        }

        /// <summary>
        /// skipThumbnailPropertyIfNotFound is accepted but not used in this overload; the thumbnail
        /// adjustment happens in the XML-driven overload.
        /// </summary>
        public void GetFilePropertiesTest(string fileToUse, IDictionary<string, string> props, bool skipThumbnailPropertyIfNotFound, out FileProperty[] fileProps, out Exception ex, out ProviderPropertyResult[] resultProperties)
        {
            var file = new SourceFile(fileToUse);
            int oldChecksum = Autodesk.Common.Algorithms.Checksum.CalculateCrc32(fileToUse);

            var result = _prov.FilePropertyService.GetFileProperties(file, props);

            // The CRC32 is taken before and after the read, so any write by GetFileProperties to
            // the source file fails the test here.
            Assert.AreEqual(oldChecksum, Autodesk.Common.Algorithms.Checksum.CalculateCrc32(fileToUse), "File is changed after get file properties for file " + fileToUse);

            ex = result.Exception;
            fileProps = result.FileProperties;
            resultProperties = result.ResultProperties;
        }

        public void GetFilePropertiesTest(string xmlFile, List<DataTypeEnum> dataTypesTobeExcludedToCompareValues = null, bool skipThumbnailPropertyIfNotFound = false)
        {
            GetFilePropertiesTest(xmlFile, ExcludeFilePropertyByDataTypeEnum(dataTypesTobeExcludedToCompareValues), skipThumbnailPropertyIfNotFound);
        }

        public void GetFilePropertiesTest(string xmlFile, Predicate<FileProperty> excluder, bool skipThumbnailPropertyIfNotFound = false)
        {
            var result = Helper.ReadXml<GetFilePropObject>(xmlFile);

            // A relative FilePath in the XML is resolved against the XML file's own full path.
            result.FilePath = Helper.GetAbsolutePath(Path.GetFullPath(xmlFile), result.FilePath, true);
            // check if file exists to match with file properties. If not, exit immediately
            Assert.IsTrue(File.Exists(result.FilePath), string.Format("File {0} does not exist", result.FilePath));

            Exception ex;
            FileProperty[] fileProps;
            ProviderPropertyResult[] resultProperties;
            GetFilePropertiesTest(result.FilePath, Helper.ConvertKVPairToDict(result.Props), out fileProps, out ex, out resultProperties);


            // if skip thumbnail file property, check if thumbnail file properties is in result, reduce expected number to compare by 1
            if (skipThumbnailPropertyIfNotFound && result.NoOfFileProps == (fileProps.Count() + 1))
            {
                result.NoOfFileProps--;
                result.FileProps = result.FileProps.Where(x => !string.Equals("Thumbnail", x.Name)).ToArray();
            }

            // compare number of file properties
            Assert.IsTrue(result.NoOfFileProps == fileProps.Count());

            // The expected exception matches on either the full type name or the message, both
            // compared case-insensitively; a null ExpectedEx means no exception is expected.
            Assert.IsTrue((result.ExpectedEx == null && ex == null) || (ex != null && (ex.GetType().ToString().Equals(result.ExpectedEx, StringComparison.InvariantCultureIgnoreCase)
                || ex.Message.Equals(result.ExpectedEx, StringComparison.InvariantCultureIgnoreCase))), "Expected exception is different from result");
            //if exception is expected, do not compare values as properties are cleared
            if (ex == null)
            {
                // compare resultProperties and props (arrays are treated as list)
                FilePropertyUtils.MAF.CompareFileProperties(fileProps, result.FileProps, excluder);
                FilePropertyUtils.MAF.CompareResultProperties(resultProperties, result.ResultProperties);
            }
        }

        public void UpdateFilePropertiesTest(
            string fileToUse, FilePropertyIn[] fileProps, IDictionary<string, string> properties,
            out UpdatedFileProperty[] updatedFileProps, out ProviderPropertyResult[] resultProvProps, out Exception ex)
        {
            var file = new SourceFile(fileToUse);
            var result = _prov.FilePropertyService.UpdateFileProperties(file, fileProps, properties);
            ex = result.Exception;
            updatedFileProps = result.UpdatedFileProperties;
            resultProvProps = result.ProviderPropertyResults;
        }



        public void UpdateFilePropertiesTest(string xmlInputFile, string xmlExpectedUpdatedResultFile, string xmlExpectedFile, List<DataTypeEnum> dataTypeToBeExclude = null)
        {
            UpdateFilePropertiesTest(xmlInputFile, xmlExpectedUpdatedResultFile, xmlExpectedFile,
                ExcludeFilePropertyByDataTypeEnum(dataTypeToBeExclude));
        }

        public void UpdateFilePropertiesTest(string xmlInputFile, string xmlExpectedUpdatedResultFile, string xmlExpectedFile, Predicate<FileProperty> excluder)
        {
            var result = Helper.ReadXml<UpdateFilePropObject>(xmlInputFile);

            // backup only supports file with absolute path, or relative to JALVIREX folder for now
            // e.g. not workable for mfd files which need the mfd_folder as working directory
            result.FilePath = Helper.GetAbsolutePath(Path.GetFullPath(xmlInputFile), result.FilePath, true);


            // check if file exists to match with file properties. If not, exit immediately
            Assert.IsTrue(File.Exists(result.FilePath), string.Format("File {0} does not exist", result.FilePath));
            // From here on the test works on the backup copy, so the update never touches the file
            // named in the XML.
            result.FilePath = Helper.BackupFile(result.FilePath);

            // change the modified file attribute to normal - otherwise updates will be denied (or changes to it might not be saved to disk
            File.SetAttributes(result.FilePath, File.GetAttributes(result.FilePath) & ~FileAttributes.ReadOnly);

            UpdatedFileProperty[] updatedFileProps; ProviderPropertyResult[] resultProvProps; Exception ex;
            UpdateFilePropertiesTest(result.FilePath, ConvertFilePropertyIn(result.FileProps), Helper.ConvertKVPairToDict(result.Props), out updatedFileProps, out resultProvProps, out ex);

            // compare updatedFileProps with xmlExpectedUpdatedResultFile
            if (xmlExpectedUpdatedResultFile != null)
            {
                var expectedUpdFileProps = Helper.ReadXml<UpdatedFilePropResultObject>(xmlExpectedUpdatedResultFile);
                FilePropertyUtils.MAF.CompareUpdatedFilePropResults(updatedFileProps, expectedUpdFileProps, excluder);
            }


            // compare resultProvProps and result.ResultProperties (arrays are treated as list)
            FilePropertyUtils.MAF.CompareResultProperties(resultProvProps, result.ResultProperties);
            // if exception is not expected but found, throw exception immediately
            if (string.IsNullOrEmpty(result.Exception))
            {
                if (ex != null)
                {
                    Assert.Fail("Exception " + ex.GetType().ToString() + " caught: " + ex.Message);
                }
            }
            else
            {
                Assert.IsNotNull(ex, "Result did not catch any exception");

                // compare ex and result.Exception
                Assert.IsTrue(ex.GetType().ToString().Equals(result.Exception, StringComparison.InvariantCultureIgnoreCase), "Exception " + ex.GetType().ToString() + " is caught");
            }

            
            // The follow-up read is optional; it re-reads the properties against the expected XML,
            // which should point at the updated file.
            if (!String.IsNullOrWhiteSpace(xmlExpectedFile))
            {
                GetFilePropertiesTest(xmlExpectedFile, excluder);
            }
        }

        /// <summary>
        /// Creates a property definition, then, when no exception is expected, writes result.Value
        /// into it and checks both the update result and a later read.
        /// </summary>
        public void CreateCustomPropertyDefinitionTest(string xmlInputFile, string xmlExpectedUpdatedResultFile,
            string xmlExpectedFile, List<DataTypeEnum> dataTypeToBeExclude = null)
        {
            var result = Helper.ReadXml<CreateCustomPropDefObject>(xmlInputFile);

            // backup only supports file with absolute path, or relative to JALVIREX folder for now
            // e.g. not workable for mfd files which need the mfd_folder as working directory
            result.FilePath = Helper.GetAbsolutePath(Path.GetFullPath(xmlInputFile), result.FilePath, true);


            // check if file exists to match with file properties. If not, exit immediately
            Assert.IsTrue(File.Exists(result.FilePath), string.Format("File {0} does not exist", result.FilePath));
            result.FilePath = Helper.BackupFile(result.FilePath);

            FileProperty filePropDef; Exception ex;
            CreateCustomPropertyDefinitionTest(result.FilePath,
                result.PropDisplayName, result.PropertyDataType,
                out filePropDef, out ex);
            
            // if exception is not expected but found, throw exception immediately
            if (string.IsNullOrEmpty(result.Exception))
            {
                if (ex != null)
                {
                    Assert.Fail("Exception " + ex.GetType().ToString() + " caught: " + ex.Message);
                    return;
                }
                // change the modified file attribute to normal - otherwise updates will be denied (or changes to it might not be saved to disk
                File.SetAttributes(result.FilePath, File.GetAttributes(result.FilePath) & ~FileAttributes.ReadOnly);

                UpdatedFileProperty[] updatedFileProps; ProviderPropertyResult[] resultProvProps;
                // The new definition's ids and data type address the property, so a null
                // filePropDef on a result without an exception fails here with a null reference.
                UpdateFilePropertiesTest(result.FilePath,
                    new[] { new FilePropertyIn(filePropDef.PropId, filePropDef.PropSetId, 
                        filePropDef.PropertyDataType, result.Value)}, 
                    null,
                    out updatedFileProps, out resultProvProps, out ex);

                // compare updatedFileProps with xmlExpectedUpdatedResultFile
                if(xmlExpectedUpdatedResultFile != null)
                {
                    var expectedUpdFileProps = Helper.ReadXml<UpdatedFilePropResultObject>(xmlExpectedUpdatedResultFile);
                    FilePropertyUtils.MAF.CompareUpdatedFilePropResults(updatedFileProps, expectedUpdFileProps,
                    ExcludeFilePropertyByDataTypeEnum(dataTypeToBeExclude));
                }
                // xmlExpectedFile is read without a null check here, unlike the update test.
                GetFilePropertiesTest(xmlExpectedFile, dataTypeToBeExclude);
                return;
            }

            Assert.IsNotNull(ex, "Result did not catch any exception");

            // compare ex and result.Exception
            Assert.IsTrue(ex.GetType().ToString().Equals(result.Exception, StringComparison.InvariantCultureIgnoreCase), "Exception " + ex.GetType().ToString() + " is caught");
        }

        /// <summary>
        /// fileToUse is not passed to the provider; the definition is created from the display name
        /// and data type only.
        /// </summary>
        public void CreateCustomPropertyDefinitionTest(string fileToUse, string displayName, DataTypeEnum dataType, 
            out FileProperty filePropDef, out Exception ex)
        {
            // create the custom property definition
            var filePropResult = _prov.FilePropertyService.CreateCustomPropertyDefinition(displayName, dataType);

            filePropDef = filePropResult.FilePropertyDefinition;
            ex = filePropResult.Exception;
        }


        /// <summary>
        /// Fails when the provider's update support differs from the expected value in either
        /// direction.
        /// </summary>
        public void SupportUpdateTest(bool expected)
        {
            Assert.IsTrue(expected == _prov.FilePropertyService.SupportsUpdate);
        }

        /// <summary>
        /// Convert to array of FilePropertyIn
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private FilePropertyIn[] ConvertFilePropertyIn(JALVIREX.SDK.UnitTest.DataType.FilePropertyIn[] input)
        {
            var updatedInputs = new List<FilePropertyIn>();
            if (input != null)
            {
                foreach (JALVIREX.SDK.UnitTest.DataType.FilePropertyIn fileProperty in input)
                {
                    updatedInputs.Add(new FilePropertyIn(fileProperty.PropId, fileProperty.PropSetId, fileProperty.PropertyDataType, fileProperty.Value));
                }
            }
            return updatedInputs.ToArray();
        }

        /// <summary>
        /// Create excluder 
        /// </summary>
        /// <param name="dataTypeToBeExclude"></param>
        /// <returns></returns>
        private Predicate<FileProperty> ExcludeFilePropertyByDataTypeEnum(List<DataTypeEnum> dataTypeToBeExclude)
        {
            return prop => dataTypeToBeExclude != null && dataTypeToBeExclude.Contains(prop.PropertyDataType);
        }

        // Create xml file of UpdatedFilePropResultObject
        private void CreateUpdatedFilePropResultXML(string relativeFilePath, string xmlFilePath, UpdatedFileProperty[] updatedFileProps)
        {
            var sdkUnitTestUpdFileProps = FilePropertyUtils.MAF.ConvertProvVwsUpdFilePropToSDKUnitTestUpdFileProp(updatedFileProps);
            Helper.WriteToXml(new UpdatedFilePropResultObject() { FilePath = relativeFilePath, UpdatedFileProperties = sdkUnitTestUpdFileProps }, xmlFilePath);
        }

   }
}
