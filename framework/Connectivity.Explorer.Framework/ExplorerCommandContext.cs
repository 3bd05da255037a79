namespace Connectivity.Explorer.Framework
{
    /// <summary> What a command works on: the active control and its selection. </summary>
    public partial class ExplorerCommandContext
    {
        public ExplorerCommandContext(ActiveControlObject activeControl, ExplorerSelectionSet currentSelectionSet)
        {
            ActiveControl = activeControl;
            CurrentSelectionSet = currentSelectionSet ?? new ExplorerSelectionSet(null);
        }

        public ActiveControlObject ActiveControl { get; private set; }

        public ExplorerSelectionSet CurrentSelectionSet { get; private set; }

        internal static ExplorerCommandContext Current()
        {
            // A registered control of a dialog or pane that holds the focus comes before the main
            // window's view.
            ExplorerForm form = ExplorerApp.Application == null ? null : ExplorerApp.Application.ExplorerForm;
            ActiveControlObject control = ExplorerApp.Application == null ? null : ExplorerApp.Application.ActiveControlManager.ActiveControl;
            if (control == null && form != null)
                control = form.ViewControl;
            return new ExplorerCommandContext(control, control == null ? null : control.SelectionSet);
        }
    }
}
