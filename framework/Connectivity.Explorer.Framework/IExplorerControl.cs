namespace Connectivity.Explorer.Framework
{
    /// <summary> A control of the main window that shows explorer objects. </summary>
    public interface IExplorerControl
    {
        void Activate(IExplorerObject activatedObject);

        void Deactivate();

        void Refresh();

        ExplorerSelectionSet SelectionSet { get; }
    }
}
