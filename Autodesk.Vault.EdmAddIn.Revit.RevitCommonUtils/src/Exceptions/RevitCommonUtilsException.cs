using System;
using System.Runtime.Serialization;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    /// <summary>
    /// An error of the add-in's common utilities whose message is meant for the user; the job
    /// processor's exceptions derive from it.
    /// </summary>
    [Serializable]
    public class RevitCommonUtilsException : Exception
    {
        public RevitCommonUtilsException()
        {
        }

        public RevitCommonUtilsException(string message)
            : base(message)
        {
        }

        public RevitCommonUtilsException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected RevitCommonUtilsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
