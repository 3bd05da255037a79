using System.IO;
using Autodesk.Connectivity.JobProcessor.Extensibility;

namespace JobProcessorTests
{
    /// <summary>
    /// A job handler for the dispatcher tests: "Test.Succeed" writes the file named by its Out
    /// parameter; "Test.FailNoRetry" fails for good; "Test.FailRetry" fails in a way that may be retried.
    /// </summary>
    public class TestJobHandler : IJobHandler
    {
        public bool CanProcess(string jobType)
        {
            return jobType == "Test.Succeed" || jobType == "Test.FailNoRetry" || jobType == "Test.FailRetry";
        }

        public JobOutcome Execute(IJobProcessorServices context, IJob job)
        {
            if (job.JobType == "Test.FailNoRetry")
            {
                throw new JobFrameworkException("bad parameters", false);
            }
            if (job.JobType == "Test.FailRetry")
            {
                throw new IOException("output folder busy");
            }
            File.WriteAllText(job.Params["Out"], job.VaultName + " " + context.Connection.UserName);
            return JobOutcome.Success;
        }

        public void OnJobProcessorStartup(IJobProcessorServices context) { }
        public void OnJobProcessorShutdown(IJobProcessorServices context) { }
        public void OnJobProcessorWake(IJobProcessorServices context) { }
        public void OnJobProcessorSleep(IJobProcessorServices context) { }
    }
}
