/*
 * Runs a modal dialog that either creates a new routing or edits the members, roles and
 * unanimous-approval setting of an existing one. The caller passes in a Routing and sets Mode
 * before showing the form. The constructor clones that routing so that Cancel can restore its
 * fields and Done can detect a changed approval setting. On load the embedded routing control is
 * filled with all participant users and, in edit mode only, with the routing's current members.
 * Done validates the name and turns the control's added and deleted members into role maps. It can
 * warn when a user does not fit a role, then calls the change-order manager and writes the results
 * back into the passed object.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Connectivity.Services.ChangeOrder;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.ChangeOrderFW.Admin
{
	public class AdminEditRoutingForm : Connectivity.Explorer.Framework.XtraExplorerDialog
	{
		private DevExpress.XtraEditors.SimpleButton m_helpBtn;
		private DevExpress.XtraEditors.SimpleButton m_cancelBtn;
		private DevExpress.XtraEditors.SimpleButton m_doneBtn;
		private DevExpress.XtraEditors.SimpleButton m_settingsBtn;
		private DevExpress.XtraEditors.TextEdit m_NameTextEdit;
		private System.Windows.Forms.Label label1;
		/// <summary>
		///Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private Connectivity.Explorer.ChangeOrderFW.EditRoutingControl editRoutingControl1;
		private ChangeOrderMgr m_coMgr;
		/// <summary>
		/// Read by Load, Done and Cancel, so it has to be set before the form is shown; Load passes
		/// it to the routing control and uses it to decide whether existing members are fetched.
		/// </summary>
		private RoutingMode m_addOrEdit;
		private Routing m_currentRouting = null;
		/// <summary>
		/// Snapshot of the routing as passed in; Cancel copies fields back from it in edit mode,
		/// and Done compares ReqAllApproval against it.
		/// </summary>
		private Routing m_backupRouting = null;
		public RoutingMode Mode
		{
			get
			{
				return m_addOrEdit;
			}
			set
			{
				m_addOrEdit = value;
			}
		}

		public AdminEditRoutingForm(Routing currentRouting)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_currentRouting = currentRouting;
			m_coMgr = ChangeOrderMgr.Instance;

			// currentRouting must not be null here; the clone is taken before any edits so it
			// holds the starting values.
			m_backupRouting	= (Routing)currentRouting.Clone();

			Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdminEditRoutingForm));
			this.m_helpBtn = new DevExpress.XtraEditors.SimpleButton();
			this.m_cancelBtn = new DevExpress.XtraEditors.SimpleButton();
			this.m_doneBtn = new DevExpress.XtraEditors.SimpleButton();
			this.m_settingsBtn = new DevExpress.XtraEditors.SimpleButton();
			this.m_NameTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.label1 = new System.Windows.Forms.Label();
            this.editRoutingControl1 = new Connectivity.Explorer.ChangeOrderFW.EditRoutingControl();
            this.SuspendLayout();
            // 
            // m_helpBtn
            // 
            resources.ApplyResources(this.m_helpBtn, "m_helpBtn");
            this.m_helpBtn.Name = "m_helpBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_helpBtn, ((bool)(resources.GetObject("m_helpBtn.ShowHelp"))));
            this.m_helpBtn.Click += new System.EventHandler(this.m_helpBtn_Click);
            // 
            // m_cancelBtn
            // 
            resources.ApplyResources(this.m_cancelBtn, "m_cancelBtn");
            this.m_cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelBtn.Name = "m_cancelBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_cancelBtn, ((bool)(resources.GetObject("m_cancelBtn.ShowHelp"))));
            this.m_cancelBtn.Click += new System.EventHandler(this.m_cancelBtn_Click);
            // 
            // m_doneBtn
            // 
            resources.ApplyResources(this.m_doneBtn, "m_doneBtn");
            this.m_doneBtn.Name = "m_doneBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_doneBtn, ((bool)(resources.GetObject("m_doneBtn.ShowHelp"))));
            this.m_doneBtn.Click += new System.EventHandler(this.m_doneBtn_Click);
            // 
            // m_settingsBtn
            // 
            resources.ApplyResources(this.m_settingsBtn, "m_settingsBtn");
            this.m_settingsBtn.Name = "m_settingsBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_settingsBtn, ((bool)(resources.GetObject("m_settingsBtn.ShowHelp"))));
            this.m_settingsBtn.Click += new System.EventHandler(this.m_settingsBtn_Click);
            // 
            // m_NameTextEdit
            // 
            resources.ApplyResources(this.m_NameTextEdit, "m_NameTextEdit");
            this.m_NameTextEdit.Name = "m_NameTextEdit";
            this.m_NameTextEdit.Properties.MaxLength = 64;
            this.m_helpProviderDialog.SetShowHelp(this.m_NameTextEdit, ((bool)(resources.GetObject("m_NameTextEdit.ShowHelp"))));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.m_helpProviderDialog.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // editRoutingControl1
            // 
            resources.ApplyResources(this.editRoutingControl1, "editRoutingControl1");
            this.editRoutingControl1.Name = "editRoutingControl1";
            this.editRoutingControl1.RoutingMembers = null;
            this.m_helpProviderDialog.SetShowHelp(this.editRoutingControl1, ((bool)(resources.GetObject("editRoutingControl1.ShowHelp"))));
            // 
            // AdminEditRoutingForm
            // 
            this.AcceptButton = this.m_doneBtn;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.m_cancelBtn;
            this.Controls.Add(this.m_helpBtn);
            this.Controls.Add(this.m_cancelBtn);
            this.Controls.Add(this.m_doneBtn);
            this.Controls.Add(this.m_settingsBtn);
            this.Controls.Add(this.editRoutingControl1);
            this.Controls.Add(this.m_NameTextEdit);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.HelpKeyword = "ID_pscoadmineditroutingref.htm";
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "AdminEditRoutingForm";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.AdminEditRoutingForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private void m_settingsBtn_Click(object sender, System.EventArgs e)
		{
			RoutingSettingsDialog dialog = new RoutingSettingsDialog();
			// The settings dialog changes ReqAllApproval on the passed routing object itself;
			// nothing is saved until Done, which sends it to AddRouting or UpdateRouting.
			dialog.IsUnanimous = m_currentRouting.ReqAllApproval;
			if(dialog.ShowDialog() == DialogResult.OK)
			{
				m_currentRouting.ReqAllApproval = dialog.IsUnanimous;
			}
		}

		private void m_doneBtn_Click(object sender, System.EventArgs e)
		{
			Routing adminRouting = null;
            try
            {
				// A name made only of whitespace is rejected, but the untrimmed text is what
				// AddRouting receives.
				if(m_NameTextEdit.Text.Trim().Length <= 0)
				{
					Library.ShowError(Resource.IDS_NO_ROUTINGNAME_MSG, Resource.IDS_ROUTINGERROR_MSG_TITLE);
					return;
				}
                // Any one of these characters rejects the name; the text box separately caps its
                // length at 64.
                char[] dontAllowedChars = { '"', '/', '?', '<', '>', '\\', ':', '*', '|' };
                if(m_NameTextEdit.Text.IndexOfAny(dontAllowedChars)!=-1)
                {
                    Library.ShowError(Resource.IDS_ROUTINGNAME_ILLEGAL, Resource.IDS_ROUTINGERROR_MSG_TITLE);
                    return;
                }

				editRoutingControl1.UpdateMembersAndRoles();

				//Update the CO UI Enablement Cache before updating routing
				if(ItemCOUIEnablementCache.Instance.RefreshCache != null)
					ItemCOUIEnablementCache.Instance.RefreshCache(true);

				// In add mode each entry of AddMembers becomes one role map holding the user id
				// and all of that user's role ids, in grid order.
				if(m_addOrEdit == RoutingMode.ADD_ROUTING_MODE)
				{
					System.Collections.Generic.Dictionary<long,RoutingDataForGrid> userAndRoles = editRoutingControl1.AddMembers;
					System.Collections.Generic.List<RoutingRoleMap> roleMaps = new System.Collections.Generic.List<RoutingRoleMap>(userAndRoles.Count);
					foreach(long userId in userAndRoles.Keys)
					{
						RoutingDataForGrid userData = userAndRoles[userId];
						RoutingRoleMap roles = new RoutingRoleMap();
						roles.UserId = userData.UserId;
						roles.RoleIds = new long[userData.RoleData.Count];
						for(int i=0;i<userData.RoleData.Count;i++)
						{
							roles.RoleIds[i] = userData.RoleData[i].RoleId;
						}
						roleMaps.Add(roles);
					}
					if(roleMaps.Count != 0)
					{
                        // A routing id of -1 is passed here, where the edit path passes the
                        // existing routing's id.
                        bool result = this.m_coMgr.IsUserAllowedInRole(-1, roleMaps);
                        // The warning shows only when the check fails and the item enablement flag
                        // is on; any answer but Yes returns with the dialog open and nothing
                        // saved.
                        if (!result && ItemCOUIEnablementCache.Instance.ItemEnabled)
                        {
                            if (Library.ShowMessage(Resource.userNotAppropriateWarning, Resource.IDS_MESSAGE_WARNING, ButtonConfiguration.YesNo) != DialogResult.Yes)
                                return;
                        }
					}
					adminRouting = m_coMgr.AddRouting(m_NameTextEdit.Text, m_currentRouting.ReqAllApproval, roleMaps);
					// Values produced by AddRouting are copied into the caller's object;
					// ReqAllApproval is already set there by the settings dialog.
					m_currentRouting.Id = adminRouting.Id;
					m_currentRouting.IsActive = adminRouting.IsActive;
					m_currentRouting.IsDefault = adminRouting.IsDefault;
					m_currentRouting.Name = adminRouting.Name;

				}
				else
				{
					// Edit mode collects additions and deletions separately because
					// AlterRoutingMembers takes both lists.
					System.Collections.Generic.List<RoutingRoleMap> addRoleMaps = new System.Collections.Generic.List<RoutingRoleMap>(editRoutingControl1.AddMembers.Count);
					System.Collections.Generic.List<RoutingRoleMap> deleteRoleMaps = new System.Collections.Generic.List<RoutingRoleMap>(editRoutingControl1.DeleteMembers.Count);
					System.Collections.Generic.Dictionary<long,RoutingDataForGrid> userAndRoleAdds = editRoutingControl1.AddMembers;
					System.Collections.Generic.Dictionary<long,RoutingDataForGrid> userAndRoleDeletes;
					foreach(long userId in userAndRoleAdds.Keys)
					{
						RoutingDataForGrid userData = userAndRoleAdds[userId];
						RoutingRoleMap roles = new RoutingRoleMap();
						roles.UserId = userData.UserId;
						roles.RoleIds = new long[userData.RoleData.Count];
						for(int i=0;i<userData.RoleData.Count;i++)
						{
							roles.RoleIds[i] = userData.RoleData[i].RoleId;
						}
						addRoleMaps.Add(roles);
					}
					userAndRoleDeletes = editRoutingControl1.DeleteMembers;
					foreach(long userId in userAndRoleDeletes.Keys)
					{
						RoutingDataForGrid userData = userAndRoleDeletes[userId];
						RoutingRoleMap roles = new RoutingRoleMap();
						roles.UserId = userData.UserId;
						roles.RoleIds = new long[userData.RoleData.Count];
						for(int i=0;i<userData.RoleData.Count;i++)
						{
							roles.RoleIds[i] = userData.RoleData[i].RoleId;
						}
						deleteRoleMaps.Add(roles);
					}
					// With no additions or deletions no member call is made, and only the approval
					// setting may still be saved.
					if((addRoleMaps.Count != 0)||(deleteRoleMaps.Count!= 0))
					{
						//Need to check whether the user is appropriate in the role or not
						//so first need to create the RoutinRoleMap object
						System.Collections.Generic.Dictionary<long,RoutingRoleMap> allUserRoleMaps = new System.Collections.Generic.Dictionary<long,RoutingRoleMap>();
						// Builds the membership as it would stand after the change, keyed by user
						// id: start from the control's current members, append added role ids,
						// then remove deleted ones. For example, user 5 with roles [1,2], adding
						// [3] and deleting [1], ends as [2,3].
						foreach(RoutingMember userData in editRoutingControl1.RoutingMembers.Members)
						{
							RoutingRoleMap roles = new RoutingRoleMap();
							roles.UserId = userData.UserId;
							roles.RoleIds = userData.RoleIds;
							allUserRoleMaps[roles.UserId] = roles;
						}

						//Check if any added users are already exists in the list now
						foreach(RoutingRoleMap roleMap in addRoleMaps)
						{
							if(allUserRoleMaps.ContainsKey(roleMap.UserId))
							{
								//if yes, then add the roleids
								RoutingRoleMap eRoleMap = allUserRoleMaps[roleMap.UserId];
								// Role ids are appended without removing duplicates.
								System.Collections.Generic.List<long> roleIds = new System.Collections.Generic.List<long>(eRoleMap.RoleIds);
								roleIds.AddRange(roleMap.RoleIds);
								eRoleMap.RoleIds = roleIds.ToArray();
							}
							else
								allUserRoleMaps[roleMap.UserId] = roleMap;
						}
						//Check if any deleted users are already exists in the list now
						foreach(RoutingRoleMap roleMap in deleteRoleMaps)
						{
							// Deletions for users not in the map are ignored; a user who loses
							// every role stays in the map with an empty role array.
							if(allUserRoleMaps.ContainsKey(roleMap.UserId))
							{
								//if yes, then delete the roleids
								RoutingRoleMap eRoleMap = allUserRoleMaps[roleMap.UserId];
								System.Collections.Generic.List<long> roleIds = new System.Collections.Generic.List<long>(eRoleMap.RoleIds);
								// List.Remove drops only the first matching occurrence of each
								// role id.
								foreach(long roleId in roleMap.RoleIds)
									roleIds.Remove(roleId);
								eRoleMap.RoleIds = roleIds.ToArray();
							}
						}
						if(allUserRoleMaps.Count>0)
						{
							System.Collections.Generic.List<RoutingRoleMap> userRoleMap = new System.Collections.Generic.List<RoutingRoleMap>(allUserRoleMaps.Values);
							// The check runs on the projected full membership, not just on the
							// changes.
							bool result = this.m_coMgr.IsUserAllowedInRole(m_currentRouting.Id, userRoleMap);
                            if (!result && ItemCOUIEnablementCache.Instance.ItemEnabled)
                            {
                                if (Library.ShowMessage(Resource.userNotAppropriateWarning, Resource.IDS_MESSAGE_WARNING, ButtonConfiguration.YesNo) != DialogResult.Yes)
                                    return;
                            }
						}
						m_coMgr.AlterRoutingMembers(m_currentRouting.Id, addRoleMaps, deleteRoleMaps);
					}
					// UpdateRouting is called only when the approval setting differs from the
					// snapshot, and the routing's current IsActive is passed unchanged.
					if(m_currentRouting.ReqAllApproval != m_backupRouting.ReqAllApproval)
					{
						m_coMgr.UpdateRouting(m_currentRouting.Id,m_currentRouting.ReqAllApproval,m_currentRouting.IsActive);
					}
				}
				editRoutingControl1.Clear();
				// Setting DialogResult closes the modal form; if an exception occurs the error is
				// shown and the form stays open.
				this.DialogResult = DialogResult.OK;
			}
            catch(Exception Ex)
            {
                Library.ShowError(Ex, null);
            }
		}


		private void m_cancelBtn_Click(object sender, System.EventArgs e)
		{
			// Only edit mode restores fields, so in add mode a ReqAllApproval change made through
			// the settings dialog remains on the passed object.
			if(m_addOrEdit == RoutingMode.EDIT_ROUTING_MODE)
			{
				m_currentRouting.Name = m_backupRouting.Name;
				m_currentRouting.Id = m_backupRouting.Id;
				m_currentRouting.IsActive = m_backupRouting.IsActive;
				m_currentRouting.IsDefault = m_backupRouting.IsDefault;
				m_currentRouting.IsInUse = m_backupRouting.IsInUse;
				m_currentRouting.ReqAllApproval = m_backupRouting.ReqAllApproval;
			}
			editRoutingControl1.Clear();
			this.Close();
	
		}

		private void m_helpBtn_Click(object sender, System.EventArgs e)
		{
			ShowHelp();
		}

		private void AdminEditRoutingForm_Load(object sender, System.EventArgs e)
		{
			editRoutingControl1.Mode = m_addOrEdit;
			if(m_addOrEdit == RoutingMode.EDIT_ROUTING_MODE)
			{
				// When editing, the name is shown but locked; only the members and the approval
				// setting can change.
				m_NameTextEdit.Enabled = false;
				m_NameTextEdit.Text = m_currentRouting.Name;
				// Existing members are loaded only in edit mode; add mode passes null so the
				// control starts with no members.
				editRoutingControl1.SetRoutingData(m_coMgr.GetAllParticipantUsers(),m_coMgr.GetRoutingMembersByRoutingId(m_currentRouting.Id));
			}
			else
				editRoutingControl1.SetRoutingData(m_coMgr.GetAllParticipantUsers(),null);
		}
	}
}
