using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.SDK.UnitTest.DataType;
using JALVIREX.SDK.UnitTest.Utils;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using FileReference = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.FileReference;
using FileReferenceIn = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.FileReferenceIn;
using UpdatedFileReference = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References.UpdatedFileReference;
using ProviderPropertyResult = JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ProviderPropertyResult;

namespace JALVIREX.SDK.UnitTest.ProviderTests
{
   /// <summary>
   /// Test harness for one file-operation provider type. T needs a public parameterless constructor
   /// so the template can create its own instance, and every test method here runs against that
   /// single instance.
   /// </summary>
   public class ProviderFileReferenceServiceTestTemplate<T> where T : class, IFileOperationProvider, new()
   {
      #region Private Variables

      /// <summary>
      /// Created once per template object, so properties set through SetProperties stay on this
      /// instance for every later Get or Update call.
      /// </summary>
      private readonly T _prov = new T();

      #endregion

      #region Event Handlers

      /// <summary>
      /// Will be handled when IFileReferenceService.UpdateReferences is called. 
      /// Event will be called just before UpdateReferences is called
      /// </summary>
      public event EventHandler<UpdateReferenceEventArgs> UpdateReferencePreValidationEvent;

      /// <summary>
      /// Will be handled when IFileReferenceService.UpdateReferences is called. 
      /// Event will be called just after UpdateReferences is completed.
      /// </summary>
      public event EventHandler<UpdateReferenceEventArgs> UpdateReferencePostValidationEvent;
      #endregion


      /// <summary>
      /// Forwards to the provider's reference service. Because the provider instance is shared,
      /// these settings stay in effect for all later calls on this template.
      /// </summary>
      public void SetProperties(ProviderProperty[] properties, List<string> values)
      {
         _prov.FileReferenceService.SetProperties(properties, values);
      }

      /// <summary>
      /// Tests GetReferences of an implementation of IFileReferenceService provider,
      /// supplemented with FileToUse and a Properties dictionary
      /// </summary>
      public void GetReferencesTest(string       fileToUse, 
                                    IDictionary<string, string> props,
                                    out FileReference[]             fileRefs, 
                                    out Exception                   ex,
                                    out ProviderPropertyResult[] resultProperty)
      {
         var sourceFile = new SourceFile(fileToUse);
         // The CRC32 is taken before GetReferences so the check after it can prove that reading
         // references left the file bytes unchanged.
         var checkSumBefore = Autodesk.Common.Algorithms.Checksum.CalculateCrc32(fileToUse);
         GetReferencesResult res = _prov.FileReferenceService.GetReferences(sourceFile, props);

         // Option to enhance to compare with data from source File
         Assert.AreEqual(checkSumBefore, Autodesk.Common.Algorithms.Checksum.CalculateCrc32(fileToUse),
                              "File is changed after get file properties for file " + fileToUse);

         // The provider returns errors inside the result object instead of throwing. Each caller
         // decides what an exception means, so these values are passed out without being checked
         // here.
         ex            = res.Exception;
         fileRefs      = res.References;
         resultProperty = res.ResultProperties;
      }

      /// <summary>
      /// Tests GetReferences of an implementation of IFileReferenceService provider,
      /// supplemented only with FileToUse. This test uses GetReferencesTest(string fileToUse, IDictionary<string,string> props, FileReference[] fileRefs, Exception ex) test
      /// for its behavior and separately count number of results 
      /// </summary>
      public void GetReferencesTest(string fileToUse, int expectedNoRef, out Exception ex)
      {
         FileReference[] refs;
         // A null properties dictionary is passed, so the provider has to handle a call that
         // carries no properties.
         GetReferencesTest(fileToUse, null, out refs, out ex, out ProviderPropertyResult[] resultProperty);

         // A null array is accepted only when zero references are expected. If refs is null and
         // expectedNoRef is not zero, refs.Length throws instead of the assert failing.
         Assert.IsTrue((refs == null && expectedNoRef == 0) || (refs.Length == expectedNoRef));
      }

      /// <summary>
      /// Tests GetReferences of an implementation of IFileReferenceService provider.
      /// Only FileToUse, Expected GetReferences parameter, Expected exceptions is required
      /// </summary>
      public void GetReferencesTest(string xmlFile)
      {
         var fileModel = Helper.ReadXml<GetRefObject>(xmlFile);
         // The Directory value in the XML is resolved against the XML file's own folder, so test
         // cases keep working wherever the test run starts from.
         fileModel.Directory = Helper.GetAbsolutePath(Path.GetFullPath(xmlFile), fileModel.Directory, true);
         Assert.IsTrue(File.Exists(fileModel.Directory), String.Format("File {0} does not exist", fileModel.Directory));

         GetReferencesTest(fileModel.Directory, Helper.ConvertKVPairToDict(fileModel.Props), out FileReference[] refs, out Exception ex, out ProviderPropertyResult[] resultProperty);

         // A null ExpectedEx means no exception is expected here. When it is set, the full type
         // name has to match, ignoring case, for example "System.IO.IOException".
         Assert.IsTrue((fileModel.ExpectedEx == null && ex == null) || (ex != null && ex.GetType().ToString().Equals(fileModel.ExpectedEx, StringComparison.InvariantCultureIgnoreCase)),
                              "Expected exception is different from result");

         // References are compared only when no exception came back, but result properties are
         // compared in both cases.
         if (ex == null)
         {
            CompareFileRefsArray(refs, fileModel.Refs, fileModel.Directory);
         }
         FilePropertyUtils.MAF.CompareResultProperties(resultProperty, fileModel.ResultProperties);
      }

      /// <summary>
      /// Tests each listed unsupported file extension.
      /// Testing only for exception message
      /// </summary>
      public void GetReferences_fuzzingTest(string[] supportedExtensions, string testFilePath, string testFileName, string exceptionMsg)
      {
         foreach (var ext in supportedExtensions)
         {
            // Zero references are expected for each extension, and the returned exception must not
            // be null, because its Message is read on the next line.
            GetReferencesTest(testFilePath + testFileName + ext, 0, out Exception ex);

            Assert.IsTrue(ex.Message.Contains(exceptionMsg),
                               String.Format("Fuzzing Test failed for the extension {0}", ext));
         }
      }

      /// <summary>
      /// Tests UpdateReferences of an implementation of IFileReferenceService provider,
      /// supplemented with FileToUse, References parameters and a Properties dictionary
      /// </summary>
      public void UpdateReferencesTest(string                          fileToUse,
                                       FileReferenceIn[]               references,
                                       IDictionary<string, string>     properties,
                                       out UpdatedFileReference[]      updateRefs,
                                       out ProviderPropertyResult[]    resultProps,
                                       out Exception                   ex)
      {
         // Pre and post handlers let a test set up or inspect the file on disk around the update.
         // Both run on the calling thread and receive the same path.
         if (UpdateReferencePreValidationEvent != null)
            UpdateReferencePreValidationEvent.Invoke(this, new UpdateReferenceEventArgs(fileToUse));

         var sourceFile = new SourceFile(fileToUse);
         UpdateReferencesResult res = _prov.FileReferenceService.UpdateReferences(sourceFile, references, properties);

         ex          = res.Exception;
         updateRefs  = res.UpdatedReferences;
         resultProps = res.ResultProperties;

         if (UpdateReferencePostValidationEvent != null)
            UpdateReferencePostValidationEvent.Invoke(this, new UpdateReferenceEventArgs(fileToUse));
      }

      /// <summary>
      /// Tests UpdateReferences of an implementation of IFileReferenceService provider.
      /// Only FileToUse, Expected UpdateReferences parameter, Expected exceptions is required
      /// </summary>
      public void UpdateReferencesTest(string xmlInputFile, string xmlExpectedFile)
      {
         var inputFile = Helper.ReadXml<UpdateRefObject>(xmlInputFile);
         inputFile.Directory = Helper.GetAbsolutePath(Path.GetFullPath(xmlInputFile), inputFile.Directory, true);

         Assert.IsTrue(File.Exists(inputFile.Directory), String.Format("File {0} does not exist", inputFile.Directory));
         // From here on, Directory holds the path returned by BackupFile. The update, the
         // read-only clearing and the later checks all use that returned path.
         inputFile.Directory = Helper.BackupFile(inputFile.Directory);             // Backup Orginal File
         // Only the ReadOnly flag is cleared and every other attribute is kept, so the provider
         // can write to the file.
         File.SetAttributes(inputFile.Directory, File.GetAttributes(inputFile.Directory) & ~FileAttributes.ReadOnly);

         UpdateReferencesTest(inputFile.Directory, ConvertFileRefIn(inputFile.Refs, inputFile.Directory),
                                                                Helper.ConvertKVPairToDict(inputFile.Props), out UpdatedFileReference[] updates,
                                                                out ProviderPropertyResult[] resultProperty, out Exception ex);
         // Result properties are compared before the exception check, so a property mismatch is
         // reported even when the expected exception did occur.
         FilePropertyUtils.MAF.CompareResultProperties(resultProperty, inputFile.ResultProperties);

         if (String.IsNullOrEmpty(inputFile.Exception))          // if exception is empty
         {
            if (ex != null)
               Assert.Fail("Exception " + ex.GetType() + " caught: " + ex.Message);
         }
         else                                                // if exception is not empty
         {
            Assert.IsNotNull(ex, "Result did not catch any exception");
            Assert.IsTrue(ex.GetType().ToString().Equals(inputFile.Exception, StringComparison.InvariantCultureIgnoreCase),
                                 "Exception " + ex.GetType() + " is caught");
         }

         // The file is checked again by reading its references back with a second XML case. That
         // XML's own Directory entry has to point at the file the update changed.
         GetReferencesTest(xmlExpectedFile);
      }

      /// <summary>
      /// Tests SupportsUpdate value of an implementation of IFileReferenceService provider
      /// </summary>
      public void SupportUpdateTest(bool expected)
      {
         Assert.IsTrue(expected == _prov.FileReferenceService.SupportsUpdate);
      }

      /// <summary>
      /// Converts test ref-in objects to provider ref-in objects
      /// </summary>
      /// <param name="input">Input array object</param>
      /// <param name="rootDirectory">Rood Dir location for RefId and ConvertToAbsolute</param>
      /// <returns>Array of file ref in csontainingg all input parameter of test</returns>
      private FileReferenceIn[] ConvertFileRefIn(DataType.FileReferenceIn[] input, string rootDirectory)
      {
         var returnVal = new List<FileReferenceIn>();

         if (input != null)
            foreach (var i in input)
               returnVal.Add(new FileReferenceIn(i.RefID, Helper.GetAbsolutePath(rootDirectory, i.Path, i.ConvertToAbsolutePath ?? true), null));

         return returnVal.ToArray();
      }

      /// <summary>
      /// Compare result with expected data
      /// </summary>
      /// <param name="result">FileReference objects returned by provider</param>
      /// <param name="expected">Contains validation data</param>
      /// <param name="rootDirectory">Absolute path of the file to used for GetReferences</param>
      private void CompareFileRefsArray(FileReference[] result, DataType.FileReference[] expected, string rootDirectory)
      {
         // A null array and an empty array are treated the same, so "no references" is a match
         // whichever form the provider uses.
         var resultLength = result?.Length ?? 0;
         Assert.AreEqual(expected?.Length ?? 0, resultLength, "Expected value has different number of references");

         if (resultLength == 0) return;

         var actualList = new List<FileReference>(result);
         var expectedList = new List<DataType.FileReference>(expected);

         // Remove expected with null name/path, in placement of ? and * as file ref name/path 

         actualList.RemoveAll(o => string.IsNullOrWhiteSpace(o.Path));
         // This assumes every expected entry has a Path element. An expected reference without one
         // throws here.
         expectedList.RemoveAll(o => string.IsNullOrWhiteSpace(o.Path.Name));

         // Counted again after blanks are removed, because the two lists may have had different
         // numbers of blank entries.
         Assert.AreEqual(expectedList.Count, actualList.Count, "Expected value has different number of Reference");

         foreach (DataType.FileReference expectedRef in expectedList)
         {
            var refFullPath = Helper.GetAbsolutePath(rootDirectory, expectedRef.Path.Name, expectedRef.Path.ConvertToAbsolute ?? true); // Changes any relative path into absolute path
            // Path matching ignores case. Where is lazy, so each Count() and FirstOrDefault() runs
            // the query again against the current actualList.
            var compList = actualList.Where(o => o.Path.Equals(refFullPath, StringComparison.InvariantCultureIgnoreCase));

            // Check whether there are multiple references with the same path in the list returned by the provider
            if (compList.Count() >= 2)
            {
               Assert.Fail("There is 2 references have the same path: " + refFullPath + " returned by provider");
            }
            else if (compList.Count() == 1)                                          // if 1 ref have the same path, and validate it
            {
               CompareFileRef(compList.FirstOrDefault(), expectedRef, rootDirectory);
               // The matched reference is removed so two expected entries cannot both match the
               // same returned reference.
               actualList.Remove(compList.FirstOrDefault());                                // avoid the same path come for comparison with other expected ref
            }
            else                                                                     // if 0 ref have the same path, do not validate
            {
               Assert.Fail("Reference Path: " + expectedRef.Path.Name + " was not returned by provider");
            }
         }
      }

      /// <summary>
      /// Compare result of a single file ref to expected result
      /// </summary>
      private void CompareFileRef(FileReference result, DataType.FileReference expected, string rootDirectory)
      {
         // StoredPath
         if (expected.StoredPath != null)
         {
            // StoredPath is resolved the same way as Path, so a relative expected value is
            // compared against an absolute one.
            var expPath = Helper.GetAbsolutePath(rootDirectory, expected.StoredPath.Value.Name, expected.StoredPath.Value.ConvertToAbsolute ?? true);

            Assert.IsTrue(result.StoredPath.Equals(expPath, StringComparison.InvariantCultureIgnoreCase),
                                 "StoredPath " + result.StoredPath + " is incorrect for reference with RefId = " + result.RefId);
         }

         // Check if the RefID returned by the provider matches the expected Ref ID, if not throw assert with path.
         if (expected.RefID != null)
         {
            // Each field is checked only when the expected XML sets it. Leaving a field out means
            // it is not compared.
            Assert.IsTrue(result.RefId.Equals(expected.RefID, StringComparison.InvariantCultureIgnoreCase),
                  "The returned ref id '" + result.RefId + "' does not match the expected ref id '" + expected.RefID + "' for the reference '" + result.StoredPath + "' in file '" + rootDirectory + "'.");
         }
         // UpdateSupportedType
         if (expected.UpdateSupportedType != null)
         {
            Assert.IsTrue(result.UpdateSupportType == expected.UpdateSupportedType,
                                 "UpdateSupportType " + result.UpdateSupportType + " is incorrect for reference with RefId = " + result.RefId);
         }

         // Metadata
         if (expected.Metadata != null && expected.Metadata.Count != 0)
         {
            // Metadata is checked only when the expected list has entries. In that case the counts
            // must be equal, so the provider cannot return extra keys.
            Assert.IsFalse(result.Metadata == null || result.Metadata.Count == 0);

            var expMetadata = Helper.ConvertKVPairToDict(expected.Metadata);

            Assert.IsTrue(result.Metadata.Count == expMetadata.Count,
                                 "Metadata has different count for reference with RefId = " + result.RefId);

            foreach (var expMdKVPair in expMetadata)
            {
               string retVal;
               Assert.IsTrue(result.Metadata.TryGetValue(expMdKVPair.Key, out retVal),
                                    "Key " + expMdKVPair.Key + " does not exist in Metadata with RefId = " + result.RefId);
               // Metadata values are compared ignoring case. Key lookup follows the comparer of
               // the provider's dictionary.
               Assert.IsTrue(retVal.Equals(expMdKVPair.Value, StringComparison.InvariantCultureIgnoreCase),
                                    "Value " + retVal + " is different in Metadata with RefId = " + result.RefId);
            }
         }
      }
   }
}
