/*
 * Wraps a DevExpress toolbar so it can be added to and removed from a command manager's bar
 * collection. Attaching is skipped when a bar with the same BarName is already there, compared
 * case-sensitively. Detaching looks the bar up by reference and does nothing if it is absent.
 */
using DevExpress.XtraBars;
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.DocumentPS
{
    public class DocManagementToolbar
    {
        public DocManagementToolbar(Bar toolbar)
        {
            this.m_toolbar = toolbar;
        }
        private Bar m_toolbar;
        public Bar ToolBar
        {
            get { return this.m_toolbar; }
        }
        public void AttachToManager(CommandManager cmdManager)
        {
            //Check if it has been attached
            foreach (Bar bar in cmdManager.Manager.Bars)
            {
                if ((bar).BarName.Equals(this.m_toolbar.BarName))
                {
                    return;
                }
            }
            // BeginUpdate and EndUpdate bracket the add and the visibility change so they are
            // applied as one batch.
            cmdManager.Manager.BeginUpdate();
            cmdManager.Manager.Bars.Add(this.m_toolbar);
            this.m_toolbar.Visible = false;
            this.m_toolbar.Visible = true;
            cmdManager.Manager.EndUpdate();
        }
        public void DetachFromManager(CommandManager cmdManager)
        {
            int index = cmdManager.Manager.Bars.IndexOf(this.m_toolbar);
            if (index != -1)
            {
                cmdManager.Manager.BeginUpdate();
                cmdManager.Manager.Bars.RemoveAt(index);
                cmdManager.Manager.EndUpdate();
            }
        }
    }
}
