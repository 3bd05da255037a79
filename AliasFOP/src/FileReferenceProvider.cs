/*
 * Reads and rewrites a file's references through the native library bin\WireFileHandler.dll, which
 * exchanges comma-separated text. GetReferences calls get_FileRefs and turns the reply, which
 * alternates reference id and path, into FileReference entries. UpdateReferences joins the
 * requested ids and paths into two parallel comma lists and calls update_FileRefs. It reports each
 * pair the library returns as NoUpdateNeeded, and each requested id the library did not return as
 * Failed. Both methods catch every exception and return empty arrays carrying that exception.
 */
using Autodesk.Common.Logging;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils;
using JALVIREX.SDK.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using static JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.Log.Logging;


namespace AliasFOP
{
    public class FileReferenceProvider : FileReferenceServiceBase
    {
        /// <summary>
        /// Both imports bind to this one library. The path is relative, so the library is located
        /// at the first call to either function, and a missing library surfaces then as an
        /// exception that the methods' catch blocks absorb.
        /// </summary>
        public const string DLL_FILE_NAME = @"bin\WireFileHandler.dll";  

        /// <summary>
        /// Strings cross the boundary as BSTRs in both directions, and Cdecl must match the native
        /// exports. The reply is read as alternating id and path, e.g. "id1,path1,id2,path2".
        /// </summary>
        [DllImport(DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public static extern string get_FileRefs([MarshalAs(UnmanagedType.BStr)] string fileName);

        /// <summary>
        /// The i-th id in uuidsCSV pairs with the i-th path in filePathCSV. The reply uses the same
        /// alternating id,path form as get_FileRefs.
        /// </summary>
        [DllImport(DLL_FILE_NAME, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public static extern string update_FileRefs([MarshalAs(UnmanagedType.BStr)] string fileName, [MarshalAs(UnmanagedType.BStr)] string uuidsCSV, [MarshalAs(UnmanagedType.BStr)] string filePathCSV);

        public override bool SupportsReferenceUpdates => true;

        /// <summary>
        /// This flag gates the per-reference log line in GetReferences. Nothing here changes it, so
        /// that logging is always on.
        /// </summary>
        private bool debugging = true;

        public override GetReferencesResult GetReferences(SourceFile file, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            LogInfo("AliasFOP Start");

            try
            {
                List<FileReference> fileReferences = new List<FileReference>();
                List<ProviderPropertyResult> providerPropertyResultList = new List<ProviderPropertyResult>();
                //DLL request
                string fileRefs = get_FileRefs(file.FileName);
                // A null reply still logs here, but the Split that follows throws, and the catch
                // turns that into an empty result carrying the exception.
                LogInfo("AliasFOP from get_FileRefs "+ fileRefs);

                // Split the string into an array of substrings
                string[] subStrings = fileRefs.Split(',');

                // The sentinel is checked only after splitting, and the split array is discarded
                // in that case. An empty reply is not the sentinel: it splits to one empty entry
                // and fails in the loop.
                if (fileRefs == "No References")
                {
                    return new GetReferencesResult(Array.Empty<FileReference>(), Array.Empty<ProviderPropertyResult>(), null, false);
                }

                // Create FileReference objects for each pair of substrings and add them to the fileReferences list
                for (int i = 0; i < subStrings.Length; i++)
                {
                    // This i++ plus the loop's own i++ moves two entries per pass, so
                    // "r1,p1,r2,p2" yields (r1,p1) and (r2,p2). An odd entry count makes the next
                    // line read past the end and throw an IndexOutOfRangeException, which the
                    // catch absorbs.
                    var reference = subStrings[i++];
                    var path = subStrings[i];

                    // The same path fills both path arguments, and every reference is marked
                    // updatable, in line with SupportsReferenceUpdates.
                    fileReferences.Add(new FileReference(reference, path, path, UpdateSupport.True, null));
                    if (debugging)
                    {
                        LogInfo("AliasFOP Add "+ reference + " " + path);
                     
                    }
                }

                return new GetReferencesResult(fileReferences.ToArray(), providerPropertyResultList.ToArray(), null, false);
            }
            catch (Exception ex)
            {
                return new GetReferencesResult(Array.Empty<FileReference>(), Array.Empty<ProviderPropertyResult>(), ex, false);
            }
        }

        public override UpdateReferencesResult UpdateReferences(SourceFile file, FileReferenceIn[] references, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            try
            {
                List<UpdatedFileReference> updatedFileReferences = new List<UpdatedFileReference>();
                List<ProviderPropertyResult> providerPropertyResultList = new List<ProviderPropertyResult>();

                //Update DLL
                string inputfile = file.FileName;
                // Each loop pass appends a value and a comma, and the trailing comma is trimmed
                // after the loop. For references (a,p1),(b,p2) this gives uuids "a,b" and
                // filePaths "p1,p2".
                string uuids = "";
                string filePaths = "";

                // This map holds requested ids that the library has not yet echoed back. A
                // duplicate RefId keeps only its last path.
                Dictionary<string, string> refDictionary = new Dictionary<string, string>();

                // Populate the dictionary with key-value pairs
                foreach (FileReferenceIn outfrIn in references)
                {
                    refDictionary[outfrIn.RefId] = outfrIn.Path;
                    uuids = uuids + outfrIn.RefId + ",";
                    filePaths = filePaths + outfrIn.Path + ",";
                    // Every requested reference is listed as NoUpdateNeeded here, before the
                    // native call runs.
                    updatedFileReferences.Add(new UpdatedFileReference(new FileReference(outfrIn.RefId, outfrIn.Path, outfrIn.Path, UpdateSupport.True, null), FileState.NoUpdateNeeded, null, exception: null));
                }

                // With an empty references array, uuids is "" and index -1 throws. The catch then
                // returns an empty result carrying that exception.
                if (uuids[uuids.Length - 1] == ',')
                {
                    uuids = uuids.Substring(0, uuids.Length - 1);
                }
                if (filePaths[filePaths.Length - 1] == ',')
                {
                    filePaths = filePaths.Substring(0, filePaths.Length - 1);
                }

                // Ids and paths must not contain commas, because both outgoing lists and the reply
                // are split on commas alone, and one stray comma shifts every later pairing.
                LogInfo("AliasFOP before update_FileRefs " + filePaths);
                string outFileRefs = update_FileRefs(inputfile, uuids, filePaths);

                LogInfo("AliasFOP after update_FileRefs " + outFileRefs);

                // Split the string into an array of substrings
                string[] outSubStrings = outFileRefs.Split(',');

                // There should always be pairs.
                if (outSubStrings.Length % 2 != 0)
                {
                    // An odd entry count returns an empty result with a null exception, so apart
                    // from this log line the caller sees no error object.
                    LogInfo(String.Format("Error Alias FOP Update references (Missing Pairs) {0}", outSubStrings.Length ));
                    return new UpdateReferencesResult(Array.Empty<UpdatedFileReference>(), Array.Empty<ProviderPropertyResult>(), null);
                }

                // Create FileReference objects for each pair of substrings and add them to the fileReferences list
                for (int i = 0; i < outSubStrings.Length; i++)
                {
                    // Stepping works as in GetReferences, two entries per pass. The parity check
                    // above ensures the index stays in range.
                    var reference = outSubStrings[i++];
                    var path = outSubStrings[i];

                    LogInfo("AliasFOP Update references " + reference + "  " + path);
                    updatedFileReferences.Add(new UpdatedFileReference(new FileReference(reference, path, path, UpdateSupport.True, null), FileState.NoUpdateNeeded, "", null));
                    // Each echoed id is struck from refDictionary, so after the loop only
                    // requested ids the library did not return remain.
                    if (refDictionary.ContainsKey(reference))
                    {
                        refDictionary.Remove(reference);
                    }
                }
                foreach (var innerdata in refDictionary)
                {
                    // The ids left over are reported as Failed, each with the path the caller
                    // requested.
                    updatedFileReferences.Add(new UpdatedFileReference(new FileReference(innerdata.Key, innerdata.Value, innerdata.Value, UpdateSupport.True, null), FileState.Failed, "", null));
                }

                return new UpdateReferencesResult(updatedFileReferences.ToArray(), providerPropertyResultList.ToArray(), null);
            }
            catch (Exception ex)
            {
                return new UpdateReferencesResult(Array.Empty<UpdatedFileReference>(), Array.Empty<ProviderPropertyResult>(), ex);
            }
        }
    }
}
