/*
 * Carries one file master id between a job this program queues and the same job read back from an
 * IJob. The creating constructor formats a description from the file name and provider and builds
 * the job type. The IJob constructor parses FileMasterId from the job's parameters, and Params
 * writes it back under that one key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using Connectivity.Services.Job;

namespace Connectivity.Services.Job.Objects
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ExtractBOMJob : BaseJob
    {
        public const string ExtractBOMJobTypePrefix = "Autodesk.Vault.ExtractBOM";
        public const string ParamName_FileMasterId = "FileMasterId";

        public ExtractBOMJob(string vaultName, long fileMasterId, string fileName, string provider, string jobTail)
            : base(vaultName, string.Format(Resource.extractBOMJobDescription, fileName, provider))
        {
            // For example, jobTail "ipt" gives "Autodesk.Vault.ExtractBOM.ipt".
            JobType = string.Join(".", ExtractBOMJobTypePrefix, jobTail);
            FileMasterId = fileMasterId;
        }

        public ExtractBOMJob(IJob job)
            : base(job, "Autodesk.Vault.ExtractBOM")
        {
            try
            {
                // Any exception from the lookup or the conversion is replaced by
                // JobFrameworkException with the parameter error text.
                FileMasterId = Convert.ToInt64(job.Params[ParamName_FileMasterId]);
            }
            catch
            {
                throw new JobFrameworkException(Resource.errorJobParamError, true);
            }
        }

        public long FileMasterId { get; }

        public override Dictionary<string, string> Params
        {
            get
            {
                return new Dictionary<string, string>
                {
                    { ParamName_FileMasterId, FileMasterId.ToString() }
                };
            }
        }
    }
}
