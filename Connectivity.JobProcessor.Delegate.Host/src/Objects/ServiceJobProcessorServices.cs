/*
 * Gives a job handler its per-job services: a Vault connection set internally, an Inventor server
 * object started only when first needed, and logging that also collects every message in Errors.
 * Dispose logs out of Vault and releases the Inventor object, so it should be called after the job
 * finishes.
 */
using System.Collections.Generic;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using System;
using InventorServiceWrapper;
using Connectivity.JobHandlers.Services.Utils;
using System.Configuration;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.JobHandlers.Services.Objects
{
    /// <summary>
    /// A service-local implementation of IJobProcessorServices
    /// </summary>
    internal sealed class ServiceJobProcessorServices : IJobProcessorServices, IDisposable
    {
        private readonly List<string> m_errors = new List<string>();
        private readonly IJob m_job;
        private Connection m_vaultConnection;
        private InventorServerService m_inventorService;
        private const string m_logMessage = "Job {0} | {1} | {2}";

        private const string LOG_LEVEL = "LogLevel";
        private int m_logLevel;

        public ServiceJobProcessorServices()
        {
            // A missing or non-numeric LogLevel setting leaves m_logLevel at 0.
            int.TryParse(ConfigurationManager.AppSettings[LOG_LEVEL], out m_logLevel);
        }

        public ServiceJobProcessorServices(IJob job): this()
        {
            // Log(string, MessageType) reads this job's Id and JobType, so that overload needs an
            // instance built with this constructor.
            m_job = job;            
        }

        public bool AllowRetry { get; set; } = true;

        public Connection Connection
        {
            get
            {
                return m_vaultConnection;
            }
            internal set
            {
                m_vaultConnection = value;
            }
        }

        public object InventorObject
        {
            get
            {
                // The Inventor server starts on the first read and is then reused, but each read
                // asks it for the object again.
                if (m_inventorService == null)
                {
                    m_inventorService = new InventorServerService(false);
                }
                return m_inventorService.GetInventorObject();
            }
        }

        public List<string> Errors
        {
            get
            {
                return m_errors;
            }
        }

        #region logging

        /// <summary>
        /// Every message goes into Errors whatever its type, Info included; the message is also
        /// written as "Job 42 | TypeName | msg", but only for Debug, Error and Info.
        /// </summary>
        public void Log(string msg, MessageType type)
        {
            // Add to Errors list
            // This will hold all errors that were encountered while processing a job
            m_errors.Add(msg);

            string logMsg = string.Format(m_logMessage, m_job.Id, m_job.JobType, msg);

            if (type == MessageType.Debug)
            {
                LogHelper.Log(logMsg, MessageType.Debug);
            }
            else if (type == MessageType.Error)
            {
                LogHelper.Log(logMsg, MessageType.Error);
            }
            else if (type == MessageType.Info)
            {
                LogHelper.Log(logMsg, MessageType.Info);
            }
        }

        public void Log(Exception ex, string msg)
        {
            // Add to Errors list
            m_errors.Add(msg);

            LogHelper.Log(ex, msg);
            // When LogLevel is 1, the full exception text, stack trace included, is also logged as
            // an Error.
            if (m_logLevel == 1)
            {
                    //Logs exception in ConnectivityService log if enabled
                    LogHelper.Log(ex.ToString(), MessageType.Error);
            }
        }
        #endregion

        public void ReportProgress(int percentComplete)
        {
        }

        public void Dispose()
        {
            // Release the Vault connection
            if (m_vaultConnection != null)
            {
                // Logs out of the connection that was given through Connection; if no connection
                // was ever set, this step is skipped.
                JobHelper.LogoutFromVault(m_vaultConnection);
            }

            // Release the Inventor object
            m_inventorService?.Release();
        }
    }
}
