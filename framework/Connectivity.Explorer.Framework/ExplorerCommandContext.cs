namespace Connectivity.Explorer.Framework
{
    /// <summary> What a command works on: the active control and its selection. </summary>
    public partial class ExplorerCommandContext
    {
        public ExplorerCommandContext(IExplorerControl activeControl, ExplorerSelectionSet currentSelectionSet)
        {
            ActiveControl = activeControl;
            CurrentSelectionSet = currentSelectionSet ?? new ExplorerSelectionSet(null);
        }

        public IExplorerControl ActiveControl { get; private set; }

        public ExplorerSelectionSet CurrentSelectionSet { get; private set; }

        internal static ExplorerCommandContext Current()
        {
            ExplorerForm form = ExplorerApp.Application == null ? null : ExplorerApp.Application.ExplorerForm;
            IExplorerControl control = form == null ? null : form.ViewControl;
            return new ExplorerCommandContext(control, control == null ? null : control.SelectionSet);
        }
    }
}
