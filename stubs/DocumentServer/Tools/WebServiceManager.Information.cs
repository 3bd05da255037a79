// Stand-in for the document server's service manager: the information and custom-object services.

namespace Autodesk.Connectivity.WebServicesTools
{
    using Autodesk.Connectivity.WebServices;

    public partial class WebServiceManager
    {
        public InformationService InformationService { get { return Service<InformationService>(); } }

        public CustomEntityService CustomEntityService { get { return Service<CustomEntityService>(); } }
    }
}
