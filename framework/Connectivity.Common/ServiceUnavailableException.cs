using System;

namespace Connectivity.Common
{
    /// <summary>Raised when a server service the client needs (such as the job queue) cannot be reached.</summary>
    public class ServiceUnavailableException : Exception
    {
        public ServiceUnavailableException(string message) : base(message)
        {
        }

        public ServiceUnavailableException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
