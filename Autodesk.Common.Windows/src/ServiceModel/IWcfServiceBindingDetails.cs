using System;
using System.Collections.Generic;
using System.ServiceModel.Channels;
using Uri = System.Uri;

namespace Autodesk.Common.Windows.ServiceModel
{
    /// <summary>
    /// Represents an interface for providing WCF Service Binding details.
    /// </summary>
    public interface IWcfServiceBindingDetails
    {
        /// <summary>
        /// Gets the <see cref="Uri"/> of the endpoint.
        /// </summary>
        Uri Endpoint { get; }
        /// <summary>
        /// Returns a <see cref="Binding"/> instance for this entpoint.
        /// </summary>
        /// <returns></returns>
        Binding CreateBinding();
        /// <summary>
        /// Returns a <see cref="Binding"/> instance for using to retrieve metadata over HTTP/HTTPS at the specified endpoint.
        /// </summary>
        /// <returns></returns>
        Binding CreateMexBinding();
        /// <summary>
        /// Returns a collection of HTTP/HTTPS <see cref="Uri"/> metadata endpoints of this service. 
        /// </summary>
        /// <returns></returns>
        IEnumerable<Uri> PossibleEndpoints();
        /// <summary>
        /// Identifies ypon which of the <see cref="PossibleEndpoints"/> the service settled.
        /// </summary>
        /// <param name="endpointUsed">The <see cref="Uri"/> of the endpoint that the service settled on.</param>
        void UsedEndpoint(Uri endpointUsed);
    }
}
