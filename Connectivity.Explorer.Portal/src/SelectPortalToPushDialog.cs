/*
 * Lets the user pick one portal to push to, with no second step. Init labels the selector, fills
 * it and wires its buttons, and the caller then reads SelectedPortal, which comes straight from
 * the selector control.
 */
using Connectivity.Explorer.ConnectedDrive;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Job;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Connectivity.Explorer.Portal
{
    public partial class SelectPortalToPushDialog : XtraExplorerDialog
    {
        #region Files

        #region Variables

        private List<PortalDefinition> m_portals;

        #endregion

        #region Properties
        
        public PortalDefinition SelectedPortal { get { return m_portalSelector.SelectedPortal; } }

        #endregion

        #region Constructors

        public SelectPortalToPushDialog(List<PortalDefinition> portals)
        {
            m_portals = portals;
            // Init relies on the selector control this creates, so the order matters.
            InitializeComponent();
            Init();
        }

        #endregion

        private void Init()
        {
            m_portalSelector.ListDescriptionText = Resource.mpPortalToPushSelectPortal;
            m_portalSelector.AcceptButtonText = Resource.mpPortalToPushAcceptButtonText;
            m_portalSelector.CancelButtonText = Resource.mpPortalToPushCancelButtonText;

            m_portalSelector.PopulateDataSource(m_portals);

            Text = Resource.mpPortalToPushCaption;

            // Accept closes at once with OK. Unlike the pull dialog, nothing checks here whether a
            // portal is actually selected.
            m_portalSelector.AcceptButton.Click += (s, e) => { DialogResult = DialogResult.OK; };
            m_portalSelector.CancelButton.Click += (s, e) => { DialogResult = DialogResult.Cancel; };

            // Maps Enter and Escape onto the selector's buttons, so the keys raise the same
            // handlers as the clicks.
            AcceptButton = m_portalSelector.AcceptButton;
            CancelButton = m_portalSelector.CancelButton;
        }

        #endregion
    }
}
