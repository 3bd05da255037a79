using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.ChangeOrderObjects
{
    /// <summary>The change-order node of the navigation tree: its view is the master grid of all change orders.</summary>
    public partial class COMaster : IExplorerObject
    {
        public string Name
        {
            get { return "Change Order List"; }
        }

        public object ContainedObject
        {
            get { return null; }
        }

        public void RefreshState()
        {
        }

        public override bool Equals(object obj)
        {
            return obj is COMaster;
        }

        public override int GetHashCode()
        {
            return typeof(COMaster).GetHashCode();
        }
    }
}
