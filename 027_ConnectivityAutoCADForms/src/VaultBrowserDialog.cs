#region References
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
#endregion

namespace Connectivity.AutoCAD.Forms
{
    /// <summary>
    /// Wraps a native folder picker exported by the add-in's ARX module. SelectedPath is both the
    /// starting folder and the result.
    /// </summary>
    public class VaultBrowserDialog
    {
        #region Dllimport
        [DllImport("vaac_addin.arx", EntryPoint = "OpenUtil_GetFolderFromVault", CharSet = CharSet.Unicode)]
        static extern IntPtr OpenUtil_GetFolderFromVault(StringBuilder selectedFolder, int selectedFolderSize, bool commandLine, bool canBeLib, string defaultFolder);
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
            // native side as the limit for the returned path.
            StringBuilder path = new StringBuilder(1024, 1024);
            IntPtr result = OpenUtil_GetFolderFromVault(path, path.Capacity, false, false, m_selectedPath);

            // The native return value is cast directly to DialogResult. The stored path changes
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
