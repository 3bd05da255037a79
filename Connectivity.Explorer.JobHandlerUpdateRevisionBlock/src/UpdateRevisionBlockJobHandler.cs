/*
 * Refreshes the revision block of one file version on the job processor, then queues a follow-up
 * publishing job. Execute loads the version named by the job, requires it to be the tip version of
 * its tip revision, runs the update with remote-site sync always allowed, and logs any
 * restrictions. Once a version has been selected, the finally block queues at most one DXF, STEP,
 * PDF or DWF creation job for the newest known version, even when the update failed. AddJob turns
 * that job's parameters into a queue entry.
 */
using System;
using System.Collections.Generic;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using Connectivity.Common.Vault.Interfaces;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Explorer.JobHandlerBase;
using Connectivity.Request.Common.Currency;
using Connectivity.Services.Document;
using Connectivity.Services.Job;
using DataManagement.Common.Logging;

namespace Connectivity.Explorer.JobHandlerUpdateRevisionBlock
{
    public class UpdateRevisionBlockJobHandler : ActionJobHandlerBase
    {
        public override JobOutcome Execute(IJobProcessorServices context, IJob job)
        {			
            base.Execute(context, job);
            UpdateRevisionBlockJob urbjob = new UpdateRevisionBlockJob(job);
            // Stays null until the update step selects a version, so a failed lookup or tip check
            // queues no follow-up job.
            FileVersion SelectedFileVersion = null;
            try
            {
                //Get file version
				List<FileVersion> selectFileVersionsList = DocServices.Instance.GetFileVersionsByIDs(this.Connection, new long[] { urbjob.FileversionId });
                // An empty result means the ID carried by the job matched no version.
                if (selectFileVersionsList.Count <= 0)
                {
                    //throw job exception
                    throw new JobFrameworkException(Resource.errorFileVersionDoesNotExist, true);
                }
                // Only the latest version of the latest revision may be updated; any older version
                // fails the job.
                if (IsTipVersions(selectFileVersionsList) == false)
                {
                    throw new JobFrameworkException(Resource.errorTipVersionRequired, false);
                }                 
                                                
                // update revision block
                UpdateRevisionBlock updateRevisionBlock = new UpdateRevisionBlock(SelectedFileVersion = selectFileVersionsList[0], false);
                updateRevisionBlock.MultiSiteSyncProvider = new URBJobHandlerMultiSiteSyncProvider(true);
                updateRevisionBlock.CheckInComment = Resource.IDS_UPDATERT_COMMENT_CHECKINBYJOBSERVER;
                updateRevisionBlock.RefreshRevisionBlock();

                //get the updated version of the file after update of title blocks and revision table are complete
                if(null !=(updateRevisionBlock.UpdatedFileversions) && updateRevisionBlock.UpdatedFileversions.Count>0)
                    SelectedFileVersion = updateRevisionBlock.UpdatedFileversions[0]; 

                // Restrictions block the update, so each reason is logged and the job fails.
                if (updateRevisionBlock.Restrictions != null && updateRevisionBlock.Restrictions.Count > 0)
                {
                    foreach (RestrictionReasonPair restriction in updateRevisionBlock.Restrictions)
                    {
                        context.Log(restriction.Reason, MessageType.eError);
                    }
                    // The finally block still runs before this return, so a publishing job can be
                    // queued for the unchanged version.
                    return JobOutcome.Failure;
                }
                else if (updateRevisionBlock.InnerRestrictions != null && updateRevisionBlock.InnerRestrictions.Count > 0)
                {
                    // Inner restrictions are only logged; the job still ends with Success.
                    foreach (RestrictionReasonPair restriction in updateRevisionBlock.InnerRestrictions)
                    {
                        context.Log(restriction.Reason, MessageType.eError);
                    }
                }
                else
                {
                    Logger.LogInformation("Connectivity.Explorer.JobHandlerUpdateRevisionBlock.UpdateRevisionBlockJobHandler.Execute | 'Update Revision Block' ");
                }
            }
            catch (System.Exception ex)
            {
                //Show error message to server log console
                base.LogError(context, ex);
                // The finally block runs before this result is returned.
                return JobOutcome.Failure;
            }
            finally
            {
                // Errors while queueing are logged and do not change the job's outcome.
                try
                {
                    if (urbjob != null && SelectedFileVersion != null)
                    {
                        // Picks one job in priority order. If the DXF type is not skipped, a DXF
                        // job carrying all other options is queued; otherwise STEP, then PDF, then
                        // DWF. For example, with DXF skipped, STEP off and PDF on, a PDF job with
                        // the view option is queued.
                        if (false == base.SkipUnsupportedDxfType(urbjob.PublishDXFOption, SelectedFileVersion))
                        {
                            AddJob(new DxfCreateJob(urbjob.VaultName, SelectedFileVersion.VersionId, SelectedFileVersion.Name, urbjob.UpdateViewOption, urbjob.PublishPDFOption, urbjob.PublishSTEPOption, urbjob.PublishDXFOption));
                        }
                        else if (urbjob.PublishSTEPOption)
                        {
                            AddJob(new StepCreateJob(urbjob.VaultName, SelectedFileVersion.VersionId, SelectedFileVersion.Name, urbjob.UpdateViewOption, urbjob.PublishPDFOption));
                        }
                        else if (urbjob.PublishPDFOption)
                        {
                            AddJob(new PdfCreateJob(urbjob.VaultName, SelectedFileVersion.VersionId, SelectedFileVersion.Name, urbjob.UpdateViewOption));
                        }
                        else if (urbjob.UpdateViewOption)
                        {
                            AddJob(new DwfCreateJob(urbjob.VaultName, SelectedFileVersion.VersionId, SelectedFileVersion.Name));
                        }
                    }
                }
                catch (System.Exception exception)
                {
                    //Show error message to server log console
                    base.LogError(context, exception);
                }
            }
            // Reached when no earlier return ran, including the inner-restriction path.
            return JobOutcome.Success;	
        }

        private void AddJob(IJob addJob)
        {
            // A null job is ignored and nothing is queued.
            if (addJob == null)
            {
                return;
            }
            List<JobParamInfo> jobParamList = new List<JobParamInfo>();
            // Copies each parameter key and value into the list the queue service takes.
            foreach (string param in addJob.Params.Keys)
            {
                jobParamList.Add(new JobParamInfo(param, addJob.Params[param]));
            }
            JobQueueServices.Instance.AddJob(Connection, addJob.JobType, jobParamList, addJob.Description, addJob.Priority);            
        }

        /// <summary>
        /// Returns true for an empty list, and false at the first version whose number differs from
        /// the tip version of its tip revision.
        /// </summary>
        private bool IsTipVersions(List<FileVersion> selectFileVersionsList)
        {            
            foreach (FileVersion selectedFileVersion in selectFileVersionsList)
            {
                FileVersion tipFileVersion = selectedFileVersion.RevisionInfo.GetTipVersionOfTipRevision(this.Connection);
                if (selectedFileVersion.VersionNumber != tipFileVersion.VersionNumber)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// If the job handler uses the specified job, then this method should return true.
        /// </summary>
        /// <param name="jobType">Job type requested to be processed.</param>
        /// <returns>true if the job handler supports the job type.</returns>
        public override bool CanProcess(string jobType)
        {
            // Both strings are lowercased and matched by prefix, so any job type that begins with
            // this name in any case is accepted; a null jobType throws.
            if (jobType.ToLower().StartsWith("Autodesk.Vault.UpdateRevisionBlock".ToLower()))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Answers the remote-site sync question with the fixed value given at construction and never
    /// prompts; the handler creates it with true.
    /// </summary>
    public class URBJobHandlerMultiSiteSyncProvider : IMultiSiteSyncProvider
    {
        bool m_allowSync;
        public URBJobHandlerMultiSiteSyncProvider(bool allowSync)
        {
            m_allowSync = allowSync;
        }
        public bool AskToAllowSyncWithRemoteSite(object contextObject, string fileName)
        {
            //no ui to ask, just return the allow option
            return m_allowSync;
        }
    }
}
