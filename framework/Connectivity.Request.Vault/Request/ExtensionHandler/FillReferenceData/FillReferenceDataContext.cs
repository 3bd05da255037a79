using System;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Runtime;

namespace Connectivity.Request.Document.Request.ExtensionHandler.FillReferenceData
{
    /// <summary>
    /// What filling the reference data of one link type runs with: the link type's handler (null
    /// when no loaded request library holds one) and the context it is called in.
    /// </summary>
    public class FillReferenceDataContext
    {
        public FillReferenceDataContext(string dependencyType, IFillReferenceDataExtensionHandler handler, RequestContext requestContext)
        {
            DependencyType = dependencyType;
            Handler = handler;
            RequestContext = requestContext;
        }

        public string DependencyType { get; private set; }

        public IFillReferenceDataExtensionHandler Handler { get; private set; }

        public RequestContext RequestContext { get; private set; }

        /// <summary> The message with the exception's message added on a line of its own. </summary>
        public static string AppendExceptionMessage(string message, Exception e)
        {
            return string.IsNullOrEmpty(message) ? e.Message : message + Environment.NewLine + e.Message;
        }
    }
}
