using System.Windows.Forms;
using Connectivity.Common.Vault.Interfaces;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// Answers whether a file may first be synchronised from a remote site: with a context (a
    /// command's) the user is asked, else the answer given at construction stands.
    /// </summary>
    public class MultiSiteSyncProvider : IMultiSiteSyncProvider
    {
        private readonly object m_context;
        private readonly bool m_allowSync;

        public MultiSiteSyncProvider(object context, bool allowSync)
        {
            m_context = context;
            m_allowSync = allowSync;
        }

        public bool AskToAllowSyncWithRemoteSite(object contextObject, string fileName)
        {
            if (m_context == null)
                return m_allowSync;
            return MessageBox.Show(string.Format("{0} is at a remote site. Synchronize it to this site?", fileName), System.Windows.Forms.Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }
    }
}
