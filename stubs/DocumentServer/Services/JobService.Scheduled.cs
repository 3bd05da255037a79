// Stand-in for the document server's scheduled jobs (Autodesk.Connectivity.WebServices.JobService):
// a scheduled job is kept in the store with its first run and its period in minutes; when the job
// processor reserves its next job, every schedule that is due queues one job (its parameters plus
// "ScheduledJobID") and moves on to its next run (a period of 0 runs once and ends the schedule).
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices.Store;

namespace Autodesk.Connectivity.WebServices.Store
{
    public partial class StoreData
    {
        public List<SchedJob> ScheduledJobs = new List<SchedJob>();
    }
}

namespace Autodesk.Connectivity.WebServices
{
    public class SchedJob
    {
        public long Id { get; set; }
        public string Typ { get; set; }
        public string Descr { get; set; }
        public int Priority { get; set; }
        public JobParam[] ParamArray { get; set; }
        public DateTime NextRunDate { get; set; }
        public int Period { get; set; }
    }

    public partial class JobService
    {
        public const string ScheduledJobIdParam = "ScheduledJobID";

        public SchedJob AddScheduledJob(string jobType, string description, JobParam[] paramArray, int priority, DateTime startDate, int period)
        {
            if (string.IsNullOrEmpty(jobType) || string.IsNullOrEmpty(description))
                throw Fault(ErrorNotFound, "A job needs a type and a description.");
            return Write((d, u) =>
            {
                SchedJob job = new SchedJob
                {
                    Id = d.NewId(), Typ = jobType, Descr = description, Priority = priority,
                    ParamArray = paramArray ?? new JobParam[0], NextRunDate = startDate.ToUniversalTime(), Period = period
                };
                d.ScheduledJobs.Add(job);
                return job;
            });
        }

        public SchedJob[] GetScheduledJobs()
        {
            return Read((d, u) => d.ScheduledJobs.ToArray());
        }

        public void DeleteScheduledJob(long scheduledJobId)
        {
            Write((d, u) =>
            {
                if (d.ScheduledJobs.RemoveAll(j => j.Id == scheduledJobId) == 0)
                    throw Fault(ErrorNotFound, "No scheduled job with id " + scheduledJobId + ".");
            });
        }

        /// <summary>Queues one job for each schedule that is due and sets its next run.</summary>
        private static void QueueDueScheduledJobs(StoreData d)
        {
            DateTime now = DateTime.UtcNow;
            foreach (SchedJob sched in d.ScheduledJobs.Where(s => s.NextRunDate <= now).ToList())
            {
                d.Jobs.Add(new Job
                {
                    Id = d.NewId(), Typ = sched.Typ, Descr = sched.Descr, Priority = sched.Priority, StatusCode = JobStatus.Ready,
                    ParamArray = sched.ParamArray.Concat(new[] { new JobParam { Name = ScheduledJobIdParam, Val = sched.Id.ToString() } }).ToArray(),
                    VaultId = KnowledgeVaultService.VaultId, CreateDate = now
                });
                if (sched.Period <= 0)
                {
                    d.ScheduledJobs.Remove(sched);
                    continue;
                }
                while (sched.NextRunDate <= now)
                    sched.NextRunDate = sched.NextRunDate.AddMinutes(sched.Period);
            }
        }
    }
}
