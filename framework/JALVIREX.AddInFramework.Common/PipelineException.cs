using System;
using System.Runtime.Serialization;

namespace JALVIREX.AddInFramework.Common
{
    /// <summary>
    /// Wraps an error raised by a provider inside the add-in adapters (part 107); the core (part 123)
    /// unwraps it and reports the inner exception as the provider's own error.
    /// </summary>
    [Serializable]
    public class PipelineException : Exception
    {
        public PipelineException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected PipelineException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
