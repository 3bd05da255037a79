using System;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// Describes one kind of explorer object: its class, the tree it heads and the view that shows
    /// an instance's contents. Plug-ins register their types with the ExplorerTypeManager.
    /// </summary>
    public abstract class IExplorerObjectType
    {
        public abstract Type Type { get; }

        public virtual ITreenodeProvider TreenodeProvider
        {
            get { return null; }
        }

        public virtual IViewProvider ContentViewProvider(IExplorerObject instance)
        {
            return null;
        }
    }
}
