/*
 * Creates and stores a file BOM for one file version. CanRun refuses files that already have a
 * BOM. Run downloads the file and its dependents into a fresh temp directory, passes the download
 * to the file searcher, generates the BOM from the downloaded master record and saves it back to
 * the file. The download result is disposed when Run ends, on failure as well.
 */
using System;
using System.IO;
using System.Reflection;
using Connectivity.Explorer.JobHandler.ExtractBOM.Vault;
using Connectivity.Services.Document;
using Connectivity.Common;
using Connectivity.Services.BOM;
using DataManagement.Common.Logging.Manager;
using Autodesk.Connectivity.WebServices;

namespace Connectivity.Explorer.JobHandler.ExtractBOM
{
    public class ExtractBomJobRunner : IExtractBomJobRunner
    {
        /// <summary>
        /// Internal delegate so the directory source can be replaced; by default each call gets a
        /// new directory named by a fresh GUID.
        /// </summary>
        internal Func<DirectoryInfo> GetTempDirectory = () => FileSystemRequest.GetTemporaryDirectory(Guid.NewGuid().ToString());

        private readonly ILogger _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IVaultContext _vaultContext;
        private readonly IFindInDownloadResult _fileSearcher;

        internal class ExtractFileBomException : Exception
        {
            public ExtractFileBomException(FileVersion file) 
                : base(string.Format("Failed to generate file BOM for file '{0}'", file.Name))
            {
            }
        }
         
        public ExtractBomJobRunner(IVaultContext vaultContext, IFindInDownloadResult fileSearcher)
        {
            _vaultContext = vaultContext;
            _fileSearcher = fileSearcher;
        }

        public bool CanRun(IJobData<FileVersion> job)
        {
            if(_vaultContext.HasFileBom(job.Entity))
            {
                _log.WarnFormat("The file '{0}' has already a file BOM! Updating existing BOM is currently not supported", job.Entity.File.Name);
                return false;
            }
            return true;
        }

        public void Run(IJobData<FileVersion> job)
        {
            using (var fileDownloadResult = _vaultContext
                                            .Download(job.Entity)
                                            .ToDirectory(GetTempDirectory()))
            {
                // Registers the downloaded dependencies and the project file with the shared
                // searcher before the BOM is generated from the same download.
                _fileSearcher.AddDownloadResult(fileDownloadResult);
                BOM fileBom = _vaultContext.GenerateFileBom(fileDownloadResult.Master);
                // A null BOM becomes ExtractFileBomException, which the handler's catch turns into
                // a Failure outcome.
                if(fileBom == null)
                {
                    throw new ExtractFileBomException(job.Entity);
                }
                _vaultContext.SetFileBom(job.Entity, fileBom);
            }
        }
    }
}
