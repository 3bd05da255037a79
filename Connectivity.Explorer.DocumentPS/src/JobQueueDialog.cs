using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Application.VaultBase;
using Connectivity.Services.Job;
using Connectivity.Explorer.Document;

using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework;
using Autodesk.DataManagement.Client.Framework.Forms.Internal;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using System.Windows.Forms.Layout;

namespace Connectivity.Explorer.DocumentPS
{
    [Connectivity.Common.XtraCommonDialog.NoCancelButton, Connectivity.Common.XtraCommonDialog.NoAcceptButton]
    public partial class JobQueueDialog : XtraExplorerDialog, ActiveControlObject
    {
        private ExplorerSelectionContainer m_selectionSet = new ExplorerSelectionContainer(); //No Customizers associated with this selection set.
        /// <summary>
        /// Read once when the dialog is built, so changing the option later does not affect a
        /// dialog that is already open. The overflow message uses the same value.
        /// </summary>
        private readonly int MaxJobDisplayCount = JobQueueOptionsCache.Instance.JobQueueMaximumDisplay;  //# of jobs displayed in Job Manager list box.
        private Connectivity.Explorer.Framework.ExplorerApp ExplorerApp
        {
            get
            {
                return Connectivity.Explorer.Framework.ExplorerApp.Instance;
            }
        }

        // Events

        /// <summary>
        /// Notifies client code that the windows is closing.  So that
        /// a client can cancel close operation or respond appropriately.
        /// </summary>
        public event EventHandler DialogClosing;

        // Accessors

        /// <summary>
        /// The control object that is the base for the dialog window.
        /// </summary>
        public Control Control
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Returns the customizer for this dialog.
        /// </summary>
        public ICustomizer Customizer
        {
            get
            {
                // The customizer belongs to the list control's grid driver; this dialog has none
                // of its own.
                return ((BaseDriver)m_jobQueueListControl.GridDriver).Customizer;
            }
        }

        /// <summary>
        /// Retrieves the set of providers for this dialog.
        /// </summary>
        public CommandProviderSet CommandProviders
        {
            get
            {
                return m_jobQueueListControl.GridDriver.DefaultProviderSet;
            }
        }

        /// <summary>
        /// Retrieves the explorer selection set object for this control.
        /// </summary>
        public ExplorerSelectionSet SelectionSet
        {
            get
            {
                return m_selectionSet;
            }
        }

        public JobQueueDialog()
        {
            InitializeComponent();

            // assign a sharpened image to the refresh button to make it look better on monitors
            // with various display settings and high dpi
            mRefreshBarButton.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Refresh_16);
            mRemoveBarButton.Glyph = Resource.Remove_16;
            mResubmitBarButton.Glyph = Resource.Add_16;
            mHelpBarButton.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Help_16);
            mPrintBarButton.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Print_16);

            // The designer sets KeyPreview, so Escape reaches this handler even when a child
            // control has focus.
            this.KeyDown += new KeyEventHandler(JobQueueDialog_KeyDown);
            this.Closing += new CancelEventHandler(JobQueueDialog_Closing);

            // The vault manager is application-wide and would keep this dialog reachable through
            // this handler. The handler is removed in JobQueueDialog_Closing.
            VaultExplorerAppBase.Instance.VaultManager.VaultSignout += new System.EventHandler(OnVaultSignout);

            // Hands the designer's bar manager to the base dialog.
            this.BarManager = m_barManager;
        }

        #region Close if vault signs out

        private void OnVaultSignout(object sender, System.EventArgs e)
        {
            Close();
        }

        #endregion

        #region Keys

        private void JobQueueDialog_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        #endregion

        #region Load/Closing Methods


        // Methods needed by the provider control for this dialog

        /// <summary>
        /// Called when the window is loading.  Do data initialization and queries here.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void JobQueueDialog_Load(object sender, EventArgs e)
        {
            base.XtraCommonDialog_Load(sender, e);
            HelpRequested += JobQueueDialog_HelpRequested;
            // These handlers are wired in Load rather than in the constructor, so they are
            // attached before the first RefreshJobs below.
            m_jobQueueListControl.SelectionChanged += new EventHandler<SelectionChangedEventArgs>(mJobQueueListControl_SelectionChanged);
            m_jobQueueListControl.PopulateComplete += new EventHandler(m_jobQueueListControl_PopulateComplete);
            // Starts with no "since" date. The date editor's EditValueChanged handler calls
            // RefreshJobs, so any later change of this value reloads the list.
            mDatePickerBarEditItem.EditValue = null;
            ((BaseDriver)m_jobQueueListControl.GridDriver).SelectionSet = m_selectionSet;
            // Registered here and removed in JobQueueDialog_Closing; keep the two paired.
            ExplorerApp.ActiveControlManager.AddControl(this);
            mToolsBar.Text = Resource.Tools; // changing the name of the control is causing it to wrap under the current window
            mToolsBar.BarName = Resource.Tools;

            m_overflowMessageBar.Message = String.Format(Resource.warningJobQueueDialogOverflow, MaxJobDisplayCount);
            m_overflowMessageBar.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Warning_16);

            // perform the search and display the result.
            RefreshJobs();

            // Runs after the first refresh so the buttons match whatever selection exists once the
            // list is populated.
            EnableButtons();
        }

        /// <summary>
        /// Called when the window is closing.  Do any needed clean-up here.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Arguments of the event.</param>
        void JobQueueDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Removing with a new delegate works because delegates compare equal by target and
            // method.
            VaultExplorerAppBase.Instance.VaultManager.VaultSignout -= new System.EventHandler(OnVaultSignout);
            base.XtraCommonDialog_Closing(sender, e);
            ExplorerApp.ActiveControlManager.RemoveControl(this);

            // Raised last, after the signout handler and the active-control registration have
            // already been removed. Handlers receive the same CancelEventArgs.
            if (DialogClosing != null)
            {
                DialogClosing(sender, e);
            }
        }

        #endregion

        #region Update Methods

        /// <summary>
        /// Updates the Job Manager Results footer.
        /// </summary>
        private void UpdateStatusBar()
        {
            // The caption receives the total job count and the selected count, in that order.
            mStatusBarStaticText.Caption = string.Format(Resource.JobQueueStatusBarCaption, m_jobQueueListControl.TotalJobsCount, m_jobQueueListControl.SelectedJobs.Count);
        }

        /// <summary>
        /// Handles the events when populate on the search driver is called and the populate is completed.  
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="e">Event arguments.</param>
        void m_jobQueueListControl_PopulateComplete(object sender, EventArgs e)
        {
            UpdateStatusBar();
        }

        /// <summary>
        /// Responds to selection change events from the job queue list control;
        /// shows details of the selected job.
        /// </summary>
        void mJobQueueListControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.SelectedJobs.Count > 0)
            {
                // Only the first selected job is shown in the detail pane; a multi-selection shows
                // that one.
                m_jobQueueDetailControl.Job = e.SelectedJobs[0];
            }
            else
            {
                m_jobQueueDetailControl.Job = null;
            }
            EnableButtons();
            UpdateStatusBar();
        }

        /// <summary>
        /// Refreshes the data view by re-populating all of the jobs.
        /// </summary>
        private void RefreshJobs()
        {
            // Get or create the "since" date to pass to the Job Queue's database reader
            DateTime since = DateTime.MinValue;
            // When no date is picked, EditValue is null and DateTime.MinValue is passed as the
            // "since" date.
            if (mDatePickerBarEditItem.EditValue != null)
            {
                since = (DateTime)mDatePickerBarEditItem.EditValue;
            }

            // Use the driver's populate to get back the jobs and send it to the view.
            bool isOverflow = false;
            try
            {
                // The list is capped at MaxJobDisplayCount rows, and isOverflow reports that more
                // jobs matched. If RefreshData throws, isOverflow keeps its false value and the
                // warning is hidden.
                m_jobQueueListControl.RefreshData(MaxJobDisplayCount, since, out isOverflow);
            }
            catch (Exception e)
            {
                Exception displayedException = e;
                // Only one level of TargetInvocationException is unwrapped, so the user sees the
                // message of the exception it wraps.
                if (displayedException is System.Reflection.TargetInvocationException)
                {
                    displayedException = e.InnerException;
                }
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(displayedException.Message);
            }

            if (isOverflow)
            {
                ShowOverflowWarning();
            }
            else
            {
                HideOverflowWarning();
            }

            UpdateStatusBar();
        }

        /// <summary>
        /// Enables or disables the buttons based upon the current selection.
        /// </summary>
        private void EnableButtons()
        {
            mRefreshBarButton.Enabled = true;
            // With no selection, only Refresh stays enabled.
            if (m_jobQueueListControl.SelectedJobs.Count == 0)
            {
                mResubmitBarButton.Enabled = false;
                mRemoveBarButton.Enabled = false;
                mResetToQueueBarButton.Enabled = false;
                mTakeSiteOwnershipBarButton.Enabled = false;
            }
            else
            {
                bool canResubmit = true;
                bool canRemove = true;
                bool canReset = true;
                bool canTake = true;

                // Each flag starts true and any one selected job can clear it, so a button is
                // enabled only if every selected job allows it. A status not tested below clears
                // nothing. For example, a Failed job plus a Succeeded job leaves only Remove
                // enabled.
                foreach (ExplorerJob j in m_jobQueueListControl.SelectedJobs)
                {
                    if (j.Job.StatusCode == Job.JobStatus.Failure)
                    {
                        canReset = false;
                        canTake = false;
                    }
                    else if (j.Job.StatusCode == Job.JobStatus.Success)
                    {
                        canResubmit = false;
                        canReset = false;
                        canTake = false;
                    }
                    else if (j.Job.StatusCode == Job.JobStatus.Ready)
                    {
                        canRemove = false;
                        canResubmit = false;
                    }
                    else if (j.Job.StatusCode == Job.JobStatus.Running)
                    {
                        canReset = false;
                        canResubmit = false;
                        canRemove = false;
                        canTake = false;
                    }

                    // Take Ownership stays enabled only if every selected job's vault name matches
                    // the current connection's vault, compared without regard to case.
                    if (String.Compare(j.Job.VaultName, ConnectionManager.Instance.Connection.Vault, true) != 0)
                    {
                        canTake = false;
                    }
                }

                mResubmitBarButton.Enabled = canResubmit;
                mRemoveBarButton.Enabled = canRemove;
                mResetToQueueBarButton.Enabled = canReset;
                mTakeSiteOwnershipBarButton.Enabled = canTake;
            }
        }

        /// <summary>
        /// Displays the overflow warning.
        /// </summary>
        private void ShowOverflowWarning()
        {
            m_overflowMessageBar.Show();
        }

        /// <summary>
        /// Hides the overflow warning.
        /// </summary>
        private void HideOverflowWarning()
        {
            m_overflowMessageBar.Hide();
        }

        #endregion

        #region Button/Menu/Toolbar Event handlers

        /// <summary>
        /// Handles the event when the Refresh button is clicked.
        /// </summary>
        private void mRefreshBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            RefreshJobs();
        }

        /// <summary>
        /// Handles the event when the Resubmit button is clicked.
        /// </summary>
        private void mResubmitBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            List<ExplorerJob> jobs = m_jobQueueListControl.SelectedJobs;

            if (jobs != null)
            {
                bool jobsResubmitted = false;

                // The confirmation appears even when none of the selected jobs are Failed. In that
                // case nothing is resubmitted and no refresh happens.
                if (Library.ShowMessage(Resource.JobQueueReSubmitWarning,
                            Resource.JobQueueWarningCaption, ButtonConfiguration.YesNo) == DialogResult.Yes)
                {
                    foreach (ExplorerJob j in jobs)
                    {
                        // Only jobs in the 'Failed' state are resubmitted.
                        if (j.Job.StatusCode == Job.JobStatus.Failure)
                        {
                            // The first expected failure stops the loop, so later failed jobs are
                            // not resubmitted. Jobs resubmitted before it stay resubmitted and
                            // still cause a refresh.
                            if (!TryResubmitJob(j))
                            {
                                break;
                            }

                            // Re-add the resubmitted job
                            m_jobQueueListControl.RemoveJob(j);
                            m_jobQueueListControl.AddJob(j);

                            jobsResubmitted = true;
                        }
                    }
                }

                // A single refresh reloads the list from the server after all the individual list
                // edits.
                if (jobsResubmitted)
                {
                    RefreshJobs();
                }
            }
        }

        /// <summary>
        /// Returns false after showing the message for an exception the parser classes as expected.
        /// Any other exception is rethrown with its stack intact and leaves the click handler.
        /// </summary>
        private static bool TryResubmitJob(ExplorerJob j)
        {
            try
            {
                JobQueueServices.Instance.ResubmitJob(ConnectionManager.Instance.Connection, j.Job);
                return true;
            }
            catch (Exception ex)
            {
                if (!Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.IsExpected(ex))
                {
                    throw;
                }
                Library.ShowMessage(Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetMessage(ex), null, ButtonConfiguration.OK);
                return false;
            }
        }

        /// <summary>
        /// Handles the event when the Remove button is clicked.
        /// </summary>
        private void mRemoveBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            List<ExplorerJob> jobs = m_jobQueueListControl.SelectedJobs;

            if (jobs != null)
            {
                if (Library.ShowMessage(Resource.JobQueueRemoveWarning,
                        Resource.JobQueueWarningCaption, ButtonConfiguration.YesNo) == DialogResult.Yes)
                {
                    try
                    {

                        // A single try covers the whole loop, so the first failed delete skips the
                        // remaining jobs. Each row is removed from the list only after its server
                        // delete succeeds. Job status is not checked here; the Remove button's
                        // enabled state is the only guard.
                        foreach (ExplorerJob j in jobs)
                        {
                            JobQueueServices.Instance.DeleteJob(ConnectionManager.Instance.Connection, j.Job);

                            // simply remove the job view from the list.
                            m_jobQueueListControl.RemoveJob(j);
                        }
                    }
                    catch (Exception ex)
                    {
                        Library.ShowMessage(Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetMessage(ex), null, ButtonConfiguration.OK);
                    }
                }
            }
        }

        /// <summary>
        /// Handle an invocation of the Reset To Queue command.
        /// </summary>
        private void mResetToQueueBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            List<ExplorerJob> jobs = m_jobQueueListControl.SelectedJobs;
            bool somethingScheduled = false;

            // First check to see if anything already so is scheduled.  If so give the user a chance to 
            // cancel.
            foreach (ExplorerJob j in jobs)
            {
                if (j.Job.StatusCode == Job.JobStatus.Ready)
                {
                    somethingScheduled = true;
                    break;
                }
            }

            // The prompt appears only when a Scheduled job is selected. Answering No cancels the
            // whole command, and jobs in any other state are never touched.
            if (somethingScheduled && Library.ShowMessage(Resource.JobQueueResetToQueueWarning,
                        Resource.JobQueueWarningCaption, ButtonConfiguration.YesNo) == DialogResult.No)
            {
                return; // cancel our job
            }


            //Delete existing schedule jobs and submit them as new ones
            bool refresh = false;
            foreach (ExplorerJob j in jobs)
            {
                if (j.Job.StatusCode == Job.JobStatus.Ready)
                {
                    // The server delete runs before the replacement job is added. There is no
                    // catch here, so an exception stops the loop and leaves any jobs already
                    // handled in their new state.
                    JobQueueServices.Instance.DeleteJob(ConnectionManager.Instance.Connection, j.Job);
                    // submit a new job
                    ExplorerJob newJob = new ExplorerJob(JobQueueServices.Instance.AddJob(ConnectionManager.Instance.Connection,
                                                        j.Job.Type, j.Job.JobParams, j.Job.Description, j.Job.Priority));
                    // Remove the old job and add the newly created job
                    m_jobQueueListControl.RemoveJob(j);
                    m_jobQueueListControl.AddJob(newJob);
                    refresh = true;
                }
            }

            if (refresh)
            {
                RefreshJobs();
            }
        }

        /// <summary>
        /// Responds to the "since" date being changed with the date editor.
        /// </summary>
        private void mDatePickerBarEditItem_EditValueChanged(object sender, EventArgs e)
        {
            RefreshJobs();
        }

        /// <summary>
        /// Responds to a Print button click; prints the currently
        /// selected jobs.
        /// </summary>
        private void mPrintBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            m_jobQueueListControl.PrintJobs();
        }

        // Responds to Help command clicks
        private void mHelpBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            DisplayHelp();
        }

        void JobQueueDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            DisplayHelp();
        }

        private void DisplayHelp()
        {
            // Both the Help button and F1 (HelpRequested) open this same topic.
            HelpCommand cmd = new HelpCommand(ExplorerApp.HelpProductName, "ID_jobQueueHelp.htm");
            cmd.Execute();
        }

        // Responds to in internal command to close the dialog.
        private void mCloseBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            Close();
        }


        /// <summary>
        /// Responds to a request to take ownership of jobs; jobs must be in scheduled state
        /// to have ownership taken. 
        /// </summary>
        private void mTakeSiteOwnershipBarButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            List<ExplorerJob> jobs = m_jobQueueListControl.SelectedJobs;
            string localVault = ConnectionManager.Instance.Connection.Vault;

            // Set when at least one job was recreated, so the list is reloaded once at the end
            // instead of per job.
            bool mResubmitBarButtonsRequired = false;
            //Delete existing schedule jobs and submit them as new ones
            foreach (ExplorerJob j in jobs)
            {
                // Jobs from another vault are skipped without notice. Status is not checked here,
                // so EnableButtons is what keeps Failed, Succeeded and Running jobs out of this
                // handler.
                if (String.Compare(j.Job.VaultName, localVault, true) == 0)
                {
                    // Each matching job is deleted and then recreated through AddJob on the
                    // current connection. The copy carries only Type, JobParams, Description and
                    // Priority.
                    JobQueueServices.Instance.DeleteJob(ConnectionManager.Instance.Connection, j.Job);
                    // Remove the old job and add a new one for this vault/site.
                    m_jobQueueListControl.RemoveJob(j);
                    Job newJob = JobQueueServices.Instance.AddJob(ConnectionManager.Instance.Connection,
                                                                  j.Job.Type, j.Job.JobParams,
                                                                  j.Job.Description, j.Job.Priority);
                    m_jobQueueListControl.AddJob(new ExplorerJob(newJob));

                    mResubmitBarButtonsRequired = true;
                }
            }

            if (mResubmitBarButtonsRequired)
            {
                RefreshJobs();
            }
        }

        #endregion

        private void OnCreateCustomizationForm(object sender, CreateCustomizationFormEventArgs e)
        {
            BarManager barManager = sender as BarManager;
            // Builds the toolbar customization form from a clone of the active DevExpress
            // localization strings, using the bar manager's current look and feel.
            e.CustomizationForm = new ToolBarCustomizationForm(DevExpress.XtraBars.Localization.BarLocalizer.Active.Customization.Clone(), barManager.GetController().LookAndFeel.ActiveLookAndFeel);
        }
    }
}
