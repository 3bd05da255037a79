using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.ChangeOrderObjects
{
    /// <summary>A change order shown in the explorer (grids, worklist, detail form).</summary>
    public class ChangeOrderExplorerObject : IExplorerObject
    {
        public ChangeOrderExplorerObject(ChangeOrder changeOrder)
        {
            ChangeOrder = changeOrder;
        }

        public ChangeOrder ChangeOrder { get; private set; }

        public string Name
        {
            get { return ChangeOrder.Number; }
        }

        public object ContainedObject
        {
            get { return ChangeOrder; }
        }

        /// <summary>Reads the order again from the server.</summary>
        public void RefreshState()
        {
            ChangeOrder = ChangeOrderMgr.Instance.GetChangeOrderById(ChangeOrder.Id, true);
        }

        /// <summary>Set on an updated object so that the views replace what they show with it.</summary>
        public bool ForceRefresh { get; set; }

        public override bool Equals(object obj)
        {
            ChangeOrderExplorerObject other = obj as ChangeOrderExplorerObject;
            return other != null && other.ChangeOrder.Id == ChangeOrder.Id;
        }

        public override int GetHashCode()
        {
            return ChangeOrder.Id.GetHashCode();
        }
    }
}
