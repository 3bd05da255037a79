using System;

namespace DynamoService
{
    /// <summary>
    /// Exception for Dynamo Service command 
    /// </summary>
    [Serializable]
    public class DynamoServiceException : Exception
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public DynamoServiceException()
        {
        }

        /// <summary>
        /// Constructor with error message
        /// </summary>
        /// <param name="message">message for exception</param>
        public DynamoServiceException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// Constructor with error message and inner exception
        /// </summary>
        /// <param name="message">Error message</param>
        /// <param name="innerException">Inner exception</param>
        public DynamoServiceException(String message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
