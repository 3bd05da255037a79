/*
 * Turns Inventor part and assembly files into STEP exports as a job handler built on a shared
 * export base. GetProviderOptions rejects non-Inventor input, then stores the provider option map
 * and the downloaded project file on the DWFCreateCenter singleton. CreateExportedFile calls that
 * same singleton, so this state is shared across calls and must be set before export.
 */
using System.Diagnostics;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using Connectivity.ClientShared.Doc.API.BASE;
using Connectivity.ClientShared.Doc.API.STEP;
using Connectivity.Explorer.JobHandlerBase;
using Connectivity.Services.Document;
using Connectivity.Services.Job;
using DWFGenerator;
using Debug = System.Diagnostics.Debug;

namespace Connectivity.Explorer.JobHandlerStepPublish
{
    public class StepJobHandler : ExportJobHandlerBase<StepCreateJob>
    {
        // file extensions
        protected override string[] SupportedExtensions => new [] { "ipt", "iam" };
        protected override string Extension => "stp";

        public StepJobHandler() : base(StepOptionsManager.Instance)
        {
        }

        #region "management"
        protected override long GetFileVersionId(IJob job)
        {
            var stepJob = job as StepCreateJob;
            // A job that is not a StepCreateJob yields -1.
            return stepJob?.FileVersionId ?? -1;
        }

        protected override string GetJobPrefix()
        {
            return "Autodesk.Vault.STEP.Create";
        }
        #endregion

        protected override JobOutcome GetProviderOptions(string localPathWithFileName, string downloadDirectory, PublishOptions publishOptions
            , IJobProcessorServices context
            , ref Folder parentFolder
            , out bool shouldFileAttached, out bool shouldSyncStateAndRevision)
        {
            var dwfCreateCenter = DWFCreateCenter.Instance;
            if (!dwfCreateCenter.IsInventorFile(localPathWithFileName))
            {
                context.Log(Resource.NotInventorFile, MessageType.eError);
                // Out parameters must be assigned on every path, so this failure path clears both
                // flags.
                shouldFileAttached = shouldSyncStateAndRevision = false;
                return JobOutcome.Failure;
            }
            var stepPublishOption = publishOptions.OptionByCategory(OptionCategory.Provider);
            // The option map is kept on the shared singleton, not passed along, so later calls on
            // that instance can see it.
            dwfCreateCenter.InventorStepOptionsNamedValueMap = stepPublishOption.NameValueMap;

            // This call assigns both out flags, which is why the project-file failure below
            // returns without setting them.
            GetProviderPublishOptions(stepPublishOption, ref parentFolder, out shouldFileAttached, out shouldSyncStateAndRevision);
            var projectFile = DownloadInventorProjectFileAndReturnPath(downloadDirectory);
            
            if (projectFile == null)
            {
                // we need inventor project
                var message = Resource.NoProjectFile;
                context.Log(message, MessageType.eError);
                return JobOutcome.Failure;
            }
            // This is stored on the shared singleton only after a project file was found; a
            // missing file ends the job as a failure first.
            dwfCreateCenter.ProjectFile = projectFile;
            return JobOutcome.Success;
        }

        protected override DWFGeneratorResult CreateExportedFile(string srcPath, string stpPath, System.Collections.ArrayList layout)
        {
            // The layout list is passed through unchanged to the singleton's STEP creation.
            return DWFCreateCenter.Instance.CreateSTEPFile(srcPath, stpPath, layout);
        }
    }
}
