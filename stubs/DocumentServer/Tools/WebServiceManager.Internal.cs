// Stand-in for the document server's service manager: the transfer limits its callers size their requests by.

namespace Autodesk.Connectivity.WebServicesTools
{
    public partial class WebServiceManager
    {
        /// <summary> The limits of the server's message transfer. </summary>
        public static partial class Internal
        {
            /// <summary> How many binary (MTOM) parts one response may carry. </summary>
            public static int GetMtomMaxMimeParts()
            {
                return 100;
            }
        }
    }
}
