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
        /// preview pane, in place of the General page; with none, the General page.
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
                m_previewPage.Controls.Clear();
                PreviewControl.TabPages.Remove(m_previewPage);
            }
            m_previewView = view;
            ShowEntityTabs(selected, view != null);
            if (view == null)
            {
                if (!PreviewControl.TabPages.Contains(general))
                    PreviewControl.TabPages.Insert(0, general);
                return;
            }
            if (m_previewPage == null)
                m_previewPage = new XtraTabPage("Preview") { Name = "PreviewTab" };
            view.Control.Dock = DockStyle.Fill;
            if (!m_previewPage.Controls.Contains(view.Control))
                m_previewPage.Controls.Add(view.Control);
            if (!PreviewControl.TabPages.Contains(m_previewPage))
                PreviewControl.TabPages.Insert(0, m_previewPage);
            PreviewControl.TabPages.Remove(general);
            PreviewControl.SelectedTabPage = m_previewPage;
            view.Activate(selected);
        }
    }
}
