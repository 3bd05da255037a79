using System.Collections;
using System.Linq;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.ChangeOrderObjects
{
    /// <summary> The change-order node as a navigation node: it has no children and holds every change order. </summary>
    public partial class COMaster : IExplorerTreenode
    {
        /// <summary> The title of the master grid's view. </summary>
        public string DisplayName
        {
            get { return Name; }
        }

        public bool HasChildren
        {
            get { return false; }
        }

        public IExplorerTreenode GetParent()
        {
            return null;
        }

        public ArrayList GetChildren()
        {
            return new ArrayList();
        }

        /// <summary> Every change order, as explorer objects. </summary>
        public ArrayList GetContainedObjects()
        {
            ChangeOrderMgr manager = ChangeOrderMgr.Instance;
            return new ArrayList(Connectivity.Services.ChangeOrder.COServices.Instance.GetAllChangeOrders(manager.Connection)
                .Select(c => new ChangeOrderExplorerObject(c)).ToList());
        }
    }
}
