/*
 * Handles PDF creation jobs for DWG and IDW sources by configuring the shared DWFCreateCenter
 * singleton and then asking it to write the PDF. GetProviderOptions chooses Inventor or AutoCAD
 * publish options based on the source file. It stores those options on the singleton and fills the
 * folder and attach/sync flags from them. CreateExportedFile produces the file through that same
 * singleton instance.
 */
using System.Collections;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using Connectivity.Explorer.JobHandlerBase;
using Connectivity.Services.Job;
using Connectivity.Services.Document;
using Connectivity.ClientShared.Doc.API.BASE;
using Connectivity.ClientShared.Doc.API.PDF;
using DWFGenerator;



namespace Connectivity.Explorer.JobHandlerPdfPublish
{
    public class PdfJobHandler : ExportJobHandlerBase<PdfCreateJob>
    {
        #region Members
        protected override string[] SupportedExtensions
        {
            get
            {
                // Extensions are given in lowercase without a leading dot; any other source type
                // is outside this list.
                return new[] { "dwg", "idw"};
            }
        }

        public override string TransactionId
        {
            get
            {
                // Stays empty until LocalExportFile is assigned, and is then the local path of the
                // exported file.
                return LocalExportFile == null ? string.Empty : LocalExportFile.LocalPath;
            }
        }

        protected override string Extension
        {
            get
            {
                return "pdf";                
            }
        }

        #endregion

        public PdfJobHandler()
            : base(PdfOptionsManager.Instance)
        {
        }
        
        protected override long GetFileVersionId(IJob job)
        {
             var pdfJob = job as PdfCreateJob;
            // Any job that is not a PdfCreateJob yields -1 rather than throwing.
            if (pdfJob == null)
            {
                return -1;
            }
            return pdfJob.FileVersionId;
        }

        protected override string GetJobPrefix()
        {
            return "Autodesk.Vault.PDF.Create";   
        }
        
        protected override JobOutcome GetProviderOptions(string localPathWithFileName, string downloadDirectory, PublishOptions publishOptions, IJobProcessorServices context, ref Folder parentFolder, out bool shouldFileAttached, out bool shouldSyncStateAndRevision)
        {
            //get options
            DWFCreateCenter dwfCreateCenter = DWFCreateCenter.Instance;
            // Files the singleton reports as Inventor get the AUTODESK_INVENTOR category and also
            // need a project file; every other file falls to the AutoCAD branch.
            if (dwfCreateCenter.IsInventorFile(localPathWithFileName))//for Inventor
            {
                var inventorPublishOptions = publishOptions.OptionByCategory(OptionCategory.AUTODESK_INVENTOR);
                dwfCreateCenter.InventorPDFOptionsNamedValueMap = inventorPublishOptions.NameValueMap;

                GetProviderPublishOptions(inventorPublishOptions, ref parentFolder, out shouldFileAttached, out shouldSyncStateAndRevision);
                //download DWF project file
                var inventorProjectPath = DownloadInventorProjectFileAndReturnPath(downloadDirectory);
                // The out parameters were already assigned above, so this early Failure return
                // still leaves them set for the caller.
                if (inventorProjectPath == null)
                {
                    var msg = Resource.NoProjectFile;
                    context.Log(msg, MessageType.eError);
                    return JobOutcome.Failure;
                }
                dwfCreateCenter.ProjectFile = inventorProjectPath;
            }
            else
            {
                var autocadPublishOptions = publishOptions.OptionByCategory(OptionCategory.AUTOCAD);
              
                dwfCreateCenter.AcadPDFOptionsNamedValueMap = autocadPublishOptions.NameValueMap;

                // Fills parentFolder and both flags on this branch too, so each outcome leaves
                // them assigned.
                GetProviderPublishOptions(autocadPublishOptions, ref parentFolder, out shouldFileAttached, out shouldSyncStateAndRevision);
            }
            return JobOutcome.Success;
        }

        protected override DWFGeneratorResult CreateExportedFile(string srcPath, string pdfPath, System.Collections.ArrayList layout)
        {
            // The layout list is handed through unchanged.
            return DWFCreateCenter.Instance.CreatePDFFile(srcPath, pdfPath, layout);
        }
    }    
}
