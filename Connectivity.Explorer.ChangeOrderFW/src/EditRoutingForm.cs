/*
 * Lets the user edit the members of a change order's routing and switch it to another routing of
 * the same workflow. The caller sets ChangeOrderID, WorkflowID, RoutingID and, with no change
 * order, AllMembers before showing the form. Load fills the member control and a combo of
 * routings, and changing the combo asks for confirmation before reloading members from the chosen
 * routing. OK commits the control's edits and writes the chosen routing back into RoutingID; the
 * added, deleted and listed members are then read from the control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using System.Collections.Generic;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Services.ChangeOrder;
using Connectivity.Application.VaultBase;
using DevExpress.XtraEditors;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;

namespace Connectivity.Explorer.ChangeOrderFW
{
	public class EditRoutingForm : XtraExplorerDialog
	{
		private SimpleButton helpButton;
		private SimpleButton cancelButton;
		private SimpleButton okButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// Starts at 0, so a caller who wants the supplied AllMembers shown must set ChangeOrderID
		/// to -1 explicitly.
		/// </summary>
		private long m_changeOrderId;
		private EditRoutingControl editRoutingControl1;
		private ChangeOrderMgr m_coMgr;
		private Label m_routingLabel;
		private DevExpress.XtraEditors.ComboBoxEdit m_routingCombo;
		private long m_workflowId = -1;
		private long m_routingId = -1;
		private string m_currentRoutingName;
		/// <summary>
		/// Follows the combo's confirmed selection, while m_routingId changes only through the
		/// RoutingID setter, which also resets this field.
		/// </summary>
		private long m_internalRoutingId = -1;
		private RoutingMembers m_allMembers;

		/// <summary>
		/// True while Load fills the combo, so the selection handler ignores those changes.
		/// </summary>
		private bool m_loading = false;
		List<Routing> routings;
		/// <summary>
		/// Set just before a "No" answer puts the old selection back, so the event raised by that
		/// reset is swallowed once.
		/// </summary>
		private bool m_internalSet = false;


		public EditRoutingForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_coMgr = ChangeOrderMgr.Instance;
			Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);  
		}

		public long ChangeOrderID 
		{
			get 
			{ 
				return m_changeOrderId; 
			}
			set 
			{ 
				m_changeOrderId = value; 
			}
		}

		public long WorkflowID
		{
			get
			{
				return m_workflowId;
			}
			set
			{
				m_workflowId = value;
			}
		}

		public long RoutingID
		{
			get
			{
				return m_routingId;
			}
			set
			{
				m_routingId = value;
				m_internalRoutingId = value;
			}
		}

		private long InternalRoutingID
		{
			get
			{
				return m_internalRoutingId;
			}
			set
			{
				m_internalRoutingId = value;
			}
		}

		public RoutingMembers AllMembers 
		{
			get 
			{
				return m_allMembers;
			}
			set 
			{
				m_allMembers = value;
			}
		}

		public Dictionary<long, RoutingDataForGrid> AddMembers
		{
			get
			{
				return editRoutingControl1.AddMembers;
			}
		}
		
		public List<RoutingDataForGrid> RoutingList
		{
			get
			{
				return editRoutingControl1.RoutingList;
			}
		}

		public Dictionary<long, RoutingDataForGrid> DeleteMembers
		{
			get
			{
				return editRoutingControl1.DeleteMembers;
			}
		}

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditRoutingForm));
			this.helpButton = new DevExpress.XtraEditors.SimpleButton();
			this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
			this.okButton = new DevExpress.XtraEditors.SimpleButton();
			this.editRoutingControl1 = new Connectivity.Explorer.ChangeOrderFW.EditRoutingControl();
			this.m_routingLabel = new System.Windows.Forms.Label();
			this.m_routingCombo = new DevExpress.XtraEditors.ComboBoxEdit();
			((System.ComponentModel.ISupportInitialize)(this.m_routingCombo.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// helpButton
			// 
			resources.ApplyResources(this.helpButton, "helpButton");
			this.helpButton.Name = "helpButton";
			this.m_helpProviderDialog.SetShowHelp(this.helpButton, ((bool)(resources.GetObject("helpButton.ShowHelp"))));
			this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
			// 
			// cancelButton
			// 
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.m_helpProviderDialog.SetShowHelp(this.cancelButton, ((bool)(resources.GetObject("cancelButton.ShowHelp"))));
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// okButton
			// 
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.Name = "okButton";
			this.m_helpProviderDialog.SetShowHelp(this.okButton, ((bool)(resources.GetObject("okButton.ShowHelp"))));
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// editRoutingControl1
			// 
			resources.ApplyResources(this.editRoutingControl1, "editRoutingControl1");
			this.editRoutingControl1.Mode = Connectivity.Explorer.ChangeOrderFW.RoutingMode.EDIT_ROUTING_MODE;
			this.editRoutingControl1.Name = "editRoutingControl1";
			this.editRoutingControl1.RoutingMembers = null;
			this.m_helpProviderDialog.SetShowHelp(this.editRoutingControl1, ((bool)(resources.GetObject("editRoutingControl1.ShowHelp"))));
			// 
			// m_routingLabel
			// 
			resources.ApplyResources(this.m_routingLabel, "m_routingLabel");
			this.m_routingLabel.Name = "m_routingLabel";
			// 
			// m_routingCombo
			// 
			resources.ApplyResources(this.m_routingCombo, "m_routingCombo");
			this.m_routingCombo.Name = "m_routingCombo";
			this.m_routingCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_routingCombo.Properties.Buttons"))))});
			this.m_routingCombo.SelectedIndexChanged += new System.EventHandler(this.m_routingCombo_SelectedIndexChanged);
			// 
			// EditRoutingForm
			// 
			this.AcceptButton = this.okButton;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.m_routingCombo);
			this.Controls.Add(this.m_routingLabel);
			this.Controls.Add(this.editRoutingControl1);
			this.Controls.Add(this.helpButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.HelpKeyword = "ID_pscoeditroutingformref.htm";
			this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "EditRoutingForm";
			this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Load += new System.EventHandler(this.EditRoutingForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_routingCombo.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void EditRoutingForm_Load(object sender, EventArgs e)
		{
			// Without a change order the given members are shown,
			// otherwise the members of the change order are loaded.
			m_loading = true;
			editRoutingControl1.Mode = RoutingMode.EDIT_ROUTING_MODE;
			if (m_changeOrderId == -1)
			{
				editRoutingControl1.SetRoutingData(m_coMgr.GetAllParticipantUsers(), m_allMembers);
			}
			else
			{
				m_allMembers = m_coMgr.GetRoutingMembersByChangeOrderId(m_changeOrderId);
				editRoutingControl1.SetRoutingData(m_coMgr.GetAllParticipantUsers(), m_allMembers);
			}
			// The combo can be used only if every role allows both adding and deleting members; a
			// routing with no role definitions leaves it enabled.
			bool allRolesEnableChange = true;
			foreach (RoutingRoleDef role in m_allMembers.RoleDefs)
			{
				if (role.EnableAdd == false || role.EnableDelete == false)
				{
					allRolesEnableChange = false;
					break;
				}
			}
			if (allRolesEnableChange == true)
			{
				m_routingCombo.Enabled = true;
 			}
			else
			{
				m_routingCombo.Enabled = false;
			}
			
			// add routings to the combo
			routings = m_coMgr.GetRoutingsByWorklowId(m_workflowId);
			foreach (Routing rte in routings)
			{
				// Only the current routing and active routings are listed.
				if (RoutingID == rte.Id || rte.IsActive == true)
				{
					m_routingCombo.Properties.Items.Add(rte.Name);
				}
				
				// if it is New Changeorder
				if (RoutingID == -1 && rte.IsDefault == true)
				{
					m_routingCombo.SelectedItem = rte.Name;
					continue;
				}
				// else it is exiting Changeorder
				if (RoutingID == rte.Id)
				{
					m_routingCombo.SelectedItem = rte.Name;
					continue;
				}
			}
			m_currentRoutingName = m_routingCombo.SelectedItem as string;
			m_loading = false;
		}

		private void okButton_Click(object sender, System.EventArgs e)
		{
			// Commits the edits in the member control before the dialog result is set.
			editRoutingControl1.UpdateMembersAndRoles();
			
			//set the routing id 
			foreach(Routing rte in routings)
			{
				// The routing is found by name, so the first routing with a matching name wins; if
				// none matches, RoutingID keeps its value.
				if (rte.Name.Equals(m_currentRoutingName))
				{
					this.RoutingID = rte.Id;
					break;
				}
			}
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		private void helpButton_Click(object sender, System.EventArgs e)
		{
			this.ShowHelp();
		}

		private void m_routingCombo_SelectedIndexChanged(object sender, EventArgs e)
		{	
			// Calls "m_routingCombo_SelectedIndexChanged" when we are loading, don't need to do it now.
			if (m_loading == true)
				return;
			if (m_internalSet == true)
			{
				m_internalSet = false;
				return;
			}

			// Stays 0 when no routing name matches the selection.
			long tempRoutingId = 0;
			foreach (Routing rte in routings)
			{
				if (rte.Name.Equals(m_routingCombo.SelectedItem))
				{
					tempRoutingId = rte.Id;
					break;
				}
			}
			
			// Picking the routing already in use just restores its name without asking.
			if (tempRoutingId == this.InternalRoutingID)
			{
				// Set the combobox back to the current routing without prompting,
				// so tabbing in and out of the control does not prompt repeatedly.
				m_routingCombo.SelectedItem = m_currentRoutingName;
				return;
			}
			// Example: current routing "A" with id 5, user picks "B" with id 7; answering No puts
			// "A" back, while Yes makes 7 the current id.
			if (Autodesk.DataManagement.Client.Framework.Forms.Library.ShowMessage(Resource.IDS_CHANGE_ROUTING_PROMPT, CommonApp.Instance.ProductName, ButtonConfiguration.YesNo ) == System.Windows.Forms.DialogResult.No)
			{
				m_internalSet = true;
				m_routingCombo.SelectedItem = m_currentRoutingName;
				return;
			}

			m_currentRoutingName = m_routingCombo.SelectedItem as string;
			this.InternalRoutingID = tempRoutingId;
			// Switching routing drops any member edits made so far and loads the chosen routing's
			// members instead.
			editRoutingControl1.Clear();
			editRoutingControl1.SetRoutingData(m_coMgr.GetAllParticipantUsers(), m_coMgr.GetRoutingMembersByRoutingId(tempRoutingId));
		}
	}
}
