/*
 * Collects a new unit of measure's name, symbol, base unit and multiplier, checks them against the
 * units the owning manage-units dialog already knows, and creates the unit through that dialog's
 * metricMgr. On Load, LoadUnits caches every unit and every base unit and fills the base-unit
 * combo with base-unit abbreviations. Clicking OK builds a fresh UnitOfMeasure and has
 * CheckInputValue validate the fields and copy them into it. Only if that succeeds is the unit
 * created, DialogResult set to OK and the form closed. Errors appear beside the fields through the
 * ErrorProvider, and the new-family check box turns off base-unit and multiplier input so the unit
 * becomes its own base with a factor of 1.
 */
using SkinUtils = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using System;
using System.Windows.Forms;
using System.ComponentModel;

using DevExpress.XtraEditors;

using Autodesk.DataManagement.Client.Framework.Forms;

using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item.Admin
{
    public class AddUnitDialog : Connectivity.Explorer.Framework.XtraExplorerDialog
    {
        private DevExpress.XtraEditors.LabelControl m_labelName;
        private DevExpress.XtraEditors.LabelControl m_labelSymbol;
        private DevExpress.XtraEditors.LabelControl m_labelBaseUnit;
        private DevExpress.XtraEditors.LabelControl m_labelMultiplier;
        private System.ComponentModel.IContainer components;
        private ErrorProvider m_errProv;
        private SimpleButton m_btnOk;
        private SimpleButton m_btnCancel;
        private SimpleButton m_btnHelp;
        /// <summary>
        /// Owner cast to ManageUnitsDialog. Its metricMgr supplies both unit lists and performs the
        /// creation.
        /// </summary>
        private ManageUnitsDialog m_explorerDlg;
        /// <summary>
        /// Every existing unit, replaced by LoadUnits. CheckInputValue scans it for duplicate names
        /// and symbols.
        /// </summary>
        private  System.Collections.Generic.List<Connectivity.Services.Item. UnitOfMeasure> m_allUnitsList = new System.Collections.Generic.List<UnitOfMeasure>();
        /// <summary>
        /// Base units only. Their abbreviations fill the combo, and the selected text is mapped
        /// back to an Id through this list.
        /// </summary>
        private System.Collections.Generic.List<Connectivity.Services.Item.UnitOfMeasure> m_baseUnitList = new System.Collections.Generic.List<UnitOfMeasure>();
        private CheckEdit m_addUnitNewFamilyCheckBox;
        private ComboBoxEdit m_addUintSelectBaseUnitComboBox;
        private TextEdit m_txtName;
        private TextEdit m_txtSymbol;
        private TextEdit m_txtMultiplier;

        #region Constructors and Dispose
        /// <summary>
        /// The Load handler is attached here, so units are fetched when the form is first shown,
        /// after the owner has been stored.
        /// </summary>
        public AddUnitDialog(Connectivity.Explorer.Framework.XtraExplorerDialog explorerDlg)
        {
            InitializeComponent();
            m_explorerDlg = explorerDlg as ManageUnitsDialog;
            this.Load += new System.EventHandler(this.AddUnitDialog_Load);
            SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);
        }

        private void AddUnitDialog_Load(object sender, EventArgs e)
        { 
            LoadUnits();
        }
        
    



        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddUnitDialog));
            this.m_errProv = new System.Windows.Forms.ErrorProvider(this.components);
            this.m_labelName = new DevExpress.XtraEditors.LabelControl();
            this.m_labelSymbol = new DevExpress.XtraEditors.LabelControl();
            this.m_labelBaseUnit = new DevExpress.XtraEditors.LabelControl();
            this.m_labelMultiplier = new DevExpress.XtraEditors.LabelControl();
            this.m_btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnHelp = new DevExpress.XtraEditors.SimpleButton();
            this.m_addUnitNewFamilyCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_addUintSelectBaseUnitComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.m_txtName = new DevExpress.XtraEditors.TextEdit();
            this.m_txtSymbol = new DevExpress.XtraEditors.TextEdit();
            this.m_txtMultiplier = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.m_errProv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_addUnitNewFamilyCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_addUintSelectBaseUnitComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtSymbol.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtMultiplier.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_errProv
            // 
            this.m_errProv.ContainerControl = this;
            resources.ApplyResources(this.m_errProv, "m_errProv");
            // 
            // m_labelName
            // 
            resources.ApplyResources(this.m_labelName, "m_labelName");
            this.m_labelName.Name = "m_labelName";
            this.m_helpProviderDialog.SetShowHelp(this.m_labelName, ((bool)(resources.GetObject("m_labelName.ShowHelp"))));
            // 
            // m_labelSymbol
            // 
            resources.ApplyResources(this.m_labelSymbol, "m_labelSymbol");
            this.m_labelSymbol.Name = "m_labelSymbol";
            this.m_helpProviderDialog.SetShowHelp(this.m_labelSymbol, ((bool)(resources.GetObject("m_labelSymbol.ShowHelp"))));
            // 
            // m_labelBaseUnit
            // 
            resources.ApplyResources(this.m_labelBaseUnit, "m_labelBaseUnit");
            this.m_labelBaseUnit.Name = "m_labelBaseUnit";
            this.m_helpProviderDialog.SetShowHelp(this.m_labelBaseUnit, ((bool)(resources.GetObject("m_labelBaseUnit.ShowHelp"))));
            // 
            // m_labelMultiplier
            // 
            resources.ApplyResources(this.m_labelMultiplier, "m_labelMultiplier");
            this.m_labelMultiplier.Name = "m_labelMultiplier";
            this.m_helpProviderDialog.SetShowHelp(this.m_labelMultiplier, ((bool)(resources.GetObject("m_labelMultiplier.ShowHelp"))));
            // 
            // m_btnOk
            // 
            resources.ApplyResources(this.m_btnOk, "m_btnOk");
            this.m_btnOk.Name = "m_btnOk";
            this.m_helpProviderDialog.SetShowHelp(this.m_btnOk, ((bool)(resources.GetObject("m_btnOk.ShowHelp"))));
            this.m_btnOk.Click += new System.EventHandler(this.m_btnOk_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_helpProviderDialog.SetShowHelp(this.m_btnCancel, ((bool)(resources.GetObject("m_btnCancel.ShowHelp"))));
            // 
            // m_btnHelp
            // 
            resources.ApplyResources(this.m_btnHelp, "m_btnHelp");
            this.m_btnHelp.Name = "m_btnHelp";
            this.m_helpProviderDialog.SetShowHelp(this.m_btnHelp, ((bool)(resources.GetObject("m_btnHelp.ShowHelp"))));
            this.m_btnHelp.Click += new System.EventHandler(this.m_btnHelp_Click);
            // 
            // m_addUnitNewFamilyCheckBox
            // 
            resources.ApplyResources(this.m_addUnitNewFamilyCheckBox, "m_addUnitNewFamilyCheckBox");
            this.m_addUnitNewFamilyCheckBox.Name = "m_addUnitNewFamilyCheckBox";
            this.m_addUnitNewFamilyCheckBox.Properties.AutoWidth = true;
            this.m_addUnitNewFamilyCheckBox.Properties.Caption = resources.GetString("m_addUnitNewFamilyCheckBox.Properties.Caption");
            this.m_helpProviderDialog.SetShowHelp(this.m_addUnitNewFamilyCheckBox, ((bool)(resources.GetObject("m_addUnitNewFamilyCheckBox.ShowHelp"))));
            this.m_addUnitNewFamilyCheckBox.CheckedChanged += new System.EventHandler(this.m_addUnitNewFamilyCheckBox_CheckedChanged);
            // 
            // m_addUintSelectBaseUnitComboBox
            // 
            resources.ApplyResources(this.m_addUintSelectBaseUnitComboBox, "m_addUintSelectBaseUnitComboBox");
            this.m_addUintSelectBaseUnitComboBox.Name = "m_addUintSelectBaseUnitComboBox";
            this.m_addUintSelectBaseUnitComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_addUintSelectBaseUnitComboBox.Properties.Buttons"))))});
            this.m_addUintSelectBaseUnitComboBox.Properties.Sorted = true;
            this.m_addUintSelectBaseUnitComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.m_helpProviderDialog.SetShowHelp(this.m_addUintSelectBaseUnitComboBox, ((bool)(resources.GetObject("m_addUintSelectBaseUnitComboBox.ShowHelp"))));
            // 
            // m_txtName
            // 
            resources.ApplyResources(this.m_txtName, "m_txtName");
            this.m_txtName.Name = "m_txtName";
            this.m_txtName.Properties.MaxLength = 50;
            this.m_helpProviderDialog.SetShowHelp(this.m_txtName, ((bool)(resources.GetObject("m_txtName.ShowHelp"))));
            // 
            // m_txtSymbol
            // 
            resources.ApplyResources(this.m_txtSymbol, "m_txtSymbol");
            this.m_txtSymbol.Name = "m_txtSymbol";
            this.m_helpProviderDialog.SetShowHelp(this.m_txtSymbol, ((bool)(resources.GetObject("m_txtSymbol.ShowHelp"))));
            this.m_txtSymbol.Properties.MaxLength = 10;
            // 
            // m_txtMultiplier
            // 
            resources.ApplyResources(this.m_txtMultiplier, "m_txtMultiplier");
            this.m_txtMultiplier.Name = "m_txtMultiplier";
            this.m_helpProviderDialog.SetShowHelp(this.m_txtMultiplier, ((bool)(resources.GetObject("m_txtMultiplier.ShowHelp"))));
            // 
            // AddUnitDialog
            // 
            this.AcceptButton = this.m_btnOk;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.m_txtMultiplier);
            this.Controls.Add(this.m_txtSymbol);
            this.Controls.Add(this.m_txtName);
            this.Controls.Add(this.m_addUintSelectBaseUnitComboBox);
            this.Controls.Add(this.m_addUnitNewFamilyCheckBox);
            this.Controls.Add(this.m_btnHelp);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.m_labelMultiplier);
            this.Controls.Add(this.m_labelBaseUnit);
            this.Controls.Add(this.m_labelSymbol);
            this.Controls.Add(this.m_labelName);
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.HelpKeyword = "ID_psadminaddunitref.htm";
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "AddUnitDialog";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((System.ComponentModel.ISupportInitialize)(this.m_errProv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_addUnitNewFamilyCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_addUintSelectBaseUnitComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtSymbol.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtMultiplier.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
     

        #region Private Function
        /// <summary>
        /// Load all the units and connect the UI
        /// </summary>
        private void LoadUnits()
        {
            try
            {
                // Both lists are replaced here, so validation works against the units as returned
                // when the dialog loaded.
                m_allUnitsList = m_explorerDlg.metricMgr.GetAllUnitsOfMeasure();
                m_baseUnitList = m_explorerDlg.metricMgr.GetBaseUnitsOfMeasure();

                // Clearing first keeps abbreviations from being added twice if the list is loaded
                // again.
                if (this.m_addUintSelectBaseUnitComboBox.Properties.Items?.Count != 0)
                {
                    this.m_addUintSelectBaseUnitComboBox.Properties.Items.Clear();
                }
                foreach (UnitOfMeasure baseUofM in m_baseUnitList)
                {
                    this.m_addUintSelectBaseUnitComboBox.Properties.Items.Add(baseUofM.Abbreviation);
                }
                // The combo is Sorted, so index 0 is the alphabetically first abbreviation, not
                // necessarily the first entry of m_baseUnitList.
                m_addUintSelectBaseUnitComboBox.SelectedIndex = 0;

            }
            catch (Exception ex)
            {
                // Failures are reported to the user, and the dialog stays open with whatever items
                // were already added.
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);
            }

        }

        /// <summary>
        /// Check whether the input is valid
        /// </summary>
        /// <param name="uofM"></param>
        /// <returns></returns>
        private bool CheckInputValue(UnitOfMeasure uofM)
        {
            // Every field check runs even after one fails, so each bad field gets its error text,
            // but focus goes to the first failure. Name, symbol, base unit Id and conversion
            // factor are written into uofM along the way, so uofM can be partly filled when false
            // is returned and must then be discarded.
            bool isCheckPassed = true;
            try{
                string strErrorMessage = String.Empty;

                // Strips only leading whitespace and writes the result back into the box. Trailing
                // spaces stay in the name but are ignored by the duplicate test below.
                string pattern = @"^\s+";
                System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(pattern);
                m_txtName.Text = rx.Replace(m_txtName.Text, String.Empty);

                //check the unitName
                if (m_txtName.Text.Length <= 0)
                {
                    isCheckPassed = false;
                    strErrorMessage = Connectivity.Explorer.Item.Resource.IDS_ADDUNITDIALOG_TEXTERR_TIP_INFO_1;
                }
                else
                {
                    this.m_errProv.SetError(this.m_txtName, string.Empty);
                    for (int i = 0; i < m_allUnitsList.Count; i++)
                    {
                        UnitOfMeasure tmpItem = (Connectivity.Services.Item.UnitOfMeasure)m_allUnitsList[i];
                        // Names are compared trimmed and upper-cased, so " Meter" and "meter"
                        // count as the same name.
                        if (tmpItem.UnitName.Trim().ToUpper().CompareTo(m_txtName.Text.Trim().ToUpper()) == 0)
                        {
                            isCheckPassed = false;
                            strErrorMessage = Connectivity.Explorer.Item.Resource.IDS_ADDUNITDIALOG_TEXTERR_TIP_INFO_2;
                            break;
                        }
                    }
                }

                if (!isCheckPassed)
                {
                    // Only the name field gets the icon placement and blink settings. As the first
                    // check, it always takes focus when it fails.
                    SetErrorProperties(this.m_txtName);
                    m_txtName.Focus();
                }
                // An empty message clears any earlier name error.
                this.m_errProv.SetError(this.m_txtName, strErrorMessage);

                //check the unit symbol
                this.m_txtSymbol.Text = rx.Replace(this.m_txtSymbol.Text, String.Empty);

                if (m_txtSymbol.Text.Length <= 0)
                {
                    m_errProv.SetError(m_txtSymbol, Connectivity.Explorer.Item.Resource.IDS_ADDUNITDIALOG_SYMBOLERR_TIP_INFO);
                    // Focus moves only when no earlier field failed, so it stays on the first bad
                    // field.
                    if (isCheckPassed)
                    {
                        m_txtSymbol.Focus();
                        isCheckPassed = false;
                    }
                }
                else
                {
                    m_errProv.SetError(m_txtSymbol, string.Empty);
                    bool bFound = false;
                    for (int i = 0; i < m_allUnitsList.Count; i++)
                    {
                        UnitOfMeasure tmpItem = m_allUnitsList[i];
                        // Unlike names, symbols are compared as entered, without trimming or case
                        // folding, so "mm" and "MM" count as different.
                        if (tmpItem.Abbreviation.CompareTo(this.m_txtSymbol.Text.ToString()) == 0)
                        {
                            bFound = true;
                            break;
                        }
                    }

                    if (bFound)
                    {
                        m_errProv.SetError(m_txtSymbol, Connectivity.Explorer.Item.Resource.IDS_ADDUNITDIALOG_SYMBOLERR_TIP_INFO_2);
                        if (isCheckPassed)
                        {
                            isCheckPassed = false;
                            m_txtSymbol.Focus();
                        }
                    }

                }
                uofM.UnitName = this.m_txtName.Text.ToString();
                uofM.Abbreviation = this.m_txtSymbol.Text.ToString();

                // Base Id 0 marks a unit that starts a new family.
                if (m_addUnitNewFamilyCheckBox.Checked == true)
                    uofM.BaseUnitOfMeasureId = 0;
                else
                {
                
                    foreach (UnitOfMeasure baseUofM in m_baseUnitList)
                    {
                        // Maps the selected abbreviation back to its base unit. If none matches,
                        // BaseUnitOfMeasureId keeps its initial value.
                        if (baseUofM.Abbreviation.CompareTo(this.m_addUintSelectBaseUnitComboBox.Text.ToString())==0)
                        {
                            uofM.BaseUnitOfMeasureId = baseUofM.Id;
                            break;
                        }
                    }
                }

                
                try
                {
                    m_errProv.SetError(m_txtMultiplier, "");
                    bool bError = false;
                    // Text longer than 38 characters is rejected before parsing. This branch takes
                    // focus even if an earlier field failed, and it runs even when the new-family
                    // box has disabled the field.
                    if (m_txtMultiplier.Text.Length > 38)
                    {
                        m_errProv.SetError(m_txtMultiplier, Connectivity.Explorer.Item.Resource.IDS_ADDUNIT_OUTOFRANGE);
                        m_txtMultiplier.Focus();
                        isCheckPassed = false;
                    }
                    else if (!m_addUnitNewFamilyCheckBox.Checked)
                    {
                        if (double.Parse(this.m_txtMultiplier.Text.ToString()) == 0)
                        {
                            bError = true;
                        }
                        else
                        {
                            // The stored factor is the reciprocal of the entered multiplier: 1000
                            // gives 0.001 and 0.5 gives 2.0.
                            uofM.ConversionFactor = 1.0 / double.Parse(this.m_txtMultiplier.Text.ToString());
                        }

                        // Zero, exactly 1 (factor 1.0) and negative multipliers such as -2 (factor
                        // -0.5) all fail with the same format message.
                        if ((bError == true) || (uofM.ConversionFactor == 1.0) || (uofM.ConversionFactor < 0))
                        {
                            m_errProv.SetError(m_txtMultiplier, Connectivity.Explorer.Item.Resource.IDS_ADDUNITDIALOG_FORMATERR_TIP_INFO);

                            if (isCheckPassed)
                            {
                                m_txtMultiplier.Focus();
                                isCheckPassed = false;
                            }
                        }
                    }
                    else
                    {
                        // A new family is its own base, with factor 1.0 and a base symbol equal to
                        // its own symbol.
                        uofM.ConversionFactor = 1.0;
                        uofM.BaseUofMSymbol = this.m_txtSymbol.Text.ToString();
                    }
                }
                catch
                {
                    // double.Parse throws on empty or non-numeric text such as "abc", using the
                    // current culture's number format, and that case lands here with the format
                    // message.
                    m_errProv.SetError(m_txtMultiplier, Connectivity.Explorer.Item.Resource.IDS_ADDUNITDIALOG_FORMATERR_TIP_INFO);
                    if (isCheckPassed)
                    {
                        m_txtMultiplier.Focus();
                        isCheckPassed = false;
                    }

                }
                
            }

            catch (Exception ex)
            {
                // Any unexpected failure is shown and counts as invalid, so OK creates nothing.
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);
                isCheckPassed = false;
            }
            return isCheckPassed;
        }
        #endregion

        #region Private Event Handler
        /// <summary>
        /// A unit is created only after validation passes. If CreateUnitOfMeasure throws, the error
        /// is shown and the dialog stays open with the user's input.
        /// </summary>
        private void m_btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                UnitOfMeasure uofM = new UnitOfMeasure();
                if (CheckInputValue(uofM) == false)
                    return;

                m_explorerDlg.metricMgr.CreateUnitOfMeasure(uofM);
                // Setting DialogResult lets the owner tell a created unit apart from Cancel.
                this.DialogResult = DialogResult.OK;
                this.Close();


            }
            catch (Exception ex)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);
            }
        }

        /// <summary>
        /// Clears the control's error, then sets icon placement and blinking. The caller sets the
        /// real message afterwards. BlinkRate is in milliseconds, and BlinkRate and BlinkStyle
        /// apply to the whole provider, not just this control.
        /// </summary>
        private void SetErrorProperties(DevExpress.XtraEditors.TextEdit textEdit)
        {
            m_errProv.SetError(textEdit, null);
            m_errProv.SetIconAlignment(textEdit, ErrorIconAlignment.MiddleRight);
            m_errProv.SetIconPadding(textEdit, 0);
            m_errProv.BlinkRate = 250;
            m_errProv.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;
        }
        #endregion

      

       
        private void m_btnHelp_Click(object sender, EventArgs e)
        {
           this.ShowHelp();
        }

        private void AddUnitDialog_Activated(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Keeps the UI in step with CheckInputValue, which skips the base-unit lookup and
        /// multiplier parsing when the box is checked.
        /// </summary>
        private void m_addUnitNewFamilyCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (m_addUnitNewFamilyCheckBox.Checked == true)
            {
                m_addUintSelectBaseUnitComboBox.Enabled = false;
                m_txtMultiplier.Enabled = false;
                m_labelBaseUnit.Enabled = false;
                m_labelMultiplier.Enabled = false;
            }
            else
            {
                m_addUintSelectBaseUnitComboBox.Enabled = true;
                m_txtMultiplier.Enabled = true;
                m_labelBaseUnit.Enabled = true;
                m_labelMultiplier.Enabled = true;
            }

        }
    }
}
