/*
 * Test helpers for file reference calls on the Jalvirex API. Get and update helpers build
 * requests, call FileReferenceApi, and in their baseline variants pass the result and a baseline
 * path of the form root\testName\testName_identity.xml to FileReferenceTestUtil. Further helpers
 * check whether updates are supported for files, send empty or invalid paths, and time repeated
 * get or update calls to return the average time in seconds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using JALVIREX.Service.Contracts;
using JALVIREX.SDK.UnitTest.Utils;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace JALVIREX.Testing.Common
{
    public class FileReferenceTestBase : TestBase
    {
        public FileReferenceTestBase()
            : base()
        {
        }

        #region push back testing base
               

        protected GetReferencesResults GetReferences(string dataSetFileName,  string testName, int baselineNo,bool goDeep)
        {
            return GetReferences(dataSetFileName,  testName, baselineNo.ToString(), goDeep);
        }

        protected GetReferencesResults GetReferences(string dataSetFileName,  string testName,
            string baselineIdentity, bool goDeep)
        {
            // The dirtied properties are copied into a new Dictionary, so a duplicate key among
            // them throws ArgumentException before the API is called.
            var results = JalvirexApiHelper.JalvirexApi.FileReferenceApi.GetReferences(dataSetFileName,
                 m_dirtiedProperties.ToDictionary(x => x.Key, x => x.Value),
                 null,
                 goDeep);

            string baseLineFileName = Path.Combine(m_baselineRootFolder, testName, string.Format("{0}_{1}.xml", testName, baselineIdentity));

            FileReferenceTestUtil.ValidateGetReferencesResults(results, m_dirtiedProperties, baseLineFileName, GenBaseLines);
            return results;
        }

        /// <summary>
        /// refIds and paths are parallel arrays read by the index of refIds; paths must be at least
        /// as long.
        /// </summary>
        protected UpdateReferencesResult UpdateReferences(string dataSetFileName,  string[] refIds, string[] paths, IDictionary<string, string> properties)
        {
            var references = new List<FileReferenceIn>();
            for (int i = 0; i < refIds.Length; i++)
            {
                references.Add(new FileReferenceIn { RefId = refIds[i], Path = paths[i] });
            }

            return JalvirexApiHelper.JalvirexApi.FileReferenceApi.UpdateReferences(dataSetFileName, references, properties);
        }

        protected UpdateReferencesResult UpdateReferences(string dataSetFileName, string[] refIds, string[] paths, IDictionary<string, string> properties,  string testName, string baselineIdentity)
        {
            var references = new List<FileReferenceIn>();
            for (int i = 0; i < refIds.Length; i++)
            {
                references.Add(new FileReferenceIn { RefId = refIds[i], Path = paths[i] });
            }

            var result = JalvirexApiHelper.JalvirexApi.FileReferenceApi.UpdateReferences(dataSetFileName, references, properties);

            var baselineFileName = Path.Combine(m_baselineRootFolder, testName, string.Format("{0}_{1}.xml", testName, baselineIdentity));

            // The cast requires properties to be a List of SerializableKeyValuePair; any other
            // IDictionary throws InvalidCastException.
            FileReferenceTestUtil.ValidateUpdateReferencesResults(result, (List<SerializableKeyValuePair<string, string>>)properties, baselineFileName, GenBaseLines);
            return result;

        }

        protected bool UpdateReferenceSupported(string dataSetFileName)
        {
            

            // Support is taken as true when the API returns one or more items.
            var result = JalvirexApiHelper.JalvirexApi.FileReferenceApi.UpdateReferenceSupported(dataSetFileName);

            if (result.Count() > 0)
                return true;

            return false;

        }
        #endregion

        #region jalvirex api reference test functions
                

        /// <summary>
        /// Each relative path is resolved against the assembly directory. The first path that can't
        /// be resolved, or whose file doesn't exist, ends the whole method and skips the paths
        /// after it.
        /// </summary>
        protected void UpdateReferencesSupported(string[] refPaths, bool supported)
        {
                        
            foreach (var relPath in refPaths)
            {
                
                var absPath = Helper.GetAbsolutePath(Autodesk.Common.IO.Directory.AssemblyDirectory, relPath, true);
                if (absPath == null || !File.Exists(absPath))
                    return;

                if (supported)
                    Assert.IsTrue(UpdateReferenceSupported(absPath));
                else
                    Assert.IsFalse(UpdateReferenceSupported(absPath));
                
            }
            
        }
        
        protected void UpdateFileReferenceWithEmptyPath(string dataSetFileName, string[] originalRefIds, IDictionary<string, string> properties,string testName, string baselineIdentity)
        {
            // A new string array holds only nulls, so every reference is updated with a null path.
            var emptyPath = new string[originalRefIds.Length];
            UpdateReferences(dataSetFileName, originalRefIds, emptyPath, properties, testName, baselineIdentity);
        }

        protected void UpdateFileReferenceWithInvalidPath(string dataSetFileName, string[] originalRefIds, IDictionary<string, string> properties, string testName, string baselineIdentity)
        {
            var invalidPath = new string[originalRefIds.Length];
            // Every reference gets this same path, which contains wildcard characters.
            string fileName = @"C:\Temp\*Invalid\.*.tmp";
            for (int i = 0; i < invalidPath.Length; i++)
                invalidPath[i] = fileName;
            UpdateReferences(dataSetFileName, originalRefIds, invalidPath, properties, testName, baselineIdentity);
        }

        #endregion

        #region jalvirex api reference test (performance) functions

        /// <summary>
        /// Restart starts every round from zero. The timed span includes the baseline check inside
        /// GetReferences, so the average covers the call plus the check, in seconds. With zero
        /// rounds the result is 0 / 0, which is NaN. Example: rounds of 0.2, 0.3 and 0.4 seconds
        /// give 0.9 / 3 = 0.3.
        /// </summary>
        protected double GetFileReferencesInLoopReturnAvgTiming(string fileName,  string testName, int baselineNo, bool goDeep,   System.Diagnostics.Stopwatch stopwatch, int numOfRounds)
        {
            double avgTiming = 0;
            for (int i = 0; i < numOfRounds; i++)
            {
                stopwatch.Restart();
                this.GetReferences(fileName, testName, baselineNo,goDeep);
                avgTiming += stopwatch.Elapsed.TotalSeconds;
            }
            return avgTiming / numOfRounds;
        }

        //Test to time 
        protected double UpdateFileReferencesInLoopReturnAvgTiming( string fileName, string[] refIds, string[] paths, IDictionary<string, string> properties, 
            string testName, string baselineNo, System.Diagnostics.Stopwatch stopwatch, int numOfRounds)
        {
            //Alter the input to reduce the impact of the last call. Revert need to be performed because the Providers are dirty
            double avgTiming = 0;
            // Every placeholder path is the same file name, whatever the number of references.
            string[] newPaths = new string[paths.Length];
            for (int i = 0; i < paths.Length; i++)
            {
                newPaths[i] = "somethingElse.dwg";
            }

            for (int i = 0; i < numOfRounds; i++)
            {
                stopwatch.Restart();
                this.UpdateReferences(fileName, refIds, paths, properties, testName, baselineNo);
                // Elapsed is read before the revert call, so only the baseline-checked update
                // counts. After the loop the references are left pointing at the placeholder name.
                avgTiming += stopwatch.Elapsed.TotalSeconds;
                //revert
                this.UpdateReferences(fileName, refIds, newPaths, properties);

            }

            return avgTiming / numOfRounds;
        }
        #endregion
    }
}
