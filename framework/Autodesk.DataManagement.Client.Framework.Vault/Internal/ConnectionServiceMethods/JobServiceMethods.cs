/*
 * Passes job-queue and knowledge-vault calls to the services held by a connection's
 * WebServiceManager, with the arguments unchanged and the service's result returned as is. Each
 * method looks the service up through conn at call time, so a null conn throws
 * NullReferenceException. A connection that ConnectionManager.LogOut has signed out has had its
 * manager disposed, so it should not be passed here. No method catches or retries anything, so
 * service faults reach the caller.
 */
using System;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods
{
    /// <summary>The job service's calls made under a connection.</summary>
    public static partial class JobServiceMethods
    {
        /// <summary>
        /// The caller sets the priority and parameters, and the Job the service creates comes back
        /// to the caller.
        /// </summary>
        public static Job AddJob(Connection conn, string jobType, string description, JobParam[] paramArray, int priority)
        {
            return conn.WebServiceManager.JobService.AddJob(jobType, description, paramArray, priority);
        }

        /// <summary>
        /// Returns whatever the service hands out for the given job types; no null or empty check
        /// is made here.
        /// </summary>
        public static Job ReserveNextJob(Connection conn, string[] jobTypes, string clientName)
        {
            return conn.WebServiceManager.JobService.ReserveNextJob(jobTypes, clientName);
        }

        public static void UnReserveJobsByClientName(Connection conn, string clientName)
        {
            conn.WebServiceManager.JobService.UnReserveJobsByClientName(clientName);
        }

        public static void DeleteJobById(Connection conn, long jobId)
        {
            conn.WebServiceManager.JobService.DeleteJobById(jobId);
        }

        public static void ResubmitJob(Connection conn, long jobId)
        {
            conn.WebServiceManager.JobService.ResubmitJob(jobId);
        }

        public static Job[] GetJobsByDate(Connection conn, int maxJobs, DateTime startDate)
        {
            return conn.WebServiceManager.JobService.GetJobsByDate(maxJobs, startDate);
        }

        public static void UpdateJobSuccess(Connection conn, long jobId)
        {
            conn.WebServiceManager.JobService.UpdateJobSuccess(jobId);
        }

        /// <summary>
        /// The failure message and allowRetry go to the service exactly as given; this layer makes
        /// no retry decision.
        /// </summary>
        public static void UpdateJobFailure(Connection conn, long jobId, string failureMessage, bool allowRetry)
        {
            conn.WebServiceManager.JobService.UpdateJobFailure(jobId, failureMessage, allowRetry);
        }

        public static bool GetJobQueueEnabled(Connection conn)
        {
            return conn.WebServiceManager.JobService.GetJobQueueEnabled();
        }

        /// <summary>
        /// This flips the queue on the server for every client, not just this connection;
        /// GetJobQueueEnabled reads the same flag back.
        /// </summary>
        public static void SetJobQueueEnabled(Connection conn, bool enabled)
        {
            conn.WebServiceManager.JobService.SetJobQueueEnabled(enabled);
        }
    }

    /// <summary>The knowledge-vault service's calls made under a connection.</summary>
    public static partial class KnowledgeVaultServiceMethods
    {
        /// <summary>
        /// Uses the same pattern as the job calls, through the knowledge-vault service of the
        /// connection.
        /// </summary>
        public static KnowledgeVault[] GetAllKnowledgeVaults(Connection conn)
        {
            return conn.WebServiceManager.KnowledgeVaultService.GetAllKnowledgeVaults();
        }
    }
}
