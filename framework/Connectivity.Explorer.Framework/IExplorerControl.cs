namespace Connectivity.Explorer.Framework
{
    /// <summary> A control of the main window that shows explorer objects: an active control whose selection the commands follow. </summary>
    public interface IExplorerControl : ActiveControlObject
    {
        void Activate(IExplorerObject activatedObject);

        void Deactivate();

        void Refresh();

        ISelectionProvider SelectionProvider { get; }

        /// <summary> Selects an object in the control; the callback tells whether it was found. </summary>
        void SetSelection(IExplorerObject selection, SetSelectionCallback callback = null);
    }
}
