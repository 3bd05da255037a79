/*
 * Loads a chosen item data file into a preview for an import wizard, and removes temporary items
 * and uploaded packages left on the server. CheckFileAndRead picks a path from DataFileFormat. For
 * CSV and TDL files, the parsed preview must contain at least one line. For XLS and XML files, the
 * file is parsed and MappingInfo is cleared. Any other format raises a file format error.
 * ParseDataFile first deletes any package from an earlier upload, then streams the file to the
 * server preview call and fills PreviewInfo. ProcessTempItems runs DeleteTempItems in a progress
 * dialog when m_removeTempItems is set.
 */
using System;
using System.Collections.Generic;
using Connectivity.Explorer.Package.ImportExport.Util;
using Connectivity.Explorer.Package.ImportExport.Objects;
using Autodesk.Connectivity.WebServices;
using System.IO;
using Connectivity.Common;

namespace Connectivity.Explorer.Package.ImportExport.Forms
{
    public class ImportItemsWizard
    {
        public string FileName
        {
            get { return this.m_fileName; }
            set { this.m_fileName = value; }
        }
        /// <summary>
        /// Defaults to CSV_LEVEL and chooses the parse path, so callers set it and FileName before
        /// calling CheckFileAndRead.
        /// </summary>
        public DataFileFormat DataFileFormat = DataFileFormat.CSV_LEVEL;

        public PreviewInfo PreviewInfo = null;
        public MappingInfo MappingInfo = null;
        public Summary WizardSummary = null;
        public List<ItemInfo> ItemInfoList = null;
        public BOMItemInfo BOMItemInfo = null;


        private string m_fileName = string.Empty;

        public bool m_removeTempItems = false;
        public ImportItemsWizard()
        {
            PSEnumNames enumNames = new PSEnumNames();
        }

        public void CheckFileAndRead()
        {
            try
            {
                if (DataFileFormat == DataFileFormat.CSV_LEVEL ||
                    DataFileFormat == DataFileFormat.CSV_PARENT ||
                    DataFileFormat == DataFileFormat.TDL_LEVEL ||
                    DataFileFormat == DataFileFormat.TDL_PARENT)
                {
                    ParseDataFile();
                    // With an empty FileName, ParseDataFile reads nothing, so this test sees
                    // whatever PreviewInfo already held. On first use that is null, which raises
                    // the empty-file error.
                    if (PreviewInfo == null ||
                        (PreviewInfo != null && PreviewInfo.LinesCount == 0))
                    {
                        ResolvableException rex = new GenericERPException(GenericERPExceptionCode.File_Format_Error_Empty_File_Or_No_Items);
                        throw rex;
                    }
                }
                else if (DataFileFormat == DataFileFormat.XLS
                              || DataFileFormat == DataFileFormat.XML)
                {
                    ParseDataFile();
                    // Any mapping built for an earlier file is dropped once an XLS or XML file is
                    // parsed.
                    MappingInfo = null;
                }
                else
                {
                    ResolvableException erex = new GenericERPException(GenericERPExceptionCode.File_Format_Error);
                    throw erex;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void ParseDataFile()
        {
            // Runs before the FileName check, so the previous package is deleted even when no new
            // file is read.
            CleanupUploadedPackage();
            if (StringUtils.IsNullOrEmpty(this.m_fileName))
                return;

            FileInfo fInfo = new FileInfo(this.m_fileName);
            using (FileStream fStream = fInfo.OpenRead())
            {
                // FileInfo.Extension includes the leading dot, e.g. ".csv", and the stream stays
                // open only for this call.
                PreviewInfo = Connectivity.Explorer.Package.ImportExport.Server.ERP.GetPreviewInfoFromFile(
                                    fStream,
                                    fInfo.Extension,
                                    this.DataFileFormat);

                if (PreviewInfo != null && PreviewInfo.MappableProperties != null
                    && PreviewInfo.MappableProperties.Length > 0)
                {
                    PreviewInfo.HasMappableProps = true;
                    foreach (StringArray item in PreviewInfo.MappableProperties)
                    {
                        // Each StringArray becomes one appended row; for example, three mappable
                        // property entries add three rows to DataList.
                        PreviewInfo.DataList.Add(new List<string>(item.Items));
                    }
                }

                if (PreviewInfo != null)
                {
                    PreviewInfo.ResetLineNo();
                    // LinesCount is taken after the rows above are appended, and it is the value
                    // CheckFileAndRead tests for zero.
                    PreviewInfo.LinesCount = PreviewInfo.DataList.Count;
                }
            }
        }

        /// <summary>
        /// The flag is cleared in both branches, so later calls do nothing until m_removeTempItems
        /// is set again.
        /// </summary>
        public void ProcessTempItems()
        {
            if (m_removeTempItems == true)
            {
                ImportExportItemsData data = new ImportExportItemsData();
                data.Exception = null;

                using (CommonProgressDlg progress = new CommonProgressDlg(
                    Resource.ProgressBarTitle,
                    Resource.ProgressBar_SetMessage_DELETING,
                    true))
                {
                    // The dialog cannot be cancelled, so the update call in DeleteTempItems is not
                    // interrupted from the dialog.
                    progress.AllowCancel = false;
                    data.ProgressBarReporter = progress;
                    progress.DoWork += new System.ComponentModel.DoWorkEventHandler(DeleteTempItems);
                    progress.Argument = data;
                    progress.ShowDialog();
                }
            }
            m_removeTempItems = false;
        }

        /// <summary>
        /// Runs as the dialog's DoWork handler. If the argument is not ImportExportItemsData or has
        /// no progress reporter, the work is marked cancelled and nothing is sent.
        /// </summary>
        private void DeleteTempItems(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            ImportExportItemsData data = e.Argument as ImportExportItemsData;
            if ((data == null) || (data.ProgressBarReporter == null))
            {
                e.Cancel = true;
                return;
            }

            if (this.ItemInfoList != null && this.ItemInfoList.Count > 0)
            {
                foreach (ItemInfo iInfo in this.ItemInfoList)
                {
                    // Each item gets a fresh ResolutionInfo set to Ignore before the list is sent
                    // back through UpdateItems.
                    iInfo.Resolution = new ResolutionInfo();
                    iInfo.Resolution.ResolutionMethod = ResolutionMethod.Ignore;
                }
                try
                {
                    Connectivity.Explorer.Package.ImportExport.Server.ERP.UpdateItems(this.ItemInfoList);
                    // The list is cleared only after UpdateItems returns. If the call throws, the
                    // exception is caught and the items stay in the list.
                    this.ItemInfoList.Clear();
                }
                catch (Exception)
                {

                }
            }
        }


        public void CleanupUploadedPackage()
        {
            try
            {
                if (this.PreviewInfo != null && this.PreviewInfo.PackageName != null)
                {
                    Connectivity.Explorer.Package.ImportExport.Server.ERP.DeletePackage(this.PreviewInfo.PackageName);
                    // PackageName is nulled only after DeletePackage succeeds, so a failed delete
                    // leaves the name set for the next call.
                    this.PreviewInfo.PackageName = null;
                }
            }
            catch (Exception)
            { }
        }

    }
}
