using System.Windows.Forms;
using DevExpress.XtraTab;

namespace Connectivity.Explorer.Framework
{
    public partial class ExplorerForm
    {
        private IExplorerControl m_previewView;
        private XtraTabPage m_previewPage;

        /// <summary>
        /// Shows the preview view that the selected object's type gives on its own page of the
        /// preview pane, in place of the General page; with none, the General page. While shown,
        /// the view is an active control: with the focus in it, commands act on its selection.
        /// </summary>
        private void ShowPreview(IExplorerObject selected)
        {
            IExplorerObjectType type = selected == null ? null : m_app.ExplorerTypeManager.GetObjectType(selected);
            IViewProvider provider = type == null ? null : type.PreviewViewProvider(selected);
            IExplorerControl view = provider == null ? null : provider.Control;
            TabPage general = (TabPage)m_properties.Parent;
            if (m_previewView != null && m_previewView != view)
            {
                m_previewView.Deactivate();
                m_app.ActiveControlManager.RemoveControl(m_previewView);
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
            view.Control.Dock = DockStyle.Fill;
            if (!m_previewPage.Controls.Contains(view.Control))
                m_previewPage.Controls.Add(view.Control);
            if (!PreviewTabs.TabPages.Contains(m_previewPage))
                PreviewTabs.TabPages.Insert(0, m_previewPage);
            PreviewTabs.TabPages.Remove(general);
            PreviewTabs.SelectedTabPage = m_previewPage;
            m_app.ActiveControlManager.AddControl(view);
            view.Activate(selected);
        }
    }
}
