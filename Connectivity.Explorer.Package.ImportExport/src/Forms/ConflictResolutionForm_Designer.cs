/*
 * Creates and lays out the dialog's controls from localized resources. The Ignore and Overwrite
 * pair share one group box, with Ignore checked at start. Unit and category each get a group box
 * with a read-only original box, a sorted drop-down list and an apply-to-all check box, and there
 * are two read-only DevExpress grids for the comparison. Done and Cancel are the form's accept and
 * cancel buttons, and Cancel closes with DialogResult.Cancel without sending any update.
 */
namespace Connectivity.Explorer.Package.ImportExport.Forms
{
    partial class ConflictResolutionForm
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components is non-null only when container-owned components were added. The child
            // controls themselves are disposed through the base form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows 窗体设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConflictResolutionForm));
            this.m_conflictResolutionTitleLable = new System.Windows.Forms.Label();
            this.m_conflictResolutionOverwriteRadioBox = new System.Windows.Forms.RadioButton();
            this.m_conflictResolutionIgnoreRadioBox = new System.Windows.Forms.RadioButton();
            this.m_conflictResolutionDoneButton = new System.Windows.Forms.Button();
            this.m_conflictResolutionCancelButton = new System.Windows.Forms.Button();
            this.m_conflictResolutionHelpButton = new System.Windows.Forms.Button();
            this.m_conflictResolutionDetailButton = new System.Windows.Forms.Button();
            this.m_conflictResolutionFileItemInforLable = new System.Windows.Forms.Label();
            this.m_conflictResolutionPSItemInforLable = new System.Windows.Forms.Label();
            this.m_conflictResolutionFileItemInforGridControl = new DevExpress.XtraGrid.GridControl();
            this.m_conflictResolutionFileItemInforGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_conflictResolutionPSItemInforGridControl = new DevExpress.XtraGrid.GridControl();
            this.m_conflictResolutionPSItemInforGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_conflictResolutionMethodroupBox = new System.Windows.Forms.GroupBox();
            this.m_conflictResolutionTypeGroupBox = new System.Windows.Forms.GroupBox();
            this.m_conflictResolutionTypeCheckBox = new System.Windows.Forms.CheckBox();
            this.m_conflictResolutionTypeReplaceComboBox = new System.Windows.Forms.ComboBox();
            this.m_conflictResolutionTypeDesTextBox = new System.Windows.Forms.TextBox();
            this.m_conflictResolutionTypeDesLable = new System.Windows.Forms.Label();
            this.m_conflictResolutionTypeReplaceDesLable = new System.Windows.Forms.Label();
            this.m_conflictResolutionUOMGroupBox = new System.Windows.Forms.GroupBox();
            this.m_conflictResolutionUOMCheckBox = new System.Windows.Forms.CheckBox();
            this.m_conflictResolutionUOMReplaceComboBox = new System.Windows.Forms.ComboBox();
            this.m_conflictResolutionUOMDesTextBox = new System.Windows.Forms.TextBox();
            this.m_conflictResolutionUOMDesLable = new System.Windows.Forms.Label();
            this.m_conflictResolutionUOMReplaceDesLable = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.m_conflictResolutionLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_conflictResolutionFileItemInforGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_conflictResolutionFileItemInforGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_conflictResolutionPSItemInforGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_conflictResolutionPSItemInforGridView)).BeginInit();
            this.m_conflictResolutionMethodroupBox.SuspendLayout();
            this.m_conflictResolutionTypeGroupBox.SuspendLayout();
            this.m_conflictResolutionUOMGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_conflictResolutionTitleLable
            // 
            resources.ApplyResources(this.m_conflictResolutionTitleLable, "m_conflictResolutionTitleLable");
            this.m_conflictResolutionTitleLable.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_conflictResolutionTitleLable.Name = "m_conflictResolutionTitleLable";
            this.m_helpProviderDialog.SetShowHelp(this.m_conflictResolutionTitleLable, ((bool)(resources.GetObject("m_conflictResolutionTitleLable.ShowHelp"))));
            // 
            // m_conflictResolutionOverwriteRadioBox
            // 
            resources.ApplyResources(this.m_conflictResolutionOverwriteRadioBox, "m_conflictResolutionOverwriteRadioBox");
            this.m_conflictResolutionOverwriteRadioBox.Name = "m_conflictResolutionOverwriteRadioBox";
            this.m_helpProviderDialog.SetShowHelp(this.m_conflictResolutionOverwriteRadioBox, ((bool)(resources.GetObject("m_conflictResolutionOverwriteRadioBox.ShowHelp"))));
            this.m_conflictResolutionOverwriteRadioBox.TabStop = true;
            this.m_conflictResolutionOverwriteRadioBox.CheckedChanged += new System.EventHandler(this.m_conflictResolutionOverwriteRadioBox_CheckedChanged);
            // 
            // m_conflictResolutionIgnoreRadioBox
            // 
            this.m_conflictResolutionIgnoreRadioBox.Checked = true;
            resources.ApplyResources(this.m_conflictResolutionIgnoreRadioBox, "m_conflictResolutionIgnoreRadioBox");
            this.m_conflictResolutionIgnoreRadioBox.Name = "m_conflictResolutionIgnoreRadioBox";
            this.m_helpProviderDialog.SetShowHelp(this.m_conflictResolutionIgnoreRadioBox, ((bool)(resources.GetObject("m_conflictResolutionIgnoreRadioBox.ShowHelp"))));
            this.m_conflictResolutionIgnoreRadioBox.TabStop = true;
            this.m_conflictResolutionIgnoreRadioBox.CheckedChanged += new System.EventHandler(this.m_conflictResolutionIgnoreRadioBox_CheckedChanged);
            // 
            // m_conflictResolutionDoneButton
            // 
            resources.ApplyResources(this.m_conflictResolutionDoneButton, "m_conflictResolutionDoneButton");
            this.m_conflictResolutionDoneButton.Name = "m_conflictResolutionDoneButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_conflictResolutionDoneButton, ((bool)(resources.GetObject("m_conflictResolutionDoneButton.ShowHelp"))));
            this.m_conflictResolutionDoneButton.Click += new System.EventHandler(this.m_conflictResolutionDoneButton_Click);
            // 
            // m_conflictResolutionCancelButton
            // 
            resources.ApplyResources(this.m_conflictResolutionCancelButton, "m_conflictResolutionCancelButton");
            this.m_conflictResolutionCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_conflictResolutionCancelButton.Name = "m_conflictResolutionCancelButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_conflictResolutionCancelButton, ((bool)(resources.GetObject("m_conflictResolutionCancelButton.ShowHelp"))));
            // 
            // m_conflictResolutionHelpButton
            // 
            resources.ApplyResources(this.m_conflictResolutionHelpButton, "m_conflictResolutionHelpButton");
            this.m_conflictResolutionHelpButton.Name = "m_conflictResolutionHelpButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_conflictResolutionHelpButton, ((bool)(resources.GetObject("m_conflictResolutionHelpButton.ShowHelp"))));
            this.m_conflictResolutionHelpButton.Click += new System.EventHandler(this.m_conflictResolutionHelpButton_Click);
            // 
            // m_conflictResolutionDetailButton
            // 
            resources.ApplyResources(this.m_conflictResolutionDetailButton, "m_conflictResolutionDetailButton");
            this.m_conflictResolutionDetailButton.Name = "m_conflictResolutionDetailButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_conflictResolutionDetailButton, ((bool)(resources.GetObject("m_conflictResolutionDetailButton.ShowHelp"))));
            this.m_conflictResolutionDetailButton.Click += new System.EventHandler(this.m_conflictResolutionDetailButton_Click);
            // 
            // m_conflictResolutionFileItemInforLable
            // 
            resources.ApplyResources(this.m_conflictResolutionFileItemInforLable, "m_conflictResolutionFileItemInforLable");
            this.m_conflictResolutionFileItemInforLable.Name = "m_conflictResolutionFileItemInforLable";
            this.m_helpProviderDialog.SetShowHelp(this.m_conflictResolutionFileItemInforLable, ((bool)(resources.GetObject("m_conflictResolutionFileItemInforLable.ShowHelp"))));
            // 
            // m_conflictResolutionPSItemInforLable
            // 
            resources.ApplyResources(this.m_conflictResolutionPSItemInforLable, "m_conflictResolutionPSItemInforLable");
            this.m_conflictResolutionPSItemInforLable.Name = "m_conflictResolutionPSItemInforLable";
            this.m_helpProviderDialog.SetShowHelp(this.m_conflictResolutionPSItemInforLable, ((bool)(resources.GetObject("m_conflictResolutionPSItemInforLable.ShowHelp"))));
            // 
            // m_conflictResolutionFileItemInforGridControl
            // 
            resources.ApplyResources(this.m_conflictResolutionFileItemInforGridControl, "m_conflictResolutionFileItemInforGridControl");
            this.m_conflictResolutionFileItemInforGridControl.MainView = this.m_conflictResolutionFileItemInforGridView;
            this.m_conflictResolutionFileItemInforGridControl.Name = "m_conflictResolutionFileItemInforGridControl";
            this.m_helpProviderDialog.SetShowHelp(this.m_conflictResolutionFileItemInforGridControl, ((bool)(resources.GetObject("m_conflictResolutionFileItemInforGridControl.ShowHelp"))));
            this.m_conflictResolutionFileItemInforGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_conflictResolutionFileItemInforGridView});
            // 
            // m_conflictResolutionFileItemInforGridView
            // 
            this.m_conflictResolutionFileItemInforGridView.Appearance.FocusedCell.BackColor = System.Drawing.SystemColors.Highlight;
            this.m_conflictResolutionFileItemInforGridView.Appearance.FocusedCell.BackColor2 = System.Drawing.SystemColors.InactiveCaption;
            this.m_conflictResolutionFileItemInforGridView.Appearance.FocusedCell.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.m_conflictResolutionFileItemInforGridView.Appearance.FocusedCell.Options.UseBackColor = true;
            this.m_conflictResolutionFileItemInforGridView.Appearance.FocusedCell.Options.UseForeColor = true;
            this.m_conflictResolutionFileItemInforGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
            this.m_conflictResolutionFileItemInforGridView.GridControl = this.m_conflictResolutionFileItemInforGridControl;
            resources.ApplyResources(this.m_conflictResolutionFileItemInforGridView, "m_conflictResolutionFileItemInforGridView");
            this.m_conflictResolutionFileItemInforGridView.Name = "m_conflictResolutionFileItemInforGridView";
            this.m_conflictResolutionFileItemInforGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_conflictResolutionFileItemInforGridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedRow;
            this.m_conflictResolutionFileItemInforGridView.OptionsView.ShowGroupPanel = false;
            // 
            // m_conflictResolutionPSItemInforGridControl
            // 
            resources.ApplyResources(this.m_conflictResolutionPSItemInforGridControl, "m_conflictResolutionPSItemInforGridControl");
            this.m_conflictResolutionPSItemInforGridControl.MainView = this.m_conflictResolutionPSItemInforGridView;
            this.m_conflictResolutionPSItemInforGridControl.Name = "m_conflictResolutionPSItemInforGridControl";
            this.m_helpProviderDialog.SetShowHelp(this.m_conflictResolutionPSItemInforGridControl, ((bool)(resources.GetObject("m_conflictResolutionPSItemInforGridControl.ShowHelp"))));
            this.m_conflictResolutionPSItemInforGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_conflictResolutionPSItemInforGridView});
            // 
            // m_conflictResolutionPSItemInforGridView
            // 
            this.m_conflictResolutionPSItemInforGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
            this.m_conflictResolutionPSItemInforGridView.GridControl = this.m_conflictResolutionPSItemInforGridControl;
            resources.ApplyResources(this.m_conflictResolutionPSItemInforGridView, "m_conflictResolutionPSItemInforGridView");
            this.m_conflictResolutionPSItemInforGridView.Name = "m_conflictResolutionPSItemInforGridView";
            this.m_conflictResolutionPSItemInforGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_conflictResolutionPSItemInforGridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedRow;
            this.m_conflictResolutionPSItemInforGridView.OptionsView.ShowGroupPanel = false;
            // 
            // m_conflictResolutionMethodroupBox
            // 
            resources.ApplyResources(this.m_conflictResolutionMethodroupBox, "m_conflictResolutionMethodroupBox");
            this.m_conflictResolutionMethodroupBox.Controls.Add(this.m_conflictResolutionIgnoreRadioBox);
            this.m_conflictResolutionMethodroupBox.Controls.Add(this.m_conflictResolutionOverwriteRadioBox);
            this.m_conflictResolutionMethodroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_conflictResolutionMethodroupBox.Name = "m_conflictResolutionMethodroupBox";
            this.m_helpProviderDialog.SetShowHelp(this.m_conflictResolutionMethodroupBox, ((bool)(resources.GetObject("m_conflictResolutionMethodroupBox.ShowHelp"))));
            this.m_conflictResolutionMethodroupBox.TabStop = false;
            // 
            // m_conflictResolutionTypeGroupBox
            // 
            resources.ApplyResources(this.m_conflictResolutionTypeGroupBox, "m_conflictResolutionTypeGroupBox");
            this.m_conflictResolutionTypeGroupBox.Controls.Add(this.m_conflictResolutionTypeCheckBox);
            this.m_conflictResolutionTypeGroupBox.Controls.Add(this.m_conflictResolutionTypeReplaceComboBox);
            this.m_conflictResolutionTypeGroupBox.Controls.Add(this.m_conflictResolutionTypeDesTextBox);
            this.m_conflictResolutionTypeGroupBox.Controls.Add(this.m_conflictResolutionTypeDesLable);
            this.m_conflictResolutionTypeGroupBox.Controls.Add(this.m_conflictResolutionTypeReplaceDesLable);
            this.m_conflictResolutionTypeGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_conflictResolutionTypeGroupBox.Name = "m_conflictResolutionTypeGroupBox";
            this.m_helpProviderDialog.SetShowHelp(this.m_conflictResolutionTypeGroupBox, ((bool)(resources.GetObject("m_conflictResolutionTypeGroupBox.ShowHelp"))));
            this.m_conflictResolutionTypeGroupBox.TabStop = false;
            // 
            // m_conflictResolutionTypeCheckBox
            // 
            resources.ApplyResources(this.m_conflictResolutionTypeCheckBox, "m_conflictResolutionTypeCheckBox");
            this.m_conflictResolutionTypeCheckBox.Name = "m_conflictResolutionTypeCheckBox";
            this.m_helpProviderDialog.SetShowHelp(this.m_conflictResolutionTypeCheckBox, ((bool)(resources.GetObject("m_conflictResolutionTypeCheckBox.ShowHelp"))));
            // 
            // m_conflictResolutionTypeReplaceComboBox
            // 
            resources.ApplyResources(this.m_conflictResolutionTypeReplaceComboBox, "m_conflictResolutionTypeReplaceComboBox");
            this.m_conflictResolutionTypeReplaceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_conflictResolutionTypeReplaceComboBox.Name = "m_conflictResolutionTypeReplaceComboBox";
            this.m_helpProviderDialog.SetShowHelp(this.m_conflictResolutionTypeReplaceComboBox, ((bool)(resources.GetObject("m_conflictResolutionTypeReplaceComboBox.ShowHelp"))));
            this.m_conflictResolutionTypeReplaceComboBox.Sorted = true;
            // 
            // m_conflictResolutionTypeDesTextBox
            // 
            this.m_conflictResolutionTypeDesTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.m_conflictResolutionTypeDesTextBox, "m_conflictResolutionTypeDesTextBox");
            this.m_conflictResolutionTypeDesTextBox.Name = "m_conflictResolutionTypeDesTextBox";
            this.m_conflictResolutionTypeDesTextBox.ReadOnly = true;
            this.m_helpProviderDialog.SetShowHelp(this.m_conflictResolutionTypeDesTextBox, ((bool)(resources.GetObject("m_conflictResolutionTypeDesTextBox.ShowHelp"))));
            // 
            // m_conflictResolutionTypeDesLable
            // 
            this.m_conflictResolutionTypeDesLable.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.m_conflictResolutionTypeDesLable, "m_conflictResolutionTypeDesLable");
            this.m_conflictResolutionTypeDesLable.Name = "m_conflictResolutionTypeDesLable";
            this.m_helpProviderDialog.SetShowHelp(this.m_conflictResolutionTypeDesLable, ((bool)(resources.GetObject("m_conflictResolutionTypeDesLable.ShowHelp"))));
            // 
            // m_conflictResolutionTypeReplaceDesLable
            // 
            resources.ApplyResources(this.m_conflictResolutionTypeReplaceDesLable, "m_conflictResolutionTypeReplaceDesLable");
            this.m_conflictResolutionTypeReplaceDesLable.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_conflictResolutionTypeReplaceDesLable.Name = "m_conflictResolutionTypeReplaceDesLable";
            this.m_helpProviderDialog.SetShowHelp(this.m_conflictResolutionTypeReplaceDesLable, ((bool)(resources.GetObject("m_conflictResolutionTypeReplaceDesLable.ShowHelp"))));
            // 
            // m_conflictResolutionUOMGroupBox
            // 
            resources.ApplyResources(this.m_conflictResolutionUOMGroupBox, "m_conflictResolutionUOMGroupBox");
            this.m_conflictResolutionUOMGroupBox.Controls.Add(this.m_conflictResolutionUOMCheckBox);
            this.m_conflictResolutionUOMGroupBox.Controls.Add(this.m_conflictResolutionUOMReplaceComboBox);
            this.m_conflictResolutionUOMGroupBox.Controls.Add(this.m_conflictResolutionUOMDesTextBox);
            this.m_conflictResolutionUOMGroupBox.Controls.Add(this.m_conflictResolutionUOMDesLable);
            this.m_conflictResolutionUOMGroupBox.Controls.Add(this.m_conflictResolutionUOMReplaceDesLable);
            this.m_conflictResolutionUOMGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_conflictResolutionUOMGroupBox.Name = "m_conflictResolutionUOMGroupBox";
            this.m_helpProviderDialog.SetShowHelp(this.m_conflictResolutionUOMGroupBox, ((bool)(resources.GetObject("m_conflictResolutionUOMGroupBox.ShowHelp"))));
            this.m_conflictResolutionUOMGroupBox.TabStop = false;
            // 
            // m_conflictResolutionUOMCheckBox
            // 
            resources.ApplyResources(this.m_conflictResolutionUOMCheckBox, "m_conflictResolutionUOMCheckBox");
            this.m_conflictResolutionUOMCheckBox.Name = "m_conflictResolutionUOMCheckBox";
            this.m_helpProviderDialog.SetShowHelp(this.m_conflictResolutionUOMCheckBox, ((bool)(resources.GetObject("m_conflictResolutionUOMCheckBox.ShowHelp"))));
            // 
            // m_conflictResolutionUOMReplaceComboBox
            // 
            resources.ApplyResources(this.m_conflictResolutionUOMReplaceComboBox, "m_conflictResolutionUOMReplaceComboBox");
            this.m_conflictResolutionUOMReplaceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_conflictResolutionUOMReplaceComboBox.Name = "m_conflictResolutionUOMReplaceComboBox";
            this.m_helpProviderDialog.SetShowHelp(this.m_conflictResolutionUOMReplaceComboBox, ((bool)(resources.GetObject("m_conflictResolutionUOMReplaceComboBox.ShowHelp"))));
            this.m_conflictResolutionUOMReplaceComboBox.Sorted = true;
            // 
            // m_conflictResolutionUOMDesTextBox
            // 
            this.m_conflictResolutionUOMDesTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.m_conflictResolutionUOMDesTextBox, "m_conflictResolutionUOMDesTextBox");
            this.m_conflictResolutionUOMDesTextBox.Name = "m_conflictResolutionUOMDesTextBox";
            this.m_conflictResolutionUOMDesTextBox.ReadOnly = true;
            this.m_helpProviderDialog.SetShowHelp(this.m_conflictResolutionUOMDesTextBox, ((bool)(resources.GetObject("m_conflictResolutionUOMDesTextBox.ShowHelp"))));
            // 
            // m_conflictResolutionUOMDesLable
            // 
            this.m_conflictResolutionUOMDesLable.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.m_conflictResolutionUOMDesLable, "m_conflictResolutionUOMDesLable");
            this.m_conflictResolutionUOMDesLable.Name = "m_conflictResolutionUOMDesLable";
            this.m_helpProviderDialog.SetShowHelp(this.m_conflictResolutionUOMDesLable, ((bool)(resources.GetObject("m_conflictResolutionUOMDesLable.ShowHelp"))));
            // 
            // m_conflictResolutionUOMReplaceDesLable
            // 
            resources.ApplyResources(this.m_conflictResolutionUOMReplaceDesLable, "m_conflictResolutionUOMReplaceDesLable");
            this.m_conflictResolutionUOMReplaceDesLable.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_conflictResolutionUOMReplaceDesLable.Name = "m_conflictResolutionUOMReplaceDesLable";
            this.m_helpProviderDialog.SetShowHelp(this.m_conflictResolutionUOMReplaceDesLable, ((bool)(resources.GetObject("m_conflictResolutionUOMReplaceDesLable.ShowHelp"))));
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label7.Name = "label7";
            this.m_helpProviderDialog.SetShowHelp(this.label7, ((bool)(resources.GetObject("label7.ShowHelp"))));
            // 
            // m_conflictResolutionLabel
            // 
            resources.ApplyResources(this.m_conflictResolutionLabel, "m_conflictResolutionLabel");
            this.m_conflictResolutionLabel.Name = "m_conflictResolutionLabel";
            this.m_helpProviderDialog.SetShowHelp(this.m_conflictResolutionLabel, ((bool)(resources.GetObject("m_conflictResolutionLabel.ShowHelp"))));
            // 
            // ConflictResolutionForm
            // 
            this.AcceptButton = this.m_conflictResolutionDoneButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.m_conflictResolutionCancelButton;
            this.Controls.Add(this.label7);
            this.Controls.Add(this.m_conflictResolutionLabel);
            this.Controls.Add(this.m_conflictResolutionPSItemInforGridControl);
            this.Controls.Add(this.m_conflictResolutionTypeGroupBox);
            this.Controls.Add(this.m_conflictResolutionUOMGroupBox);
            this.Controls.Add(this.m_conflictResolutionMethodroupBox);
            this.Controls.Add(this.m_conflictResolutionFileItemInforLable);
            this.Controls.Add(this.m_conflictResolutionPSItemInforLable);
            this.Controls.Add(this.m_conflictResolutionFileItemInforGridControl);
            this.Controls.Add(this.m_conflictResolutionDetailButton);
            this.Controls.Add(this.m_conflictResolutionHelpButton);
            this.Controls.Add(this.m_conflictResolutionCancelButton);
            this.Controls.Add(this.m_conflictResolutionDoneButton);
            this.Controls.Add(this.m_conflictResolutionTitleLable);
            this.HelpKeyword = "ID_ConflictResolutionDlg.htm";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "ConflictResolutionForm";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.ConflictResolutionForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_conflictResolutionFileItemInforGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_conflictResolutionFileItemInforGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_conflictResolutionPSItemInforGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_conflictResolutionPSItemInforGridView)).EndInit();
            this.m_conflictResolutionMethodroupBox.ResumeLayout(false);
            this.m_conflictResolutionTypeGroupBox.ResumeLayout(false);
            this.m_conflictResolutionTypeGroupBox.PerformLayout();
            this.m_conflictResolutionUOMGroupBox.ResumeLayout(false);
            this.m_conflictResolutionUOMGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label m_conflictResolutionTitleLable;
        private System.Windows.Forms.Label m_conflictResolutionFileItemInforLable;
        private System.Windows.Forms.Label m_conflictResolutionPSItemInforLable;
        private System.Windows.Forms.RadioButton m_conflictResolutionOverwriteRadioBox;
        private System.Windows.Forms.RadioButton m_conflictResolutionIgnoreRadioBox;
        private System.Windows.Forms.Button m_conflictResolutionDoneButton;
        private System.Windows.Forms.Button m_conflictResolutionCancelButton;
        private System.Windows.Forms.Button m_conflictResolutionHelpButton;
        private System.Windows.Forms.Button m_conflictResolutionDetailButton;
        private DevExpress.XtraGrid.GridControl m_conflictResolutionFileItemInforGridControl;
        private DevExpress.XtraGrid.GridControl m_conflictResolutionPSItemInforGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView m_conflictResolutionFileItemInforGridView;
        private DevExpress.XtraGrid.Views.Grid.GridView m_conflictResolutionPSItemInforGridView;
        /// <summary>
        /// The state fields below are declared here but used by the logic file: the caller fills
        /// the item and the list, and Done builds the update list and stores the response.
        /// </summary>
        private System.Collections.Generic.List<ImportExport.Objects.ItemInfo> m_itemInfoList;
        private ImportExport.Objects.BOMItemInfo m_rootBOMItemInfo;
        private ImportExport.Objects.ItemInfo m_itemInfo;
        /// <summary>
        /// Null until Done queues something, and reset to null at the start of every Done.
        /// </summary>
        private System.Collections.Generic.List< ImportExport.Objects.ItemInfo> m_toBeUpdatedItemInfoList;
        /// <summary>
        /// The latest stored revision, fetched again each time the details are toggled.
        /// </summary>
        private Services.Item.ItemRevision m_itemRevision;
        private Objects.PkgItemsAndBOM m_updateInfo;
        private System.Windows.Forms.GroupBox m_conflictResolutionMethodroupBox;
        private System.Windows.Forms.GroupBox m_conflictResolutionTypeGroupBox;
        private System.Windows.Forms.CheckBox m_conflictResolutionTypeCheckBox;
        private System.Windows.Forms.ComboBox m_conflictResolutionTypeReplaceComboBox;
        private System.Windows.Forms.TextBox m_conflictResolutionTypeDesTextBox;
        private System.Windows.Forms.Label m_conflictResolutionTypeDesLable;
        private System.Windows.Forms.Label m_conflictResolutionTypeReplaceDesLable;
        private System.Windows.Forms.GroupBox m_conflictResolutionUOMGroupBox;
        private System.Windows.Forms.CheckBox m_conflictResolutionUOMCheckBox;
        private System.Windows.Forms.ComboBox m_conflictResolutionUOMReplaceComboBox;
        private System.Windows.Forms.TextBox m_conflictResolutionUOMDesTextBox;
        private System.Windows.Forms.Label m_conflictResolutionUOMDesLable;
        private System.Windows.Forms.Label m_conflictResolutionUOMReplaceDesLable;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label m_conflictResolutionLabel;
    }
}
