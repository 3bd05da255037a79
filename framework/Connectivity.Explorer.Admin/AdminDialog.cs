/*
 * Fills the dialog by creating one instance of each registered tab type, letting any page that is
 * an IAdminInitializer decline, and wrapping each accepted page in a tab page of the shared tab
 * control.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraTab;

namespace Connectivity.Explorer.Admin
{
    /// <summary>
    /// The administration dialog: a page for each type registered with
    /// <see cref="AdminToolTabControl.TabManager"/>, in order, captioned with its label (an AdminTab) or text;
    /// a page whose initializer refuses is left out.
    /// </summary>
    public class AdminDialog : Form
    {
        private readonly AdminToolTabControl m_tabs = new AdminToolTabControl { Name = "m_tabs", Dock = DockStyle.Fill };

        public AdminDialog()
        {
            Name = "AdminDialog";
            Text = "Vault Settings";
            Size = new System.Drawing.Size(760, 560);
            StartPosition = FormStartPosition.CenterParent;
            Button close = new Button { Name = "m_closeButton", Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(m_tabs);
            // The button is added after the Fill control, so it is docked first and the tab
            // control fills only the space left above it.
            Controls.Add(close);
            // Enter and Escape both press this one button, and its DialogResult closes the dialog
            // with OK either way.
            AcceptButton = CancelButton = close;
            foreach (Type tabType in AdminToolTabControl.TabManager.Tabs)
            {
                // Each registered type needs a parameterless constructor and must be a Control, or
                // this line throws.
                Control page = (Control)Activator.CreateInstance(tabType);
                AdminTab adminTab = page as AdminTab;
                IAdminInitializer initializer = page as IAdminInitializer;
                // A page that is not an AdminTab is initialized with UserTool rights.
                if (initializer != null && !initializer.Initialize(adminTab == null ? AdminToolRightsTypeEnum.UserTool : adminTab.AdminTabType))
                {
                    // A refused page never gets a parent, so it is disposed here.
                    page.Dispose();
                    continue;
                }
                // The caption is the AdminTab label if there is one, otherwise the page's Text,
                // otherwise the type name. For example, a plain control with empty Text gets its
                // type name.
                XtraTabPage tab = new XtraTabPage(adminTab != null ? adminTab.Label : page.Text.Length > 0 ? page.Text : tabType.Name) { Name = tabType.Name };
                page.Dock = DockStyle.Fill;
                tab.Controls.Add(page);
                m_tabs.TabPages.Add(tab);
            }
        }
    }
}
