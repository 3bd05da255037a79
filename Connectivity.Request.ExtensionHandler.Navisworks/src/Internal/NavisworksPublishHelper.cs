/*
 * Publishes a Navisworks file to a requested output format on top of BasePublishHelper.
 * PublishFormatInternal first checks that Navisworks is installed and, if not, returns a result
 * with a NoInstalledApplication status without attempting a conversion. Otherwise it points the
 * shared DWFCreateCenter singleton at the working directory and hands it the conversion. The
 * download hooks add no Navisworks-specific steps.
 */
using System.Collections;

using Connectivity.Request.Document.Currency;
using Connectivity.Request.Document.Currency.ExtensionHandler;
using Connectivity.Request.Document.Shared.PublishHelper;
using Connectivity.Request.Runtime;
using Connectivity.Services.Document;

using DWFGenerator;
using PublishFormatType = Connectivity.Request.Document.Currency.ExtensionHandler.PublishFormatType;

namespace Connectivity.Request.ExtensionHandler.Navisworks.Internal
{
    public class NavisworksPublishHelper : BasePublishHelper
    {
        public NavisworksPublishHelper(RequestContext context, FileVersion fileVersion) : base(context, fileVersion)
        {
        }

        public override FileOperationRecord InventorProject => null;

        protected override CreateDwfFileResult PublishFormatInternal(string localFilePath, string workingDir, PublishFormatType formatType)
        {
            if (!NavisworksDWFEngine.IsNavisworksInstalled())
            {
                return new CreateDwfFileResult()
                {
                    DwfGeneratorResult = new DWFGeneratorResult(DWFGeneratorStatusEnum.NoInstalledApplication)
                };
            }
            CreateDwfFileResult result = new CreateDwfFileResult();
            // Set on the shared singleton just before publishing, so the conversion uses this
            // request's working directory rather than one left by an earlier call.
            DWFCreateCenter.Instance.WorkingFolder = workingDir;
            // The format enum is mapped to the generator's own format type, and the second and
            // last arguments are passed as null.
            result.DwfGeneratorResult = DWFCreateCenter.Instance.PublishToFormat(localFilePath, null, formatType.ConvertToDWFGeneratorFormatType(), (ArrayList)null);
            return result;
        }

        /// <summary>
        /// Does nothing before the download starts.
        /// </summary>
        protected override void PreDownloadHandler()
        {
        }

        protected override void FillLocalPathAndPathMapHandler(FileResolutionSettings resolveSettings, string downloadPath)
        {
            // Only defers to the base path resolution.
            base.FillLocalPathAndPathMapHandler(resolveSettings, downloadPath);
        }
    }
}
