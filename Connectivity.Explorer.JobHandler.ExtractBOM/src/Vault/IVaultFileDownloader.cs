/*
 * Downloads one file version with its dependents into a given directory and returns the result.
 */
using System.IO;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.JobHandler.ExtractBOM.Vault
{
    public interface IVaultFileDownloader
    {
        FileVersion File { get; }

        IDownloadResult ToDirectory(DirectoryInfo directory);
    }
}
