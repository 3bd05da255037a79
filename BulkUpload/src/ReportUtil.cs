/*
 * Writes the report files for a scan of source files and for an upload run: two XML reports that
 * name an XSL stylesheet, and a CSV export of scan problems with their failing child dependencies.
 * The XML paths share one XmlTextWriter held in m_xmlWriter. PreCheckFolderAccesibility opens it,
 * CreateReportHeader opens the root element, the summary, activity and detail writers each append
 * one section, and the calling Create method closes the root, copies the matching stylesheet
 * beside the report and disposes the writer. SaveImages and the detail helpers save icon images
 * into an images subfolder, so the relative image paths written into the XML point at files beside
 * the report. The CSV path walks the problem tree on the current wizard page, writing one line per
 * top-level file and then recursing through its dependencies to add lines for leaf children whose
 * scan did not succeed, with m_exportFileTable skipping repeats within one parent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using BulkUpload.BApp;
using BulkUpload.Model;
using BulkUpload.Upload;
using DevExpress.XtraTreeList.Nodes;
using DWFGenerator;
using Autodesk.Connectivity.JobProcessor.Extensibility;

namespace BulkUpload
{
    public partial class ReportUtil
    {
        /// <summary>
        /// Holds the LastSavedFullPath values already written for the current top-level problem
        /// file, so a child reached through several dependency paths is written once; the CSV
        /// export clears it after each parent row.
        /// </summary>
        private readonly List<string> m_exportFileTable = new List<string>();
        /// <summary>
        /// Chooses where IteratorChildDependencies sends problem rows: true sends them to the
        /// worksheet, false to m_streamWriter. ExportScanReportToCSVFile sets it to false, and
        /// nothing shown here sets it back.
        /// </summary>
        private bool m_exportToExcel = true;
        /// <summary>
        /// Full name of the report being written; set by CreateUploadReport and
        /// ExportScanReportToCSVFile, and read back through ReportFileFullName and in error log
        /// text.
        /// </summary>
        private string m_reportFileFullName;
        /// <summary>
        /// Target sheet for ExportTheProblemToExcel, which dereferences it, so it must be assigned
        /// before any worksheet export runs.
        /// </summary>
        private Microsoft.Office.Interop.Excel._Worksheet m_excelWorkSheet;
        /// <summary>
        /// Next worksheet row used by ExportTheProblemToExcel, which advances it by one per written
        /// row; IteratorChildDependencies stops visiting children once it passes MaxRows.
        /// </summary>
        private int m_rowPosition;
        /// <summary>
        /// Writer shared by every XML section method. PreCheckFolderAccesibility creates it and the
        /// Create report methods dispose it through their using blocks, so the section helpers only
        /// work between those two points.
        /// </summary>
        private XmlTextWriter m_xmlWriter;
        /// <summary>
        /// Writer for the CSV export, opened and closed within ExportScanReportToCSVFile and
        /// written to by ExportTheProblemToCSV during the dependency walk.
        /// </summary>
        private StreamWriter m_streamWriter;
        private const string Comma = ",";
        /// <summary>
        /// Wrapped around a CSV field that contains Comma, so a name such as a,b.ipt is written as
        /// "a,b.ipt" and stays one field.
        /// </summary>
        private const string m_quotationMarks = "\"";
        /// <summary>
        /// Row cap checked in IteratorChildDependencies: once m_rowPosition exceeds 65536, no
        /// further children are visited.
        /// </summary>
        private const int MaxRows = 65536;

        /// <summary>
        /// Only records the folder; no file is created until one of the report methods runs.
        /// </summary>
        public ReportUtil(string path)
        {
            ReportPath = path;
        }

        public string ReportPath { get; private set; }

        public string ReportFileFullName
        {
            // Returns the literal "about:blank" until a report name has been assigned, so callers
            // never receive null from this property.
            get { return m_reportFileFullName != null ? m_reportFileFullName : "about:blank"; }
        }

        private static string TemplatePath
        {
            // The "Autoloader Templates" folder under the application's startup directory, the
            // source of the XSL stylesheets copied beside each XML report.
            get { return Application.StartupPath + Path.DirectorySeparatorChar + "Autoloader Templates"; }
        }

        /// <summary>
        /// check if the file export folder can be wrote.
        /// </summary>
        private bool PreCheckFolderAccesibility(string reportFileFullName, string reportFolder, string msgId)
        {
            // Reset first, so a failed construction leaves the field null instead of pointing at a
            // writer from an earlier report.
            m_xmlWriter = null;
            try
            {
                // Constructing the writer creates the file, or truncates an existing one, and is
                // the actual write-access test; on success the writer stays open in m_xmlWriter
                // for the caller to fill and dispose.
                m_xmlWriter = new XmlTextWriter(reportFileFullName, Encoding.Unicode);
            }
            catch (System.Exception ex)
            {
                BApplication.Instance.LogFile.Log(ex);

                // The resource text named by msgId is used as a format string with the folder as
                // its argument, so each caller supplies its own message key.
                MessageBox.Show(string.Format(GeneralUtils.ResourceUtil.GetString(msgId), reportFolder),
                                GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                if (null != m_xmlWriter)
                {
                    try
                    {
                        m_xmlWriter.Close();
                    }
                    catch
                    {
                        ;
                    }
                }
                // The error has already been logged and shown, so callers simply return false
                // without reporting again.
                return false;
            }
            return true;
        }

        #region Create XMLReport

        /// <summary>
        /// Writes the scan report XML into the configured scan report folder and returns true on
        /// success; when it returns false, a dialog has already been shown.
        /// </summary>
        public bool CreateScanXMLReport(bool exportAllData, out string reportPath)
        {
            // Scan reports go to the folder configured in Settings, not to ReportPath, which only
            // the upload report and CSV export use.
            var scanReportFolder = Settings.Instance.ScanReportFolder;
            // The name embeds the current time formatted with the IDS_FORMAT_DATETIME resource
            // pattern. reportPath is assigned before the folder check, so the out value holds this
            // name even when the method returns false.
            reportPath = scanReportFolder + Path.DirectorySeparatorChar + "Scan_Report_" +
                DateTime.Now.ToString(GeneralUtils.ResourceUtil.GetString("IDS_FORMAT_DATETIME")) + ".xml";

            if (!PreCheckFolderAccesibility(reportPath, scanReportFolder,
                                       "IDS_SCAN_REPORT_FOLDER_INACCESSIBLE_TEXT"))
            {
                return false;
            }

            // TimeActivities is read from the ScanFilesCommand found in CommandMgr; this line runs
            // outside the try, so an exception here propagates to the caller instead of being
            // shown in a dialog.
            var activities = (CommandMgr.Instance.LookupCommand(typeof(ScanFilesCommand)) as ScanFilesCommand).TimeActivities;

            // The using disposes the writer opened by PreCheckFolderAccesibility on every exit,
            // including the catch path where Close is not reached.
            using (m_xmlWriter)
            {
                try
                {
                    // Icons are saved before any XML is written, so the images/... paths written
                    // by the summary and detail sections refer to existing files.
                    SaveImages(scanReportFolder);
                    // The order matters: the header opens the BulkUploadReport root, each Report
                    // call appends one complete child element, and the WriteEndElement below
                    // closes the root.
                    CreateReportHeader("Autoloader_ScanReport.xsl");
                    ReportScanSummary(exportAllData);
                    ReportActivities(activities);
                    ReportScanDetail(scanReportFolder, exportAllData);
                    m_xmlWriter.WriteEndElement();
                    m_xmlWriter.Flush();

                    // The stylesheet instruction written by CreateReportHeader names the XSL by
                    // bare file name, so the template is copied into the report folder,
                    // overwriting any older copy there.
                    string destFileName = scanReportFolder + Path.DirectorySeparatorChar +
                                          "Autoloader_ScanReport.xsl";
                    File.Copy(TemplatePath + Path.DirectorySeparatorChar + "Autoloader_ScanReport.xsl",
                              destFileName, true);

                    m_xmlWriter.Close();
                    return true;
                }
                catch (System.Exception ex)
                {
                    // A failure while writing, saving icons or copying the template is logged,
                    // shown and returned as false; the partly written XML file is left on disk.
                    string strDescription = "Scan report file full name:" + m_reportFileFullName;
                    BApplication.Instance.LogFile.Log(strDescription, ex);
                    MessageBox.Show(ex.Message, GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
            }
        }

        private void CreateReportHeader(string styleSheetName)
        {
            // Indented output with four spaces is set before the first write, so it applies to the
            // whole document.
            m_xmlWriter.Formatting = Formatting.Indented;
            m_xmlWriter.Indentation = 4;
            // The declaration names UTF-16 to match the Encoding.Unicode passed when the writer
            // was created in PreCheckFolderAccesibility.
            m_xmlWriter.WriteProcessingInstruction("xml", "version=\"1.0\" encoding=\"UTF-16\"");
            // The href is relative, which is why both Create methods copy the named XSL into the
            // report folder.
            m_xmlWriter.WriteProcessingInstruction("xml-stylesheet", "type=\"text/xsl\" href=\"" + styleSheetName + "\"");

            // The root element is left open here; the calling Create method closes it after all
            // sections are written.
            m_xmlWriter.WriteStartElement("BulkUploadReport");
            m_xmlWriter.WriteElementString("ReportTitle", GeneralUtils.ResourceUtil.GetString("IDS_REPORT_REVIEW_RESULT"));
        }

        /// <summary>
        /// Writes the upload report XML into ReportPath. The two dictionaries map source file full
        /// paths to generator results and to job submissions; usingJobServer selects which one the
        /// summary and detail sections read.
        /// </summary>
        public bool CreateUploadReport(
            UploadRequest uploadRequest, 
            bool dwfPublishEnabled, 
            bool usingJobServer,
            Dictionary<string, DWFGeneratorResult> srcFileFullPathToDWFCreatingStatus, 
            Dictionary<string, JobSubmitResult> srcFileFullPathToDwfCreatingJob)
        {
            var reportFolder = ReportPath;
            // The name is ReportPath plus "Upload Report_" and the formatted current time. It is
            // stored in the field before the folder check, so ReportFileFullName returns it even
            // when the check fails.
            m_reportFileFullName = ReportPath + Path.DirectorySeparatorChar + "Upload Report_" +
                                   DateTime.Now.ToString(GeneralUtils.ResourceUtil.GetString("IDS_FORMAT_DATETIME")) +
                                   ".xml";

            if (!PreCheckFolderAccesibility(m_reportFileFullName, reportFolder, "IDS_REPORT_UPLOAD_FOLDER_INACCESSIBLE_TEXT"))
            {
                return false;
            }

            using (m_xmlWriter)
            {
                try
                {
                    // Same order as the scan report, with a note section between activities and
                    // details. The summary and detail sections read the same two dictionaries, so
                    // counts and rows describe the same results.
                    SaveImages(ReportPath);
                    CreateReportHeader("Autoloader_UploadReport.xsl");
                    ReportUploadSummary(uploadRequest.UploadRequestStore, usingJobServer, srcFileFullPathToDWFCreatingStatus, srcFileFullPathToDwfCreatingJob);
                    ReportActivities(uploadRequest.UploadActivities);
                    ReportUploadNote();
                    ReportUploadDetail(uploadRequest.UploadRequestStore, dwfPublishEnabled, usingJobServer, srcFileFullPathToDWFCreatingStatus, srcFileFullPathToDwfCreatingJob);
                    m_xmlWriter.WriteEndElement();
                    m_xmlWriter.Flush();

                    string destFileName = ReportPath + Path.DirectorySeparatorChar + "Autoloader_UploadReport.xsl";
                    File.Copy(TemplatePath + Path.DirectorySeparatorChar + "Autoloader_UploadReport.xsl",
                              destFileName, true);

                    m_xmlWriter.Close();

                    return true;
                }
                catch (System.Exception ex)
                {
                    string strDescription = "Upload report file full name:" + m_reportFileFullName;
                    BApplication.Instance.LogFile.Log(strDescription, ex);
                    MessageBox.Show(ex.Message, GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
            }
        }

        /// <summary>
        /// Wraps both count groups in one ReportSummary element: two DWF publish lines first, then
        /// three upload lines.
        /// </summary>
        private void ReportUploadSummary(
            IEnumerable<UploadRequestStore> stores,
            bool usingJobServer,
            Dictionary<string, DWFGeneratorResult> srcFileFullPathToDWFCreatingStatus,
            Dictionary<string, JobSubmitResult> srcFileFullPathToDWFCreatingJob)
        {
            m_xmlWriter.WriteStartElement("ReportSummary");
            m_xmlWriter.WriteElementString("ReportSummaryTitle", GeneralUtils.ResourceUtil.GetString("IDS_REPORT_AUTOLOADER_SUMMARY"));

            // DWF publish summary
            ReportDwfPublishCount(usingJobServer, srcFileFullPathToDWFCreatingStatus, srcFileFullPathToDWFCreatingJob);

            //Vault upload summary
            ReportUploadCount(stores);

            m_xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Counts publish outcomes from the dictionary that matches the mode; the other one is not
        /// read. With a job server, a submission counts as failed only when its Error is non-null.
        /// Otherwise a generator result counts as successful only when its Status is Success, so
        /// every other status is a failure. Only the values are used, so the keys do not matter
        /// here.
        /// </summary>
        private void ReportDwfPublishCount(
            bool usingJobServer,
            Dictionary<string, DWFGeneratorResult> srcFileFullPathToDWFCreatingStatus, 
            Dictionary<string, JobSubmitResult> srcFileFullPathToDWFCreatingJob)
        {
            long successCount = 0;
            long failedCount = 0;

            if (usingJobServer)
            {
                foreach (var result in srcFileFullPathToDWFCreatingJob.Values)
                {
                    if (null != result.Error)
                    {
                        failedCount++;
                    }
                    else
                    {
                        successCount++;
                    }
                }

                // {0:N0} groups digits in the current culture and drops decimals; for example,
                // 1234 becomes 1,234 under an English culture.
                ReportSummaryContent("images/successful.png",
                                     GeneralUtils.ResourceUtil.GetString("IDS_REPORT_DWF_JOB_SUCCESS_COUNT"),
                                     string.Format("{0:N0}", successCount));

                ReportSummaryContent("images/failed.png",
                                     GeneralUtils.ResourceUtil.GetString("IDS_REPORT_DWF_JOB_FAILED_COUNT"),
                                     string.Format("{0:N0}", failedCount));
            }
            else
            {
                foreach (var status in srcFileFullPathToDWFCreatingStatus.Values)
                {
                    if (DWFGeneratorStatusEnum.Success == status.Status)
                    {
                        successCount++;
                    }
                    else
                    {
                        failedCount++;
                    }
                }

                ReportSummaryContent("images/successful.png", 
                                     GeneralUtils.ResourceUtil.GetString("IDS_REPORT_DWF_CREATE_SUCCESS_COUNT"),
                                     string.Format("{0:N0}", successCount));

                ReportSummaryContent("images/failed.png",
                                     GeneralUtils.ResourceUtil.GetString("IDS_REPORT_DWF_CREATE_FAILED_COUNT"),
                                     string.Format("{0:N0}", failedCount));

            }
        }

        /// <summary>
        /// Tallies every file of every store, skipping files still at UnknownResult. FileIdentical
        /// results fill the third line with the remaining icon, and any result other than
        /// FileIdentical and UploadSuccessful counts as failed. Example: Successful, Identical,
        /// Failed and Unknown give 1 successful, 1 failed and 1 identical. A null stores still
        /// writes all three lines with zero.
        /// </summary>
        private void ReportUploadCount(IEnumerable<UploadRequestStore> stores)
        {
            long successCount = 0;
            long failedCount = 0;
            long curCount = 0;

            if (null != stores)
            {
                foreach (UploadRequestStore store in stores)
                {
                    foreach (UploadRequestFile file in store.UploadRequestFiles)
                    {
                        if (FileUploadResult.UnknownResult != file.UploadResult)
                        {
                            switch (file.UploadResult)
                            {
                                case FileUploadResult.FileIdentical:
                                    curCount++;
                                    break;
                                case FileUploadResult.UploadSuccessful:
                                    successCount++;
                                    break;
                                default:
                                    failedCount++;
                                    break;
                            }
                       }
                    }
                }
            }

            ReportSummaryContent("images/successful.png", GeneralUtils.ResourceUtil.GetString("IDS_REPORT_SUMMARY_SUCCESS"), string.Format("{0:N0}", successCount));
            ReportSummaryContent("images/failed.png", GeneralUtils.ResourceUtil.GetString("IDS_REPORT_SUMMARY_FAILED"), string.Format("{0:N0}", failedCount));
            ReportSummaryContent("images/remaining.png", GeneralUtils.ResourceUtil.GetString("IDS_REPORT_SUMMARY_REMAINING"), string.Format("{0:N0}", curCount));
        }

        /// <summary>
        /// Counts the same files that ReportScanDetail lists: every file except the project file,
        /// and only failed files unless exportAllData is set. With exportAllData false, the
        /// successful count is always 0.
        /// </summary>
        private void ReportScanSummary(bool exportAllData)
        {
            long successfulCount = 0;
            long failedCount = 0;
            long duplicatedCount = 0;
            
            foreach (SourceFile file in BApplication.Instance.DataCenter.AllFiles)
            {
                if (file != BApplication.Instance.DataCenter.ProjectFile &&
                    (exportAllData || !file.IsScanSuccessful))
                {
                    //Get total successful count and failed count
                    if (file.IsScanSuccessful)
                    {
                        successfulCount++;
                    }
                    else
                    {
                        failedCount++;
                    }

                    //Get duplicate count
                    if (Settings.Instance.FindDuplicateDuringScan && file.HasDuplicate)
                    {
                        duplicatedCount++;
                    }
                }
            }

            m_xmlWriter.WriteStartElement("ReportSummary");
            m_xmlWriter.WriteElementString("ReportSummaryTitle", GeneralUtils.ResourceUtil.GetString("IDS_SCAN_REPORT_SUMMARY_TITLE"));
            ReportSummaryContent("images/successful.png", GeneralUtils.ResourceUtil.GetString("IDS_SCAN_REPORT_SUMMARY_SUCCESSFUL"), string.Format("{0:N0}", successfulCount));
            ReportSummaryContent("images/failed.png", GeneralUtils.ResourceUtil.GetString("IDS_SCAN_REPORT_SUMMARY_FAILED"), string.Format("{0:N0}", failedCount));
            // The duplicate count reuses the remaining.png icon.
            ReportSummaryContent("images/remaining.png", GeneralUtils.ResourceUtil.GetString("IDS_SCAN_REPORT_SUMMARY_DUPLICATED"), string.Format("{0:N0}", duplicatedCount));
            m_xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// One label and value row of a summary; imgSrc is relative to the report folder, where
        /// SaveImages puts the icons.
        /// </summary>
        private void ReportSummaryContent(string imgSrc, string name, string value)
        {
            m_xmlWriter.WriteStartElement("ReportSummaryContent");
            m_xmlWriter.WriteElementString("ImageSrc", imgSrc);
            m_xmlWriter.WriteElementString("Name", name);
            m_xmlWriter.WriteElementString("Value", value);
            m_xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Opens TimeActivities and writes one Activity per entry. The element is closed inside
        /// WriteTotalRunTime, so these two calls must stay paired.
        /// </summary>
        private void ReportActivities(IList<Activity> activities)
        {
            m_xmlWriter.WriteStartElement("TimeActivities");

            foreach (Activity activity in activities)
            {
                WriteActivity(activity);
            }

            WriteTotalRunTime(activities);
        }

        /// <summary>
        /// An activity type outside the six handled cases leaves type null. Date and time use the
        /// application's current culture with the short date "d" and long time "T" patterns.
        /// </summary>
        private void WriteActivity(Activity activity)
        {
            string type = null;

            switch (activity.Type)
            {
                case ActivityType.ScanStarted:
                    type = GeneralUtils.ResourceUtil.GetString("IDS_SCAN_REPORT_START_TIME");
                    break;
                case ActivityType.ScanCompleted:
                    type = GeneralUtils.ResourceUtil.GetString("IDS_SCAN_REPORT_COMPLETE_TIME");
                    break;
                case ActivityType.UploadStarted:
                    type = GeneralUtils.ResourceUtil.GetString("IDS_REPORT_UPLOAD_START");
                    break;
                case ActivityType.UploadCompleted:
                    type = GeneralUtils.ResourceUtil.GetString("IDS_REPORT_UPLOAD_COMPLETE");
                    break;
                case ActivityType.UploadStopped:
                    type = GeneralUtils.ResourceUtil.GetString("IDS_REPORT_UPLOAD_STOP");
                    break;
                case ActivityType.UploadResumed:
                    type = GeneralUtils.ResourceUtil.GetString("IDS_REPORT_UPLOAD_RESUME");
                    break;
            }

            DateTime dateTime = activity.DateTime;
            CultureInfo cultureInfo = Application.CurrentCulture;
            string date = dateTime.ToString("d", cultureInfo);
            string time = dateTime.ToString("T", cultureInfo);

            m_xmlWriter.WriteStartElement("Activity");
            m_xmlWriter.WriteElementString("Type", type);
            m_xmlWriter.WriteElementString("Date", date);
            m_xmlWriter.WriteElementString("Time", time);
            m_xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Treats the list as start and end pairs at indexes 0 and 1, 2 and 3, and so on, adding
        /// each end minus start after dropping milliseconds. The list needs an even count, because
        /// activities[i + 1] is read for every even i.
        /// </summary>
        private void WriteTotalRunTime(IList<Activity> activities)
        {
            TimeSpan total = TimeSpan.Zero;
            bool bFoundScanStart = false;
            for (int i = 0; i < activities.Count; i += 2)
            {
                DateTime start = activities[i].DateTime;
                //for zero second
                DateTime st = new DateTime(start.Year, start.Month, start.Day, start.Hour, start.Minute, start.Second, 0);
                DateTime end = activities[i + 1].DateTime;
                //for zero second
                DateTime et = new DateTime(end.Year, end.Month, end.Day, end.Hour, end.Minute, end.Second, 0);

                total = total + (et - st);
                // Only start entries at even indexes are checked; one ScanStarted is enough to
                // title the section as a scan result instead of an upload result.
                if (activities[i].Type == ActivityType.ScanStarted)
                {
                    bFoundScanStart = true;
                }
            }


            if (bFoundScanStart)
                m_xmlWriter.WriteElementString("CompleteTitle", GeneralUtils.ResourceUtil.GetString("IDS_SCAN_REPORT_RESULT"));
            else
                m_xmlWriter.WriteElementString("CompleteTitle", GeneralUtils.ResourceUtil.GetString("IDS_REPORT_UPLOAD_RESULT"));
            m_xmlWriter.WriteElementString("TotalRunTimeTitle", GeneralUtils.ResourceUtil.GetString("IDS_REPORT_TOTAL_RUNTIME_TITLE"));
            // Hours come from the floored TotalHours, so they are not capped at 23: a total of 26
            // h 30 m prints as 26h:30m:0s, while Minutes and Seconds stay within 0 to 59.
            m_xmlWriter.WriteElementString("TotalRunTime", string.Format("{0}h:{1}m:{2}s", ((int)(Math.Floor(total.TotalHours))), total.Minutes, total.Seconds));
            // Closes the TimeActivities element opened in ReportActivities.
            m_xmlWriter.WriteEndElement();

        }

        private void ReportUploadNote()
        {
            m_xmlWriter.WriteStartElement("ReportNote");
            m_xmlWriter.WriteElementString("NoteTitle", GeneralUtils.ResourceUtil.GetString("IDS_REPORT_NOTE"));
            m_xmlWriter.WriteElementString("NoteMessage", GeneralUtils.ResourceUtil.GetString("IDS_REPORT_NOTE_MESSAGE"));
            m_xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes the column captions once, then one ReportDetailContent element per file with a
        /// known upload result, each holding the upload columns followed by the DWF publish
        /// columns.
        /// </summary>
        private void ReportUploadDetail(
            IEnumerable<UploadRequestStore> stores,
            bool dwfPublishEnabled,
            bool usingJobServer,
            IDictionary<string, DWFGeneratorResult> srcFileFullPathToDWFCreatingStatus,
            IDictionary<string, JobSubmitResult> srcFileFullPathToDwfCreatingJob)
        {
            m_xmlWriter.WriteStartElement("ReportDetail");
            m_xmlWriter.WriteElementString("ReportDetailTitle", GeneralUtils.ResourceUtil.GetString("IDS_REPORT_UPLOAD_DETAILS"));
            m_xmlWriter.WriteElementString("DetailColumnTitleFileName", GeneralUtils.ResourceUtil.GetString("IDS_REPORT_UPLOAD_COLUMN_TITLE_FILE_NAME"));
            m_xmlWriter.WriteElementString("DetailColumnTitleDwfPath", GeneralUtils.ResourceUtil.GetString("IDS_REPORT_UPLOAD_COLUMN_TITLE_DWF_PATH"));
            m_xmlWriter.WriteElementString("DetailColumnTitleVaultPath", GeneralUtils.ResourceUtil.GetString("IDS_REPORT_UPLOAD_COLUMN_TITLE_VAULT_PATH"));
            m_xmlWriter.WriteElementString("DetailColumnTitleUploadStatus", GeneralUtils.ResourceUtil.GetString("IDS_REPORT_UPLOAD_COLUMN_TITLE_UPLOAD_STATUS"));
            m_xmlWriter.WriteElementString("DetailColumnTitleDwfPublishStatus", GeneralUtils.ResourceUtil.GetString("IDS_REPORT_UPLOAD_COLUMN_TITLE_DWF_PUBLISH_STATUS"));

            // SaveImages also creates this folder; the check here covers the icon saves in
            // GetFileUploadDetail and GetDwfPublishDetail if that folder is missing.
            if (!Directory.Exists(ReportPath + "\\images"))
            {
                Directory.CreateDirectory(ReportPath + "\\images");
            }

            if (stores != null)
            {
                foreach (UploadRequestStore store in stores)
                {
                    foreach (UploadRequestFile file in store.UploadRequestFiles)
                    {
                        // Files still at UnknownResult get no row, matching what ReportUploadCount
                        // skips.
                        if (FileUploadResult.UnknownResult != file.UploadResult)
                        {
                            //Get upload detail
                            UploadDetail uploadDetail = GetFileUploadDetail(file);
                            uploadDetail.UploadStatusMessage =
                                UploadRequest.UploadResultToString(file.UploadResult);
                            // The icon choice mirrors the summary: identical files get the warning
                            // icon, successes the successful icon, and any other result the failed
                            // icon.
                            switch (file.UploadResult)
                            {
                                case FileUploadResult.FileIdentical:
                                    uploadDetail.UploadStatusIcon = "images/warning.png";
                                    break;
                                case FileUploadResult.UploadSuccessful:
                                    uploadDetail.UploadStatusIcon = "images/successful.png";
                                    break;
                                default:
                                    uploadDetail.UploadStatusIcon = "images/failed.png";
                                    break;
                            }

                            //Get dwf publish detail
                            DwfPublishDetail dwfPublishDetail = GetDwfPublishDetail(
                                dwfPublishEnabled,
                                usingJobServer,
                                file.FileFullPath, 
                                srcFileFullPathToDWFCreatingStatus,
                                srcFileFullPathToDwfCreatingJob);

                            m_xmlWriter.WriteStartElement("ReportDetailContent");
                            ReportUploadDetailContent(uploadDetail);
                            ReportDwfPublishDetailContent(dwfPublishDetail);
                            m_xmlWriter.WriteEndElement();
                        }
                    }
                }
            }

            m_xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Lists the same file set that ReportScanSummary counts. For a successful file with a
        /// duplicate, the duplicate warning takes the first status slot. For a failed file, the
        /// failure fills the first slot and any duplicate warning goes into the second.
        /// </summary>
        private void ReportScanDetail(string reportPath, bool exportAllData)
        {
            m_xmlWriter.WriteStartElement("ReportDetail");
            m_xmlWriter.WriteElementString("ReportDetailTitle", GeneralUtils.ResourceUtil.GetString("IDS_SCAN_REPORT_DETAILS_TITLE"));

            foreach (SourceFile file in BApplication.Instance.DataCenter.AllFiles)
            {
                if (file != BApplication.Instance.DataCenter.ProjectFile &&
                    (exportAllData || !file.IsScanSuccessful))
                {
                    var scanDetail = CreateScanDetailRow(reportPath, file);
                    if (file.IsScanSuccessful)
                    {
                        if (file.HasDuplicate)
                        {
                            scanDetail.StatusIcon1 = "images/warning.png";
                            scanDetail.StatusMessage1 = file.GetDuplicateStatusString();
                        }
                        else
                        {
                            scanDetail.StatusIcon1 = "images/successful.png";
                            scanDetail.StatusMessage1 = file.GetFileStatusString();
                        }

                        ReportScanDetailContent(scanDetail);
                    }
                    else
                    {
                        scanDetail.StatusIcon1 = "images/failed.png";
                        scanDetail.StatusMessage1 = file.GetFileStatusString();

                        if (file.HasDuplicate)
                        {
                            scanDetail.StatusIcon2 = "images/warning.png";
                            scanDetail.StatusMessage2 = file.GetDuplicateStatusString();
                        }

                        ReportScanDetailContent(scanDetail);
                    }
                }
            }
            m_xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Builds the name and location columns and a per-extension icon. The icon file is named
        /// after the lower-cased extension without its dot, so .IPT gives ipt.png and a missing
        /// extension gives .png. The icon is saved only if no file of that name exists yet, so the
        /// first file of each extension sets the image.
        /// </summary>
        private static ScanDetailRow CreateScanDetailRow(string reportPath, SourceFile file)
        {
            var scanDetail = new ScanDetailRow {FileName = file.Name, Location = file.FullPath};

            string smallImageFileName;
            if (0 == file.Extension.Length)
            {
                smallImageFileName = ".png";
            }
            else
            {
                smallImageFileName = file.Extension.Substring(1).ToLower() + ".png";
            }

            int fileImageIndex = ImageMgr.Instance.GetFileImageIndex(scanDetail.FileName);
            Image image = ImageMgr.Instance.GetIndexImage(fileImageIndex);

            // Built from reportPath, the folder the scan report is written to, so the relative
            // FileIcon below resolves beside the report.
            string smallImageFileFullPath = reportPath + "\\images" + "\\" + smallImageFileName;

            if (!File.Exists(smallImageFileFullPath))
            {
                image.Save(smallImageFileFullPath);
            }

            scanDetail.FileIcon = "images" + "\\" + smallImageFileName;
            return scanDetail;
        }

        /// <summary>
        /// Takes the text after the last backslash as the file name and builds a display path: a
        /// successful or unknown upload shows the part under the project's local folder prefixed
        /// with $, and any other result keeps the full local path.
        /// </summary>
        private UploadDetail GetFileUploadDetail(UploadRequestFile file)
        {
            string fileFullPath = file.FileFullPath;
            FileUploadResult result = file.UploadResult;

            var uploadDetail = new UploadDetail();
            uploadDetail.FileName = fileFullPath.Substring(fileFullPath.LastIndexOf('\\') + 1);

            // Example: fileFullPath C:\Proj\Sample\a.idw with ProjectLocalPath C:\Proj (7
            // characters) leaves \Sample\a.idw (13 characters); removing the 5-character name and
            // its separator keeps 7 characters, giving $\Sample. This holds only when the path
            // starts with ProjectLocalPath.
            if (FileUploadResult.UnknownResult == result || FileUploadResult.UploadSuccessful == result)
            {
                //fileFullPath = $/..../../SampleFiles/Simple/pulley-2d.idw
                string folder = fileFullPath.Substring(BApplication.Instance.VaultContext.DesignInfo.ProjectLocalPath.Length);
                //folder = $/../../SampleFiles/simple
                uploadDetail.VaultPath =
                    "$" + folder.Substring(0, folder.Length - uploadDetail.FileName.Length - 1);
            }
            else //FileIdentical or UploadFailed
            {
                uploadDetail.VaultPath = fileFullPath;
            }

            // FileInfo is used only to read the extension of the bare name; icon naming follows
            // the same rule as CreateScanDetailRow.
            var tmpFileInfo = new FileInfo(uploadDetail.FileName);
            string smallImageFileName;
            if (0 == tmpFileInfo.Extension.Length)
            {
                smallImageFileName = ".png";
            }
            else
            {
                smallImageFileName = tmpFileInfo.Extension.Substring(1).ToLower() + ".png";
            }

            uploadDetail.FileIcon = "images/" + smallImageFileName;

            int fileImageIndex = ImageMgr.Instance.GetFileImageIndex(uploadDetail.FileName);
            Image image = ImageMgr.Instance.GetIndexImage(fileImageIndex);
            // Unlike CreateScanDetailRow, this saves the icon on every call, overwriting the file
            // for each row with the same extension.
            image.Save(ReportPath + "\\images" + "\\" + smallImageFileName);

            return uploadDetail;
        }

        /// <summary>
        /// Fills the DWF columns for one source file. With publishing disabled, or when the file
        /// has no entry in the dictionary for the current mode, the status message is left unset or
        /// empty, which ReportDwfPublishDetailContent writes as empty columns. In job server mode
        /// no DWF path is known, and a submitted job shows as queued unless it carries an Error.
        /// </summary>
        private DwfPublishDetail GetDwfPublishDetail(
            bool dwfPublishEnabled,
            bool usingJobServer,
            string srcFileFullPath, 
            IDictionary<string, DWFGeneratorResult> srcFileToDwfPublishResult,
            IDictionary<string, JobSubmitResult> srcFileToDwfCreatingJob)
        {
            DwfPublishDetail dwfPublishDetail = new DwfPublishDetail();
            if (dwfPublishEnabled)
            {
                if (usingJobServer)
                {
                    dwfPublishDetail.DwfFilePath = string.Empty;

                    JobSubmitResult jobResult;
                    if (srcFileToDwfCreatingJob.TryGetValue(srcFileFullPath, out jobResult))
                    {
                        if (null != jobResult.Error)
                        {
                            dwfPublishDetail.DwfPublishStatusIcon = "images/failed.png";
                            dwfPublishDetail.DwfPublishStatusMessage = GeneralUtils.ResourceUtil.GetString("IDS_REPORT_DWF_JOB_FAILED");
                        }
                        else
                        {
                            dwfPublishDetail.DwfPublishStatusIcon = "images/successful.png";
                            dwfPublishDetail.DwfPublishStatusMessage = GeneralUtils.ResourceUtil.GetString("IDS_REPORT_DWF_JOB_QUEUED");
                        }
                    }
                    else
                    {
                        dwfPublishDetail.DwfPublishStatusMessage = string.Empty;
                    }
                }
                else
                {
                    DWFGeneratorResult result;
                    if (srcFileToDwfPublishResult.TryGetValue(srcFileFullPath, out result))
                    {
                        // The first of the generator's output names is taken as the DWF path; a
                        // null or empty Names list leaves the path null and skips the icon.
                        dwfPublishDetail.DwfFilePath = result.Names?.FirstOrDefault();
                        if (!string.IsNullOrEmpty(dwfPublishDetail.DwfFilePath))
                        {
                            FileInfo tmpFileInfo = new FileInfo(dwfPublishDetail.DwfFilePath);
                            // Uses the same extension rule as the source file icons, so a.DWF
                            // gives dwf.png; the image is saved into the report's images folder on
                            // every call.
                            string smallImageFileName = tmpFileInfo.Extension.Substring(1).ToLower() + ".png";
                            dwfPublishDetail.DwfFileIcon = "images/" + smallImageFileName;
                            int fileImageIndex = ImageMgr.Instance.GetFileImageIndex(dwfPublishDetail.DwfFilePath);
                            Image image = ImageMgr.Instance.GetIndexImage(fileImageIndex);
                            image.Save(ReportPath + "\\images" + "\\" + smallImageFileName);
                        }

                        if (result.Status == DWFGeneratorStatusEnum.Success)
                        {
                            dwfPublishDetail.DwfPublishStatusIcon = "images/successful.png";
                        }
                        else
                        {
                            dwfPublishDetail.DwfPublishStatusIcon = "images/failed.png";
                        }
                        // The message text comes from the status itself, while the icon only
                        // distinguishes Success from every other status.
                        dwfPublishDetail.DwfPublishStatusMessage = UploadRequest.DWFCreatingResultToString(result.Status);
                    }
                }
            }
            else
            {
                dwfPublishDetail.DwfFilePath = string.Empty;
            }

            return dwfPublishDetail;
        }

        /// <summary>
        /// Writes all seven columns for every row; StatusIcon2 and StatusMessage2 are written even
        /// when only the first slot was filled.
        /// </summary>
        private void ReportScanDetailContent(ScanDetailRow row)
        {
            m_xmlWriter.WriteStartElement("ReportDetailContent");

            //FileIcon, FileName, FileLocation, StatusIcon1, StatusMessage1, StatusIcon2, StatusMessage2
            m_xmlWriter.WriteElementString("FileIcon", row.FileIcon);
            m_xmlWriter.WriteElementString("FileName", row.FileName);
            m_xmlWriter.WriteElementString("FileLocation", row.Location);

            m_xmlWriter.WriteElementString("StatusIcon1", row.StatusIcon1);
            m_xmlWriter.WriteElementString("StatusMessage1", row.StatusMessage1);

            m_xmlWriter.WriteElementString("StatusIcon2", row.StatusIcon2);
            m_xmlWriter.WriteElementString("StatusMessage2", row.StatusMessage2);

            m_xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes the upload columns inside the ReportDetailContent element opened by
        /// ReportUploadDetail. Indentation is written lower-cased, so a value printed as True
        /// becomes true.
        /// </summary>
        private void ReportUploadDetailContent(UploadDetail row)
        {
           m_xmlWriter.WriteElementString("Indentation", row.Indentation.ToString().ToLower());
           m_xmlWriter.WriteElementString("FileIcon", row.FileIcon);
           m_xmlWriter.WriteElementString("FileName", row.FileName);
           m_xmlWriter.WriteElementString("VaultPath", row.VaultPath);
           m_xmlWriter.WriteElementString("UploadStatusIcon", row.UploadStatusIcon);
           m_xmlWriter.WriteElementString("UploadStatusMessage", row.UploadStatusMessage);
        }

        /// <summary>
        /// A non-empty status message decides whether the four DWF columns are written. Otherwise
        /// only empty DwfFilePath and DwfPublishStatusMessage elements are written.
        /// </summary>
        private void ReportDwfPublishDetailContent(DwfPublishDetail detail)
        {
            if (!string.IsNullOrEmpty(detail.DwfPublishStatusMessage))
            {
                m_xmlWriter.WriteElementString("DwfFileIcon", detail.DwfFileIcon);
                m_xmlWriter.WriteElementString("DwfFilePath", detail.DwfFilePath);
                m_xmlWriter.WriteElementString("DwfPublishStatusIcon", detail.DwfPublishStatusIcon);
                m_xmlWriter.WriteElementString("DwfPublishStatusMessage", detail.DwfPublishStatusMessage);
            }
            else
            {
                m_xmlWriter.WriteElementString("DwfFilePath", string.Empty);
                m_xmlWriter.WriteElementString("DwfPublishStatusMessage", string.Empty);
            }
        }
        #endregion

        #region Report to Excel or CSV starts
        /// <summary>
        /// Tests that a folder can be written to by creating and deleting a numbered temporary text
        /// file. A path that starts with two backslashes is probed by listing its subfolders and is
        /// never offered for creation. A missing local folder is created only after the user
        /// answers Yes. Failures show a dialog and return false, and answering No returns false
        /// without one.
        /// </summary>
        public static bool ValidateTempFolder(string folderPath)
        {
            // try to create text temp file in this directory for testing its access rights
            StreamWriter sw;
            string strTempFileName;

            // Listing subfolders throws when the network path cannot be reached or read, which
            // turns into the error dialog below.
            if (folderPath.StartsWith(@"\\"))
            {
                try
                {
                    DirectoryInfo tempDir = new DirectoryInfo(folderPath);
                    tempDir.GetDirectories();
                }
                catch (System.Exception slowFolder)
                {
                    BApplication.Instance.LogFile.Log(slowFolder);
                    MessageBox.Show(WizardController.Instance.MainForm,
                                    slowFolder.Message,
                                    GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION"), MessageBoxButtons.OK,
                                    MessageBoxIcon.Hand);
                    return false;
                }
            }
            else if (!Directory.Exists(folderPath))
            {
                DialogResult dlgRes =
                    MessageBox.Show(WizardController.Instance.MainForm,
                                    GeneralUtils.ResourceUtil.GetString("IDS_SELECT_CREATEFILE_INFORM"),
                                    GeneralUtils.ResourceUtil.GetString("IDS_WARNINGDIALOG_CAPTION"),
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (DialogResult.Yes == dlgRes)
                {
                    try
                    {
                        Directory.CreateDirectory(folderPath);
                    }
                    catch (System.Exception dirGoodExcep)
                    {
                        BApplication.Instance.LogFile.Log("Create directory path: " + folderPath, dirGoodExcep);
                        MessageBox.Show(WizardController.Instance.MainForm,
                                        GeneralUtils.ResourceUtil.GetString("IDS_CREATE_TEMPFOLDERFAILED_TEXT"),
                                        GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION"), MessageBoxButtons.OK,
                                        MessageBoxIcon.Hand);
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            // Picks the first unused numbered name: with 1.txt and 2.txt present, the test uses
            // 3.txt. A trailing backslash on folderPath is not doubled.
            int i = 1;
            do
            {
                if (folderPath.EndsWith(@"\"))
                    strTempFileName = folderPath + i.ToString() + ".txt";
                else
                    strTempFileName = folderPath + @"\" + i.ToString() + ".txt";
                i++;
            } while (File.Exists(strTempFileName));
            try
            {
                // Creating the file is the write test. A path that is too long is reported with
                // the exception's own message, and any other exception is reported as a read-only
                // folder.
                sw = File.CreateText(strTempFileName);
            }
            catch (PathTooLongException ex)
            {
                MessageBox.Show(WizardController.Instance.MainForm,
                                ex.Message,
                                GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION"), MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
                return false;
            }
            catch (System.Exception fileGoodExcep)
            {
                BApplication.Instance.LogFile.Log("Create temp text file to test if can write in this directory", fileGoodExcep);
                string strInfo = GeneralUtils.ResourceUtil.GetString("IDS_TEMPFOLDER_READONLY");
                MessageBox.Show(WizardController.Instance.MainForm,
                                strInfo,
                                GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION"), MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
                return false;
            }
            // The test file is removed after it is created, so the folder's contents are
            // unchanged.
            if (File.Exists(strTempFileName))
            {
                sw.Close();
                File.Delete(strTempFileName);
            }

            return true;
        }

        /// <summary>
        /// Walks the dependency tree below sourceFile depth first. parentFileListBranch holds the
        /// ancestors on the current path, and each child gets its own copy, so siblings do not
        /// share entries. A child already on its own path is not entered again, which stops cycles.
        /// Only children whose own dependency map is empty are candidates, and they are exported
        /// only when their scan status is not a successful scan.
        /// </summary>
        private void IteratorChildDependencies(SourceFile sourceFile, ICollection<SourceFile> parentFileListBranch)
        {
            var dependencyData = BApplication.Instance.DataCenter.GetDependencyData(sourceFile);
            // Files without dependency data, dependencies or children return before being added to
            // the branch.
            if (dependencyData == null) return;
            Dependencies dependencies = dependencyData.Dependencies;
            if (dependencies == null) return;
            List<ChildDependency> children;
            dependencies.ParentFileToChildDependencies.TryGetValue(sourceFile, out children);
            if (null == children) return;
            int childrenCount = children.Count;
            if (0 == childrenCount) return;

            // Added only after children are confirmed, so the branch lists just the files whose
            // children are being walked.
            parentFileListBranch.Add(sourceFile);

            for (int i = 0; i < childrenCount; i++)
            {
                // The cap is checked before each child, so a large walk stops partway once
                // m_rowPosition passes MaxRows.
                if (ReportUtil.MaxRows < m_rowPosition)
                {
                    return;
                }

                ChildDependency child = children[i];
                CADDependencyData childDataInfo = BApplication.Instance.DataCenter.GetDependencyData(child.DependentFile);
                // Children without dependency data are skipped entirely: they are neither exported
                // nor walked.
                if (childDataInfo == null || childDataInfo.Dependencies == null)
                {
                    continue;
                }

                //Create a new parent branch list for each child branch
                var newParentFileBranchList = new List<SourceFile>();
                newParentFileBranchList.AddRange(parentFileListBranch);


                //Only export childdependency which has no more descendants
                if (0 == childDataInfo.Dependencies.ParentFileToChildDependencies.Count)
                {
                    // A successful scan is the only status that keeps a leaf out of the export.
                    if(CADDependencyData.ScanStatusType.enumSucessfullyScanned != childDataInfo.ScanStatus)
                    {
                        string errorString = child.DependentFile.GetScanStatusString();
                        if (m_exportToExcel)
                        {
                            ExportTheProblemToExcel(errorString, child);
                        }
                        else
                        {
                            ExportTheProblemToCSV(errorString, child);
                        }
                    }
                }
                else if (!newParentFileBranchList.Contains(child.DependentFile))
                {
                    IteratorChildDependencies(child.DependentFile, newParentFileBranchList);
                }
            }
        }

        /// <summary>
        /// Writes one row into columns B to D at m_rowPosition: the dependent file's name, the
        /// folder that GetFolderPath derives from its last saved path, and the error text. It then
        /// advances the row and records the path so the same dependency is not written again for
        /// this parent.
        /// </summary>
        private void ExportTheProblemToExcel(string errorString, ChildDependency childDependency)
        {
            //Prevent the duplicate data.
            if (!m_exportFileTable.Contains(childDependency.LastSavedFullPath))
            {
                string startPosition = "B" + m_rowPosition.ToString();
                string endPosition = "D" + m_rowPosition.ToString();

                m_excelWorkSheet.get_Range(startPosition, endPosition).Value2 = new string[]
				    {
					    childDependency.DependentFile.Name,
					    GetFolderPath(childDependency.LastSavedFullPath),
					    errorString
				    };

                m_rowPosition++;

                m_exportFileTable.Add(childDependency.LastSavedFullPath);
            }
        }

        /// <summary>
        /// Exports the problem tree on the current wizard page to a CSV file in ReportPath. It
        /// returns false without writing when that page is not a DataScanReportFixControl or its
        /// tree is empty, when the folder check fails, or when the file name reaches 260
        /// characters. Each exported top-level node becomes a numbered line, followed by unnumbered
        /// lines for the failed leaf dependencies found by IteratorChildDependencies.
        /// </summary>
        public bool ExportScanReportToCSVFile(bool exportAllFiles, out string reportPath)
        {
            // Switches IteratorChildDependencies to the CSV writer for this export and any later
            // one on this instance.
            m_exportToExcel = false;
            reportPath = string.Empty;

            var scanReportControl = WizardController.Instance.CurrentControl as DataScanReportFixControl;
            // The file name is chosen and validated only when the problem tree has nodes.
            // Otherwise nothing is exported.
            if(scanReportControl != null && scanReportControl.ProblemTreeList.Nodes.Count != 0)
            {
                if (!ValidateTempFolder(this.ReportPath))
                {
                    return false;
                }

                if (this.ReportPath.EndsWith(@"\"))
                {
                    m_reportFileFullName = ReportPath + "Autoloader_DataSources_" + DateTime.Now.ToString(GeneralUtils.ResourceUtil.GetString("IDS_FORMAT_DATETIME")) + ".csv";
                }
                else
                {
                    m_reportFileFullName = ReportPath + "\\Autoloader_DataSources_" + DateTime.Now.ToString(GeneralUtils.ResourceUtil.GetString("IDS_FORMAT_DATETIME")) + ".csv";
                }

                // reportPath is still empty when this check fails, because it is assigned only
                // after the length check.
                if (m_reportFileFullName.Length >= 260)
                {
                    MessageBox.Show(WizardController.Instance.MainForm, GeneralUtils.ResourceUtil.GetString("IDS_FILE_PATH_TOO_LONG_TEXT"),
                                    GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }

                reportPath = m_reportFileFullName;
            }
            else
            {
                return false;
            }

            // Opened in append mode with Encoding.Default, so an existing file with the same name
            // is added to, not replaced.
            m_streamWriter = new StreamWriter(m_reportFileFullName, true, Encoding.Default);

            string index = scanReportControl.ProblemTreeList.Columns[0].Caption.Trim();
            string path = scanReportControl.ProblemTreeList.Columns[1].Caption.Trim();
            string status = scanReportControl.ProblemTreeList.Columns[2].Caption.Trim();

            // The header starts with an empty field, so the captions of tree columns 0 to 2 head
            // columns two to four. The first column holds the running number for parent lines and
            // is empty for dependency lines.
            string strLine = "," + index + "," + path + "," + status;
            m_streamWriter.WriteLine(strLine);

            int fileIndex = 1;

            for (int i = 0; i < scanReportControl.ProblemTreeList.Nodes.Count; i++)
            {
                var parentNode = scanReportControl.ProblemTreeList.Nodes[i];
                if (parentNode.Tag != null)
                {
                    // A node is written when exportAllFiles is set or its status text differs from
                    // the localized opened-successfully text. Nodes without a Tag are skipped and
                    // do not use up a number.
                    if (exportAllFiles || parentNode.GetValue(2).ToString() != GeneralUtils.ResourceUtil.GetString("IDS_OPENED_SUCCESSFULLY"))
                    {
                        SourceFile parentFile = parentNode.Tag as SourceFile;
                        string nameString = parentNode.GetValue(0).ToString();
                        // Name and location are quoted only when they contain a comma; the status
                        // column is written as it is.
                        if (-1 != nameString.IndexOf(Comma))
                        {
                            nameString = m_quotationMarks + nameString + m_quotationMarks;
                        }
                        string locationString = parentNode.GetValue(1).ToString();
                        if (-1 != locationString.IndexOf(Comma))
                        {
                            locationString = m_quotationMarks + locationString + m_quotationMarks;
                        }

                        m_streamWriter.WriteLine(fileIndex + Comma +
                                           nameString + Comma +
                                           locationString + Comma +
                                           parentNode.GetValue(2));


                        // Each parent starts with an empty branch, and m_exportFileTable is
                        // cleared after its walk, so a dependency shared by two parents is listed
                        // under both but only once under each.
                        List<SourceFile> parentFileListBranch = new List<SourceFile>();
                        IteratorChildDependencies(parentFile, parentFileListBranch);
                        m_exportFileTable.Clear();
                        ++fileIndex;
                    }
                }
            }

            m_streamWriter.Close();

            return true;

        }

        /// <summary>
        /// CSV counterpart of ExportTheProblemToExcel: writes a line with an empty first field,
        /// then the dependency's name, its folder from GetFolderPath and the error text, quoting
        /// name and folder when they contain a comma. Paths already written for the current parent
        /// are skipped.
        /// </summary>
        private void ExportTheProblemToCSV(string errorString, ChildDependency childDependency)
        {
            //Prevent the duplicate data.
            if (!m_exportFileTable.Contains(childDependency.LastSavedFullPath))
            {
                string nameString = childDependency.DependentFile.Name;
                if(-1 != nameString.IndexOf(Comma))
                {
                    nameString = m_quotationMarks + nameString + m_quotationMarks;
                }
                string folder = GetFolderPath(childDependency.LastSavedFullPath);
                if(-1 != folder.IndexOf(Comma))
                {
                    folder = m_quotationMarks + folder + m_quotationMarks;
                }
                m_streamWriter.WriteLine(Comma + 
                                   nameString + Comma +
                                   folder + Comma +
                                   errorString);

                m_exportFileTable.Add(childDependency.LastSavedFullPath);
            }
        }
        #endregion

        /// <summary>
        /// Saves the five shared status icons into path\images, creating the folder first and
        /// writing each icon only if its file is absent, so existing files are kept. Failures are
        /// logged and shown but not rethrown, so the calling report goes on and may refer to icons
        /// that were not saved.
        /// </summary>
        private static void SaveImages(string path)
        {
            try
            {
                string filePath = path + "\\images";
                if (!Directory.Exists(filePath))
                {
                    Directory.CreateDirectory(filePath);
                }

                // Each index selects the ImageMgr image that is saved under the matching file name
                // below.
                const int OpenSuccessfulIndex = 22;
                const int OpenFailedIndex = 23;
                const int RemainingIndex = 24;
                const int WarningIndex = 11;
                const int BlankIndex = 25;

                if(!File.Exists(filePath + "\\successful.png"))
                {
                    ImageMgr.Instance.GetIndexImage(OpenSuccessfulIndex).Save(filePath + "\\successful.png", ImageFormat.Png);    
                }
                if (!File.Exists(filePath + "\\failed.png"))
                {
                    ImageMgr.Instance.GetIndexImage(OpenFailedIndex).Save(filePath + "\\failed.png", ImageFormat.Png);
                }
                if (!File.Exists(filePath + "\\remaining.png"))
                {
                    ImageMgr.Instance.GetIndexImage(RemainingIndex).Save(filePath + "\\remaining.png", ImageFormat.Png);
                }
                if (!File.Exists(filePath + "\\warning.png"))
                {
                    ImageMgr.Instance.GetIndexImage(WarningIndex).Save(filePath + "\\warning.png", ImageFormat.Png);    
                }
                if (!File.Exists(filePath + "\\blank.png"))
                {
                    ImageMgr.Instance.GetIndexImage(BlankIndex).Save(filePath + "\\blank.png", ImageFormat.Png);
                }
                
            }
            catch (System.Exception ex)
            {
                string strDescription = "Image File Saved Full Path:" + path + "\\images";
                BApplication.Instance.LogFile.Log(strDescription, ex);
                MessageBox.Show(ex.Message, GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
