using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document.Presenter
{
    /// <summary> A view that goes from a row to the object a hot cell of that row points at. </summary>
    public interface INavigatorHandler
    {
        void Navigate(IExplorerObject source, IExplorerObject target);
    }
}
