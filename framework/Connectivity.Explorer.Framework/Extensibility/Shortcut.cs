namespace Connectivity.Explorer.Framework
{
    public delegate void SetSelectionCallback(bool success);
}

namespace Connectivity.Explorer.Framework.ShortcutMgr
{
    /// <summary> A place in the explorer: a navigation node and, optionally, an object in it. </summary>
    public class Shortcut
    {
        public Shortcut(IExplorerTreenode node, IExplorerObject explorerObject)
        {
            Node = node;
            Object = explorerObject;
        }

        /// <summary> An empty shortcut; its place is set through NavigationContext and ViewContext. </summary>
        public Shortcut()
        {
        }

        public IExplorerTreenode Node { get; private set; }
        public IExplorerObject Object { get; private set; }

        /// <summary> The shortcut's name in the shortcut lists. </summary>
        public string Name { get; set; }

        /// <summary> The navigation node, as a location. </summary>
        public LocationContext NavigationContext
        {
            get { return Node == null ? null : new LocationContext(Node as IExplorerObject); }
            set { Node = value == null ? null : value.GetExplorerObject(true) as IExplorerTreenode; }
        }

        /// <summary> The object in the node's view, as a location. </summary>
        public LocationContext ViewContext
        {
            get { return Object == null ? null : new LocationContext(Object); }
            set { Object = value == null ? null : value.GetExplorerObject(true); }
        }

        /// <summary> Shows the node in the main window; the callback is told whether that worked. </summary>
        public void Select(SetSelectionCallback callback, bool newWindow)
        {
            ExplorerForm form = ExplorerApp.Application == null ? null : ExplorerApp.Application.ExplorerForm;
            if (form != null && Node != null)
                form.OpenObject(Node);
            if (callback != null)
                callback(form != null && Node != null);
        }
    }
}
