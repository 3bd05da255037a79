// Stand-in for the document server's change-order service (Autodesk.Connectivity.WebServices.ChangeOrderService):
// moving one change order to another routing.
using System.Linq;
using Autodesk.Connectivity.WebServices.Store;

namespace Autodesk.Connectivity.WebServices
{
    public partial class ChangeOrderService
    {
        /// <summary>Puts the order on the routing; when it changes, the order's members become the routing's.</summary>
        public void SetChangeOrderRouting(long changeOrderId, long routingId)
        {
            WriteCO((d, u) =>
            {
                ChgOrder co = Find(d, changeOrderId);
                ChgOrderRouting routing = FindRouting(d, routingId);
                if (co.RoutingId == routing.Id)
                    return false;
                d.RoutingMembers.RemoveAll(m => m.ChangeOrderId == co.Id);
                co.RoutingId = routing.Id;
                SetMembers(d, routing.Id, co.Id, d.RoutingMembers.Where(m => m.RoutingId == routing.Id && m.ChangeOrderId == 0).ToArray());
                return true;
            });
        }
    }
}
