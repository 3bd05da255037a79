// Stand-in for the document server's service manager: the package service.

namespace Autodesk.Connectivity.WebServicesTools
{
    using Autodesk.Connectivity.WebServices;

    public partial class WebServiceManager
    {
        public PackageService PackageService { get { return Service<PackageService>(); } }
    }
}
