/*
 * Uploads local files into the vault through the document service, one at a time in the given
 * order. For each file UploadFiles checks references, finds or creates the target folder with
 * EnsureFolder, compares with the latest vault file through Content, lets the PreFileUpload
 * handlers decide, then adds or checks in the file. Every outcome, an exception included, becomes
 * one FileUploadResult per file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.FileSystem.JALVIREX;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Restrictions;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections
{
    public partial class FileManager
    {
        /// <summary>
        /// Checks in each local file of the settings into the vault folder at its relative path under
        /// the settings' vault path (folders are created as needed): a new file, or a new version of the
        /// file of that name there. PreFileUpload handlers may skip a file (an unchanged one is skipped
        /// unless a handler says otherwise); a file whose required reference is not among the files
        /// uploaded, and that the vault does not hold either, is left out (Unsynchronized). A file that
        /// fails is reported, not thrown.
        /// </summary>
        public UploadFilesResults UploadFiles(UploadFilesSettings settings)
        {
            DocumentService documents = m_connection.WebServiceManager.DocumentService;
            // The converter maps a local folder below LocalPath to the matching folder below
            // VaultPath.
            PathConverter converter = new PathConverter(settings.VaultPath, settings.LocalPath);
            // Full paths compared ignoring case, so a reference written as a relative path or in
            // other casing still matches a file in this upload.
            HashSet<string> uploaded = new HashSet<string>(settings.FilesToUpload.Select(f => Path.GetFullPath(f.FullPath)), StringComparer.OrdinalIgnoreCase);
            List<FileUploadResult> results = new List<FileUploadResult>();
            foreach (FilePathAbsolute localFile in settings.FilesToUpload)
            {
                try
                {
                    GetReferencesResult references = settings.OptionsExtensibility.OnGetFileReferences(this, localFile);
                    // A required child counts as missing only when it is neither part of this
                    // upload nor present on disk; optional references never block.
                    List<FileUploadRestriction> missing = references.References
                        .Where(r => r.IsRequired && !uploaded.Contains(Path.GetFullPath(r.Child)) && !System.IO.File.Exists(r.Child))
                        .Select(r => new FileUploadRestriction("The required reference " + r.Child + " is missing.")).ToList();
                    if (missing.Count > 0)
                    {
                        results.Add(new FileUploadResult(localFile, FileUploadResult.UploadStatus.Unsynchronized, restrictions: missing));
                        continue;
                    }

                    // Folders on the way are created before the handler is asked, so they stay
                    // even if the file is then skipped.
                    Folder folder = EnsureFolder(documents, converter.ToVaultFolder(new FolderPathAbsolute(Path.GetDirectoryName(localFile.FullPath))).FullPath);
                    byte[] content = System.IO.File.ReadAllBytes(localFile.FullPath);
                    Autodesk.Connectivity.WebServices.File existing = documents.GetLatestFilesByFolderId(folder.Id, true)
                        .FirstOrDefault(f => string.Equals(f.Name, localFile.FileName, StringComparison.OrdinalIgnoreCase));
                    // Sizes are compared first, so the vault copy is downloaded only when the
                    // sizes agree; a file new to the folder is never unchanged.
                    bool unchanged = existing != null && existing.FileSize == content.Length && Content(documents, existing).SequenceEqual(content);
                    UploadFilesSettings.PreFileUploadEventArgs pre = new UploadFilesSettings.PreFileUploadEventArgs(localFile, existing, unchanged);
                    if (settings.OptionsExtensibility.OnPreFileUpload(this, pre) == UploadFilesSettings.PreFileUploadResult.Skip)
                    {
                        results.Add(new FileUploadResult(localFile, FileUploadResult.UploadStatus.Skipped, existing));
                        continue;
                    }

                    DateTime lastWrite = System.IO.File.GetLastWriteTime(localFile.FullPath);
                    Autodesk.Connectivity.WebServices.File version;
                    // No file of that name in the folder means a first version; otherwise the
                    // existing file is checked out to this machine and checked in with the new
                    // content, keeping its file class and hidden flag.
                    if (existing == null)
                    {
                        version = documents.AddFile(folder.Id, localFile.FileName, settings.Comment, lastWrite, null, null, null, null, null,
                            FileClassification.None, false, content);
                    }
                    else
                    {
                        byte[] ignored;
                        documents.CheckoutFile(folder.Id, existing.Id, CheckoutFileOptions.Master, Environment.MachineName,
                            Path.GetDirectoryName(localFile.FullPath), settings.Comment, false, true, out ignored);
                        version = documents.CheckinFile(existing.MasterId, settings.Comment, false, lastWrite, null, null, null, null, null, false, null,
                            existing.FileClass, existing.Hidden, content);
                    }
                    results.Add(new FileUploadResult(localFile, FileUploadResult.UploadStatus.Success, version));
                }
                catch (Exception e)
                {
                    // Any exception, from the service or the disk, ends only this file's work and
                    // is kept on its Error result.
                    results.Add(new FileUploadResult(localFile, FileUploadResult.UploadStatus.Error, exception: e));
                }
            }
            return new UploadFilesResults(results);
        }

        /// <summary> The vault folder at the path, with any missing folders on the way created. </summary>
        private static Folder EnsureFolder(DocumentService documents, string vaultPath)
        {
            Folder folder = documents.GetFolderRoot();
            // Skip(1) drops the first path segment, taken as the root itself; for segments A, B, C
            // the walk starts at the root and looks up or adds B, then C beneath it.
            foreach (string name in vaultPath.Split(new[] { VaultFilePathAbsolute.Separator }, StringSplitOptions.RemoveEmptyEntries).Skip(1))
            {
                // A null child list counts as no children; names match ignoring case, and a
                // missing one is added as a non-library folder.
                Folder child = (documents.GetFoldersByParentId(folder.Id, false) ?? new Folder[0])
                    .FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
                folder = child ?? documents.AddFolder(name, folder.Id, false);
            }
            return folder;
        }

        private static byte[] Content(DocumentService documents, Autodesk.Connectivity.WebServices.File file)
        {
            byte[] content;
            documents.DownloadFile(file.Id, true, out content);
            // A null download becomes an empty array so the byte comparison in UploadFiles can
            // run.
            return content ?? new byte[0];
        }
    }
}
