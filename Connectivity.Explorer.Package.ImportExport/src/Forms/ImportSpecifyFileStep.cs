/*
 * Runs one wizard page where the user picks an import format from a list, a BOM layout (level or
 * parent) for the CSV and text formats, and a file path. The page reads and writes DataFileFormat
 * and FileName on the ImportItemsWizard model that it gets from the host ThemedWizardDialog. Load
 * copies the model into the controls and then calls ShowStep. The list, radio and text-box
 * handlers keep the model's format in step with the controls, and they enable Next only when the
 * path, with the selected format's extension added if it is missing, names an existing file.
 * Pressing Next stores the path, has the model check and read the file, picks the following page
 * by format and fills the summary. Pressing Back only saves the path.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using Microsoft.Win32;

using Autodesk.DataManagement.Client.Framework.Forms;

using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Package.ImportExport.Objects;
using Connectivity.Explorer.Package.ImportExport.Util;
using Connectivity.Common;

namespace Connectivity.Explorer.Package.ImportExport.Forms
{
    public partial class ImportSpecifyFileStep : UserControl, ThemedWizardDialog.IPage
    {
        #region Properties
        /// <summary>
        /// Last list index that SelectedIndexChanged fully handled. It starts at -1, so the first
        /// real selection is always processed, and a repeated event for the same index skips the
        /// format update and the path rewrite.
        /// </summary>
        private int m_saveSelectIndexChange = -1;
        /// <summary>
        /// Stays true until Next or Back is pressed. While it is true, the Layout handler does
        /// nothing, so the first layouts of a new page do not touch the wizard buttons.
        /// </summary>
        private bool m_justCreatedPage = true;

        /// <summary>
        /// Host dialog whose buttons and next page this step drives. Only the wizard constructor
        /// sets it.
        /// </summary>
        private ThemedWizardDialog m_wizard;

        /// <summary>
        /// Shared import model. It is null when the wizard's DataModel is not an ImportItemsWizard,
        /// because the 'as' cast gives null.
        /// </summary>
        private ImportItemsWizard m_importDataModel;

        #endregion

        #region Constructor

        /// <summary>
        /// Chains to the parameterless constructor, so the controls exist before the wizard and
        /// model are stored.
        /// </summary>
        public ImportSpecifyFileStep(ThemedWizardDialog wizard)
            : this()
        {
            m_wizard = wizard;
            m_importDataModel = m_wizard.DataModel as ImportItemsWizard;
        }

        public ImportSpecifyFileStep()
        {
            this.InitializeComponent();

            // The title label gets a bold font derived from the system icon-title font. It keeps
            // its designer font when none is available.
            System.Drawing.Font bigFont = SystemFonts.IconTitleFont;
            if (bigFont != null)
            { 
                m_importSpecifyFileTilteLabel.Font = FontUtils.CreateDerivativeFont(
                    bigFont, bigFont.Style | System.Drawing.FontStyle.Bold);
            }
            // Load fires once, when the control is first shown, and that is where the controls are
            // filled from the model.
            Load += new EventHandler(ImportSpecifyFileStep_Load);

            this.Layout += new LayoutEventHandler(ImportSpecifyFileStep_Layout);
        }

        /// <summary>
        /// Layout changed event listener
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ImportSpecifyFileStep_Layout(object sender, LayoutEventArgs e)
        {
            // Once the user has left the page by Next or Back, each later layout restores the Back
            // and Next buttons and re-checks the Next state for the current path.
            if (!m_justCreatedPage)
            {
                m_wizard.BackButtonStyle.Visible = true;
                m_wizard.BackButtonStyle.Enabled = true;
                m_wizard.NextButtonStyle.Text = Resource.Button_Next;
                UpdateStepView();
            }
        }

        /// <summary>
        /// The model is read again here rather than relying on the constructor's copy. If it is
        /// missing, the page stays unfilled and only the performance message is logged.
        /// </summary>
        void ImportSpecifyFileStep_Load(object sender, EventArgs e)
        {            
            try
            {
                //workflow contain the train data model
                m_importDataModel = m_wizard.DataModel as ImportItemsWizard;

                //the model is null, return
                if (m_importDataModel == null)
                    return;

                //levelRadioButton is initial by true
                m_importSpecifyFileLevelRadioButton.Checked = (m_importDataModel.DataFileFormat == DataFileFormat.TDL_PARENT || m_importDataModel.DataFileFormat == DataFileFormat.CSV_PARENT) ? false : true;

                // Maps the stored format to a list index: CSV formats to 0, text (TDL) formats to
                // 1, DWF to 2 and XML to 3. Setting SelectedIndex raises SelectedIndexChanged,
                // which writes DataFileFormat back from the radio state, so the radio must be set
                // first. For example, TDL_PARENT leaves Level unchecked, selects index 1, and the
                // handler stores TDL_PARENT again.
                switch (m_importDataModel.DataFileFormat)
                {
                    case DataFileFormat.CSV_LEVEL:
                    case DataFileFormat.CSV_PARENT:
                        m_importSpecifyFileListBox.SelectedIndex = 0;
                        break;
                    case DataFileFormat.TDL_LEVEL:
                    case DataFileFormat.TDL_PARENT:
                        m_importSpecifyFileListBox.SelectedIndex = 1;
                        break;
                    case DataFileFormat.DWF:
                        m_importSpecifyFileListBox.SelectedIndex = 2;
                        break;
                    case DataFileFormat.XML:
                        m_importSpecifyFileListBox.SelectedIndex = 3;
                        break;
                    // Any other format leaves the list without a selection, and UpdateUI then
                    // selects the first entry.
                    default:
                        break;
                }
                // The two radios share RadioGroupIndex 1, and Parent is set to the opposite of
                // Level.
                m_importSpecifyFileParentRadioButton.Checked = !m_importSpecifyFileLevelRadioButton.Checked;

                // The saved path is restored only after the list selection. At that point the text
                // box is still empty, so SelectedIndexChanged has no path to rewrite. Setting Text
                // raises TextChanged, which validates the file.
                if (!String.IsNullOrEmpty(m_importDataModel.FileName))
                {
                    m_importSpecifyFilePathTextBox.Text = m_importDataModel.FileName;
                }

                ShowStep();
            }
            finally
            {
                // Runs even when the model is missing and the method returns early.
                PerformanceLoggingUtil.LogPerformanceMessage("ImportSpecifyFileStep_Load_Finished");
            }

        }

        #endregion

        #region IPage Method
        
        /// <summary>
        /// UpdateUI must run first, because it disables Next and forces a list selection.
        /// UpdateStepView then re-enables Next if the path is valid. Any exception from these calls
        /// or from the model is shown to the user instead of escaping the Load handler.
        /// </summary>
        private void ShowStep()
        {
            try
            {
                UpdateUI();
                UpdateStepView();
                
                //check if selected file has been parsed.
                m_importDataModel.ProcessTempItems();

                RefreshIndicator();
            }
            catch (Exception exception)
            {
                Library.ShowError(exception);
            }
        }

        /// <summary>
        /// Browse needs a selected format for its file filter. Next needs a non-empty path that
        /// ValidateFile accepts.
        /// </summary>
        private void UpdateStepView()
        {
            if (m_importSpecifyFileListBox.SelectedItem == null)
            {
                m_importSpecifyFileBrowseButton.Enabled = false;
            }
            else
            {
                m_importSpecifyFileBrowseButton.Enabled = true;
            }

            // make sure the path isn't empty and points to a file that exists
            if(m_importSpecifyFilePathTextBox.Text.Length==0 || false==ValidateFile(m_importSpecifyFilePathTextBox.Text))
            {
            	m_wizard.NextButtonStyle.Enabled = false;
            }
			else
			{
				m_wizard.NextButtonStyle.Enabled = true;
			}
        }

        /// <summary>
        /// The result goes back to the wizard through OnNextButtonPressed. The path must be stored
        /// on the model before CheckFileAndRead runs.
        /// </summary>
        private bool ValidateStep()
        {
            bool ret = true;
            try
            {
                //Validate the file type received from the initialize, set next step according to the file type.
                m_importDataModel.FileName = m_importSpecifyFilePathTextBox.Text;

                //file format check and read file header and check for user defined property
                m_importDataModel.CheckFileAndRead();

                // Throws for a format it does not handle, and the catch below reports that error.
                SetPreviousNextSteps();

                //Initialize Summary Module
                InitSummary();
            }
            catch (Exception ge)
            {
                // On any failure the model keeps its temp items, the error is shown, and the
                // method returns false.
                m_importDataModel.m_removeTempItems = false;
                ret = false;
                Library.ShowError(ge);
            }

            return ret;
        }

        /// <summary>
        /// CSV and TDL always go to the mapping page. DWF and XML go to mapping only when the
        /// preview has mappable properties and at least one user-defined property exists, otherwise
        /// to the preview-results page. Both DWF and XML branches set m_removeTempItems to true.
        /// Any other format throws File_Format_Error.
        /// </summary>
        private void SetPreviousNextSteps()
        {
            //Validate the file type received from the initialize, 
            //set next step according to the file type.
            if (m_importDataModel.DataFileFormat == DataFileFormat.CSV_LEVEL
                || m_importDataModel.DataFileFormat == DataFileFormat.CSV_PARENT
                || m_importDataModel.DataFileFormat == DataFileFormat.TDL_LEVEL
                || m_importDataModel.DataFileFormat == DataFileFormat.TDL_PARENT)
            {
                m_wizard.SetNextPage(Resource.ImportSpecifyMappingStep);
            }
            else if (m_importDataModel.DataFileFormat == DataFileFormat.DWF
                || m_importDataModel.DataFileFormat == DataFileFormat.XML)
            {
                // go to the user mapping page when the file has mappable properties
                if (m_importDataModel.PreviewInfo.HasMappableProps &&
                        IsUDPExisting())
                {
                    m_wizard.SetNextPage(Resource.ImportSpecifyMappingStep);

					//remove temp items when file has mappable properties
					m_importDataModel.m_removeTempItems = true;
                }
                else
                {
                    m_wizard.SetNextPage(Resource.ImportPreviewResultsStep);

					//remove temp items since no mappable properties
					m_importDataModel.m_removeTempItems = true;
                }
            }
            else
            {
                throw new GenericERPException(GenericERPExceptionCode.File_Format_Error);
            }
        }

        /// <summary>
        /// True only when PSEnumNames.UserDefinedProperties is non-null and holds at least one
        /// definition.
        /// </summary>
        private bool IsUDPExisting()
        {
            bool b = false;
            IList<Request.Foundation.Currency.PropertyDefinition> propDefs 
                = PSEnumNames.UserDefinedProperties;

            if (null != propDefs && propDefs.Count > 0)
                b = true;

            return b;
        }

        /// <summary>
        /// Summary Indicator function, set the file path and indicator according to the file type.
        /// </summary>
        private void InitSummary()
        {

            // Records the path as typed. The BOM indicator is Item_Numbers for the level formats,
            // Parent_Item for the parent formats and BOMIndicator_Null for DWF or XML.
            m_importDataModel.WizardSummary.FilePath = m_importSpecifyFilePathTextBox.Text;

            if (m_importDataModel.DataFileFormat == DataFileFormat.CSV_LEVEL
                || m_importDataModel.DataFileFormat == DataFileFormat.TDL_LEVEL)
            {
                m_importDataModel.WizardSummary.BOMIndicator = Resource.BOMIndicator_Item_Numbers;
            }
            else if (m_importDataModel.DataFileFormat == DataFileFormat.CSV_PARENT
                || m_importDataModel.DataFileFormat == DataFileFormat.TDL_PARENT)
            {
                m_importDataModel.WizardSummary.BOMIndicator = Resource.BOMIndicator_Parent_Item;
            }
            else
            {
                m_importDataModel.WizardSummary.BOMIndicator = Resource.BOMIndicator_Null;
            }
        }

        #endregion

        #region UI Method
        /// <summary>
        /// Browse the file for import.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_importSpecifyFileBrowseButton_Click(object sender, EventArgs e)
        {

            // The filter follows the list index, from 0 for CSV to 3 for XML. With no selection,
            // the filter is left unset.
            int selectIndex = m_importSpecifyFileListBox.SelectedIndex;
            
            using (OpenFileDialog importSpecifyFileDialog = new OpenFileDialog())
            {
                importSpecifyFileDialog.Title = Resource.ImportSpecifyFile_OPENDIALOG_TITLE;

                //Set the filter of the import file type selected
                switch (selectIndex)
                {
                    case 0:
                        importSpecifyFileDialog.Filter = Resource.ImportExportFile_Filter_CSV;
                        break;
                    case 1:
                        importSpecifyFileDialog.Filter = Resource.ImportExportFile_Filter_TXT;
                        break;
                    case 2:
                        importSpecifyFileDialog.Filter = Resource.ImportExportFile_Filter_DWF;
                        break;
                    case 3:
                        importSpecifyFileDialog.Filter = Resource.ImportExportFile_Filter_Xml;
                        break;
                    default:
                        break;
                }

                // A cancelled dialog leaves the current path unchanged. An accepted path raises
                // TextChanged, and then the view is refreshed.
                if (importSpecifyFileDialog.ShowDialog() == DialogResult.OK)
                {
                    m_importSpecifyFilePathTextBox.Text = importSpecifyFileDialog.FileName;
                    UpdateStepView();
                }
            }
        }

        /// <summary>
        /// Set the Select BOM group box enable according to the file type
        /// </summary>
        private void SelectBOMEnable()
        {
            //If the import file type is CSV_LEVEL or CSV_PARENT or TDL_PARENT or TDL_LEVEL, the Select BOM group box will be enabled
            if (m_importDataModel.DataFileFormat == DataFileFormat.CSV_LEVEL
                || m_importDataModel.DataFileFormat == DataFileFormat.CSV_PARENT
                || m_importDataModel.DataFileFormat == DataFileFormat.TDL_LEVEL
                || m_importDataModel.DataFileFormat == DataFileFormat.TDL_PARENT)
            {
                // The level/parent choice is offered only for the CSV and TDL formats. For DWF and
                // XML the group and both radios are disabled.
                m_importSpecifyFileBOMGroupBox.Enabled = true;
                m_importSpecifyFileLevelRadioButton.Enabled = true;
                m_importSpecifyFileParentRadioButton.Enabled = true;
            }
            else
            {
                m_importSpecifyFileBOMGroupBox.Enabled = false;
                m_importSpecifyFileLevelRadioButton.Enabled = false;
                m_importSpecifyFileParentRadioButton.Enabled = false;
            }
        }
        /// <summary>
        /// Update the UI of the step
        /// </summary>
        private void UpdateUI()
        {
            // Resets the shared wizard buttons for this page. Next starts disabled until
            // UpdateStepView finds a valid file.
            m_wizard.BackButtonStyle.Visible = true;
            m_wizard.BackButtonStyle.Enabled = true;
            m_wizard.NextButtonStyle.Visible = true;
            m_wizard.NextButtonStyle.Enabled = false;
            m_wizard.NextButtonStyle.Text = Resource.Button_Next;
            m_wizard.CancelButtonStyle.Visible = true;
            if (m_importSpecifyFileListBox.SelectedIndex == -1)
            {
                // Selecting the first entry raises SelectedIndexChanged, which sets a CSV format
                // on the model.
                m_importSpecifyFileListBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Splits the current path into its directory and its name, stripping a known extension
        /// from the name. The matching case then appends the new format's extension. For example,
        /// "C:\data\bom.csv" switched to index 1 becomes "C:\data\bom.txt". An unknown extension is
        /// kept, so "bom.dat" switched to index 0 becomes "bom.dat.csv".
        /// </summary>
        private void m_importSpecifyFileListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            FileInfo fi = null;
            string fileName = null;
            string directory = m_importSpecifyFilePathTextBox.Text.Trim();
            string newDirectory = null;
            if (!String.IsNullOrEmpty(directory))
            {
                try
                {
                    // FileInfo throws on a path it cannot parse. When that happens fi stays null,
                    // and no case rewrites the path.
                    fi = new FileInfo(directory);
                    newDirectory = directory.Substring(0, directory.Length - fi.Name.Length);
                    fileName = fi.Name;
                    fileName = GetFileName(fileName);
                }
                catch
                {
                    // A path that cannot be parsed is left as typed.
                    fi = null;
                }
            }
            int index = m_importSpecifyFileListBox.SelectedIndex;

            //Eventhough one file format is selected, the browser button can be still clicked, m_saveSelectIndexChange is using for resolving this bug
            if (m_saveSelectIndexChange != m_importSpecifyFileListBox.SelectedIndex)
            {
                switch (index)
                {
                    case 0:
                        // The level/parent radio picks between the two CSV formats. The next page
                        // is set to mapping for every format here, and SetPreviousNextSteps may
                        // change it when Next is pressed.
                        m_importDataModel.DataFileFormat = m_importSpecifyFileLevelRadioButton.Checked ? DataFileFormat.CSV_LEVEL : DataFileFormat.CSV_PARENT;
                        m_wizard.SetNextPage(Resource.ImportSpecifyMappingStep);
                        if (fi != null)
                        {
                            
                            fileName += ".csv";
                            m_importSpecifyFilePathTextBox.Text = Path.Combine(newDirectory, fileName);
                        }
                        break;

                    case 1:
                        m_importDataModel.DataFileFormat = m_importSpecifyFileLevelRadioButton.Checked ? DataFileFormat.TDL_LEVEL : DataFileFormat.TDL_PARENT;
                        m_wizard.SetNextPage(Resource.ImportSpecifyMappingStep);
                        if (fi != null)
                        {
                            fileName += ".txt";
                            m_importSpecifyFilePathTextBox.Text = Path.Combine(newDirectory, fileName);
                        }
                        break;

                    case 2:
                        m_importDataModel.DataFileFormat = DataFileFormat.DWF;
                        m_wizard.SetNextPage(Resource.ImportSpecifyMappingStep);
                        if (fi != null)
                        {
                            fileName += ".dwf";
                            m_importSpecifyFilePathTextBox.Text = Path.Combine(newDirectory, fileName);
                        }
                        break;

                    case 3:
                        m_importDataModel.DataFileFormat = DataFileFormat.XML;
                        m_wizard.SetNextPage(Resource.ImportSpecifyMappingStep);
                        if (fi != null)
                        {
                            fileName += ".xml";
                            m_importSpecifyFilePathTextBox.Text = Path.Combine(newDirectory, fileName);
                        }
                        break;

                    default:
                        break;
                }
                // Setting Text above already raised TextChanged. This block repeats the Next check
                // and moves focus to Browse, but only when there is a path.
                if (m_importSpecifyFilePathTextBox.Text != String.Empty)
                {
                    if (ValidateFile(m_importSpecifyFilePathTextBox.Text))
                    {
                        m_wizard.NextButtonStyle.Enabled = true;
                    }
                    else
                    {
                        m_wizard.NextButtonStyle.Enabled = false;
                    }
                    m_importSpecifyFileBrowseButton.Focus();
                }
                
                // The BOM group must follow the format just stored, and the view is then refreshed
                // for the new extension.
                SelectBOMEnable();
                
                UpdateStepView();

            }
            // Remembered even when the index did not change, so the next event compares against
            // the latest value.
            m_saveSelectIndexChange = m_importSpecifyFileListBox.SelectedIndex;
        }

        /// <summary>
        /// Unchecking this radio also raises the event, so only the check of the radio is acted on.
        /// Only indices 0 and 1 have a level variant, and the DWF and XML formats are left as they
        /// are.
        /// </summary>
        private void m_importSpecifyFileLevelRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (m_importSpecifyFileLevelRadioButton.Checked)
            {
                if (m_importSpecifyFileListBox.SelectedIndex == 0)
                {
                    m_importDataModel.DataFileFormat = DataFileFormat.CSV_LEVEL;
                }
                else if (m_importSpecifyFileListBox.SelectedIndex == 1)
                {
                    m_importDataModel.DataFileFormat = DataFileFormat.TDL_LEVEL;
                }
                UpdateStepView();
            }
        }

        /// <summary>
        /// Mirror of the Level handler. It maps CSV or TDL to the parent variant when this radio
        /// becomes checked.
        /// </summary>
        private void m_importSpecifyFileParentRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (m_importSpecifyFileParentRadioButton.Checked)
            {
                if (m_importSpecifyFileListBox.SelectedIndex == 0)
                {
                    m_importDataModel.DataFileFormat = DataFileFormat.CSV_PARENT;
                }
                else if (m_importSpecifyFileListBox.SelectedIndex == 1)
                {
                    m_importDataModel.DataFileFormat = DataFileFormat.TDL_PARENT;
                }
                UpdateStepView();
            }
        }

        /// <summary>
        /// Uses the same Next rule as UpdateStepView but leaves the Browse button alone.
        /// </summary>
        private void m_importSpecifyFilePathTextBox_TextChanged(object sender, EventArgs e)
        {
            //check if the file is valid based on the file type selected
			// also check to make sure that the path isn't empty
            if (m_importSpecifyFilePathTextBox.Text.Length > 0 && 
            	ValidateFile(m_importSpecifyFilePathTextBox.Text))
            {               
                m_wizard.NextButtonStyle.Enabled = true;
            }
            else
            {
                m_wizard.NextButtonStyle.Enabled = false;
            }
        }



        #endregion UI Method End

        #region Util Method
        /// <summary>
        /// Strips the extension only when it is one of the four import extensions, compared
        /// case-insensitively. "Parts.CSV" gives "Parts". "Parts.v2" and "Parts", which has no dot
        /// and so an empty extension, are returned unchanged.
        /// </summary>
        private string GetFileName(string fileName)
        {
            List<string> extensionList = new List<string>(new string[] { ".txt", ".csv", ".xml", ".dwf" });
            string extension = String.Empty;
            int point = fileName.LastIndexOf(".");
            //if file includes a '.' char.
            if (point != -1)
            {
                extension = fileName.Substring(point);
            }
            if (!extensionList.Contains(extension.ToLower()))
            {
                return fileName;
            }
            return fileName.Substring(0, fileName.LastIndexOf("."));
        }

        /// <summary>
        /// With no dot, LastIndexOf gives -1, so the extension is the whole lower-cased name. When
        /// the extension does not match the selected format, that format's extension is appended.
        /// This happens only for the existence check; the text box is not changed. With CSV
        /// selected, "C:\in\bom" is checked as "C:\in\bom.csv", and "bom.txt" is checked as
        /// "bom.txt.csv".
        /// </summary>
        private bool ValidateFile(string fileName)
        {

            //if the file path is empty,return false
            if (fileName.Length == 0)
            {
                return false;
            }

            //if the name doesn't have a extension,add file type.
            string fileExtension = fileName.Substring(fileName.LastIndexOf(".") + 1).ToLower();
            int selectIndex = m_importSpecifyFileListBox.SelectedIndex;
            switch (selectIndex)
            {
                case 0:
                    if (fileExtension != "csv")
                    {
                        fileName = fileName + ".csv";
                    }
                    break;
                case 1:
                    if (fileExtension != "txt")
                    {
                        fileName = fileName + ".txt";
                    }
                    break;
                case 2:
                    if (fileExtension != "dwf")
                    {
                        fileName = fileName + ".dwf";
                    }
                    break;
                case 3:
                    if (fileExtension != "xml")
                    {
                        fileName = fileName + ".xml";
                    }
                    break;
                default:
                    break;
            }

            // An invalid path makes FileInfo throw, and that counts as an invalid file. Otherwise
            // the result is whether the file exists.
            try
            {
                FileInfo importFileInfo = new FileInfo(fileName);
                return importFileInfo.Exists;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Sets the default next page to mapping. ValidateStep may replace it when Next is pressed.
        /// </summary>
        private void RefreshIndicator()
        {
            m_wizard.SetNextPage(Resource.ImportSpecifyMappingStep);

        }
        #endregion Util Method End

        #region ThemedWizardDialog.IPage Members

        /// <summary>
        /// Clearing the flag lets later Layout events refresh the buttons when the user returns to
        /// this page. The wizard receives ValidateStep's result.
        /// </summary>
        public bool OnNextButtonPressed(ThemedWizardDialog workFlow)
        {
            //after just create page, and ready to flip to next step.
            m_justCreatedPage = false;
            return ValidateStep();
        }

        /// <summary>
        /// Keeps the typed path on the model without validating it, and always returns true.
        /// </summary>
        public bool OnBackButtonPressed(ThemedWizardDialog workFlow)
        {
            //save the state.
            m_importDataModel.FileName = m_importSpecifyFilePathTextBox.Text;

            //after just create page, and ready to flip to next step.
            m_justCreatedPage = false;
            return true;
        }

        #endregion

    }
}
