/*
 * Collects a unit name and an abbreviation, then creates a new unit of measure through the metric
 * manager of the owning manage-units dialog. The constructor builds the controls, then Init loads
 * the full unit list and the base unit list, and validation compares the input against both. OK
 * passes a fresh UnitOfMeasure to CheckInputValue, which fills it and marks each empty or
 * duplicate field with an error icon. It then creates the unit and closes with DialogResult.OK.
 * Any exception is shown through Library.ShowError and the dialog stays open.
 */
#region "Imports"

using SkinUtils = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;

using Connectivity.Common;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
#endregion

namespace Connectivity.Explorer.Item.Admin
{
	public class AddFamilyDialog : XtraExplorerDialog
	{
		public AddFamilyDialog(XtraExplorerDialog explorerDlg)
		{
			// The argument must be a ManageUnitsDialog, because Init reads its metricMgr straight
			// after the controls are built.
			m_explorer = explorerDlg as ManageUnitsDialog;
			InitializeComponent();
			Init ();
			// The theme is applied last, once InitializeComponent has created every control it has
			// to restyle.
			SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);
		}

    #region Windows Form Designer generated code

    /// <summary>
		///Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddFamilyDialog));
			this.m_familyNameLable = new System.Windows.Forms.Label();
			this.m_familyNameTextBox = new DevExpress.XtraEditors.TextEdit();
			this.m_okButton = new DevExpress.XtraEditors.SimpleButton();
			this.m_cancelButton = new DevExpress.XtraEditors.SimpleButton();
			this.m_helpButton = new DevExpress.XtraEditors.SimpleButton();
			this.m_baseUnitNameTextBox = new DevExpress.XtraEditors.TextEdit();
			this.m_baseUnitNameLable = new System.Windows.Forms.Label();
			this.m_baseSymbolNameTextBox = new DevExpress.XtraEditors.TextEdit();
			this.m_baseSymbolNameLable = new System.Windows.Forms.Label();
			this.m_errProv = new Connectivity.Common.ExtendedErrorProvider();
			((System.ComponentModel.ISupportInitialize)(this.m_familyNameTextBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_baseUnitNameTextBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_baseSymbolNameTextBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_errProv)).BeginInit();
			this.SuspendLayout();
			// 
			// m_familyNameLable
			// 
			resources.ApplyResources(this.m_familyNameLable, "m_familyNameLable");
			this.m_familyNameLable.Name = "m_familyNameLable";
			this.m_helpProviderDialog.SetShowHelp(this.m_familyNameLable, ((bool)(resources.GetObject("m_familyNameLable.ShowHelp"))));
			// 
			// m_familyNameTextBox
			// 
			resources.ApplyResources(this.m_familyNameTextBox, "m_familyNameTextBox");
			this.m_familyNameTextBox.Name = "m_familyNameTextBox";
			this.m_familyNameTextBox.TabIndex = 0;
			this.m_helpProviderDialog.SetShowHelp(this.m_familyNameTextBox, ((bool)(resources.GetObject("m_familyNameTextBox.ShowHelp"))));
			// 
			// m_okButton
			// 
			resources.ApplyResources(this.m_okButton, "m_okButton");
			this.m_okButton.Name = "m_okButton";
			this.m_helpProviderDialog.SetShowHelp(this.m_okButton, ((bool)(resources.GetObject("m_okButton.ShowHelp"))));
			this.m_okButton.TabIndex = 3;
			this.m_okButton.Click += new System.EventHandler(this.m_btnOk_Click);
			// 
			// m_cancelButton
			// 
			resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_helpProviderDialog.SetShowHelp(this.m_cancelButton, ((bool)(resources.GetObject("m_cancelButton.ShowHelp"))));
			this.m_cancelButton.TabIndex = 4;
			this.m_cancelButton.Click += new System.EventHandler(this.m_btnCancel_Click);
			// 
			// m_helpButton
			// 
			resources.ApplyResources(this.m_helpButton, "m_helpButton");
			this.m_helpButton.Name = "m_helpButton";
			this.m_helpProviderDialog.SetShowHelp(this.m_helpButton, ((bool)(resources.GetObject("m_helpButton.ShowHelp"))));
			this.m_helpButton.TabIndex = 5;
			this.m_helpButton.Click += new System.EventHandler(this.m_btnHelp_Click);
			// 
			// m_baseUnitNameTextBox
			// 
			resources.ApplyResources(this.m_baseUnitNameTextBox, "m_baseUnitNameTextBox");
			this.m_baseUnitNameTextBox.Name = "m_baseUnitNameTextBox";
			this.m_helpProviderDialog.SetShowHelp(this.m_baseUnitNameTextBox, ((bool)(resources.GetObject("m_baseUnitNameTextBox.ShowHelp"))));
			this.m_baseUnitNameTextBox.TabIndex = 1;
			// 
			// m_baseUnitNameLable
			// 
			resources.ApplyResources(this.m_baseUnitNameLable, "m_baseUnitNameLable");
			this.m_baseUnitNameLable.Name = "m_baseUnitNameLable";
			this.m_helpProviderDialog.SetShowHelp(this.m_baseUnitNameLable, ((bool)(resources.GetObject("m_baseUnitNameLable.ShowHelp"))));
			// 
			// m_baseSymbolNameTextBox
			// 
			resources.ApplyResources(this.m_baseSymbolNameTextBox, "m_baseSymbolNameTextBox");
			this.m_baseSymbolNameTextBox.Name = "m_baseSymbolNameTextBox";
			this.m_helpProviderDialog.SetShowHelp(this.m_baseSymbolNameTextBox, ((bool)(resources.GetObject("m_baseSymbolNameTextBox.ShowHelp"))));
			this.m_baseSymbolNameTextBox.TabIndex = 2;
			// 
			// m_baseSymbolNameLable
			// 
			resources.ApplyResources(this.m_baseSymbolNameLable, "m_baseSymbolNameLable");
			this.m_baseSymbolNameLable.Name = "m_baseSymbolNameLable";
			this.m_helpProviderDialog.SetShowHelp(this.m_baseSymbolNameLable, ((bool)(resources.GetObject("m_baseSymbolNameLable.ShowHelp"))));
			// 
			// m_errProv
			// 
			this.m_errProv.ContainerControl = this;
			resources.ApplyResources(this.m_errProv, "m_errProv");
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.m_baseSymbolNameTextBox);
			this.Controls.Add(this.m_baseUnitNameTextBox);
			this.Controls.Add(this.m_familyNameTextBox);
			this.Controls.Add(this.m_baseSymbolNameLable);
			this.Controls.Add(this.m_baseUnitNameLable);
			this.Controls.Add(this.m_helpButton);
			this.Controls.Add(this.m_cancelButton);
			this.Controls.Add(this.m_okButton);
			this.Controls.Add(this.m_familyNameLable);
			this.HelpKeyword = "ID_addFamily.htm";
			this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "AddFamilyDialog";
			this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			((System.ComponentModel.ISupportInitialize)(this.m_familyNameTextBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_baseUnitNameTextBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_baseSymbolNameTextBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_errProv)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

    #endregion

    #region Events
    private void Init()
    {
      // Both lists are loaded once, here, so duplicate checks run against this snapshot for as
      // long as the dialog is open.
      m_allUnitsList = m_explorer.metricMgr.GetAllUnitsOfMeasure();
      m_baseUnitList = m_explorer.metricMgr.GetBaseUnitsOfMeasure();
    }

    #region Click

    private void m_btnCancel_Click(object sender, System.EventArgs e)
    {
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void m_btnHelp_Click(object sender, System.EventArgs e)
		{
			ShowHelp();
    }

		private void m_btnOk_Click(object sender, System.EventArgs e)
    {
      bool exsits = false;
      string unitName = this.m_baseUnitNameTextBox.Text;
      if (unitName.Length < 0)
      {
        return;
      }
      for (int i = 0; i < m_allUnitsList.Count; i++)
      {
          UnitOfMeasure item = (UnitOfMeasure)m_allUnitsList[i];
          if (item.UnitName.CompareTo(unitName.ToString()) == 0)
          {
            exsits = true;
            break;
          }
          else
          {
            exsits = false;
            break;
          }
      }
      if (!exsits)
      {
        try
        {
          // A unit with an unchanged name starts from an empty UnitOfMeasure that CheckInputValue
          // fills in place.
          UnitOfMeasure uofM = new UnitOfMeasure();
          // The factor of 1.0 is what CheckInputValue stores as ConversionFactor on the new unit.
          Double Factor = 1.0f;
          bool flagInput = CheckInputValue(uofM, Factor);
          if (!flagInput)
          {
            return;
          }
          // Creation runs only after validation has passed, and a failure here is caught below so
          // the dialog stays open.
          m_explorer.metricMgr.CreateUnitOfMeasure(uofM);
        }
        catch (Exception ex)
        {
          Library.ShowError(ex);
          return;
        }
        this.DialogResult = DialogResult.OK;
        this.Close();
      }
		}
		
    #endregion

		#endregion

		#region "Methods"

		/// <summary>
		/// Returns false when the name is empty or matches an existing unit, when the symbol is
		/// empty or matches an existing abbreviation, or when an exception occurs. Focus goes to
		/// the first bad field, so an empty name with a duplicate symbol shows both icons but
		/// focuses the name box. uofM is filled even when the function returns false.
		/// </summary>
		private bool CheckInputValue(UnitOfMeasure uofM,Double Factor)
		{
			bool flagInput = true;
			try
			{
			string strError = string.Empty;
			if(this.m_baseUnitNameTextBox.Text.Length>0)
			{
				// The earlier error is cleared first so that a corrected name loses its icon.
				m_errProv.SetError(this.m_baseUnitNameTextBox,string.Empty);
				for(int i=0;i<m_allUnitsList.Count;i++)
				{
					UnitOfMeasure item = (UnitOfMeasure)m_allUnitsList[i];
					if(item.UnitName.CompareTo(this.m_baseUnitNameTextBox.Text.ToString())==0)
					{
						flagInput = false;
            strError = Resource.IDS_ADDUNITDIALOG_TEXTERR_TIP_INFO_2;
            break;
					}
				}
			}
			else
			{
				flagInput = false;
        strError = Resource.IDS_ADDUNITDIALOG_TEXTERR_TIP_INFO_1;
      }
			if(!flagInput)
			{
				// SetErrorProperties clears the message, so the real text has to be set after it,
				// which happens just below.
				SetErrorProperties(this.m_baseUnitNameTextBox);
				this.m_baseUnitNameTextBox.Focus();
      }
      // When the name is valid, strError is still empty and this call removes the icon.
      m_errProv.SetError(this.m_baseUnitNameTextBox, strError);
      //判断用户所定的公制单位的缩写是否为空
      if (this.m_baseSymbolNameTextBox.Text.Length <= 0)
			{
				SetErrorProperties(this.m_baseSymbolNameTextBox);
				this.m_errProv.SetError(this.m_baseSymbolNameTextBox,Resource.IDS_ADDUNITDIALOG_SYMBOLERR_TIP_INFO );
				// The symbol box takes focus only when the name box is valid, which keeps focus on
				// the name box when both are bad.
				if(flagInput)
				{
					this.m_baseSymbolNameTextBox.Focus();
					flagInput = false;
				}
			}
			else
			{
				this.m_errProv.SetError(this.m_baseSymbolNameTextBox,string.Empty);
				bool exsits = false;
				for(int i=0;i<m_allUnitsList.Count;i++)
				{
					UnitOfMeasure item = (UnitOfMeasure)m_allUnitsList[i];
					if(item.Abbreviation.CompareTo(this.m_baseSymbolNameTextBox.Text.ToString())==0)
					{
						exsits = true;
						break;
					}
				}
				if(exsits)
				{
					SetErrorProperties(this.m_baseSymbolNameTextBox);
					this.m_errProv.SetError(this.m_baseSymbolNameTextBox,Resource.IDS_ADDUNITDIALOG_SYMBOLERR_TIP_INFO_2);
					if(flagInput)
					{
						flagInput= false;
						this.m_baseSymbolNameTextBox.Focus();
					}
				}
			}
      //给自定义单位类中的单位名称,缩写 赋值
      uofM.UnitName = this.m_baseUnitNameTextBox.Text.ToString();
      uofM.Abbreviation = this.m_baseSymbolNameTextBox.Text.ToString();

      // The base unit id is copied from the first base unit whose abbreviation equals the typed
      // symbol. If none matches, the new object keeps its default id.
      foreach (UnitOfMeasure item in m_baseUnitList)
			{
        if (item.Abbreviation.CompareTo(this.m_baseSymbolNameTextBox.Text.ToString()) == 0)
				{
					uofM.BaseUnitOfMeasureId = item.Id;
					break;
				}
        
			}
			uofM.ConversionFactor = Factor;
			}
			catch (Exception ex)
			{
				Library.ShowError(ex);
				flagInput = false;
			}
			return flagInput;
		}

		/// <summary>
		/// Clears the current message, then places the icon 2 pixels to the right of the box. The
		/// blink settings belong to the whole provider, so they apply to every box: it blinks every
		/// 250 ms, and only when a box's error text changes.
		/// </summary>
		private void SetErrorProperties(TextEdit textbox)
		{
			m_errProv.SetError(textbox,null);
			m_errProv.SetIconAlignment(textbox,ErrorIconAlignment.MiddleRight);
			m_errProv.SetIconPadding(textbox,2);
			m_errProv.BlinkRate = 250;
			m_errProv.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;
		}

		#endregion

		#region "Fields"

		/// <summary>
		/// Every known unit, used for the duplicate name and abbreviation checks.
		/// </summary>
		private List<UnitOfMeasure> m_allUnitsList ;
		/// <summary>
		/// The base units, searched by abbreviation to fill BaseUnitOfMeasureId.
		/// </summary>
		private List<UnitOfMeasure> m_baseUnitList;
		private ManageUnitsDialog m_explorer;
		private SimpleButton m_okButton;
		private SimpleButton m_cancelButton;
		private SimpleButton m_helpButton;
		private TextEdit m_baseUnitNameTextBox;
		private System.Windows.Forms.Label m_baseUnitNameLable;
		private TextEdit m_baseSymbolNameTextBox;
		private System.Windows.Forms.Label m_baseSymbolNameLable;
		private System.Windows.Forms.Label m_familyNameLable;
        private TextEdit m_familyNameTextBox;
		private System.ComponentModel.Container components = null;
		private ExtendedErrorProvider m_errProv;

		#endregion
	}

}
