/*
 * Queues an update-revision-block job for each selected file version and reports any per-file
 * submission failures in one restrictions dialog. OnExecute first checks that job queueing is
 * enabled, then normalizes and validates the selection. It collects the file versions into
 * m_selectedFileVersions, which both the job loop and the dialog setup read. OnUpdate keeps the
 * command hidden and disabled. Any exception outside the per-job submission is shown as an error
 * and ends the command.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;
using Connectivity.Explorer.Document;
using Connectivity.Services.Job;
using Connectivity.Application.VaultBase;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using Autodesk.DataManagement.Client.Framework.Forms;
namespace Connectivity.Explorer.DocumentPS
{
    /// <summary>
    /// The attributes tie the command to file and file version explorer objects.
    /// </summary>
    [AssociatedObjectType(Type = typeof(FileExplorerObject))]
    [AssociatedObjectType(Type = typeof(FileVersionExplorerObject))]
    public class QueueUpdateRevisionBlockJobCommand : ExplorerCommand
    {
        /// <summary>
        /// When true, OnExecute queues a job for every file version in the selection. When false,
        /// it queues one for only the single selected version.
        /// </summary>
        private static bool SUPPORTMULTIFILES = true;

        public QueueUpdateRevisionBlockJobCommand()
        {
        }

        /// <summary>
        /// Seeds m_selectedFileVersions with one version; OnExecute replaces the list in either
        /// case.
        /// </summary>
        private QueueUpdateRevisionBlockJobCommand(FileVersion fv)
        {
            m_selectedFileVersions = new List<FileVersion>();
            m_selectedFileVersions.Add(fv);
        }

        /// <summary>
        /// Copies the given versions into a new list, so later changes to the caller's list do not
        /// reach this command.
        /// </summary>
        private QueueUpdateRevisionBlockJobCommand(List<FileVersion> fvs)
        {
            m_selectedFileVersions = new List<FileVersion>();
            foreach (FileVersion fv in fvs)
            {
                m_selectedFileVersions.Add(fv);
            }
        }

        public override void OnExecute(ExplorerCommandContext context)
        {         
            try
            {
                // The error is shown and the command ends without submitting any jobs.
                if (Document.JobQueueOptionsCache.Instance.JobQueueEnabled == false)
                {
                    Library.ShowError(Connectivity.Explorer.DocumentPS.Resource.IDS_UPDATERTQ_ERRORDLG_JOBDISABLE_TEXT,Connectivity.Explorer.DocumentPS.Resource.IDS_UPDATERTQ_ERRORDLG_JOBDISABLE_TITLE);
                    return;
                }

                // Refresh and duplicate removal run before validation, so the checks and the
                // collected versions see the normalized selection.
                CommandUtils.RefreshFileVersionListFromSelectionSet(context.CurrentSelectionSet);
                CommandUtils.RemoveDuplicateFileMastersFromFileVersionSelectionSet(context.CurrentSelectionSet);

                // If any file fails the checkout-and-local check, the command ends before any job
                // is created.
                if (CommandUtils.HasInvalidObjsInSelectionList(context, EEntitiesToCheck.FILES,
                                                    ECheckType.CHECKOUT_AND_LOCAL))
                    return;

                if (SUPPORTMULTIFILES)
                {
                    m_selectedFileVersions = CommandUtils.GetFileVersionList(context.CurrentSelectionSet);
                }
                else //just use the old code
                {
                    m_selectedFileVersions = new List<FileVersion>();
                    m_selectedFileVersions.Add(CommandUtils.GetSingleSelectedFileVersion(context, true));
                }

                // we are able to throw restriction messages if multiple objects are restricted as this command is 
                // specific to file objects
                ArrayList restrictions = new ArrayList();
                foreach (FileVersion fv in m_selectedFileVersions)
                {
                    // Each job is built from the vault, the version's id and name, and fixed
                    // flags. Its Params keys and values are then copied into JobParamInfo entries
                    // for the queue service.
                    UpdateRevisionBlockJob job =new UpdateRevisionBlockJob(ConnectionManager.Instance.Connection.Vault, fv.Id, true, false, false, false, fv.Name);

                    // code to pass all the params to queue service
                    List<JobParamInfo> jobParamList = new List<JobParamInfo>();
                    foreach (string sKey in job.Params.Keys)
                    {
                        jobParamList.Add(new JobParamInfo(sKey, job.Params[sKey]));
                    }
                    // Submission errors are caught per file, so one rejected file does not stop
                    // the remaining files from being queued.
                    try
                    {
                        JobQueueServices.Instance.AddJob(ConnectionManager.Instance.Connection, job.JobType, jobParamList, job.Description, 10);
                    }
                    catch (Exception restrictionException)
                    { // catch here to add to restrictions first then display the dialog below
                     
                        // The parsed message is preferred. When it is null or empty, the raw
                        // exception message is used instead.
                        System.String restrictionMsg = Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetMessage(restrictionException);

                        // Required because of changes made for attr validation restriction at Job queue.
                        if (restrictionMsg == null || restrictionMsg == String.Empty)
                            restrictionMsg = restrictionException.Message;

                        RestrictionsDialog.RestrictionReasonPair restrictionPair = new RestrictionsDialog.RestrictionReasonPair(fv.Name, restrictionMsg);
                        restrictions.Add(restrictionPair);
                    }
                }
                // The dialog is built only if at least one submission failed, and its singular
                // text is formatted with the first failure's reason.
                if (restrictions.Count > 0)
                {
                    System.String restMessageTitle = Connectivity.Explorer.DocumentPS.Resource.IDS_UPDATERTQ_RESTRICTIONDLG_TITLE;
                    System.String restMessageListHeader = Connectivity.Explorer.DocumentPS.Resource.IDS_UPDATERTQ_RESTRICTIONDLG_LISTTEXT;                    
                    System.String restrictionMsgPlural = Connectivity.Explorer.DocumentPS.Resource.IDS_UPDATERTQ_RESTRICTIONDLG_INFOTEXTP;
                    
                    System.String restMessageSingular = string.Format(Connectivity.Explorer.DocumentPS.Resource.IDS_UPDATERTQ_RESTRICTIONDLG_INFOTEXTS, ((RestrictionsDialog.RestrictionReasonPair)restrictions[0]).Restriction); 
                    
                    System.String restMessageTotal = string.Empty;
                    RestrictionsDialog form = Connectivity.Explorer.Document.RestrictionUtil.BuildRestrictionsForm(restrictions,
                        restMessageTitle, restMessageSingular, restrictionMsgPlural, restMessageTotal,restMessageListHeader);
                    // The item list is shown whenever more than one version was selected, so one
                    // failure out of three files still lists items.
                    form.ItemsDisplay = m_selectedFileVersions.Count > 1;
                    form.ShowDialog();
                }
            }
            catch (Exception e)
            {
                // Any other failure, from the checks, the job setup or the dialog, is shown
                // through Library.ShowError.
                Library.ShowError(e);
            }
        }

        public override void OnUpdate(ExplorerCommandContext context, ref ExplorerCommand.CommandState commandState)
        {
            // The command is always hidden and disabled in the UI, whatever the selection.
            commandState.Visible = false;
            commandState.Enabled = false;
        }
        /// <summary>
        /// Holds the file versions for the current execution. It is set by OnExecute or the private
        /// constructors and is read by the job loop and the ItemsDisplay setting.
        /// </summary>
        private List<FileVersion> m_selectedFileVersions;
    }
}
