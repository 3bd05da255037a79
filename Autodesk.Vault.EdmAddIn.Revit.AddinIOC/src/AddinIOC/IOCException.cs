using System;
using System.Runtime.Serialization;

namespace Autodesk.Vault.EdmAddIn.Revit.AddinIOC
{
    /// <summary>
    /// Raised by ClassFactory when a class cannot be registered, built or resolved.
    /// </summary>
    [Serializable]
    public class IOCException : Exception
    {
        public IOCException()
        {
        }

        public IOCException(string message) : base(message)
        {
        }

        public IOCException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected IOCException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
