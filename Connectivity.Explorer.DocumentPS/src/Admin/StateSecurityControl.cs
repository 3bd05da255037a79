/*
 * Keeps a state's security settings in its child controls: the inverted "No state-based security"
 * check edit, two check boxes for item and folder file security, and an ACLControl that holds the
 * access list itself. The list is usable only when the whole control is enabled and the check edit
 * is unchecked, and SetListState re-applies that rule after each change that touches it. Populate
 * sets the two file-security boxes and refills the list while m_populating holds back the change
 * events, so showing a state does not look like an edit. Populate does not set
 * UseStateOrTransitionBasedSecurity; setting that to a new value outside Populate raises
 * OnUseStateBasedSecurity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Connectivity.Request.Foundation.Currency;
using DevExpress.XtraEditors;

namespace Connectivity.Explorer.DocumentPS.Admin
{
    /// <summary>
    /// The security tab of a lifecycle state: whether the state applies its own access list (and
    /// that list, edited in an ACLControl), and whether files of items and folders in the state get
    /// their own security. The list's add, remove and edit events are passed on to the host, and a
    /// change of "no state-based security" with its check box as the sender.
    /// </summary>
    public class StateSecurityControl : XtraUserControl
    {
        /// <summary>
        /// The ACE delegate types receive the argument objects raised by ACLControl unchanged; only
        /// the sender differs.
        /// </summary>
        public delegate void StateACEAddedEventHandler(object sender, StateACEAddEventArgs args);

        public delegate void StateACERemovedEventHandler(object sender, StateACERemoveEventArgs args);

        public delegate void StateACEEditEventHandler(object sender, StateACEEditedEventArgs args);

        public delegate void UseStateBasedSecurityEventHandler(object sender, EventArgs args);

        public delegate void UseItemFileSecurityEventHandler(object sender, ItemFileSecurityEventArgs args);

        public delegate void UseFolderFileSecurityEventHandler(object sender, FolderFileSecurityEventArgs args);

        private readonly CheckEdit m_noStateSecurityCheckEdit = new CheckEdit();
        private readonly CheckBox m_itemFileSecurityCheckBox = new CheckBox();
        private readonly CheckBox m_folderFileSecurityCheckBox = new CheckBox();
        private readonly ACLControl m_aclControl = new ACLControl();
        private bool m_enabled = true;
        /// <summary>
        /// True only inside Populate, where it stops the check-box handlers from raising events to
        /// the host.
        /// </summary>
        private bool m_populating;

        public StateSecurityControl()
        {
            m_noStateSecurityCheckEdit.Name = "m_noStateSecurityCheckEdit";
            m_noStateSecurityCheckEdit.Text = "No state-based security";
            m_itemFileSecurityCheckBox.Text = "Apply security to the files of items in this state";
            m_folderFileSecurityCheckBox.Text = "Apply security to the files of folders in this state";
            m_noStateSecurityCheckEdit.Dock = DockStyle.Top;
            m_itemFileSecurityCheckBox.Dock = DockStyle.Bottom;
            m_folderFileSecurityCheckBox.Dock = DockStyle.Bottom;
            m_aclControl.Dock = DockStyle.Fill;
            // Added in this order so docking, which starts from the last-added control, puts the
            // folder box at the very bottom, the item box above it, the check edit at the top and
            // the ACL list in the space left over.
            Controls.Add(m_aclControl);
            Controls.Add(m_noStateSecurityCheckEdit);
            Controls.Add(m_itemFileSecurityCheckBox);
            Controls.Add(m_folderFileSecurityCheckBox);

            // Re-raised with this control as sender and the argument object passed through as is.
            m_aclControl.OnStateACEAdded += (s, e) => OnStateACEAdded?.Invoke(this, e);
            m_aclControl.OnStateACERemoved += (s, e) => OnStateACERemoved?.Invoke(this, e);
            m_aclControl.OnStateACEEdit += (s, e) => OnStateACEEdited?.Invoke(this, e);
            m_noStateSecurityCheckEdit.CheckedChanged += OnUseStateSecurityChanged;
            m_itemFileSecurityCheckBox.CheckedChanged += OnItemFileSecurityChanged;
            m_folderFileSecurityCheckBox.CheckedChanged += OnFolderFileSecurityChanged;
        }

        public event StateACEAddedEventHandler OnStateACEAdded;

        public event StateACERemovedEventHandler OnStateACERemoved;

        public event StateACEEditEventHandler OnStateACEEdited;

        public event UseStateBasedSecurityEventHandler OnUseStateBasedSecurity;

        public event UseItemFileSecurityEventHandler OnUseItemFileSecurity;

        public event UseFolderFileSecurityEventHandler OnUseFolderFileSecurity;

        /// <summary> The state's own access list as stored; setting it rebuilds the grid's rows. </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<Ace> OrigStateBasedACL
        {
            get { return m_aclControl.OriginalACL; }
            set { m_aclControl.OriginalACL = value; }
        }

        /// <summary> The access list that the files of items in this state get. </summary>
        [Browsable(false)]
        public List<Ace> ItemFileSecurityACL { get; set; }

        /// <summary> The access list that the files of folders in this state get. </summary>
        [Browsable(false)]
        public List<Ace> FolderFileSecurityACL { get; set; }

        public bool UseStateOrTransitionBasedSecurity
        {
            // Inverted: true means the "No state-based security" box is unchecked.
            get { return !m_noStateSecurityCheckEdit.Checked; }
            set
            {
                // The CheckedChanged handler also calls SetListState; this call covers a set that
                // leaves the box unchanged and so raises no event.
                m_noStateSecurityCheckEdit.Checked = !value;
                SetListState();
            }
        }

        public ItemFileSecurityType ItemFileSecurity
        {
            // Only Use checks the box; any other value shows it unchecked and reads back as None.
            get { return m_itemFileSecurityCheckBox.Checked ? ItemFileSecurityType.Use : ItemFileSecurityType.None; }
            set { m_itemFileSecurityCheckBox.Checked = value == ItemFileSecurityType.Use; }
        }

        public FolderFileSecurityType FolderFileSecurity
        {
            get { return m_folderFileSecurityCheckBox.Checked ? FolderFileSecurityType.Use : FolderFileSecurityType.None; }
            set { m_folderFileSecurityCheckBox.Checked = value == FolderFileSecurityType.Use; }
        }

        public bool Enable
        {
            get { return m_enabled; }
            set
            {
                m_enabled = value;
                // Disabling greys out all three check controls; the list then follows through
                // SetListState.
                m_noStateSecurityCheckEdit.Enabled = value;
                m_itemFileSecurityCheckBox.Enabled = value;
                m_folderFileSecurityCheckBox.Enabled = value;
                SetListState();
            }
        }

        /// <summary> Shows the state's settings without raising the change events. </summary>
        public void Populate(ItemFileSecurityType itemFileSecurity, FolderFileSecurityType folderFileSecurity)
        {
            // Set before the boxes change and cleared in finally, even if the list refill throws,
            // so later user clicks raise events again.
            m_populating = true;
            try
            {
                ItemFileSecurity = itemFileSecurity;
                FolderFileSecurity = folderFileSecurity;
                SetListState();
                m_aclControl.Populate();
            }
            finally
            {
                m_populating = false;
            }
        }

        /// <summary>
        /// Re-applies the enable rule to the list and passes the refresh on to the ACL control.
        /// </summary>
        public void RefreshControls()
        {
            SetListState();
            m_aclControl.RefreshControls();
        }

        /// <summary>
        /// Passes the reset on to the ACL control's cached admin data.
        /// </summary>
        public void ResetAdminDataMgr()
        {
            m_aclControl.ResetAdminDataMgr();
        }

        private void SetListState()
        {
            // Example: Enable true with the box unchecked enables the list; Enable false or the
            // box checked disables it.
            m_aclControl.Enable = m_enabled && !m_noStateSecurityCheckEdit.Checked;
        }

        private void OnUseStateSecurityChanged(object sender, EventArgs e)
        {
            // The list's enabled state follows the box even during Populate; only the event to the
            // host is held back.
            SetListState();
            // Raised with the check edit as sender and empty arguments, so a handler learns the
            // new setting only from the sender's Checked value or from
            // UseStateOrTransitionBasedSecurity.
            if (!m_populating)
                OnUseStateBasedSecurity?.Invoke(m_noStateSecurityCheckEdit, EventArgs.Empty);
        }

        private void OnItemFileSecurityChanged(object sender, EventArgs e)
        {
            // Passes ItemFileSecurityACL as it stands; it is null until the host sets it.
            if (!m_populating)
                OnUseItemFileSecurity?.Invoke(this, new ItemFileSecurityEventArgs(ItemFileSecurity, ItemFileSecurityACL));
        }

        private void OnFolderFileSecurityChanged(object sender, EventArgs e)
        {
            // Same as the item case, with the folder setting and FolderFileSecurityACL.
            if (!m_populating)
                OnUseFolderFileSecurity?.Invoke(this, new FolderFileSecurityEventArgs(FolderFileSecurity, FolderFileSecurityACL));
        }
    }
}
