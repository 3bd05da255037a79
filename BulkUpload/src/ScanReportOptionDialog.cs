/*
 * Lets the user pick a report file format and whether to export all data or only problem data,
 * then runs the export command when OK is clicked. On load, if all data is healthy, the
 * problem-only choice is disabled and all data is selected. OK shows the exported file path on
 * success and closes with OK, otherwise with Cancel.
 */
using System;
using System.Windows.Forms;

namespace BulkUpload
{
    public partial class ScanReportOptionDialog : Forms.CommonForm
    {
        private ExportScanReportCommand m_command = CommandMgr.Instance.LookupCommand(typeof(ExportScanReportCommand)) as ExportScanReportCommand;

        public ScanReportOptionDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Checks the format buttons in order CSV, Excel, XML; Unknown is returned only when none
        /// is checked.
        /// </summary>
        private ExportScanReportCommand.ReportFormat ReportFormat
        {
            get
            {
                if (csvFileRadioButton.Checked)
                    return ExportScanReportCommand.ReportFormat.Csv;

                if (xlsFileRadioButton.Checked)
                    return ExportScanReportCommand.ReportFormat.Excel;

                if (xmlFileRadioButton.Checked)
                    return ExportScanReportCommand.ReportFormat.Xml;

                return ExportScanReportCommand.ReportFormat.Unknown;
            }

        }

        private void okButton_Click(object sender, EventArgs e)
        {
            string filePath;

            // The second argument is true for all data and false for problem data only.
            if (m_command.Execute(ReportFormat, allDataRadioButton.Checked, out filePath))
            {
                MessageBox.Show(string.Format(GeneralUtils.ResourceUtil.GetString("IDS_SCAN_REPORT_EXPORT_COMPLETE_TEXT"), filePath), GeneralUtils.ResourceUtil.GetString("IDS_SCAN_REPORT_EXPORT_COMPLETE_CAPTION"));
                DialogResult = DialogResult.OK;
            }
            else
            {
                DialogResult = DialogResult.Cancel;
            }

            Close();
        }

        private void ExportDialog_OnLoad(object sender, EventArgs e)
        {
            if(m_command.IsAllDataHealthy())
            {
                // Disabling the problem-only choice alone would leave it checked by default, so
                // all data is checked too.
                problemDataRadioButton.Enabled = false;
                allDataRadioButton.Checked = true;
            }
        }
    }
}
