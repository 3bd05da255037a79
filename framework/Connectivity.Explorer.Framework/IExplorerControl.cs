namespace Connectivity.Explorer.Framework
{
    /// <summary> A control of the main window that shows explorer objects. </summary>
    public interface IExplorerControl
    {
        void Activate(IExplorerObject activatedObject);

        void Deactivate();

        void Refresh();

        ExplorerSelectionSet SelectionSet { get; }

        /// <summary> The control itself, for the window that hosts it. </summary>
        System.Windows.Forms.Control Control { get; }

        ISelectionProvider SelectionProvider { get; }

        /// <summary> Selects an object in the control; the callback tells whether it was found. </summary>
        void SetSelection(IExplorerObject selection, SetSelectionCallback callback = null);

        ICustomizer Customizer { get; }

        CommandProviderSet CommandProviders { get; }
    }
}
