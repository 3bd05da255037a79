using DevExpress.XtraBars;

using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.DocumentPS
{
    /// <summary>
    /// Class to make it easier to move toolbars around.
    /// </summary>
    public class CollaborateToolbar
    {
        /// <summary>
        /// Constructor. The toolbar passed in in the only data member.
        /// </summary>
        /// <param name="toolbar"></param>
        public CollaborateToolbar(Bar toolbar)
        {
            m_toolbar = toolbar;
        }

        public Bar ToolBar
        {
            get { return m_toolbar; }
        }

        /// <summary>
        /// Attach a CollaborateToolbar instance to CommandManager by adding the Bar data member
        /// to the CommandManager.Manager.Bars collection.
        /// </summary>
        /// <param name="cmdManager"></param>
        public void AttachToManager(CommandManager cmdManager)
        {
            // Bars are matched by BarName rather than by reference, so a different Bar object with
            // the same name is not added.
            foreach (Bar b in cmdManager.Manager.Bars)
            {
                if (b.BarName.Equals(m_toolbar.BarName))
                {
                    // Already there, don't add it again.
                    return;
                }
            }

            // Adding and toggling inside BeginUpdate/EndUpdate keeps the manager from redrawing
            // between steps.
            cmdManager.Manager.BeginUpdate();
            cmdManager.Manager.Bars.Add(m_toolbar);
            // Show all the commands that are associated with this toolbar.
            // These may or may not be dynmically added as ToolbarCommands
            m_toolbar.Visible = false;
            m_toolbar.Visible = true;
            cmdManager.Manager.EndUpdate();
        }

        /// <summary>
        /// Detach a CollaborateToolbar instance from the CommandManager by removing the Bar data member
        /// from the CommandManager.Manager.Bars collection.
        /// </summary>
        /// <param name="cmdManager"></param>
        public void DetachFromManager(CommandManager cmdManager)
        {
            // Removal goes by reference, unlike the name match used when attaching.
            int index = cmdManager.Manager.Bars.IndexOf(m_toolbar);

            if (index != -1)
            {
                cmdManager.Manager.BeginUpdate();
                cmdManager.Manager.Bars.RemoveAt(index);
                cmdManager.Manager.EndUpdate();
            }
        }

        private Bar m_toolbar;
    }
}
