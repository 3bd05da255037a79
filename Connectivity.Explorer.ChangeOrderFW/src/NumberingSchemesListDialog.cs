/*
 * Shows a modal dialog where the user picks a change order numbering scheme and gets a new change
 * order number from it. The constructor builds the controls, fills the combo box with the default
 * context's change order schemes and selects the first one. OK asks the change order manager for a
 * number from the selected scheme's ID. On success it stores the number, which ChangeOrderNumber
 * exposes, and closes with DialogResult.OK. On failure it shows an error and leaves the dialog
 * open.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;

using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Framework;

using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Library;

using Connectivity.Request.Foundation;
using Connectivity.Request.Foundation.Currency.Context;
using Connectivity.Request.Foundation.Numbering;
using Connectivity.Services.ChangeOrder;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using SkinUtils = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
#endregion Using directives

namespace Connectivity.Explorer.ChangeOrderFW
{
	/// <summary>
	/// Summary description for NumberingSchemesListDialog.
	/// </summary>
	public class NumberingSchemesListDialog : XtraExplorerDialog
	{
	
        #region Overridden methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed designer components are released only on an explicit Dispose, not from the
			// finalizer path.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion Overridden methods
		
		#region Constructor/Destructor

		public NumberingSchemesListDialog()
		{
			//Required for Windows.Forms Class Composition Designer support
			InitializeComponent();
			// This must run after InitializeComponent, because it fills m_schemesComboBox, which
			// is created there.
			PopulateSchemes();
            SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);
		}
		#endregion Constructor/Destructor

		#region Class specific methods
	
        /// <summary>
		/// Populates all available change order schemes in the drop down list.
		/// </summary>
		private void PopulateSchemes()
		{

			// Get the schemes available for change order
            NumberSchemeContext context = NumberSchemeContextManager.Instance.GetDefaultContext(GetType());
            var schemes = context.GetSchemes(SchemeCategory.ChangeOrder);
			
			// With no schemes the list stays empty and no item is selected.
			if(schemes.Count > 0)
			{
				m_schemesComboBox.Properties.Items.AddRange(schemes);
				m_schemesComboBox.SelectedIndex = 0;
			}
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NumberingSchemesListDialog));
            this.m_schemesComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.m_okBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_cancelBtn = new DevExpress.XtraEditors.SimpleButton();
            this.label1 = new System.Windows.Forms.Label();
            this.m_helpBtn = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_schemesComboBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_schemesComboBox
            // 
            resources.ApplyResources(this.m_schemesComboBox, "m_schemesComboBox");
            this.m_schemesComboBox.Name = "m_schemesComboBox";
            this.m_schemesComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.m_schemesComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_helpProviderDialog.SetShowHelp(this.m_schemesComboBox, ((bool)(resources.GetObject("m_schemesComboBox.ShowHelp"))));
            // 
            // m_okBtn
            // 
            resources.ApplyResources(this.m_okBtn, "m_okBtn");
            this.m_okBtn.Name = "m_okBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_okBtn, ((bool)(resources.GetObject("m_okBtn.ShowHelp"))));
            this.m_okBtn.Click += new System.EventHandler(this.m_okBtn_Click);
            // 
            // m_cancelBtn
            // 
            this.m_cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.m_cancelBtn, "m_cancelBtn");
            this.m_cancelBtn.Name = "m_cancelBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_cancelBtn, ((bool)(resources.GetObject("m_cancelBtn.ShowHelp"))));
            this.m_cancelBtn.Click += new System.EventHandler(this.m_cancelBtn_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.m_helpProviderDialog.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // m_helpBtn
            // 
            resources.ApplyResources(this.m_helpBtn, "m_helpBtn");
            this.m_helpBtn.Name = "m_helpBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_helpBtn, ((bool)(resources.GetObject("m_helpBtn.ShowHelp"))));
            this.m_helpBtn.Click += new System.EventHandler(this.m_helpBtn_Click);
            // 
            // NumberingSchemesListDialog
            // 
            this.AcceptButton = this.m_okBtn;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.m_cancelBtn;
            this.Controls.Add(this.m_helpBtn);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_cancelBtn);
            this.Controls.Add(this.m_okBtn);
            this.Controls.Add(this.m_schemesComboBox);
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.HelpKeyword = "ID_numberingschemes.htm";
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "NumberingSchemesListDialog";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((System.ComponentModel.ISupportInitialize)(this.m_schemesComboBox.Properties)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion Class specific methods	
		
		#region Event Handlers

		/// <summary>
		/// Close the dialog if cancel button is clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_cancelBtn_Click(object sender, EventArgs e)
		{
			// The button is also the form's CancelButton with DialogResult Cancel, so Esc closes
			// the dialog the same way.
			this.DialogResult = DialogResult.Cancel;
		}
         
        /// <summary>
		/// Gets a change order number from the scheme selected and closes the dialog.
		/// Shows an error if no number could be generated.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_okBtn_Click(object sender, EventArgs e)
		{
			try
			{
				NumberingScheme numScheme = m_schemesComboBox.SelectedItem as NumberingScheme;
                // The number is stored before DialogResult is set, so a caller that reads
                // ChangeOrderNumber after OK sees the new value.
                m_strCONumber = ChangeOrderMgr.Instance.GetChangeOrderNumberBySchemeId(numScheme.SchemeID);
				
				this.DialogResult = DialogResult.OK;
			}
			catch(Exception ex)
			{

				// An error code counts as numeric when it parses to a non-negative integer: "1640"
				// passes, while "abc" and "-5" fall to the generic error below.
				bool valuedEx = IsValidNumber(ExceptionParser.GetErrorCode(ex));
				
				if(valuedEx)
				{
					int errorCode = Convert.ToInt32(ExceptionParser.GetErrorCode(ex));
					// Code 1640 gets the localized creation-failed message. Every other code shows
					// the exception itself.
					if (errorCode == 1640)
					{
						// uniquekey violation or allocation string full messages
						string strUniqueKeyViolationMessage = Resource.IDS_NUMBERINGSCHEME_CREATIONFAILED;
                        string strTitle = Resource.IDS_CHANGEORDER_CREATE_FAILED;
						Library.ShowError(strTitle, strUniqueKeyViolationMessage);
					}
					else
					{
						Library.ShowError(ex, null);
					}
				}
				else
				{
					// DialogResult is never set on any failure path, so the dialog stays open and
					// the user can pick another scheme.
					Library.ShowError(ex, null);
				}

			}
		}
		private void m_helpBtn_Click(object sender, System.EventArgs e)
		{
			this.ShowHelp();
		}

		#endregion Event Handlers

		#region Private/Protected methods

		/// <summary>
		/// Validates the exception string to determine if it contains valid error number.
		/// </summary>
		/// <param name="exMessage"></param>
		/// <returns></returns>
		private bool IsValidNumber(string exMessage)
		{
			// The parsed value is used only for the sign check. A null string converts to 0 and
			// therefore counts as valid.
			long errorCode = -1;
			
			try
			{
				errorCode = Convert.ToInt64(exMessage);
			}
			catch (Exception)
			{
				// if it goes to catch then its not an error number
				// return false
				return false;
			}

			if (errorCode < 0)
				return false;

			return true;
		}



		#endregion Private/Protected methods

		#region Member variables

		private DevExpress.XtraEditors.ComboBoxEdit m_schemesComboBox;
		
		private DevExpress.XtraEditors.SimpleButton m_okBtn;

		private DevExpress.XtraEditors.SimpleButton m_cancelBtn;

        /// <summary>
        /// Stays null until OK succeeds, so after Cancel the caller reads null.
        /// </summary>
        private string m_strCONumber;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.SimpleButton m_helpBtn;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

		#endregion Member variables

        #region Properties

        /// <summary>
        /// Read-only result for the caller once the dialog has returned DialogResult.OK.
        /// </summary>
        public string ChangeOrderNumber
		{
			get{return m_strCONumber;}
		}

		#endregion
	}
}
