/*
 * Supplies a named-pipe transport with a single endpoint built from the given path. Its binding
 * raises the message, buffer and string limits to Int32.MaxValue and sets every timeout to
 * TimeSpan.MaxValue. Metadata exchange uses the standard named-pipe mex binding. Because there is
 * only one endpoint, UsedEndpoint records nothing and Endpoint simply returns that URI, so host
 * and client agree without shared state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Autodesk.Common.ServiceModel
{
    public class NetNamedPipeServiceBindingDetails : IWcfServiceBindingDetails
    {
        private readonly string _bindingNamespace;
        private readonly NetNamedPipeSecurityMode _securityMode;
        private readonly string _endpoint;

        public NetNamedPipeServiceBindingDetails(string endpoint, string bindingNamespace, NetNamedPipeSecurityMode securityMode)
        {
            _bindingNamespace = bindingNamespace;
            _securityMode = securityMode;
            _endpoint = endpoint;
        }

        public Binding CreateBinding()
        {
            var namedPipeBinding = new NetNamedPipeBinding();
            namedPipeBinding.Security.Mode = _securityMode;
            namedPipeBinding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
            namedPipeBinding.MaxReceivedMessageSize = Int32.MaxValue;
            namedPipeBinding.MaxBufferSize = Int32.MaxValue;
            namedPipeBinding.MaxBufferPoolSize = Int32.MaxValue;
            namedPipeBinding.OpenTimeout = TimeSpan.MaxValue;
            namedPipeBinding.CloseTimeout = TimeSpan.MaxValue;
            namedPipeBinding.ReceiveTimeout = TimeSpan.MaxValue;
            namedPipeBinding.SendTimeout = TimeSpan.MaxValue;
            // A null namespace leaves the binding's default namespace in place.
            if (_bindingNamespace != null)
            {
                namedPipeBinding.Namespace = _bindingNamespace;
            }

            return namedPipeBinding;
        }

        public void UsedEndpoint(Uri endpointUsed)
        {
            
        }

        public Uri Endpoint
        {
            get { return PossibleEndpoints().First(); }
        }

        public Binding CreateMexBinding()
        {
            return System.ServiceModel.Description.MetadataExchangeBindings.CreateMexNamedPipeBinding();
        }

        public IEnumerable<Uri> PossibleEndpoints()
        {
            var uriBuilder = new UriBuilder(new Uri("x-autodesk-comet-temp" + _endpoint)) { Port = -1, Scheme = "net.pipe" };
            return new[] { uriBuilder.Uri };
        }
    }
}
