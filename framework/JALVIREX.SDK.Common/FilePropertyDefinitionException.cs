using System;
using System.Runtime.Serialization;

namespace JALVIREX.SDK.Common
{
    /// <summary>
    /// A property definition that the provider's property configuration does not hold; expected, so
    /// the provider base classes do not log it.
    /// </summary>
    [Serializable]
    public class FilePropertyDefinitionException : Exception
    {
        public FilePropertyDefinitionException(string message) : base(message)
        {
        }

        protected FilePropertyDefinitionException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
