/*
 * Checks the results of reference-gathering and reference-updating calls, either against XML
 * baselines or against another live result, and can write those baselines instead. The public
 * Validate methods are the entry points: with genBaseLines set, they convert the service-contract
 * results into the unit-test data types and write them with Helper.WriteToXml. Otherwise they read
 * the XML back and hand each source file's result to the private compare methods. Those methods
 * mostly pair entries by path, provider name or OperationProviderId rather than by position, and
 * they report every mismatch through MSTest Assert calls, so the first failing check ends the
 * test. Paths are written relative and are resolved again against AdskDirectory.AssemblyDirectory
 * when checked.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using JALVIREX.SDK.UnitTest;
using JALVIREX.SDK.UnitTest.DataType;
using JALVIREX.SDK.UnitTest.Utils;
using JALVIREX.Service.Contracts;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using FileReference = JALVIREX.Service.Contracts.FileReference;
using ComposedFileReference = JALVIREX.Service.Contracts.ComposedFileReference;
using ProviderFileReference = JALVIREX.SDK.UnitTest.DataType.FileReference;
using ProviderComposedFileReference = JALVIREX.SDK.UnitTest.DataType.ComposedFileReference;
using UpdatedFileReference = JALVIREX.SDK.UnitTest.DataType.UpdatedFileReference;
using ServiceUpdatedFileReference = JALVIREX.Service.Contracts.UpdatedFileReference;
using AdskDirectory = Autodesk.Common.IO.Directory;

namespace JALVIREX.Testing.Common
{
    /// <summary>
    /// Holds static helpers only. GetRelativePathExceptFontFiles, used for every path written to or
    /// looked up in a baseline, is inherited rather than defined here.
    /// </summary>
    public class FileReferenceTestUtil : TestUtil
    {
        #region Public Methods
        /// <summary>
        /// Entry point for a get-references test. With genBaseLines true it only rewrites the
        /// baseline and asserts nothing about the result. Otherwise a missing baseline file fails
        /// the test before any XML is read, and an existing one is compared entry by entry.
        /// </summary>
        public static void ValidateGetReferencesResults(GetReferencesResults result, List<SerializableKeyValuePair<string, string>> properties, string baselineFile, bool genBaseLines = false)
        {
            if (genBaseLines)
            {
                CreateGetReferenceBaseline(result, properties, baselineFile);
                return;
            }
            else if (!File.Exists(baselineFile))
            {
                // A missing baseline is reported as an assertion failure that names both the
                // baseline path and the source file taken from the result.
                Assert.Fail("Baseline file '{0}' for file '{1}' is missing.", baselineFile, result.FileName);
                return;
            }
            CompareReferenceWithBaseline(result, properties, baselineFile);
        }

        public static void CreateGetReferenceBaseline(GetReferencesResults results, List<SerializableKeyValuePair<string, string>> properties, string baseline)
        {
            // Blocks the calling thread for three seconds before any result is read, so each
            // baseline generation takes at least that long.
            System.Threading.Thread.Sleep(3000);
            // One GetRefObject is built per FileReferencesMap, in the map's order. The comparison
            // later looks entries up by Directory rather than by index, so that order is not
            // relied on.
            var resultObjs = new List<GetRefObject>();
            // save results to baseline
            foreach (FileReferencesMap map in results.GetFileReferencesMap)
            {
                var resultObj = new GetRefObject();
                // Directory holds the source file path relative to the assembly directory.
                // CompareReferenceWithBaseline rebuilds the same relative string from the live
                // result and uses it as the lookup key, so both sides must go through
                // GetRelativePathExceptFontFiles with the same base.
                resultObj.Directory = GetRelativePathExceptFontFiles(AdskDirectory.AssemblyDirectory, map.FileName);
                resultObj.ExpectedEx = map.ReferenceResult.Exception;
                resultObj.Props = properties;

                // The counts are stored next to the arrays, and the arrays are sized from them, so
                // the two loops below fill every slot.
                resultObj.NoRefs = map.ReferenceResult.FileReferences.Count();
                resultObj.NoComposedRefs = map.ReferenceResult.ComposedFileReferences.Count();
                resultObj.Refs = new ProviderFileReference[resultObj.NoRefs];
                resultObj.ComposedRefs = new ProviderComposedFileReference[resultObj.NoComposedRefs];

                for (int i = 0; i < resultObj.NoRefs; ++i)
                {
                    var reference = map.ReferenceResult.FileReferences[i];

                    // Reference paths are made relative to the directory of map.FileName, not to
                    // the assembly directory. This differs from the Directory key above, which is
                    // relative to the assembly directory.
                    resultObj.Refs[i] = ConvertServiceContractFileRefToSDKUnitTestFileRef(reference, map.FileName);
                }

                for (int i = 0; i < resultObj.NoComposedRefs; ++i)
                {
                    var combFileRef = map.ReferenceResult.ComposedFileReferences[i];

                    resultObj.ComposedRefs[i] = ConvertServiceContractCombFileRefToSDKUnitTestCombFileRef(combFileRef, map.FileName);
                }

                // Provider results are copied by index. Their order here becomes the order that
                // the baseline overload of compareProviderResults expects, because that overload
                // pairs baseline and actual entries positionally.
                resultObj.ProviderResults = new ProviderResult[map.ReferenceResult.FileReferenceProviderResults.Count()];
                for (int i = 0; i < map.ReferenceResult.FileReferenceProviderResults.Count(); ++i)
                {
                    GetReferencesServiceResult serviceResult = map.ReferenceResult.FileReferenceProviderResults[i];
                    resultObj.ProviderResults[i].Exception = serviceResult.Exception;
                    resultObj.ProviderResults[i].ProviderName = serviceResult.Name;
                    resultObj.ProviderResults[i].ResultProperties = ConvertServiceContractProvPropResToProvPropResult(serviceResult.ResultProperties);
                }

                resultObjs.Add(resultObj);
            }

            // The whole list is serialized as one XML document, so a single baseline file covers
            // every map in the result.
            GetRefObjectList xmlData = new GetRefObjectList();
            xmlData.GetRefObjs = resultObjs.ToArray();


            string dataBaselineDir = Path.GetDirectoryName(baseline);
            // The baseline folder is created on demand, so a first generation run can write into a
            // data tree that does not exist yet.
            if(!Directory.Exists(dataBaselineDir))
            {
                Directory.CreateDirectory(dataBaselineDir);
            }
            Helper.WriteToXml(xmlData, baseline);
        }
        /// <summary>
        /// Reads the XML baseline and checks each map in the live result: first its top-level
        /// exception, then its provider results, then its file and composed references. Maps are
        /// paired with baseline entries by relative source path, so the baseline may list them in
        /// another order, but the entry counts must match first.
        /// </summary>
        public static void CompareReferenceWithBaseline(GetReferencesResults results, List<SerializableKeyValuePair<string, string>> properties, string baseline)
        {
            // read expected results from xml file
            var xmlData = Helper.ReadXml<GetRefObjectList>(baseline);

            // A baseline that deserializes to null fails here, before the count check reads
            // GetRefObjs.
            Assert.IsNotNull(xmlData, "Baseline file is corrupted.");
            Assert.IsTrue(xmlData.GetRefObjs.Count() == results.GetFileReferencesMap.Count(),
                            "{0}: Expecting {1} Reference Results but current result only has {2}.", Path.GetFileName(results.FileName), xmlData.GetRefObjs.Count(), results.GetFileReferencesMap.Count());

            for (int i = 0; i < results.GetFileReferencesMap.Count(); ++i)
            {
                var resultObj = results.GetFileReferencesMap[i].ReferenceResult;
                // The lookup key is ReferenceResult.FileName made relative to the assembly
                // directory. It is compared with each baseline Directory ignoring case.
                var xmlResultObj = FindResultObjByFileName(xmlData, GetRelativePathExceptFontFiles(AdskDirectory.AssemblyDirectory, resultObj.FileName));

                Assert.IsNotNull(xmlResultObj, "Source file '{0}' is not in the baseline.", resultObj.FileName);

                // Missing-file errors are matched loosely. When the baseline text contains "does
                // not exist", any actual exception containing that phrase passes, whatever else it
                // says. All other exceptions must be equal, with ordinal, case-sensitive string
                // equality.
                if (xmlResultObj.ExpectedEx.Contains("does not exist"))
                {
                    Assert.IsTrue(resultObj.Exception.Contains("does not exist"),
                        "{0}: Expecting exception '{1}' but current result is {2}.", xmlResultObj.Directory, xmlResultObj.ExpectedEx, resultObj.Exception);
                }
                else
                {
                    Assert.AreEqual<string>(xmlResultObj.ExpectedEx, resultObj.Exception,
                        "{0}: Expecting exception '{1}' but current result is {2}.", xmlResultObj.Directory, xmlResultObj.ExpectedEx, resultObj.Exception);
                }
                
                // A null ProviderResults in the baseline requires the actual provider array to be
                // empty. Otherwise the lengths must agree before the element-wise comparison,
                // which pairs the two arrays by index.
                if (xmlResultObj.ProviderResults != null)
                {
                    Assert.IsTrue(resultObj.FileReferenceProviderResults.Length == xmlResultObj.ProviderResults.Length,
                        "{0}: Expecting {1} Provider Results but current result only has {2}.", Path.GetFileName(results.FileName), xmlResultObj.ProviderResults.Length, resultObj.FileReferenceProviderResults.Length);
                    compareProviderResults(resultObj.FileReferenceProviderResults, xmlResultObj.ProviderResults);
                }
                else
                {
                    // the expected provider results is null
                    Assert.IsTrue(resultObj.FileReferenceProviderResults.Length == 0,
                        "Expected Provider Results is null, but actual Provider Results is not empty");
                }
                // File and composed references are compared last. The baseline Directory is passed
                // as the root for resolving the stored relative paths.
                compareFileRefsArray(resultObj, xmlResultObj, xmlResultObj.Directory);
            } // outer for loop
        }

        /// <summary>
        /// Compares two live results instead of a result and a baseline, so no path conversion
        /// takes place. Maps are paired by ReferenceResult.FileName ignoring case, exceptions must
        /// be exactly equal, provider results are paired by name, and references are paired by full
        /// path and provider id.
        /// </summary>
        public static void CompareReferences(GetReferencesResults results, GetReferencesResults expected)
        {
            Assert.IsTrue(expected.GetFileReferencesMap.Count() == results.GetFileReferencesMap.Count(),
                            "{0}: Expecting {1} Reference Results but current result only has {2}.", Path.GetFileName(results.FileName), expected.GetFileReferencesMap.Count(), results.GetFileReferencesMap.Count());

            for (int i = 0; i < results.GetFileReferencesMap.Count(); ++i)
            {
                var result = results.GetFileReferencesMap[i].ReferenceResult;
                // Array.Find returns null when no expected map has the same file name ignoring
                // case, and the next assertion reports that as a missing source file.
                var expGetRefResult = Array.Find(expected.GetFileReferencesMap, x => x.ReferenceResult.FileName.Equals(result.FileName, StringComparison.InvariantCultureIgnoreCase));

                Assert.IsNotNull(expGetRefResult, "Source file '{0}' is not in the baseline.", result.FileName);

                Assert.AreEqual<string>(expGetRefResult.ReferenceResult.Exception, result.Exception,
                    "{0}: Expecting exception '{1}' but current result is '{2}'.", result.FileName, expGetRefResult.ReferenceResult.Exception, result.Exception);

                // The null-conditional yields a null length when the expected provider array is
                // null, and null > 0 is false. So both a null and an empty expected array take the
                // else branch, which requires the actual array to be empty.
                if (expGetRefResult.ReferenceResult.FileReferenceProviderResults?.Length > 0)
                {
                    Assert.IsTrue(result.FileReferenceProviderResults.Length == expGetRefResult.ReferenceResult.FileReferenceProviderResults.Length,
                        "{0}: Expecting {1} Provider Results but current result only has {2}.", Path.GetFileName(results.FileName), expGetRefResult.ReferenceResult.FileReferenceProviderResults.Length, result.FileReferenceProviderResults.Length);
                    compareProviderResults(result.FileReferenceProviderResults, expGetRefResult.ReferenceResult.FileReferenceProviderResults);
                }
                else
                {
                    // the expected provider results is null
                    Assert.IsTrue(result.FileReferenceProviderResults.Length == 0,
                        "Expected Provider Results is null, but actual Provider Results is not empty");
                }

                // References are compared after the provider results, using the service-to-service
                // overload, which needs no root directory.
                compareFileRefsArray(result, expGetRefResult.ReferenceResult);
            } // outer for loop
        }

        /// <summary>
        /// Linear search that returns the first baseline entry whose Directory equals the key
        /// ignoring case, or null when none does. If two entries share a Directory, only the first
        /// is ever compared.
        /// </summary>
        private static GetRefObject FindResultObjByFileName(GetRefObjectList xmlData, string fileName)
        {
            return Array.Find(xmlData.GetRefObjs, x => x.Directory.Equals(fileName, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Pairs each expected provider with an actual one by exact, case-sensitive name, so order
        /// does not matter. Callers check that both arrays have the same length before calling,
        /// because the loop runs over the actual array's length but indexes the expected one.
        /// </summary>
        private static void compareProviderResults(GetReferencesServiceResult[] providerResults, GetReferencesServiceResult[] expectedResults)
        {
            int index = 0;
            while (index < providerResults.Length)
            {
                // FirstOrDefault returns null when no actual provider carries the expected name,
                // and the following assertion turns that into a failure naming the provider.
                var pr = providerResults.FirstOrDefault(p => p.Name.Equals(expectedResults[index].Name));
                Assert.IsNotNull(pr, "Compare Provider Results: cannot find provider {0} result", expectedResults[index].Name);

                // Exceptions are compared with string.Equals called on the expected value, which
                // is ordinal and case-sensitive. The expected exception therefore has to be
                // non-null here.
                Assert.IsTrue(expectedResults[index].Exception.Equals(pr.Exception), "{0}: Expected {1} is {2} but actual is {3}",
                    "Compare Provider Results", "Exception", expectedResults[index].Exception, pr.Exception);

                // Property lists are taken from the matched actual provider and from the expected
                // provider at the current index. They are then checked by count, then property by
                // property by name.
                var resultProp = pr.ResultProperties;
                var expResultProp = expectedResults[index].ResultProperties;
                // When the actual result has no properties, the only check is that the expected
                // side is null or empty. Values are compared only when actual properties exist.
                if (resultProp != null && resultProp.Any())
                {
                    // The count check, together with finding each expected name below, accounts
                    // for every actual property as long as names are unique.
                    Assert.IsTrue(resultProp.Length == expResultProp.Length);
                    for (int i = 0; i < expResultProp.Length; ++i)
                    {
                        // Each expected property is found among the actual ones by exact name, so
                        // the two property lists may be in different orders.
                        var result = pr.ResultProperties.FirstOrDefault(r => r.Name.Equals(expResultProp[i].Name));
                        Assert.IsNotNull(result, "Compare ResultProperties: cannot find property result with name {0}",
                            expResultProp[i].Name);

                        Assert.AreEqual<bool>(expResultProp[i].IsGlobal, result.IsGlobal, "{0}: Expected {1} is {2} but actual is {3}",
                            "Compare ResultProperties", "IsGlobal", result.IsGlobal, resultProp[i].IsGlobal);
                        Assert.AreEqual<string>(expResultProp[i].Value, result.Value, "{0}: Expected {1} is {2} but actual is {3}",
                            "Compare ResultProperties", "Value", expResultProp[i].Value, result.Value);
                    }
                }
                else
                {
                    // it means no exception from the providers
                    Assert.IsTrue(expResultProp == null || expResultProp.Length == 0, "Expected ResultProperty is not null, but current result is returning 0 ResultProperty");
                }
                ++index;
            }
        }

        /// <summary>
        /// Find and return whatever is bewteen the given argument 
        /// without the character argument and also without the string passed to the  function.
        /// If string contains 3 @ then it will return whatever is between the first two @.
        /// </summary>
        private static (string, string) RemoveBetween(string input, char delimiter)
        {
            // Only the first two delimiters count. For example, the input "from 'A' for 'B'" has
            // its first quote at index 5 and the next at 7, so the between value is "A" and the
            // returned text is "from '' for 'B'": both quotes are kept and the second quoted part
            // is left alone. With fewer than two delimiters, the input comes back unchanged with
            // an empty second value.
            var start = input.IndexOf(delimiter);
            if (start == -1)
                return (input, string.Empty);

            var end = input.IndexOf(delimiter, start + 1);
            if (end == -1)
                return (input, string.Empty);

            // The Substring length end - start - 1 excludes both delimiters, and Remove uses the
            // same start and length, so the returned text keeps the delimiters but has nothing
            // between them.
            var between = input.Substring(start + 1, end - start - 1);
            return (input.Remove(start + 1, end - start - 1), between);
        }

        /// <summary>
        /// Compares actual provider results with baseline ProviderResult entries at the same index,
        /// so the provider order must match the order written when the baseline was generated, and
        /// a different name at any index fails. The loop length comes from the actual array, which
        /// the caller has already checked against the baseline length.
        /// </summary>
        private static void compareProviderResults(GetReferencesServiceResult[] providerResults, ProviderResult[] expectedResults)
        {
            const string compareProviderResMsg = "{0}: Expected {1} is {2} but actual is {3}";
            // The two accepted messages differ only in the line break after the first sentence:
            // either a lone newline or a carriage return plus newline.
            const string cacheReadMsgEndLine = "GetReferences failed.\nSystem.Runtime.Remoting.RemotingException: Failed to read from an IPC Port: The pipe has been ended.";
            const string cacheReadMsg = "GetReferences failed.\r\nSystem.Runtime.Remoting.RemotingException: Failed to read from an IPC Port: The pipe has been ended.";
            for (int i = 0; i < providerResults.Length; ++i)
            {
                Assert.AreEqual(expectedResults[i].ProviderName, providerResults[i].Name,
                    compareProviderResMsg, "Compare Provider Results", "ProviderName", expectedResults[i].ProviderName, providerResults[i].Name);

                // The baseline text picks one of four exception rules: a substring rule for read
                // failures, a comparison with the first quoted part removed for "Unable to return
                // references from" messages, a prefix rule accepting either line ending for the
                // pipe-ended message, and otherwise a comparison that ignores symbols.
                if (expectedResults[i].Exception.Contains("Unable to read file"))
                {
                    Assert.IsTrue(providerResults[i].Exception.Contains("Unable to read file"),
                                  compareProviderResMsg, "Compare Provider Results", "Exception", expectedResults[i].Exception, providerResults[i].Exception);
                }
                else if (expectedResults[i].Exception.StartsWith("Unable to return references from", StringComparison.InvariantCulture))
                {
                    // "Unable to return references from 'FFX # - Managed Image File' for C:\tmp\fusion-file-access\References\C#\Unmanaged\WPF_Cpp\ManagedWithUnmanaged.bak. Please ensure that the file exists and is accessible for reading."
                    // "Unable to return references from 'FFX – Managed Image File' due to error Could not load file or assembly 'file:///C:\tmp\fusion-file-access\Expected_Output\unittest\InventorTools.FusionFileAccessWin64\image_desa_2k.dwf' or one of its dependencies. Attempt to use an implementation of an assembly from a web source was blocked. If this assembly is required for your application, it must be an assembly with the same identity from a consistent location on your local system."
                    (var exp, var expFirstFileName) = RemoveBetween(expectedResults[i].Exception, '\'');
                    (var act, var actFirstFileName) = RemoveBetween(providerResults[i].Exception, '\'');
                    // The first single-quoted part is removed from both texts, and the rest,
                    // including any later paths, is compared with IgnoreSymbols. That option skips
                    // whitespace and punctuation, so the two texts only need to agree on their
                    // letters and digits, case included.
                    Assert.AreEqual(0, string.Compare(exp, act, CultureInfo.InvariantCulture, CompareOptions.IgnoreSymbols),
                                   compareProviderResMsg, "Compare Provider Results", "Exception", expectedResults[i].Exception, providerResults[i].Exception);
                }
                else if (expectedResults[i].Exception.StartsWith(cacheReadMsgEndLine, StringComparison.InvariantCulture) ||
                         expectedResults[i].Exception.StartsWith(cacheReadMsg, StringComparison.InvariantCulture))
                {
                    // In this case we are testing the PSA provider with the FOP crash test. We are having intermittent problems with the exception that
                    // gets returned. We can't change the FOP to enable it to recover from a full crash of AutoCAD, so we need to allow the PSA
                    // provider to set more than one valid exception here, since there is nothing it can do.
                    // not too worried about checking the exception, since this warning indicates the FOP has crashed, and we are expecting that.
                    Assert.IsTrue(providerResults[i].Exception.StartsWith(cacheReadMsgEndLine, StringComparison.InvariantCulture) ||
                                  providerResults[i].Exception.StartsWith(cacheReadMsg, StringComparison.InvariantCulture),
                                  compareProviderResMsg, "Compare Provider For FOP Crash Results", "Exception", expectedResults[i].Exception, providerResults[i].Exception);
                }
                else
                {
                    // Default rule: a culture-invariant comparison with IgnoreSymbols. For
                    // example, "File not found." and "File not found" compare equal, while any
                    // change to a letter or digit, or to letter case, fails.
                    Assert.AreEqual(0, string.Compare(expectedResults[i].Exception, providerResults[i].Exception, CultureInfo.InvariantCulture, CompareOptions.IgnoreSymbols),
                                   compareProviderResMsg, "Compare Provider Results", "Exception", expectedResults[i].Exception, providerResults[i].Exception);
                }

                // Properties are examined only when the actual provider returned some. In that
                // case the counts must match and the properties are paired by index, checking
                // IsGlobal, Name and Value in that order.
                var resultProp = providerResults[i].ResultProperties;
                var expResultProp = expectedResults[i].ResultProperties;
                if (resultProp != null && resultProp.Any())
                {
                    // When the property counts differ, the assertion below fails the comparison.
                    Assert.IsTrue(resultProp.Length == expResultProp.Length, compareProviderResMsg,
                                  "Compare ResultProperties", "Count", expResultProp.Length, resultProp.Length);
                    if (resultProp.Length == expResultProp.Length)
                    {
                        for (int j = 0; j < expResultProp.Length; ++j)
                        {
                            Assert.AreEqual(expResultProp[j].IsGlobal, resultProp[j].IsGlobal, compareProviderResMsg,
                                            "Compare ResultProperties", "IsGlobal", expResultProp[j].IsGlobal, resultProp[j].IsGlobal);
                            Assert.AreEqual(expResultProp[j].Name, resultProp[j].Name, compareProviderResMsg,
                                            "Compare ResultProperties", "Name", expResultProp[j].Name, resultProp[j].Name);
                            // For cross platform unit testing, we need to convert unit test data to the relative path before compare.
                            // If data is an absolute path, check if it matches the pattern of what we would expect to get, if so then it is a pass
                            if (Path.IsPathRooted(resultProp[j].Value))
                            {
                                // An absolute actual value is rewritten in place to the
                                // assembly-relative form before it is compared with the expected
                                // string. The actual result therefore holds the relative value
                                // after this method returns.
                                resultProp[j].Value = GetRelativePathExceptFontFiles(AdskDirectory.AssemblyDirectory, resultProp[j].Value);
                            }
                            Assert.AreEqual(expResultProp[j].Value, resultProp[j].Value, compareProviderResMsg,
                                            "Compare ResultProperties", "Value", expResultProp[j].Value, resultProp[j].Value);
                        }
                    }
                }
                else
                {
                    // it means no exception from the providers
                    Assert.IsNull(expResultProp, "Expected ResultProperty is not null, but current result is returning 0 ResultProperty");
                }
            }
        }

        /// <summary>
        /// Checks one actual reference against its baseline entry and skips each check whose
        /// expected field is absent: StoredPath only when present, RefID only when set and the path
        /// is not a .ttf, UpdateSupportType only when present, and Metadata only when non-empty.
        /// The full path is not checked again here because the caller already matched on it.
        /// </summary>
        private static void compareFileRef(FileReference result, ProviderFileReference expected, string rootDirectory)
        {
            // A root starting with ".." is relative to the test assembly's folder and is resolved
            // to a full path first. Any other root is used as given.
            if (rootDirectory.StartsWith(".."))
            {
                rootDirectory = Path.GetFullPath(Path.Combine(AdskDirectory.AssemblyDirectory, rootDirectory));
            }

            // to cover cross platform scenario, if converted to absolute, will compare the absolute path
            if (expected.StoredPath.HasValue)
            {
                // ConvertToAbsolute defaults to true when the baseline leaves it unset. Either the
                // resolved path, compared ignoring case, or the raw stored name, compared exactly,
                // is accepted, so a stored path that the provider kept relative also passes.
                var absPath = Helper.GetAbsolutePath(rootDirectory, expected.StoredPath.Value.Name, expected.StoredPath.Value.ConvertToAbsolute ?? true);
                Assert.IsTrue(result.StoredPath.Equals(absPath, StringComparison.InvariantCultureIgnoreCase) ||
                            result.StoredPath.Equals(expected.StoredPath.Value.Name), 
                            "StoredPath " + result.StoredPath + " does not match expected path " + expected.StoredPath.Value.Name + " for reference with RefId = " + result.RefId);
            }

            // The .ttf suffix test is case-sensitive, so a reference ending in .TTF still has its
            // RefID checked.
            if (expected.RefID != null && !expected.Path.Name.EndsWith(".ttf"))
            {
                Assert.IsTrue(result.RefId.Equals(expected.RefID, StringComparison.InvariantCultureIgnoreCase),
                              "The returned ref id '" + result.RefId + "' does not match the expected ref id '" + expected.RefID + "' for the reference '" + result.StoredPath + "' in file '" + rootDirectory + "'.");
            }

            if (expected.UpdateSupportedType.HasValue)
            {
                // The baseline stores update support in its own type, which is cast to the service
                // UpdateSupport enum. The comparison is therefore on the underlying numeric value.
                Assert.IsTrue(result.UpdateSupportType == (UpdateSupport)expected.UpdateSupportedType.Value,
                                "UpdateSupportType " + result.UpdateSupportType + " is incorrect for reference with RefId = " + result.RefId);
            }

            if (expected.Metadata != null && expected.Metadata.Count > 0)
            {
                Assert.IsFalse(result.Metadata == null || result.Metadata.Length == 0);

                // Expected metadata becomes a dictionary for key lookup. The actual array must be
                // non-empty and the same length, and every actual key must exist in the dictionary
                // with a value equal ignoring case: an expected value "mm" accepts an actual "MM".
                var expectedDict = Helper.ConvertKVPairToDict(expected.Metadata);
                Assert.IsTrue(result.Metadata.Length == expectedDict.Count, "Metadata has different count for reference with RefId = " + result.RefId);
                for (int i = 0; i < expectedDict.Count; ++i)
                {
                    Assert.IsTrue(expectedDict.ContainsKey(result.Metadata[i].Key), "Key " + result.Metadata[i].Key + " does not exist in Metadata with RefId = " + result.RefId);
                    Assert.IsTrue(expectedDict[result.Metadata[i].Key].Equals(result.Metadata[i].Value, StringComparison.InvariantCultureIgnoreCase), "Value " + expectedDict[result.Metadata[i].Key] + " is different in Metadata with RefId = " + result.RefId);
                }
            }
        }

        /// <summary>
        /// Checks the combined RefId, skipped when unset or for .ttf paths. Then the composed ID
        /// list must match the baseline element by element, in order and ignoring case, so the same
        /// IDs in a different order fail.
        /// </summary>
        private static void compareComposedFileRef(ComposedFileReference result, ProviderComposedFileReference expected, string rootDirectory)
        {
            if (rootDirectory.StartsWith(".."))
            {
                rootDirectory = Path.GetFullPath(Path.Combine(AdskDirectory.AssemblyDirectory, rootDirectory));
            }
            
            if (expected.CombinedRefID != null && !expected.Path.Name.EndsWith(".ttf"))
            {
                Assert.IsTrue(result.RefId.Equals(expected.CombinedRefID, StringComparison.InvariantCultureIgnoreCase),
                             "CombRefId is incorrect for expected reference " + expected.CombinedRefID + ", result was " + result.RefId);
            }

            var expectRefIds = expected.IDs;
            var resultRefIds = result.ComposedRefId;
            // The lengths are asserted first so that the indexed loop below stays within both
            // arrays.
            Assert.IsTrue(expectRefIds.Length == resultRefIds.Length, "Expects {0} ID reference(s) but currently has {1}", expectRefIds.Length, resultRefIds.Length);

            for (int i = 0; i < expectRefIds.Length; ++i)
            {
                Assert.IsTrue(resultRefIds[i].Equals(expectRefIds[i], StringComparison.InvariantCultureIgnoreCase), "Expected ID = {0} is not the same as result ID = {1}", expectRefIds[i], resultRefIds[i]);
            }
        }

        /// <summary>
        /// Stricter than the baseline overload: StoredPath, RefId and the metadata keys and values
        /// all use ordinal, case-sensitive equality, and UpdateSupportType is always compared.
        /// Metadata is checked only when the expected side has some, and each actual key is looked
        /// up in the expected array.
        /// </summary>
        private static void compareFileRef(FileReference result, FileReference expected)
        {
            Assert.IsTrue(result.StoredPath.Equals(expected.StoredPath), 
                            "StoredPath " + result.StoredPath + " is incorrect for reference with RefId = " + result.RefId);
            if (expected.RefId != null && !expected.FullPath.EndsWith(".ttf"))
            {
                Assert.IsTrue(result.RefId.Equals(expected.RefId), 
                   "The returned ref id '" + result.RefId + "' does not match the expected ref id '" + expected.RefId + "' for the reference '" + result.StoredPath + "'.");
            }
            Assert.IsTrue(result.UpdateSupportType == expected.UpdateSupportType,
                        String.Format("UpdateSupportType {0} is incorrect for reference with RefId = {1}", result.UpdateSupportType, result.RefId));
            if (expected.Metadata == null || expected.Metadata.Length == 0)
                return;


            Assert.IsFalse(result.Metadata == null || result.Metadata.Length == 0);

            Assert.IsTrue(result.Metadata.Length == expected.Metadata.Length, "Metadata has different count for reference with RefId = " + result.RefId);
            for (int i = 0; i < expected.Metadata.Length; ++i)
            {
                // Each actual metadata key is searched for in the expected array, so the two
                // metadata arrays may list their pairs in different orders.
                var value = expected.Metadata.FirstOrDefault(m => m.Key.Equals(result.Metadata[i].Key));
                Assert.IsNotNull(value, "Key " + result.Metadata[i].Key + " does not exist in Metadata with RefId = " + result.RefId);
                Assert.IsTrue(value.Value.Equals(result.Metadata[i].Value), "Value " + value.Value + " is different in Metadata with RefId = " + result.RefId);
            }
        }

        /// <summary>
        /// Service-to-service counterpart of the composed check: the RefId is compared ignoring
        /// case unless it is unset or the path is a .ttf, and the composed IDs must match in order,
        /// ignoring case.
        /// </summary>
        private static void compareComposedFileRef(ComposedFileReference result, ComposedFileReference expected)
        {
            if (expected.RefId != null && !expected.FullPath.EndsWith(".ttf"))
            {
                Assert.IsTrue(result.RefId.Equals(expected.RefId, StringComparison.InvariantCultureIgnoreCase),
                    "CombRefId is incorrect for reference with CombRefId = " + result.RefId);
            }
                            
            var expectRefIds = expected.ComposedRefId;
            var resultRefIds = result.ComposedRefId;
            Assert.IsTrue(expectRefIds.Length == resultRefIds.Length, "Expects {0} ID reference(s) but currently has {1}", expectRefIds.Length, resultRefIds.Length);
            for (int i = 0; i < expectRefIds.Length; ++i)
            {
                Assert.IsTrue(resultRefIds[i].Equals(expectRefIds[i], StringComparison.InvariantCultureIgnoreCase), "Expected ID = {0} is not the same as result ID = {1}", expectRefIds[i], resultRefIds[i]);
            }
        }

        // there are two possibilities for the fileName to comepare:
        // 1. it is just the file name in testing data
        // 2. it is absolute path (after JALVIREX call)
        // !!! the order of between fileRef and its combined wrapper may not be the same.
        private static void compareFileRefsArray(GetReferencesResult result, GetReferencesResult expected)
        {
            // When there are no actual file references, the only check is that none were expected,
            // and the method returns before composed references are examined at all.
            if (result.FileReferences == null || result.FileReferences.Length == 0)
            {
                Assert.IsTrue(expected.FileReferences == null || expected.FileReferences.Length == 0, 
                            "Expects {0} reference(s) but current result doesn't have any.",
                            expected.FileReferences?.Length ?? 0);

                // This return should be ok, because there is no file references in the result, so there are no composed file references either.
                return;
            }
            else if (result.ComposedFileReferences == null || result.ComposedFileReferences.Length == 0)
            {
                Assert.IsTrue(expected.ComposedFileReferences == null || expected.ComposedFileReferences.Length == 0,
                            "Expects {0} composed reference(s) but current result doesn't have any.",
                            expected.ComposedFileReferences?.Length ?? 0);
            }

            // These raw length checks run before blank paths are removed, so entries with an empty
            // FullPath still count here. The counts taken after removal are the ones the matching
            // below depends on.
            Assert.IsTrue(result.FileReferences.Length == expected.FileReferences.Length,
                        "Expects {0} reference(s) but current result only has {1}.", 
                        expected.FileReferences.Length, result.FileReferences.Length);

            Assert.IsTrue(result.ComposedFileReferences.Length == expected.ComposedFileReferences.Length,
                        "Expects {0} composed reference(s) but current result only has {1}.",
                        expected.ComposedFileReferences.Length, result.ComposedFileReferences.Length);

            // FIRST ################ compare file refs
            List<FileReference> resultFileRefs = new List<FileReference>(result.FileReferences);
            List<FileReference> expFileRefs = new List<FileReference>(expected.FileReferences);

            // remove any null paths
            resultFileRefs.RemoveAll((o) => { return string.IsNullOrWhiteSpace(o.FullPath); });
            expFileRefs.RemoveAll((o) => { return string.IsNullOrWhiteSpace(o.FullPath); });

            // Counted again after blank paths are removed, so only references with a real path
            // take part in the matching.
            Assert.IsTrue(resultFileRefs.Count == expFileRefs.Count,
                        "Expects {0} reference(s) but current result only has {1}.",
                        expFileRefs.Count, resultFileRefs.Count);

            foreach (var fileRef in expFileRefs)
            {
                // A match needs the same full path, compared ordinally and case-sensitively, and
                // the same OperationProviderId bytes. The same file reported by two providers
                // therefore counts as two separate references.
                var matchingFileRef = resultFileRefs.Where((o) => { return o.FullPath.Equals(fileRef.FullPath) && o.OperationProviderId.SequenceEqual(fileRef.OperationProviderId); });
                if (matchingFileRef.Count() >= 2)
                {
                    Assert.Fail($"There is 2 references have the same path: {fileRef.FullPath} returned by provider");
                }
                else if (matchingFileRef.Count() == 1)
                {
                    compareFileRef(matchingFileRef.FirstOrDefault(), fileRef);
                    // Removing the matched entry stops it from pairing with a later expected
                    // entry. Because the counts were equal, no unmatched actual entry can remain
                    // once every expected entry has matched.
                    resultFileRefs.Remove(matchingFileRef.FirstOrDefault());
                }
                else
                {
                    Assert.Fail("Reference Path: " + fileRef.FullPath + " was not returned by provider");
                }
            }

            // SECOND ################ compare composed file refs
            List<ComposedFileReference> resultComFileRefs = new List<ComposedFileReference>(result.ComposedFileReferences);
            List<ComposedFileReference> expComFileRefs = new List<ComposedFileReference>(expected.ComposedFileReferences);

            // remove any null paths
            resultFileRefs.RemoveAll((o) => { return string.IsNullOrWhiteSpace(o.FullPath); });
            expFileRefs.RemoveAll((o) => { return string.IsNullOrWhiteSpace(o.FullPath); });

            Assert.IsTrue(resultComFileRefs.Count == expComFileRefs.Count,
                        "Expects {0} composed reference(s) but current result only has {1}.",
                        expComFileRefs.Count, resultComFileRefs.Count);
            foreach (var fileRef in expComFileRefs)
            {

                // Composed references are paired by full path alone, ignoring case, with no
                // provider id in the match.
                var matchingFileRef = resultComFileRefs.Where((o) => { return o.FullPath.Equals(fileRef.FullPath, StringComparison.InvariantCultureIgnoreCase); });
                if (matchingFileRef.Count() >= 2)
                {
                    Assert.Fail("There is 2 references have the same path: " + fileRef.FullPath + " returned by provider");
                }
                else if (matchingFileRef.Count() == 1)
                {
                    compareComposedFileRef(matchingFileRef.FirstOrDefault(), fileRef);
                    resultComFileRefs.Remove(matchingFileRef.FirstOrDefault());
                }
                else
                {
                    Assert.Fail("Reference Path: " + fileRef.FullPath + " was not returned by provider");
                }
            }
        }

        /// <summary>
        /// Baseline counterpart of the method above. Expected paths are stored relative and are
        /// rebuilt with Helper.GetAbsolutePath against rootDirectory before matching. A missing
        /// composed list on either side is treated as empty.
        /// </summary>
        private static void compareFileRefsArray(GetReferencesResult result, GetRefObject expected, string rootDirectory)
        {
            if (result.FileReferences == null || result.FileReferences.Length == 0)
            {
                Assert.IsTrue(expected.Refs == null || expected.Refs.Length == 0,
                    String.Format("{1} expects {0} reference(s) but current result doesn't have any.", expected.Refs == null ? 0 : expected.Refs.Length, rootDirectory));

                // This return should be ok, because there is no file references in the result, so there are no composed file references either.
                return;
            }
            else if (result.ComposedFileReferences == null || result.ComposedFileReferences.Length == 0)
            {
                Assert.IsTrue(expected.ComposedRefs == null || expected.ComposedRefs.Length == 0,
                    String.Format("{1} expects {0} composed reference(s) but current result doesn't have any.", 
                                    expected.ComposedRefs == null ? 0 : expected.ComposedRefs.Length, 
                                    rootDirectory));

                // When the result has no composed references, file references are still
                // compared below.
            }

            Assert.IsTrue(result.FileReferences.Length == expected.Refs.Length,
               String.Format("{2} expects {0} reference(s) but current result only has {1}.", 
                               expected.Refs.Length, result.FileReferences.Length, rootDirectory));

            // Null composed arrays on both sides count as zero, so a result with file references
            // but no composed ones passes when the baseline has none.
            Assert.IsTrue((result.ComposedFileReferences?.Length ?? 0) == (expected.ComposedRefs == null ? 0 : expected.ComposedRefs.Length),
                String.Format("{2} expects {0} composed reference(s) but current result only has {1}.", 
                                expected.ComposedRefs?.Length ?? 0, result.ComposedFileReferences?.Length ?? 0, rootDirectory));

            // FIRST ################ compare file refs
            List<FileReference> resultFileRefs = new List<FileReference>(result.FileReferences);
            List<ProviderFileReference> expFileRefs = new List<ProviderFileReference>(expected.Refs);
            List<ComposedFileReference> resultComFileRefs = new List<ComposedFileReference>(result.ComposedFileReferences ?? new ComposedFileReference[0]);

            // remove any null paths
            resultFileRefs.RemoveAll((o) => { return string.IsNullOrWhiteSpace(o.FullPath); });
            // Baseline entries are filtered on Path.Name, their relative name, and actual entries
            // on FullPath. Blank entries on either side are dropped before the counts are compared
            // again.
            expFileRefs.RemoveAll((o) => { return string.IsNullOrWhiteSpace(o.Path.Name); });

            // make the path absolute
            if (rootDirectory.StartsWith(".."))
            {
                // The root is resolved once here, so it is absolute for the matching below, and
                // the ".." check inside each compare call finds nothing left to resolve.
                rootDirectory = Path.GetFullPath(Path.Combine(AdskDirectory.AssemblyDirectory, rootDirectory));
            }

            // Lists every actual reference as a line "RefId=FullPath", to be appended to a
            // not-found failure. It is filled before matching, so it shows the full list rather
            // than only the unmatched entries.
            var sb = new StringBuilder();
            resultFileRefs.ForEach(x => { sb.Append(Environment.NewLine); sb.Append(x.RefId.ToString()); sb.Append("="); sb.Append(x.FullPath); });
            Assert.IsTrue(resultFileRefs.Count == expFileRefs.Count,
               String.Format("{2} expects {0} reference(s) but current result only has {1}.", expFileRefs.Count, resultFileRefs.Count, rootDirectory));

            foreach (var fileRef in expFileRefs)
            {
                // Each expected name is resolved against the absolute root, with ConvertToAbsolute
                // defaulting to true. Baseline names that were written as rooted paths carry
                // false.
                var refFullPath = Helper.GetAbsolutePath(rootDirectory, fileRef.Path.Name, fileRef.Path.ConvertToAbsolute ?? true);
                var matchingFileRef = resultFileRefs.Where((o) => { return o.FullPath.Equals(refFullPath, StringComparison.InvariantCultureIgnoreCase) && o.OperationProviderId.SequenceEqual(fileRef.OperationProviderId); });
                if (matchingFileRef.Count() >= 2)
                {
                    // Two actual references with the same path and provider id are accepted when a
                    // composed reference has that same path. In that case nothing is compared and
                    // nothing is removed. Without such a composed reference, the duplicate fails.
                    if(resultComFileRefs.Count(o => o.FullPath.Equals(refFullPath, StringComparison.InvariantCultureIgnoreCase)) == 0)
                    {
                        Assert.Fail("There is 2 references have the same path: " + refFullPath + " returned by provider");
                    }
                }
                else if (matchingFileRef.Count() == 1)
                {
                    compareFileRef(matchingFileRef.FirstOrDefault(), fileRef, rootDirectory);
                    resultFileRefs.Remove(matchingFileRef.FirstOrDefault());
                }
                else
                {
                    Assert.Fail("Reference Path: " + fileRef.Path.Name + " (" + refFullPath + ") was not returned by provider, " + sb.ToString());
                }
            }

            // SECOND ################ compare composed file refs
            List<ProviderComposedFileReference> expComFileRefs = new List<ProviderComposedFileReference>(expected.ComposedRefs ?? new ProviderComposedFileReference[0]);

            // remove any null paths
            resultComFileRefs.RemoveAll((o) => { return string.IsNullOrWhiteSpace(o.FullPath); });
            expComFileRefs.RemoveAll((o) => { return string.IsNullOrWhiteSpace(o.Path.Name); });

            // The builder is reused for the composed references and lists them in the same
            // "RefId=FullPath" form for the composed not-found message.
            sb.Clear();
            resultComFileRefs.ForEach(x => { sb.Append(Environment.NewLine); sb.Append(x.RefId.ToString()); sb.Append("="); sb.Append(x.FullPath); });
            Assert.IsTrue(resultComFileRefs.Count == expComFileRefs.Count,
                String.Format("{2} expects {0} composed reference(s) but current result only has {1}.", expComFileRefs.Count, resultComFileRefs.Count, rootDirectory));

            foreach (var fileRef in expComFileRefs)
            {
                // Composed references are matched by resolved full path alone, ignoring case. Two
                // matches fail, one match is compared and removed, and no match fails with the
                // list of what was returned.
                var compRefFullPath = Helper.GetAbsolutePath(rootDirectory, fileRef.Path.Name, fileRef.Path.ConvertToAbsolute ?? true);
                var matchingFileRef = resultComFileRefs.Where((o) => { return o.FullPath.Equals(compRefFullPath, StringComparison.InvariantCultureIgnoreCase); });

                if (matchingFileRef.Count() >= 2)
                {
                    Assert.Fail("There is 2 references have the same path: " + compRefFullPath + " returned by provider");
                }
                else if (matchingFileRef.Count() == 1)
                {
                    compareComposedFileRef(matchingFileRef.FirstOrDefault(), fileRef, rootDirectory);
                    resultComFileRefs.Remove(matchingFileRef.FirstOrDefault());
                }
                else
                {
                    Assert.Fail("Composed Reference Path: " + fileRef.Path.Name + " (" + compRefFullPath + ") was not returned by provider, " + sb.ToString());
                }
            }
        }

        /// <summary>
        /// Gathers every exception text in a result for a failure message: the top-level exception,
        /// then each map's exception, then each provider's as "Name: text", one per line, skipping
        /// null or blank ones. A null result returns a fixed message, and a result with no
        /// exceptions returns an empty string.
        /// </summary>
        public static string GetExceptionInfoFromGetReferenceResult(GetReferencesResults results)
        {
            if (results == null)
                return "GetReferenceResults object is null";

            var exception = new StringBuilder();

            if (!String.IsNullOrWhiteSpace(results.Exception))
            {
                exception.AppendLine(results.Exception);
            }

            if (results.GetFileReferencesMap != null)
            {
                foreach (FileReferencesMap map in results.GetFileReferencesMap)
                {
                    var result = map.ReferenceResult;
                    if (result != null)
                    {
                        if (!String.IsNullOrWhiteSpace(result.Exception))
                        {
                            exception.AppendLine(result.Exception);
                        }

                        if (result.FileReferenceProviderResults != null)
                        {
                            foreach (GetReferencesServiceResult prov in result.FileReferenceProviderResults)
                            {
                                if (prov != null && !String.IsNullOrWhiteSpace(prov.Exception))
                                {
                                    exception.AppendLine(prov.Name + ": " + prov.Exception);
                                }
                            }
                        }
                    }
                }
            }

            return exception.ToString();
        }

        /// <summary>
        /// Only a slowdown is limited. The current run passes when it is at most one unit above the
        /// baseline: 2.5 against 2.0 passes (0.5), 3.2 against 2.0 fails (1.2), and any faster run
        /// passes however large the gap.
        /// </summary>
        public static bool CompareTimingAgainstBaseline(double currentTiming, double baselineTiming)
        {
            // Allow it to pass as long as the result is within 1 second.
            if (currentTiming - baselineTiming <= 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same three-way flow as ValidateGetReferencesResults, applied to update results: generate
        /// the baseline, fail on a missing baseline, or compare with it.
        /// </summary>
        public static void ValidateUpdateReferencesResults(UpdateReferencesResult result, List<SerializableKeyValuePair<string, string>> properties, string baselineFile, bool genBaseLines = false)
        {
            if (genBaseLines)
            {
                CreateUpdateReferenceBaseline(result, properties, baselineFile);
                return;
            }
            else if (!File.Exists(baselineFile))
            {
                Assert.Fail("Baseline file '{0}' for file '{1}' is missing.", baselineFile, result.FileName);
                return;
            }
            CompareUpdatedReferenceWithBaseline(result, properties, baselineFile);
        }

        /// <summary>
        /// Writes one UpdatedRefResultObject per provider result, each carrying the same
        /// assembly-relative source path as Directory. It adds at most one
        /// UpdatedComposedRefResultObject, and only when the result has composed references, which
        /// matches the one-or-none shape CompareUpdatedReferenceWithBaseline accepts.
        /// </summary>
        public static void CreateUpdateReferenceBaseline(UpdateReferencesResult results, List<SerializableKeyValuePair<string, string>> properties, string baseline)
        {
            var resultObjs = new List<UpdatedRefResultObject>();
            var composedResultObjs = new List<UpdatedComposedRefResultObject>();
            // save results to baseline
            foreach (var serviceResult in results.UpdateReferenceProvidersResults)
            {
                var resultObj = new UpdatedRefResultObject();
                resultObj.Directory = GetRelativePathExceptFontFiles(AdskDirectory.AssemblyDirectory, results.FileName);
                resultObj.ProviderName = serviceResult.Name;
                resultObj.Exception = serviceResult.Exception;
                resultObj.Props = properties;

                resultObj.UpdatedFileReferences = new UpdatedFileReference[serviceResult.UpdatedReferences.Count()];
                for (int i = 0; i < serviceResult.UpdatedReferences.Count(); ++i)
                {
                    var reference = serviceResult.UpdatedReferences[i];

                    resultObj.UpdatedFileReferences[i] = new UpdatedFileReference();
                    resultObj.UpdatedFileReferences[i].Description = reference.Description;
                    resultObj.UpdatedFileReferences[i].Exception = reference.Exception;
                    resultObj.UpdatedFileReferences[i].Status = reference.Status;
                    // Each updated entry keeps its own status, description and exception next to
                    // the converted reference. The reference's paths are made relative to the
                    // source file's directory.
                    resultObj.UpdatedFileReferences[i].FileReferences = ConvertServiceContractFileRefToSDKUnitTestFileRef(reference.Reference, results.FileName);
                }

                resultObjs.Add(resultObj);
            }

            // With no composed references, the composed list stays empty and the XML holds an
            // empty array for it.
            if (results.UpdatedComposedFileReferences.Length > 0)
            {
                var composedResultObj = new UpdatedComposedRefResultObject();
                composedResultObj.Directory = GetRelativePathExceptFontFiles(AdskDirectory.AssemblyDirectory, results.FileName);
                composedResultObj.UpdatedComposedFileReferences = new ProviderComposedFileReference[results.UpdatedComposedFileReferences.Count()];
                for (int i = 0; i < results.UpdatedComposedFileReferences.Count(); ++i)
                {
                    var reference = results.UpdatedComposedFileReferences[i];
                    composedResultObj.UpdatedComposedFileReferences[i] = ConvertServiceContractCombFileRefToSDKUnitTestCombFileRef(reference, results.FileName);
                }
                composedResultObjs.Add(composedResultObj);
            }

            var xmlData = new UpdatedRefResultObjectList();
            xmlData.UpdatedRefResultObjs = resultObjs.ToArray();
            xmlData.UpdatedComposedRefResultObjs = composedResultObjs.ToArray();

            string dataBaselineDir = Path.GetDirectoryName(baseline);
            if (!Directory.Exists(dataBaselineDir))
            {
                Directory.CreateDirectory(dataBaselineDir);
            }

            Helper.WriteToXml(xmlData, baseline);
        }
        /// <summary>
        /// Checks the provider count, then the composed count, then each provider's exception and
        /// updated references against the baseline entry found for it, and finally the composed
        /// references. Provider entries are found by the OperationProviderId of the first updated
        /// reference, or by provider name when a provider updated nothing.
        /// </summary>
        public static void CompareUpdatedReferenceWithBaseline(UpdateReferencesResult results, List<SerializableKeyValuePair<string, string>> properties, string baseline)
        {

            // read expected results from xml file
            var xmlData = Helper.ReadXml<UpdatedRefResultObjectList>(baseline);

            Assert.IsNotNull(xmlData, "Baseline file is corrupted.");
            Assert.IsTrue(xmlData.UpdatedRefResultObjs.Count() == results.UpdateReferenceProvidersResults.Count(),
                            "{0}: Expecting {1} Reference Results but current result only has {2}.",
                            Path.GetFileName(results.FileName), xmlData.UpdatedRefResultObjs.Count(), results.UpdateReferenceProvidersResults.Count());

            // The expected composed count is zero when the baseline has no composed list.
            // Otherwise it is the length of its single entry: one entry with 3 references requires
            // exactly 3 actual composed references.
            int expectNoOfRef = 0;
            if (xmlData.UpdatedComposedRefResultObjs != null)
            {
                // More than one composed entry fails, and so does an entry with a null reference
                // array, because the comparison below uses a single entry per source file.
                Assert.IsTrue(xmlData.UpdatedComposedRefResultObjs.Count() == 1,
                        "{0}: Has {1} UpdatedComposedRefResultObjs, always expect 1", Path.GetFileName(results.FileName), xmlData.UpdatedComposedRefResultObjs.Count());

                Assert.IsNotNull(xmlData.UpdatedComposedRefResultObjs[0].UpdatedComposedFileReferences,
                        Path.GetFileName(results.FileName) + ": Has null xmlData.UpdatedComposedRefResultObjs entry");

                expectNoOfRef += xmlData.UpdatedComposedRefResultObjs[0].UpdatedComposedFileReferences.Count();
            }
            Assert.IsTrue(expectNoOfRef == results.UpdatedComposedFileReferences.Count(),
                            "{0}: Expecting {1} Composed Reference Results but current result only has {2}.",
                            Path.GetFileName(results.FileName), expectNoOfRef, results.UpdatedComposedFileReferences.Count());

            // compare each provider results, iterate through the current update references providers, find the matching expected file result to compare 
            for (int i = 0; i < results.UpdateReferenceProvidersResults.Count(); ++i)
            {
                UpdateReferencesServiceResult providerResult = results.UpdateReferenceProvidersResults[i];
                byte[] opId = null;
                string providerName = providerResult.Name;

                if (providerResult.UpdatedReferences != null && providerResult.UpdatedReferences.Length > 0)
                {
                    // Only the first updated reference's provider id is read. The baseline entry
                    // is then chosen by comparing it with the first reference of each baseline
                    // entry.
                    opId = providerResult.UpdatedReferences[0].Reference.OperationProviderId;
                }

                // we should have returned a valid string array so test can go fast, if this fails it might slow down tests
                Assert.IsTrue(providerResult.UpdatedReferences != null);

                // find the corresponding results object
                UpdatedRefResultObject xmlResultObj = null;
                // A provider with no updated references leaves opId null and is looked up by
                // directory and exact provider name. Otherwise the lookup uses directory and
                // provider id.
                if (opId == null)
                {
                    xmlResultObj = FindResultObjByFileName(xmlData, GetRelativePathExceptFontFiles(AdskDirectory.AssemblyDirectory, results.FileName), providerName);
                }
                else
                {
                    xmlResultObj = FindResultObjByFileName(xmlData, GetRelativePathExceptFontFiles(AdskDirectory.AssemblyDirectory, results.FileName), opId);
                }

                Assert.IsNotNull(xmlResultObj, "Source file '{0}' updated references are not in the baseline.", results.FileName);

                // Same loose rule for missing files as in the get-references comparison: any
                // actual exception containing "does not exist" passes when the baseline has that
                // phrase. Other exceptions must be equal, ordinal and case-sensitive.
                if (xmlResultObj.Exception.Contains("does not exist"))
                {
                    Assert.IsTrue(providerResult.Exception.Contains("does not exist"),
                        "{0}: Expecting exception '{1}' but current result is {2}.", xmlResultObj.Directory, xmlResultObj.Exception, providerResult.Exception);
                }
                else
                {
                    Assert.AreEqual<string>(xmlResultObj.Exception, providerResult.Exception,
                        "{0}: Expecting exception '{1}' but current result is {2}.", xmlResultObj.Directory, xmlResultObj.Exception, providerResult.Exception);
                }

                // The updated references are compared with the chosen baseline entry, using its
                // Directory as the root for resolving relative paths.
                compareUpdatedFileRefsArray(providerResult.UpdatedReferences, xmlResultObj.UpdatedFileReferences, xmlResultObj.Directory);
            } // outer for loop

            // we should have returned a valid string array so test can go fast, if this fails it might slow down tests
            Assert.IsTrue(results.UpdatedComposedFileReferences != null);

            // When the baseline had no composed list, the earlier count check already required
            // zero actual composed references, so nothing more is compared.
            if (xmlData.UpdatedComposedRefResultObjs == null)
            {
                return;
            }

            // The composed entry is found by the same assembly-relative source path, ignoring
            // case.
            var xmlComposedResultObj = FindResultComposedObjByFileName(xmlData, GetRelativePathExceptFontFiles(AdskDirectory.AssemblyDirectory, results.FileName));
            Assert.IsNotNull(xmlComposedResultObj, "Source file '{0}' composed references are not in the baseline.", results.FileName);

            // compare composed refs
            compareUpdatedComposedFileRefsArray(results.UpdatedComposedFileReferences, xmlComposedResultObj.UpdatedComposedFileReferences, xmlComposedResultObj.Directory);
        }


        private static UpdatedComposedRefResultObject FindResultComposedObjByFileName(UpdatedRefResultObjectList xmlData, string fileName)
        {
            return Array.Find(xmlData.UpdatedComposedRefResultObjs, x => x.Directory.Equals(fileName, StringComparison.InvariantCultureIgnoreCase));
        }
        private static UpdatedRefResultObject FindResultObjByFileName(UpdatedRefResultObjectList xmlData, string fileName, string providerName)
        {
            return Array.Find(xmlData.UpdatedRefResultObjs, x => checkValue(x, fileName, providerName));
        }

        private static UpdatedRefResultObject FindResultObjByFileName(UpdatedRefResultObjectList xmlData, string fileName, byte[] OperationProviderId)
        {
            return Array.Find(xmlData.UpdatedRefResultObjs, x => checkValue(x, fileName, OperationProviderId));
        }

        /// <summary>
        /// An entry matches when its Directory equals the key ignoring case and the first of its
        /// updated references has exactly the same OperationProviderId bytes. Entries with no
        /// updated references never match by id; providers that updated nothing are looked up by
        /// name in the caller instead.
        /// </summary>
        private static bool checkValue(UpdatedRefResultObject data, string fileName, byte[] operationProviderId)
        {
            return (data.Directory.Equals(fileName, StringComparison.InvariantCultureIgnoreCase) && data.UpdatedFileReferences != null &&
                    data.UpdatedFileReferences.Length > 0 &&
                    data.UpdatedFileReferences[0].FileReferences.OperationProviderId.SequenceEqual(operationProviderId));
        }

        /// <summary>
        /// Directory is compared ignoring case, but ProviderName must match exactly, including
        /// case.
        /// </summary>
        private static bool checkValue(UpdatedRefResultObject data, string fileName, string providerName)
        {
            return (data.Directory.Equals(fileName, StringComparison.InvariantCultureIgnoreCase) && data.ProviderName.Equals(providerName));
        }

        /// <summary>
        /// Applies the same optional checks as the baseline compareFileRef to the Reference inside
        /// an updated entry: StoredPath, RefID unless the path is a .ttf, UpdateSupportType, and
        /// Metadata, each only when the baseline sets it.
        /// </summary>
        private static void compareUpdatedFileRef(ServiceUpdatedFileReference result, UpdatedFileReference expected, string rootDirectory)
        {
            if (rootDirectory.StartsWith(".."))
            {
                rootDirectory = Path.GetFullPath(Path.Combine(AdskDirectory.AssemblyDirectory, rootDirectory));
            }
            // to cover cross platform scenario, if converted to absolute, will compare the absolute path
            if (expected.FileReferences.StoredPath.HasValue)
            {
                var absPath = Helper.GetAbsolutePath(rootDirectory, expected.FileReferences.StoredPath.Value.Name, expected.FileReferences.StoredPath.Value.ConvertToAbsolute ?? true);
                Assert.IsTrue(result.Reference.StoredPath.Equals(absPath, StringComparison.InvariantCultureIgnoreCase) ||
                                result.Reference.StoredPath.Equals(expected.FileReferences.StoredPath.Value.Name),
                                "StoredPath " + result.Reference.StoredPath + " is incorrect for reference with RefId = " + result.Reference.RefId);
            }

            if (expected.FileReferences.RefID != null && !expected.FileReferences.Path.Name.EndsWith(".ttf"))
            {
                Assert.IsTrue(result.Reference.RefId.Equals(expected.FileReferences.RefID, StringComparison.InvariantCultureIgnoreCase),
                    "The returned ref id '" + result.Reference.RefId + "' does not match the expected ref id '" + expected.FileReferences.RefID + "' for the reference '" + result.Reference.StoredPath + "' in file '" + rootDirectory + "'.");
            }

            if (expected.FileReferences.UpdateSupportedType.HasValue)
            {
                Assert.IsTrue(result.Reference.UpdateSupportType == (UpdateSupport)expected.FileReferences.UpdateSupportedType.Value,
                                "UpdateSupportType " + result.Reference.UpdateSupportType + " is incorrect for reference with RefId = " + result.Reference.RefId);
            }

            if (expected.FileReferences.Metadata != null && expected.FileReferences.Metadata.Count > 0)
            {
                Assert.IsFalse(result.Reference.Metadata == null || result.Reference.Metadata.Length == 0);

                var expectedDict = Helper.ConvertKVPairToDict(expected.FileReferences.Metadata);
                Assert.IsTrue(result.Reference.Metadata.Length == expectedDict.Count, "Metadata has different count for reference with RefId = " + result.Reference.RefId);
                for (int i = 0; i < expectedDict.Count; ++i)
                {
                    Assert.IsTrue(expectedDict.ContainsKey(result.Reference.Metadata[i].Key), "Key " + result.Reference.Metadata[i].Key + " does not exist in Metadata with RefId = " + result.Reference.RefId);
                    Assert.IsTrue(expectedDict[result.Reference.Metadata[i].Key].Equals(result.Reference.Metadata[i].Value, StringComparison.InvariantCultureIgnoreCase), "Value " + expectedDict[result.Reference.Metadata[i].Key] + " is different in Metadata with RefId = " + result.Reference.RefId);
                }
            }
        }

        /// <summary>
        /// Pairs updated references with baseline entries by resolved full path alone, ignoring
        /// case, with no provider id in the match. A matched entry is compared and then removed so
        /// it cannot pair again, and an expected entry with no match fails.
        /// </summary>
        private static void compareUpdatedFileRefsArray(ServiceUpdatedFileReference[] result, UpdatedFileReference[] expected, string rootDirectory)
        {
            if (result == null || result.Length == 0)
            {
                Assert.IsTrue(expected == null || expected.Length == 0,
                    String.Format("{1} expects {0} reference(s) but current result doesn't have any.", expected == null ? 0 : expected.Length, rootDirectory));
                // This return should be ok.
                return;
            }

            Assert.IsTrue(result.Length == expected.Length,
               String.Format("{2} expects {0} reference(s) but current result only has {1}.", expected.Length, result.Length, rootDirectory));

            List<ServiceUpdatedFileReference> resultFileRefs = new List<ServiceUpdatedFileReference>(result);
            List<UpdatedFileReference> expectedFileRefs = new List<UpdatedFileReference>(expected);

            // remove any null paths
            resultFileRefs.RemoveAll((o) => { return string.IsNullOrWhiteSpace(o.Reference.FullPath); });
            expectedFileRefs.RemoveAll((o) => { return string.IsNullOrWhiteSpace(o.FileReferences.Path.Name); });

            // make the path absolute
            if (rootDirectory.StartsWith(".."))
            {
                rootDirectory = Path.GetFullPath(Path.Combine(AdskDirectory.AssemblyDirectory, rootDirectory));
            }
            Assert.IsTrue(resultFileRefs.Count == expectedFileRefs.Count,
               String.Format("{2} expects {0} reference(s) but current result only has {1}.", expectedFileRefs.Count, resultFileRefs.Count, rootDirectory));

            foreach (var fileRef in expectedFileRefs)
            {
                var refFullPath = Helper.GetAbsolutePath(rootDirectory, fileRef.FileReferences.Path.Name, fileRef.FileReferences.Path.ConvertToAbsolute ?? true);
                var matchingFileRef = resultFileRefs.Where((o) => { return o.Reference.FullPath.Equals(refFullPath, StringComparison.InvariantCultureIgnoreCase); });
                if (matchingFileRef.Count() == 1)
                {
                    compareUpdatedFileRef(matchingFileRef.FirstOrDefault(), fileRef, rootDirectory);
                    resultFileRefs.Remove(matchingFileRef.FirstOrDefault());
                }
                else if (matchingFileRef.Count() == 0)
                {
                    Assert.Fail("Reference Path: " + fileRef.FileReferences.Path.Name + " was not returned by provider");
                }
            }
        }

        /// <summary>
        /// Same pairing for composed references after an update. A path matched by two or more
        /// actual composed references fails, as the message says, as not combined.
        /// </summary>
        private static void compareUpdatedComposedFileRefsArray(ComposedFileReference[] result, ProviderComposedFileReference[] expected, string rootDirectory)
        {
            if (result == null || result.Length == 0)
            {
                Assert.IsTrue(expected == null || expected.Length == 0,
                    String.Format("{1} expects {0} reference(s) but current result doesn't have any.", expected == null ? 0 : expected.Length, rootDirectory));
                // This return should be ok.
                return;
            }

            Assert.IsTrue(result.Length == expected.Length,
               String.Format("{2} expects {0} reference(s) but current result only has {1}.", expected.Length, result.Length, rootDirectory));

            List<ComposedFileReference> resultFileRefs = new List<ComposedFileReference>(result);
            List<ProviderComposedFileReference> expectedFileRefs = new List<ProviderComposedFileReference>(expected);

            // remove any null paths
            resultFileRefs.RemoveAll((o) => { return string.IsNullOrWhiteSpace(o.FullPath); });
            expectedFileRefs.RemoveAll((o) => { return string.IsNullOrWhiteSpace(o.Path.Name); });

            // make the path absolute
            if (rootDirectory.StartsWith(".."))
            {
                rootDirectory = Path.GetFullPath(Path.Combine(AdskDirectory.AssemblyDirectory, rootDirectory));
            }
            Assert.IsTrue(resultFileRefs.Count == expectedFileRefs.Count,
               String.Format("{2} expects {0} reference(s) but current result only has {1}.", expectedFileRefs.Count, resultFileRefs.Count, rootDirectory));

            foreach (var fileRef in expectedFileRefs)
            {
                var refFullPath = Helper.GetAbsolutePath(rootDirectory, fileRef.Path.Name, fileRef.Path.ConvertToAbsolute ?? true);
                var matchingFileRef = resultFileRefs.Where((o) => { return o.FullPath.Equals(refFullPath, StringComparison.InvariantCultureIgnoreCase); });
                if (matchingFileRef.Count() >= 2)
                {
                    Assert.Fail("There is references with the path: " + refFullPath + " that have not been combined");
                }
                else if (matchingFileRef.Count() == 1)
                {
                    compareComposedFileRef(matchingFileRef.FirstOrDefault(), fileRef, rootDirectory);
                    resultFileRefs.Remove(matchingFileRef.FirstOrDefault());
                }
                else
                {
                    Assert.Fail("Reference Path: " + fileRef.Path.Name + " was not returned by provider");
                }
            }
        }

        /// <summary>
        /// Builds the baseline form of one service reference. Metadata becomes a key/value list,
        /// left null when there is none; the full and stored paths are made relative to the source
        /// file's directory; and update support is cast to the provider-view enum by its numeric
        /// value.
        /// </summary>
        public static ProviderFileReference ConvertServiceContractFileRefToSDKUnitTestFileRef(FileReference fileProp, string fileName)
        {
            List<SerializableKeyValuePair<string, string>> metadata = null;
            if (fileProp.Metadata != null && fileProp.Metadata.Length > 0)
            {
                metadata = ConvertServiceContractMetaDataToListMetaData(fileProp.Metadata, fileName);
            }

            PathObject pathObj = new PathObject(
                        GetRelativePathExceptFontFiles(Path.GetDirectoryName(fileName), fileProp.FullPath),
                        null
                         );

            // A path that is still rooted after conversion is flagged with ConvertToAbsolute
            // false, which the comparison methods pass to Helper.GetAbsolutePath instead of the
            // default true. Relative paths keep null, which is read as true.
            if(Path.IsPathRooted(pathObj.Name))
            {
                pathObj.ConvertToAbsolute = false;
            }

            // The stored path goes through the same conversion and rooted-path flag as the full
            // path, independently, so one can end up relative while the other stays absolute.
            PathObject storedPathObj = new PathObject(
                        GetRelativePathExceptFontFiles(Path.GetDirectoryName(fileName), fileProp.StoredPath),
                        null
                         );

            if (Path.IsPathRooted(storedPathObj.Name))
            {
                storedPathObj.ConvertToAbsolute = false;
            }

            return new ProviderFileReference(fileProp.RefId, pathObj, storedPathObj, fileProp.OperationProviderId, (JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.UpdateSupport)fileProp.UpdateSupportType, metadata);
        }

        /// <summary>
        /// The composed form keeps only the RefId, the relative full path with the same rooted-path
        /// flag, and the composed ID list in its original order.
        /// </summary>
        public static ProviderComposedFileReference ConvertServiceContractCombFileRefToSDKUnitTestCombFileRef(ComposedFileReference fileProp, string fileName)
        {
            PathObject pathObj = new PathObject(
                        GetRelativePathExceptFontFiles(Path.GetDirectoryName(fileName), fileProp.FullPath),
                        null
                         );

            if (Path.IsPathRooted(pathObj.Name))
            {
                pathObj.ConvertToAbsolute = false;
            }
            return new ProviderComposedFileReference(fileProp.RefId, pathObj, fileProp.ComposedRefId);
        }

        /// <summary>
        /// Copies each MetaData pair, in order, into a serializable list. Duplicate keys are kept
        /// as separate entries.
        /// </summary>
        public static List<SerializableKeyValuePair<string, string>> ConvertServiceContractMetaDataToListMetaData(MetaData[] metaData, string fileName)
        {
            var list = new List<SerializableKeyValuePair<string, string>>();
            foreach (var val in metaData)
            {
                list.Add(new SerializableKeyValuePair<string, string>(val.Key, val.Value));
            }

            return list;
        }
        #endregion
    }
}
