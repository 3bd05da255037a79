// Stand-in for Ricciolo.Controls.TreeListView.TreeListView of the third-party WPF tree list view:
// a TreeView with a header row of GridView columns; each row shows its item in those columns.
using System.Windows;
using System.Windows.Controls;

namespace Ricciolo.Controls.TreeListView
{
    public class TreeListView : TreeView
    {
        static TreeListView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeListView), new FrameworkPropertyMetadata(typeof(TreeListView)));
        }

        public TreeListView()
        {
            Columns = new GridViewColumnCollection();
        }

        public GridViewColumnCollection Columns { get; private set; }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TreeListViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is TreeListViewItem;
        }
    }
}
