/*
 * Lets the user pick which fields a plot stamp includes and how the stamp looks, reading from and
 * writing back to the static PlotOptionSettings. The constructor builds the designer controls and
 * then loads the current settings into seven check boxes and the stamp properties control.
 * Clicking OK checks that at least one field is ticked. If none is, it shows an error and leaves
 * the dialog open; otherwise it sets an OK result and writes every value back. Cancel closes with
 * a Cancel result and writes nothing, so the stored settings stay unchanged.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Autodesk.DataManagement.Client.Framework.Forms;

namespace Connectivity.Explorer.BatchPlot
{
    /// <summary>
    /// Modal dialog based on the explorer dialog type, which supplies ShowHelp and the help
    /// provider that InitializeComponent configures.
    /// </summary>
    public class PlotStampSettingsDialog : Connectivity.Explorer.Framework.XtraExplorerDialog
    {
        /// <summary>
        /// Designer container, released in Dispose when the form is disposed explicitly.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl m_stampFieldsGroupBox;
        private DevExpress.XtraEditors.CheckEdit m_fileNameCheckBox;
        private DevExpress.XtraEditors.CheckEdit m_plotScaleCheckBox;
        private DevExpress.XtraEditors.CheckEdit m_paperSizeCheckBox;
        private DevExpress.XtraEditors.CheckEdit m_deviceNameCheckBox;
        private DevExpress.XtraEditors.CheckEdit m_userNameCheckBox;
        private DevExpress.XtraEditors.CheckEdit m_dateTimeCheckBox;
        private DevExpress.XtraEditors.CheckEdit m_sheetNameCheckBox;
        private DevExpress.XtraEditors.SimpleButton m_helpButton;
        private DevExpress.XtraEditors.SimpleButton m_cancelButton;
        private DevExpress.XtraEditors.SimpleButton m_okButton;

        /// <summary>
        /// Embedded control exposing the location, orientation and size combo editors plus the font
        /// and color choices.
        /// </summary>
        private StampWatermarkProperties m_stampProperties;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        public PlotStampSettingsDialog() : base()
        {
            // InitializeComponent must run first because Init reads and fills controls that only
            // exist after it has created them.
            InitializeComponent();

            Init();
        }

        private void m_okButton_Click(object sender, EventArgs e)
        {
            // Refuses to accept a stamp that would have no content at all.
            if (IsStampFieldLegal() == false)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(Explorer.BatchPlot.Properties.Resources.StampFieldEmptyError, BatchPlotApp.Instance.DialogTitleText);
                // Returning without setting DialogResult keeps the dialog open so the user can
                // tick a field.
                return;
            }

            // The form closes only after this handler returns, so SaveSettings still runs before
            // the caller sees OK.
            this.DialogResult = DialogResult.OK;
            SaveSettings();
        }

        private void Init()
        {
            // These seven flags are the same ones SaveSettings writes back and IsStampFieldLegal
            // tests.
            m_fileNameCheckBox.Checked = PlotOptionSettings.StampIncludeFileName;
            m_sheetNameCheckBox.Checked = PlotOptionSettings.StampIncludeSheetName;
            m_dateTimeCheckBox.Checked = PlotOptionSettings.StampIncludeDateTime;
            m_userNameCheckBox.Checked = PlotOptionSettings.StampIncludeUserName;
            m_deviceNameCheckBox.Checked = PlotOptionSettings.StampIncludeDeviceName;
            m_paperSizeCheckBox.Checked = PlotOptionSettings.StampIncludePaperSize;
            m_plotScaleCheckBox.Checked = PlotOptionSettings.StampIncludePlotScale;

            // Each combo list is built from its enum type and filled before the stored value is
            // assigned below, so that value has a matching entry in the list.
            m_stampProperties.LocationEdit.Properties.Items.AddRange(UIUtil.CreateComboBoxItemList(typeof(Common.BatchPlot.Stamp.StampLocation)));
            m_stampProperties.OrientationEdit.Properties.Items.AddRange(UIUtil.CreateComboBoxItemList(typeof(Common.BatchPlot.Stamp.StampOrientation)));
            m_stampProperties.SizeEdit.Properties.Items.AddRange(UIUtil.CreateComboBoxItemList(typeof(Common.BatchPlot.Stamp.StampSize)));

            m_stampProperties.LocationEdit.EditValue = PlotOptionSettings.StampLocation;
            m_stampProperties.OrientationEdit.EditValue = PlotOptionSettings.StampOrientation;
            m_stampProperties.SelectedFont = PlotOptionSettings.StampFontName;
            m_stampProperties.SelectColor = PlotOptionSettings.StampColor;
            m_stampProperties.SizeEdit.EditValue = PlotOptionSettings.StampSize;
        }

        private bool IsStampFieldLegal()
        {
            // True when any box is ticked; with all seven unchecked it returns false and the OK
            // handler shows the error.
            return m_fileNameCheckBox.Checked ||
                   m_sheetNameCheckBox.Checked ||
                   m_dateTimeCheckBox.Checked ||
                   m_userNameCheckBox.Checked ||
                   m_deviceNameCheckBox.Checked ||
                   m_paperSizeCheckBox.Checked ||
                   m_plotScaleCheckBox.Checked;
        }

        private void SaveSettings()
        {
            PlotOptionSettings.StampIncludeFileName = m_fileNameCheckBox.Checked;
            PlotOptionSettings.StampIncludeSheetName = m_sheetNameCheckBox.Checked;
            PlotOptionSettings.StampIncludeDateTime = m_dateTimeCheckBox.Checked;
            PlotOptionSettings.StampIncludeUserName = m_userNameCheckBox.Checked;
            PlotOptionSettings.StampIncludeDeviceName = m_deviceNameCheckBox.Checked;
            PlotOptionSettings.StampIncludePaperSize = m_paperSizeCheckBox.Checked;
            PlotOptionSettings.StampIncludePlotScale = m_plotScaleCheckBox.Checked;

            // The casts expect EditValue to hold a value of the matching enum type, as Init
            // assigns from PlotOptionSettings and the enum-built item lists.
            PlotOptionSettings.StampLocation = (Common.BatchPlot.Stamp.StampLocation)m_stampProperties.LocationEdit.EditValue;
            PlotOptionSettings.StampOrientation = (Common.BatchPlot.Stamp.StampOrientation)m_stampProperties.OrientationEdit.EditValue;
            PlotOptionSettings.StampFontName = m_stampProperties.SelectedFont;
            PlotOptionSettings.StampColor = m_stampProperties.SelectColor;
            PlotOptionSettings.StampSize = (Common.BatchPlot.Stamp.StampSize)m_stampProperties.SizeEdit.EditValue;
        }

        private void m_helpButton_Click(object sender, EventArgs e)
        {
            // Uses the help settings applied to this form in InitializeComponent.
            this.ShowHelp();
        }

        /// <summary>
        /// Required by the Designer
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false, the managed designer components are left alone and only the
            // base cleanup runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlotStampSettingsDialog));
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.m_stampFieldsGroupBox = new DevExpress.XtraEditors.GroupControl();
            this.m_plotScaleCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_paperSizeCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_deviceNameCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_userNameCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_dateTimeCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_sheetNameCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_fileNameCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_helpButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_okButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_stampProperties = new Connectivity.Explorer.BatchPlot.StampWatermarkProperties();
            ((System.ComponentModel.ISupportInitialize)(this.m_stampFieldsGroupBox)).BeginInit();
            this.m_stampFieldsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_plotScaleCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_paperSizeCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_deviceNameCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_userNameCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateTimeCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_sheetNameCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_fileNameCheckBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            // 
            // m_stampFieldsGroupBox
            // 
            resources.ApplyResources(this.m_stampFieldsGroupBox, "m_stampFieldsGroupBox");
            this.m_stampFieldsGroupBox.Controls.Add(this.m_plotScaleCheckBox);
            this.m_stampFieldsGroupBox.Controls.Add(this.m_paperSizeCheckBox);
            this.m_stampFieldsGroupBox.Controls.Add(this.m_deviceNameCheckBox);
            this.m_stampFieldsGroupBox.Controls.Add(this.m_userNameCheckBox);
            this.m_stampFieldsGroupBox.Controls.Add(this.m_dateTimeCheckBox);
            this.m_stampFieldsGroupBox.Controls.Add(this.m_sheetNameCheckBox);
            this.m_stampFieldsGroupBox.Controls.Add(this.m_fileNameCheckBox);
            this.m_stampFieldsGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Light;
            this.m_stampFieldsGroupBox.Name = "m_stampFieldsGroupBox";
            // 
            // m_plotScaleCheckBox
            // 
            resources.ApplyResources(this.m_plotScaleCheckBox, "m_plotScaleCheckBox");
            this.m_plotScaleCheckBox.Name = "m_plotScaleCheckBox";
            this.m_plotScaleCheckBox.Properties.AutoWidth = true;
            this.m_plotScaleCheckBox.Properties.Caption = resources.GetString("m_plotScaleCheckBox.Properties.Caption");
            // 
            // m_paperSizeCheckBox
            // 
            resources.ApplyResources(this.m_paperSizeCheckBox, "m_paperSizeCheckBox");
            this.m_paperSizeCheckBox.Name = "m_paperSizeCheckBox";
            this.m_paperSizeCheckBox.Properties.AutoWidth = true;
            this.m_paperSizeCheckBox.Properties.Caption = resources.GetString("m_paperSizeCheckBox.Properties.Caption");
            // 
            // m_deviceNameCheckBox
            // 
            resources.ApplyResources(this.m_deviceNameCheckBox, "m_deviceNameCheckBox");
            this.m_deviceNameCheckBox.Name = "m_deviceNameCheckBox";
            this.m_deviceNameCheckBox.Properties.AutoWidth = true;
            this.m_deviceNameCheckBox.Properties.Caption = resources.GetString("m_deviceNameCheckBox.Properties.Caption");
            // 
            // m_userNameCheckBox
            // 
            resources.ApplyResources(this.m_userNameCheckBox, "m_userNameCheckBox");
            this.m_userNameCheckBox.Name = "m_userNameCheckBox";
            this.m_userNameCheckBox.Properties.AutoWidth = true;
            this.m_userNameCheckBox.Properties.Caption = resources.GetString("m_userNameCheckBox.Properties.Caption");
            // 
            // m_dateTimeCheckBox
            // 
            resources.ApplyResources(this.m_dateTimeCheckBox, "m_dateTimeCheckBox");
            this.m_dateTimeCheckBox.Name = "m_dateTimeCheckBox";
            this.m_dateTimeCheckBox.Properties.AutoWidth = true;
            this.m_dateTimeCheckBox.Properties.Caption = resources.GetString("m_dateTimeCheckBox.Properties.Caption");
            // 
            // m_sheetNameCheckBox
            // 
            resources.ApplyResources(this.m_sheetNameCheckBox, "m_sheetNameCheckBox");
            this.m_sheetNameCheckBox.Name = "m_sheetNameCheckBox";
            this.m_sheetNameCheckBox.Properties.AutoWidth = true;
            this.m_sheetNameCheckBox.Properties.Caption = resources.GetString("m_sheetNameCheckBox.Properties.Caption");
            // 
            // m_fileNameCheckBox
            // 
            resources.ApplyResources(this.m_fileNameCheckBox, "m_fileNameCheckBox");
            this.m_fileNameCheckBox.Name = "m_fileNameCheckBox";
            this.m_fileNameCheckBox.Properties.AutoWidth = true;
            this.m_fileNameCheckBox.Properties.Caption = resources.GetString("m_fileNameCheckBox.Properties.Caption");
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
            // 
            // m_cancelButton
            // 
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Name = "m_cancelButton";
            // 
            // m_okButton
            // 
            resources.ApplyResources(this.m_okButton, "m_okButton");
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
            // 
            // m_stampProperties
            // 
            resources.ApplyResources(this.m_stampProperties, "m_stampProperties");
            this.m_stampProperties.Name = "m_stampProperties";
            this.m_stampProperties.SelectColor = System.Drawing.Color.Empty;
            // 
            // PlotStampSettingsDialog
            // 
            this.AcceptButton = this.m_okButton;
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.Controls.Add(this.m_stampProperties);
            this.Controls.Add(this.m_helpButton);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_stampFieldsGroupBox);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.HelpKeyword = "ID_plotoptionsconfigure.htm";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.LookAndFeel.SkinName = "DevExpress Style";
            this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            this.LookAndFeel.UseWindowsXPTheme = true;
            this.Name = "PlotStampSettingsDialog";
            this.m_helpProviderDialog.SetShowHelp(this, (bool)(resources.GetObject("$this.ShowHelp")));
            ((System.ComponentModel.ISupportInitialize)(this.m_stampFieldsGroupBox)).EndInit();
            this.m_stampFieldsGroupBox.ResumeLayout(false);
            this.m_stampFieldsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_plotScaleCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_paperSizeCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_deviceNameCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_userNameCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateTimeCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_sheetNameCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_fileNameCheckBox.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
