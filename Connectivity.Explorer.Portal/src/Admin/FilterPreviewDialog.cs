/*
 * Shows which files a mapping would select. The constructor builds a name list and a Close button,
 * and the form's Load event runs Gather. Gather resolves the mapping's vault path to a folder,
 * searches it with the mapping's criteria, subfolder flag and hidden-file choice, and lists the
 * found names in order. FileNames reads the names back from the list, so it reflects whatever the
 * last Gather added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using FormsLibrary = Autodesk.DataManagement.Client.Framework.Forms.Library;
using IEntity = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.IEntity;

namespace Connectivity.Explorer.Portal.Admin
{
    /// <summary>
    /// Lists the files (and file links) that the mapping's folder and search criteria select, as the
    /// scheduled push finds them.
    /// </summary>
    public class FilterPreviewDialog : Form
    {
        private readonly MappingDefinition m_mapping;
        private readonly ListView m_filesListView;

        public FilterPreviewDialog(MappingDefinition mapping)
        {
            m_mapping = mapping;
            Text = mapping.VaultPath;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(500, 400);
            // List view shows only each item's text, which here is the entity name.
            m_filesListView = new ListView { Dock = DockStyle.Fill, View = View.List };
            Button closeButton = new Button { Dock = DockStyle.Bottom, Text = "Close", DialogResult = DialogResult.Cancel };
            Controls.Add(m_filesListView);
            Controls.Add(closeButton);
            // Setting CancelButton lets Escape close the dialog through the Close button.
            CancelButton = closeButton;
            // The search runs when the form first loads, not in the constructor, so a slow or
            // failing server call happens once the dialog is showing.
            Load += (s, e) => Gather();
        }

        /// <summary> Searches the mapping's folder and lists the names of the files found. </summary>
        public void Gather()
        {
            // Clearing first makes a repeated Gather replace the list instead of appending to it.
            m_filesListView.Items.Clear();
            try
            {
                var connection = ExplorerApp.Application.GetVdfConnection();
                var folder = new Connectivity.Services.Document.Folder(new Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder(connection, connection.WebServiceManager.DocumentService.GetFolderByPath(m_mapping.VaultPath)));
                // A mapping without criteria passes null through the null-conditional call instead
                // of throwing; the attribute flag is Hidden only when SyncHiddenFiles is set.
                IEnumerable<IEntity> found = ServerDataManipulationUtils.SearchForFilesAndLinks(connection, folder, m_mapping.SearchCriteria?.ToArray(),
                    m_mapping.ApplySubfolders, m_mapping.SyncHiddenFiles ? Connectivity.Services.Document.File.Attributes.Hidden : Connectivity.Services.Document.File.Attributes.None);
                foreach (IEntity entity in found.OrderBy(e => e.EntityName))
                    m_filesListView.Items.Add(entity.EntityName);
            }
            catch (Exception ex)
            {
                // Failures in the connection, folder lookup or search are shown to the user
                // instead of propagating out of the Load handler.
                FormsLibrary.ShowError(ex, null);
            }
        }

        public IEnumerable<string> FileNames
        {
            // The query is lazy, so it reads the list's items at enumeration time, not when the
            // property is read.
            get { return m_filesListView.Items.Cast<ListViewItem>().Select(i => i.Text); }
        }
    }
}
