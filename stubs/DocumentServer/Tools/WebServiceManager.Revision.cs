// Stand-in for the document server's service manager: the revision service.

namespace Autodesk.Connectivity.WebServicesTools
{
    using Autodesk.Connectivity.WebServices;

    public partial class WebServiceManager
    {
        public RevisionService RevisionService { get { return Service<RevisionService>(); } }
    }
}
