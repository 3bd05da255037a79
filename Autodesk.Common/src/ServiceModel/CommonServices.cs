/*
 * Builds WCF service hosts and clients that all share the one binding-details object given at
 * construction. Hosts report the endpoint they opened through that shared object and clients read
 * it back. With NetTcpServiceBindingDetails, a client made here therefore connects to the port
 * that a host from the same instance actually opened. The shorter CreateHost overloads pass false
 * for metadata exchange and, where it is not given, for current-user-only authorization, then
 * delegate to the full overload.
 */
using System;
using System.Collections.Generic;

namespace Autodesk.Common.ServiceModel
{
    public sealed class CommonServices
    {
        private readonly IWcfServiceBindingDetails m_bindingDetails;

        public CommonServices(IWcfServiceBindingDetails bindingDetails)
        {
            if (bindingDetails == null)
            {
                throw new ArgumentNullException("bindingDetails");
            }

            m_bindingDetails = bindingDetails;
        }

        public WcfServiceHost CreateHost( 
            object singletonInstance, 
            IEnumerable<Type> implementedContracts, 
            Logging.ILogger logger,
            bool useMetadataExchange,
            bool currentUserOnly
            )
        {
            return new WcfServiceHost(singletonInstance, implementedContracts, m_bindingDetails, logger, useMetadataExchange, currentUserOnly);
        }

        public WcfServiceHost CreateHost(
            object singletonInstance, 
            IEnumerable<Type> implementedContracts, 
            Logging.ILogger logger
            )
        {
            return CreateHost(singletonInstance, implementedContracts, logger, false, false);
        }

        public WcfServiceHost CreateHost<T>( 
            T singletonInstance, 
            Logging.ILogger logger,
            bool useMetadataExchange,
            bool currentUserOnly
            )
        {
            // typeof(T) is the static type argument and not the instance's runtime type, so T
            // should be the service contract type, which is registered as the only contract.
            return CreateHost(singletonInstance, new[] { typeof(T) }, logger, useMetadataExchange, currentUserOnly);
        }

        public WcfServiceHost CreateHost<T>(
            T singletonInstance, 
            Logging.ILogger logger,
            bool currentUserOnly
            )
        {
            return CreateHost(singletonInstance, logger, false, currentUserOnly);
        }

        public WcfServiceClient<T> CreateClient<T>()
        {
            return new WcfServiceClient<T>(m_bindingDetails);
        }
    }
}
