using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.ChangeOrderFW
{
    // Command to show / hide the Worklist NAV panel
    public class ViewWorklistPanelCommand : ExplorerNavPanelVisibilityCommand
    {
        /// <summary>
        /// Keys the panel by the full type name of COWorklistControl.
        /// </summary>
        public ViewWorklistPanelCommand()
            : base(typeof(COWorklistControl).ToString())
        {
        }
    }
}
