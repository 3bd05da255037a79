/*
 * Hosts a supplied singleton service object over WCF, trying candidate endpoints from the binding
 * details in order until one opens. StartAsync builds a fresh ServiceHost for each candidate and
 * adds one endpoint per implemented contract. It can also add metadata exchange and a current-user
 * authorization manager, then reports the endpoint that opened through UsedEndpoint. The host is
 * kept in m_serviceHost, which StopAsync and Dispose close and clear.
 */
namespace Autodesk.Common.Windows.ServiceModel
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.ServiceModel.Description;
    using System.ServiceModel.Channels;
    using System.Threading.Tasks;
    using System.Linq;
    using Autodesk.Common.Logging;

    /// <summary>
    /// Represents a host managing a supplied WCF contract implementation.
    /// </summary>
    public sealed class WcfServiceHost : IDisposable
    {
        private readonly Object m_singletonInstance;
        private readonly IEnumerable<Type> m_implementedContracts;
        /// <summary>
        /// The only field that changes after construction: StartAsync replaces it on each attempt,
        /// so it holds the host from the latest attempt.
        /// </summary>
        private ServiceHost m_serviceHost;
        private readonly Boolean m_useMetadataExchange;
        private readonly IWcfServiceBindingDetails m_bindingDetails;
        private readonly Boolean m_currentUserOnly;
        private readonly ILogger m_logger;

        internal WcfServiceHost(
            Object singletonInstance,
            IEnumerable<Type> implementedContracts,
            IWcfServiceBindingDetails bindingDetails,
            ILogger logger,
            Boolean useMetadataExchange,
            Boolean currentUserOnly)
        {
            m_singletonInstance = singletonInstance;
            m_implementedContracts = implementedContracts;
            m_useMetadataExchange = useMetadataExchange;
            m_bindingDetails = bindingDetails;
            m_currentUserOnly = currentUserOnly;
            this.m_logger = logger;
        }

        /// <summary>
        /// Hosts the specified WCF service.
        /// </summary>
        /// <returns>A task which completes when the service is being hosted.</returns>
        public async Task StartAsync()
        {
            var binding = m_bindingDetails.CreateBinding();
            // Materialized once so Count and indexing stay stable; if the list is empty the loop
            // never runs, no host is created and StartAsync completes without hosting anything.
            var endpoints = m_bindingDetails.PossibleEndpoints().ToList();
            
            for (int i = 0; i < endpoints.Count; i++)
            {
                // A fresh host per candidate means endpoints added in an earlier attempt are not
                // carried over; the binding object is shared across attempts.
                this.m_serviceHost = new ServiceHost(this.m_singletonInstance);
                try
                {
                    // A one-second close timeout bounds how long Close in Dispose waits; any
                    // failure setting it is ignored and the default remains.
                    this.m_serviceHost.CloseTimeout = new TimeSpan(0, 0, 1);
                }
                catch
                {
                }

                var endpointUri = endpoints[i];
                try
                {
                    foreach (var contract in m_implementedContracts)
                    {
                        this.m_serviceHost.AddServiceEndpoint(contract, binding, endpointUri);
                    }

                    if (this.m_useMetadataExchange)
                    {
                        var behavior = m_serviceHost.Description.Behaviors.Find<ServiceMetadataBehavior>();

                        if (behavior == null)
                        {
                            behavior = new ServiceMetadataBehavior();
                            this.m_serviceHost.Description.Behaviors.Add(behavior);
                        }

                        var mexUri = new Uri(endpointUri.AbsoluteUri + "/mex");
                        this.m_serviceHost.AddServiceEndpoint(typeof(IMetadataExchange), m_bindingDetails.CreateMexBinding(), mexUri);
                    }

                    if (this.m_currentUserOnly)
                    {
                        // These authorization settings apply to every endpoint on this host, and
                        // the authorization manager receives the logger.
                        this.m_serviceHost.Authorization.PrincipalPermissionMode = PrincipalPermissionMode.UseAspNetRoles;
                        this.m_serviceHost.Authorization.ServiceAuthorizationManager = new Autodesk.Common.ServiceModel.CurrentUserOnlyAuthorizationManager(m_logger);
                    }

                    await Task.Factory.FromAsync(this.m_serviceHost.BeginOpen, this.m_serviceHost.EndOpen, null);
                    // Runs only after the open succeeds, so the binding details learn which
                    // candidate is actually in use.
                    this.m_bindingDetails.UsedEndpoint(endpointUri);
                }
                catch (AddressAlreadyInUseException)
                {
                    // A busy address or an invalid operation moves on to the next candidate, and
                    // only the last candidate's failure reaches the caller; other exception types
                    // escape on any attempt.
                    if (i == endpoints.Count -1)
                    {
                        throw;
                    }

                    continue;
                }
                catch (InvalidOperationException)
                {
                    if (i == endpoints.Count - 1) 
                    {
                        throw;
                    }

                    continue;
                }
                // Reached only when the open succeeds, ending the search.
                break;
            }
        }

        /// <summary>
        /// Asynchronously stops the hosting of the WCF contract
        /// </summary>
        /// <returns>A task that completes when the WCF hosting has been stopped.</returns>
        public async Task StopAsync()
        {
            // Closing can block up to the close timeout, so it runs on the thread pool.
            await Task.Run(() => 
            {
                this.Dispose();
            });
        }

        public void Dispose()
        {
            // The null check makes repeated calls, or a call before StartAsync, do nothing.
            if (null != this.m_serviceHost)
            {
                this.m_serviceHost.Close();
                this.m_serviceHost = null;
            }
        }
    }
}
