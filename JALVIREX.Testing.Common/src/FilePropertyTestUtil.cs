/*
 * Records and checks the file-property results a service returns, using XML baseline files, for
 * data-driven tests. There are two parallel flows, one for reading properties and one for updating
 * them, and each has three steps: validate, create baseline, compare. Each Validate method either
 * writes a new baseline, when asked to, or compares against an existing one, and it fails the test
 * when that file is absent. Creating a baseline turns each provider result into a serializable
 * object keyed by a relative file path. Comparing reads the XML back, pairs entries by path and
 * provider index, and checks exceptions, counts and each property field by field through the
 * shared compareFileProperties and the contract-to-SDK converter.
 */
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.SDK.UnitTest.DataType;
using JALVIREX.SDK.UnitTest.Utils;
using JALVIREX.Service.Contracts;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Globalization;
using FileProperty = JALVIREX.SDK.UnitTest.DataType.FileProperty;
using UpdatedFileProperty = JALVIREX.SDK.UnitTest.DataType.UpdatedFileProperty;
using ClassificationEnum = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.ClassificationEnum;
using DataTypeEnum = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.DataTypeEnum;
using ReadWriteEnum = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties.ReadWriteEnum;
using GetFilePropertiesResult = JALVIREX.Service.Contracts.GetFilePropertiesResult;
using UpdateFilePropertiesResult = JALVIREX.Service.Contracts.UpdateFilePropertiesResult;

namespace JALVIREX.Testing.Common
{
    /// <summary>
    /// A FilePropertyTestUtil class for Data driven test
    /// </summary>
    public class FilePropertyTestUtil : TestUtil
    {
        /// <summary>
        /// Entry point for checking a read result, with three outcomes: generate a baseline, fail
        /// on a missing baseline, or compare.
        /// </summary>
        public static void ValidateGetFilePropertiesResults(GetFilePropertiesResult result, List<SerializableKeyValuePair<string, string>> properties, string baselineFile, bool skipThumbnailPropertyIfNotFound = false, bool genBaseLines = false)
        {
            // In generation mode the current result becomes the baseline and nothing is compared,
            // so the run passes for whatever the service returned.
            if (genBaseLines)
            {
                CreateGetFilePropertyBaseline(result, properties, baselineFile);
                return;
            }
            if (!File.Exists(baselineFile))
            {
                Assert.Fail("Baseline file '{0}' for file '{1}' is missing.",
                    baselineFile, result.FileName);
                return;
            }
            CompareFilePropertyWithBaseline(result, properties, baselineFile, skipThumbnailPropertyIfNotFound);
        }

        /// <summary>
        /// Builds one GetFilePropObject per provider result, in provider order. The comparison
        /// relies on that order, because it looks up the n-th baseline entry for a file by index.
        /// </summary>
        public static void CreateGetFilePropertyBaseline(GetFilePropertiesResult results, List<SerializableKeyValuePair<string, string>> properties, string baseline)
        {
            List<GetFilePropObject> objs = new List<GetFilePropObject>();
            foreach (GetFilePropertiesServiceResult propResult in results.FilePropertyProviderResults)
            {
                GetFilePropObject obj = new GetFilePropObject();
                // The key is built by the same call the comparison uses, so lookups match only
                // while tests run with the same assembly directory as when the baseline was
                // written.
                obj.FilePath = GetRelativePathExceptFontFiles(Autodesk.Common.IO.Directory.AssemblyDirectory, results.FileName);
                obj.ExpectedEx = propResult.Exception;
                // The same properties list is attached to every provider entry of the file.
                obj.Props = properties;
                obj.ResultProperties = ConvertServiceContractProvPropResToProvPropResult(propResult.ResultProperties);
                // The count is stored apart from the array because the comparison checks it
                // separately and may lower it in memory.
                obj.NoOfFileProps = propResult.FileProperties.Count();
                obj.FileProps = new FileProperty[obj.NoOfFileProps];
                for (int jj = 0; jj < obj.NoOfFileProps; jj++)
                {
                    JALVIREX.Service.Contracts.FileProperty resultProp = propResult.FileProperties[jj];
                    obj.FileProps[jj] = ConvertServiceContractFilePropToSDKUnitTestFileProp(resultProp);
                }
                objs.Add(obj);
            }
            GetFilePropObjectList xmlData = new GetFilePropObjectList();
            xmlData.GetFilePropObjs = objs.ToArray();
            // Directory.CreateDirectory also creates any missing parent folders, so a deep
            // baseline path can be written on a first run.
            string dir = Path.GetDirectoryName(baseline);
            if (!System.IO.Directory.Exists(dir))
            {
                System.IO.Directory.CreateDirectory(dir);
            }
            Helper.WriteToXml<GetFilePropObjectList>(xmlData, baseline);
        }

        /// <summary>
        /// Compares each provider result with its baseline entry in four steps: the number of
        /// provider results, the exception text, the property count, and then every property.
        /// </summary>
        public static void CompareFilePropertyWithBaseline(GetFilePropertiesResult results, List<SerializableKeyValuePair<string, string>> properties, string baseline, bool skipThumbnailPropertyIfNotFound = false)
        {
            GetFilePropObjectList xmlData = Helper.ReadXml<GetFilePropObjectList>(baseline);
            // ReadXml returning null is reported as a corrupted baseline before any counts are
            // read.
            Assert.IsNotNull(xmlData, "Baseline file is corrupted.");
            // Provider counts must match exactly, so the baseline must be regenerated when a
            // provider is added or removed.
            Assert.IsTrue(xmlData.GetFilePropObjs.Count() == results.FilePropertyProviderResults.Count(),
                string.Format("{0}: Expecting {1} Property Results but current result only has {2}.",
                Path.GetFileName(results.FileName), xmlData.GetFilePropObjs.Count(), results.FilePropertyProviderResults.Count()));
            for (int ii = 0; ii < results.FilePropertyProviderResults.Count(); ii++)
            {
                var result = results.FilePropertyProviderResults[ii];
                // The baseline entry is found by file path, and the provider result at index ii is
                // compared against the ii-th baseline entry for that file.
                var plInfo = FindPropResultObjByFileName(xmlData, GetRelativePathExceptFontFiles(Autodesk.Common.IO.Directory.AssemblyDirectory, results.FileName), ii);
                Assert.IsNotNull(plInfo, string.Format("Source file '{0}' is not in the baseline.", results.FileName));
                // For three known message fragments only containment is required, so the rest of
                // the message, such as the file path in it, may differ between machines.
                if (plInfo.ExpectedEx.Contains("does not exist"))
                {
                    Assert.IsTrue(result.Exception.Contains("does not exist"), string.Format("{0}: Expecting exception '{1}' but current result is {2}.",
                        plInfo.FilePath, plInfo.ExpectedEx, result.Exception));
                }
                else if (plInfo.ExpectedEx.Contains("Failed to process"))
                {
                    Assert.IsTrue(result.Exception.Contains("Failed to process"), string.Format("{0}: Expecting exception '{1}' but current result is {2}.",
                        plInfo.FilePath, plInfo.ExpectedEx, result.Exception));
                }
                else if (plInfo.ExpectedEx.Contains("Security related errors encountered on file"))
                {
                    Assert.IsTrue(result.Exception.Contains("Security related errors encountered on file"), string.Format("{0}: Expecting exception '{1}' but current result is {2}.",
                        plInfo.FilePath, plInfo.ExpectedEx, result.Exception));
                }
                else
                {
                    // Other exceptions must compare equal while ignoring symbols. For example,
                    // "Access denied." and "Access denied" give 0, because punctuation and white
                    // space are skipped.
                    Assert.AreEqual(0, string.Compare(plInfo.ExpectedEx, result.Exception, CultureInfo.InvariantCulture, CompareOptions.IgnoreSymbols), string.Format("{0}: Expecting exception '{1}' but current result is {2}.",
                        plInfo.FilePath, plInfo.ExpectedEx, result.Exception));
                }
                // When thumbnail skipping is on and the baseline has exactly one more property
                // (say 12 against 11), the in-memory baseline is cut down to the result's count
                // instead of failing.
                if (skipThumbnailPropertyIfNotFound && plInfo.NoOfFileProps == result.FileProperties.Count() + 1)
                {
                    Console.WriteLine(string.Format("Removing Thumbnail property for '{0}: Expecting {1} file properties but current result only has {2} in {3}.' due to test flakiness",
                    Path.GetFileName(results.FileName), plInfo.NoOfFileProps, result.FileProperties.Count(), baseline));
                    // The count drops by exactly one, while the filter below drops every entry
                    // named "Thumbnail". Both changes touch only the deserialized object and never
                    // the baseline file.
                    plInfo.NoOfFileProps--;
                    plInfo.FileProps = plInfo.FileProps.Where(x => !string.Equals("Thumbnail", x.Name)).ToArray();
                }
                else
                {
                    // Outside the thumbnail case the counts must match exactly.
                    Assert.IsTrue(plInfo.NoOfFileProps == result.FileProperties.Count(), string.Format("{0}: Expecting {1} file properties but current result only has {2} in {3}",
                    Path.GetFileName(results.FileName), plInfo.NoOfFileProps, result.FileProperties.Count(), baseline));
                }

                // Each result property is matched to a baseline entry by display name, property id
                // and property set id, not by position, so the order of properties in the baseline
                // does not matter.
                if (result.FileProperties.Count() != 0)
                {
                    for (int jj = 0; jj < result.FileProperties.Count(); jj++)
                    {
                        compareFileProperties(result.FileProperties[jj],
                           FindFilePropByDisplayNamePropID(plInfo, result.FileProperties[jj].DisplayName,
                                                                   result.FileProperties[jj].PropId,
                                                                   result.FileProperties[jj].PropSetId));
                    }
                }
                else
                {
                    // With no result properties, the baseline count must also be zero. After the
                    // thumbnail adjustment, a baseline of 1 against a result of 0 passes here.
                    Assert.AreEqual(result.FileProperties.Count(), plInfo.NoOfFileProps);
                }
            }
        }

        // The index-th baseline entry for the file, or null when it has fewer.
        private static GetFilePropObject FindPropResultObjByFileName(GetFilePropObjectList xmlData, string fileName, int index)
        {
            return xmlData.GetFilePropObjs.Where(x => { return x.FilePath.Equals(fileName, StringComparison.InvariantCultureIgnoreCase); }).ElementAtOrDefault(index);
        }

        /// <summary>
        /// Array.Find returns null when no baseline property has all three keys matching,
        /// case-insensitively, and that null is passed on to compareFileProperties.
        /// </summary>
        private static FileProperty FindFilePropByDisplayNamePropID(GetFilePropObject obj, string displayName, string propID, string propSetID)
        {
            return Array.Find(obj.FileProps, x => { return x.DisplayName.Equals(displayName, StringComparison.InvariantCultureIgnoreCase) && 
                                                           x.PropId.Equals(propID, StringComparison.InvariantCultureIgnoreCase) && 
                                                           x.PropSetId.Equals(propSetID, StringComparison.InvariantCultureIgnoreCase); });
        }
        /// <summary>
        /// Checks every metadata field for equality first, then compares the value, except for
        /// date-time values and a few named properties, which are skipped. Some properties take a
        /// value that depends on the environment.
        /// </summary>
        private static void compareFileProperties(JALVIREX.Service.Contracts.FileProperty result,
                                                     FileProperty expected)
        {
            Assert.AreEqual(expected.CanCreateNew, result.CanCreateNew,
    string.Format("{0}: Expecting CanCreateNew '{1}' but current result is {2}.",
                    expected.DisplayName, expected.CanCreateNew, result.CanCreateNew));
            Assert.AreEqual(expected.CanRemove, result.CanRemove,
    string.Format("{0}: Expecting CanRemove '{1}' but current result is {2}.",
                    expected.DisplayName, expected.CanRemove, result.CanRemove));
            // The contract enum is cast to the SDK enum by its numeric value, so the two enums
            // must keep the same underlying numbers for this assertion to mean anything.
            Assert.AreEqual(expected.Classification, (ClassificationEnum)result.Classification,
    string.Format("{0}: Expecting Classification '{1}' but current result is {2}.",
                    expected.DisplayName, expected.Classification, result.Classification));
            Assert.AreEqual(expected.DisplayName, result.DisplayName,
    string.Format("{0}: Expecting DisplayName '{1}' but current result is {2}.",
                    expected.DisplayName, expected.DisplayName, result.DisplayName));
            Assert.AreEqual(expected.GlobalKey, result.GlobalKey,
    string.Format("{0}: Expecting GlobalKey '{1}' but current result is {2}.",
                    expected.DisplayName, expected.GlobalKey, result.GlobalKey));
            Assert.AreEqual(expected.IsDefined, result.IsDefined,
    string.Format("{0}: Expecting IsDefined '{1}' but current result is {2}.",
                    expected.DisplayName, expected.IsDefined, result.IsDefined));
            Assert.AreEqual(expected.Name, result.Name,
    string.Format("{0}: Expecting Name '{1}' but current result is {2}.",
                    expected.DisplayName, expected.Name, result.Name));
            Assert.AreEqual(expected.PropertyDataType, (DataTypeEnum)result.PropertyDataType,
    string.Format("{0}: Expecting PropertyDataType '{1}' but current result is {2}.",
                    expected.DisplayName, expected.PropertyDataType, result.PropertyDataType));
            Assert.AreEqual(expected.PropId, result.PropId,
    string.Format("{0}: Expecting PropId '{1}' but current result is {2}.",
                    expected.DisplayName, expected.PropId, result.PropId));
            Assert.AreEqual(expected.PropSetId, result.PropSetId,
    string.Format("{0}: Expecting PropSetId '{1}' but current result is {2}.",
                    expected.DisplayName, expected.PropSetId, result.PropSetId));
            Assert.AreEqual(expected.ProviderId, result.ProviderId,
    string.Format("{0}: Expecting ProviderId '{1}' but current result is {2}.",
                    expected.DisplayName, expected.ProviderId, result.ProviderId));
            Assert.AreEqual(expected.ReadWrite, (ReadWriteEnum)result.ReadWrite,
    string.Format("{0}: Expecting ReadWrite '{1}' but current result is {2}.",
                    expected.DisplayName, expected.ReadWrite, result.ReadWrite));
            Assert.AreEqual(expected.Tag, result.Tag,
    string.Format("{0}: Expecting Tag '{1}' but current result is {2}.",
                    expected.DisplayName, expected.Tag, result.Tag));

            // Date-time properties stop here. Their metadata has been checked, but the value is
            // not compared.
            if (result.PropertyDataType.ToString().Equals("DateTime")) return;

            // A baseline with no property id requires the result to have none as well, and the
            // value is then not compared.
            if (expected.PropId == null)
            {
                Assert.IsNull(result.PropId);
                return;
            }
            else
            {
                // These property ids and the "File Size" display name are left out of the value
                // comparison.
                if (result.PropId.ToString().Equals("Part Property Revision Id")
                    || result.PropId.ToString().Equals("External Property Revision Id")) return;
                if (result.DisplayName.ToString().Equals("File Size")) return;
            }

            // A null expected value requires a null result value.
            if (expected.Value == null)
            {
                Assert.IsNull(result.Value);
            }
            else
            {
                // Property id "8" is accepted even when its value differs from the baseline, as
                // long as it fits the current environment.
                if (result.PropId.ToString().Equals("8")
                    && !result.Value.ToString().Equals(expected.Value.ToString()))
                {
                    // Under the Windows-service start mode the value must be "System", ignoring
                    // case; otherwise it must equal the current Environment.UserName exactly.
                    if (JalvirexApiHelper.ServiceStartMode == JALVIREX.Client.SDK.Common.JALVIREXServiceStartMode.WindowsService)
                    {
                        Assert.IsTrue(result.Value.ToString().Equals("System", StringComparison.InvariantCultureIgnoreCase), string.Format("Expecting {0} but current result is {1}.", "System", result.Value.ToString()));
                    }
                    else
                    {
                        Assert.IsTrue(result.Value.ToString().Equals(Environment.UserName), string.Format("Expecting {0} but current result is {1}.", Environment.UserName, result.Value.ToString()));
                    }
                }
                else
                {
                    // Values are compared through ToString while ignoring symbols, so "1,024" and
                    // "1024" compare equal. A null result value falls through to AreEqual, which
                    // then fails against the non-null expected value.
                    if (expected.Value != null && result.Value != null)
                        Assert.AreEqual(0, string.Compare(expected.Value.ToString(), result.Value.ToString(), CultureInfo.InvariantCulture, CompareOptions.IgnoreSymbols), string.Format("{0}: Expecting value '{1}' but current result is {2}.",
                        expected.DisplayName, expected.Value, result.Value));
                    else
                        Assert.AreEqual(expected.Value, result.Value);
                }
            }
        }

        /// <summary>
        /// Same three-way dispatch as the read flow, but for update results, and without the
        /// thumbnail option.
        /// </summary>
        public static void ValidateUpdateFilePropertiesResults(UpdateFilePropertiesResult result, List<SerializableKeyValuePair<string, string>> properties, string baselineFile, bool genBaseLines = false)
        {
            if (genBaseLines)
            {
                CreateUpdateFilePropertyBaseline(result, properties, baselineFile);
                return;
            }
            if (!File.Exists(baselineFile))
            {
                Assert.Fail("Baseline file '{0}' for file '{1}' is missing.",
                    baselineFile, result.FileName);
                return;
            }
            CompareUpdatedFilePropertyWithBaseline(result, properties, baselineFile);
        }

        /// <summary>
        /// Serializes each provider's update result, including the provider Name, into one entry
        /// per provider, in provider order.
        /// </summary>
        public static void CreateUpdateFilePropertyBaseline(UpdateFilePropertiesResult results, List<SerializableKeyValuePair<string, string>> properties, string baseline)
        {
            List<UpdatedFilePropResultObject> objs = new List<UpdatedFilePropResultObject>();
            foreach (UpdateFilePropertiesServiceResult propResult in results.UpdateFilePropertyProvidersResults)
            {
                UpdatedFilePropResultObject obj = new UpdatedFilePropResultObject();
                obj.FilePath = GetRelativePathExceptFontFiles(Autodesk.Common.IO.Directory.AssemblyDirectory, results.FileName);
                obj.Exception = propResult.Exception;
                obj.Props = properties;
                obj.Name = propResult.Name;
                obj.ResultProperties = ConvertServiceContractProvPropResToProvPropResult(propResult.ResultProperties);
                // The array is sized from the contract's array and filled one for one, so baseline
                // and result indices line up.
                obj.UpdatedFileProperties = new UpdatedFileProperty[propResult.UpdatedFileProperties.Length];
                for (int jj = 0; jj < propResult.UpdatedFileProperties.Length; jj++)
                {
                    JALVIREX.Service.Contracts.UpdatedFileProperty resultPropInfo = propResult.UpdatedFileProperties[jj];
                    FileProperty obi = ConvertServiceContractFilePropToSDKUnitTestFileProp(resultPropInfo.FileProperty);
                    // Each entry keeps status, description and exception together with the
                    // converted property, so all four are checked later.
                    obj.UpdatedFileProperties[jj] = new UpdatedFileProperty(resultPropInfo.Status, resultPropInfo.Description, resultPropInfo.Exception, obi);
                }
                objs.Add(obj);
            }
            UpdatedFilePropResultObjectList xmlData = new UpdatedFilePropResultObjectList();
            xmlData.UpdatedFilePropResultObjs = objs.ToArray();
            string dir = Path.GetDirectoryName(baseline);
            if (!System.IO.Directory.Exists(dir))
            {
                System.IO.Directory.CreateDirectory(dir);
            }
            Helper.WriteToXml<UpdatedFilePropResultObjectList>(xmlData, baseline);
        }

        /// <summary>
        /// Mirrors the read comparison, but it has fewer exception special cases and matches
        /// properties by position.
        /// </summary>
        public static void CompareUpdatedFilePropertyWithBaseline(UpdateFilePropertiesResult results, List<SerializableKeyValuePair<string, string>> properties, string baseline)
        {
            UpdatedFilePropResultObjectList xmlData = Helper.ReadXml<UpdatedFilePropResultObjectList>(baseline);
            Assert.IsNotNull(xmlData, "Baseline file is corrupted.");
            Assert.IsTrue(xmlData.UpdatedFilePropResultObjs.Count() == results.UpdateFilePropertyProvidersResults.Count(),
                string.Format("{0}: Expecting {1} Property Results but current result only has {2}.",
                Path.GetFileName(results.FileName), xmlData.UpdatedFilePropResultObjs.Count(), results.UpdateFilePropertyProvidersResults.Count()));
            for (int ii = 0; ii < results.UpdateFilePropertyProvidersResults.Count(); ii++)
            {
                var result = results.UpdateFilePropertyProvidersResults[ii];
                // As with reads, the baseline entry is chosen by file path and provider index.
                var plInfo = FindPropResultObjByFileName(xmlData, GetRelativePathExceptFontFiles(Autodesk.Common.IO.Directory.AssemblyDirectory, results.FileName), ii);
                Assert.IsNotNull(plInfo, string.Format("Source file '{0}' is not in the baseline.", results.FileName));
                // Only the "does not exist" fragment gets the containment check here; every other
                // message must match exactly, ignoring symbols.
                if (plInfo.Exception.Contains("does not exist"))
                {
                    Assert.IsTrue(result.Exception.Contains("does not exist"), string.Format("{0}: Expecting exception '{1}' but current result is {2}.",
                        plInfo.FilePath, plInfo.Exception, result.Exception));
                }
                else
                {
                    Assert.AreEqual(0, string.Compare(plInfo.Exception, result.Exception, CultureInfo.InvariantCulture, CompareOptions.IgnoreSymbols), string.Format("{0}: Expecting exception '{1}' but current result is {2}.",
                       plInfo.FilePath, plInfo.Exception, result.Exception));
                }

                // The count must match exactly, with no tolerance for a missing property.
                Assert.IsTrue(plInfo.UpdatedFileProperties.Count() == result.UpdatedFileProperties.Count(), string.Format("{0}: Expecting {1} file properties but current result only has {2} in {3}.",
                    Path.GetFileName(results.FileName), plInfo.UpdatedFileProperties.Count(), result.UpdatedFileProperties.Count(), baseline));

                if (result.UpdatedFileProperties.Count() != 0)
                {
                    for (int jj = 0; jj < result.UpdatedFileProperties.Count(); jj++)
                    {
                        // Pairs properties by index, unlike the read flow's key lookup, so any
                        // reordering of update results fails the test.
                        compareUpdatedFileProperties(result.UpdatedFileProperties[jj], plInfo.UpdatedFileProperties[jj]);
                    }
                }
            }
        }

        // The index-th baseline entry for the file, or null when it has fewer.
        private static UpdatedFilePropResultObject FindPropResultObjByFileName(UpdatedFilePropResultObjectList xmlData, string fileName, int index)
        {
            return xmlData.UpdatedFilePropResultObjs.Where(x => { return x.FilePath.Equals(fileName, StringComparison.InvariantCultureIgnoreCase); }).ElementAtOrDefault(index);
        }

        /// <summary>
        /// Description and exception are compared with plain Equals, which is ordinal and
        /// case-sensitive and ignores no symbols, unlike the symbol-ignoring comparisons elsewhere.
        /// The wrapped property then goes through compareFileProperties.
        /// </summary>
        private static void compareUpdatedFileProperties(JALVIREX.Service.Contracts.UpdatedFileProperty result,
                                                     UpdatedFileProperty expected)
        {
            Assert.IsTrue(result.Description.Equals(expected.Description), string.Format("Expecting Description '{0}' but current result is {1}.",
                        expected.Description, result.Description));
            Assert.IsTrue(result.Exception.Equals(expected.Exception), string.Format("Expecting Exception '{0}' but current result is {1}.",
                        expected.Exception, result.Exception));
            Assert.IsTrue(result.Status.Equals(expected.Status), string.Format("Expecting Status '{0}' but current result is {1}.",
                        expected.Status, result.Status));

            compareFileProperties(result.FileProperty, expected.FileProp);
        }

        /// <summary>
        /// Copies every field into the SDK test type, casting the three enums by numeric value and
        /// passing Value through unchanged. Both baseline writers use it.
        /// </summary>
        public static FileProperty ConvertServiceContractFilePropToSDKUnitTestFileProp(JALVIREX.Service.Contracts.FileProperty fileProp)
        {
            return new FileProperty(fileProp.PropId,
                                                        fileProp.PropSetId,
                                                        (DataTypeEnum)fileProp.PropertyDataType,
                                                        fileProp.Value,
                                                        fileProp.Name,
                                                        fileProp.DisplayName,
                                                        (ReadWriteEnum)fileProp.ReadWrite,
                                                        fileProp.CanRemove,
                                                        fileProp.CanCreateNew,
                                                        (ClassificationEnum)fileProp.Classification,
                                                        fileProp.GlobalKey,
                                                        fileProp.Tag,
                                                        fileProp.ProviderId,
                                                        fileProp.IsDefined);
        }
    }
}
