/*
 * Wraps the document service's file calls for one connection. AcquireFiles first may move each
 * entry's local path under the common vault path, then consults the settings' handlers, then per
 * entry checks out and/or downloads the file, writes it to disk with optional metadata and reports
 * progress; the async and upload parts of FileManager work on the same connection.
 */
using System.Collections.Generic;
using System.IO;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections
{
    /// <summary>The file operations of a connection: file versions by id, download and checkout.</summary>
    public partial class FileManager
    {
        private readonly Connection m_connection;

        internal FileManager(Connection connection)
        {
            m_connection = connection;
        }

        /// <summary>The versions with the ids, by id.</summary>
        public IDictionary<long, FileIteration> GetFilesByIterationIds(IEnumerable<long> iterationIds)
        {
            // Files are keyed by the ids the service returns, so an id it does not return is
            // absent and a repeated id leaves one entry.
            List<long> ids = new List<long>(iterationIds);
            Dictionary<long, FileIteration> result = new Dictionary<long, FileIteration>();
            foreach (Autodesk.Connectivity.WebServices.File file in m_connection.WebServiceManager.DocumentService.GetFilesByIds(ids.ToArray()))
                result[file.Id] = new FileIteration(m_connection, file);
            return result;
        }

        /// <summary>
        /// Downloads (and checks out) each file of the settings to its path, asking the settings'
        /// PreFileAcquire handlers first (a cancel stops the rest) and telling PostFileAcquire the
        /// outcome; a downloaded file gets its local vault metadata.
        /// </summary>
        public AcquireFilesResults AcquireFiles(AcquireFilesSettings settings)
        {
            List<FileAcquisitionResult> results = new List<FileAcquisitionResult>();
            int done = 0;
            // Paths are rewritten before any handler runs, so PreAcquire and PreFileAcquire see
            // the final locations.
            PlaceUnderCommonVaultPath(settings);
            // A true answer from PreAcquire stops everything before any file is touched, returning
            // an empty result list flagged with true.
            if (settings.OptionsExtensibility.OnPreAcquire(this, settings))
                return new AcquireFilesResults(results, true);
            foreach (AcquireFilesSettings.Entry entry in settings.Entries)
            {
                AcquireFilesSettings.PreFileAcquisitionResult pre = settings.OptionsExtensibility.OnPreFileAcquire(this, entry.File, entry.Path);
                // Cancelled ends the loop at once; results gathered so far are returned, flagged
                // with true, and the remaining entries get no result.
                if (pre == AcquireFilesSettings.PreFileAcquisitionResult.Cancelled)
                    return new AcquireFilesResults(results, true);
                if (pre == AcquireFilesSettings.PreFileAcquisitionResult.Skip)
                {
                    FileAcquisitionResult skipped = new FileAcquisitionResult(entry.File, FileAcquisitionResult.AcquisitionStatus.NoOp);
                    results.Add(skipped);
                    settings.OptionsExtensibility.OnPostFileAcquire(this, skipped);
                    continue;
                }
                Autodesk.Connectivity.WebServices.File file = entry.File.File;
                // Without a path the file goes into the current working directory under its vault
                // name.
                string path = entry.Path != null ? entry.Path.FullPath : Path.Combine(Directory.GetCurrentDirectory(), file.Name);
                byte[] content;
                // Checkout and download are separate bits of the option: checkout alone reports
                // Success without writing a file, and when downloading too its bytes are replaced
                // by DownloadFile's.
                if ((entry.Option & AcquireFilesSettings.AcquisitionOption.Checkout) != 0)
                    m_connection.WebServiceManager.DocumentService.CheckoutFile(file.FolderId, file.Id, Autodesk.Connectivity.WebServices.CheckoutFileOptions.Master,
                        System.Environment.MachineName, Path.GetDirectoryName(path), string.Empty, false, true, out content);
                if ((entry.Option & AcquireFilesSettings.AcquisitionOption.Download) == 0)
                {
                    results.Add(new FileAcquisitionResult(entry.File, FileAcquisitionResult.AcquisitionStatus.Success));
                    continue;
                }
                m_connection.WebServiceManager.DocumentService.DownloadFile(file.Id, true, out content);
                string folder = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(folder))
                    Directory.CreateDirectory(folder);
                // A read-only attribute on an existing file is cleared first, since WriteAllBytes
                // cannot overwrite a read-only file.
                if (System.IO.File.Exists(path))
                    System.IO.File.SetAttributes(path, FileAttributes.Normal);
                System.IO.File.WriteAllBytes(path, content ?? new byte[0]);
                if (settings.CreateMetaDataFile)
                    Internal.VaultLocalFileMetaDataUtils.WriteMetaData(new Autodesk.DataManagement.Client.Framework.Currency.FilePathAbsolute(path), file.Id, file.Cksum);
                FileAcquisitionResult result = new FileAcquisitionResult(entry.File, FileAcquisitionResult.AcquisitionStatus.Success);
                results.Add(result);
                settings.OptionsExtensibility.OnPostFileAcquire(this, result);
                done++;
                // Only downloaded entries advance done, but the percentage divides by all entries:
                // with four entries, the second download reports 2 * 100 / 4 = 50.
                if (settings.OptionsExtensibility.ProgressHandler != null)
                    settings.OptionsExtensibility.ProgressHandler.ReportProgress(file.Name, null, done * 100 / settings.Entries.Count);
            }
            return new AcquireFilesResults(results);
        }
    }
}
