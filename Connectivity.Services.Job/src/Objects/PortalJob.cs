/*
 * Gives typed, read-only access to the parameters of a queued sync job. The constructor accepts
 * only an IJob whose type starts with the sync prefix, ignoring case, and keeps it. Each property
 * then looks up one parameter in that job on every read. A missing required parameter raises
 * JobFrameworkException with the parameter error text, while a missing scheduled job id reads as
 * 0.
 */
using System;
using Autodesk.Connectivity.JobProcessor.Extensibility;

namespace Connectivity.Services.Job.Objects
{
    public class PortalJob
    {
        public const string PortalJobTypePrefix = "Autodesk.Vault.Sync";
        public const string ParamName_PortalName = "PortalName";
        public const string ParamName_ScheduledJobId = "ScheduledJobID";
        public const string ParamName_EntityId = "EntityId";
        public const string ParamName_EntityIds = "EntityIds";
        public const string ParamName_PermanentId = "PermanentId";
        public const string ParamName_PermanentIds = "PermanentIds";

        public enum JobTypes
        {
            ManualPush,
            ManualPull,
            Push,
            Pull,
            Sync
        }

        /// <summary>
        /// The wrapped job, whose Params every property reads on each access.
        /// </summary>
        private IJob m_job;


        public PortalJob(IJob job)
        {
            // For example, "autodesk.vault.sync.push" passes because the comparison is invariant
            // and case-insensitive; any other type fails before the job is stored.
            if (!job.JobType.StartsWith(PortalJobTypePrefix, StringComparison.InvariantCultureIgnoreCase))
            {
                throw new JobFrameworkException(Resource.errorJobTypeError, true);
            }

            m_job = job;
        }

        public string PortalName
        {
            get
            {
                if (!m_job.Params.ContainsKey(ParamName_PortalName))
                {
                    throw new JobFrameworkException(Resource.errorJobParamError, true);
                }

                return m_job.Params[ParamName_PortalName];
            }
        }

        public long EntityId
        {
            get
            {
                if (!m_job.Params.ContainsKey(ParamName_EntityId))
                {
                    throw new JobFrameworkException(Resource.errorJobParamError, true);
                }

                // The value is stored as text and converted on each read, so a non-numeric value
                // surfaces here rather than in the constructor.
                return Convert.ToInt64(m_job.Params[ParamName_EntityId]);
            }
        }

        /// <summary>
        /// Returned as the raw string; splitting or decoding the list is left to the caller.
        /// </summary>
        public string EntityIdsSerialized
        {
            get
            {
                if (!m_job.Params.ContainsKey(ParamName_EntityIds))
                {
                    throw new JobFrameworkException(Resource.errorJobParamError, true);
                }

                return m_job.Params[ParamName_EntityIds];
            }
        }

        public string PermanentId
        {
            get
            {
                if (!m_job.Params.ContainsKey(ParamName_PermanentId))
                {
                    throw new JobFrameworkException(Resource.errorJobParamError, true);
                }

                return m_job.Params[ParamName_PermanentId];
            }
        }

        public string PermanentIdsSerialized
        {
            get
            {
                if (!m_job.Params.ContainsKey(ParamName_PermanentIds))
                {
                    throw new JobFrameworkException(Resource.errorJobParamError, true);
                }

                return m_job.Params[ParamName_PermanentIds];
            }
        }

        public long ScheduledJobID
        {
            get
            {
                if (!m_job.Params.ContainsKey(ParamName_ScheduledJobId))
                {
                    // Unlike the other properties, a missing value is not an error here and yields
                    // 0.
                    return 0;
                }

                return Convert.ToInt64(m_job.Params[ParamName_ScheduledJobId]);
            }
        }
    }
}
