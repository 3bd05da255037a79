// Stand-in for the document server's job queue service (Autodesk.Connectivity.WebServices.JobService):
// the queue lives in the store; a reserved job is held by its client until it is updated.
using System;
using System.Linq;
using Autodesk.Connectivity.WebServices.Store;

namespace Autodesk.Connectivity.WebServices
{
    public partial class JobService : WebServiceBase
    {
        public Job AddJob(string jobType, string description, JobParam[] paramArray, int priority)
        {
            if (string.IsNullOrEmpty(jobType) || string.IsNullOrEmpty(description))
                throw Fault(ErrorNotFound, "A job needs a type and a description.");
            return Write((d, u) => Queue(d, u, jobType, description, paramArray, priority));
        }

        /// <summary> Adds a ready job to the queue of the store being changed. </summary>
        internal static Job Queue(StoreData d, StoreUser u, string jobType, string description, JobParam[] paramArray, int priority)
        {
            Job job = new Job
            {
                Id = d.NewId(), Typ = jobType, Descr = description, Priority = priority, StatusCode = JobStatus.Ready,
                ParamArray = paramArray ?? new JobParam[0], VaultId = KnowledgeVaultService.VaultId,
                CreateDate = DateTime.UtcNow, CreateUserId = u.Id, CreateUserName = u.Name
            };
            d.Jobs.Add(job);
            return job;
        }

        /// <summary>
        /// Reserves the ready job of one of the types with the highest priority, the oldest first;
        /// null when there is none or the queue is disabled.
        /// </summary>
        public Job ReserveNextJob(string[] jobTypes, string clientName)
        {
            return Write((d, u) =>
            {
                if (!d.JobQueueEnabled)
                    return null;
                QueueDueScheduledJobs(d);
                Job job = d.Jobs.Where(j => j.StatusCode == JobStatus.Ready && j.RetryDate.ToUniversalTime() <= DateTime.UtcNow && jobTypes.Contains(j.Typ, StringComparer.OrdinalIgnoreCase))
                    .OrderByDescending(j => j.Priority).ThenBy(j => j.Id).FirstOrDefault();
                if (job != null)
                {
                    job.StatusCode = JobStatus.Running;
                    job.ClientName = clientName;
                    job.ReserveDate = DateTime.UtcNow;
                }
                return job;
            });
        }

        public void UnReserveJobsByClientName(string clientName)
        {
            Write((d, u) =>
            {
                foreach (Job job in d.Jobs.Where(j => j.StatusCode == JobStatus.Running && j.ClientName == clientName))
                {
                    job.StatusCode = JobStatus.Ready;
                    job.ClientName = null;
                }
            });
        }

        /// <summary>A job that succeeded leaves the queue.</summary>
        public void UpdateJobSuccess(long jobId)
        {
            Write((d, u) => { JobOf(d, jobId); d.Jobs.RemoveAll(j => j.Id == jobId); });
        }

        /// <summary>A failed job stays in the queue as failed, or ready again for later when a retry is allowed and left (JobService.Retry.cs).</summary>
        public void UpdateJobFailure(long jobId, string failureMessage, bool allowRetry)
        {
            Write((d, u) =>
            {
                Job job = JobOf(d, jobId);
                job.StatusCode = allowRetry && ScheduleRetry(job) ? JobStatus.Ready : JobStatus.Failure;
                job.StatusMsg = failureMessage;
                job.ClientName = null;
            });
        }

        public void ResubmitJob(long jobId)
        {
            Write((d, u) =>
            {
                Job job = JobOf(d, jobId);
                job.StatusCode = JobStatus.Ready;
                job.StatusMsg = null;
                ClearRetry(job);
                job.ClientName = null;
            });
        }

        public void DeleteJobById(long jobId)
        {
            Write((d, u) => { JobOf(d, jobId); d.Jobs.RemoveAll(j => j.Id == jobId); });
        }

        /// <summary>At most maxJobs jobs created at or after startDate, the oldest first.</summary>
        public Job[] GetJobsByDate(int maxJobs, DateTime startDate)
        {
            DateTime start = startDate.ToUniversalTime();
            return Read((d, u) => d.Jobs.Where(j => j.CreateDate >= start).OrderBy(j => j.CreateDate).ThenBy(j => j.Id).Take(maxJobs).ToArray());
        }

        public bool GetJobQueueEnabled()
        {
            return Read((d, u) => d.JobQueueEnabled);
        }

        public void SetJobQueueEnabled(bool enabled)
        {
            Write((d, u) => { d.JobQueueEnabled = enabled; });
        }

        private static Job JobOf(StoreData d, long jobId)
        {
            Job job = d.Jobs.FirstOrDefault(j => j.Id == jobId);
            if (job == null)
                throw Fault(ErrorNotFound, "No job with id " + jobId + ".");
            return job;
        }
    }

    public partial class KnowledgeVaultService : WebServiceBase
    {
        /// <summary>The store holds one vault.</summary>
        public const long VaultId = 1;

        public KnowledgeVault[] GetAllKnowledgeVaults()
        {
            return Read((d, u) => new[] { new KnowledgeVault { Id = VaultId, Name = d.VaultName } });
        }
    }
}
