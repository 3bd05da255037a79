/*
 * Shows a dialog titled for the revision table that keeps the options manager it is given; its
 * only control is an OK button that closes it with an OK result.
 */
using System.Windows.Forms;
using Connectivity.ClientShared.Doc.API.RevisionBlock;

namespace Connectivity.ClientShared.Doc.Presentation.API.Dialogs
{
    /// <summary>The dialog that configures the revision block of the signed-in vault.</summary>
    public class ConfigRevisionBlockForm : Connectivity.Common.CommonDialog
    {
        private readonly OptionsManager m_optionsManager;

        public ConfigRevisionBlockForm(OptionsManager optionsManager)
        {
            m_optionsManager = optionsManager;
            Text = "Configure Revision Table";
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(ok);
            // Making OK the accept button lets Enter close the dialog with that result.
            AcceptButton = ok;
        }
    }
}
