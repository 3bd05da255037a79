/*
 * Transport description shared by host and client: bindings, candidate endpoints, and a record of
 * the endpoint a host opened.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Channels;

namespace Autodesk.Common.ServiceModel
{
    public interface IWcfServiceBindingDetails
    {
        Binding CreateBinding();
        Binding CreateMexBinding();
        IEnumerable<Uri> PossibleEndpoints();
        void UsedEndpoint(Uri endpointUsed);
        Uri Endpoint { get; }
    }
}
