using System.Collections.Generic;

namespace Autodesk.Connectivity.Explorer.Extensibility
{
    /// <summary>What a running command sees: the selections, and what it asks of the explorer afterwards.</summary>
    public interface ICommandContext
    {
        IApplication Application { get; }
        IEnumerable<ISelection> CurrentSelectionSet { get; }
        IEnumerable<ISelection> ViewSelectionSet { get; }
        IEnumerable<ISelection> NavSelectionSet { get; }
        IEnumerable<ISelection> PreviewSelectionSet { get; }
        /// <summary>Set to refresh the explorer view after the command.</summary>
        bool ForceRefresh { set; }
        /// <summary>Set to move the explorer to another location after the command.</summary>
        LocationContext GoToLocation { set; }
    }

    /// <summary>What a detail tab sees when the selection changes.</summary>
    public interface IDetailTabContext
    {
        IApplication Application { get; }
        ISelection SelectedObject { get; }
        IEnumerable<ISelection> NavSelectionSet { get; }
        System.Windows.Forms.UserControl UserControl { get; }
        void Refresh();
    }

    /// <summary>One selected object of the explorer.</summary>
    public interface ISelection
    {
        string Label { get; }
        SelectionTypeId TypeId { get; }
        long Id { get; }
    }
}
