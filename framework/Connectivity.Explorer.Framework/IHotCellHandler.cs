using System.Collections.Generic;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// Handles a grid's "hot" cells: cells of a property that act as links (a tool tip, and a
    /// click that opens what the value points at).
    /// </summary>
    public interface IHotCellHandler
    {
        string GetHotCellToolTip(IExplorerObject explorerObject, PropertyDefinition propDef, object currentValue, string currentToolTip);

        bool IsHotCell(IExplorerObject row, PropertyDefinition propDef, object currentValue);

        void OnHotCellClicked(IExplorerObject row, PropertyDefinition propDef, object currentValue, bool shiftKeyDown);
    }

    /// <summary> A control that takes the hot-cell handlers of other plug-ins, by property name. </summary>
    public interface IHotCellHandlerRegister
    {
        void Register(Dictionary<string, IHotCellHandler> keyToHandlerMap);
    }
}
