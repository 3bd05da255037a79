/*
 * Exports the problem tree of the scan report page to an Excel workbook through Office interop,
 * one row per listed file followed by rows for its references. CreateExcelScanReport sets the
 * shared report fields (export flag, worksheet, row position, report file name) before it calls
 * IteratorChildDependencies for each file. Excel runs hidden. A failure to start it or to save the
 * workbook is logged, shown in a message box and returned as false.
 */
using System;
using System.IO;
using System.Windows.Forms;
using BulkUpload.BApp;
using BulkUpload.Model;
using Excel = Microsoft.Office.Interop.Excel;

namespace BulkUpload
{
    public partial class ReportUtil
    {
        /// <summary>The folder part of a full path (up to the last separator); empty when it has none.</summary>
        private static string GetFolderPath(string fullPath)
        {
            // Null or empty input gives an empty folder rather than an exception.
            if (string.IsNullOrEmpty(fullPath))
                return string.Empty;
            // Both separator styles count, so "C:\a\b.txt" gives index 4 and "C:\a", while a bare
            // "b.txt" gives -1 and an empty string.
            int separator = fullPath.LastIndexOfAny(new[] { '\\', '/' });
            return separator < 0 ? string.Empty : fullPath.Substring(0, separator);
        }

        /// <summary>
        /// Writes the scan report as a workbook: a header row with the problem list's column
        /// captions, then one row per listed file (number, name, folder, status) followed by the rows
        /// of its referenced files that failed; without exportAllData, files opened successfully
        /// are left out, as in the CSV export.
        /// </summary>
        public bool CreateExcelScanReport(bool exportAllData, out string reportPath)
        {
            // The flag is set before any early return, so it stays set even when no report is
            // written.
            m_exportToExcel = true;
            reportPath = string.Empty;
            var scanReportControl = WizardController.Instance.CurrentControl as DataScanReportFixControl;
            // Returns false with an empty reportPath when the current page is not the scan report
            // page or its tree has no nodes.
            if (scanReportControl == null || scanReportControl.ProblemTreeList.Nodes.Count == 0)
                return false;
            if (!ValidateTempFolder(ReportPath))
                return false;

            // The file name carries the current time, formatted by a localized format string.
            m_reportFileFullName = Path.Combine(ReportPath, "Autoloader_DataSources_" +
                DateTime.Now.ToString(GeneralUtils.ResourceUtil.GetString("IDS_FORMAT_DATETIME")) + ".xls");

            Excel._Application excel;
            Excel._Workbook workbook;
            try
            {
                // Alerts are turned off so that SaveAs does not stop to ask the user anything.
                excel = new Excel.ApplicationClass { Visible = false, DisplayAlerts = false };
                workbook = excel.Workbooks.Add();
                m_excelWorkSheet = (Excel._Worksheet)workbook.ActiveSheet;
            }
            catch (Exception ex)
            {
                BApplication.Instance.LogFile.Log("Excel report", ex);
                MessageBox.Show(WizardController.Instance.MainForm, GeneralUtils.ResourceUtil.GetString("IDS_DATASCAN_EXCELAPPLICATIONERROR"),
                    GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            m_excelWorkSheet.get_Range("B1", "D1").Value2 = new string[]
            {
                scanReportControl.ProblemTreeList.Columns[0].Caption.Trim(),
                scanReportControl.ProblemTreeList.Columns[1].Caption.Trim(),
                scanReportControl.ProblemTreeList.Columns[2].Caption.Trim()
            };
            // Row 1 holds the header in B to D and leaves A blank for the number column, so file
            // rows start at row 2.
            m_rowPosition = 2;
            int fileIndex = 1;
            foreach (var parentNode in scanReportControl.ProblemTreeList.Nodes)
            {
                SourceFile parentFile = parentNode.Tag as SourceFile;
                if (parentFile == null)
                    continue;
                // Compares the status column's localized text with the success string, so both
                // must come from the same resource lookup.
                if (!exportAllData && parentNode.GetValue(2).ToString() == GeneralUtils.ResourceUtil.GetString("IDS_OPENED_SUCCESSFULLY"))
                    continue;
                // The row limit is checked only before each listed file's own row.
                if (MaxRows < m_rowPosition)
                    break;
                m_excelWorkSheet.get_Range("A" + m_rowPosition, "D" + m_rowPosition).Value2 = new string[]
                {
                    fileIndex.ToString(), parentNode.GetValue(0).ToString(), parentNode.GetValue(1).ToString(), parentNode.GetValue(2).ToString()
                };
                m_rowPosition++;
                // Each listed file gets a new list and a cleared export table, so references
                // collected for one file do not carry over to the next.
                IteratorChildDependencies(parentFile, new System.Collections.Generic.List<SourceFile>());
                m_exportFileTable.Clear();
                // Skipped files do not use up a number, so the numbering stays continuous.
                ++fileIndex;
            }

            try
            {
                workbook.SaveAs(m_reportFileFullName);
                workbook.Close(false);
                excel.Quit();
            }
            catch (Exception ex)
            {
                BApplication.Instance.LogFile.Log("Excel report", ex);
                MessageBox.Show(WizardController.Instance.MainForm, GeneralUtils.ResourceUtil.GetString("IDS_DATASCAN_EXCELWORKSHEETERROR"),
                    GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            // The path is given back only after a successful save.
            reportPath = m_reportFileFullName;
            return true;
        }
    }
}
