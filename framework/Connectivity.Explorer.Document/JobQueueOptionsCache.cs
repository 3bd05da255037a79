using Autodesk.Connectivity.WebServices;

namespace Connectivity.Explorer.Document
{
    /// <summary> The job-queue settings of the server, read once per sign-in through the running application's connection. </summary>
    public class JobQueueOptionsCache
    {
        private static JobQueueOptionsCache s_instance;
        private int? m_retryCount;

        public static JobQueueOptionsCache Instance
        {
            get { return s_instance ?? (s_instance = new JobQueueOptionsCache()); }
        }

        /// <summary> Forgets the settings read, so they are read from the server again. </summary>
        public static void ClearCache()
        {
            s_instance = null;
        }

        /// <summary> How many times the server tries a failed job again (0: never). </summary>
        public int JobQueueRetryDisplay
        {
            get
            {
                if (m_retryCount == null)
                    m_retryCount = VaultUtils.Connection.WebServiceManager.JobService.GetJobQueueRetryCount();
                return m_retryCount.Value;
            }
        }

        /// <summary> The most jobs the job queue view lists. </summary>
        public int JobQueueMaximumDisplay
        {
            get { return 1000; }
        }

        /// <summary> Whether the server's job queue takes jobs (asked each time). </summary>
        public bool JobQueueEnabled
        {
            get { return VaultUtils.Connection.WebServiceManager.JobService.GetJobQueueEnabled(); }
        }
    }
}
