/*
 * Writes a scan report in Excel, CSV or XML form into the configured scan report folder, and
 * checks whether every scanned file passed. The work runs through the explicit Execute and
 * IsAllDataHealthy calls, because the wizard-driven OnExecute entry does nothing.
 */
using System;
using BulkUpload.BApp;
using BulkUpload.Model;

namespace BulkUpload
{
    public class ExportScanReportCommand : Command
    {
        public enum ReportFormat
        {
            Unknown,
            Excel,
            Csv,
            Xml,
        }

        public override void OnExecute(CommandContext context)
        {
        }

        /// <summary>
        /// Returns the report writer's success flag and passes its output path on. Unknown, or any
        /// undefined enum value, throws ArgumentException instead.
        /// </summary>
        public bool Execute(ReportFormat format, bool exportAllData, out string reportPath)
        {
            var reportUtil = new ReportUtil(Settings.Instance.ScanReportFolder);

            bool status = false;
            switch (format)
            {
                case ReportFormat.Excel:
                    status = reportUtil.CreateExcelScanReport(exportAllData, out reportPath);
                    break;

                case ReportFormat.Csv:
                    status = reportUtil.ExportScanReportToCSVFile(exportAllData, out reportPath);
                    break;

                case ReportFormat.Xml:
                    status = reportUtil.CreateScanXMLReport(exportAllData, out reportPath);
                    break;

                default:
                    throw new ArgumentException();
            }

            return status;
        }

        public bool IsAllDataHealthy()
        {
            bool healthy = true;

            foreach (SourceFile file in BApplication.Instance.DataCenter.AllFiles)
            {
                // The project file is skipped, so it never counts against health.
                if (file == BApplication.Instance.DataCenter.ProjectFile)
                {
                    continue;
                }

                // The loop stops at the first failed scan. An empty file list, or one holding only
                // the project file, reports healthy.
                if (!file.IsScanSuccessful)
                {
                    healthy = false;
                    break;
                }
            }

            return healthy;
        }
    }
}
