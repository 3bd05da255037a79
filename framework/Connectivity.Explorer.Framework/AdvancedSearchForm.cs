namespace Connectivity.Explorer.Framework
{
    /// <summary> The advanced search window; it keeps its own command configuration. </summary>
    public partial class AdvancedSearchForm : ExplorerDialog
    {
        private static readonly CommandConfiguration s_commandConfiguration = new CommandConfiguration();

        public static CommandConfiguration CommandConfiguration
        {
            get { return s_commandConfiguration; }
        }
    }
}
