using System;

namespace Autodesk.Connectivity.JobProcessor.Extensibility
{
    /// <summary>
    /// A job that can't be run as queued. With exponential back-off the queue may retry it later;
    /// without, the job fails for good. displayToUser marks a message written for the user; its
    /// message is the job's error either way.
    /// </summary>
    public class JobFrameworkException : Exception
    {
        public JobFrameworkException(string message, bool exponentialBackOff = true, bool displayToUser = false) : base(message)
        {
            AllowRetry = exponentialBackOff;
        }

        public bool AllowRetry { get; private set; }
    }
}
