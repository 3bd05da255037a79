/*
 * Shows the transitions leaving one state of a lifecycle definition in a list view and lets the
 * user edit one by double-clicking it. Two buffers of state ids, kept by SetAddedState and
 * SetRemovedState, shape the rows: an id sits in at most one of them, removed ids hide their rows
 * and added ids mark theirs. Set LifecycleDefinition and FromState, update the buffers, then call
 * Populate. A double-click runs the host's pre-check, the edit dialog, the model update and
 * OnTransitionEdited in that order, stopping at a restriction, a cancel or an error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Request.Foundation.Currency;
using DevExpress.XtraEditors;

namespace Connectivity.Explorer.DocumentPS.Admin
{
    /// <summary>
    /// The transitions tab of a lifecycle state: one row per transition out of FromState, with the
    /// state it leads to. States added or removed while the dialog is open are buffered, so a row
    /// to a removed state is hidden and a row to an added state is marked pending. Double-clicking
    /// a row asks the host first (OnEditPreCheck), then edits the transition in its dialog, saves it
    /// and hands it on (OnTransitionEdited).
    /// </summary>
    public class TransitionTabControl : XtraUserControl
    {
        private readonly ListView m_listView = new ListView();
        /// <summary>
        /// Ids of states added while the dialog is open; rows leading to them get a " *" suffix.
        /// </summary>
        private readonly List<long> m_addedStates = new List<long>();
        /// <summary>
        /// Ids of states removed while the dialog is open; rows leading to them are hidden.
        /// </summary>
        private readonly List<long> m_removedStates = new List<long>();
        private bool m_enabled = true;

        public TransitionTabControl()
        {
            m_listView.Dock = DockStyle.Fill;
            m_listView.View = View.Details;
            m_listView.FullRowSelect = true;
            m_listView.MultiSelect = false;
            // Keeps the selected row highlighted when the list loses focus, such as while the edit
            // dialog is open.
            m_listView.HideSelection = false;
            m_listView.Columns.Add("To State", 200);
            m_listView.Columns.Add("Description", 300);
            m_listView.DoubleClick += OnListDoubleClick;
            Controls.Add(m_listView);
        }

        public event EventHandler<PreCheckEventArgs> OnEditPreCheck;

        public event EventHandler<SelectedTransitionArgs> OnTransitionEdited;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public LifecycleDefinition LifecycleDefinition { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public LifecycleState FromState { get; set; }

        /// <summary>
        /// Checked only by the double-click handler; the list itself stays usable for scrolling and
        /// selection.
        /// </summary>
        public bool Enable
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }

        public void SetAddedState(long stateId)
        {
            // The id leaves the other buffer and is stored once, so removing then re-adding state
            // 12 leaves 12 only in m_addedStates, and its row shows again with the mark.
            m_removedStates.Remove(stateId);
            if (!m_addedStates.Contains(stateId))
                m_addedStates.Add(stateId);
        }

        /// <summary>
        /// Mirror of SetAddedState: removing an added state drops its mark and hides its row.
        /// </summary>
        public void SetRemovedState(long stateId)
        {
            m_addedStates.Remove(stateId);
            if (!m_removedStates.Contains(stateId))
                m_removedStates.Add(stateId);
        }

        /// <summary>
        /// Empties both buffers, so the next Populate shows every transition of FromState, none
        /// marked.
        /// </summary>
        public void ClearAddRemovedStatesCache()
        {
            m_addedStates.Clear();
            m_removedStates.Clear();
        }

        /// <summary> The rows shown: the transitions out of FromState whose target state is not removed. </summary>
        public List<LifecycleTransition> VisibleTransitions
        {
            get
            {
                // A missing definition, state or transition list gives an empty list instead of
                // throwing.
                if (LifecycleDefinition == null || FromState == null || LifecycleDefinition.Transitions == null)
                    return new List<LifecycleTransition>();
                return LifecycleDefinition.Transitions
                    .Where(t => t.FromStateId == FromState.Id && !m_removedStates.Contains(t.ToStateId))
                    .ToList();
            }
        }

        public void Populate()
        {
            // Drawing pauses while rows are rebuilt and resumes in finally, even if a lookup
            // throws.
            m_listView.BeginUpdate();
            try
            {
                m_listView.Items.Clear();
                foreach (LifecycleTransition transition in VisibleTransitions)
                {
                    LifecycleState toState = LifecycleDefinition.GetState(transition.ToStateId);
                    // A target the definition cannot find shows its id as the name and an empty
                    // description; a buffered new state shows as, for example, "Review *".
                    string name = toState == null ? transition.ToStateId.ToString() : toState.DisplayName;
                    if (m_addedStates.Contains(transition.ToStateId))
                        name += " *";
                    ListViewItem item = new ListViewItem(new[] { name, toState == null ? string.Empty : toState.Description });
                    item.Tag = transition;
                    m_listView.Items.Add(item);
                }
            }
            finally
            {
                m_listView.EndUpdate();
            }
        }

        private void OnListDoubleClick(object sender, EventArgs e)
        {
            if (!m_enabled || m_listView.SelectedItems.Count == 0)
                return;
            // The row index is kept so the transition can be read again after the pre-check.
            int index = m_listView.SelectedIndices[0];
            LifecycleTransition transition = m_listView.SelectedItems[0].Tag as LifecycleTransition;
            if (transition == null)
                return;
            PreCheckEventArgs preCheck = new PreCheckEventArgs { FromStateId = transition.FromStateId, ToStateId = transition.ToStateId };
            // Handlers may set Restricted to stop the edit before the dialog opens.
            OnEditPreCheck?.Invoke(this, preCheck);
            if (preCheck.Restricted)
                return;
            // A save in the pre-check fills the list again, with the saved transitions.
            if (index < m_listView.Items.Count)
                transition = (LifecycleTransition)m_listView.Items[index].Tag;
            try
            {
                LifecycleState toState = LifecycleDefinition.GetState(transition.ToStateId);
                ViewModel.EditTransition model = new ViewModel.EditTransition();
                // A from or to state the definition cannot find throws here, and the catch below
                // shows the error.
                model.Initialize(transition, LifecycleDefinition.GetState(transition.FromStateId).DisplayName, toState.DisplayName, toState.ReleasedState);
                using (EditTransitionDialog dialog = new EditTransitionDialog(model))
                {
                    // Cancel returns before the model is applied or OnTransitionEdited is raised.
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                        return;
                }
                // Runs after the dialog is disposed, since the edits live in the model; the host
                // receives the model's ChangedTransition.
                model.UpdateLifecycleStateTransition();
                OnTransitionEdited?.Invoke(this, new SelectedTransitionArgs(model.ChangedTransition));
            }
            catch (Exception ex)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
            }
        }
    }
}
