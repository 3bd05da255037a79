using System.Collections;
using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// A pane of the main window (view, preview or navigation) that hosts an explorer control;
    /// the commands see the pane as the active control and reach the hosted control through it.
    /// A hosted control with no selection of its own (a preview's page without a list) has the
    /// object the pane shows as its selection.
    /// </summary>
    public class ExplorerPanel : UserControl, IExplorerControl
    {
        private IExplorerObject m_activatedObject;

        public ExplorerPanel(IExplorerControl explorerControl)
        {
            ExplorerControl = explorerControl;
            if (explorerControl != null && explorerControl.Control != null)
            {
                explorerControl.Control.Dock = DockStyle.Fill;
                Controls.Add(explorerControl.Control);
            }
        }

        /// <summary> The hosted control. </summary>
        public IExplorerControl ExplorerControl { get; private set; }

        public void Activate(IExplorerObject activatedObject)
        {
            m_activatedObject = activatedObject;
            ExplorerControl.Activate(activatedObject);
        }

        public void Deactivate()
        {
            m_activatedObject = null;
            ExplorerControl.Deactivate();
        }

        public override void Refresh()
        {
            base.Refresh();
            ExplorerControl.Refresh();
        }

        public ExplorerSelectionSet SelectionSet
        {
            get { return ExplorerControl.SelectionSet ?? new ExplorerSelectionSet(m_activatedObject == null ? null : new ArrayList { m_activatedObject }); }
        }

        public Control Control
        {
            get { return this; }
        }

        public ISelectionProvider SelectionProvider
        {
            get { return ExplorerControl.SelectionProvider; }
        }

        public void SetSelection(IExplorerObject selection, SetSelectionCallback callback)
        {
            ExplorerControl.SetSelection(selection, callback);
        }

        public ICustomizer Customizer
        {
            get { return ExplorerControl.Customizer; }
        }

        public CommandProviderSet CommandProviders
        {
            get { return ExplorerControl.CommandProviders; }
        }
    }
}
