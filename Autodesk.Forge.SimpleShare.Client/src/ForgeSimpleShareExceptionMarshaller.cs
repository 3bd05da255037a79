/*
 * Plugs into the fluent REST client through IExceptionMarshaller: Marshal reads only the status
 * code from the response and hands it, with the body text, to the exception.
 */
using Autodesk.Http.Fluent;
using System;
using System.Net.Http;

namespace Autodesk.Forge.SimpleShare.Client
{
    /// <summary> A failed share-service answer becomes a ForgeSimpleShareException with its status and body. </summary>
    internal class ForgeSimpleShareExceptionMarshaller : IExceptionMarshaller
    {
        public Exception Marshal(HttpResponseMessage response, string body)
        {
            return new ForgeSimpleShareException(response.StatusCode, body);
        }
    }

    public class ForgeSimpleShareException : Exception
    {
        /// <summary>
        /// The message gives the status as a number and as a name, as in 404 (NotFound), followed
        /// by the body.
        /// </summary>
        public ForgeSimpleShareException(System.Net.HttpStatusCode statusCode, string body)
            : base(string.Format("The share service answered {0} ({1}): {2}", (int)statusCode, statusCode, body))
        {
            StatusCode = statusCode;
        }

        public System.Net.HttpStatusCode StatusCode { get; }
    }
}
