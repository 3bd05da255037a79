/*
 * Extends the BOM file searcher with a way to feed it downloaded files before lookups.
 */
using Connectivity.Explorer.JobHandler.ExtractBOM.Vault;
using Connectivity.Services.BOM;

namespace Connectivity.Explorer.JobHandler.ExtractBOM
{
    public interface IFindInDownloadResult : IVaultFileSearcher
    {
        void AddDownloadResult(IDownloadResult fileDownloadResult);
    }
}
