// Stand-in for the document server's service manager: the collaboration-site service.
namespace Autodesk.Connectivity.WebServicesTools
{
    using Autodesk.Connectivity.WebServices;

    public partial class WebServiceManager
    {
        public SharePointService SharePointService { get { return Service<SharePointService>(); } }
    }
}
