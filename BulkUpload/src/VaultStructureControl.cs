/*
 * Shows the folder-mapping step and keeps its Next button in line with the mappings. StepIn loads
 * the vault project, sets the local project folder under the copy folder, gives unmapped work
 * folders the workspace's vault folder and fills the list. StepBackIn only refills the list. Every
 * change goes through FillTree, which rebuilds the list from the data center's mappings and turns
 * Next on only when each shown mapping has a vault folder. The folder properties read the
 * project's workspace and libraries on each call and return empty text when there is no project.
 */
using System;
using System.IO;
using System.Windows.Forms;
using BulkUpload.BApp;
using BulkUpload.Model;
using BulkUpload.Toolbars;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace BulkUpload
{
    /// <summary>
    /// The folder-mapping step: reads (or makes) the tool's project in the vault, whose workspace
    /// and library folders the vault folders of the upload must lie in, and lists each source folder
    /// mapping with the vault folder it goes to. Double-clicking a mapping picks its vault folder
    /// (SetVaultFolderDlg); an unmapped work folder goes to the project's designs folder. Next is on
    /// when every mapping has a vault folder.
    /// </summary>
    public sealed class VaultStructureControl : WizardControl
    {
        private readonly VaultStructureToolbar m_titleToolbar = new VaultStructureToolbar();
        private readonly MapFolderToolbar m_mapFolderToolbar = new MapFolderToolbar();
        private readonly TreeList m_mappingTreeList = new TreeList();

        public VaultStructureControl()
        {
            // The step sits between the scan-report fix step and final validation.
            NavigateStep = WizardStepType.VaultStructure;
            NavigatePreviousTarget = WizardStepType.DataScanReportFix;
            NavigateNextTarget = WizardStepType.FinalValidation;

            // Node values are given by position, so the column order is fixed: source path first,
            // then vault folder.
            m_mappingTreeList.Columns.AddRange(new[]
            {
                new TreeListColumn { FieldName = "Folder", Caption = "Folder", Width = 450 },
                new TreeListColumn { FieldName = "VaultFolder", Caption = "Vault Folder" },
            });
            m_mappingTreeList.Dock = DockStyle.Fill;
            // A double-click acts on the focused node, not on the point that was clicked.
            m_mappingTreeList.DoubleClick += (s, e) => MapFocusedFolder();
            m_titleToolbar.Dock = DockStyle.Top;
            m_mapFolderToolbar.Dock = DockStyle.Top;
            // Docking starts from the last control added. The title toolbar is therefore outermost
            // at the top, the map-folder toolbar sits below it, and the list, added first, fills
            // the rest.
            Controls.Add(m_mappingTreeList);
            Controls.Add(m_mapFolderToolbar);
            Controls.Add(m_titleToolbar);
        }

        private static DesignInfo DesignInfo
        {
            get { return BApplication.Instance.VaultContext.DesignInfo; }
        }

        private static IPJFile ProjectFile
        {
            // Null when the held project file is not an IPJFile, and the properties below then
            // fall back to empty text.
            get { return DesignInfo.BUUProjectFile as IPJFile; }
        }

        /// <summary>The vault folder of the project's workspace (designs).</summary>
        public string DesignsFolderFullName
        {
            // Only the first workspace counts. No project or no workspace gives empty text.
            get { return ProjectFile == null || ProjectFile.Workspaces.Count == 0 ? string.Empty : ProjectFile.Workspaces[0].VaultPath; }
        }

        /// <summary>The vault folder of the project's library.</summary>
        public string LibrariesFolderFullName
        {
            get { return LibraryPath(false); }
        }

        /// <summary>The vault folder of the project's content center library.</summary>
        public string ContentCenterFolderFullName
        {
            get { return LibraryPath(true); }
        }

        private static string LibraryPath(bool contentCenter)
        {
            if (ProjectFile == null)
                return string.Empty;
            // Find returns the first library whose content-center state matches the flag. False
            // takes the first library of any other type; true takes the first content center
            // library.
            Mapping library = ProjectFile.Libraries.Find(l => (l.Type == Mapping.MappingType.ContentCenter) == contentCenter);
            return library == null ? string.Empty : library.VaultPath;
        }

        /// <summary>The mappings listed: those of the data that are not hidden.</summary>
        public TreeList MappingTreeList
        {
            get { return m_mappingTreeList; }
        }

        public override void StepIn()
        {
            // Next is off until FillTree decides, so a failed load leaves it off.
            EnableNavigateNext = false;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // On a failure the message is shown and the list is not filled. The finally block
                // still restores the cursor.
                DesignInfo.GetProjectFile(true);
                // Example: a project name of Plant.ipj gives Plant, so the local path becomes the
                // copy folder joined with Plant.
                string projectName = Path.GetFileNameWithoutExtension(DesignInfo.ProjectName);
                // In the tool's form (backslash-separated), as the copied folders' paths are.
                DesignInfo.ProjectLocalPath = Path.Combine(Model.Settings.Instance.TempFolderForCopy, projectName).Replace('/', '\\');
                m_titleToolbar.TempRoot = projectName;
            }
            catch (Exception ex)
            {
                BApplication.Instance.LogFile.Log(ex);
                MessageBox.Show(WizardController.Instance.MainForm, ex.Message, GeneralUtils.ResourceUtil.GetString("IDS_VAULTSTRUCT_CONNECTTOVAULTFAILED"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            foreach (Mapping mapping in BApplication.Instance.DataCenter.CADMappings)
            {
                // Only work folders without a vault folder get the designs folder. When that
                // folder is empty text, they stay unmapped and Next stays off.
                if (string.IsNullOrEmpty(mapping.VaultPath) && mapping.Type == Mapping.MappingType.WorkFolder)
                    mapping.VaultPath = DesignsFolderFullName;
            }
            FillTree();
        }

        public override void StepBackIn()
        {
            // Only refills the list: the project is not read again, and the mappings keep their
            // vault folders.
            FillTree();
        }

        public override void Cancel(NavigateCancelEventArgs e)
        {
            // Asks only when no earlier handler has handled the event. No cancels the navigation
            // and returns; Yes marks the event handled. An event that is already handled runs the
            // cancel command without asking.
            if (!e.Handled)
            {
                if (MessageBox.Show(this, GeneralUtils.ResourceUtil.GetString("IDS_INFORM_IF_CANCEL"), GeneralUtils.ResourceUtil.GetString("IDS_WARNINGDIALOG_CAPTION"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    e.Cancel = true;
                    return;
                }
                e.Handled = true;
            }
            CommandMgr.Instance.ExecuteCommand(typeof(GatherDataCancelCommand));
        }

        private void FillTree()
        {
            // Between BeginUpdate and EndUpdate the list redraws once, after all nodes are added.
            m_mappingTreeList.BeginUpdate();
            m_mappingTreeList.ClearNodes();
            bool allMapped = true;
            foreach (Mapping mapping in BApplication.Instance.DataCenter.CADMappings)
            {
                // Hidden mappings are neither shown nor counted toward Next.
                if (mapping.IsHiddenMapping)
                    continue;
                TreeListNode node = m_mappingTreeList.AppendNode(new object[] { mapping.PhysicalPath, mapping.VaultPath }, null);
                node.Tag = mapping;
                allMapped &= !string.IsNullOrEmpty(mapping.VaultPath);
            }
            m_mappingTreeList.EndUpdate();
            // Next needs at least one shown mapping and a vault folder on each. With two shown
            // mappings and one empty vault folder, or with every mapping hidden, Next stays off.
            EnableNavigateNext = allMapped && m_mappingTreeList.Nodes.Count > 0;
        }

        /// <summary>Sets the mapping's vault folder; the list and Next follow.</summary>
        public void MapFolder(Mapping mapping, string vaultPath)
        {
            // Rebuilding the whole list is what updates the shown vault folder and the Next state.
            mapping.VaultPath = vaultPath;
            FillTree();
        }

        private void MapFocusedFolder()
        {
            TreeListNode node = m_mappingTreeList.FocusedNode;
            Mapping mapping = node == null ? null : node.Tag as Mapping;
            if (mapping == null)
                return;
            // The dialog opens at the mapping's current vault folder. Only OK with a chosen folder
            // changes the mapping, and the using block disposes the dialog either way.
            using (SetVaultFolderDlg dialog = new SetVaultFolderDlg(mapping.VaultPath, mapping))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK && dialog.SelectedVaultFolder != null)
                    MapFolder(mapping, dialog.SelectedVaultFolder.FullName);
            }
        }
    }
}
