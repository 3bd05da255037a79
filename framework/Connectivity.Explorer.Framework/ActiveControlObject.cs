namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// A control inside a dialog or pane whose selection the commands follow while it has the
    /// focus: its selection, the control, its view settings and its command providers.
    /// </summary>
    public interface ActiveControlObject
    {
        ExplorerSelectionSet SelectionSet { get; }

        System.Windows.Forms.Control Control { get; }

        ICustomizer Customizer { get; }

        CommandProviderSet CommandProviders { get; }
    }
}
