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

        /// <summary> The name of the type of objects, as icon columns key their images. </summary>
        public virtual string Typename
        {
            get { return Type.Name; }
        }

        public virtual ITreenodeProvider TreenodeProvider
        {
            get { return null; }
        }

        public virtual IViewProvider ContentViewProvider(IExplorerObject instance)
        {
            return null;
        }

        /// <summary> The view shown in the preview pane for a selected instance; null for none. </summary>
        public virtual IViewProvider PreviewViewProvider(IExplorerObject instance)
        {
            return null;
        }

        /// <summary> The icon of the type's objects. </summary>
        public virtual Connectivity.Request.Foundation.Currency.ImageInfo DefaultImageInfo
        {
            get { return null; }
        }

        /// <summary> Searches the type's objects; null when they are not searched. </summary>
        public virtual ISearchProvider SearchProvider
        {
            get { return null; }
        }

        /// <summary> Turns the type's URIs into objects and back; null when it has none. </summary>
        public virtual IObjectResolver ObjectResolver
        {
            get { return null; }
        }
    }
}
