/*
 * Lets the user edit a transition's access list in a grid of name and permission rows, with a
 * check box that turns the list on or off. Populate copies OrigStateACE into fresh entries in
 * EditedStateACE and rebuilds the grid. Each row's Tag holds its entry, so permission picks and
 * removals change the edited list directly while the original entries stay as they were. Names
 * come from a user-and-group cache shared by every instance and built on first need;
 * ResetAdminDataMgr drops it so the next use reloads. Set OrigStateACE and PermissionList before
 * calling Populate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.User.Admin;
using Connectivity.Explorer.User.ViewModel;
using Connectivity.Request.Foundation.Currency;
using DevExpress.XtraEditors;

namespace Connectivity.Explorer.DocumentPS.Admin
{
    /// <summary>
    /// The security tab of a lifecycle transition: whether the transition is limited to the users
    /// and groups in its list, and the list itself, each entry with a permission from
    /// PermissionList. OrigStateACE is copied on Populate; edits go to EditedStateACE.
    /// </summary>
    public class SecurityTabControl : XtraUserControl
    {
        /// <summary> Shared by every security tab, like the ACL controls' view model. </summary>
        private static AdminViewModel s_adminViewModel;
        /// <summary>
        /// Every known user and group by id, filled by AccessObjects on first use and null until
        /// then or after ResetAdminDataMgr.
        /// </summary>
        private static Dictionary<long, IAccessObject> s_accessObjects;

        private readonly CheckBox m_useSecurityCheckBox = new CheckBox();
        private readonly DataGridView m_grid = new DataGridView();
        private readonly DataGridViewComboBoxColumn m_permissionColumn = new DataGridViewComboBoxColumn();
        private readonly SimpleButton m_addButton = new SimpleButton();
        private readonly SimpleButton m_removeButton = new SimpleButton();
        /// <summary>
        /// Replaced, not cleared, by Populate, so a list taken from EditedStateACE before a
        /// Populate no longer follows the grid afterwards.
        /// </summary>
        private List<LifecycleACE> m_editedACE = new List<LifecycleACE>();
        /// <summary>
        /// Together with the check box, decides whether the grid and its buttons can be used; see
        /// SetControlState.
        /// </summary>
        private bool m_enabled = true;

        public SecurityTabControl()
        {
            m_useSecurityCheckBox.Text = "Use transition-based security";
            m_useSecurityCheckBox.Dock = DockStyle.Top;
            m_useSecurityCheckBox.CheckedChanged += (s, e) => SetControlState();
            m_grid.Dock = DockStyle.Fill;
            m_grid.AllowUserToAddRows = false;
            m_grid.AllowUserToDeleteRows = false;
            m_grid.RowHeadersVisible = false;
            m_grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // Column 0 shows the name and is read-only; column 1 is the permission, the only
            // column OnCellValueChanged acts on.
            m_grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = Resource.SecurityTab_Name_Caption, ReadOnly = true });
            m_permissionColumn.HeaderText = "Permission";
            m_grid.Columns.Add(m_permissionColumn);
            m_grid.CellValueChanged += OnCellValueChanged;
            // Commits a combo-box pick at once, so CellValueChanged writes the permission into the
            // entry as soon as it is chosen rather than when the cell loses focus.
            m_grid.CurrentCellDirtyStateChanged += (s, e) => { if (m_grid.IsCurrentCellDirty) m_grid.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            m_addButton.Text = "Add...";
            m_addButton.SetBounds(0, 3, 75, 24);
            m_addButton.Click += OnAdd;
            m_removeButton.Text = "Remove";
            m_removeButton.SetBounds(80, 3, 75, 24);
            m_removeButton.Click += OnRemove;
            buttons.Controls.Add(m_addButton);
            buttons.Controls.Add(m_removeButton);
            // The Fill grid is added first so that docking lays it out last and it takes only the
            // space left by the check box at the top and the button panel at the bottom.
            Controls.Add(m_grid);
            Controls.Add(m_useSecurityCheckBox);
            Controls.Add(buttons);
        }

        /// <summary>
        /// The transition's stored list; Populate only reads it, copying each entry, so grid edits
        /// never reach these objects.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<LifecycleACE> OrigStateACE { get; set; }

        /// <summary> The list as edited; a new list, filled on Populate. </summary>
        [Browsable(false)]
        public List<LifecycleACE> EditedStateACE
        {
            get { return m_editedACE; }
        }

        /// <summary>
        /// The choices in the permission column; they are loaded by Populate, so a later change
        /// shows only after the next Populate.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<string> PermissionList { get; set; }

        /// <summary>
        /// The permission given to each user or group newly picked in the Add dialog.
        /// </summary>
        [DefaultValue("")]
        public string DefaultPermission { get; set; }

        [DefaultValue(true)]
        public bool PopulateImageColumn { get; set; }

        /// <summary>
        /// Mirrors the check box; setting a different value raises CheckedChanged, which updates
        /// which controls are enabled.
        /// </summary>
        public bool UseStateOrTransitionBasedSecurity
        {
            get { return m_useSecurityCheckBox.Checked; }
            set { m_useSecurityCheckBox.Checked = value; }
        }

        /// <summary>
        /// False disables everything, the check box included; true leaves the grid and buttons to
        /// follow the check box.
        /// </summary>
        public bool Enable
        {
            get { return m_enabled; }
            set
            {
                m_enabled = value;
                SetControlState();
            }
        }

        /// <summary>
        /// Clears the static caches for every security tab, so the next name lookup or Add builds a
        /// new view model and reloads all users and groups.
        /// </summary>
        public static void ResetAdminDataMgr()
        {
            s_adminViewModel = null;
            s_accessObjects = null;
        }

        public void Populate()
        {
            // Each entry is copied into a new LifecycleACE; a null OrigStateACE gives an empty
            // list.
            m_editedACE = OrigStateACE == null
                ? new List<LifecycleACE>()
                : OrigStateACE.Select(a => new LifecycleACE(a.GroupUserId, a.Permission)).ToList();
            // Cleared first so repeated Populate calls do not pile up duplicate choices.
            m_permissionColumn.Items.Clear();
            if (PermissionList != null)
                m_permissionColumn.Items.AddRange(PermissionList.ToArray());
            FillGrid();
            SetControlState();
        }

        private static Dictionary<long, IAccessObject> AccessObjects
        {
            get
            {
                // Built once; users go in before groups and the indexer overwrites, so a group
                // sharing an id with a user replaces it instead of the build throwing on a
                // duplicate key.
                if (s_accessObjects == null)
                {
                    if (s_adminViewModel == null)
                        s_adminViewModel = new AdminViewModel();
                    List<IAccessObject> all = UserAccessObject.ToAccessObjects(s_adminViewModel.GetAllUsers());
                    all.AddRange(GroupAccessObject.ToAccessObjects(s_adminViewModel.GetAllGroups(true)));
                    s_accessObjects = new Dictionary<long, IAccessObject>();
                    foreach (IAccessObject accessObject in all)
                        s_accessObjects[accessObject.Id] = accessObject;
                }
                return s_accessObjects;
            }
        }

        private void FillGrid()
        {
            m_grid.Rows.Clear();
            // In the designer the grid stays empty and the user-and-group cache is not built.
            if (DesignMode)
                return;
            Dictionary<long, IAccessObject> accessObjects = AccessObjects;
            foreach (LifecycleACE ace in m_editedACE)
            {
                IAccessObject accessObject;
                // An id missing from the cache is shown as its number, so an unknown id 42 appears
                // as "42".
                string name = accessObjects.TryGetValue(ace.GroupUserId, out accessObject) ? accessObject.Name : ace.GroupUserId.ToString();
                int row = m_grid.Rows.Add(name, ace.Permission);
                // The row keeps the entry object itself, which OnCellValueChanged and OnRemove act
                // on.
                m_grid.Rows[row].Tag = ace;
            }
        }

        private void SetControlState()
        {
            bool listEnabled = m_enabled && m_useSecurityCheckBox.Checked;
            m_useSecurityCheckBox.Enabled = m_enabled;
            m_grid.Enabled = listEnabled;
            m_addButton.Enabled = listEnabled;
            m_removeButton.Enabled = listEnabled;
        }

        private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Ignores the header row (index -1) and the read-only name column.
            if (e.RowIndex < 0 || e.ColumnIndex != 1)
                return;
            LifecycleACE ace = m_grid.Rows[e.RowIndex].Tag as LifecycleACE;
            // The cell value is read as a string; a value of any other type stores null.
            if (ace != null)
                ace.Permission = m_grid.Rows[e.RowIndex].Cells[1].Value as string;
        }

        private void OnAdd(object sender, EventArgs e)
        {
            try
            {
                if (s_adminViewModel == null)
                    s_adminViewModel = new AdminViewModel();
                Dictionary<long, IAccessObject> accessObjects = AccessObjects;
                using (AddUsersForm addUsers = new AddUsersForm(s_adminViewModel))
                {
                    // Preselects the current entries the cache knows; entries with unknown ids are
                    // not passed in and so are dropped on OK by the RemoveAll below.
                    addUsers.SelectedGroupUsers = m_editedACE
                        .Where(a => accessObjects.ContainsKey(a.GroupUserId))
                        .Select(a => accessObjects[a.GroupUserId])
                        .ToList();
                    // Cancel leaves the list and grid as they were.
                    if (addUsers.ShowDialog() != DialogResult.OK)
                        return;
                    List<long> chosen = addUsers.SelectedGroupUsers.Select(a => a.Id).ToList();
                    // The dialog's selection replaces the list: with entries 5 and 7 and a pick of
                    // 7 and 9, entry 5 is removed, 7 keeps its permission, and 9 is added with
                    // DefaultPermission.
                    m_editedACE.RemoveAll(a => !chosen.Contains(a.GroupUserId));
                    foreach (long id in chosen.Where(id => !m_editedACE.Any(a => a.GroupUserId == id)))
                        m_editedACE.Add(new LifecycleACE(id, DefaultPermission));
                    FillGrid();
                }
            }
            catch (Exception ex)
            {
                // Any exception from the cache build, the dialog or the list update is shown to
                // the user rather than escaping the click handler.
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);
            }
        }

        private void OnRemove(object sender, EventArgs e)
        {
            // Works on a copy of the selected rows, then rebuilds the grid from the edited list
            // once all are removed.
            foreach (DataGridViewRow row in m_grid.SelectedRows.Cast<DataGridViewRow>().ToList())
            {
                LifecycleACE ace = row.Tag as LifecycleACE;
                if (ace != null)
                    m_editedACE.Remove(ace);
            }
            FillGrid();
        }
    }
}
