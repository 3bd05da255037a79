// Stand-in for the document server's service manager: the change-order service.

namespace Autodesk.Connectivity.WebServicesTools
{
    using Autodesk.Connectivity.WebServices;

    public partial class WebServiceManager
    {
        public ChangeOrderService ChangeOrderService { get { return Service<ChangeOrderService>(); } }
    }
}
