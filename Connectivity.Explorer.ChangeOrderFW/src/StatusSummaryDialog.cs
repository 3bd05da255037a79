/*
 * Builds a plain-text report for one workflow state of a change order and shows it in a read-only
 * rich text box. The constructor copies the activity history, adds an entry for the current state
 * stamped now and one for the creation date with no state name, sorts the list and passes it to
 * CheckActivityHistory. That method walks the sorted entries and treats each unbroken run in the
 * chosen state as one stay. For each stay it appends a heading or separator, the date the stay
 * ended and, for the Submitted, Final Approval and Check states, a per-member activity list
 * collected in a dictionary keyed by user id.
 */
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using DA = Connectivity.Services.ChangeOrder;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Read-only text summary of each stay of a change order in one workflow state, with the date
    /// it ended and, for some states, each routing member's activities.
    /// </summary>
    public class StatusSummaryDialog : Form
    {
        #region Fields

        private RichTextBox m_statusTextBox;
        private Container components;
        private const string SEPARATOR = ":";
        private const string INDENTION = "    ";
        private const string LINE = "-----------------------------";
        private WorkflowInfo m_info;

        #endregion

        #region	CTOR
        public StatusSummaryDialog(List<DA.ActivityHistory> originalHistory, string selectedStateName,
            DA.ChangeOrder co, DA.RoutingMembers members, DA.WorkflowInfo info)
		{
			InitializeComponent();
            string text = string.Empty;
            Dictionary<long, string> ht = new Dictionary<long, string>();
            DA.ActivityHistory his = null;
            // Copying keeps the two added entries out of the caller's list.
            List<DA.ActivityHistory> history = new List<DA.ActivityHistory>(originalHistory);

            m_info = (DA.WorkflowInfo)info;
			
			his = new DA.ActivityHistory( co.StateId, co.StateDisplayName, DateTime.Now );
            history.Add(his);
            // This empty-named entry differs from every named state, so after sorting it can close
            // the last run in the chosen state and make its member list get written out.
            his = new DA.ActivityHistory(0, string.Empty, co.CreatedDate);
            history.Add(his);
            history.Sort();
            // The state name is converted to its display form because history entries are compared
            // by display name.
            CheckActivityHistory(m_info.StateDisplayName(selectedStateName), ht, co, ref text, history, members);
            m_statusTextBox.Text = text;
            this.Icon = ExplorerApp.Application.Icon;
		}
        #endregion

        #region Methods
        /// <summary>
        /// ht carries member summaries from the start of a run to its end, and text builds up
        /// across runs and comes back through ref. candidate stays true while inside a run, so the
        /// heading, date and member placeholders are written once per run.
        /// </summary>
        private void CheckActivityHistory(string selectedStateName, Dictionary<long, string> ht, DA.ChangeOrder co,
            ref string text, List<DA.ActivityHistory> history, DA.RoutingMembers members)
        {
            bool candidate = false;

            for ( int i = 0; i < history.Count; i++ ) {

				DA.ActivityHistory his = history[i];

                if ( his.StateDisplayName == selectedStateName )
                {
                    if ( candidate == false ) //find out this is the first suitable candidate
                    {
                        candidate = true;

                        // The first run gets the state heading; each later run is set apart by a
                        // separator line instead.
                        if ( text != String.Empty )
                        {
							text = text + LINE + Environment.NewLine;
                        }
                        else
                        {
							text = text + Resource.IDS_SUMMARY_STATE + his.StateDisplayName + Environment.NewLine;
                        }

						// The history runs newest first, so the run's first entry is the step that
						// left the state (for the current state, the entry stamped now); its ExecTime
						// is shown when an older entry in another state exists.
						for ( int j = i+1; j < history.Count; j++ ) 
						{
                            DA.ActivityHistory olderEntry = history[j];
                            if ( olderEntry.StateDisplayName != selectedStateName )
							{
                                text = text + Resource.IDS_SUMMARY_DATE + his.ExecTime.ToString() + Environment.NewLine;
								break;
							}
							else
							{
								continue;
							}
						}

                        // At the start of a run in one of these three states, each routing member
                        // gets a placeholder saying there was no activity; ht.Add throws if two
                        // members share a user id.
                        if ( selectedStateName == m_info.StateDisplayName( "Submitted" ) ||
                            selectedStateName == m_info.StateDisplayName( "Final Approval" ) ||
                            selectedStateName == m_info.StateDisplayName( "Check" ) )
                        {							
                            text = text + Resource.IDS_SUMMARY_ACTIVITIES + Environment.NewLine;

                            for ( int j = 0; j < members.Members.Count; j++ ) {
								DA.RoutingMember m = members.Members[j];

                                ht.Add( m.UserId, m.UserName+":"+Environment.NewLine+INDENTION+Resource.IDS_SUMMARY_NO_ACTIVTY+Environment.NewLine );
							}
                        }
                    }
                    // Runs for every entry of the run, the first one included. The first time a
                    // member is seen, their placeholder is replaced by the activity name, and each
                    // later activity is appended on its own indented line. Entries from users who
                    // are not members are dropped. Example: member X with entries Review then
                    // Approve gives "X:", "    Review", "    Approve".
                    if ( selectedStateName == m_info.StateDisplayName( "Submitted" ) ||
                        selectedStateName == m_info.StateDisplayName( "Final Approval" ) ||
                        selectedStateName == m_info.StateDisplayName( "Check" ) )
					{ 
						string summary = null;

						ht.TryGetValue( his.UserID, out summary );
						if ( summary != null )
						{
							int index = -1;
							if ( (index = summary.IndexOf( Resource.IDS_SUMMARY_NO_ACTIVTY )) != -1 )
							{
								summary = summary.Replace( Resource.IDS_SUMMARY_NO_ACTIVTY, his.DispName );
							}
							else
							{
								summary = summary+INDENTION+his.DispName+Environment.NewLine;
							}
								
							// Remove followed by Add stores the rebuilt string under the same key.
							ht.Remove( his.UserID );
							ht.Add( his.UserID, summary );
						}
					}
                }
                else
                {
                    // Leaving the run writes out the collected member summaries and clears them,
                    // so the next run starts with fresh placeholders.
                    if ( selectedStateName == m_info.StateDisplayName( "Submitted" ) ||
                        selectedStateName == m_info.StateDisplayName( "Final Approval" ) ||
                        selectedStateName == m_info.StateDisplayName( "Check" ) )
                    {
                        foreach ( string summary in ht.Values )
                        {
                            text = text + summary;
                        }
                        ht.Clear();
                    }
                    // Resetting candidate makes the next matching entry start a new run.
                    candidate = false;
                }
			}
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Event handler for pressing keyboard. Check the status of the given keyboard key.
        /// </summary>
        /// <param name="sender">Object sending the event. But not used.</param>
        /// <param name="e">Data related to the event.</param>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Escape pressed in the text box closes the form as cancelled, because the form sets
            // no CancelButton of its own.
            if ( e.KeyCode == Keys.Escape )
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

		#endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(StatusSummaryDialog));
            this.m_statusTextBox = new RichTextBox();
            this.SuspendLayout();
            // 
            // m_statusTextBox
            // 
            this.m_statusTextBox.Cursor = Cursors.IBeam;
            resources.ApplyResources(this.m_statusTextBox, "m_statusTextBox");
            this.m_statusTextBox.Name = "m_statusTextBox";
            this.m_statusTextBox.ReadOnly = true;
            this.m_statusTextBox.KeyDown += new KeyEventHandler(this.OnKeyDown);
            // 
            // StatusSummaryDialog
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.m_statusTextBox);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = "StatusSummaryDialog";
            this.ResumeLayout(false);
        }

        #endregion
	}
}
