/*
 * Shows batch-plot options in a modal dialog and stores them in the static PlotOptionSettings. On
 * Load the controls are filled from the settings. RefreshWatermarkGroupBox then enables only the
 * inputs of the selected watermark option, and it rebuilds the property combo whenever the
 * property-based option is checked. The three watermark check edits share radio group 1, so
 * checking one clears the others, and the handlers wired to them run the refresh again. OK rejects
 * blank custom text, then SaveOptionsSettings writes the settings before DialogResult closes the
 * dialog. Cancel closes through its preset DialogResult and writes nothing.
 */
namespace Connectivity.Explorer.BatchPlot
{
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraEditors.Controls;
    using Connectivity.Common;
    using Connectivity.Explorer.Framework;
    using Connectivity.Explorer.Foundation;
    using Connectivity.Explorer.BatchPlot.Properties;
    using Autodesk.DataManagement.Client.Framework.Forms;
    using PropertyDefinition = Connectivity.Request.Foundation.Currency.PropertyDefinition;
    using static Connectivity.Request.Foundation.Currency.PropertyDefinitionDataTypes;

    /// <summary>
    /// Options dialog for batch plotting. It loads its controls from PlotOptionSettings when shown
    /// and writes them back only when OK passes validation; Cancel saves nothing.
    /// </summary>
    public class PlotOptionsDialog : Connectivity.Explorer.Framework.XtraExplorerDialog
    {
        /// <summary>
        /// Created in InitializeComponent and disposed in Dispose. It stays null until
        /// InitializeComponent runs, which is why Dispose checks it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.GroupControl m_generalGroupBox;
        private DevExpress.XtraEditors.SimpleButton m_includePlotStampButton;
        private DevExpress.XtraEditors.CheckEdit m_includePlotStampCheckBox;
        private DevExpress.XtraEditors.CheckEdit m_plotViaDWFCheckBox;
        private DevExpress.XtraEditors.GroupControl m_watermarkGroupBox;
        private DevExpress.XtraEditors.SimpleButton m_customWatermarkConfigButton;
        private DevExpress.XtraEditors.SimpleButton m_propBasedWatermarkConfigButton;
        private DevExpress.XtraEditors.CheckEdit m_customWatermarkRadioButton;
        private DevExpress.XtraEditors.CheckEdit m_propBasedWatermarkRadioButton;
        private DevExpress.XtraEditors.CheckEdit m_noWatermarkRadioButton;
        private DevExpress.XtraEditors.TextEdit m_customWatermarkTextBox;
        private DevExpress.XtraEditors.SimpleButton m_okButton;
        private DevExpress.XtraEditors.SimpleButton m_cancelButton;
        private DevExpress.XtraEditors.SimpleButton m_helpButton;
        /// <summary>
        /// Shows the empty-text error beside the custom text box. OK sets the error and any edit of
        /// the text clears it. Its ContainerControl is the dialog itself.
        /// </summary>
        private Connectivity.Common.ExtendedErrorProvider m_extendedErrorProvider;
        /// <summary>
        /// Each item's value is a PropertyDefinition, and SaveOptionsSettings reads SystemName from
        /// the value of the selected item.
        /// </summary>
        private DevExpress.XtraEditors.ImageComboBoxEdit m_propBasedWatermarkComboBoxEdit;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;


		/// <summary>
		/// Only builds the controls. Saved settings are read later in the Load handler, so the
		/// controls show no stored values until the form loads.
		/// </summary>
		public PlotOptionsDialog()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Checking a radio here fires CheckedChanged handlers that already refresh. The explicit
        /// refresh at the end still covers a WatermarkType that checks nothing new, where no event
        /// would fire.
        /// </summary>
        private void PlotOptionsDialog_Load(object sender, EventArgs e)
        {
            this.m_plotViaDWFCheckBox.Checked = PlotOptionSettings.PlotViaDwf;
            this.m_includePlotStampCheckBox.Checked = PlotOptionSettings.IncludePlotStamp;

            // Set directly because assigning Checked an unchanged value raises no CheckedChanged,
            // so the handler cannot be relied on here.
            this.m_includePlotStampButton.Enabled = PlotOptionSettings.IncludePlotStamp;

            // A value that matches no case checks no radio here, so the radios keep the state the
            // designer gave them.
            switch (PlotOptionSettings.WatermarkType)
            {
                case PlotOptionSettings.WatermarkTypes.NoWatermark:
                    this.m_noWatermarkRadioButton.Checked = true;
                    break;
                case PlotOptionSettings.WatermarkTypes.PropertyBasedWatermark:
                    this.m_propBasedWatermarkRadioButton.Checked = true;
                    break;
                case PlotOptionSettings.WatermarkTypes.CustomWatermark:
                    this.m_customWatermarkRadioButton.Checked = true;
                    // Text is restored only for the custom type, so the box starts empty for the
                    // other types.
                    this.m_customWatermarkTextBox.Text = PlotOptionSettings.WatermarkText;
                    break;
            }

            // Refresh the watermark-related UI controls
            RefreshWatermarkGroupBox();
        }


        /// <summary>
        /// The stamp settings button is usable only while the stamp is included, both after load
        /// and after every toggle.
        /// </summary>
        private void m_includePlotStampCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.m_includePlotStampButton.Enabled = this.m_includePlotStampCheckBox.Checked;
        }
		
		
        /// <summary>
        /// Fires when this option becomes checked and also when checking another option in radio
        /// group 1 clears it.
        /// </summary>
        private void m_noWatermarkRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            RefreshWatermarkGroupBox();
        }


        private void m_propBasedWatermarkRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            RefreshWatermarkGroupBox();
        }


        private void m_customWatermarkRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            RefreshWatermarkGroupBox();
        }


        /// <summary>
        /// OK is also the form's AcceptButton, so pressing Enter runs this same check. Blank text
        /// such as "   " trims to length 0, which keeps the dialog open and leaves the settings
        /// unchanged.
        /// </summary>
        private void m_okButton_Click(object sender, EventArgs e)
        {
			// Validation: ensure that, if custom watermark is selected, it is not empty
            if (m_customWatermarkRadioButton.Checked && m_customWatermarkTextBox.Text.Trim().Length == 0)
            {
                // Clear out any property mapping-related error
                m_extendedErrorProvider.SetError(this.m_customWatermarkTextBox, null);

                // Perform adjustments to the error provider parameters
                // NOTE: This is done here since alignment and padding may have been
                // changed by property mapping in results tree
                m_extendedErrorProvider.SetIconAlignment(this.m_customWatermarkTextBox, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
                // Icon 2 px right of the box, blinking every 250 ms, and only when the error text
                // differs from the one shown.
                m_extendedErrorProvider.SetIconPadding(this.m_customWatermarkTextBox, 2);
                m_extendedErrorProvider.BlinkRate = 250;
                m_extendedErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;

                // Show the error
                m_extendedErrorProvider.SetError(this.m_customWatermarkTextBox, Resources.CustomWatermarkTextEmptyError);
                // The error appears both beside the box and in a message box.
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(Resources.CustomWatermarkTextEmptyError,
                                                        BatchPlotApp.Instance.DialogTitleText);

                // Bail out
                return;
            }

            // Save first, then set DialogResult, which closes the modal dialog.
            SaveOptionsSettings();
            this.DialogResult = DialogResult.OK;
        }


        /// <summary>
        /// The stamp settings dialog's result is ignored here, and this dialog reads nothing back
        /// from it.
        /// </summary>
        private void m_includePlotStampButton_Click(object sender, EventArgs e)
        {
            PlotStampSettingsDialog settingsDialog = new PlotStampSettingsDialog();
            settingsDialog.ShowDialog();
        }


        private void m_customWatermarkButton_Click(object sender, EventArgs e)
        {
            // The same settings dialog serves both watermark kinds; only the extender passed in
            // differs.
            CustomWatermarkSettingsDialog settingsDialog = new CustomWatermarkSettingsDialog(new CustomWatermarkSettingsDialogExtender());
            settingsDialog.ShowDialog();
        }
		

        /// <summary>
        /// Opens the same modal settings dialog as the custom button, and its result is likewise
        /// not read back by this dialog.
        /// </summary>
        private void m_propBasedWatermarkConfigButton_Click(object sender, EventArgs e)
		{
			CustomWatermarkSettingsDialog settingsDialog = new CustomWatermarkSettingsDialog(new PropertyBasedWatermarkSettingsDialogExtender());
            settingsDialog.ShowDialog();
        }


        /// <summary>
        /// Any edit removes the empty-text error icon until OK validates again.
        /// </summary>
        private void OnWatermarkTextChanged(object sender, EventArgs e)
        {
            // Clear out any validation error (if any)
            this.m_extendedErrorProvider.SetError(this.m_customWatermarkTextBox, null);
        }


        /// <summary>
        /// Enables only the controls of the checked watermark option and fills the property list
        /// when that option is checked.
        /// </summary>
        private void RefreshWatermarkGroupBox()
        {
            // Enable/disable appropriate controls based on selected radio button
            m_propBasedWatermarkConfigButton.Enabled = m_propBasedWatermarkRadioButton.Checked;
            m_propBasedWatermarkComboBoxEdit.Enabled = m_propBasedWatermarkRadioButton.Checked;
            m_customWatermarkConfigButton.Enabled = m_customWatermarkRadioButton.Checked;
            m_customWatermarkTextBox.Enabled = m_customWatermarkRadioButton.Checked;

            // Nothing is rebuilt while this option is unchecked, so the combo keeps its last items
            // while it is disabled.
            if (m_propBasedWatermarkRadioButton.Checked)
            {
                // The list is rebuilt on every refresh while this option is checked. BeginUpdate
                // and EndUpdate bracket the clear, add and select steps.
                m_propBasedWatermarkComboBoxEdit.Properties.Items.BeginUpdate();
                m_propBasedWatermarkComboBoxEdit.Properties.Items.Clear();

                // Only FILE property definitions are listed. They are sorted so the combo order
                // does not depend on the order the dictionary returns.
                List<PropertyDefinition> availablePropDefs = new List<PropertyDefinition>(FoundationRequestWrapper.GetPropertyDefinitions("FILE").Values);
                availablePropDefs.Sort(new PropertyDefinitionComparer());

                // The capacity is the full count of definitions. Skipped entries only leave some
                // capacity unused.
                List<ImageComboBoxItem> availablePropItems = new List<ImageComboBoxItem>(availablePropDefs.Count);
                ImageComboBoxItem currentlyAssociatedPropItem = null;
                // The saved key is compared below with each definition's SystemName, not with the
                // DisplayName shown to the user.
                String currentlyAssociatedPropKey = PlotOptionSettings.WatermarkPropBasedKey;
                
                foreach (PropertyDefinition propDef in availablePropDefs)
                {
                    // Null entries and Behavior-typed definitions are never offered as watermark
                    // sources.
                    if (propDef == null || propDef.DataType == PropertyDefinition.EDataType.Behavior)
                        continue;

                    // The combo shows DisplayName, and the definition object itself is kept as the
                    // item's value.
                    ImageComboBoxItem item = new ImageComboBoxItem(propDef.DisplayName, propDef);
                    availablePropItems.Add(item);

                    // Matching is case-insensitive and culture-invariant, and the first match wins
                    // if system names repeat.
                    if (currentlyAssociatedPropItem == null &&
                        string.Compare(propDef.SystemName, currentlyAssociatedPropKey, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        currentlyAssociatedPropItem = item;
                    }
                }

                m_propBasedWatermarkComboBoxEdit.Properties.Items.AddRange(availablePropItems);

                // With no match, for example a saved key that is absent from the listed
                // definitions, the first sorted item is selected instead. Pressing OK then stores
                // that item's key.
                if (currentlyAssociatedPropItem != null)
                    m_propBasedWatermarkComboBoxEdit.SelectedItem = currentlyAssociatedPropItem;
                else
                    m_propBasedWatermarkComboBoxEdit.SelectedIndex = 0;

                m_propBasedWatermarkComboBoxEdit.Properties.Items.EndUpdate();
            }
        }


        /// <summary>
        /// Copies the dialog state into PlotOptionSettings. It is called only after validation.
        /// </summary>
        private void SaveOptionsSettings()
        {
            // Assign only on change so unchanged options are not rewritten.
            if (PlotOptionSettings.PlotViaDwf != m_plotViaDWFCheckBox.Checked)
            {
                PlotOptionSettings.PlotViaDwf = m_plotViaDWFCheckBox.Checked;
            }

            if (PlotOptionSettings.IncludePlotStamp != m_includePlotStampCheckBox.Checked)
            {
                PlotOptionSettings.IncludePlotStamp = m_includePlotStampCheckBox.Checked;
            }

            // Only the fields of the selected type are written. For example, a saved custom text
            // stays stored after switching to no watermark.
            if (m_noWatermarkRadioButton.Checked)
            {
                PlotOptionSettings.WatermarkType = PlotOptionSettings.WatermarkTypes.NoWatermark;
            }
            else if (m_propBasedWatermarkRadioButton.Checked)
            {
                PlotOptionSettings.WatermarkType = PlotOptionSettings.WatermarkTypes.PropertyBasedWatermark;
                // The double cast expects the selected item to be one of the ImageComboBoxItems
                // built by RefreshWatermarkGroupBox, each holding a PropertyDefinition.
                PlotOptionSettings.WatermarkPropBasedKey = ((PropertyDefinition)((ImageComboBoxItem)m_propBasedWatermarkComboBoxEdit.SelectedItem).Value).SystemName;
            }
            else if (m_customWatermarkRadioButton.Checked)
            {
                PlotOptionSettings.WatermarkType = PlotOptionSettings.WatermarkTypes.CustomWatermark;
                // Stored untrimmed. Trim at the validation step only tests for emptiness, so "
                // DRAFT " is saved with its spaces.
                PlotOptionSettings.WatermarkText = m_customWatermarkTextBox.Text;
            }
        }


        /// <summary>
        /// ShowHelp is not defined in this class. The help keyword and navigator it relies on are
        /// set on m_helpProviderDialog in InitializeComponent.
        /// </summary>
        private void m_helpButton_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }


        /// <summary>
        /// The designer container is disposed only on explicit disposal. When disposing is false it
        /// is skipped, and the call goes straight to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// The BeginInit and SuspendLayout calls hold off initialization and layout until every
        /// property is set. The matching EndInit and ResumeLayout calls at the end must stay paired
        /// with them. Text, size and position come mostly from the form's resources through
        /// ApplyResources. Event handlers are wired here, including Load, which is what fills the
        /// controls from the settings.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlotOptionsDialog));
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.m_generalGroupBox = new DevExpress.XtraEditors.GroupControl();
            this.m_includePlotStampButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_includePlotStampCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_plotViaDWFCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_watermarkGroupBox = new DevExpress.XtraEditors.GroupControl();
            this.m_propBasedWatermarkComboBoxEdit = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.m_customWatermarkTextBox = new DevExpress.XtraEditors.TextEdit();
            this.m_customWatermarkConfigButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_propBasedWatermarkConfigButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_customWatermarkRadioButton = new DevExpress.XtraEditors.CheckEdit();
            this.m_propBasedWatermarkRadioButton = new DevExpress.XtraEditors.CheckEdit();
            this.m_noWatermarkRadioButton = new DevExpress.XtraEditors.CheckEdit();
            this.m_okButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_helpButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_extendedErrorProvider = new Connectivity.Common.ExtendedErrorProvider();
            ((System.ComponentModel.ISupportInitialize)(this.m_generalGroupBox)).BeginInit();
            this.m_generalGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_includePlotStampCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_plotViaDWFCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_watermarkGroupBox)).BeginInit();
            this.m_watermarkGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_propBasedWatermarkComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_customWatermarkTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_customWatermarkRadioButton.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_propBasedWatermarkRadioButton.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_noWatermarkRadioButton.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_extendedErrorProvider)).BeginInit();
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
            // m_generalGroupBox
            // 
            resources.ApplyResources(this.m_generalGroupBox, "m_generalGroupBox");
            this.m_generalGroupBox.Controls.Add(this.m_includePlotStampButton);
            this.m_generalGroupBox.Controls.Add(this.m_includePlotStampCheckBox);
            this.m_generalGroupBox.Controls.Add(this.m_plotViaDWFCheckBox);
            this.m_generalGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Light;
            this.m_generalGroupBox.Name = "m_generalGroupBox";
            // 
            // m_includePlotStampButton
            // 
            resources.ApplyResources(this.m_includePlotStampButton, "m_includePlotStampButton");
            this.m_includePlotStampButton.Name = "m_includePlotStampButton";
            this.m_includePlotStampButton.Click += new System.EventHandler(this.m_includePlotStampButton_Click);
            // 
            // m_includePlotStampCheckBox
            // 
            resources.ApplyResources(this.m_includePlotStampCheckBox, "m_includePlotStampCheckBox");
            this.m_includePlotStampCheckBox.Name = "m_includePlotStampCheckBox";
            this.m_includePlotStampCheckBox.Properties.AutoWidth = true;
            this.m_includePlotStampCheckBox.Properties.Caption = resources.GetString("m_includePlotStampCheckBox.Properties.Caption");
            this.m_includePlotStampCheckBox.CheckedChanged += new System.EventHandler(this.m_includePlotStampCheckBox_CheckedChanged);
            // 
            // m_plotViaDWFCheckBox
            // 
            resources.ApplyResources(this.m_plotViaDWFCheckBox, "m_plotViaDWFCheckBox");
            this.m_plotViaDWFCheckBox.Name = "m_plotViaDWFCheckBox";
            this.m_plotViaDWFCheckBox.Properties.AutoWidth = true;
            this.m_plotViaDWFCheckBox.Properties.Caption = resources.GetString("m_plotViaDWFCheckBox.Properties.Caption");
            // 
            // m_watermarkGroupBox
            // 
            resources.ApplyResources(this.m_watermarkGroupBox, "m_watermarkGroupBox");
            this.m_watermarkGroupBox.Controls.Add(this.m_propBasedWatermarkComboBoxEdit);
            this.m_watermarkGroupBox.Controls.Add(this.m_customWatermarkTextBox);
            this.m_watermarkGroupBox.Controls.Add(this.m_customWatermarkConfigButton);
            this.m_watermarkGroupBox.Controls.Add(this.m_propBasedWatermarkConfigButton);
            this.m_watermarkGroupBox.Controls.Add(this.m_customWatermarkRadioButton);
            this.m_watermarkGroupBox.Controls.Add(this.m_propBasedWatermarkRadioButton);
            this.m_watermarkGroupBox.Controls.Add(this.m_noWatermarkRadioButton);
            this.m_watermarkGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Light;
            this.m_watermarkGroupBox.Name = "m_watermarkGroupBox";
            // 
            // m_propBasedWatermarkComboBoxEdit
            // 
            resources.ApplyResources(this.m_propBasedWatermarkComboBoxEdit, "m_propBasedWatermarkComboBoxEdit");
            this.m_propBasedWatermarkComboBoxEdit.Name = "m_propBasedWatermarkComboBoxEdit";
            this.m_propBasedWatermarkComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_propBasedWatermarkComboBoxEdit.Properties.Buttons"))))});
            // 
            // m_customWatermarkTextBox
            // 
            resources.ApplyResources(this.m_customWatermarkTextBox, "m_customWatermarkTextBox");
            this.m_customWatermarkTextBox.Name = "m_customWatermarkTextBox";
            this.m_customWatermarkTextBox.TextChanged += new System.EventHandler(this.OnWatermarkTextChanged);
            // 
            // m_customWatermarkConfigButton
            // 
            resources.ApplyResources(this.m_customWatermarkConfigButton, "m_customWatermarkConfigButton");
            this.m_customWatermarkConfigButton.Name = "m_customWatermarkConfigButton";
            this.m_customWatermarkConfigButton.Click += new System.EventHandler(this.m_customWatermarkButton_Click);
            // 
            // m_propBasedWatermarkConfigButton
            // 
            resources.ApplyResources(this.m_propBasedWatermarkConfigButton, "m_propBasedWatermarkConfigButton");
            this.m_propBasedWatermarkConfigButton.Name = "m_propBasedWatermarkConfigButton";
            this.m_propBasedWatermarkConfigButton.Click += new System.EventHandler(this.m_propBasedWatermarkConfigButton_Click);
            // 
            // m_customWatermarkRadioButton
            // 
            resources.ApplyResources(this.m_customWatermarkRadioButton, "m_customWatermarkRadioButton");
            this.m_customWatermarkRadioButton.Name = "m_customWatermarkRadioButton";
            this.m_customWatermarkRadioButton.Properties.AutoWidth = true;
            this.m_customWatermarkRadioButton.Properties.Caption = resources.GetString("m_customWatermarkRadioButton.Properties.Caption");
            this.m_customWatermarkRadioButton.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgRadioItem;
            this.m_customWatermarkRadioButton.Properties.RadioGroupIndex = 1;
            this.m_customWatermarkRadioButton.TabStop = false;
            this.m_customWatermarkRadioButton.CheckedChanged += new System.EventHandler(this.m_customWatermarkRadioButton_CheckedChanged);
            // 
            // m_propBasedWatermarkRadioButton
            // 
            resources.ApplyResources(this.m_propBasedWatermarkRadioButton, "m_propBasedWatermarkRadioButton");
            this.m_propBasedWatermarkRadioButton.Name = "m_propBasedWatermarkRadioButton";
            this.m_propBasedWatermarkRadioButton.Properties.AutoWidth = true;
            this.m_propBasedWatermarkRadioButton.Properties.Caption = resources.GetString("m_propBasedWatermarkRadioButton.Properties.Caption");
            this.m_propBasedWatermarkRadioButton.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgRadioItem;
            this.m_propBasedWatermarkRadioButton.Properties.RadioGroupIndex = 1;
            this.m_propBasedWatermarkRadioButton.TabStop = false;
            // 
            // m_noWatermarkRadioButton
            // 
            resources.ApplyResources(this.m_noWatermarkRadioButton, "m_noWatermarkRadioButton");
            this.m_noWatermarkRadioButton.Name = "m_noWatermarkRadioButton";
            this.m_noWatermarkRadioButton.Properties.AutoWidth = true;
            this.m_noWatermarkRadioButton.Properties.Caption = resources.GetString("m_noWatermarkRadioButton.Properties.Caption");
            this.m_noWatermarkRadioButton.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.SvgRadioItem;
            this.m_noWatermarkRadioButton.Properties.RadioGroupIndex = 1;
            this.m_noWatermarkRadioButton.TabStop = false;
            this.m_noWatermarkRadioButton.CheckedChanged += new System.EventHandler(this.m_noWatermarkRadioButton_CheckedChanged);
            // 
            // m_okButton
            // 
            resources.ApplyResources(this.m_okButton, "m_okButton");
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
            // 
            // m_cancelButton
            // 
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Name = "m_cancelButton";
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
            // 
            // m_extendedErrorProvider
            // 
            this.m_extendedErrorProvider.ContainerControl = this;
            // 
            // PlotOptionsDialog
            // 
            this.AcceptButton = this.m_okButton;
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.Controls.Add(this.m_helpButton);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_watermarkGroupBox);
            this.Controls.Add(this.m_generalGroupBox);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.HelpKeyword = "ID_plotmanageroptions.htm";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.LookAndFeel.SkinName = "DevExpress Style";
            this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            this.LookAndFeel.UseWindowsXPTheme = true;
            this.Name = "PlotOptionsDialog";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.PlotOptionsDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_generalGroupBox)).EndInit();
            this.m_generalGroupBox.ResumeLayout(false);
            this.m_generalGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_includePlotStampCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_plotViaDWFCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_watermarkGroupBox)).EndInit();
            this.m_watermarkGroupBox.ResumeLayout(false);
            this.m_watermarkGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_propBasedWatermarkComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_customWatermarkTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_customWatermarkRadioButton.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_propBasedWatermarkRadioButton.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_noWatermarkRadioButton.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_extendedErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
