/*
 * Exception type for the Revit link handler, with the usual constructors so it can be thrown with
 * or without a message and inner exception. The protected constructor rebuilds an instance from
 * serialized data.
 */
using System;
using System.Runtime.Serialization;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitLinkHandler
{
    public class RevitLinkHandlerException : Exception
    {
        public RevitLinkHandlerException()
        {
        }

        public RevitLinkHandlerException(string message) : base(message)
        {
        }

        public RevitLinkHandlerException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected RevitLinkHandlerException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
