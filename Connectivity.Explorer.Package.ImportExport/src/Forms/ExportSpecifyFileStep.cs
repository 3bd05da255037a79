/*
 * A wizard page where the user picks the export file format (CSV, TXT, DWF or XML), a BOM layout
 * (level numbers or parent item) for the two text formats, and a target path. It turns those
 * choices into the data model's ExportFileFormat, ExportFileFullName and summary fields. The list
 * box handler rewrites the path's extension and sets the wizard's Next caption and next page. When
 * Next is pressed, ValidateStep runs FileNameCheck and, for DWF or XML without UDPs, runs the
 * export right away behind a progress dialog. m_fileFormat, the two BOM flags and
 * m_bGiveRepMessage carry state between the event handlers and the check done on Next.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Package.ImportExport.Forms;
using Connectivity.Explorer.Package.ImportExport.Server;
using Connectivity.Explorer.Package.ImportExport.Util;
using Connectivity.Explorer.Package.ImportExport;
using Connectivity.Explorer.Package.ImportExport.Objects;
using DevExpress.XtraEditors;
using Autodesk.DataManagement.Client.Framework.Library;

namespace Connectivity.Explorer.Package.ImportExport.Forms
{
    /// <summary>
    /// Implements the wizard page contract, so the dialog drives it only through the Next and Back
    /// callbacks at the end of the class.
    /// </summary>
    public class ExportSpecifyFileStep : System.Windows.Forms.UserControl, ThemedWizardDialog.IPage
    {

        /// <summary>
        /// Chains to the parameterless constructor first, so controls exist and handlers are wired
        /// before the wizard and data model are stored.
        /// </summary>
        public ExportSpecifyFileStep(ThemedWizardDialog wizard)
            : this()
        {

            m_wizard = wizard;
            m_exportDataModel = m_wizard.DataModel as ExportItemsWizard;
        }

        /// <summary>
        /// The wizard's DataModel cast to the export model; it stays null if the model is some
        /// other type, and Load then stops early.
        /// </summary>
        private ExportItemsWizard m_exportDataModel = null;
        private ThemedWizardDialog m_wizard;
        /// <summary>
        /// Mirrors the parent-item radio; FileNameCheck tests it before m_bNumberLevel, so parent
        /// layout wins if both were ever true.
        /// </summary>
        private bool m_bParentLevel = false;
        /// <summary>
        /// Mirrors the level-number radio and starts true, so a CSV or TXT export falls back to
        /// level numbering until the parent radio is checked.
        /// </summary>
        private bool m_bNumberLevel = true;
        /// <summary>
        /// Format chosen on this page but not yet committed; FileNameCheck copies it, possibly
        /// adjusted by the BOM flags, into the data model.
        /// </summary>
        DataFileFormat m_fileFormat = DataFileFormat.CSV_LEVEL;
        /// <summary>
        /// Stays true until the user leaves the page with Next or Back, which keeps Layout events
        /// from re-running ShowStep on first display.
        /// </summary>
        private bool m_pageJustCreated = true;

        public ExportSpecifyFileStep()
        {
            InitializeComponent();

            this.Load += ExportSpecifyFileStep_Load;
            this.Layout += ExportSpecifyFileStep_Layout;
        }

        /// <summary>
        /// Load fires only once, so when the user comes back to this page the Layout event is what
        /// resyncs the wizard buttons and the format.
        /// </summary>
        private void ExportSpecifyFileStep_Layout(object sender, LayoutEventArgs e)
        {
            if (!m_pageJustCreated)
            {
                this.ShowStep();
            }
        }

        private void ExportSpecifyFileStep_Load(object sender, EventArgs e)
        {
            try
            {
                // Read again here because the model may be assigned after construction.
                this.m_exportDataModel = m_wizard.DataModel as ExportItemsWizard;

                if (m_exportDataModel == null) return;
                System.Drawing.Font btnFont = Connectivity.Common.SystemFonts.IconTitleFont;

                if (btnFont != null)
                {
                    // Bolds the title with a font derived from the system icon title font, keeping
                    // its other style bits; the designer font stays if none is available.
                    this.m_exportSpecifyFileTitleLabel.Font = Connectivity.Common.FontUtils.CreateDerivativeFont(btnFont,
                                                                                                                 btnFont.Style |
                                                                                                                 FontStyle.Bold);
                }
                
                ShowStep();
            }
            finally
            {
                // Logged in finally, so the message is written even when the model is missing and
                // the method returns early.
                PerformanceLoggingUtil.LogPerformanceMessage("ExportSpecifyFileStep_Load_Finished");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.LabelControl m_exportSpecifyFileTypeLabel;
        private DevExpress.XtraEditors.LabelControl m_exportSpecifyFileFileSeleFileLabel;
        private DevExpress.XtraEditors.LabelControl m_exportSpecifyFileNextLabel;
        private DevExpress.XtraEditors.LabelControl m_exportSpecifyFileTitleLabel;
        private DevExpress.XtraEditors.LabelControl m_exportSpecifyFileDesLabel;
        private DevExpress.XtraEditors.ListBoxControl m_exportSpecifyFileListBox;
        private DevExpress.XtraEditors.GroupControl m_exportSpecifyFileBOMGroupBox;
        private DevExpress.XtraEditors.SimpleButton m_exportSpecifyFileBrowseButton;
        private DevExpress.XtraEditors.CheckEdit m_exportSpecifyFileLevelRadioButton;
        private DevExpress.XtraEditors.CheckEdit m_exportSpecifyFileParentRadioButton;
        private DevExpress.XtraEditors.TextEdit m_exportSpecifyFileFilePathTextBox;

        /// <summary>
        /// Designer-generated layout; the list box items are in index order 0 to 3, matching the
        /// format switches and the Browse filters, and both radios share RadioGroupIndex 1 so only
        /// one is checked at a time.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportSpecifyFileStep));
            this.m_exportSpecifyFileTypeLabel = new DevExpress.XtraEditors.LabelControl();
            this.m_exportSpecifyFileFileSeleFileLabel = new DevExpress.XtraEditors.LabelControl();
            this.m_exportSpecifyFileNextLabel = new DevExpress.XtraEditors.LabelControl();
            this.m_exportSpecifyFileListBox = new DevExpress.XtraEditors.ListBoxControl();
            this.m_exportSpecifyFileBOMGroupBox = new DevExpress.XtraEditors.GroupControl();
            this.m_exportSpecifyFileLevelRadioButton = new DevExpress.XtraEditors.CheckEdit();
            this.m_exportSpecifyFileParentRadioButton = new DevExpress.XtraEditors.CheckEdit();
            this.m_exportSpecifyFileBrowseButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_exportSpecifyFileTitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.m_exportSpecifyFileDesLabel = new DevExpress.XtraEditors.LabelControl();
            this.m_exportSpecifyFileFilePathTextBox = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.m_exportSpecifyFileListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_exportSpecifyFileBOMGroupBox)).BeginInit();
            this.m_exportSpecifyFileBOMGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_exportSpecifyFileLevelRadioButton.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_exportSpecifyFileParentRadioButton.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_exportSpecifyFileFilePathTextBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_exportSpecifyFileTypeLabel
            // 
            resources.ApplyResources(this.m_exportSpecifyFileTypeLabel, "m_exportSpecifyFileTypeLabel");
            this.m_exportSpecifyFileTypeLabel.Name = "m_exportSpecifyFileTypeLabel";
            // 
            // m_exportSpecifyFileFileSeleFileLabel
            // 
            resources.ApplyResources(this.m_exportSpecifyFileFileSeleFileLabel, "m_exportSpecifyFileFileSeleFileLabel");
            this.m_exportSpecifyFileFileSeleFileLabel.Name = "m_exportSpecifyFileFileSeleFileLabel";
            // 
            // m_exportSpecifyFileNextLabel
            // 
            resources.ApplyResources(this.m_exportSpecifyFileNextLabel, "m_exportSpecifyFileNextLabel");
            this.m_exportSpecifyFileNextLabel.Name = "m_exportSpecifyFileNextLabel";
            // 
            // m_exportSpecifyFileListBox
            // 
            resources.ApplyResources(this.m_exportSpecifyFileListBox, "m_exportSpecifyFileListBox");
            this.m_exportSpecifyFileListBox.Items.AddRange(new object[] {
            resources.GetString("m_exportSpecifyFileListBox.Items"),
            resources.GetString("m_exportSpecifyFileListBox.Items1"),
            resources.GetString("m_exportSpecifyFileListBox.Items2"),
            resources.GetString("m_exportSpecifyFileListBox.Items3")});
            this.m_exportSpecifyFileListBox.Name = "m_exportSpecifyFileListBox";
            this.m_exportSpecifyFileListBox.SelectedIndexChanged += new System.EventHandler(this.m_exportSpecifyFileListBox_SelectedIndexChanged);
            // 
            // m_exportSpecifyFileBOMGroupBox
            // 
            resources.ApplyResources(this.m_exportSpecifyFileBOMGroupBox, "m_exportSpecifyFileBOMGroupBox");
            this.m_exportSpecifyFileBOMGroupBox.Controls.Add(this.m_exportSpecifyFileLevelRadioButton);
            this.m_exportSpecifyFileBOMGroupBox.Controls.Add(this.m_exportSpecifyFileParentRadioButton);
            this.m_exportSpecifyFileBOMGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Card;
            this.m_exportSpecifyFileBOMGroupBox.Name = "m_exportSpecifyFileBOMGroupBox";
            // 
            // m_exportSpecifyFileLevelRadioButton
            // 
            resources.ApplyResources(this.m_exportSpecifyFileLevelRadioButton, "m_exportSpecifyFileLevelRadioButton");
            this.m_exportSpecifyFileLevelRadioButton.Name = "m_exportSpecifyFileLevelRadioButton";
            this.m_exportSpecifyFileLevelRadioButton.Properties.AutoWidth = true;
            this.m_exportSpecifyFileLevelRadioButton.Properties.Caption = resources.GetString("m_exportSpecifyFileLevelRadioButton.Properties.Caption");
            this.m_exportSpecifyFileLevelRadioButton.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgRadioButton1;
            this.m_exportSpecifyFileLevelRadioButton.Properties.RadioGroupIndex = 1;
            this.m_exportSpecifyFileLevelRadioButton.CheckedChanged += new System.EventHandler(this.m_exportSpecifyFileLevelRadioButton_CheckedChanged);
            // 
            // m_exportSpecifyFileParentRadioButton
            // 
            resources.ApplyResources(this.m_exportSpecifyFileParentRadioButton, "m_exportSpecifyFileParentRadioButton");
            this.m_exportSpecifyFileParentRadioButton.Name = "m_exportSpecifyFileParentRadioButton";
            this.m_exportSpecifyFileParentRadioButton.Properties.AutoWidth = true;
            this.m_exportSpecifyFileParentRadioButton.Properties.Caption = resources.GetString("m_exportSpecifyFileParentRadioButton.Properties.Caption");
            this.m_exportSpecifyFileParentRadioButton.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgRadioButton1;
            this.m_exportSpecifyFileParentRadioButton.Properties.RadioGroupIndex = 1;
            this.m_exportSpecifyFileParentRadioButton.TabStop = false;
            this.m_exportSpecifyFileParentRadioButton.CheckedChanged += new System.EventHandler(this.m_exportSpecifyFileParentRadioButton_CheckedChanged);
            // 
            // m_exportSpecifyFileBrowseButton
            // 
            resources.ApplyResources(this.m_exportSpecifyFileBrowseButton, "m_exportSpecifyFileBrowseButton");
            this.m_exportSpecifyFileBrowseButton.Name = "m_exportSpecifyFileBrowseButton";
            this.m_exportSpecifyFileBrowseButton.Click += new System.EventHandler(this.m_exportSpecifyFileBrowseButton_Click);
            // 
            // m_exportSpecifyFileTitleLabel
            // 
            resources.ApplyResources(this.m_exportSpecifyFileTitleLabel, "m_exportSpecifyFileTitleLabel");
            this.m_exportSpecifyFileTitleLabel.Name = "m_exportSpecifyFileTitleLabel";
            // 
            // m_exportSpecifyFileDesLabel
            // 
            resources.ApplyResources(this.m_exportSpecifyFileDesLabel, "m_exportSpecifyFileDesLabel");
            this.m_exportSpecifyFileDesLabel.Name = "m_exportSpecifyFileDesLabel";
            // 
            // m_exportSpecifyFileFilePathTextBox
            // 
            resources.ApplyResources(this.m_exportSpecifyFileFilePathTextBox, "m_exportSpecifyFileFilePathTextBox");
            this.m_exportSpecifyFileFilePathTextBox.Name = "m_exportSpecifyFileFilePathTextBox";
            this.m_exportSpecifyFileFilePathTextBox.Properties.NullValuePrompt = resources.GetString("m_exportSpecifyFileFilePathTextBox.Properties.NullValuePrompt");
            this.m_exportSpecifyFileFilePathTextBox.TextChanged += new System.EventHandler(this.m_exportSpecifyFileFilePathTextBox_TextChanged);
            this.m_exportSpecifyFileFilePathTextBox.Validated += new System.EventHandler(this.m_exportSpecifyFileFilePathTextBox_Validated);
            // 
            // ExportSpecifyFileStep
            // 
            this.Controls.Add(this.m_exportSpecifyFileFilePathTextBox);
            this.Controls.Add(this.m_exportSpecifyFileDesLabel);
            this.Controls.Add(this.m_exportSpecifyFileTitleLabel);
            this.Controls.Add(this.m_exportSpecifyFileBrowseButton);
            this.Controls.Add(this.m_exportSpecifyFileBOMGroupBox);
            this.Controls.Add(this.m_exportSpecifyFileListBox);
            this.Controls.Add(this.m_exportSpecifyFileNextLabel);
            this.Controls.Add(this.m_exportSpecifyFileFileSeleFileLabel);
            this.Controls.Add(this.m_exportSpecifyFileTypeLabel);
            resources.ApplyResources(this, "$this");
            this.Name = "ExportSpecifyFileStep";
            ((System.ComponentModel.ISupportInitialize)(this.m_exportSpecifyFileListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_exportSpecifyFileBOMGroupBox)).EndInit();
            this.m_exportSpecifyFileBOMGroupBox.ResumeLayout(false);
            this.m_exportSpecifyFileBOMGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_exportSpecifyFileLevelRadioButton.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_exportSpecifyFileParentRadioButton.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_exportSpecifyFileFilePathTextBox.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Resets the shared wizard buttons for this page and makes sure a format is selected;
        /// ShowStep calls it just before UpdateStepView.
        /// </summary>
        private void UpdateUI()
        {
            m_wizard.BackButtonStyle.Visible = true;
            m_wizard.BackButtonStyle.Enabled = true;
            m_wizard.NextButtonStyle.Visible = true;
            m_wizard.CancelButtonStyle.Visible = true;

            // With nothing selected, index 0 is chosen, so CSV is the default format.
            if ((this.m_exportSpecifyFileListBox.SelectedIndex == -1))
            {
                this.m_exportSpecifyFileListBox.SelectedIndex = 0;
            }
            else if (((this.m_exportSpecifyFileListBox.SelectedIndex == 2)) ||
                     ((this.m_exportSpecifyFileListBox.SelectedIndex == 3)))
            {
                // UpdateStepView runs right after this in ShowStep and sets the Next caption again
                // for indexes 2 and 3, so this Finish caption does not last.
                m_wizard.NextButtonStyle.Text = Resource.Button_Finish;
                m_wizard.SetNextPage(Resource.ExportSpecifyAttributsStep);
            }
            else
            {
                m_wizard.SetNextPage(Resource.ExportSpecifyAttributsStep);
            }
        }

        /// <summary>
        /// Opens a save dialog filtered to the selected format and puts the chosen path in the text
        /// box.
        /// </summary>
        private void m_exportSpecifyFileBrowseButton_Click(object sender, System.EventArgs e)
        {
            int nSelectItem = this.m_exportSpecifyFileListBox.SelectedIndex;

            using (SaveFileDialog saveDialog = new SaveFileDialog())
            {
                saveDialog.Title = Resource.ImportSpecifyFile_OPENDIALOG_TITLE;

                // With no selection (index -1) no case matches and the dialog keeps its default
                // filter.
                switch (nSelectItem)
                {
                    case 0:
                        saveDialog.Filter = Resource.ImportExportFile_Filter_CSV;
                        break;
                    case 1:
                        saveDialog.Filter = Resource.ImportExportFile_Filter_TXT;
                        break;
                    case 2:
                        saveDialog.Filter = Resource.ImportExportFile_Filter_DWF;
                        break;
                    case 3:
                        saveDialog.Filter = Resource.ImportExportFile_Filter_Xml;
                        break;
                }

                // On Cancel the text box and flags are left as they were.
                if (saveDialog.ShowDialog() == DialogResult.OK)
                {
                    // The save dialog has already dealt with an existing file, so FileNameCheck
                    // will not ask again for this path.
                    m_bGiveRepMessage = false;
                    m_exportSpecifyFileFilePathTextBox.Text = saveDialog.FileName;
                    // Setting Text raises TextChanged, which enables Next; the view refresh runs
                    // only when the list box shows a selected item.
                    if (!string.IsNullOrEmpty(m_exportSpecifyFileListBox.Text.Trim()))
                    {
                        UpdateStepView();
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes buttons and format from the current controls; any failure is shown to the
        /// user, not thrown to the caller.
        /// </summary>
        private void ShowStep()
        {
            try
            {
                UpdateUI();
                UpdateStepView();
            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
            }
        }

        /// <summary>
        /// Runs when Next is pressed; the return value tells the wizard whether it may leave the
        /// page.
        /// </summary>
        private bool ValidateStep()
        {
            bool bSucceeded = true;

            try
            {
                // Sets the normal next page first; ExportDwfOrXmlToERP may later redirect it to
                // the results step.
                m_wizard.SetNextPage(Resource.ExportSpecifyAttributsStep);
                bSucceeded = FileNameCheck();

                // Runs before the success test, so after a failed check the summary gets whatever
                // full name the model already held.
                m_exportDataModel.WizardSummary.FilePath = m_exportDataModel.ExportFileFullName;

                if (bSucceeded)
                {
                    // DWF and XML without UDPs have no attribute step, so the export runs now,
                    // inside the Next click.
                    if ((m_exportDataModel.ExportFileFormat == DataFileFormat.DWF) || (m_exportDataModel.ExportFileFormat == DataFileFormat.XML))
                    {
                        if (!m_exportDataModel.IsUDPExisting)
                        {
                            ExportDwfOrXmlToERP();
                        }
                    }
                }
                                
            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
            }
            return bSucceeded;
        }


        /// <summary>
        /// Enables the BOM layout group only for the CSV and TXT formats, since only those two have
        /// level and parent variants.
        /// </summary>
        private void selectBOMEnable()
        {
            if ((m_fileFormat == DataFileFormat.CSV_LEVEL) || (m_fileFormat == DataFileFormat.CSV_PARENT) || (m_fileFormat == DataFileFormat.TDL_LEVEL) || (m_fileFormat == DataFileFormat.TDL_PARENT))
            {
                m_exportSpecifyFileBOMGroupBox.Enabled = true;
                m_exportSpecifyFileLevelRadioButton.Enabled = true;
                m_exportSpecifyFileParentRadioButton.Enabled = true;
            }
            else
            {
                m_exportSpecifyFileBOMGroupBox.Enabled = false;
                m_exportSpecifyFileLevelRadioButton.Enabled = false;
                m_exportSpecifyFileParentRadioButton.Enabled = false;
            }
        }


        /// <summary>
        /// Swaps the extension of the typed path to match the new format and updates the Next
        /// caption, label and format. For example, C:\out\parts.csv with XML selected becomes
        /// C:\out\parts.xml.
        /// </summary>
        private void m_exportSpecifyFileListBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                FileInfo fileInfo = null;
                string name = null;
                // An empty path skips the rewrite; fileInfo stays null and each case leaves the
                // text box alone.
                string fullPath = this.m_exportSpecifyFileFilePathTextBox.Text.Trim();
                string directoryName = null;

                if (!string.IsNullOrEmpty(fullPath))
                {
                    fileInfo = new FileInfo(fullPath);
                    // Keeps the directory part, trailing separator included, by cutting the file
                    // name off the end of the typed text.
                    directoryName = fullPath.Substring(0, fullPath.Length - fileInfo.Name.Length);
                    name = fileInfo.Name;
                    // Strips only the four known extensions, so parts.dat stays whole and becomes
                    // parts.dat.csv under CSV.
                    name = GetFileName(name);
                }

                switch (this.m_exportSpecifyFileListBox.SelectedIndex)
                {
                    case 0:
                        m_wizard.NextButtonStyle.Text = Resource.Button_Next;
                        m_exportSpecifyFileNextLabel.Text = Resource.ExportTargetNextLabelNext;
                        m_wizard.SetNextPage(Resource.ExportSpecifyAttributsStep);

                        // If neither radio is checked, m_fileFormat keeps its previous value.
                        if (this.m_exportSpecifyFileLevelRadioButton.Checked)
                        {
                            m_fileFormat = DataFileFormat.CSV_LEVEL;
                        }

                        if (this.m_exportSpecifyFileParentRadioButton.Checked)
                        {
                            m_fileFormat = DataFileFormat.CSV_PARENT;
                        }

                        // Setting Text here raises TextChanged, which sets the Next button's
                        // enabled state again.
                        if (fileInfo != null)
                        {
                            name += ".csv";
                            this.m_exportSpecifyFileFilePathTextBox.Text = Path.Combine(directoryName, name);
                        }

                        break;

                    case 1:
                        m_wizard.NextButtonStyle.Text = Resource.Button_Next;
                        m_exportSpecifyFileNextLabel.Text = Resource.ExportTargetNextLabelNext;
                        m_wizard.SetNextPage(Resource.ExportSpecifyAttributsStep);

                        if (this.m_exportSpecifyFileLevelRadioButton.Checked)
                        {
                            m_fileFormat = DataFileFormat.TDL_LEVEL;
                        }

                        if (this.m_exportSpecifyFileParentRadioButton.Checked)
                        {
                            m_fileFormat = DataFileFormat.TDL_PARENT;
                        }

                        if (fileInfo != null)
                        {
                            name += ".txt";
                            this.m_exportSpecifyFileFilePathTextBox.Text = Path.Combine(directoryName, name);
                        }

                        break;

                    case 2:

                        m_fileFormat = DataFileFormat.DWF;
                        m_wizard.SetNextPage(Resource.ExportSpecifyAttributsStep);
                        m_wizard.NextButtonStyle.Text = Resource.Button_Export;

                        if (fileInfo != null)
                        {
                            name += ".dwf";
                            this.m_exportSpecifyFileFilePathTextBox.Text = Path.Combine(directoryName, name);
                        }
                        // With UDPs the user goes on to the attribute step; without them Next
                        // performs the export, so the caption and label say Export.
                        if (m_exportDataModel.IsUDPExisting)
                        {
                            m_wizard.NextButtonStyle.Text = Resource.Button_Next;
                            m_exportSpecifyFileNextLabel.Text = Resource.ExportTargetNextLabelNext;
                        }
                        else
                        {
                            m_wizard.NextButtonStyle.Text = Resource.Button_Export;
                            m_exportSpecifyFileNextLabel.Text = Resource.ExportTargetNextLabelExport;
                        }

                        break;

                    case 3:

                        m_fileFormat = DataFileFormat.XML;
                        m_wizard.SetNextPage(Resource.ExportSpecifyAttributsStep);
                        m_wizard.NextButtonStyle.Text = Resource.Button_Export;

                        if (fileInfo != null)
                        {
                            name += ".xml";
                            this.m_exportSpecifyFileFilePathTextBox.Text = Path.Combine(directoryName, name);
                        }


                        if (m_exportDataModel.IsUDPExisting)
                        {
                            m_wizard.NextButtonStyle.Text = Resource.Button_Next;
                            m_exportSpecifyFileNextLabel.Text = Resource.ExportTargetNextLabelNext;
                        }
                        else
                        {
                            m_wizard.NextButtonStyle.Text = Resource.Button_Export;
                            m_exportSpecifyFileNextLabel.Text = Resource.ExportTargetNextLabelExport;
                        }

                        break;
                }

                // A rewritten path names a file the save dialog never asked about.
                if (fileInfo != null && !string.Equals(fullPath, this.m_exportSpecifyFileFilePathTextBox.Text.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    m_bGiveRepMessage = true;
                }

                // Repeats the TextChanged rule, because the switch may have left the text
                // unchanged.
                if (string.IsNullOrEmpty(this.m_exportSpecifyFileFilePathTextBox.Text))
                {
                    m_wizard.NextButtonStyle.Enabled = false;
                }
                else
                {
                    m_wizard.NextButtonStyle.Enabled = true;
                }

                // Runs after the switch so the BOM group follows the m_fileFormat just chosen.
                this.selectBOMEnable();
            }
            catch (Exception ex)
            {
                // Errors such as a malformed path in FileInfo end here; the path is selected so
                // the user can correct it.
                Library.ShowError(ex);
                this.m_exportSpecifyFileFilePathTextBox.SelectAll();
                this.m_exportSpecifyFileFilePathTextBox.Focus();
            }
        }

        /// <summary>
        /// Same format, caption and next-page logic as the list box handler, but it leaves the
        /// path, the label and the BOM group alone.
        /// </summary>
        private void UpdateStepView()
        {

            switch (this.m_exportSpecifyFileListBox.SelectedIndex)
            {
                case 0:

                    m_wizard.NextButtonStyle.Text = Resource.Button_Next;
                    m_wizard.SetNextPage(Resource.ExportSpecifyAttributsStep);
                    if (this.m_exportSpecifyFileLevelRadioButton.Checked)
                    {
                        m_fileFormat = DataFileFormat.CSV_LEVEL;
                    }

                    if (this.m_exportSpecifyFileParentRadioButton.Checked)
                    {
                        m_fileFormat = DataFileFormat.CSV_PARENT;
                    }
                    break;

                case 1:

                    m_wizard.NextButtonStyle.Text = Resource.Button_Next;
                    m_wizard.SetNextPage(Resource.ExportSpecifyAttributsStep);
                    if (this.m_exportSpecifyFileLevelRadioButton.Checked)
                    {
                        m_fileFormat = DataFileFormat.TDL_LEVEL;
                    }

                    if (this.m_exportSpecifyFileParentRadioButton.Checked)
                    {
                        m_fileFormat = DataFileFormat.TDL_PARENT;
                    }
                    break;

                case 2:

                    m_fileFormat = DataFileFormat.DWF;
                    m_wizard.SetNextPage(Resource.ExportSpecifyAttributsStep);
                    if (m_exportDataModel.IsUDPExisting)
                    {
                        m_wizard.NextButtonStyle.Text = Resource.Button_Next;
                    }
                    else
                    {
                        m_wizard.NextButtonStyle.Text = Resource.Button_Export;
                    }

                    break;

                case 3:
                    m_fileFormat = DataFileFormat.XML;
                    m_wizard.SetNextPage(Resource.ExportSpecifyAttributsStep);
                    if (m_exportDataModel.IsUDPExisting)
                    {
                        m_wizard.NextButtonStyle.Text = Resource.Button_Next;
                    }
                    else
                    {
                        m_wizard.NextButtonStyle.Text = Resource.Button_Export;
                    }

                    break;

            }

            // An empty path disables Next; whitespace alone still counts as text here.
            if (string.IsNullOrEmpty(this.m_exportSpecifyFileFilePathTextBox.Text))
            {
                m_wizard.NextButtonStyle.Enabled = false;
            }
            else
            {
                m_wizard.NextButtonStyle.Enabled = true;
            }
        }


        /// <summary>
        /// When true, FileNameCheck asks before overwriting an existing file; Browse clears it, and
        /// a path rewrite or text box validation sets it.
        /// </summary>
        private bool m_bGiveRepMessage = false;

        /// <summary>
        /// Keeps the flag in step with the radio so FileNameCheck can read it without touching the
        /// control.
        /// </summary>
        private void m_exportSpecifyFileLevelRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            m_bNumberLevel = m_exportSpecifyFileLevelRadioButton.Checked;
        }

        private void m_exportSpecifyFileParentRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            m_bParentLevel = m_exportSpecifyFileParentRadioButton.Checked;
        }


        /// <summary>
        /// Progress dialog work item that performs the DWF or XML export with the file name and
        /// format already stored in the model by FileNameCheck.
        /// </summary>
        private void DoExportWork(object sender, DoWorkEventArgs e)
        {
            ImportExportItemsData parameters = e.Argument as ImportExportItemsData;

            // Without the parameters object or a progress reporter the work is cancelled and
            // nothing is exported.
            if (parameters == null || parameters.ProgressBarReporter == null)
            {
                e.Cancel = true;
                return;
            }

            try
            {
                // Passes the model's items, BOM, format and full path; the fourth argument is
                // always null here.
                ERP.DownloadPackage(
                                    m_exportDataModel.ItemsList
                                    , m_exportDataModel.BOM
                                    , m_exportDataModel.ExportFileFormat
                                    , null
                                    , m_exportDataModel.ExportFileFullName);

            }
            catch (Exception exception)
            {
                // The exception is kept, not rethrown, so ExportDwfOrXmlToERP can show it and
                // offer Retry after the dialog closes.
                parameters.Exception = exception;
            }
        }

        
        /// <summary>
        /// Checks the typed path, normalizes its extension to the chosen format and stores the
        /// final format, full name and BOM indicator in the model. Returns false, with the text box
        /// focused, on any problem or a refused overwrite.
        /// </summary>
        private bool FileNameCheck()
        {
            try
            {
                string full = m_exportSpecifyFileFilePathTextBox.Text.Trim();
                FileInfo fileInfo = new FileInfo(full);

                // A name that is empty or starts with a dot, such as .csv, has no base name and is
                // rejected.
                if(fileInfo.Name == null || fileInfo.Name.Equals(string.Empty) || fileInfo.Name.StartsWith("."))
                {
                    Library.ShowError(Resource.Message_Notification_FileNameMissing, Resource.Dialog_FilePath_Title);
                    m_exportSpecifyFileFilePathTextBox.SelectAll();
                    m_exportSpecifyFileFilePathTextBox.Focus();
                    return false;
                }

                // Directory part as typed, used only for the existence check; the stored full name
                // is built from fileInfo.DirectoryName.
                string directoryName = full.Substring(0, full.Length - fileInfo.Name.Length);
                string extension = string.Empty;
                string name = fileInfo.Name;
             
                if (!string.IsNullOrEmpty(fileInfo.Extension))
                {
                    extension = fileInfo.Extension;
                }

                // Base name without a known extension; the extension is appended again below,
                // normalized by format.
                name = GetFileName(name);

                // The file is never created here, so a missing folder is reported instead.
                if (!Directory.Exists(directoryName))
                {
                    Library.ShowError(Resource.Message_Notification_FilePathNOtExists, Resource.Dialog_FilePath_Title);
                    m_exportSpecifyFileFilePathTextBox.SelectAll();
                    m_exportSpecifyFileFilePathTextBox.Focus();
                    return false;
                }
                else
                {
                    // CSV_LEVEL and CSV_PARENT both match, so the radio flags alone decide the
                    // final CSV variant.
                    if (this.m_bParentLevel &&
                        ((m_fileFormat == DataFileFormat.CSV_LEVEL) || 
                         (m_fileFormat == DataFileFormat.CSV_PARENT)))
                    {
                        m_exportDataModel.ExportFileFormat = DataFileFormat.CSV_PARENT;
                        // A CSV export keeps a .txt extension in any case; anything else not equal
                        // to .csv becomes .csv. For example, parts.TXT stays parts.TXT, while
                        // parts.dat becomes parts.dat.csv.
                        if (".txt" != extension.ToLower()) extension = CheckFileExtension(extension, ".csv");
                        name += extension;              
                        m_exportDataModel.ExportFileFullName = System.IO.Path.Combine(fileInfo.DirectoryName, name);
                        m_exportDataModel.WizardSummary.BOMIndicator = Resource.BOMIndicator_Parent_Item;
                    }
                    else if (this.m_bNumberLevel &&
                             ((m_fileFormat == DataFileFormat.CSV_LEVEL) ||
                              (m_fileFormat == DataFileFormat.CSV_PARENT)))
                    {
                        // Level numbering is used when the parent flag is off.
                        m_exportDataModel.ExportFileFormat = DataFileFormat.CSV_LEVEL;
                        if (".txt" != extension.ToLower()) extension = CheckFileExtension(extension, ".csv");
                        name += extension;
                        m_exportDataModel.ExportFileFullName = System.IO.Path.Combine(fileInfo.DirectoryName, name);
                        m_exportDataModel.WizardSummary.BOMIndicator = Resource.BOMIndicator_Item_Numbers;
                    }
                    else if (this.m_bParentLevel &&
                             ((this.m_fileFormat == DataFileFormat.TDL_LEVEL) ||
                              (this.m_fileFormat == DataFileFormat.TDL_PARENT)))
                    {
                        this.m_exportDataModel.ExportFileFormat = DataFileFormat.TDL_PARENT;
                        extension = CheckFileExtension(extension, ".txt");
                        name += extension;
                        m_exportDataModel.ExportFileFullName = System.IO.Path.Combine(fileInfo.DirectoryName, name);
                        m_exportDataModel.WizardSummary.BOMIndicator = Resource.BOMIndicator_Parent_Item;
                    }
                    else if (this.m_bNumberLevel &&
                             ((m_fileFormat == DataFileFormat.TDL_LEVEL) ||
                              (m_fileFormat == DataFileFormat.TDL_PARENT)))
                    {
                        m_exportDataModel.ExportFileFormat = DataFileFormat.TDL_LEVEL;
                        extension = CheckFileExtension(extension, ".txt");
                        name += extension;
                        m_exportDataModel.ExportFileFullName = System.IO.Path.Combine(fileInfo.DirectoryName, name);
                        m_exportDataModel.WizardSummary.BOMIndicator = Resource.BOMIndicator_Item_Numbers;
                    }
                    else
                    {
                        // DWF and XML have no BOM variant, so the page format is stored unchanged,
                        // and no BOM indicator is set.
                        m_exportDataModel.ExportFileFormat = m_fileFormat;

                        if (m_fileFormat == DataFileFormat.DWF)
                        {
                            extension = CheckFileExtension(extension, ".dwf");
                            name += extension;
                            m_exportDataModel.ExportFileFullName = System.IO.Path.Combine(fileInfo.DirectoryName, name);
                        }
                        else if (m_fileFormat == DataFileFormat.XML)
                        {
                            extension = CheckFileExtension(extension, ".xml");
                            name += extension;
                            m_exportDataModel.ExportFileFullName = System.IO.Path.Combine(fileInfo.DirectoryName, name);
                        }
                    }
                }

                // Asks unless the path is the one Browse returned. Browse already asked.
                if (File.Exists(m_exportDataModel.ExportFileFullName) && m_bGiveRepMessage)
                {
                    // Only Yes continues; No and Cancel both keep the user on the page.
                    DialogResult dr = Library.ShowMessage (Resource.Message_FileExist_Notification, Resource.Dialog_OverWrites_Title, ButtonConfiguration.YesNoCancel );
                    if (dr == DialogResult.No || dr == DialogResult.Cancel)
                    {
                        // Shows the normalized name that would have been overwritten, so the user
                        // can edit it.
                        m_exportSpecifyFileFilePathTextBox.Text = m_exportDataModel.ExportFileFullName;
                        m_exportSpecifyFileFilePathTextBox.SelectAll();
                        m_exportSpecifyFileFilePathTextBox.Focus();
                        return false;
                    }
                }
            }
            catch
            {
                // Any exception in the checks above, for example from FileInfo on a malformed
                // path, is shown as an invalid-character message.
                DialogResult dr = Library.ShowError(Resource.Message_FileExist_InvalidCharacter, Resource.Dialog_FilePath_Title);
                m_exportSpecifyFileFilePathTextBox.SelectAll();
                m_exportSpecifyFileFilePathTextBox.Focus();
                return false;                
            }
            return true;
        }


        /// <summary>
        /// Keeps Next disabled while the path box is empty; raised by typing and by the code that
        /// sets Text.
        /// </summary>
        private void m_exportSpecifyFileFilePathTextBox_TextChanged(object sender, EventArgs e)
        {
            if (this.m_exportSpecifyFileFilePathTextBox.Text.Length == 0)
            {
                m_wizard.NextButtonStyle.Enabled = false;
            }
            else
            {
                m_wizard.NextButtonStyle.Enabled = true;
            }
        }

        /// <summary>
        /// Runs the export modally behind a progress dialog and sends the wizard to the results
        /// step.
        /// </summary>
        private void ExportDwfOrXmlToERP()
        {
            // Set before the export so the wizard goes to the results even if the export fails and
            // the user does not retry.
            m_wizard.SetNextPage(Resource.ViewResultsStep);

            ImportExportItemsData parameters = new ImportExportItemsData();
            parameters.Exception = null;
            // Cancel is turned off; the dialog runs DoExportWork with the parameters object as its
            // argument.
            using (CommonProgressDlg dlg = new CommonProgressDlg(Resource.ProgressBarTitle, Resource.ProgressBarText, true))
            {
                dlg.AllowCancel = false;
                parameters.ProgressBarReporter = dlg;
                dlg.DoWork += this.DoExportWork;
                dlg.Argument = parameters;
                // Returns after the work is done; any export exception is then in
                // parameters.Exception.
                dlg.ShowDialog();
            }

            if (parameters.Exception != null)
            {
                string sTitle = ExceptionParser.GetTitle(parameters.Exception);
                string sMessage = ExceptionParser.GetMessage(parameters.Exception);
                // Retry runs ValidateStep again, which repeats the file check and the export;
                // Abort or Ignore marks the export as failed in the model.
                DialogResult result = Library.ShowMessage(sMessage, sTitle, ButtonConfiguration.AbortRetryIgnore);

                if (result == DialogResult.Retry)
                {
                    ValidateStep();
                }
                else
                {
                    m_exportDataModel.IsExportError = true;
                }

            }

            // DWF and XML have no BOM layout, so the summary indicator is reset after every
            // attempt.
            m_exportDataModel.WizardSummary.BOMIndicator = Resource.BOMIndicator_Null;
        }

        /// <summary>
        /// Fires after the text box passes validation when it loses focus, even if the text did not
        /// change, so a path that was typed or kept is checked for overwrite on Next.
        /// </summary>
        private void m_exportSpecifyFileFilePathTextBox_Validated(object sender, EventArgs e)
        {
            m_bGiveRepMessage = true;
        }

        /// <summary>
        /// Removes a trailing .txt, .csv, .xml or .dwf, ignoring case. For example, Parts.CSV gives
        /// Parts, while notes.bak and a name without a dot come back unchanged.
        /// </summary>
        private string GetFileName(string fileName)
        {
            List<string> extensionList = new List<string>(new string[] { ".txt", ".csv", ".xml", ".dwf" });
            string extension = string.Empty;

            // Only the last dot counts, so a.b.xml gives a.b.
            if (fileName.LastIndexOf(".") != -1)
            {
                extension = fileName.Substring(fileName.LastIndexOf("."));
            }

            if (!extensionList.Contains(extension.ToLower()))
            {
                return fileName;
            }
            else
            {
                return fileName.Substring(0, fileName.LastIndexOf("."));
            }
        }

        /// <summary>
        /// Returns the user's extension when it equals the required one ignoring case, else the
        /// required one. For example, .XML against .xml returns .XML, and .txt against .xml returns
        /// .xml.
        /// </summary>
        private string CheckFileExtension(string fileExtension, string specifiedFileExtension)
        {
            if (0 == string.Compare(fileExtension, specifiedFileExtension, true))
            {
                return fileExtension;
            }
            else
            {
                return specifiedFileExtension;
            }
        }


        #region IPage Members

        /// <summary>
        /// After the first Next or Back, Layout events refresh the page; the wizard gets the
        /// validation result.
        /// </summary>
        public bool OnNextButtonPressed(ThemedWizardDialog workFlow)
        {
            m_pageJustCreated = false;
            return this.ValidateStep();
        }

        /// <summary>
        /// Going back needs no checks and is always allowed; it also turns on the Layout refresh
        /// for when the page is shown again.
        /// </summary>
        public bool OnBackButtonPressed(ThemedWizardDialog workFlow)
        {
            m_pageJustCreated = false;
            return true;
        }

        #endregion

    }
}
