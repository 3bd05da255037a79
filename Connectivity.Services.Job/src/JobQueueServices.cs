using System;
using Autodesk.Connectivity.WebServices;
using static Autodesk.Connectivity.WebServicesTools.WebServiceManager.Internal;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods;

namespace Connectivity.Services.Job
{
    /// <summary>
    /// Provides a set of member functions for operating upon the job queue. A
    /// job is a job object in the
    /// Autodesk.Connectivity.WebServices namespace. To preserve thread-safety, some of the methods
    /// in JobQueue instances are passed a Connection parameter, obtained from
    /// VaultConnection.
    /// </summary>
    public static class JobQueueServices
    {
        private static JobQueue m_service;

        /// <summary>
        /// Creates the JobQueue lazily on first use and drops it when the vault connection changes.
        /// The next access then builds a fresh instance and subscribes again, so only one handler
        /// is attached at a time.
        /// </summary>
        public static JobQueue Instance
        {
            get
            {
                if (m_service == null)
                {
                    m_service = new JobQueue(CommonProxyInfo.Instance);
                    CommonProxyInfo.Instance.VaultConnectionChanged += Proxy_VaultConnectionChanged;
                }

                return m_service;
            }
        }

        /// <summary>
        /// Unsubscribes as well as clearing, so that recreating the queue does not add duplicate
        /// handlers.
        /// </summary>
        private static void Proxy_VaultConnectionChanged(object sender, EventArgs e)
        {
            m_service = null;
            CommonProxyInfo.Instance.VaultConnectionChanged -= Proxy_VaultConnectionChanged;
        }
    }

}
