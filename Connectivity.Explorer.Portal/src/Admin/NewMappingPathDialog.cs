using System;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;
using Connectivity.Explorer.Framework;
using FormsLibrary = Autodesk.DataManagement.Client.Framework.Forms.Library;
using VaultFormsLibrary = Autodesk.DataManagement.Client.Framework.Vault.Forms.Library;

namespace Connectivity.Explorer.Portal.Admin
{
    /// <summary>
    /// Asks for the vault folder of a new mapping of the portal (typed or browsed); OK gives the new
    /// mapping of that folder (not scheduled, push, as a new mapping starts).
    /// </summary>
    public class NewMappingPathDialog : Form
    {
        private readonly PortalDefinition m_portal;
        private readonly TextBox m_vaultPathTextBox;

        public NewMappingPathDialog(PortalDefinition portal)
        {
            m_portal = portal;
            Name = "NewMappingPathDialog";
            Text = Resource.pdAdminFormCaption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(460, 80);

            m_vaultPathTextBox = new TextBox { Left = 10, Top = 12, Width = 350, Text = portal.VaultPath ?? string.Empty };
            Button browseButton = new Button { Left = 370, Top = 10, Width = 80, Text = "..." };
            browseButton.Click += BrowseButton_Click;
            Button okButton = new Button { Left = 280, Top = 45, Width = 80, Text = "OK" };
            okButton.Click += OkButton_Click;
            Button cancelButton = new Button { Left = 370, Top = 45, Width = 80, Text = "Cancel", DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { m_vaultPathTextBox, browseButton, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary> Set when the dialog closed with OK. </summary>
        public MappingDefinition NewMapping { get; private set; }

        /// <summary> The vault path typed or chosen. </summary>
        public string VaultPath
        {
            get { return m_vaultPathTextBox.Text; }
            set { m_vaultPathTextBox.Text = value; }
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            SelectVaultFolderResults result = VaultFormsLibrary.SelectVaultFolder(new SelectVaultFolderSettings(ExplorerApp.Application.GetVdfConnection())
            {
                AllowNewFolderCreation = true,
                InitialLevelsOfTreeExpansion = 1,
                ShowLinkedFolders = true,
                HelpContext = "ID_AdminEditPortalHelp"
            });
            if (result != null)
                m_vaultPathTextBox.Text = result.SelectedFolder.FullName;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            try
            {
                NewMapping = CreateMapping(VaultPath);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                FormsLibrary.ShowError(ex, null);
            }
        }

        /// <summary> The new mapping of the vault folder at the path (which must exist) to this portal. </summary>
        public MappingDefinition CreateMapping(string vaultPath)
        {
            return new MappingDefinition
            {
                PortalName = m_portal.Name,
                FolderId = ServerDataManipulationUtils.GetFolderIdByVaultPath(vaultPath),
                VaultPath = vaultPath
            };
        }
    }
}
