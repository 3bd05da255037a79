/*
 * Assertions that check a GetReferencesResults object against a baseline one and fail through
 * MSTest Assert at the first difference. CompareReferences walks each per-file entry of the actual
 * results, finds its baseline entry by file name, then passes the provider results to
 * CompareProviderResults and the file reference arrays to CompareFileRefsArray, which calls
 * CompareFileRef for each matched pair. Entries are paired by name, path or key rather than by
 * position, so the two sides may list them in different orders. No state is shared; each method
 * only reads its arguments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALVIREX.Service.Contracts;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace JALVIREX.SDK.UnitTest
{
	public static class FileReferenceUtils
	{
		public static class WCF
		{
			public static void CompareReferences(GetReferencesResults results, GetReferencesResults expected)
			{
			    // The entry counts must agree first, so the loop below never meets an actual entry
			    // beyond the baseline's size without this assert failing.
			    Assert.IsTrue(expected.GetFileReferencesMap.Count() == results.GetFileReferencesMap.Count(),
			                  $"{System.IO.Path.GetFileName(results.FileName)}: Expecting {expected.GetFileReferencesMap.Count()} Reference Results but current result only has {results.GetFileReferencesMap.Count()}.");

				for (var i = 0; i < results.GetFileReferencesMap.Count(); i++)
				{
					var result = results.GetFileReferencesMap[i].ReferenceResult;
				    // The baseline entry is found by FileName ignoring case; Array.Find returns
				    // null when nothing matches, which the next assert reports.
				    var expectedResult = Array.Find(expected.GetFileReferencesMap, x => x.ReferenceResult.FileName.Equals(result.FileName, StringComparison.InvariantCultureIgnoreCase));
					Assert.IsNotNull(expectedResult, $"Source file '{result.FileName}' is not in the baseline.");
                    Assert.AreEqual(expectedResult.ReferenceResult.Exception, result.Exception, $"{result.FileName}: Expecting exception '{expectedResult.ReferenceResult.Exception}' but current result is '{result.Exception}'.");

				    // A null or empty baseline provider list requires the actual list to be empty;
				    // otherwise the lengths must agree before the entries are compared by name.
				    if (expectedResult.ReferenceResult.FileReferenceProviderResults != null && expectedResult.ReferenceResult.FileReferenceProviderResults.Length > 0)
				    {
				        Assert.IsTrue(result.FileReferenceProviderResults.Length == expectedResult.ReferenceResult.FileReferenceProviderResults.Length, $"{Path.GetFileName(results.FileName)}: Expecting {expectedResult.ReferenceResult.FileReferenceProviderResults.Length} Provider Results but current result only has {result.FileReferenceProviderResults.Length}.");
				        CompareProviderResults(result.FileReferenceProviderResults, expectedResult.ReferenceResult.FileReferenceProviderResults);
				    }
				    else
				    {
				        Assert.IsTrue(result.FileReferenceProviderResults.Length == 0, "Expected Provider Results is null, but actual Provider Results is not empty");
				    }

				    CompareFileRefsArray(result.FileReferences, expectedResult.ReferenceResult.FileReferences);
				}
			}

		    /// <summary>
		    /// The loop runs over the actual length, which the caller has already asserted equals
		    /// the baseline length, so expectedResults[i] stays in range.
		    /// </summary>
		    private static void CompareProviderResults(GetReferencesServiceResult[] providerResults, GetReferencesServiceResult[] expectedResults)
		    {
		        for (var i = 0; i < providerResults.Length; i++)
		        {
		            // The baseline provider at index i is looked up in the actual array by Name,
		            // so providers may appear in any order; the name match is case-sensitive.
		            var expProviderResult = providerResults.FirstOrDefault(pr => pr.Name.Equals(expectedResults[i].Name));

		            Assert.IsNotNull(expProviderResult, $"Compare Provider Results: cannot find provider {expectedResults[i].Name} result");
		            Assert.IsTrue(expectedResults[i].Exception.Equals(expProviderResult.Exception), $"Compare Provider Results: Expected {"Exception"} is {expectedResults[i].Exception} but actual is {expProviderResult.Exception}");

		            var resultProp = expProviderResult.ResultProperties;
		            var expResultProp = expectedResults[i].ResultProperties;
		            // Properties are compared only when the actual result has some; when it has
		            // none, the baseline array must also be null or empty.
		            if (resultProp != null && resultProp.Any())
		            {
		                Assert.IsTrue(resultProp.Length == expResultProp.Length);
		                for (int j = 0; j < expResultProp.Length; j++)
		                {
		                    // Each baseline property is matched to an actual property by Name,
		                    // then IsGlobal and Value must be equal.
		                    var rProp = expProviderResult.ResultProperties.FirstOrDefault(r => r.Name.Equals(expResultProp[j].Name));
		                    Assert.IsNotNull(rProp, $"Compare ResultProperties: cannot find property result with name {expResultProp[j].Name}");
		                    Assert.AreEqual(expResultProp[j].IsGlobal, rProp.IsGlobal, $"Compare ResultProperties: Expected {"IsGlobal"} is {expResultProp[j].IsGlobal} but actual is {rProp.IsGlobal}");
		                    Assert.AreEqual(expResultProp[j].Value, rProp.Value, $"Compare ResultProperties: Expected {"Value"} is {expResultProp[j].Value} but actual is {rProp.Value}");
		                }
		            }
		            else
		            {
		                Assert.IsTrue(expResultProp == null || expResultProp.Length == 0, "Expected ResultProperty is not null, but current result is returning 0 ResultProperty");
		            }
		        }
		    }

			private static void CompareFileRef(FileReference result, FileReference expected)
			{
				// StoredPath is compared exactly and case-sensitively, unlike the file-name match
				// in CompareReferences.
				Assert.IsTrue(result.StoredPath.Equals(expected.StoredPath), "StoredPath " + result.StoredPath + " is incorrect for reference with RefId = " + result.RefId);

				//if this is not a font file then a RefID must be set.
				if (expected.RefId != null && !expected.FullPath.EndsWith(".ttf"))
				{
					Assert.IsTrue(result.RefId.Equals(expected.RefId), "The returned ref id \'" + result.RefId + "\' does not match the expected ref id \'" + expected.RefId + "\' for the reference \'" + result.StoredPath + "\'.");
				}

				Assert.IsTrue(result.UpdateSupportType == expected.UpdateSupportType, $"UpdateSupportType {result.UpdateSupportType} is incorrect for reference with RefId = {result.RefId}");

			    // Metadata is checked only when the baseline has some, so when the baseline has
			    // none the actual reference may carry any metadata.
			    if (expected.Metadata == null || expected.Metadata.Length == 0)
			        return;

			    Assert.IsFalse(result.Metadata == null || result.Metadata.Length == 0);
			    var resultMetadataCount = expected.Metadata.Length;
			    var actualMetadataCount = result.Metadata.Length;
			    Assert.IsTrue(actualMetadataCount == resultMetadataCount, "Metadata has different count for reference with RefId = " + result.RefId);

			    for (var i = 0; i < expected.Metadata.Length; i++)
			    {
			        // Each actual key must exist in the baseline with an equal value; with equal
			        // counts and distinct keys this pairs every entry once, whatever the order.
			        var metaData = expected.Metadata.FirstOrDefault(m => m.Key.Equals(result.Metadata[i].Key));
			        Assert.IsNotNull(metaData, "Key " + result.Metadata[i].Key + " does not exist in Metadata with RefId = " + result.RefId);
			        Assert.IsTrue(metaData.Value.Equals(result.Metadata[i].Value), "Value " + metaData.Value + " is different in Metadata with RefId = " + result.RefId);
			    }
			}

		    private static void CompareFileRefsArray(FileReference[] result, FileReference[] expected)
			{
				// A null actual array is treated like an empty one, and then the baseline must
				// also be null or empty.
				if (result == null || result.Length == 0)
				{
					Assert.IsTrue(expected == null || expected.Length == 0, string.Format("Expects {0} reference(s) but current result doesn't have any.", (expected != null ? expected.Length : 0)));
					return;
				}
				
				Assert.IsTrue(result.Length == expected.Length, string.Format("Expects {0} reference(s) but current result only has {1}.", expected.Length, result.Length));
				// Copies are made so matched entries can be removed without changing the caller's
				// arrays.
				var expectedResults = new List<FileReference>(result);
				var actualExpected = new List<FileReference>(expected);

				// References with a blank FullPath are dropped from both sides and never compared.
				// For example, 3 actual and 3 baseline references with one blank each leave 2 and
				// 2, which the next assert accepts.
				expectedResults.RemoveAll(o => string.IsNullOrWhiteSpace(o.FullPath));
				actualExpected.RemoveAll(o => string.IsNullOrWhiteSpace(o.FullPath));

				Assert.IsTrue(expectedResults.Count == actualExpected.Count, string.Format("Expects {0} reference(s) but current result only has {1}.", actualExpected.Count, expectedResults.Count));

				foreach (var fileRef in actualExpected)
				{
					var ret = expectedResults.Where(o => o.FullPath.Equals(fileRef.FullPath));

					// Two actual references with the same FullPath fail the test even if the
					// baseline also lists that path twice.
					if (ret.Count() >= 2)
					{
						Assert.Fail($"There is 2 references have the same path: {fileRef.FullPath} returned by provider");
                    }
					//If 1 reference with the same path from expected found process
					else if (ret.Count() == 1)
					{
						CompareFileRef(ret.FirstOrDefault(), fileRef);
						// Removing the matched actual reference leaves only unmatched ones for the
						// following baseline entries.
						expectedResults.Remove(ret.FirstOrDefault());
					}
					else
					{
						Assert.Fail("Reference Path: " + fileRef.FullPath + " was not returned by provider");
					}
				}
			}
		}
	}
}
