/*
 * Updates the references stored for a source file by handing each unprocessed reference to a
 * WdpPatcher, which is called with the source path, the reference's numeric ID and the reference's
 * new path. Around this work, a sibling .aepx file with the same base name has its read-only flag
 * cleared and then put back. The two private fields carry the .aepx path and its original
 * attributes from GetAepxFileAttributeInfo to both SetAepxFileAttribute calls. References whose
 * extension appears in the patcher's blocked list are marked as succeeded without being patched.
 */
using System;
using System.IO;
using System.Linq;
using System.Diagnostics;
using Autodesk.Electrical.AceWdpPatcher;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem;
using Autodesk.DataManagement.Client.Framework.Vault.Interfaces.ExtensionHandlers;
using Autodesk.DataManagement.Client.Framework.Vault.Models.ExtensionHandlers;

namespace Autodesk.DataManagement.Client.ExtensionHandler.Acad
{
    internal class AceWdpFileReferenceProvider : IFileReferencesProvider, IExtensionHandlerProvider
    {
        /// <summary>
        /// Holds the attributes the .aepx file had before this call. It is written only when that
        /// file exists, so otherwise it keeps its previous value, which is zero on a new instance.
        /// </summary>
        private FileAttributes _orgAepxFileAttribute;

        private string _aepxFilePath = string.Empty;

        public void UpdateReferences(UpdateFileReferencesModel model)
        {
            if (model.GetUnprocessedReferences().Count() == 0)
            {
                return;
            }

            bool attributeChanged = false;
            try
            {
                string parentPath = model.SourceFile.FullPath;
                // Must run before either SetAepxFileAttribute call, because both read the path and
                // attributes this fills in.
                GetAepxFileAttributeInfo(parentPath);
                if ((_orgAepxFileAttribute & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    SetAepxFileAttribute(true);
                    attributeChanged = true;
                }

                using (WdpPatcher wdpPatcher = new WdpPatcher())
                {
                    foreach (FileReference reference in model.GetUnprocessedReferences())
                    {
                        string childPath = reference.Path.FullPath;
                        int refId;
                        // A RefId that is not a whole number leaves refId at 0, and that 0 is
                        // still passed to the patcher.
                        int.TryParse(reference.RefId, out refId);
                        if (IsAceConfigFile(childPath, wdpPatcher))
                        {
                            model.SetUpdateReferenceResult(reference.RefId, FileReferenceUpdateStatus.UpdateStatus.SUCCEEDED, Resource.SUCCESS);
                        }
                        else if (wdpPatcher.PatchWdpWithUpdatedDwg(parentPath, refId, childPath))
                        {
                            model.SetUpdateReferenceResult(reference.RefId, FileReferenceUpdateStatus.UpdateStatus.SUCCEEDED, Resource.SUCCESS);
                        }
                        else
                        {
                            model.SetUpdateReferenceResult(reference.RefId, FileReferenceUpdateStatus.UpdateStatus.FAILED, Resource.FAILED_TO_PATCH_WDP_WITH_UPDATED_DWG);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only traced, so any reference not yet given a result stays
                // unprocessed.
                Trace.WriteLine(ex);
            }
            finally
            {
                // The flag is restored only when this call cleared it, so an .aepx that was
                // already writable is left alone. The finally block also runs when patching
                // throws.
                if (attributeChanged)
                {
                    SetAepxFileAttribute(false);
                }
            }
        }

        private static bool IsAceConfigFile(string filePath, WdpPatcher wdpPatcher)
        {
            // For example, "C:\p\a.DWG" gives "DWG", which is matched against the blocked list
            // without regard to case. A path with no extension gives an empty string.
            string extension = Path.GetExtension(filePath).Replace(".", "");
            return wdpPatcher.GetBlockedExtentions().Contains(extension, StringComparer.OrdinalIgnoreCase);
        }

        private void GetAepxFileAttributeInfo(string parentPath)
        {
            // For example, "C:\p\proj.wdp" becomes "C:\p\proj.aepx".
            _aepxFilePath = Path.ChangeExtension(parentPath, ".aepx");
            FileInfo aepxFileInfo = new FileInfo(_aepxFilePath);
            if (aepxFileInfo.Exists)
            {
                _orgAepxFileAttribute = aepxFileInfo.Attributes;
            }
        }

        private void SetAepxFileAttribute(bool makeWritable)
        {
            if (!File.Exists(_aepxFilePath))
            {
                return;
            }

            if (makeWritable)
            {
                File.SetAttributes(_aepxFilePath, RemoveAttribute(File.GetAttributes(_aepxFilePath), FileAttributes.ReadOnly));
                return;
            }

            // ORs the saved attributes back onto the current ones. This restores ReadOnly but
            // leaves in place any flag set since then.
            File.SetAttributes(_aepxFilePath, File.GetAttributes(_aepxFilePath) | _orgAepxFileAttribute);
        }

        private static FileAttributes RemoveAttribute(FileAttributes attributes, FileAttributes attributesToRemove)
        {
            return attributes & ~attributesToRemove;
        }
    }
}
