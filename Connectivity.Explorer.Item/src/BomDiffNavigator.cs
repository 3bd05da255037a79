/*
 * Shows how many BOM rows differ from the compared revision and which one is focused, and steps
 * between them. The bar takes its count and focus from the BOM control's setup events and its
 * message text from the control's message events. The buttons move a one-based position that wraps
 * around and ask the BOM control to show that difference. Position 0 means no difference is
 * focused.
 */
using System;
using System.Windows.Forms;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item
{
    /// <summary>
    /// The bar above the BOM while it is compared with another revision: how many rows differ,
    /// which one is focused and what differs in it, with buttons that step to the previous and
    /// next difference.
    /// </summary>
    public class BomDiffNavigator : UserControl
    {
        private readonly Button m_previousButton = new Button { Text = "<", Width = 28, Dock = DockStyle.Left };
        private readonly Button m_nextButton = new Button { Text = ">", Width = 28, Dock = DockStyle.Left };
        private readonly Label m_positionLabel = new Label { AutoSize = false, Width = 160, Dock = DockStyle.Left, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
        private readonly Label m_messageLabel = new Label { AutoSize = false, Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
        private ItemRevBomControl m_bomControl;
        private int m_diffCount;
        private int m_position;

        public BomDiffNavigator()
        {
            Height = 28;
            // Docked controls are laid out from the last added to the first, so the Fill label
            // goes in first and gets the space left over, and the previous button, added last,
            // sits at the far left.
            Controls.Add(m_messageLabel);
            Controls.Add(m_positionLabel);
            Controls.Add(m_nextButton);
            Controls.Add(m_previousButton);
            m_previousButton.Click += (s, e) => Step(-1);
            m_nextButton.Click += (s, e) => Step(1);
            ShowPosition();
        }

        /// <summary> The BOM control whose differences are stepped through. </summary>
        public ItemRevBomControl BomControl
        {
            get { return m_bomControl; }
            set
            {
                // Unhooking the old control keeps its events from updating this bar once it has
                // been replaced.
                if (m_bomControl != null)
                {
                    m_bomControl.BomNavigationSetup -= OnNavigationSetup;
                    m_bomControl.BomNavigationMessage -= OnNavigationMessage;
                }
                m_bomControl = value;
                if (m_bomControl != null)
                {
                    m_bomControl.BomNavigationSetup += OnNavigationSetup;
                    m_bomControl.BomNavigationMessage += OnNavigationMessage;
                }
            }
        }

        /// <summary> The revision whose BOM is shown. </summary>
        public ItemRevision BaseItemRevision { get; set; }

        /// <summary> The revision compared with (null: no comparison). </summary>
        public ItemRevision CompareToItemRevision { get; private set; }

        public void SetCompareToItemRev(ItemRevision compareToRev)
        {
            CompareToItemRevision = compareToRev;
            // Only the position and the message are reset; the difference count stays until the
            // next setup event.
            m_position = 0;
            m_messageLabel.Text = string.Empty;
            ShowPosition();
        }

        private void OnNavigationSetup(object sender, BomNavigationSetupArgs e)
        {
            m_diffCount = e.NumDiffs;
            // The control's current difference becomes the one-based position, and a negative
            // value becomes 0, so a CurrDiff of 2 shows "Difference 3 of N".
            m_position = e.CurrDiff < 0 ? 0 : e.CurrDiff + 1;
            ShowPosition();
        }

        private void OnNavigationMessage(object sender, BomNavigationMessageArgs e)
        {
            m_messageLabel.Text = e.State.ToString();
        }

        private void Step(int direction)
        {
            if (m_bomControl == null || m_diffCount == 0)
                return;
            m_position += direction;
            // The position wraps: with 5 differences, stepping back from 1 gives 5 and stepping on
            // from 5 gives 1; from 0, next gives 1 and previous gives 5.
            if (m_position < 1)
                m_position = m_diffCount;
            else if (m_position > m_diffCount)
                m_position = 1;
            m_bomControl.ShowDiff(m_position);
            ShowPosition();
        }

        private void ShowPosition()
        {
            m_positionLabel.Text = m_diffCount == 0 ? "No differences" : string.Format("Difference {0} of {1}", m_position, m_diffCount);
            m_previousButton.Enabled = m_nextButton.Enabled = m_diffCount > 0;
        }
    }
}
