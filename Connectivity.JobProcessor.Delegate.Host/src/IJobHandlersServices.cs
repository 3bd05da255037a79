/*
 * Defines the WCF contract between clients and the job handler host: running a job by type,
 * listing enabled job types and capability mappings, checking availability, sending wake and sleep
 * notices, and ReleaseHanlderComObject.
 */
using System;
using System.ServiceModel;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.JobHandlers.Services
{
    [ServiceContract]
    public interface IJobHandlersServices
    {
        /// <summary>
        /// Sends the job fields, the Vault login details and a window handle together in one call.
        /// </summary>
        [OperationContract]
        JobHandlersServicesResult ExecuteJobHanlder(string jobType, long id, string vaultName,
            System.Collections.Generic.Dictionary<string, string> parms, string description,
            int priority, string username, string password, string server,
            AuthenticationFlags authType, IntPtr handle);

        [OperationContract]
        string[] GetEnabledJobTypes();

        [OperationContract]
        void ReleaseHanlderComObject();

        [OperationContract]
        CapabilitiesMappingData[] GetCapabilitiesMapping();

        [OperationContract]
        bool IsAvailable();

        [OperationContract]
        void NotifyWake();

        [OperationContract]
        void NotifySleep();
    }
}
