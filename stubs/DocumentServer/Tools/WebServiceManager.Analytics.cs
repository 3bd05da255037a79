// Stand-in for the document server's service manager: the analytics service.

namespace Autodesk.Connectivity.WebServicesTools
{
    using Autodesk.Connectivity.WebServices;

    public partial class WebServiceManager
    {
        public AnalyticsService AnalyticsService { get { return Service<AnalyticsService>(); } }
    }
}
