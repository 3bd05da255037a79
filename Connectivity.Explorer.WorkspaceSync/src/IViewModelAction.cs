namespace Connectivity.Explorer.WorkspaceSync
{
    /// <summary>
    /// Interface to an action to run at the end of Restore or Save operations.
    /// </summary>
    public interface IViewModelAction
    {
        /// <summary>
        /// Runs once the Restore or Save operation ends, receiving its view model.
        /// </summary>
        void Execute(ViewModel viewModel);
    }
}
