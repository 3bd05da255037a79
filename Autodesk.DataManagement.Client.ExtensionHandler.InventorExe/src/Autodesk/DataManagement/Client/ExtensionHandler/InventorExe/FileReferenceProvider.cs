/*
 * Retargets the file references inside an Inventor document to new paths taken from an
 * UpdateFileReferencesModel, and saves the document only when at least one reference changed.
 * UpdateReferences gets the running application and turns dialogs off. It then either opens the
 * source file invisibly or finds it among the already open documents by a case-insensitive path
 * match. It runs UpdateFileReferences for ordinary references, keyed by the index as a string, and
 * runs UpdateForeignFileReferences only when some unprocessed reference id starts with "Foreign:".
 * Both helpers write Updated or Failed results back to the model and rethrow on error; the finally
 * block puts the application and document state back as it was.
 */
using System;
using System.IO;
using System.Linq;

using Inventor;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem;
using Autodesk.DataManagement.Client.Framework.Vault.Interfaces.ExtensionHandlers;

using Autodesk.DataManagement.Client.Framework.Vault.Models.ExtensionHandlers;

namespace Autodesk.DataManagement.Client.ExtensionHandler.InventorExe
{
    public class FileReferenceProvider : IFileReferencesProvider
    {
        public void UpdateReferences(UpdateFileReferencesModel model)
        {
            // These are declared outside the try so the finally block can undo exactly what was
            // changed, including after a partial failure.
            Inventor.Application app = null;
            Inventor.Document doc = null;
            bool silentOperaion = false;
            bool reservedForWrite = false;
            try
            {
                app = global::Connectivity.InventorAddin.EdmAddin.EdmSecurity.Instance.InventorApp;

                // Keeps the caller's setting so finally can restore it; setting true stops prompts
                // while the file is opened and saved.
                silentOperaion = app.SilentOperation;
                app.SilentOperation = true;

                // A document opened here belongs to this call and is closed in finally; false
                // opens it without showing a window.
                if(!model.FileOpened)
                {
                    doc = app.Documents.Open(model.SourceFile.FullPath, false);
                }
                else
                {
                    // Documents with an empty FullFileName cannot match; the first path match
                    // wins.
                    foreach(Inventor.Document res in app.Documents)
                    {
                        string docFilePath = res.FullFileName;
                        if (!string.IsNullOrEmpty(docFilePath) && model.SourceFile.FullPath.Equals(docFilePath, StringComparison.InvariantCultureIgnoreCase))
                        {
                            doc = res;
                            // Read before any change so finally can set it back for .dwg
                            // documents.
                            reservedForWrite = doc.ReservedForWriteByMe;
                            break;
                        }
                    }
                }
                // With no document found, nothing is recorded on the model; finally still restores
                // SilentOperation.
                if (doc == null)
                {
                    return;
                }

                bool updated = UpdateFileReferences(doc, model);
                // The |= makes the save happen if either pass replaced anything.
                if (HasAtLeastOneForeignRefId(model))
                {
                    updated |= UpdateForeignFileReferences(doc, model);
                }

                if (updated)
                {
                    doc.Save();
                }

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (app != null)
                {
                    app.SilentOperation = silentOperaion;
                }
                if (doc != null)
                {
                    // Close(true) skips saving, so the Save above is the only write; a document
                    // that was already open is left open.
                    if (!model.FileOpened)
                    { doc.Close(true); }
                    else if (Path.GetExtension(doc.FullFileName).ToLowerInvariant() == ".dwg")
                    {
                        doc.ReservedForWriteByMe = reservedForWrite;
                    }
                }
            }
        }

        /// <summary>
        /// Pairs each foreign index with the old path at the same position. The reference id is the
        /// prefix plus the index, so index 3 gives "Foreign:3". OLE descriptors are searched first,
        /// then ordinary file descriptors, so one id can be marked Updated more than once.
        /// </summary>
        bool UpdateForeignFileReferences(Inventor.Document doc, UpdateFileReferencesModel model)
        {
            object inventorIndices;
            object oldRefNames;

            (doc as Inventor.ApprenticeServerDocument)._GetForeignFileReferenceInfo(out inventorIndices, out oldRefNames);

            var referenceNames = oldRefNames as string[];
            var indices = inventorIndices as Int32[];
            bool updated = false;

            for (int idx = 0; idx < indices.Length; idx++)
            {
                var refId = ForeignFileRefIdPrefix + indices[idx].ToString();
                var reference = model.GetReference(refId);

                // A reference with no target path is passed over and gets no result.
                if (reference != null && reference.Path != null)
                {
                    string newRefPath = reference.Path.FullPath;
                    try
                    {
                        foreach (ReferencedOLEFileDescriptor descriptor in doc.ReferencedOLEFileDescriptors)
                        {
                            if (descriptor.FullFileName == referenceNames[idx])
                            {
                                // A missing target file ends the OLE search for this index without
                                // recording anything.
                                if (!System.IO.File.Exists(newRefPath))
                                    break;

                                descriptor.FileDescriptor.ReplaceReference(newRefPath);
                                updated = true;
                                model.SetUpdateReferenceResult(refId, FileReferenceUpdateStatus.UpdateStatus.Updated, string.Empty);
                                break;
                            }
                        }

                        // There is no break here, so every ordinary descriptor with the old name
                        // is replaced.
                        foreach(FileDescriptor descriptor in doc.File.ReferencedFileDescriptors)
                        {
                            if(descriptor.FullFileName == referenceNames[idx] && System.IO.File.Exists(newRefPath))
                            {
                                descriptor.ReplaceReference(newRefPath);
                                updated = true;
                                model.SetUpdateReferenceResult(refId, FileReferenceUpdateStatus.UpdateStatus.Updated, string.Empty);
                                
                            }
                        }
                        
                    }
                    catch(Exception ex)
                    {
                        // The full exception text is recorded before rethrowing; the rethrow stops
                        // the remaining indices and skips the caller's Save.
                        model.SetUpdateReferenceResult(refId, FileReferenceUpdateStatus.UpdateStatus.Failed, ex.ToString());
                        throw;
                    }
                }
            }

            return updated;
        }

        /// <summary>
        /// Reference ids here are the plain index text, so index 5 looks up "5". skipUnreferenced
        /// is passed as true to _GetReferenceInfo.
        /// </summary>
        bool UpdateFileReferences(Inventor.Document doc, UpdateFileReferencesModel model)
        {
            var apprenticeDoc = doc as Inventor.ApprenticeServerDocument;

            string sSavedDependencyLocation = string.Empty;
            string sLastSavedLocation = string.Empty;
            object oIndices;
            object oOldRefNames;
            object oCurrentRefFilePaths;

            bool skipUnreferenced = true;
            apprenticeDoc._GetReferenceInfo(
                                        out sLastSavedLocation, out sSavedDependencyLocation,
                                        out oIndices, out oOldRefNames, out oCurrentRefFilePaths, skipUnreferenced);

            // The three arrays line up by position: index, saved path and currently resolved path
            // for the same reference.
            string[] currentReferenceNames = oCurrentRefFilePaths as string[];
            string[] oldReferenceNames = oOldRefNames as string[];
            int[] inventorIndices = oIndices as int[];

            bool updated = false;
            for (int idx = 0; idx < inventorIndices.Length; idx++)
            {
                FileReference reference = model.GetReference(inventorIndices[idx].ToString());

                if (reference != null && reference.Path != null)
                {
                    string newRefPath = reference.Path.FullPath;

                    try
                    {
                        foreach (FileDescriptor descriptor in doc.File.ReferencedFileDescriptors)
                        {
                            // A descriptor matches its old saved path, or its current path when
                            // that differs. For example, with old C:\A\p.ipt and current
                            // D:\B\p.ipt, a descriptor named either one is retargeted.
                            if (descriptor.FullFileName == oldReferenceNames[idx] ||
                                (descriptor.FullFileName == currentReferenceNames[idx] && currentReferenceNames[idx] != oldReferenceNames[idx]))
                            {
                                // A target file that does not exist is skipped and no status is
                                // set.
                                if (System.IO.File.Exists(newRefPath))
                                {
                                    descriptor.ReplaceReference(newRefPath);
                                    updated = true;
                                    model.SetUpdateReferenceResult(inventorIndices[idx].ToString(), FileReferenceUpdateStatus.UpdateStatus.Updated, string.Empty);
                                }
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        model.SetUpdateReferenceResult(inventorIndices[idx].ToString(), FileReferenceUpdateStatus.UpdateStatus.Failed, ex.ToString());
                        throw;
                    }
                }
            }

            return updated;
        }
        private static bool IsRefIdForForeignFile(string refId)
        {
            // Null or empty ids are never treated as foreign.
            return !string.IsNullOrEmpty(refId) && refId.StartsWith(ForeignFileRefIdPrefix);
        }

        private static bool HasAtLeastOneForeignRefId(UpdateFileReferencesModel model)
        {
            var refIdList = model.GetUnprocessedReferences().Select(fileRef => fileRef.RefId);
            try
            {
                // First throws InvalidOperationException when no id matches, including when the
                // list is empty; that exception is mapped to false.
                refIdList.First(refId => IsRefIdForForeignFile(refId));
                return true;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        /// <summary>
        /// This prefix keeps foreign reference ids apart from the plain numeric ids of ordinary
        /// references.
        /// </summary>
        private static readonly string ForeignFileRefIdPrefix = "Foreign:";
    }
}
