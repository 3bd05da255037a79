// Stand-in for the third-party WPF grid and tree list (DevExpress.Xpf.Grid): a list box over the items source, with a
// table view (column menus, columns by field name) or a tree list view (nodes nested by key and parent fields that expand, row double-click).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DevExpress.Xpf.Grid
{
    public class DataControlBase : ListBox
    {
        /// <summary>Lets a grid take an infinite size in a scrolling parent (for every grid).</summary>
        public static bool AllowInfiniteGridSize { get; set; }
    }

    public class ItemsSourceChangedEventArgs : EventArgs
    {
        public ItemsSourceChangedEventArgs(object oldItemsSource, object newItemsSource)
        {
            OldItemsSource = oldItemsSource;
            NewItemsSource = newItemsSource;
        }

        public object OldItemsSource { get; private set; }

        public object NewItemsSource { get; private set; }
    }

    public class GridControl : DataControlBase
    {
        private DataViewBase m_view;

        public event EventHandler<ItemsSourceChangedEventArgs> ItemsSourceChanged;

        /// <summary>The columns: each shows one field of the rows.</summary>
        public ObservableCollection<GridColumn> Columns { get; } = new ObservableCollection<GridColumn>();

        public DataViewBase View
        {
            get => m_view;
            set
            {
                m_view = value;
                if (m_view != null)
                {
                    m_view.Grid = this;
                }
            }
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            (View as TreeListView)?.Rebuild(newValue);
            ItemsSourceChanged?.Invoke(this, new ItemsSourceChangedEventArgs(oldValue, newValue));
        }

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            View?.RaiseRowDoubleClick(SelectedItem);
        }
    }

    /// <summary>A grid column: the row field it shows, its header, and whether it can be edited.</summary>
    public class GridColumn : DependencyObject
    {
        public string FieldName { get; set; }

        public object Header { get; set; }

        public bool ReadOnly { get; set; }
    }

    public class RowDoubleClickEventArgs : EventArgs
    {
        public RowDoubleClickEventArgs(object row)
        {
            Row = row;
        }

        public object Row { get; private set; }
    }

    public abstract class DataViewBase : FrameworkElement
    {
        public GridControl Grid { get; internal set; }

        public event EventHandler<RowDoubleClickEventArgs> RowDoubleClick;

        internal void RaiseRowDoubleClick(object row) => RowDoubleClick?.Invoke(this, new RowDoubleClickEventArgs(row));
    }

    public enum GridMenuType
    {
        Column,
        RowCell,
        GroupPanel,
        TotalSummary,
    }

    public class GridMenuEventArgs : EventArgs
    {
        public GridMenuEventArgs(GridMenuType menuType)
        {
            MenuType = menuType;
        }

        public GridMenuType MenuType { get; private set; }

        /// <summary>Changes to the menu (such as actions that remove items) applied before it shows.</summary>
        public IList Customizations { get; } = new List<object>();
    }

    public class TableView : DataViewBase
    {
        public event EventHandler<GridMenuEventArgs> ShowGridMenu;

        public void RaiseShowGridMenu(GridMenuEventArgs e) => ShowGridMenu?.Invoke(this, e);
    }

    public class TreeListNode
    {
        public TreeListNode(object content)
        {
            Content = content;
        }

        public object Content { get; private set; }

        public bool IsExpanded { get; set; }

        public ObservableCollection<TreeListNode> Nodes { get; } = new ObservableCollection<TreeListNode>();

        public bool HasChildren => Nodes.Count > 0;

        public void ExpandAll() => SetAll(true);

        public void CollapseAll() => SetAll(false);

        private void SetAll(bool expanded)
        {
            IsExpanded = expanded;
            foreach (var node in Nodes)
            {
                node.SetAll(expanded);
            }
        }
    }

    public class TreeListView : DataViewBase
    {
        public ObservableCollection<TreeListNode> Nodes { get; } = new ObservableCollection<TreeListNode>();

        public TreeListNode FocusedNode => Grid?.SelectedItem == null ? null : AllNodes(Nodes).FirstOrDefault(n => Equals(n.Content, Grid.SelectedItem));

        public void ExpandAllNodes()
        {
            foreach (var node in Nodes)
            {
                node.ExpandAll();
            }
        }

        public void CollapseAllNodes()
        {
            foreach (var node in Nodes)
            {
                node.CollapseAll();
            }
        }

        /// <summary>The row field that identifies a row, and the field holding its parent row's identifier.</summary>
        public string KeyFieldName { get; set; }

        public string ParentFieldName { get; set; }

        /// <summary>One node per row; with key and parent fields set, a row goes under its parent's node when the parent is listed.</summary>
        internal void Rebuild(IEnumerable items)
        {
            Nodes.Clear();
            var nodes = (items ?? new object[0]).Cast<object>().Select(item => new TreeListNode(item)).ToList();
            foreach (var node in nodes)
            {
                var parent = ParentFieldName == null ? null : nodes.FirstOrDefault(n => n != node && Equals(Field(n.Content, KeyFieldName), Field(node.Content, ParentFieldName)));
                (parent?.Nodes ?? Nodes).Add(node);
            }
        }

        private static object Field(object row, string name) => name == null ? null : row.GetType().GetProperty(name)?.GetValue(row);

        private static IEnumerable<TreeListNode> AllNodes(IEnumerable<TreeListNode> nodes) => nodes.SelectMany(n => new[] { n }.Concat(AllNodes(n.Nodes)));
    }
}
