/*
 * Builds a fixed layout of a checked list over an OK/Cancel bar, fills the list from the view
 * model when the form loads, and copies the checked items back out only when the form closes with
 * OK. A caller sets SelectedGroupUsers before showing the form, because OnLoad reads it once to
 * decide the initial checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.User.ViewModel;

namespace Connectivity.Explorer.User.Admin
{
    /// <summary>
    /// Picks users and groups: every user and active group of the vault in a checked list, the
    /// ones in SelectedGroupUsers checked at start. On OK, SelectedGroupUsers holds the checked set.
    /// </summary>
    public class AddUsersForm : Form
    {
        private readonly AdminViewModel m_viewModel;
        private readonly CheckedListBox m_list = new CheckedListBox();
        private readonly Button m_ok = new Button();
        private readonly Button m_cancel = new Button();
        /// <summary>
        /// Users followed by groups, filled in OnLoad; null until the form has loaded.
        /// </summary>
        private List<IAccessObject> m_all;

        public AddUsersForm(AdminViewModel viewModel)
        {
            m_viewModel = viewModel;
            SelectedGroupUsers = new List<IAccessObject>();
            Name = "AddUsersForm";
            Text = "Add Users and Groups";
            Width = 360;
            Height = 420;
            StartPosition = FormStartPosition.CenterParent;
            m_list.CheckOnClick = true;
            m_list.Dock = DockStyle.Fill;
            m_list.DisplayMember = "Name";
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            m_ok.Text = "OK";
            m_ok.DialogResult = DialogResult.OK;
            m_ok.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            // The positions come from the Width of 360 set above: OK at x 170 and Cancel at x 255.
            // The right anchor keeps both buttons by the right edge when the form is resized.
            m_ok.SetBounds(Width - 190, 6, 75, 24);
            m_cancel.Text = "Cancel";
            m_cancel.DialogResult = DialogResult.Cancel;
            m_cancel.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            m_cancel.SetBounds(Width - 105, 6, 75, 24);
            buttons.Controls.Add(m_ok);
            buttons.Controls.Add(m_cancel);
            Controls.Add(m_list);
            Controls.Add(buttons);
            AcceptButton = m_ok;
            CancelButton = m_cancel;
        }

        /// <summary> The full chosen set (not a difference). </summary>
        public List<IAccessObject> SelectedGroupUsers { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            m_all = UserAccessObject.ToAccessObjects(m_viewModel.GetAllUsers());
            m_all.AddRange(GroupAccessObject.ToAccessObjects(m_viewModel.GetAllGroups(true)));
            // Items are matched by Id, not by reference, so preselected objects from another list
            // still check their counterparts here.
            foreach (IAccessObject accessObject in m_all)
                m_list.Items.Add(accessObject, SelectedGroupUsers.Any(s => s.Id == accessObject.Id));
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Cancel or the close box keeps the caller's list; OK replaces it with a new list of
            // the checked items.
            if (DialogResult == DialogResult.OK)
                SelectedGroupUsers = m_list.CheckedItems.Cast<IAccessObject>().ToList();
            base.OnFormClosing(e);
        }
    }
}
