using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// Shows on a master view's title bar that column filters are set (the number of server
    /// filters of the grid's state); hidden when there are none.
    /// </summary>
    public class TitleBarFilterControl : Label
    {
        public TitleBarFilterControl()
        {
            AutoSize = true;
            Visible = false;
        }

        public void SetFilter(GridState state)
        {
            int count = state != null ? state.ServerFilters.Count : 0;
            Text = count > 0 ? string.Format("Filtered ({0})", count) : string.Empty;
            Visible = count > 0;
        }
    }
}
