using System.Collections.Generic;
using System.Web.Services.Protocols;
using Microsoft.Web.Services3;

namespace Connectivity.Proxies.Utils
{
    /// <summary>
    /// Calls a web method of a proxy by name and waits for the answer. When the server no longer
    /// knows the ticket, a proxy that can sign in again does so and the call is made once more.
    /// </summary>
    public class SyncWebService
    {
        private readonly WebServicesClientProtocol m_service;

        public SyncWebService(WebServicesClientProtocol service)
        {
            m_service = service;
            ExtendedRequestInfo = new Dictionary<string, string>();
        }

        /// <summary>Name/value pairs that label the request, such as the vault and file iteration.</summary>
        public Dictionary<string, string> ExtendedRequestInfo { get; private set; }

        public object CallMethod(string methodName, params object[] args)
        {
            object argOut = null;
            return CallMethod(methodName, args, ref argOut);
        }

        /// <summary>Calls the method; argOut gets the method's out values as an object array.</summary>
        public object CallMethod(string methodName, object[] args, ref object argOut)
        {
            object[] outValues;
            object result;
            try
            {
                result = m_service.InvokeService(methodName, args, out outValues);
            }
            catch (SoapException e)
            {
                ISecurityService security = m_service as ISecurityService;
                if (security == null || SoapExceptionParser.GetErrorCode(e) != SoapExceptionParser.BadTicketErrorCode)
                    throw;
                security.ReSignIn();
                result = m_service.InvokeService(methodName, args, out outValues);
            }
            argOut = outValues;
            return result;
        }
    }
}
