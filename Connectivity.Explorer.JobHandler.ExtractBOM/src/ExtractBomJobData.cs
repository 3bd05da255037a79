/*
 * Wraps an ExtractBOMJob as IJobData and fetches the job's file version from the server only on
 * first access to Entity, keeping it for later calls.
 */
using Autodesk.Connectivity.JobProcessor.Extensibility;
using Connectivity.Application.VaultBase;
using Connectivity.Services.Document;
using Connectivity.Services.Job.Objects;

namespace Connectivity.Explorer.JobHandler.ExtractBOM
{
    public class ExtractBomJobData : IJobData<FileVersion>
    {
        private readonly ExtractBOMJob _job;
        private FileVersion _file;

        public ExtractBomJobData(ExtractBOMJob job)
        {
            _job = job;
        }

        public IJob Job
        {
            get { return _job; }
        }

        public FileVersion Entity
        {
            get
            {
                // The lookup by the job's file master id runs once; if it yields a null
                // FileVersion, the next access looks it up again.
                if (_file == null)
                {
                    var file = DocServices.Instance.GetFileByMasterId(ConnectionManager.Instance.Connection, _job.FileMasterId);
                    _file = file.FileVersion;
                }
                return _file;
            }
        }
    }
}
