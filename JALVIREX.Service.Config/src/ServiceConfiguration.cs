using Autodesk.Common.ServiceModel;
using System.ServiceModel;

namespace JALVIREX.Service.Config
{
    /// <summary>
    /// This class encapsulates the service configuration information required by the client and server
    /// to host and communicate with WCF and can be implemented by services, clients, and applications
    /// utilizing this configuration manager.
    /// </summary>
    public class ServiceConfiguration
    {
        /// <summary>
        /// Scheme describes the type of connectivity a client to a service will use.
        /// </summary>
        public ServiceScheme Scheme { get; private set; }

        /// <summary>
        /// Holds the XML namespace of the binding configuration.
        /// </summary>
        public string XmlNamespace { get; private set; }

        /// <summary>
        /// Defines the port the configuration will be running on.
        /// </summary>
        public int? Port { get; private set; }

        /// <summary>
        /// Defines the optional appendix text to be added to end of end point Url
        /// </summary>
        public string TrailingEndpointSegment { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="serviceScheme"></param>
        /// <param name="port"></param>
        public ServiceConfiguration(ServiceScheme serviceScheme, int? port, string trailingEndpointSegment)
        {
            // trailingEndpointSegment may be null or empty; GetEndPoint then uses the base
            // endpoint with no extra segment.
            Scheme = serviceScheme;
            Port = port;
            TrailingEndpointSegment = trailingEndpointSegment;
            // Every instance gets this same namespace. It must match the literal set in
            // WcfClientConfigManager.GetBinding so that client and host agree on it.
            XmlNamespace = "http://schemas.vendor.example/ws/2014/02/11/JALVIREX";
        }

        /// <summary>
        /// Returns binding details
        /// </summary>
        /// <param name="endpoint"></param>
        /// <returns></returns>
        public IWcfServiceBindingDetails GetWcfServiceBindingDetails(string endpoint)
        {
            // A named-pipe binding with transport security, except for the NetTcp scheme (Mono),
            // so every host and client built from this class uses the same mode.
            if (Scheme == ServiceScheme.NetTcp)
            {
                var tcpDetails = new NetTcpServiceBindingDetails(endpoint, new TcpEndpointPorts(Port ?? ServiceConfigConstants.JalvirexServiceDefaultPortNumber), XmlNamespace, SecurityMode.None, TcpClientCredentialType.None);
                // One port only, so the endpoint is known before the host opens.
                tcpDetails.UsedEndpoint(System.Linq.Enumerable.First(tcpDetails.PossibleEndpoints()));
                return tcpDetails;
            }
            return new NetNamedPipeServiceBindingDetails(endpoint, XmlNamespace, NetNamedPipeSecurityMode.Transport);
        }
    }
}
