namespace Connectivity.Explorer.Framework
{
    public abstract partial class ExplorerApp
    {
        /// <summary> The duplicate-search dashboard page that the dashboard group of the navigation pane shows (relative paths lie beside the program). </summary>
        public string DuplicateSearchDashboardUrl { get; set; }
    }
}
