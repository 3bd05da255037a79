/*
 * Contract the handler uses: check CanRun on the job's file data, then call Run.
 */
using Connectivity.Services.Document;

namespace Connectivity.Explorer.JobHandler.ExtractBOM
{
    public interface IExtractBomJobRunner
    {
        bool CanRun(IJobData<FileVersion> job);
        void Run(IJobData<FileVersion> job);
    }
}
