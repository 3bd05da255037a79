using System.Windows.Forms;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// The header of an item's revision history: the current revision and how many revisions the
    /// item has.
    /// </summary>
    public class RevHistoryInfoControl : UserControl
    {
        private readonly Label m_currentRevisionLabel = new Label();
        private readonly Label m_revisionCountLabel = new Label();

        public RevHistoryInfoControl()
        {
            m_currentRevisionLabel.AutoSize = true;
            m_revisionCountLabel.AutoSize = true;
            m_revisionCountLabel.Left = 200;
            Controls.Add(m_currentRevisionLabel);
            Controls.Add(m_revisionCountLabel);
            Height = m_currentRevisionLabel.Height;
        }

        /// <summary> Shows the current revision. </summary>
        public string SetCurrVersion
        {
            set { m_currentRevisionLabel.Text = value; }
        }

        /// <summary> Shows how many revisions the item has. </summary>
        public int SetNumberOfRevs
        {
            set { m_revisionCountLabel.Text = value.ToString(); }
        }
    }
}
