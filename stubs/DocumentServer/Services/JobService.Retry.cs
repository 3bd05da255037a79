// Stand-in for the document server's job retries: a job that failed with a retry allowed is queued
// again for later, with exponential back-off, at most RetryCount times; the tries are counted in
// the job's "RetriesCount" parameter. After the last try the job stays failed until resubmitted.
using System;
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public partial class Job
    {
        /// <summary>A ready job is not reserved before this time.</summary>
        public DateTime RetryDate { get; set; }
    }

    public partial class JobService
    {
        public const int RetryCount = 3;
        public static readonly TimeSpan RetryInterval = TimeSpan.FromMinutes(1);
        private const string RetriesParam = "RetriesCount";

        /// <summary>Counts one more try and sets when it may run; false when the tries are spent.</summary>
        private static bool ScheduleRetry(Job job)
        {
            JobParam retries = job.ParamArray.FirstOrDefault(p => p.Name == RetriesParam);
            int count = retries == null ? 0 : int.Parse(retries.Val);
            if (count >= RetryCount)
                return false;
            if (retries == null)
            {
                retries = new JobParam { Name = RetriesParam };
                job.ParamArray = job.ParamArray.Concat(new[] { retries }).ToArray();
            }
            retries.Val = (count + 1).ToString();
            job.RetryDate = DateTime.UtcNow + TimeSpan.FromTicks(RetryInterval.Ticks << count);
            return true;
        }

        private static void ClearRetry(Job job)
        {
            job.ParamArray = job.ParamArray.Where(p => p.Name != RetriesParam).ToArray();
            job.RetryDate = DateTime.MinValue;
        }
    }
}
