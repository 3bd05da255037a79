// Stand-in for Ricciolo.Controls.TreeListView.TreeListViewItem of the third-party WPF tree list
// view: a row; Level is its depth, used to indent the first column.
using System.Windows;
using System.Windows.Controls;

namespace Ricciolo.Controls.TreeListView
{
    public class TreeListViewItem : TreeViewItem
    {
        static TreeListViewItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeListViewItem), new FrameworkPropertyMetadata(typeof(TreeListViewItem)));
        }

        public int Level
        {
            get
            {
                var parent = ItemsControl.ItemsControlFromItemContainer(this) as TreeListViewItem;
                return parent == null ? 0 : parent.Level + 1;
            }
        }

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
