using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;
using static Autodesk.Connectivity.WebServicesTools.WebServiceManager.Internal;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods;
using System;

namespace Connectivity.Services.Job
{
    public class JobQueue
    {
        private CommonProxyInfo m_proxyInfo;

        public JobQueue(CommonProxyInfo proxyInfo)
        {
            m_proxyInfo = proxyInfo;
        }


        /// <summary>
        /// Adds a new job to the queue.
        /// </summary>
        /// <param name="vdfConn">The connection to use</param>
        /// <param name="type">The type of the job to add. This cannot be null.</param>
        /// <param name="jobParams">The parameters for this job.</param>
        /// <param name="description">The description of this job. This cannot be null or an empty
        /// string.</param>
        /// <param name="priority">The priority of this job. Jobs of higher priority are serviced
        /// first.</param>
        /// <returns>The job that was just added.</returns>

        public Job AddJob(
             Connection vdfConn,
             string type,
             List<JobParamInfo> jobParams,
             string description,
             int priority)
        {
            // Converts each name/value pair into a web-service JobParam, keeping the list order.
            JobParam[] newJobParams = new JobParam[jobParams.Count];
            int count = 0;
            foreach (JobParamInfo jpInfo in jobParams)
            {
                JobParam newParam = new JobParam();
                newParam.Name = jpInfo.Name;
                newParam.Val = jpInfo.Value;
                newJobParams[count++] = newParam;
            }

            Autodesk.Connectivity.WebServices.Job newJob =
                JobServiceMethods.AddJob(vdfConn, type, description, newJobParams, priority);

            return new Job(vdfConn, newJob);
        }

        public Job ReserveNextJob(Connection vdfConn,
                                  List<string> jobTypes, string clientName)
        {
            // The service call takes an array, so the list of job types is copied into one first.
            string[] strJobTypes = new string[jobTypes.Count];
            jobTypes.CopyTo(strJobTypes);
            Autodesk.Connectivity.WebServices.Job newJob =
                JobServiceMethods.ReserveNextJob(vdfConn, strJobTypes, clientName);
            return new Job(vdfConn, newJob);
        }

        public void UnReserveJobsByClientName(Connection vdfConn, string clientName)
        {
            JobServiceMethods.UnReserveJobsByClientName(vdfConn, clientName);
        }

        public void DeleteJob(Connection vdfConn, Job job)
        {
            JobServiceMethods.DeleteJobById(vdfConn, job.Id);
        }

        public void ResubmitJob(Connection vdfConn, Job job)
        {
            // Raises the proxy's BeginCall notification before the resubmit. This is the only
            // method here that does so.
            m_proxyInfo.BeginCall.Invoke(this, EventArgs.Empty);

            JobServiceMethods.ResubmitJob(vdfConn, job.Id);
        }

        public List<Job> GetJobsByDate(Connection vdfConn, int maxCount,
                                       DateTime fromDate, out bool moreJobsAvailable)
        {
            // Asks for one job more than maxCount. The extra job only signals whether more exist
            // and is never returned. For example, with maxCount 50, getting 51 jobs means more are
            // available and 50 are returned.
            Autodesk.Connectivity.WebServices.Job[] jobs =
                JobServiceMethods.GetJobsByDate(vdfConn, maxCount + 1, fromDate);
            if (jobs != null)
            {
                List<Job> myJobs = new List<Job>();
                foreach (var theJob in jobs)
                {
                    myJobs.Add(new Job(vdfConn, theJob));
                }

                // One extra job is pulled from the server. If we got all maxCount + 1 jobs,
                // we know there are more jobs available past this date/time.
                if (myJobs.Count == (maxCount + 1))
                {
                    myJobs.RemoveAt(maxCount);
                    moreJobsAvailable = true;
                }
                else
                {
                    moreJobsAvailable = false;
                }

                return myJobs;
            }

            // When the service returns null, the method returns null rather than an empty list.
            moreJobsAvailable = false;
            return null;
        }

        public void UpdateJobSuccess(Connection vdfConn, long id)
        {
            JobServiceMethods.UpdateJobSuccess(vdfConn, id);
        }

        public void UpdateJobFailure(Connection vdfConn, long id, string statusMsg, bool allowRetry)
        {
            JobServiceMethods.UpdateJobFailure(vdfConn, id, statusMsg, allowRetry);
        }

        public bool GetJobQueueEnabled(Connection vdfConn)
        {
            return JobServiceMethods.GetJobQueueEnabled(vdfConn);
        }

        public void SetJobQueueEnabled(Connection vdfConn, bool bEnabled)
        {
            JobServiceMethods.SetJobQueueEnabled(vdfConn, bEnabled);
        }
    }
}
