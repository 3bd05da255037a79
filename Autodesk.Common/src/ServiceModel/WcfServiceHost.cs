/*
 * Hosts one singleton service object under WCF on the first candidate endpoint from the binding
 * details that opens. For each candidate in order, StartAsync builds a fresh ServiceHost with one
 * endpoint per contract, an optional metadata exchange endpoint and optional current-user-only
 * authorization. It then reports the endpoint that opened back through UsedEndpoint. StopAsync and
 * Dispose close the host, or abort it if it has faulted.
 */
namespace Autodesk.Common.ServiceModel
{
    using Autodesk.Common.Logging;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.Threading.Tasks;

    public sealed class WcfServiceHost : IDisposable
    {
        private readonly object m_singletonInstance;

        private readonly IEnumerable<Type> m_implementedContracts;

        private ServiceHost m_serviceHost;
        private readonly bool m_useMetadataExchange;
        private readonly IWcfServiceBindingDetails m_bindingDetails;
        private readonly bool m_currentUserOnly;
        private readonly ILogger m_logger;

        internal WcfServiceHost(
            object singletonInstance, 
            IEnumerable<Type> implementedContracts, 
            IWcfServiceBindingDetails bindingDetails,
            ILogger logger,
            bool useMetadataExchange,
            bool currentUserOnly
            )
        {
            m_singletonInstance = singletonInstance;
            m_implementedContracts = implementedContracts;
            m_useMetadataExchange = useMetadataExchange;
            m_bindingDetails = bindingDetails;
            m_currentUserOnly = currentUserOnly;
            m_logger = logger;
        }

        public async Task StartAsync()
        {
            var binding = m_bindingDetails.CreateBinding();
            // With an empty list the loop never runs, so StartAsync completes without opening
            // anything and m_serviceHost stays null.
            var endpoints = m_bindingDetails.PossibleEndpoints().ToList();
            for (var i = 0; i < endpoints.Count; i++)
            {
                // Each attempt builds its own ServiceHost, since a host that failed to open cannot
                // be opened again.
                m_serviceHost = new ServiceHost(m_singletonInstance);
                try
                {
                    // A one-second close timeout bounds how long Close in Dispose waits; any error
                    // while setting it is ignored and the default is kept.
                    m_serviceHost.CloseTimeout = new TimeSpan(0, 0, 1);
                }
                catch
                {
                }

                var endpointUri = endpoints[i];
                try
                {
                    foreach (var contract in m_implementedContracts)
                    {
                        // All contracts share one binding object and one URI, so they are served
                        // from a single address.
                        m_serviceHost.AddServiceEndpoint(contract, binding, endpointUri);
                    }

                    if (m_useMetadataExchange)
                    {
                        // The behavior collection holds one entry per type, so an existing
                        // ServiceMetadataBehavior is reused instead of adding a second.
                        var customMetadataBehavior = m_serviceHost.Description.Behaviors.Find<ServiceMetadataBehavior>();
                        if (customMetadataBehavior == null)
                        {
                            customMetadataBehavior = new ServiceMetadataBehavior();
                            m_serviceHost.Description.Behaviors.Add(customMetadataBehavior);
                        }
                        var mexUri = new Uri(endpointUri.AbsoluteUri + "/mex");
                        m_serviceHost.AddServiceEndpoint(typeof(IMetadataExchange), m_bindingDetails.CreateMexBinding(), mexUri);
                    }

                    if (m_currentUserOnly)
                    {
                        m_serviceHost.Authorization.PrincipalPermissionMode = PrincipalPermissionMode.UseAspNetRoles;
                        m_serviceHost.Authorization.ServiceAuthorizationManager = new CurrentUserOnlyAuthorizationManager(m_logger);
                    }

                    await Task.Factory.FromAsync(m_serviceHost.BeginOpen(null, null), m_serviceHost.EndOpen);
                    // Reporting the opened endpoint lets clients that share these binding details
                    // find it; for named pipes this records nothing.
                    m_bindingDetails.UsedEndpoint(endpointUri);

                    break;
                }
                catch (AddressAlreadyInUseException)
                {
                    // For example, with ports 8000 to 8002, a busy 8000 moves on to 8001, and only
                    // a failure on 8002 propagates.
                    if (i == endpoints.Count - 1)
                    {
                        // this is the last item so error, otherwise try again using the next endpoint
                        throw;
                    }
                }
                catch (InvalidOperationException)
                {
                    // this is the last item so error, otherwise try again using the next endpoint
                    if (i == endpoints.Count - 1)
                    {
                        throw;
                    }
                }
            }
        }

        public async Task StopAsync()
        {
            // Dispose runs on the thread pool because Close blocks until the host shuts down or
            // the close timeout expires.
            await Task.Run(() =>
            {
                Dispose();
            });
        }

        public void Dispose()
        {
            if (m_serviceHost != null)
            {
                // Close throws on a faulted host, so a faulted host is aborted instead.
                if (m_serviceHost.State == CommunicationState.Faulted)
                {
                    m_serviceHost.Abort();
                }
                else
                {
                    m_serviceHost.Close();
                }
                m_serviceHost = null;
            }
        }
    }
}
