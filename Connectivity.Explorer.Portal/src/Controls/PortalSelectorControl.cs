/*
 * A reusable portal chooser. PopulateDataSource fills a single-selection details list with one row
 * per portal, sorted by name, and keeps each PortalDefinition in its row's Tag. SelectedPortal
 * reads and sets the selection through those tags. The accept button's Enabled state follows the
 * selection through the SelectedIndexChanged handler and is set again after each fill. The buttons
 * are exposed so the host can set their texts and handle their clicks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Connectivity.Explorer.Portal.Controls
{
    /// <summary>
    /// Lists the portals to choose from (name, connector and shared location), with a description
    /// above and the accept and cancel buttons below; accept is enabled while a portal is selected.
    /// The dialogs that host it handle the buttons' clicks.
    /// </summary>
    public class PortalSelectorControl : UserControl
    {
        private readonly Label m_descriptionLabel;
        private readonly ListView m_portalsListView;
        private readonly Button m_acceptButton;
        private readonly Button m_cancelButton;

        public PortalSelectorControl()
        {
            m_descriptionLabel = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 20 };
            m_portalsListView = new ListView
            {
                Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false
            };
            m_portalsListView.Columns.Add(Resource.pePortalNameDefaultName, 150);
            // The connector and shared-location columns get empty header texts.
            m_portalsListView.Columns.Add(string.Empty, 120);
            m_portalsListView.Columns.Add(string.Empty, 250);
            // The lambda reads m_acceptButton, which is assigned a few lines below; this is fine
            // because the handler only runs on selection changes after construction.
            m_portalsListView.SelectedIndexChanged += (s, e) => m_acceptButton.Enabled = SelectedPortal != null;

            m_acceptButton = new Button { Enabled = false, Anchor = AnchorStyles.Right | AnchorStyles.Top };
            m_cancelButton = new Button { Anchor = AnchorStyles.Right | AnchorStyles.Top };
            // With right-to-left flow, the first button added (cancel) sits at the far right and
            // accept sits to its left.
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 32 };
            buttons.Controls.Add(m_cancelButton);
            buttons.Controls.Add(m_acceptButton);

            // The Fill list is added first so that it is docked last, taking the space left
            // between the top label and the bottom button bar.
            Controls.Add(m_portalsListView);
            Controls.Add(m_descriptionLabel);
            Controls.Add(buttons);
        }

        public string ListDescriptionText
        {
            get { return m_descriptionLabel.Text; }
            set { m_descriptionLabel.Text = value; }
        }

        public string AcceptButtonText
        {
            get { return m_acceptButton.Text; }
            set { m_acceptButton.Text = value; }
        }

        public string CancelButtonText
        {
            get { return m_cancelButton.Text; }
            set { m_cancelButton.Text = value; }
        }

        public Button AcceptButton
        {
            get { return m_acceptButton; }
        }

        public Button CancelButton
        {
            get { return m_cancelButton; }
        }

        /// <summary> The selected portal; null when none is. </summary>
        public PortalDefinition SelectedPortal
        {
            // MultiSelect is off, so at most one item is selected; its Tag is always the
            // PortalDefinition stored by PopulateDataSource.
            get { return m_portalsListView.SelectedItems.Count == 0 ? null : (PortalDefinition)m_portalsListView.SelectedItems[0].Tag; }
            set
            {
                // The comparison is by reference. A null value, or a portal object not in the
                // list, leaves every row unselected.
                foreach (ListViewItem item in m_portalsListView.Items)
                    item.Selected = value != null && item.Tag == value;
            }
        }

        /// <summary> Lists the portals by name; the first one is selected. </summary>
        public void PopulateDataSource(List<PortalDefinition> portals)
        {
            m_portalsListView.Items.Clear();
            // The portals argument must not be null. The rows are ordered by Name with the default
            // string comparer.
            foreach (PortalDefinition portal in portals.OrderBy(p => p.Name))
            {
                m_portalsListView.Items.Add(new ListViewItem(new[] { portal.Name, portal.ConnectorName, portal.SharedFullPath }) { Tag = portal });
            }
            if (m_portalsListView.Items.Count > 0)
                m_portalsListView.Items[0].Selected = true;
            // Set directly so the button state is right even when no selection event fires, such
            // as refilling with an empty list while nothing was selected.
            m_acceptButton.Enabled = SelectedPortal != null;
        }
    }
}
