/*
 * Provides MSTest assertion helpers that check a file-property provider's output against expected
 * test data, in two parallel nested classes: one for the add-in provider-view types and one for
 * the Service.Contracts types. Each entry point first checks counts. It then pairs every item on
 * one side with an item on the other, by Name for provider results or by PropId, PropSetId and
 * PropertyDataType for file properties. Matched pairs go to a per-property comparer that asserts
 * field by field and hands the value to a private type-specific comparison. Any failed assert
 * throws, so the first mismatch ends the test; the only outside state read is the process current
 * directory, used to resolve path values.
 */
using JALVIREX.Common.Utils;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using csp = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using csp2 = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;

namespace JALVIREX.SDK.UnitTest
{
    public static class FilePropertyUtils
    {
        public static class MAF
        {
            /// <summary>
            /// An empty or null expected array skips all checks, even when the provider returned
            /// results. Otherwise the lengths must match, and each actual item must find an
            /// expected item with the same Name and then agree on IsGlobal and Value.
            /// </summary>
            public static void CompareResultProperties(csp.ProviderPropertyResult[] actualResultProperties, DataType.ProviderPropertyResult[] expectedResultProperties)
            {
                if (expectedResultProperties == null || expectedResultProperties.Length == 0)
                {
                    return;
                }
                Assert.IsFalse(actualResultProperties == null || actualResultProperties.Length == 0, "No ProviderPropertyResult is found");
                Assert.IsTrue(expectedResultProperties.Length == actualResultProperties.Length, string.Format("Number of ProviderPropertyResult is {0}, expected {1} properties",
                    actualResultProperties.Length, expectedResultProperties.Length));

                foreach (csp.ProviderPropertyResult ret in actualResultProperties)
                {
                    // The Name match uses case-sensitive string.Equals, while the Value match
                    // below ignores case.
                    DataType.ProviderPropertyResult expP = expectedResultProperties.FirstOrDefault(o => o.Name.Equals(ret.Name));
                    Assert.IsNotNull(expP, string.Format("ProviderPropertyResult {0} is not found", ret.Name));
                    Assert.IsTrue(ret.IsGlobal == expP.IsGlobal);

                    string expectedPropValue = expP.Value;
                    // When the flag is set, the expected value is a relative path. For example,
                    // "Data\a.ipt" becomes "..\..\..\Data\a.ipt" and is resolved by
                    // PathExtension.GetAbsolutePath against the current directory, so the result
                    // depends on where the test runner starts.
                    if (expP.TranslateValueToFullPath.HasValue && expP.TranslateValueToFullPath.Value == true)
                    {
                        expectedPropValue = PathExtension.GetAbsolutePath(Directory.GetCurrentDirectory(), "..\\..\\..\\" + expP.Value, true);
                    }
                    // The comparison is invariant-culture and case-insensitive, so path casing
                    // differences pass.
                    Assert.IsTrue(ret.Value.Equals(expectedPropValue, StringComparison.InvariantCultureIgnoreCase));
                }
            }

            public static void CompareFileProperties(csp2.FileProperty[] actualResult, DataType.FileProperty[] expectedResult)
            {
                // Uses an excluder that never excludes, so every property's Value is compared.
                CompareFileProperties(actualResult, expectedResult, new Predicate<csp2.FileProperty>(a => { return false; }));
            }

            /// <summary>
            /// A null or empty actual array passes only when expected is also null or empty.
            /// Otherwise expectedResult must be non-null, because its Length is read. Both raw and
            /// named counts must match, then each named expected property must find exactly one
            /// actual property with the same identifier key.
            /// </summary>
            public static void CompareFileProperties(csp2.FileProperty[] actualResult, DataType.FileProperty[] expectedResult, Predicate<csp2.FileProperty> excluder)
            {
                if (actualResult == null || actualResult.Length == 0)
                {
                    Assert.IsTrue(expectedResult == null || expectedResult.Length == 0, "Expected value has different number of File properties");
                    return;
                }
                // This compares raw lengths, so nameless entries still count here even though they
                // are dropped before matching.
                Assert.IsTrue(actualResult.Length == expectedResult.Length, "Expected value has different number of File properties");

                // remove all properties without a identifier - we don't do any comparisons with them
                List<csp2.FileProperty> fps = new List<csp2.FileProperty>(actualResult);
                List<DataType.FileProperty> fpsExpected = new List<DataType.FileProperty>(expectedResult);
                // Properties with blank names are removed from both lists, so a nameless expected
                // entry is never checked field by field.
                fps.RemoveAll(o => string.IsNullOrWhiteSpace(o.Name));
                fpsExpected.RemoveAll(o => string.IsNullOrWhiteSpace(o.Name));

                // A second count check after the removal makes the number of named properties
                // agree on both sides as well.
                Assert.IsTrue(fps.Count == fpsExpected.Count, "Expected value has different number of File properties");

                foreach (DataType.FileProperty fileProp in fpsExpected)
                {
                    // The key is "PropId!PropSetId!DataType", matched case-insensitively; for
                    // example PropId "5", PropSetId "abc" and a String type give "5!abc!String".
                    // The query is lazy and is re-run by each Count() and FirstOrDefault() call
                    // below.
                    var items = fps.Where(o => string.Format("{0}!{1}!{2}", o.PropId, o.PropSetId, o.PropertyDataType).Equals(string.Format("{0}!{1}!{2}", fileProp.PropId, fileProp.PropSetId, fileProp.PropertyDataType), StringComparison.InvariantCultureIgnoreCase));
                    // Two or more actual properties sharing the key fail the test, since the
                    // pairing would be ambiguous.
                    if (items.Count() >= 2)
                    {
                        Assert.Fail("There are 2 file properties with same identifier: " + fileProp.Name + " returned by provider");
                    }
                    else if (items.Count() == 1)
                    {
                        CompareFileProperty(items.FirstOrDefault(), fileProp, excluder);
                        // The argument is evaluated before Remove runs, so the matched item is the
                        // one removed. Removing it stops a later expected entry with the same key
                        // from matching it again; that entry then finds nothing and fails as not
                        // returned.
                        fps.Remove(items.FirstOrDefault());
                    }
                    else
                    {
                        Assert.Fail("File property with Identifier: " + fileProp.Name + " was not returned by provider");
                    }
                }
            }

            /// <summary>
            /// Blank expected strings act as wildcards for PropId, PropSetId, Name, DisplayName,
            /// GlobalKey and ProviderId, and a null Tag does the same. Value is skipped when the
            /// expected value is null or the excluder returns true for the actual property.
            /// PropertyDataType, ReadWrite, CanRemove, CanCreateNew, Classification and IsDefined
            /// are always compared. The key match is case-insensitive, but the PropId and PropSetId
            /// checks here use case-sensitive Equals.
            /// </summary>
            public static void CompareFileProperty(csp2.FileProperty actualResult, DataType.FileProperty expectedResult, Predicate<csp2.FileProperty> excluder)
            {
                // The placeholders are field name, expected value and actual value. The asterisks
                // mark where each value starts and ends, so surrounding whitespace shows in the
                // failure message.
                string errTemplate = "{0} is NOT the same\n Expected *{1}*\n Actual *{2}* ";
                Assert.IsTrue(string.IsNullOrWhiteSpace(expectedResult.PropId) || expectedResult.PropId.Equals(actualResult.PropId), string.Format(errTemplate, "PropId", expectedResult.PropId, actualResult.PropId));
                Assert.IsTrue(string.IsNullOrWhiteSpace(expectedResult.PropSetId) || expectedResult.PropSetId.Equals(actualResult.PropSetId), string.Format(errTemplate, "PropSetId", expectedResult.PropSetId, actualResult.PropSetId));

                // compare the value of the actual returned property using the excluder (some values from a writer property may not be comparable)
                if (!excluder(actualResult))
                {
                    // CompareFilePropertyValue is only reached when the expected Value is
                    // non-null.
                    Assert.IsTrue((expectedResult.Value == null) || CompareFilePropertyValue(actualResult, expectedResult), string.Format(errTemplate, "Value", expectedResult.Value, actualResult.Value));
                }

                Assert.IsTrue(string.IsNullOrWhiteSpace(expectedResult.Name) || expectedResult.Name.Equals(actualResult.Name), string.Format(errTemplate, "Name", expectedResult.Name, actualResult.Name));
                Assert.IsTrue(string.IsNullOrWhiteSpace(expectedResult.DisplayName) || expectedResult.DisplayName.Equals(actualResult.DisplayName), string.Format(errTemplate, "DisplayName", expectedResult.DisplayName, actualResult.DisplayName));

                Assert.IsTrue(expectedResult.PropertyDataType.Equals(actualResult.PropertyDataType), string.Format(errTemplate, "PropertyDataType", expectedResult.PropertyDataType, actualResult.PropertyDataType));
                Assert.IsTrue(expectedResult.ReadWrite.Equals(actualResult.ReadWrite), string.Format(errTemplate, "ReadWrite", expectedResult.ReadWrite, actualResult.ReadWrite));
                Assert.IsTrue(expectedResult.CanRemove.Equals(actualResult.CanRemove), string.Format(errTemplate, "CanRemove", expectedResult.CanRemove, actualResult.CanRemove));
                Assert.IsTrue(expectedResult.CanCreateNew.Equals(actualResult.CanCreateNew), string.Format(errTemplate, "CanCreateNew", expectedResult.CanCreateNew, actualResult.CanCreateNew));
                Assert.IsTrue(expectedResult.Classification.Equals(actualResult.Classification), string.Format(errTemplate, "Classification", expectedResult.Classification, actualResult.Classification));

                Assert.IsTrue(string.IsNullOrWhiteSpace(expectedResult.GlobalKey) || expectedResult.GlobalKey.Equals(actualResult.GlobalKey), string.Format(errTemplate, "GlobalKey", expectedResult.GlobalKey, actualResult.GlobalKey));
                Assert.IsTrue(string.IsNullOrWhiteSpace(expectedResult.ProviderId) || expectedResult.ProviderId.Equals(actualResult.ProviderId), string.Format(errTemplate, "ProviderId", expectedResult.ProviderId, actualResult.ProviderId));
                Assert.IsTrue(expectedResult.Tag == null || expectedResult.Tag.Equals(actualResult.Tag), string.Format(errTemplate, "Tag", expectedResult.Tag, actualResult.Tag));

                Assert.IsTrue(expectedResult.IsDefined.Equals(actualResult.IsDefined), string.Format(errTemplate, "IsDefined", expectedResult.IsDefined, actualResult.IsDefined));
            }

            /// <summary>
            /// Returns true only when both sides declare the same data type and the type-specific
            /// comparison succeeds. A data type without a case, or a type mismatch, returns false.
            /// </summary>
            private static bool CompareFilePropertyValue(csp2.FileProperty actualResult, DataType.FileProperty expectedResult)
            {
                if (actualResult.PropertyDataType == expectedResult.PropertyDataType)
                {
                    switch (actualResult.PropertyDataType)
                    {
                        case csp2.DataTypeEnum.Bool:
                        case csp2.DataTypeEnum.DateTime:
                            // Uses object.Equals on the actual value, so the boxed types must
                            // match as well as the values; a bool compared with the string "True"
                            // is false. A null actual value throws.
                            return actualResult.Value.Equals(expectedResult.Value);
                        case csp2.DataTypeEnum.String:
                            string strActualVal = actualResult.Value as string;
                            string strExpectVal = expectedResult.Value as string;
                            // The comparison uses the current culture with IgnoreSymbols, so
                            // punctuation and whitespace are ignored; "Part-01" equals "Part01".
                            // Two nulls compare equal, and results can vary with the machine's
                            // culture.
                            return string.Compare(strActualVal, strExpectVal,
                                System.Globalization.CultureInfo.CurrentCulture, System.Globalization.CompareOptions.IgnoreSymbols) == 0;
                        case csp2.DataTypeEnum.Numeric:
                            // Attribute flags are stored under the Numeric type. The expected value
                            // must be of the same enum type, or the cast throws.
                            if (actualResult.Value is System.IO.FileAttributes)
                            {
                                System.IO.FileAttributes actualVale = (FileAttributes)actualResult.Value;
                                System.IO.FileAttributes expectedValue = (FileAttributes)expectedResult.Value;
                                // Enum CompareTo compares the underlying flag values, so the same
                                // set of flags in any combination order is equal.
                                return actualVale.CompareTo(expectedValue) == 0;
                            }
                            else
                            {
                                // single comparaison might fail due to some precission lost when comparing
                                float actualVale = Convert.ToSingle(actualResult.Value);
                                // Convert.ToSingle accepts any convertible type, so an int 3 and a
                                // double 3.0 both become 3f and compare equal. A string value is
                                // parsed with the current culture.
                                float expectedValue = Convert.ToSingle(expectedResult.Value);
                                return actualVale == expectedValue;
                            }
                        case csp2.DataTypeEnum.Image:
                            // Image values are compared byte by byte, so both values must be byte
                            // arrays.
                            return ((byte[])actualResult.Value).SequenceEqual((byte[])expectedResult.Value);
                    }
                }
                return false;
            }

            /// <summary>
            /// This overload walks the actual items and looks each one up among the expected items
            /// by PropSetId, PropId and PropertyDataType. When the actual array has items,
            /// expectedResult.UpdatedFileProperties must be non-null, because its Length is read.
            /// When it is null or empty, expected must also be null. The excluder is passed through
            /// to the per-property comparison.
            /// </summary>
            public static void CompareUpdatedFilePropResults(csp2.UpdatedFileProperty[] actualResult, DataType.UpdatedFilePropResultObject expectedResult, Predicate<csp2.FileProperty> excluder)
            {
                if (actualResult != null && actualResult.Any())
                {
                    string errTemplate = "{0} is NOT the same\n Expected *{1}*\n Actual *{2}* ";
                    Assert.IsTrue((expectedResult.UpdatedFileProperties.Length) == actualResult.Length, string.Format(errTemplate,
                         "Number of UpdatedFileProperties", expectedResult.UpdatedFileProperties.Length, actualResult.Length));

                    // the result can have properties in different order, we need to use expected results and perform search against action results
                    for (int i = 0; i < actualResult.Length; i++)
                    {
                        csp2.UpdatedFileProperty currentUpdFileProp = actualResult[i];
                        // There is no separate assert for a missing match. When nothing matches,
                        // expUpdFileProp is null and the Description comparison below throws
                        // instead.
                        DataType.UpdatedFileProperty expUpdFileProp = expectedResult.UpdatedFileProperties.FirstOrDefault(
                            item =>
                            {
                                // The string ids use == (ordinal, case-sensitive), unlike the
                                // case-insensitive key used by CompareFileProperties.
                                return item.FileProp.PropSetId == currentUpdFileProp.Property.PropSetId
                                       && item.FileProp.PropId == currentUpdFileProp.Property.PropId
                                       && item.FileProp.PropertyDataType == currentUpdFileProp.Property.PropertyDataType;
                            });

                        // The invariant culture with IgnoreSymbols makes punctuation and
                        // whitespace differences in the message irrelevant.
                        Assert.AreEqual(0, string.Compare(expUpdFileProp.Description, currentUpdFileProp.Description,
                            CultureInfo.InvariantCulture, CompareOptions.IgnoreSymbols), string.Format(errTemplate,
                            "Description", expUpdFileProp.Description, currentUpdFileProp.Description));

                        // With no actual exception, the expected exception must be null too. An
                        // empty expected string would still fail here.
                        if (currentUpdFileProp.Exception == null)
                        {
                            Assert.IsNull(expUpdFileProp.Exception, string.Format("Expected Exception is not null, but current result is not returning any Exception"));
                        }
                        else
                        {
                            // The actual exception is reduced to its ToString() text, so the
                            // expected string must hold that same text, ignoring symbols and
                            // whitespace.
                            Assert.AreEqual(0, string.Compare(expUpdFileProp.Exception, currentUpdFileProp.Exception.ToString(),
                                CultureInfo.InvariantCulture, CompareOptions.IgnoreSymbols), string.Format(errTemplate,
                                "Exception", expUpdFileProp.Exception, currentUpdFileProp.Exception));
                        }

                        // Statuses are compared as integers because the two sides use different
                        // enum types, which align by numeric value.
                        int expectedStatus = (int)expUpdFileProp.Status;
                        Assert.IsTrue(expectedStatus.Equals((int)currentUpdFileProp.Status), string.Format(errTemplate, "Status", expUpdFileProp.Status, currentUpdFileProp.Status));

                        // An update whose Description contains "read-only" (case-sensitive) skips
                        // the property comparison, since no changed property is checked then. A
                        // null Description throws.
                        if (!currentUpdFileProp.Description.Contains("read-only"))
                        {
                            CompareFileProperty(currentUpdFileProp.Property, expUpdFileProp.FileProp, excluder);
                        }
                    }
                }
                else
                {
                    Assert.IsNull(expectedResult.UpdatedFileProperties, string.Format("Expected UpdatedFileProperties is not null, but current result is returning 0 UpdatedFileProperty"));
                }
            }
            /// <summary>
            /// Builds expected-data objects from provider-view results, keeping the same order and
            /// length, so a captured run can serve as a baseline. A null input array throws on
            /// Length.
            /// </summary>
            public static DataType.UpdatedFileProperty[] ConvertProvVwsUpdFilePropToSDKUnitTestUpdFileProp(csp2.UpdatedFileProperty[] updatedFileProps)
            {
                DataType.UpdatedFileProperty[] updFilePropsTemp = new DataType.UpdatedFileProperty[updatedFileProps.Length];

                for (int i = 0; i < updatedFileProps.Length; i++)
                {
                    string exc = null;
                    if (updatedFileProps[i].Exception != null)
                    {
                        // The exception is flattened to its ToString() text to match the string
                        // form that CompareUpdatedFilePropResults later compares against.
                        exc = updatedFileProps[i].Exception.ToString();
                    }

                    // Status is cast by numeric value into Service.Contracts.OperationStatus.
                    updFilePropsTemp[i] = new DataType.UpdatedFileProperty((Service.Contracts.OperationStatus)updatedFileProps[i].Status, updatedFileProps[i].Description, exc,
                        ConvertProvVwsFilePropToSDKUnitTestFileProp(updatedFileProps[i].Property));

                }
                return updFilePropsTemp;
            }

            /// <summary>
            /// Copies every field the comparers read into the expected-data constructor, including
            /// Value as the same object reference.
            /// </summary>
            public static DataType.FileProperty ConvertProvVwsFilePropToSDKUnitTestFileProp(csp2.FileProperty fileProp)
            {
                DataType.FileProperty expFileProp = new DataType.FileProperty(fileProp.PropId, fileProp.PropSetId, fileProp.PropertyDataType,
                       fileProp.Value, fileProp.Name, fileProp.DisplayName, fileProp.ReadWrite, fileProp.CanRemove, fileProp.CanCreateNew,
                       fileProp.Classification, fileProp.GlobalKey, fileProp.Tag, fileProp.ProviderId, fileProp.IsDefined);

                return expFileProp;
            }
        }

        /// <summary>
        /// Performs the same checks against the Service.Contracts types. Here enum fields are
        /// compared by their ToString() names instead of by Equals, and the updated-property check
        /// is driven from the expected list.
        /// </summary>
        public static class WCF
        {
            public static void CompareResultProperties(Service.Contracts.ProviderPropertyResult[] actualResultProperties, DataType.ProviderPropertyResult[] expectedResultProperties)
            {
                if (expectedResultProperties == null || expectedResultProperties.Length == 0)
                {
                    return;
                }
                // An empty or null expected array has already returned above. Past this point, the
                // actual array must be non-empty and of equal length.
                Assert.IsTrue(actualResultProperties != null && actualResultProperties.Length != 0, "No ProviderPropertyResult found in actual result properties list");
                Assert.AreEqual(expectedResultProperties.Length, actualResultProperties.Length, "ProviderPropertyResult.Length");
                foreach (Service.Contracts.ProviderPropertyResult resultItem in actualResultProperties)
                {
                    DataType.ProviderPropertyResult expP = expectedResultProperties.FirstOrDefault(o => o.Name.Equals(resultItem.Name));
                    Assert.IsNotNull(expP, string.Format("ProviderPropertyResult {0} is not found in expected result properties list", resultItem.Name));

                    Assert.AreEqual(expP.IsGlobal, resultItem.IsGlobal, "IsGlobal");
                    string expectedPropValue = expP.Value;
                    if (expP.TranslateValueToFullPath.HasValue && expP.TranslateValueToFullPath.Value == true)
                    {
                        // The prefix climbs three directories, as in the MAF version, so the same
                        // relative expected values resolve the same way.
                        expectedPropValue = PathExtension.GetAbsolutePath(Directory.GetCurrentDirectory(), "..\\..\\..\\" + expP.Value, true);
                    }
                    Assert.IsTrue(resultItem.Value.Equals(expectedPropValue, StringComparison.InvariantCultureIgnoreCase));
                }
            }

            /// <summary>
            /// baselinePath is only used in the failure message, to show which baseline file
            /// mismatched. A null excluder is handed on to CompareFileProperty, which treats it as
            /// never excluding.
            /// </summary>
            public static void CompareFileProperties(string baselinePath, Service.Contracts.FileProperty[] actualResult, DataType.FileProperty[] expectedResult, Predicate<Service.Contracts.FileProperty> excluder = null)
            {
                string msg = "Expected value has different number of File properties (" + baselinePath + ")";

                if (actualResult == null || actualResult.Length == 0)
                {
                    Assert.IsTrue(expectedResult == null || expectedResult.Length == 0, msg);
                    return;
                }
                // Both counts are cast to double, and the AreEqual call still compares the
                // whole-number lengths exactly.
                Assert.AreEqual((double)expectedResult.Length, (double)actualResult.Length, msg);

                // remove all properties without a identifier - we don't do any comparisons with them
                List<Service.Contracts.FileProperty> fps = new List<Service.Contracts.FileProperty>(actualResult);
                List<DataType.FileProperty> fpsExpected = new List<DataType.FileProperty>(expectedResult);
                fps.RemoveAll(o => String.IsNullOrWhiteSpace(o.Name));
                fpsExpected.RemoveAll(o => String.IsNullOrWhiteSpace(o.Name));

                Assert.AreEqual(fps.Count, fpsExpected.Count, msg);

                foreach (DataType.FileProperty expectedFileProp in fpsExpected)
                {
                    // Uses the same case-insensitive "PropId!PropSetId!DataType" key and lazy
                    // re-evaluation as the MAF version.
                    var items = fps.Where(o => string.Format("{0}!{1}!{2}", o.PropId, o.PropSetId, o.PropertyDataType).Equals(string.Format("{0}!{1}!{2}", expectedFileProp.PropId, expectedFileProp.PropSetId, expectedFileProp.PropertyDataType), StringComparison.InvariantCultureIgnoreCase));
                    if (items.Count() >= 2)
                    {
                        Assert.Fail("There are 2 file properties with same identifier: '" + expectedFileProp.Name + "' returned by provider");
                    }
                    else if (items.Count() == 1)
                    {
                        CompareFileProperty(items.FirstOrDefault(), expectedFileProp, excluder);
                        // Removing the matched item keeps one actual property from satisfying two
                        // expected entries.
                        fps.Remove(items.FirstOrDefault());
                    }
                    else
                    {
                        Assert.Fail("File property with identifier: '" + expectedFileProp.Name + "' was not returned by provider");
                    }
                }


            }

            /// <summary>
            /// Follows the same wildcard rules as the MAF comparer. A null excluder is replaced
            /// with one that never excludes.
            /// </summary>
            public static void CompareFileProperty(Service.Contracts.FileProperty actualResult, DataType.FileProperty expectedResult, Predicate<Service.Contracts.FileProperty> excluder = null)
            {
                Predicate<Service.Contracts.FileProperty> fx;
                if (excluder == null)
                {
                    fx = new Predicate<Service.Contracts.FileProperty>(x => { return false; });
                }
                else
                {
                    fx = excluder;
                }

                string msg = "{0} is NOT the same\n Expected *{1}*\n Actual *{2}* ";
                Assert.IsTrue(string.IsNullOrWhiteSpace(expectedResult.PropId) || expectedResult.PropId.Equals(actualResult.PropId), string.Format(msg, "PropId", expectedResult.PropId, actualResult.PropId));
                Assert.IsTrue(string.IsNullOrWhiteSpace(expectedResult.PropSetId) || expectedResult.PropSetId.Equals(actualResult.PropSetId), string.Format(msg, "PropSetId", expectedResult.PropSetId, actualResult.PropSetId));

                // verify the value
                if (!fx(actualResult))
                {
                    // The failure message adds the expected DisplayName so the failing property
                    // can be located.
                    Assert.IsTrue((expectedResult.Value == null) || CompareFilePropertyValue(actualResult, expectedResult),
                        string.Format("Value is NOT the same\n Expected *{0}*\n Actual *{1}*\n on prop {2}", expectedResult.Value, actualResult.Value, expectedResult.DisplayName));
                }

                Assert.IsTrue(string.IsNullOrWhiteSpace(expectedResult.Name) || expectedResult.Name.Equals(actualResult.Name), string.Format(msg, "Name", expectedResult.Name, actualResult.Name));
                Assert.IsTrue(string.IsNullOrWhiteSpace(expectedResult.DisplayName) || expectedResult.DisplayName.Equals(actualResult.DisplayName), string.Format(msg, "DisplayName", expectedResult.DisplayName, actualResult.DisplayName));

                // Enums are compared by ToString() name, so two different enum types agree when
                // their member names match, whatever their numeric values.
                Assert.IsTrue(expectedResult.PropertyDataType.ToString().Equals(actualResult.PropertyDataType.ToString()), string.Format(msg, "PropertyDataType", expectedResult.PropertyDataType, actualResult.PropertyDataType));
                Assert.IsTrue(expectedResult.ReadWrite.ToString().Equals(actualResult.ReadWrite.ToString()), string.Format(msg, "ReadWrite", expectedResult.ReadWrite, actualResult.ReadWrite));
                Assert.IsTrue(expectedResult.CanRemove.Equals(actualResult.CanRemove), string.Format(msg, "CanRemove", expectedResult.CanRemove, actualResult.CanRemove));
                Assert.IsTrue(expectedResult.CanCreateNew.Equals(actualResult.CanCreateNew), string.Format(msg, "CanCreateNew", expectedResult.CanCreateNew, actualResult.CanCreateNew));
                Assert.IsTrue(expectedResult.Classification.ToString().Equals(actualResult.Classification.ToString()), string.Format(msg, "Classification", expectedResult.Classification, actualResult.Classification));

                Assert.IsTrue(string.IsNullOrWhiteSpace(expectedResult.GlobalKey) || expectedResult.GlobalKey.Equals(actualResult.GlobalKey), string.Format(msg, "GlobalKey", expectedResult.GlobalKey, actualResult.GlobalKey));
                Assert.IsTrue(string.IsNullOrWhiteSpace(expectedResult.ProviderId) || expectedResult.ProviderId.Equals(actualResult.ProviderId), string.Format(msg, "ProviderId", expectedResult.ProviderId, actualResult.ProviderId));
                Assert.IsTrue(expectedResult.Tag == null || expectedResult.Tag.Equals(actualResult.Tag), string.Format(msg, "Tag", expectedResult.Tag, actualResult.Tag));

                Assert.IsTrue(expectedResult.IsDefined.Equals(actualResult.IsDefined), string.Format(msg, "IsDefined", expectedResult.IsDefined, actualResult.IsDefined));
            }

            private static bool CompareFilePropertyValue(Service.Contracts.FileProperty actualResult, DataType.FileProperty expectedResult)
            {
                // Data types are checked by name first. The switch then dispatches on the actual
                // side's type.
                if (actualResult.PropertyDataType.ToString().Equals(expectedResult.PropertyDataType.ToString()))
                {
                    switch (actualResult.PropertyDataType)
                    {
                        case Service.Contracts.DataTypeEnum.Bool:
                        case Service.Contracts.DataTypeEnum.DateTime:
                            // Uses object.Equals on the actual value, as in the MAF version, so
                            // boxed types must match and a null actual value throws.
                            return actualResult.Value.Equals(expectedResult.Value);
                        case Service.Contracts.DataTypeEnum.String:
                            string strActualVal = actualResult.Value as string;
                            string strExpectVal = expectedResult.Value as string;
                            return string.Compare(strActualVal, strExpectVal,
                                System.Globalization.CultureInfo.CurrentCulture, System.Globalization.CompareOptions.IgnoreSymbols) == 0;
                        case Service.Contracts.DataTypeEnum.Numeric:
                            if (actualResult.Value is System.IO.FileAttributes)
                            {
                                System.IO.FileAttributes actualVale = (FileAttributes)actualResult.Value;
                                System.IO.FileAttributes expectedValue = (FileAttributes)expectedResult.Value;
                                // Compares flag values through enum CompareTo.
                                return actualVale.CompareTo(expectedValue) == 0;
                            }
                            else
                            {
                                // single comparaison might fail due to some precission lost when comparing
                                float actualVale = Convert.ToSingle(actualResult.Value);
                                // Uses the same float conversion as the MAF version; values that
                                // only differ beyond single precision compare equal.
                                float expectedValue = Convert.ToSingle(expectedResult.Value);
                                return actualVale == expectedValue;
                            }
                        case Service.Contracts.DataTypeEnum.Image:
                            // Image values must be byte arrays on both sides and are compared
                            // element by element. A null actual value throws.
                            return ((byte[])actualResult.Value).SequenceEqual((byte[])expectedResult.Value);
                    }
                }
                return false;
            }

            /// <summary>
            /// This version walks the expected list and asserts that each entry has a matching
            /// actual item, keyed by PropSetId and PropId through string.Equals and by data type
            /// through integer values. No excluder is used, so every non-read-only value is
            /// compared in full. When the actual array is null or empty, expected must be null.
            /// </summary>
            public static void CompareUpdatedFilePropResults(Service.Contracts.UpdatedFileProperty[] actualResult, DataType.UpdatedFilePropResultObject expectedResult)
            {
                if (actualResult != null && actualResult.Any())
                {
                    string msg = "{0} is NOT the same\n Expected *{1}*\n Actual *{2}* ";
                    Assert.AreEqual(expectedResult.UpdatedFileProperties.Length, actualResult.Length, "UpdatedFileProperties.Length");
                    foreach (DataType.UpdatedFileProperty expUpdFileProp in expectedResult.UpdatedFileProperties)
                    {
                        // A null PropSetId or PropId on an actual item throws inside this lookup.
                        Service.Contracts.UpdatedFileProperty currentUpdFileProp = actualResult.FirstOrDefault(x =>
                       {
                           return x.FileProperty.PropSetId.Equals(expUpdFileProp.FileProp.PropSetId)
                                  && x.FileProperty.PropId.Equals(expUpdFileProp.FileProp.PropId)
                                  && (int)x.FileProperty.PropertyDataType == (int)expUpdFileProp.FileProp.PropertyDataType;
                       });
                        Assert.IsNotNull(currentUpdFileProp, "Cannot find expected result property in the actual result");
                        Assert.AreEqual(0, string.Compare(expUpdFileProp.Description, currentUpdFileProp.Description, CultureInfo.InvariantCulture, CompareOptions.IgnoreSymbols),
                            string.Format(msg, "Description", expUpdFileProp.Description, currentUpdFileProp.Description));
                        // Any blank string counts as "no exception" on both sides here, unlike the
                        // MAF version, which checks only for null.
                        if (string.IsNullOrWhiteSpace(currentUpdFileProp.Exception))
                        {
                            Assert.IsTrue(string.IsNullOrWhiteSpace(expUpdFileProp.Exception), string.Format("Expected Exception is not null, but current result is not returning any Exception"));
                        }
                        else
                        {
                            string strActualVal, strExpectVal;
                            // transform null into empty strings
                            strActualVal = string.IsNullOrWhiteSpace(expUpdFileProp.Exception) ? string.Empty : expUpdFileProp.Exception;
                            strExpectVal = string.IsNullOrWhiteSpace(currentUpdFileProp.Exception) ? string.Empty : currentUpdFileProp.Exception;
                            Assert.AreEqual(0, string.Compare(strActualVal, strExpectVal, CultureInfo.InvariantCulture, CompareOptions.IgnoreSymbols), string.Format(msg, "Exception", expUpdFileProp.Exception, currentUpdFileProp.Exception));
                        }

                        // Status is compared by enum name, because the two sides use different
                        // enum types.
                        string expectedStatus = expUpdFileProp.Status.ToString();
                        Assert.IsTrue(expectedStatus.Equals(currentUpdFileProp.Status.ToString()), string.Format(msg, "Status", expUpdFileProp.Status, currentUpdFileProp.Status));

                        // Updates whose Description contains "read-only" skip the property
                        // comparison. A null Description throws.
                        if (!currentUpdFileProp.Description.Contains("read-only"))
                        {
                            CompareFileProperty(currentUpdFileProp.FileProperty, expUpdFileProp.FileProp);
                        }
                    }
                }
                else
                {
                    Assert.IsNull(expectedResult.UpdatedFileProperties, string.Format("Expected UpdatedFileProperties is not null, but current result is returning 0 UpdatedFileProperty"));
                }
            }
        }
    }
}
