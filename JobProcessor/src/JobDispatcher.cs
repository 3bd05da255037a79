using System;
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using Connectivity.JobHandlers.Services.Utils;
using Connectivity.JobHandlers;
using Connectivity.JobHandlers.Services.Request;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.JobHandlers.Services.Objects;
using System.Configuration;

namespace JobProcessor
{
	/// <summary>
	/// This class does 'the work' - ie. logs into Vault, checks for jobs to execute and then executes them
	/// </summary>
	class JobDispatcher: IDisposable
	{
        /// <summary>
        /// Handlers receive the job and either Success or Failure; ExecuteJob raises JobCompleted
        /// only when no exception escapes it.
        /// </summary>
        public delegate void JobCompletedEventHandler(IJob j, JobOutcome outcome);
        public delegate void JobStartedEventHandler(IJob j);
        /// <summary>
        /// Filled by RefreshVaultMap and rebuilt in full whenever an id is missing from it.
        /// </summary>
        private Dictionary<long, string> mVaultIdToNameMap;
        public event JobCompletedEventHandler JobCompleted;
        public event JobStartedEventHandler JobStarted;

        public Connection Connection;
        private IntPtr m_handle;

        /// <summary>
        /// Jobs that we will handle
        /// </summary>
        private static List<string> mJobTypes = new List<string>();
        /// <summary>
        /// Shared by every dispatcher; once filled it is never refreshed, so a change to the
        /// enabled job types only shows after the list is emptied or the process restarts.
        /// </summary>
        public static List<string> JobTypes
        {
            get { return mJobTypes; }
        }

        /// <summary>
        /// Connect to Vault
        /// </summary>
        public JobDispatcher(string username, string password, string server, AuthenticationFlags authType, IntPtr handle)
        {
            // Kept so each job handler request can be given the same window handle used for
            // sign-in.
            m_handle = handle;

            // login
            Connection = JobHelper.LoginToVault(username, password, "", server, authType, handle);

            // reset jobs that were reserved by this process if it crashed last time
            JobServiceMethods.UnReserveJobsByClientName(Connection, JobProcessorConfig.Instance.ClientName);
        }

        /// <summary>
        /// Pull a job from the queue, pass it on for execution.
        /// </summary>
        /// <returns>True if a job was found, false otherwise</returns>
        public bool ExecuteNextJob()
        {
            // check the cache to see what jobs are enabled
            //  - if none, get from Vault
            if (mJobTypes == null)
            {
                // The field can be swapped for request.Result below, so guard against it ever
                // becoming null.
                mJobTypes = new List<string>();
            }

            // refresh list of types
            if (mJobTypes.Count == 0)
            {
                GetEnabledJobTypesRequest request = new GetEnabledJobTypesRequest();
                ServiceRequestManager.Instance.Execute(request);
                if (request.Result != null)
                {
                    // A null result leaves the list empty, so the vault is asked again on the next
                    // call.
                    mJobTypes = request.Result;
                }
            }

            // only look for jobs if there are any types for us
            if (mJobTypes.Count == 0)
            {
                // With no enabled types nothing is reserved, and callers see the same result as an
                // empty queue.
                return false;
            }

            // grab next job, return if none were found..
            Autodesk.Connectivity.WebServices.Job queuedJob = JobServiceMethods.ReserveNextJob(Connection, mJobTypes.ToArray(), JobProcessorConfig.Instance.ClientName);
            // No job of the enabled types is waiting, or none could be reserved for this client
            // name.
            if (queuedJob == null)
            {
                return false;
            }

            try
            {
                double delayIn;
                if (double.TryParse(ConfigurationManager.AppSettings["DelayNewJobExecutionInSeconds"], out delayIn))
                {
                    // Only a job created within the last delayIn seconds is held back, and it is
                    // held for the full delay, not the time remaining. With a delay of 30 and a
                    // job created 10 seconds ago, the sleep is 30 seconds. The job is already
                    // reserved during the wait.
                    if (delayIn>0 && Convert.ToDateTime(queuedJob.CreateDate).AddSeconds(delayIn) >= DateTime.Now)
                    {
                        System.Threading.Thread.Sleep((int)(delayIn*1000));
                    }
                }
            }
            catch
            {
            }

            // create a Job object from the queued job
            Connectivity.JobHandlers.Services.Objects.Job job = null;
            // A failure while building the job leaves job null; the failure is then reported
            // against the queued job's id.
            try
            {
                job = CreateJobFromQueuedJob(queuedJob);
                ExecuteJob(job);
            }
            catch (Exception ex)
            {
                ReportJobOutcome(job ?? new Connectivity.JobHandlers.Services.Objects.Job(queuedJob.Typ, queuedJob.Id, null, null, queuedJob.Descr, queuedJob.Priority), ex);
            }

            // True means a job was reserved, whatever its outcome.
            return true;
        }

        private Connectivity.JobHandlers.Services.Objects.Job CreateJobFromQueuedJob(Autodesk.Connectivity.WebServices.Job queuedJob)
        {
            // get the vault name
            string vaultName = GetVaultName(queuedJob.VaultId);

            // build up the param dictionary
            Dictionary<string, string> paramDict = new Dictionary<string, string>();
            foreach (JobParam param in queuedJob.ParamArray)
            {
                // Add throws on a repeated parameter name, and the job is then reported as failed
                // through the catch in ExecuteNextJob.
                paramDict.Add(param.Name, param.Val);
            }

            return new Connectivity.JobHandlers.Services.Objects.Job(
                queuedJob.Typ, queuedJob.Id, vaultName, paramDict, queuedJob.Descr, queuedJob.Priority);
        }

        /// <summary>
        /// Because jobs are passed to us with a Vault Id, we need to convert that to a vault
        /// name that we can use.
        /// </summary>
        /// <returns>Vault name, or throw exception if not found</returns>
        private string GetVaultName(long vaultId)
        {
            // test if we have this info
            if (mVaultIdToNameMap == null || !mVaultIdToNameMap.ContainsKey(vaultId))
            {
                // null or not found, get the current vault list and use that
                RefreshVaultMap();

                // if we still didn't find it, then something bad is happening...
                if (!mVaultIdToNameMap.ContainsKey(vaultId))
                {
                    // Thrown only after a fresh vault list still lacks the id.
                    throw new Exception(string.Format(Resource.errorNoVaultFound, vaultId.ToString()));
                }
            }

            return mVaultIdToNameMap[vaultId];
        }

        /// <summary>
        /// retrieve the vaultId->vaultName info from Vault
        /// </summary>
        private void RefreshVaultMap()
        {
            // reset the cache
            mVaultIdToNameMap = new Dictionary<long, string>();

            // reload
            KnowledgeVault[] vaultArray = KnowledgeVaultServiceMethods.GetAllKnowledgeVaults(Connection);
            foreach (KnowledgeVault v in vaultArray)
            {
                mVaultIdToNameMap.Add(v.Id, v.Name);
            }
        }

        /// <summary>
        /// Do the grunt work: pass the job on to the job handler service and report the result
        /// </summary>
        private JobOutcome ExecuteJob(Connectivity.JobHandlers.Services.Objects.Job job)
        {
            // raise notification event to indicate we are beginning execution of a new job
            JobStarted(job);

            // write to log
            string jobDetail = string.Format(Resource.LogMessage, job.Id, job.JobType, job.Description);
            // The dashed lines bracket each job's entries in the log.
            LogHelper.Log("-------" + (jobDetail) + "-------", MessageType.Information);
            LogHelper.Log(Resource.startLogMessage, MessageType.Information);

            // Stays Success only when the handler service returns a result that reports success.
            JobOutcome outcome = JobOutcome.Success;

            try
            {
                //call to appDomain service
                Credentials cred = JobProcessorConfig.Instance.UserCredentials;
                ExecuteJobHandlerRequest request = new ExecuteJobHandlerRequest(job.JobType, job.Id, job.VaultName,
                    job.Params, job.Description, job.Priority, cred.UserName, cred.Password, cred.Server, cred.AuthType,
                    m_handle);
                // The handler runs in a separate service, so a failed job comes back as a result
                // and not as an exception here.
                ServiceRequestManager.Instance.Execute(request);

                if (request.Result != null)
                {
                    List<string> errors = new List<string>(request.Result.Errors);
                    outcome = request.Result.Result ? JobOutcome.Success : JobOutcome.Failure;
                    // The handler decides whether the vault may retry a failed job.
                    ReportJobOutcome(job, outcome, errors, request.Result.AllowRetry);
                }
                else
                {
                    // A null result is treated as a failure that the vault may retry.
                    string error = "The new job processor service is not responding.";
                    List<string> errors = new List<string>();
                    errors.Add(error);
                    outcome = JobOutcome.Failure;
                    ReportJobOutcome(job, outcome, errors);
                }
            }
            catch(Exception e)
            {
                outcome = JobOutcome.Failure;
                ReportJobOutcome(job, e);
            }
            finally
            {
                // Runs for every outcome so the log block for the job is always closed.
                LogHelper.Log(string.Format("{0} | {1}", job.Description, outcome.ToString()), MessageType.Information);
                LogHelper.Log(Resource.endLogMessage, MessageType.Information);
                LogHelper.Log("----------------------------------", MessageType.Information);
            }

            // notify of completion
            JobCompleted(job, outcome);

            // The caller ignores this value; the real outcome goes out through ReportJobOutcome
            // and JobCompleted.
            return JobOutcome.Success;
        }

        /// <summary>
        /// Report the result of the job (ie. success or failure) back to Vault
        /// </summary>
        /// <param name="job">job to report on</param>
        /// <param name="outcome">success or failure</param>
        /// <param name="errors">if failure, error(s)</param>
        private void ReportJobOutcome(Connectivity.JobHandlers.Services.Objects.Job job, JobOutcome outcome, List<string> errors, bool allowRetry = true)
        {
            try
            {
                if (outcome == JobOutcome.Success)
                {
                    // update vault
                    JobServiceMethods.UpdateJobSuccess(Connection, job.Id);
                }
                else
                {
                    // Stays empty when errors is null, so the failure is reported with no message.
                    string errorCombined = string.Empty;
                    // for multiple errors just concat into a big string
                    if (errors != null)
                    {
                        for (int i=0; i<errors.Count; i++)
                        {
                            string error = errors[i];
                            errorCombined += error;

                            // The separator goes only between entries: two errors give "a;b", one
                            // gives "a".
                            if (errors.Count > (i+1))
                            {
                                errorCombined += ";";
                            }
                        }
                    }

                    JobServiceMethods.UpdateJobFailure(Connection, job.Id, errorCombined, allowRetry);
                }
            }
            catch (Exception ex)
            {
                // A failed status update is only logged, so the job stays reserved in the vault
                // until this client unreserves it at the next connect.
                LogHelper.Log(ex, "Unable to update job success/failure");
            }
        }
        /// <summary>
        /// Overload for exceptions; the message is built from the exception and the vault may
        /// always retry.
        /// </summary>
        private void ReportJobOutcome(Connectivity.JobHandlers.Services.Objects.Job job, Exception ex, bool allowRetry = true)
        {
            try
            {
                string error = Connectivity.JobHandlers.Services.Utils.JobHelper.ParseExceptionErrorMessage(ex);
                LogHelper.Log(ex, error);
                JobServiceMethods.UpdateJobFailure(Connection, job.Id, error, allowRetry);
            }
            catch (Exception exc)
            {
                LogHelper.Log(exc, "Unable to update job success/failure");
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Signs out once; later calls do nothing because Connection is cleared.
        /// </summary>
        public void Dispose()
        {
            if (Connection != null)
            {
                JobHelper.LogoutFromVault(this.Connection);
                Connection = null;
            }
        }

        #endregion
    }
}
