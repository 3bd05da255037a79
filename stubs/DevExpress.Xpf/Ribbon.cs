// Stand-in for the third-party WPF ribbon (DevExpress.Xpf.Ribbon): a menu of pages and groups of items.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Markup;

namespace DevExpress.Xpf.Ribbon
{
    public class RibbonPopupMenuShowingEventArgs : CancelEventArgs
    {
    }

    [ContentProperty("Items")]
    public class RibbonControl : ItemsControl
    {
        public event EventHandler<RibbonPopupMenuShowingEventArgs> RibbonPopupMenuShowing;

        /// <summary>Asks the handlers whether the ribbon's context menu may show.</summary>
        public bool RaiseRibbonPopupMenuShowing()
        {
            var e = new RibbonPopupMenuShowingEventArgs();
            RibbonPopupMenuShowing?.Invoke(this, e);
            return !e.Cancel;
        }
    }

    public class RibbonDefaultPageCategory : ItemsControl
    {
    }

    public class RibbonPage : HeaderedItemsControl
    {
        public object Caption
        {
            get => Header;
            set => Header = value;
        }
    }

    public class RibbonPageGroup : ItemsControl
    {
    }
}
