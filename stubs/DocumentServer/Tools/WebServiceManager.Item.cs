// Stand-in for the document server's service manager: the item service.

namespace Autodesk.Connectivity.WebServicesTools
{
    using Autodesk.Connectivity.WebServices;

    public partial class WebServiceManager
    {
        public ItemService ItemService { get { return Service<ItemService>(); } }
    }
}
