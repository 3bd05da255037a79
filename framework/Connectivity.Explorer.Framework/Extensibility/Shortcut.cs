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
            set
            {
                Object = value == null ? null : value.GetExplorerObject(true);
                m_objectAsked = value != null;
            }
        }

        public delegate void PreprocessShortcutSelectionDelegate(Shortcut sender);

        /// <summary> Called before a shortcut is shown, so the application can switch the navigation pane to a group that shows it. </summary>
        public static PreprocessShortcutSelectionDelegate PreprocessShortcutSelectionHandler;

        /// <summary> Shows the node in the main window, with the object selected in its view; the callback is told, and the result says, whether that worked. </summary>
        public bool Select(SetSelectionCallback callback, bool newWindow)
        {
            if (PreprocessShortcutSelectionHandler != null)
                PreprocessShortcutSelectionHandler(this);
            ExplorerForm form = ExplorerApp.Application == null ? null : ExplorerApp.Application.ExplorerForm;
            if (form != null && Node != null)
                form.OpenObject(Node);
            if (form != null && Node != null && Object != null && form.ViewControl != null)
                form.ViewControl.SetSelection(Object, null);
            if (callback != null)
                callback(form != null && Node != null);
            return form != null && Node != null && (Object != null || !m_objectAsked);
        }

        /// <summary> Whether a view object was asked for (then Select fails when it was not found). </summary>
        private bool m_objectAsked;
    }
}
