// Stand-in for the document server's service manager: the category and lifecycle services.

namespace Autodesk.Connectivity.WebServicesTools
{
    using Autodesk.Connectivity.WebServices;

    public partial class WebServiceManager
    {
        public CategoryService CategoryService { get { return Service<CategoryService>(); } }
        public LifeCycleService LifeCycleService { get { return Service<LifeCycleService>(); } }
    }
}
