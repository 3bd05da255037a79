/*
 * A small settings control with an icon, a caption and a Configure button. Clicking the button
 * opens the portal management dialog, modal over the explorer's main window, on a newly created
 * admin view model. Any exception is reported as an error message instead of escaping the click
 * handler.
 */
using System;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Portal.Admin.ViewModel;
using Connectivity.Explorer.Portal.Utils;
using DevExpress.XtraEditors;

namespace Connectivity.Explorer.Portal.Admin
{
    /// <summary> The Collaboration page's project-sync settings: its button opens the portal management dialog on the vault's portals. </summary>
    public class PublishToCDMControl : XtraUserControl
    {
        public PublishToCDMControl()
        {
            PictureBox picture = new PictureBox { Location = new System.Drawing.Point(0, 0), Size = new System.Drawing.Size(32, 32), Image = PortalImages.GetImage(PortalImages.ImageIds32.VaultProjectSync) };
            Label label = new Label { Location = new System.Drawing.Point(40, 4), AutoSize = true, Text = Resource.pdAdminFormCaption };
            Button configButton = new Button { Name = "m_configButton", Location = new System.Drawing.Point(40, 24), Size = new System.Drawing.Size(85, 23), Text = "Configure..." };
            configButton.Click += m_configButton_Click;
            Controls.AddRange(new Control[] { picture, label, configButton });
            // The fixed size fits the 32-pixel icon and the button, whose bottom edge is at 24 +
            // 23 = 47 pixels.
            Size = new System.Drawing.Size(240, 52);
        }

        private void m_configButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Each click builds a fresh view model, and the using block disposes the dialog
                // once ShowDialog returns.
                using (PortalManagementDialog dialog = new PortalManagementDialog(new AdminPortalViewModel()))
                {
                    dialog.ShowDialog(ExplorerApp.Application.ExplorerForm);
                }
            }
            catch (Exception ex)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
            }
        }
    }
}
