// Stand-in for the document server's administration service (Autodesk.Connectivity.WebServices.AdminService):
// the server configuration, which lists the content sources (property readers of CAD formats), those
// kept in the store (none in a new store).
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public partial class CtntSrc
    {
        public long Id { get; set; }
        public string SysName { get; set; }
        public string DispName { get; set; }
    }

    public partial class ServerCfg
    {
        public CtntSrc[] CtntSrcArray { get; set; }
    }

    public partial class AdminService : WebServiceBase
    {
        public ServerCfg GetServerConfiguration()
        {
            return Read((d, u) => new ServerCfg { CtntSrcArray = d.CtntSrcs.ToArray() });
        }
    }
}
