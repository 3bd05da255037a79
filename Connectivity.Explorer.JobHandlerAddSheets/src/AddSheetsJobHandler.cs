/*
 * Runs a job-processor job that adds selected sheets to a sheet set file in the vault. Execute
 * reads an id, two XML payloads and a vault path from the job, looks up the file version,
 * deserializes the sheet selection and publish option, and passes them with the split path to a
 * resolved ISheetsAddor. Any exception inside its try block is logged and reported as a failed
 * outcome. CanProcess accepts matching job types only if the Revit check made once at construction
 * succeeded.
 */
using System;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using Autodesk.Vault.EdmAddIn.Revit;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Connectivity.Explorer.JobHandlerBase;
using Connectivity.Services.Document;
using Connectivity.Services.Job;
 
namespace Connectivity.Explorer.JobHandlerAddSheets
{
    //Public class AddSheetsJobHandler is the entry point of the job processing DLL (Dynamic Link Library) module which
    //is used by the job processor to delegate the work to.
    //The name of the dll and the namespace need to match.
    public class AddSheetsJobHandler : ActionJobHandlerBase
    {
        /// <summary>
        /// Cached once per handler instance, so a Revit install made after construction is not seen
        /// by CanProcess.
        /// </summary>
        private bool _revitInstalled;

        public AddSheetsJobHandler()
        {
            _revitInstalled = _IsRevitInstalled();
        }

        public override JobOutcome Execute(IJobProcessorServices context, IJob job)
        {
            // Both services are resolved before the try block, so a resolve failure here escapes
            // Execute instead of being logged as a failure.
            var sheetsAddor = ClassFactory.Resolve<ISheetsAddor>();
            var xmlSerializer = ClassFactory.Resolve<IXmlStringSerializer>();

            //let the base do the diagnostics and tracing
            base.Execute(context, job);

            var addSheetsJob = new AddSheetsJob(job);

            try
            {

                var fileVers = DocServices.Instance.GetFileVersionsByIDs(this.Connection, new[] { addSheetsJob.FileversionId });
                // An empty result for the id ends the job through AddSheetsJobHandlerException
                // rather than an index error on fileVers[0].
                if (fileVers.Count <= 0)
                    throw new AddSheetsJobHandlerException(Resource.errorFileVersionDoesNotExist);

                var sheetSetFileVersion = fileVers[0];

                var sheetInfos = xmlSerializer.Deserialize<SelectedSheetInfo[]>(addSheetsJob.SheetInfosXml);
                var publishOption = xmlSerializer.Deserialize<DynamoService.RevitPublishOption>(addSheetsJob.PublishOptionXml);

                // An empty selection counts as missing input; both checks throw
                // ArgumentNullException, which the ArgumentException handler below logs.
                if (sheetInfos == null || sheetInfos.Length == 0)
                    throw new ArgumentNullException();

                if (publishOption == null)
                    throw new ArgumentNullException();

                // The job holds the sheet set's full vault path; the path type takes its folder and name.
                string sheetSetPath = addSheetsJob.SheetSetVaultFilePath;
                // Text before the last separator becomes the folder and text after it the name;
                // with no separator LastIndexOf gives -1 and Substring throws
                // ArgumentOutOfRangeException, caught below as an ArgumentException.
                int nameStart = sheetSetPath.LastIndexOf(Autodesk.DataManagement.Client.Framework.Currency.VaultFilePathAbsolute.Separator);
                sheetsAddor.AddSheets(sheetSetFileVersion, new Autodesk.DataManagement.Client.Framework.Currency.VaultFilePathAbsolute(sheetSetPath.Substring(0, nameStart), sheetSetPath.Substring(nameStart + 1)), addSheetsJob.DwfNamePrefix, sheetInfos, publishOption);

                return JobOutcome.Success;
            }
            catch (ArgumentException ae)
            {
                base.LogError(context, ae);
            }
            catch (RevitCommonUtilsException re)
            {
                base.LogError(context, re);
            }
            catch (AddSheetsJobHandlerException je)
            {
                base.LogError(context, je);
            }
            catch (Autodesk.Connectivity.JobProcessor.Extensibility.JobFrameworkException jfe)
            {
                base.LogError(context, jfe);
            }
            catch (Exception e)
            {
                base.LogError(context, e);
            }

            // Reached after any logged exception; the separate catch blocks all act the same way.
            return JobOutcome.Failure;
        }

        public override bool CanProcess(string jobType)
        {
            // Prefix match ignoring case, so longer job type names that start with this text are
            // accepted too.
            if (! jobType.StartsWith( "Autodesk.Vault.AddSheetsPSGPath", StringComparison.InvariantCultureIgnoreCase))
                return false;

            //check if Revit is installed
            return _revitInstalled;
        }

        private bool _IsRevitInstalled()
        {
            var odmaApplicationRevit = ClassFactory.Resolve<IRevitApplication>();
            return odmaApplicationRevit.IsInstalled(2024);
        }
    }

    /// <summary>
    /// Thrown by Execute for job-specific failures such as a missing file version, then caught and
    /// logged there.
    /// </summary>
    public class AddSheetsJobHandlerException : Autodesk.Connectivity.JobProcessor.Extensibility.JobFrameworkException
    {
        public AddSheetsJobHandlerException(string msg)
            : base(msg, true)
        {
        }
    }
}
