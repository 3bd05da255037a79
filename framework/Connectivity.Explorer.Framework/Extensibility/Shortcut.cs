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

        public IExplorerTreenode Node { get; private set; }
        public IExplorerObject Object { get; private set; }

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
