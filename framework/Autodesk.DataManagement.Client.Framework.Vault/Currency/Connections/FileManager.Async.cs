/*
 * Runs acquisition on a thread-pool task, one file at a time, turning each file's exception into a
 * Failure result so the remaining files still run.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections
{
    public partial class FileManager
    {
        /// <summary>Acquires the files of the settings one by one on a worker; a file that fails is reported, not thrown.</summary>
        public Task<AcquireFilesResults> AcquireFilesAsync(AcquireFilesSettings settings)
        {
            return Task.Run(() =>
            {
                List<FileAcquisitionResult> results = new List<FileAcquisitionResult>();
                foreach (AcquireFilesSettings.Entry entry in settings.Entries)
                {
                    // Each entry gets its own single-file settings, so an exception is tied to one
                    // file and does not stop the others.
                    AcquireFilesSettings single = new AcquireFilesSettings(settings.Connection, settings.UseWorkingFolder);
                    single.AddFileToAcquire(entry.File, entry.Option, entry.Path);
                    FileAcquisitionResult.AcquisitionStatus status = FileAcquisitionResult.AcquisitionStatus.Success;
                    try
                    {
                        AcquireFiles(single);
                    }
                    catch (Exception)
                    {
                        // Only a thrown exception marks Failure; what AcquireFiles returns for the
                        // file is not looked at, so each file that does not throw counts as
                        // Success.
                        status = FileAcquisitionResult.AcquisitionStatus.Failure;
                    }
                    results.Add(new FileAcquisitionResult(entry.File, status));
                }
                return new AcquireFilesResults(results);
            });
        }
    }
}
