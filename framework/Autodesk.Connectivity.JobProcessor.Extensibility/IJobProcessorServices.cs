using System;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.Connectivity.JobProcessor.Extensibility
{
    /// <summary>
    /// What the job processor offers a job handler while it runs a job.
    /// </summary>
    public interface IJobProcessorServices
    {
        /// <summary>The connection signed in for the job's vault.</summary>
        Connection Connection { get; }

        /// <summary>Whether the queue may retry the job after it failed.</summary>
        bool AllowRetry { get; set; }

        void Log(string message, MessageType type);

        void Log(Exception ex, string message);
    }
}
