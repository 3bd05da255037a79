using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.References;
using JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ReferenceUtils;
using JALVIREX.SDK.Common;

namespace PowerInspectProvider {

    /// <summary>
    /// Reads and rewrites the file references of a project file through the native library; both
    /// public methods report failures through the result object and never throw.
    /// </summary>
    public class FileReferenceProvider : FileReferenceServiceBase {
        /// <summary>
        /// A relative path, so the native library is resolved against the process working
        /// directory, not the add-in's own folder.
        /// </summary>
        private const string DllFilePath = @".\\libpowerinspectfop.dll";

        [DllImport(DllFilePath, EntryPoint = "pif_create_reader", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr   pif_create_reader();

        [DllImport(DllFilePath, EntryPoint = "pif_destroy_reader", CallingConvention = CallingConvention.Cdecl)]
        static extern void    pif_destroy_reader(IntPtr reader);

        /// <summary>
        /// The file name is passed as a UTF-16 string; a return of 0 means the read succeeded.
        /// </summary>
        [DllImport(DllFilePath, EntryPoint = "pif_read", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        static extern int     pif_read(IntPtr reader, string pwi_file);

        [DllImport(DllFilePath, EntryPoint = "pif_num_references", CallingConvention = CallingConvention.Cdecl)]
        static extern ulong   pif_num_references(IntPtr reader);

        /// <summary>
        /// Both out pointers are BSTRs allocated by the native side, and the caller must free them
        /// with FreeBSTR.
        /// </summary>
        [DllImport(DllFilePath, EntryPoint = "pif_get_reference_data", CallingConvention = CallingConvention.Cdecl)]
        static extern void    pif_get_reference_data(IntPtr reader, ulong i, ref IntPtr id, ref IntPtr path);



        [DllImport(DllFilePath, EntryPoint = "pif_create_updater", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern IntPtr   pif_create_updater(string pwi_file);

        [DllImport(DllFilePath, EntryPoint = "pif_destroy_updater", CallingConvention = CallingConvention.Cdecl)]
        static extern void    pif_destroy_updater(IntPtr updater);

        [DllImport(DllFilePath, EntryPoint = "pif_update", CallingConvention = CallingConvention.Cdecl)]
        static extern int     pif_update(IntPtr updater);

        /// <summary>
        /// Returns false when the native side rejects this id and path pair; the call only queues
        /// the pair, and the file is written later by pif_update.
        /// </summary>
        [DllImport(DllFilePath, EntryPoint = "pif_add_reference_data", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        static extern bool    pif_add_reference_data(IntPtr updater, string id, string path);



        #region IFileReferenceService

        /// <summary>
        /// If this feature is supported, the provider is able to detect references of 
        /// one or more files and to update them. Otherwise the provider is only able to 
        /// detect references. 
        /// </summary>
        public override bool SupportsReferenceUpdates { get { return true; } }

        /// <summary>
        /// This method is automatically called when users want to detect the references of a given file.
        /// You have to return all references of the given file. Return an empty array (not null) if the file does not contain any references.
        ///
        /// The format of each reference is free and can be chosen by the fop. However, the final update process might require additional informations provided by the fop, if the format of the reference is changed.
        /// </summary>
        /// <param name="file">The file for which we want to know its references.</param>
        public override GetReferencesResult GetReferences(SourceFile file, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            List<FileReference> fileReferences = new List<FileReference>();
            List<ProviderPropertyResult> providerPropertyResults = new List<JALVIREX.AddInFramework.FileOperationProviders.ProviderViews.ProviderPropertyResult>();

            try
            {
                IntPtr reader = pif_create_reader();

                // On a nonzero result no references are listed, and the method returns the read
                // failure as an exception in the result.
                int success = pif_read(reader, file.FileName);
                if (success == 0)
                {
                    ulong n = pif_num_references (reader);

                    for (ulong i = 0; i < n; i++)
                    {
                        IntPtr ptrId = IntPtr.Zero;
                        IntPtr ptrPath = IntPtr.Zero;
                        // Indices run from 0 to n-1; with n = 3 the calls use 0, 1 and 2.
                        pif_get_reference_data (reader, i, ref ptrId, ref ptrPath);

                        string id = Marshal.PtrToStringBSTR (ptrId);
                        string path = Marshal.PtrToStringBSTR (ptrPath);

                        // Freed only after both strings have been copied into managed memory;
                        // freeing first would read released memory.
                        Marshal.FreeBSTR (ptrId);
                        Marshal.FreeBSTR (ptrPath);

                        // The path is passed both as the original and as the current value,
                        // because reading does not change it.
                        FileReference fileReference = new FileReference (id, path, path, UpdateSupport.True, null);
                        fileReferences.Add(fileReference);
                    }
                }

                // Skipped when any call above throws, so the reader is then left undestroyed.
                pif_destroy_reader (reader);

                if (success != 0)
                {
                    throw new InvalidOperationException("Reading the references failed.");
                }

                return new GetReferencesResult(fileReferences.ToArray(), providerPropertyResults.ToArray(), null, false);
            }
            catch (Exception exception)
            {
                // Any exception yields empty arrays plus the exception instead of a partial list.
                return new GetReferencesResult(Array.Empty<FileReference>(), Array.Empty<ProviderPropertyResult>(), exception, false);
            }
        }

        /// <summary>
        /// This method is automatically called when the references of a given file have to be updated.
        /// 
        /// Please note, you should not fail if <paramref name="references"/> contains references which does not exists in your file. It is possible that nested files
        /// contains references, which we don't know because the current provider does not know anything about the format or you have temporarily deleted the content from your file.
        /// </summary>
        /// <param name="file">The file that should be updated.</param>
        /// <param name="references">The references to be updated. The references might or might not exist in the content of the file.</param>
        public override UpdateReferencesResult UpdateReferences(SourceFile file, FileReferenceIn[] references, ProviderPropertyManagerInstance propertyManagerInstance)
        {
            try
            {
                // Checked here because the updater takes only a file name and gives no error of
                // its own for a missing file.
                if (!File.Exists(file.FileName))
                {
                    throw new FileNotFoundException();
                }

                List<UpdatedFileReference> updatedReferences = new List<UpdatedFileReference>();
                List<ProviderPropertyResult> providerPropertyResults = new List<ProviderPropertyResult>();

                IntPtr updater = pif_create_updater (file.FileName);

                foreach (FileReferenceIn refIn in references)
                {
                    string id = refIn.RefId;
                    string oldPath = refIn.Path;

                    FileReference reference = new FileReference(id, oldPath, oldPath, UpdateSupport.True, null);

                    // Each reference gets its own status; an id missing from the file is reported
                    // as not updated and does not stop the loop.
                    if (pif_add_reference_data (updater, id, oldPath))
                    {
                        // "Updated" only means the pair was accepted; the file is not written
                        // until pif_update succeeds.
                        UpdatedFileReference updatedRef = new UpdatedFileReference(reference, FileState.Updated, "reference updated", null);
                        updatedReferences.Add(updatedRef);
                    }
                    else
                    {
                        UpdatedFileReference failedRef = new UpdatedFileReference(reference, FileState.Failed, "update failed", null);
                        updatedReferences.Add(failedRef);
                    }
                }

                // The updater is destroyed before the result is checked, so it is released whether
                // the update succeeds or fails.
                int success = pif_update (updater);
                pif_destroy_updater (updater);

                // A failed write discards every per-reference status gathered above, and the
                // caller gets only the exception.
                if (success != 0)
                {
                    throw new InvalidOperationException("Updating the references failed.");
                }

                return new UpdateReferencesResult(updatedReferences.ToArray(), providerPropertyResults.ToArray(), null);
            }
            catch (Exception exception)
            {
                return new UpdateReferencesResult(Array.Empty<UpdatedFileReference>(), Array.Empty<ProviderPropertyResult>(), exception);
            }
        }
        #endregion
    }
}
