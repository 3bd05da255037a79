using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    /// <summary> A tab page that can show (select) an object that a hot cell led to. </summary>
    public interface INavigateObjectHandler
    {
        void NavigateObject(IExplorerObject explorerObj);
    }
}
