/*
 * Reports every top-level file in the source file's directory as a reference and gives each one a
 * generated id. GetReferences and UpdateReferences follow the same steps: reset the id counters,
 * list the directory through get_files, and build one FileReference per path with get_ref_id.
 * UpdateReferences also wraps each reference as needing no update. The counters are instance
 * fields that get_ref_id advances, so the ids depend on the order Directory.GetFiles returns and
 * on the counters being reset first. Exceptions are caught and passed back inside the result
 * objects rather than thrown.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils;
using JALVIREX.SDK.Common;

namespace PowerMillProvider
{
    public class FileReferenceProvider : FileReferenceServiceBase
    {
        /// <summary>
        /// Running counters for ids: pmlent_count numbers .pmlent files, and pmlmz_count numbers
        /// every other extension outside the set named by base name. Both restart at 1 through
        /// initialise_counts.
        /// </summary>
        int pmlent_count;
        int pmlmz_count;

        public override bool SupportsReferenceUpdates { get { return false; } }

        public override GetReferencesResult GetReferences(SourceFile file, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            try
            {
                // Resetting here keeps each call numbering from 1 rather than continuing from an
                // earlier call on the same instance.
                initialise_counts();
                var fileReferences = new List<FileReference>();
                var referenceProperties = new List<ProviderPropertyResult>();
                Debug.WriteLine(String.Format("Reference Service for '{0}'.", Path.GetFileName(file.FileName)));
                var dir = Path.GetDirectoryName(file.FileName);
                // Passing true drops .pmlprj files, so the source file itself is listed only if it
                // has another extension.
                var files = get_files(dir, true);
                foreach(var f in files)
                {
                    var file_ext = Path.GetExtension(f);
                    var ref_id = get_ref_id(f);
                    var file_reff = new FileReference(ref_id, f, f, UpdateSupport.True, null);
                    fileReferences.Add(file_reff);
                }
                return new GetReferencesResult(fileReferences.ToArray(), referenceProperties.ToArray(), null, false);
            }
            catch (Exception ex)
            {
                // On failure, empty arrays are returned together with the exception, so the caller
                // gets the error through the result.
                return new GetReferencesResult(new FileReference[0], new ProviderPropertyResult[0], ex, false);
            }
        }

        public override UpdateReferencesResult UpdateReferences(SourceFile file, FileReferenceIn[] references, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            try
            {
                // A missing source file becomes an exception, which the catch block then returns
                // inside the result.
                if (!File.Exists(file.FileName)) throw new FileNotFoundException();

                initialise_counts();
                var updatedFileReferences = new List<UpdatedFileReference>();
                var referenceProperties = new List<ProviderPropertyResult>();
                
                Debug.WriteLine(String.Format("Reference Service: Update reference(s) in '{0}'.", Path.GetFileName(file.FileName)));
                var dir = Path.GetDirectoryName(file.FileName);
                var files = get_files(dir, true);
                foreach (var f in files)
                {
                    var ref_id = get_ref_id(f);
                    var file_reff = new FileReference(ref_id, f, f, UpdateSupport.True, null);

                    // Each listed file is reported as NoUpdateNeeded, and no file contents are
                    // changed.
                    var state = FileState.NoUpdateNeeded;
                    var updated = new UpdatedFileReference(file_reff, state, "update reference", null);
                    updatedFileReferences.Add(updated);
                }

                return new UpdateReferencesResult(updatedFileReferences.ToArray(), referenceProperties.ToArray(), null);
            }
            catch (Exception ex)
            {
                return new UpdateReferencesResult(new UpdatedFileReference[0], new ProviderPropertyResult[0], ex);
            }
        }

        /// <summary>
        /// Lists the top-level files of dir, dropping files named lockfile or t and, when
        /// ignore_pmlprj_file is true, files with a .pmlprj extension. The name and extension
        /// comparisons are exact and case-sensitive. Any exception, such as a missing directory,
        /// yields an empty list instead of propagating.
        /// </summary>
        List<string> get_files(string dir, bool ignore_pmlprj_file)
        {
            try
            {
                var list = new List<string>();
                string[] fileNames = Directory.GetFiles(dir, "*", SearchOption.TopDirectoryOnly);
                foreach (string f in fileNames)
                {
                    var write_bool = false;
                    var ext = Path.GetExtension(f);
                    var name = Path.GetFileName(f);
                    if((ignore_pmlprj_file && ext == ".pmlprj")||(name=="lockfile"|| name=="t"))
                    {
                        write_bool = true;
                    }
                    if(!write_bool) list.Add(f);
                }
                return list;
            }
            catch (Exception)
            {
                return new List<string>();
            }
        }

        void initialise_counts()
        {
            pmlent_count = 1;
            pmlmz_count = 1;
        }

        /// <summary>
        /// Files ending in .pmldat, .ini, .ico, .pmllst or .pmlpar use their base name as the id,
        /// so two such files that share a base name get the same id. A .pmlent file gets "pmlent"
        /// plus the next pmlent_count. Any other file gets its extension without the dot plus the
        /// next pmlmz_count. For example, after a reset, a.pmlent gives pmlent1, then b.pmlmz gives
        /// pmlmz1, then c.txt gives txt2, because the shared counter is already 2.
        /// </summary>
        string get_ref_id(string file_path)
        {
            string ref_id = "";
            var file_name = Path.GetFileName(file_path);
            var file_base = Path.GetFileNameWithoutExtension(file_path);
            var file_ext = Path.GetExtension(file_path);
            string[] vs = { ".pmldat", ".ini", ".ico", ".pmllst" , ".pmlpar"};
            var idx = Array.IndexOf(vs, file_ext);
            if (idx != -1)
            {
                ref_id = file_base;
            }
            else if (file_ext==".pmlent")
            {
                var identifier = "pmlent";
                var count = Convert.ToString(pmlent_count);
                pmlent_count += 1;
                ref_id = identifier + count;
            }
            else
            {
                var identifier = file_ext.TrimStart('.');
                var count = Convert.ToString(pmlmz_count);
                pmlmz_count += 1;
                ref_id = identifier + count;
            }
            return ref_id;
        }
    }
}
