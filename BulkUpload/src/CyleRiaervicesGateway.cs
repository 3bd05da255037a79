namespace BulkUpload
{
    using System;
    using System.Collections.Generic;
    using Autodesk.Connectivity.JobProcessor.Extensibility;
    using Autodesk.Connectivity.WebServices;
    using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
    using Autodesk.DataManagement.Client.Framework.Vault.Internal;
    using ConnectionServiceMethods = Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods;
    using BulkUpload.BApp;
    using Connectivity.Services.Job;
    using Job = Autodesk.Connectivity.WebServices.Job;

    /// <summary>
    /// A static class that is a data exchange gateway for the vault job services
    /// </summary>
    internal static class CyleRiaervicesGateway
    {
        /// <summary>
        /// Adds the job to the vault pending job queue. 
        /// </summary>
        /// <param name="fileId">Identifier of the checked in file.</param>     
        /// <param name="fileName">file name of files checked in.</param>     
        /// <returns>A job specific to specified vault and its settings.</returns>
        public static Job AddJob(long fileId, string fileName)
        {
            // The job is built for the current vault, and its parameters come from the job object,
            // not from the values entered here.
            var job = new DwfCreateJob(LoginHelper.Instance.Connection.Vault, fileId, fileName);

            // Two is only the starting capacity; all parameters the job defines are copied.
            var jobParamCollection = new List<JobParam>(2);

            foreach (var key in job.Params.Keys)
            {
                var jobParam = new JobParam() { Name = key, Val = job.Params[key] };
                jobParamCollection.Add(jobParam);
            }
            // If the resource is missing, the one-argument GetString fallback keeps the format
            // valid and the file name appears after the resource name.
            string jobDescription = string.Format(GeneralUtils.ResourceUtil.GetString("IDS_AUTOLOADER_JOB"), fileName);

            // The job is queued at priority 100; failures are not caught here and reach the
            // caller.
            return ConnectionServiceMethods.JobServiceMethods.AddJob(LoginHelper.Instance.Connection, job.JobType, jobDescription, jobParamCollection.ToArray(), 100);
        }

        /// <summary>
        /// Gets a boolean value indicating whether the job queue is on or off.
        /// </summary>
        /// <returns>True if the job queue is on else false.</returns>
        public static bool JobQueueEnabled
        {
            get
            {
                try
                {
                    // Any error while checking the queue is logged and read as the queue being
                    // off, so callers never get an exception from this property.
                    return ConnectionServiceMethods.JobServiceMethods.GetJobQueueEnabled(LoginHelper.Instance.Connection);
                }
                catch (Exception ex)
                {
                    BApplication.Instance.LogFile.Log(ex);
                    return false;
                }
            }
        }
    }

    /// <summary>
    /// Defines the behaviour of a adding job.
    /// </summary>
    public class JobSubmitResult
    {
        /// <summary>
        /// Gets the job object.
        /// </summary>
        public Job Job { private get; set; }

        /// <summary>
        /// Gets the error object.
        /// </summary>
        public Exception Error { get; set; }
    }
}
