using Autodesk.Common.ServiceModel;
using System;

namespace JALVIREX.Service.Config
{
    /// <summary>
    /// This class provides basic services configuration for the JALVIREX service. It can be extended to provide additional configurations 
    /// to JALVIREX and other services.
    /// </summary>
    public abstract class WcfConfigManagerBase
    {
        /// <summary>
        /// WCF Windows Service communication scheme.
        /// </summary>
        private ServiceScheme m_ServiceScheme = Type.GetType("Mono.Runtime") != null ? ServiceScheme.NetTcp : ServiceScheme.NamedPipes;
        /// <summary>
        /// Has no setter, so every manager reports NamedPipes.
        /// </summary>
        public ServiceScheme ServiceScheme { get { return m_ServiceScheme; } }
        
        /// <summary>
        /// Returns the new default service configuration
        /// </summary>
        /// <returns></returns>
        public ServiceConfiguration GetServiceConfiguration(string trailingEndpointSegment = "")
        {
            // Every call returns a new configuration. The default "" adds no segment to the
            // endpoint.
            return new ServiceConfiguration(ServiceScheme, ServiceConfigConstants.JalvirexServiceDefaultPortNumber, trailingEndpointSegment);            
        }

        /// <summary>
        /// Returns the fully formed end point url
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public Uri GetServiceEndpointUri(ServiceConfiguration config)
        {
            // Rejects null before any endpoint string is built.
            if (null == config)
                throw new System.ArgumentNullException("config");
            return config.GetWcfServiceBindingDetails(GetEndPoint(config)).Endpoint;
        }

        /// <summary>
        /// Returns Wcf service binding details
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public IWcfServiceBindingDetails GetWcfServiceBindingDetails(ServiceConfiguration config)
        {
            if (null == config)
                throw new System.ArgumentNullException("config");
            return config.GetWcfServiceBindingDetails(GetEndPoint(config));
        }

        /// <summary>
        /// Appends the trailing segment to the endpoint
        /// </summary>
        /// <param name="config">Service Configuration</param>
        /// <returns></returns>
        private string GetEndPoint(ServiceConfiguration config)
        {
            // Null or whitespace counts as no segment. Slashes are trimmed from both ends, so
            // "/jobs/" and "jobs" both give
            // "://localhost/Autodesk/JALVIREX/FileOperationsService/jobs". A segment of only slashes,
            // such as "//", trims to empty and gives the base endpoint.
            string endpointSegment = string.IsNullOrWhiteSpace(config.TrailingEndpointSegment) ? string.Empty : config.TrailingEndpointSegment;
            endpointSegment = endpointSegment.Trim('/');

            if (string.IsNullOrWhiteSpace(endpointSegment))
                return String.Format("{0}", ServiceConfigConstants.Endpoint);
            else
                return String.Format("{0}/{1}", ServiceConfigConstants.Endpoint, endpointSegment);
        }        
    }
}
