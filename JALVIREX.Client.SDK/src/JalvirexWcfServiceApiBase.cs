/*
 * Wraps calls to the generated WCF client so that transport errors reach callers as plain
 * exceptions. A derived class must assign m_jalvirexServiceClient before ExecuteMethod runs the
 * caller's action through it. Fault and communication failures go to helpers that always throw.
 * GetPropertiesArray turns an optional dictionary into the Property array the contracts use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using JALVIREX.Service.Contracts;
using JALVIREX.WcfClient.SDK;

namespace JALVIREX.Client.SDK
{
    /// <summary>
    /// An utility class which exposes api to interact with Jalvirex WCF Service.
    /// </summary>
    public class JalvirexWcfServiceApiBase
    {
        /// <summary>
        /// Assigned by the derived class during initialization; while it is null, ExecuteMethod
        /// throws instead of calling.
        /// </summary>
        protected JALVIREXServiceClient m_jalvirexServiceClient;

        /// <summary>
        /// Callers see true or an exception, because both catch handlers rethrow.
        /// </summary>
        public bool ExecuteMethod(Action<JALVIREXServiceClient> executeMethodAction)
        {
            if (m_jalvirexServiceClient == null)
            {
                throw new ArgumentNullException("m_jalvirexServiceClient", Resource.JalvirexWcfSvcApiClientNotInitEx);
            }
            try
            {
                m_jalvirexServiceClient.ExecuteMethod(srvClient => executeMethodAction(srvClient));
                return true;
            }
            catch (FaultException faultEx)
            {
                // FaultException derives from CommunicationException, so its catch must come first
                // or service faults would reach the communication handler.
                HandleFaultException(faultEx);
            }
            catch (CommunicationException commEx)
            {
                HandleCommunicationException(commEx);
            }
            return false;
        }

        protected void HandleFaultException(FaultException faultEx)
        {
            var svcEx = faultEx as FaultException<ServiceException>;
            if (svcEx != null)
            {
                // Typed ServiceException faults are rethrown with only the detail's message. Other
                // faults keep the fault's message and inner exception.
                throw ProcessServiceException(svcEx.Detail);
            }
            throw new Exception(faultEx.Message, faultEx.InnerException);
        }

        protected Exception ProcessServiceException(ServiceException svcEx)
        {
            Exception ex = null;
            if (svcEx != null)
            {
                ex = new Exception(svcEx.Message);
            }
            return ex;
        }

        protected void HandleCommunicationException(CommunicationException commEx)
        {
            throw new Exception(commEx.Message, commEx.InnerException);
        }

        protected Property[] GetPropertiesArray(IDictionary<string, string> properties)
        {
            List<Property> propertiesList = new List<Property>();
            // A null dictionary yields an empty array, not null. For example, {"a":"1"} gives one
            // Property with Name "a" and Value "1", in enumeration order.
            if (properties != null)
            {
                foreach (var prop in properties)
                {
                    Property property = new Property();
                    property.Name = prop.Key;
                    property.Value = prop.Value;
                    propertiesList.Add(property);
                }
            }
            return propertiesList.ToArray<Property>();
        }
    }
}
