/*
 * Supplies a TCP transport whose candidate endpoints combine the given host path with each port
 * from a TcpEndpointPorts list, and WcfServiceHost tries them in that order. When a host opens
 * one, it calls UsedEndpoint, and Endpoint then returns that URI for WcfServiceClient to connect
 * to. Before any host has done so, Endpoint is null. The binding uses the given security mode and
 * transport credential type, raises size limits to Int32.MaxValue and sets all timeouts to
 * TimeSpan.MaxValue.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Autodesk.Common.ServiceModel
{
    public class NetTcpServiceBindingDetails : IWcfServiceBindingDetails
    {
        private readonly string _bindingNamespace;
        private readonly SecurityMode _securityMode;
        private readonly TcpClientCredentialType _credentialType;
        private readonly string _endpoint;
        private readonly TcpEndpointPorts _ports;

        public NetTcpServiceBindingDetails(string endpoint, TcpEndpointPorts ports, string bindingNamespace, SecurityMode securityMode, TcpClientCredentialType credentialType)
        {
            _bindingNamespace = bindingNamespace;
            _securityMode = securityMode;
            _credentialType = credentialType;
            _endpoint = endpoint;
            _ports = ports;
        }

        public Binding CreateBinding()
        {
            // The false argument turns reliable sessions off.
            var tcpBinding = new NetTcpBinding(_securityMode, false);
            tcpBinding.Security.Transport.ClientCredentialType = _credentialType;
            tcpBinding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
            tcpBinding.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;
            tcpBinding.MaxReceivedMessageSize = Int32.MaxValue;
            tcpBinding.MaxBufferSize = Int32.MaxValue;
            tcpBinding.MaxBufferPoolSize = Int32.MaxValue;
            tcpBinding.CloseTimeout = TimeSpan.MaxValue;
            tcpBinding.OpenTimeout = TimeSpan.MaxValue;
            tcpBinding.SendTimeout = TimeSpan.MaxValue;
            tcpBinding.ReceiveTimeout = TimeSpan.MaxValue;
            if (_bindingNamespace != null)
            {
                tcpBinding.Namespace = _bindingNamespace;
            }

            return tcpBinding;
        }

        public void UsedEndpoint(Uri endpointUsed)
        {
            Endpoint = endpointUsed;
        }

        public Uri Endpoint { get; private set; }

        public IEnumerable<Uri> PossibleEndpoints()
        {
            var uris = new List<Uri>();
            foreach (var port in _ports.Ports)
            {
                var builder = new UriBuilder(new Uri("net.tcp" + _endpoint));
                builder.Port = port;
                uris.Add(builder.Uri);
            }

            return uris;
        }

        public Binding CreateMexBinding()
        {
            return System.ServiceModel.Description.MetadataExchangeBindings.CreateMexTcpBinding();
        }
    }
}
