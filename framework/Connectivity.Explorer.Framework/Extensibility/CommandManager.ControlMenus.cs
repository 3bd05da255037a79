using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    public partial class CommandManager
    {
        /// <summary> A context menu for a control (a pane or a dialog's grid): built on the main window's bars. </summary>
        public static ExplorerContextMenu CreateContextMenu(Control control, CommandConfiguration configuration, string menuId)
        {
            ExplorerForm form = control as ExplorerForm;
            if (form == null && control != null)
                form = control.FindForm() as ExplorerForm;
            if (form == null && ExplorerApp.Application != null)
                form = ExplorerApp.Application.ExplorerForm;
            return CreateContextMenu(form, configuration, menuId);
        }
    }
}
