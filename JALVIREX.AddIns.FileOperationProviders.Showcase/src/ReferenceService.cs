/*
 * Reports the files in a file's companion folder as read-only references. GetReferences derives a
 * sibling folder from the file's name and extension. AddReferences walks that folder recursively
 * and gives each file a sequential id. The result is cacheable only when the folder exists and
 * yielded files. Reference updates are always refused.
 */
using JALVIREX.SDK.Common;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.FileProperties;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils;
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.Log;

namespace JALVIREX.AddIns.FileOperationProviders.Showcase
{
    public class ReferenceService : FileReferenceServiceBase
    {
        /// <summary>
        /// Created on first access of Instance. The false flag means creation is not synchronized
        /// across threads.
        /// </summary>
        private static readonly Lazy<ReferenceService> lazy =
            new Lazy<ReferenceService>(() => new ReferenceService(), false);

        #region Configuration

        /// <summary>
        /// Matches UpdateReferences, which always returns a NotSupportedException result.
        /// </summary>
        public override bool SupportsReferenceUpdates
        {
            get
            {
                return false;
            }
        }

        public static ReferenceService Instance { get { return lazy.Value; } }

        #endregion

        #region Methods

        /// <summary>
        /// Only a null propertyManagerInstance is thrown to the caller. Any failure inside the try,
        /// including a null file, comes back as an error result.
        /// </summary>
        public override GetReferencesResult GetReferences(SourceFile file, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            if (propertyManagerInstance == null) throw new ArgumentNullException("propertyManagerInstance");
            List<FileReference> references = new List<FileReference>();
            bool cacheable = true;

            try
            {
                string extension = Path.GetExtension(file.FileName);
                string rootDirectory = Path.GetDirectoryName(file.FileName);
                string fileName = Path.GetFileNameWithoutExtension(file.FileName);
               
                // Ids start at 1 and keep counting across every recursion level because the
                // counter is passed by ref.
                int refIdIdx = 1;
                string sDataDirectory = string.Empty;

                // A path with no extension or no directory part becomes an error result through
                // the catch below.
                if (String.IsNullOrEmpty(extension)) throw new ArgumentNullException("fileNameExt");
                if (String.IsNullOrEmpty(rootDirectory)) throw new ArgumentNullException("rootDirEmpty");

                // For C:\p\scene.a3s the folder scanned is C:\p\scene-files. The comparison is on
                // the lowercased extension, so .A3S matches too.
                if(extension.ToLower() == ".a3s" )
                {
                    sDataDirectory = Path.Combine(rootDirectory, fileName + "-files");
                    AddReferences(ref refIdIdx, sDataDirectory, references);
                }

				// For C:\p\show.html the folder scanned is C:\p\show-presentation. Any other
				// extension leaves sDataDirectory empty.
				if (extension.ToLower() == ".html")
                {
                    sDataDirectory = Path.Combine(rootDirectory, fileName + "-presentation");
                    AddReferences(ref refIdIdx, sDataDirectory, references);
                }          

                // With an unmatched extension, sDataDirectory is empty and Directory.Exists is
                // false. The result is then an empty, non-cacheable list rather than an error.
                if (!Directory.Exists(sDataDirectory) || references.Count == 0)
                {
                    cacheable = false;
                    Logging.LogWarning("Companion Directory does not exist or does not contain any files, hence nothing to cache.");
                }
            }
            catch (Exception ex)
            {
                return new GetReferencesResult(null, null, ex, false);
            }

            return new GetReferencesResult(references.ToArray(), null, null, cacheable);
        }
   
        /// <summary>
        /// Adds a folder's own files before it visits its subfolders. A missing or unreadable
        /// folder is only written to the console. References added before the failure remain, and
        /// GetReferences still succeeds.
        /// </summary>
        private void AddReferences(ref int refIdIdx, string sDir, List<FileReference> references)
        {
            try
            {
                foreach (string f in Directory.GetFiles(sDir))
                {
                    // The file's full path is passed for both path arguments, and updates are
                    // marked unsupported.
                    references.Add(new FileReference(refIdIdx++.ToString(CultureInfo.InvariantCulture),
                        f, f,
                        UpdateSupport.False,
                        null));
                }

                foreach(string d in Directory.GetDirectories(sDir))
                {
					AddReferences(ref refIdIdx, d, references);
                }
            }
            catch(Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

      
        /// <summary>
        /// Always returns a result carrying a NotSupportedException whose message is formatted with
        /// the provider name.
        /// </summary>
        public override UpdateReferencesResult UpdateReferences(SourceFile file, FileReferenceIn[] references, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            return
                new UpdateReferencesResult(null, null, new NotSupportedException(string.Format(Resource.UpdateNotSupportedException, 
                    Identity.ProviderName)));
        }

        #endregion
    }
}
