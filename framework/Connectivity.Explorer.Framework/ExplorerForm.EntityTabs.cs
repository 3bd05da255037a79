using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraTab;

namespace Connectivity.Explorer.Framework
{
    public partial class ExplorerForm
    {
        private readonly Dictionary<Type, List<XtraTabPage>> m_entityPagesByType = new Dictionary<Type, List<XtraTabPage>>();
        private static readonly List<XtraTabPage> NoEntityPages = new List<XtraTabPage>();
        private List<XtraTabPage> m_entityPages = NoEntityPages;
        private IExplorerObject m_entityPagesObject;
        private IExplorerControl m_activeEntityTab;

        /// <summary>
        /// Shows, after the General page, a page for each tab page the plug-ins registered for the
        /// type of the selected object's entity (a file's uses, where-used, change orders, ...);
        /// the page the user shows is activated with the object. Objects with a preview view of
        /// their own carry their tabs in it. The pages of a type are made once and kept.
        /// </summary>
        private void ShowEntityTabs(IExplorerObject selected, bool hasPreviewView)
        {
            object entity = selected == null || hasPreviewView ? null : selected.ContainedObject;
            List<XtraTabPage> pages = entity == null ? NoEntityPages : EntityPages(entity.GetType());
            if (pages != m_entityPages)
            {
                DeactivateEntityTab();
                // An entity page shown gives way to the first page before the pages go: Mono's tab control,
                // losing its selected page, would show the next one or (the focus in it) read it by its old index.
                if (PreviewTabs.SelectedIndex > 0)
                    PreviewTabs.SelectedIndex = 0;
                foreach (XtraTabPage page in m_entityPages)
                    PreviewTabs.TabPages.Remove(page);
                foreach (XtraTabPage page in pages)
                    PreviewTabs.TabPages.Add(page);
                m_entityPages = pages;
            }
            m_entityPagesObject = entity == null ? null : selected;
            ActivateEntityTab();
        }

        private List<XtraTabPage> EntityPages(Type type)
        {
            List<XtraTabPage> pages;
            if (m_entityPagesByType.TryGetValue(type, out pages))
                return pages;
            pages = new List<XtraTabPage>();
            foreach (TabPageDescription description in TabManager.GetTabPages(type))
            {
                Control control = description.CreateInstance() as Control;
                if (control == null)
                    continue;
                TabPageControl tab = control as TabPageControl;
                XtraTabPage page = new XtraTabPage(tab != null ? tab.Label : control.Text) { Name = description.Id };
                control.Dock = DockStyle.Fill;
                page.Controls.Add(control);
                pages.Add(page);
            }
            m_entityPagesByType[type] = pages;
            return pages;
        }

        /// <summary> Activates the control of the entity page shown with the selected object. </summary>
        private void ActivateEntityTab()
        {
            int index = PreviewTabs.SelectedIndex;
            XtraTabPage shown = index >= 0 && index < PreviewTabs.TabPages.Count ? PreviewTabs.TabPages[index] as XtraTabPage : null;
            IExplorerControl control = shown != null && m_entityPages.Contains(shown) && shown.Controls.Count > 0 ? shown.Controls[0] as IExplorerControl : null;
            DeactivateEntityTab();
            if (control == null || m_entityPagesObject == null)
                return;
            m_activeEntityTab = control;
            control.Activate(m_entityPagesObject);
        }

        private void DeactivateEntityTab()
        {
            if (m_activeEntityTab != null)
                m_activeEntityTab.Deactivate();
            m_activeEntityTab = null;
        }
    }
}
