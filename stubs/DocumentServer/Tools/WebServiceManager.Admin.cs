// Stand-in for the document server's service manager: the administration service.

namespace Autodesk.Connectivity.WebServicesTools
{
    using Autodesk.Connectivity.WebServices;

    public partial class WebServiceManager
    {
        public AdminService AdminService { get { return Service<AdminService>(); } }
    }
}
