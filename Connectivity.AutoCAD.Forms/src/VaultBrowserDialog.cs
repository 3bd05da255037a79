#region References
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Autodesk.DataManagement.Addin.Vault;
using Autodesk.DataManagement.Client.Framework.Vault.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings;
#endregion

namespace Connectivity.AutoCAD.Forms
{
    /// <summary>
    /// Wraps the vault folder picker of the add-in's module. SelectedPath is both the
    /// starting folder and the result.
    /// </summary>
    public class VaultBrowserDialog
    {
        #region Dllimport
        // Stands in for the export of this name of the add-in's native module (absent): shows the
        // framework's vault folder picker on the add-in's signed-in connection (it opens at the vault's
        // root) and returns the dialog result; a library folder is picked only with canBeLib.
        static IntPtr OpenUtil_GetFolderFromVault(StringBuilder selectedFolder, int selectedFolderSize, bool commandLine, bool canBeLib, string defaultFolder)
        {
            SelectVaultFolderSettings settings = new SelectVaultFolderSettings(Entry.ActiveConnection.Connection);
            if (!canBeLib)
                settings.OptionsExtensibility.CanSelectFolderHandler = (folder, path) => !folder.IsLibraryFolder;
            SelectVaultFolderResults picked = Library.SelectVaultFolder(settings);
            if (picked == null)
                return new IntPtr((int)DialogResult.Cancel);
            selectedFolder.Append(picked.SelectedFolder.FullName);
            return new IntPtr((int)DialogResult.OK);
        }
        #endregion

        #region Data
        private string m_selectedPath;
        #endregion

        #region Constructor
        public VaultBrowserDialog()
        {
        }
        #endregion

        #region Show
        public DialogResult ShowDialog()
        {
            // The buffer is fixed at 1024 characters, and the same capacity is passed to the
            // picker as the limit for the returned path.
            StringBuilder path = new StringBuilder(1024, 1024);
            IntPtr result = OpenUtil_GetFolderFromVault(path, path.Capacity, false, false, m_selectedPath);

            // The picker's return value is cast directly to DialogResult. The stored path changes
            // only on OK, so a cancel keeps the previous SelectedPath.
            DialogResult dr = (DialogResult)result.ToInt64();
            if(dr == DialogResult.OK)
                m_selectedPath = path.ToString();

            return dr;
        }
        #endregion

        #region Property
        public string SelectedPath
        {
            get { return m_selectedPath; }
            set { m_selectedPath = value; }
        }
        #endregion
    }
}
