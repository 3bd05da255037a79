// Stand-in for the third-party WPF bars (DevExpress.Xpf.Bars): menu items and the action that removes a menu item by name.
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Markup;

namespace DevExpress.Xpf.Bars
{
    public class BarButtonItem : MenuItem
    {
        public object Content
        {
            get => Header;
            set => Header = value;
        }
    }

    public class BarSubItem : MenuItem
    {
        public object Content
        {
            get => Header;
            set => Header = value;
        }
    }

    /// <summary>Removes the menu item of the given name (and its links) from a menu.</summary>
    public class RemoveBarItemAndLinkAction
    {
        public string ItemName { get; set; }
    }
}
