using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Foundation
{
    public static partial class FoundationRequestWrapper
    {
        /// <summary> The content sources of the server the running application is signed in to. </summary>
        public static CtntSrc[] GetContentSourceProviders()
        {
            return ExplorerApp.Application.GetVdfConnection().WebServiceManager.AdminService.GetServerConfiguration().CtntSrcArray ?? new CtntSrc[0];
        }
    }
}
