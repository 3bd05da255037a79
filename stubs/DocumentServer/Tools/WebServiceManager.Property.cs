// Stand-in for the document server's service manager: the property service.

namespace Autodesk.Connectivity.WebServicesTools
{
    using Autodesk.Connectivity.WebServices;

    public partial class WebServiceManager
    {
        public PropertyService PropertyService { get { return Service<PropertyService>(); } }
    }
}
