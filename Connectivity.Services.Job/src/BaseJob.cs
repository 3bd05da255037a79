using System;
using System.Collections.Generic;
using Autodesk.Connectivity.JobProcessor.Extensibility;

namespace Connectivity.Services.Job
{
    /// <summary>
    /// A job of one type: built by the client to be queued (vault, description, type and
    /// parameters) or rebuilt by a job handler from the queued job.
    /// </summary>
    public abstract class BaseJob : IJob
    {
        /// <summary>Priority given to a new job.</summary>
        public const int DefaultPriority = 10;

        protected BaseJob(string vaultName, string description)
        {
            VaultName = vaultName;
            Description = description;
            Priority = DefaultPriority;
        }

        /// <summary>Rebuilds the job from a queued job whose type starts with jobTypePrefix.</summary>
        protected BaseJob(IJob job, string jobTypePrefix)
        {
            if (job.JobType == null || !job.JobType.StartsWith(jobTypePrefix, StringComparison.OrdinalIgnoreCase))
                throw new JobFrameworkException(Resource.errorJobTypeError, false);
            Id = job.Id;
            JobType = job.JobType;
            VaultName = job.VaultName;
            Description = job.Description;
            Priority = DefaultPriority;
        }

        /// <summary>The queued job's id; 0 for a job not queued yet.</summary>
        public long Id { get; protected set; }
        public string VaultName { get; protected set; }
        public string Description { get; protected set; }
        public string JobType { get; protected set; }
        public int Priority { get; set; }

        /// <summary>The name/value pairs to queue as the job's parameters.</summary>
        public abstract Dictionary<string, string> Params { get; }
    }
}
