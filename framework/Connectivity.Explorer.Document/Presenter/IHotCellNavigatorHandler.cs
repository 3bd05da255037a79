using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Document.Presenter
{
    /// <summary> A hot-cell handler whose click leads, through the view, to another object. </summary>
    public interface IHotCellNavigatorHandler : IHotCellHandler
    {
        void Navigate(INavigatorHandler handler, IExplorerObject row, PropertyDefinition propDef, object currentValue);
    }
}
