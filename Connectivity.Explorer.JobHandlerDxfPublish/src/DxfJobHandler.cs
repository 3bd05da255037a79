/*
 * Converts vault files to DXF as an export job handler, overriding hooks of a generic export base
 * class. GetProviderOptions picks an option category by file type and stores its name-value map on
 * the shared DWFCreateCenter singleton. For Inventor files it also stores a downloaded project
 * file path there. CreateExportedFile hooks a download callback onto that same singleton and runs
 * the DXF conversion, so options and callback reach the converter through shared singleton state.
 */
using System.Collections;
using System.IO;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using DWFGenerator;
using Connectivity.ClientShared.Doc.API.PDF;
using Connectivity.ClientShared.Doc.API.DXF;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.JobHandlerBase;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Job;
using Connectivity.Services.Document;
using Connectivity.ClientShared.Doc.API.BASE;
using Connectivity.Request.Document.Request.File;
using Connectivity.Request.Document;
using Connectivity.Common;
using Resource = Connectivity.Explorer.JobHandlerBase.Resource;

namespace Connectivity.Explorer.JobHandlerDxfPublish
{
	public class DxfJobHandler : ExportJobHandlerBase<DxfCreateJob>
	{
        /// <summary>
        /// Only these source extensions are handled; the output extension is fixed to dxf.
        /// </summary>
        protected override string[] SupportedExtensions => new string[] { "dwg", "idw", "ipt" };

        protected override string Extension => "dxf";

        public DxfJobHandler()
            : base(DxfOptionsManager.Instance)
		{

		}

        protected override long GetFileVersionId(IJob job)
        {
            DxfCreateJob dxfCreateJob = job as DxfCreateJob;

            // A job of any other type yields -1 instead of a version id.
            if (dxfCreateJob == null)
                return -1L;

            return dxfCreateJob.FileVersionId;
        }

		protected override string GetJobPrefix()
		{
			return "Autodesk.Vault.DXF.Create";
		}

        protected override JobOutcome GetProviderOptions(string localPathWithFileName, string downloadDirectory,
            PublishOptions publishOptions, IJobProcessorServices context, ref Folder parentFolder,
            out bool shouldFileAttached, out bool shouldSyncStateAndRevision)
        {
            var dxfCreateCenter = DWFCreateCenter.Instance;

            // Inventor files need Inventor option maps and a project file, while other files use
            // the DXF category with the AutoCAD map.
            if (dxfCreateCenter.IsInventorFile(localPathWithFileName))
            {
                // GetExtension includes the dot and the comparison is case-sensitive, so "a.ipt"
                // selects DrawingsAndPart but "a.IPT" falls back to Drawings.
                bool isPartFile = Path.GetExtension(localPathWithFileName) == ".ipt";
                var dxfPublishOption = publishOptions.OptionByCategory(isPartFile ? OptionCategory.DrawingsAndPart : OptionCategory.Drawings);
                dxfCreateCenter.InventorDxfOptionsNamedValueMap = dxfPublishOption.NameValueMap;
                GetProviderPublishOptions(dxfPublishOption, ref parentFolder, out shouldFileAttached, out shouldSyncStateAndRevision);
                string projectPath = DownloadInventorProjectFileAndReturnPath(downloadDirectory);
                // The option map and provider options are already applied to the singleton before
                // this check, and a missing project file logs an error and fails the job.
                if (projectPath == null)
                {
                    string info = Resource.NoProjectFile;
                    context.Log(info, MessageType.eError);
                    return JobOutcome.Failure;
                }
                dxfCreateCenter.ProjectFile = projectPath;
            }
            else
            {
                var dxfPublishOption = publishOptions.OptionByCategory(OptionCategory.DXF);
                dxfCreateCenter.AcadDxfOptionsNamedValueMap = dxfPublishOption.NameValueMap;
                GetProviderPublishOptions(dxfPublishOption, ref parentFolder, out shouldFileAttached, out shouldSyncStateAndRevision);
            }

            return JobOutcome.Success;
        }

        protected override DWFGeneratorResult CreateExportedFile(string srcPath, string dxfPath, ArrayList layout)
        {
            // Removing before adding keeps exactly one subscription across repeated calls, and
            // removing a handler that is not subscribed does nothing.
            DWFCreateCenter.Instance.DownloadVaultFile -= new DWFCreateCenter.SelectVaultFile(Dxf_DownloadFileFromServer);
            DWFCreateCenter.Instance.DownloadVaultFile += new DWFCreateCenter.SelectVaultFile(Dxf_DownloadFileFromServer);
            return DWFCreateCenter.Instance.CreateDXFFile(srcPath, dxfPath, layout);
        }

        /// <summary>
        /// Finds the file by vault path, downloads its latest version to localPath, and reports
        /// success by whether localPath exists afterward. If the lookup finds nothing, no download
        /// happens, yet the result is still true when a file already sits at localPath. Exceptions
        /// propagate to the caller.
        /// </summary>
        private bool Dxf_DownloadFileFromServer(string vaultPath, string localPath)
        {
            try
            {
                var findFileByPathRequest = new FindFileByPath(ExplorerApp.Application.GetVdfConnection(), vaultPath);
                RequestRuntimeManager.Instance.RequestExecutor.Execute(findFileByPathRequest);

                Connectivity.Services.Document.File file = findFileByPathRequest?.Result;
                FileVersion fileVersion = file == null ? null : RequestWrapper.GetLatestFileVersionRequestWrapper(file, true);
                if (fileVersion != null)
                    RequestWrapper.DownloadFileVersionRequestWrapper(fileVersion, localPath, VaultUtils.CommandMultiSiteSyncProvider);

                if (!System.IO.File.Exists(localPath))
                    return false;
            }
            catch
            {
                throw;
            }
            return true;
        }

        /// <summary>
        /// Only UNSUPPORTED_PART gets a DXF-specific message; every other status uses the base
        /// text.
        /// </summary>
        protected override string GetPublishFailureMessage(DWFGeneratorStatusEnum status)
        {
            switch (status)
            {
                case DWFGeneratorStatusEnum.UNSUPPORTED_PART:
                    return Resource.UnsupportedDXFPart;
                default:
                    return base.GetPublishFailureMessage(status);
            }
        }
	}
}
