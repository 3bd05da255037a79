/*
 * Edits the manager's excluded paths as the lines of a multiline text box. The constructor fills
 * the box from the list. Closing with OK replaces the list with the non-blank lines, trimmed; any
 * other close leaves the list unchanged.
 */
using System.Windows.Forms;
using Connectivity.ClientShared.Doc.API.ExcludePaths;

namespace Connectivity.ClientShared.Doc.Presentation.API.Dialogs
{
    /// <summary>The dialog that edits the excluded local paths: one path a line; OK keeps them.</summary>
    public class ExcludePathsDailog : Connectivity.Common.CommonDialog
    {
        private readonly ExcludePathsOptionsManager m_optionsManager;
        private readonly TextBox m_paths = new TextBox { Multiline = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };

        public ExcludePathsDailog(ExcludePathsOptionsManager optionsManager)
        {
            m_optionsManager = optionsManager;
            Text = "Exclude Paths";
            // ToArray gives the box a copy, so edits reach the manager's list only through the OK
            // branch on close.
            m_paths.Lines = optionsManager.ExcludePaths.ToArray();
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(m_paths);
            Controls.Add(ok);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                m_optionsManager.ExcludePaths.Clear();
                foreach (string line in m_paths.Lines)
                {
                    // Whitespace-only lines are dropped and the rest are trimmed, so the lines "
                    // C:\a " and "" give the single entry "C:\a".
                    if (line.Trim().Length > 0)
                        m_optionsManager.ExcludePaths.Add(line.Trim());
                }
            }
            base.OnFormClosed(e);
        }
    }
}
