/*
 * Opens the job queue as one shared modeless dialog and supplies the objects that dialog works
 * with. The command's OnExecute hands off to a static manager that keeps a single dialog instance,
 * restores it if minimized, and forgets it when it closes or fails to show, so the next call
 * builds a new one. ExplorerJob wraps a job for the explorer, maps queue filters to job status
 * codes and turns the status into display text. SelectionChangedEventArgs carries the list of
 * selected jobs.
 */
using System;
using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework;
using Autodesk.DataManagement.Client.Framework.Vault.Services;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using ObjType = Connectivity.Services.Job.Job.ObjectType;
using EResource = Connectivity.Explorer.Document.Resource;
using Connectivity.Services.Document;
using Connectivity.Services.Job;
using Job = Connectivity.Services.Job.Job;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Application.VaultBase;

namespace Connectivity.Explorer.DocumentPS
{
    /// <summary>
    /// View job queue command
    /// </summary>
    public class ViewJobQueueCommand : VaultVisibilityCommand
    {
        #region Constructor

        public ViewJobQueueCommand() { }
        #endregion

        #region Public Methods

        public override void OnExecute(ExplorerCommandContext context)
        {
            JobQueueModelessDialogManager.ShowDialog();
        }

        /// <summary>
        /// Update the CommandState
        /// </summary>
        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            base.OnUpdate(context, ref commandState);
            // Enabled is forced on after the base update, whatever the base set.
            commandState.Enabled = true;
        }

        #endregion // End Public Methods
    }  // End class ViewJobQueueCommand

    internal static class JobQueueModelessDialogManager
    {
        /// <summary>
        /// Shared by every call; null means no dialog is open and the next ShowDialog creates one.
        /// </summary>
        static JobQueueDialog m_Dialog = null;

        /// <summary>
        /// Display the dialog, creating a new one if needed.
        /// If the dialog is already open, bring it to the front.
        /// </summary>
        public static void ShowDialog()
        {
            if (m_Dialog == null)
            {
                m_Dialog = new JobQueueDialog();
                // The closing handler clears m_Dialog, which lets a later call create a fresh
                // dialog instead of reusing a closed one.
                m_Dialog.DialogClosing += OnDialogClosing;
            }

            try
            {
                if (m_Dialog.WindowState == System.Windows.Forms.FormWindowState.Minimized)
                {
                    m_Dialog.WindowState = System.Windows.Forms.FormWindowState.Normal;
                }

                m_Dialog.Show();
            }
            catch (Exception)
            {
                // If restoring or showing fails, the instance is unhooked and dropped so the next
                // call starts over.
                m_Dialog.DialogClosing -= OnDialogClosing;
                m_Dialog = null;
            }
        }

        static void OnDialogClosing(object sender, EventArgs e)
        {
            m_Dialog.DialogClosing -= OnDialogClosing;
            m_Dialog = null;
        }
    }

    public class ExplorerJob : IExplorerObject
    {
        #region Public Properties
        /// <summary>
        /// Maps each filter to one job status: Error to Failure, Processing to Running, Pending to
        /// Ready; All matches every job and any other filter value matches none.
        /// </summary>
        public bool SatisfiesFilter(JobQueueListControl.JobFilter f)
        {
            switch (f)
            {
                case JobQueueListControl.JobFilter.All:
                    return true;
                case JobQueueListControl.JobFilter.Error:
                    return Job.StatusCode == Job.JobStatus.Failure;
                case JobQueueListControl.JobFilter.Processing:
                    return Job.StatusCode == Job.JobStatus.Running;
                case JobQueueListControl.JobFilter.Pending:
                    return Job.StatusCode == Job.JobStatus.Ready;   
                default:
                    return false;
            }
        }

        public string Status
        {
            get
            {
                // Checked in the order Error, Pending, Processing; a job in any other status
                // yields an empty string.
                if (SatisfiesFilter(JobQueueListControl.JobFilter.Error))
                {
                    return Resource.JobQueueDialogFilterError;
                }
                else if (SatisfiesFilter(JobQueueListControl.JobFilter.Pending))
                {
                    return Resource.JobQueueDialogFilterPending;
                }
                else if (SatisfiesFilter(JobQueueListControl.JobFilter.Processing))
                {
                    return Resource.JobQueueDialogFilterProcessing;
                }
                return "";
            }
        }

        /// <summary>
        /// Gets the Job object
        /// </summary>
        public Connectivity.Services.Job.Job Job
        {
            get { return mJob; }
        }

        /// <summary>
        /// Gets the object name
        /// </summary>
        public string Name
        {
            // The name is the job id as text; Job and ContainedObject return the same wrapped job.
            get { return mJob.Id.ToString(); }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// This is not a property of the object.  
        /// </summary>
        public void RefreshState()
        {
        }

        public Connectivity.Request.Foundation.Currency.ImageInfo GetImage()
        {
            // No image is provided for jobs, so callers get null.
            return null;
        }
        #endregion

        #region Public Constructor
        public ExplorerJob(Connectivity.Services.Job.Job job)
        {
            // The job is stored as given and shared by Job, Name, Status and ContainedObject.
            mJob = job;
        }
        #endregion

        // private data members
        private Job mJob;

        #region IExplorerObject Members

        public object ContainedObject
        {
            get
            {
                return mJob;
            }
        }

        #endregion
    }

    public class SelectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Public field holding the same list reference that was passed to the constructor.
        /// </summary>
        public IList<ExplorerJob> SelectedJobs;

        /// <summary>
        /// Internal, so only this assembly can create these arguments.
        /// </summary>
        internal SelectionChangedEventArgs(IList<ExplorerJob> selectedJobs)
        {
            SelectedJobs = selectedJobs;
        }
    }
}
