/*
 * Lets the user pick a portal and then files to pull from it. The constructor stores the portal
 * list, builds the designer controls, and Init labels the selector, fills it and wires its
 * buttons. Accept opens a drive browser rooted at the chosen portal's shared path. If the browser
 * returns OK, the browsed items are kept and the dialog closes with OK; if not, the dialog comes
 * back so another portal can be chosen.
 */
using Connectivity.Common;
using Connectivity.Explorer.ConnectedDrive;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Job;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Connectivity.Explorer.Portal
{
    public partial class SelectPortalToPullDialog : XtraExplorerDialog
    {
        #region Files

        #region Variables

        private List<PortalDefinition> m_portals;
        /// <summary>
        /// Stays null until the file browser returns OK, so callers should read SelectedItems only
        /// after an OK result.
        /// </summary>
        private IEnumerable<Item> m_selectedItems;

        #endregion

        #region Properties

        public IEnumerable<Item> SelectedItems { get { return m_selectedItems; } }

        public PortalDefinition SelectedPortal { get { return m_portalSelector.SelectedPortal; } }

        #endregion

        #region Constructors

        public SelectPortalToPullDialog(List<PortalDefinition> portals)
        {
            m_portals = portals;
            // Must run before Init, which uses the selector control created here.
            InitializeComponent();
            Init();
        }

        #endregion

        private void Init()
        {
            m_portalSelector.ListDescriptionText = Resource.mpPortalToPullSelectPortal;
            m_portalSelector.AcceptButtonText = Resource.mpPortalToPullAcceptButtonText;
            m_portalSelector.CancelButtonText = Resource.mpPortalToPullCancelButtonText;

            m_portalSelector.PopulateDataSource(m_portals);

            Text = Resource.mpPortalToPullCaption;

            // Accept goes through a named handler rather than setting OK at once, because a second
            // dialog must succeed first.
            m_portalSelector.AcceptButton.Click += new System.EventHandler(AcceptButton_Click);
            m_portalSelector.CancelButton.Click += (s, e) => { DialogResult = DialogResult.Cancel; };

            // Routes Enter and Escape to the selector's own buttons, so the keyboard takes the
            // same paths as the clicks.
            AcceptButton = m_portalSelector.AcceptButton;
            CancelButton = m_portalSelector.CancelButton;
        }

        private void AcceptButton_Click(object sender, System.EventArgs e)
        {
            // Only the browser shows while it is open; the matching Show happens only on the
            // non-OK branch.
            Hide();

            PortalDefinition portal = m_portalSelector.SelectedPortal;
            // The look-in text is the shared relative path without its last segment, e.g.
            // "Projects\Alpha" gives "Projects". A path with no backslash gives an empty
            // look-in text.
            var filebrowDialogInfo = new DialogInfo
            {
                AllowMultiSelect = true,
                AllowSelectFiles = true,
                AllowSelectFolders = false,
                AllowShowFiles = true,
                AcceptButtonText = Resource.mpPull,
                ShowLookInControl = true,
                DialogCaption = Resource.mpAutodeskDriveBrowsDialogTitle,
                LookInControlText = portal.SharedRelativePath.Remove(System.Math.Max(0, portal.SharedRelativePath.LastIndexOf('\\')))
            };

            // The browser has one root, the portal's full shared path, and allows several files
            // but no folders.
            var fileBrowserDialog = new AutodeskDriveBrowserDialog(new string[] { portal.SharedFullPath },
                filebrowDialogInfo, WhiteListType.ProjectSync);

            if (fileBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                m_selectedItems = fileBrowserDialog.SelectedItems;
                DialogResult = DialogResult.OK;
            }
            else
            {
                Show();
                // Setting None stops a modal form from closing, so the portal list stays up after
                // the browser is cancelled.
                DialogResult = DialogResult.None;
            }
        }

        #endregion
    }
}
