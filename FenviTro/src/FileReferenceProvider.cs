/*
 * Serves the reference lookup for a source file: it extracts the keyword references from the
 * file's lines, resolves each name against the file's own folder and reports those that exist.
 * Lookup failures are returned inside the result rather than thrown, and reference updates are
 * refused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils;
using JALVIREX.SDK.Common;


namespace FenviTro
{
    public class FileReferenceProvider : FileReferenceServiceBase
    {
        public override bool SupportsReferenceUpdates => false;   

        public override GetReferencesResult GetReferences(SourceFile file, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            try
            {
                var fileReferences = new List<FileReference>();
                var fileProperties = new List<ProviderPropertyResult>();

                string dir = System.IO.Path.GetDirectoryName(file.FileName);

                FileReferenceExtractor reference_extractor = new FileReferenceExtractor();
                var ref_list = reference_extractor.extract_references(file.FileName);

                foreach (KeyValuePair<string, string> item in ref_list)
                {
                    // The stored name is used as a search pattern in the source file's folder
                    // only, so wildcards are expanded and files in subfolders are never found.
                    // When several files match, the first one returned is taken.
                    string[] all_files = Directory.GetFiles(dir, item.Value, SearchOption.TopDirectoryOnly);
                    string full_path = all_files.FirstOrDefault();
                    // A name with no match yields null from FirstOrDefault, which File.Exists
                    // treats as missing, so that reference is left out without error.
                    if (System.IO.File.Exists(full_path))
                    {
                        var fileReference = new FileReference(item.Key, full_path, string.Empty, UpdateSupport.True, null);
                        fileReference.UpdateSupportType = UpdateSupport.True;
                        fileReferences.Add(fileReference);
                    }
                }

                return new GetReferencesResult(fileReferences.ToArray(), fileProperties.ToArray(), null, false);
            }
            catch (Exception e)
            {
                // Any exception, such as an unreadable or missing source file, ends the lookup
                // with empty arrays and the exception carried in the result.
                return new GetReferencesResult(Array.Empty<FileReference>(), Array.Empty<ProviderPropertyResult>(), e, false);
            }
        }

        public override UpdateReferencesResult UpdateReferences(SourceFile file, FileReferenceIn[] references, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            try
            {
                var updateReferenceResults = new List<UpdatedFileReference>();
                var providerPropertyResults = new List<ProviderPropertyResult>();

                return new UpdateReferencesResult(updateReferenceResults.ToArray(), providerPropertyResults.ToArray(), new NotSupportedException());
            }
            catch (Exception e)
            {
                return new UpdateReferencesResult(Array.Empty<UpdatedFileReference>(), Array.Empty<ProviderPropertyResult>(), e);
            }
        }
    }
}
