namespace BulkUpload
{
    public class RemoveScanFilesCommand : Command
    {
        /// <summary>
        /// Does nothing unless the active wizard page is the scan report page.
        /// </summary>
        public override void OnExecute(CommandContext context)
        {
            var dataScanReportFixControl = context.ActiveWizardControl as DataScanReportFixControl;

            if (null != dataScanReportFixControl)
            {
                dataScanReportFixControl.RemoveSelectedFiles();
            }
        }
    }
}
