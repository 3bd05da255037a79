// Stand-in for DevExpress.XtraNavBar.NavGroupCollection: the groups of a NavBarControl.
using System.Collections.ObjectModel;

namespace DevExpress.XtraNavBar
{
    public partial class NavBarGroupCollection : Collection<NavBarGroup>
    {
        private readonly NavBarControl m_owner;

        internal NavBarGroupCollection(NavBarControl owner)
        {
            m_owner = owner;
        }

        protected override void InsertItem(int index, NavBarGroup item)
        {
            base.InsertItem(index, item);
            m_owner.LayoutGroups();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            m_owner.LayoutGroups();
        }
    }
}
