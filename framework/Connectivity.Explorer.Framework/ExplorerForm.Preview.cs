using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraTab;

namespace Connectivity.Explorer.Framework
{
    public partial class ExplorerForm
    {
        private IExplorerControl m_previewView;
        private XtraTabPage m_previewPage;
        private readonly Dictionary<IExplorerControl, ExplorerPanel> m_previewPanels = new Dictionary<IExplorerControl, ExplorerPanel>();

        /// <summary>
        /// Shows the preview view that the selected object's type gives on its own page of the
        /// preview pane, in place of the General page; with none, the General page. While shown,
        /// the view is hosted in a pane (an ExplorerPanel, one per view) registered as an active
        /// control: with the focus in it, commands act on its selection (or on the object it shows).
        /// </summary>
        private void ShowPreview(IExplorerObject selected)
        {
            IExplorerObjectType type = selected == null ? null : m_app.ExplorerTypeManager.GetObjectType(selected);
            IViewProvider provider = type == null ? null : type.PreviewViewProvider(selected);
            IExplorerControl view = provider == null ? null : provider.Control;
            TabPage general = (TabPage)m_properties.Parent;
            if (m_previewView != null && m_previewView != view)
            {
                m_previewPanels[m_previewView].Deactivate();
                m_app.ActiveControlManager.RemoveControl(m_previewPanels[m_previewView]);
                m_previewPage.Controls.Clear();
                PreviewTabs.TabPages.Remove(m_previewPage);
            }
            m_previewView = view;
            ShowEntityTabs(selected, view != null);
            if (view == null)
            {
                if (!PreviewTabs.TabPages.Contains(general))
                {
                    PreviewTabs.TabPages.Insert(0, general);
                    PreviewTabs.SelectedTabPage = (XtraTabPage)general;
                }
                return;
            }
            if (m_previewPage == null)
                m_previewPage = new XtraTabPage("Preview") { Name = "PreviewTab" };
            ExplorerPanel panel;
            if (!m_previewPanels.TryGetValue(view, out panel))
                m_previewPanels[view] = panel = new ExplorerPanel(view) { Dock = DockStyle.Fill };
            if (!m_previewPage.Controls.Contains(panel))
                m_previewPage.Controls.Add(panel);
            if (!PreviewTabs.TabPages.Contains(m_previewPage))
                PreviewTabs.TabPages.Insert(0, m_previewPage);
            PreviewTabs.TabPages.Remove(general);
            PreviewTabs.SelectedTabPage = m_previewPage;
            m_app.ActiveControlManager.AddControl(panel);
            panel.Activate(selected);
        }
    }
}
