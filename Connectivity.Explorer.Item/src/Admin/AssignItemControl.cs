using System;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;

namespace Connectivity.Explorer.Item.Admin
{
    /// <summary>
    /// The assign-items part of the item admin page: its button opens the assign options dialog
    /// on the vault's current options, and the options are written to the server when the dialog
    /// ends with OK.
    /// </summary>
    public class AssignItemControl : UserControl
    {
        private readonly Connectivity.Common.HeaderLabelControl m_headerLabelControl = new Connectivity.Common.HeaderLabelControl();
        private readonly Button m_configureButton = new Button();

        public AssignItemControl()
        {
            m_headerLabelControl.Text = "Assign Items";
            m_headerLabelControl.SetBounds(12, 12, 536, 20);
            Controls.Add(m_headerLabelControl);
            m_configureButton.Text = "Configure...";
            m_configureButton.SetBounds(12, 38, 95, 23);
            m_configureButton.Click += OnConfigure;
            Controls.Add(m_configureButton);
            Height = 45;
        }

        private void OnConfigure(object sender, EventArgs e)
        {
            try
            {
                AssignItemOptionsViewModel viewModel = new AssignItemOptionsViewModel();
                using (ConfigureAssignItemDialog dialog = new ConfigureAssignItemDialog(viewModel))
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        viewModel.SetOptionsOnServer();
                }
            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
            }
        }
    }
}
