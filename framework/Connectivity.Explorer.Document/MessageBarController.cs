using System;
using System.Windows.Forms;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// Shows a dialog's message bar with a message while the dialog's restriction manager holds
    /// restrictions that are not suppressed, and hides it when none is left.
    /// </summary>
    public class MessageBarController
    {
        private readonly Control m_messageBar;
        private readonly EntityRestrictionManager m_restrictionManager;
        private readonly string m_message;

        public MessageBarController(Control messageBar, EntityRestrictionManager restrictionManager, string message)
        {
            m_messageBar = messageBar;
            m_restrictionManager = restrictionManager;
            m_message = message;
            if (m_restrictionManager != null)
                m_restrictionManager.RestrictionsChanged += (s, e) => Update();
            Update();
        }

        /// <summary> Shows or hides the bar as the restrictions stand now. </summary>
        public void Update()
        {
            if (m_messageBar == null)
                return;
            bool show = m_restrictionManager != null && m_restrictionManager.HasActiveRestrictions;
            m_messageBar.Text = show ? m_message : string.Empty;
            m_messageBar.Visible = show;
        }
    }
}
