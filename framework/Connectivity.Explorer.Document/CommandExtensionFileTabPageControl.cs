using System;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// A detail-pane tab that hosts an extension's user control and tells the extension, through
    /// its dispatcher, which object is selected.
    /// </summary>
    public class CommandExtensionFileTabPageControl : TabPageControl
    {
        private readonly string m_id;
        private readonly string m_label;
        private readonly ICommandExtensionTabEventDispatcher m_dispatcher;
        private readonly UserControl m_userControl;

        public CommandExtensionFileTabPageControl(string id, string label, Type userControlType, ICommandExtensionTabEventDispatcher dispatcher)
        {
            m_id = id;
            m_label = label;
            m_dispatcher = dispatcher;
            m_userControl = Activator.CreateInstance(userControlType) as UserControl;
            if (m_userControl != null)
            {
                m_userControl.Dock = DockStyle.Fill;
                Controls.Add(m_userControl);
            }
        }

        /// <summary> Tells the extension the selected object. </summary>
        public void Populate(IExplorerObject selectedObject)
        {
            if (m_dispatcher != null)
                m_dispatcher.SendSelectionChanged(m_id, m_userControl, selectedObject);
        }

        public override string Label
        {
            get { return m_label; }
        }

        public override string HelpContext
        {
            get { return "Version"; }
        }
    }
}
