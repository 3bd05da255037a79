using System;

namespace Autodesk.Connectivity.JobProcessor.Extensibility
{
    /// <summary>
    /// A job that can't be run as queued. With exponential back-off the queue may retry it later;
    /// without, the job fails for good.
    /// </summary>
    public class JobFrameworkException : Exception
    {
        public JobFrameworkException(string message, bool exponentialBackOff) : base(message)
        {
            AllowRetry = exponentialBackOff;
        }

        public bool AllowRetry { get; private set; }
    }
}
