/*
 * Lets the user write, reply to, edit or view a comment on a change order, with a second tab for
 * an email notification. The caller builds the dialog, optionally sets Message, FileVerList or the
 * change order information, then sets Mode, which sets the title and attachment option and fills
 * the comment control. OK, or Enter in the title, copies the title with leading whitespace
 * removed, the comment text and the attachment ids into the control's Message. The email tab's
 * validation result enables or disables OK, and a warning bar appears when email notification is
 * not supported.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;

using Connectivity.Services.Document;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Item;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.ChangeOrderObjects;
using Autodesk.DataManagement.Client.Framework.Forms.Controls;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Connectivity.Explorer.Item;
using Message = Connectivity.Services.ChangeOrder.Message;

namespace Connectivity.Explorer.ChangeOrderFW
{
	public class CommentActionDialog : XtraExplorerDialog
	{
		private System.ComponentModel.Container components;
		private DevExpress.XtraEditors.SimpleButton m_HelpButton;
		private DevExpress.XtraEditors.SimpleButton m_OkButton;
		private DevExpress.XtraEditors.SimpleButton m_addCommentToEmailBtn;
		private Panel m_buttonsPanel;
		private Panel m_btnPanel;
		private DevExpress.XtraTab.XtraTabControl m_tabControl;
		private DevExpress.XtraTab.XtraTabPage m_commentTabPage;
		private DevExpress.XtraTab.XtraTabPage m_emailTabPage;
		private DevExpress.XtraEditors.SimpleButton m_CancelButton;
		private EmailTabControl m_emailTabControl;
		private CommentActionControl m_commentActionControl;

		/// <summary>
		/// Wires the handlers before the popup bar is set up and the theme is applied, so the email
		/// tab can toggle OK and Enter in the title can submit from the start.
		/// </summary>
		public CommentActionDialog()
		{
			InitializeComponent();
			this.Shown += CommentActionDialog_Shown;
			m_commentActionControl.OnTitleTextInvoke += new CommentActionControl.TitleTextEnterInvoke(m_commentActionControl_OnTitleTextInvoke);
			m_emailTabControl.OnTabDataChanged += m_emailTabControl_OnTabDataChanged;
			InitializePopupMessageBar();
			Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);  
		}

		private void CommentActionDialog_Shown(object sender, EventArgs e)
		{
			PerformanceLoggingUtil.LogPerformanceMessage("CommentActionDialog_Shown");
		}
		
		/// <summary>
		/// Setting Text here stops the Mode setter from replacing the caption, because that setter
		/// only writes a title when Text is empty or still the designer name.
		/// </summary>
		public CommentActionDialog(string dialogText, string commentTitle, string commentText) : this()
		{
			this.Text = dialogText;
			m_commentActionControl.Title.Text = commentTitle;
			m_commentActionControl.Comment.Text = commentText;
		}

		/// <summary>
		/// The parent message goes to the comment control, and the title-enter handler is added
		/// once more on top of the one added in the default constructor.
		/// </summary>
		public CommentActionDialog(Message parentMsg) : this()
		{
			m_commentActionControl.ParentMessage = parentMsg;
			m_commentActionControl.OnTitleTextInvoke += new CommentActionControl.TitleTextEnterInvoke(m_commentActionControl_OnTitleTextInvoke);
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommentActionDialog));
			this.m_HelpButton = new DevExpress.XtraEditors.SimpleButton();
			this.m_OkButton = new DevExpress.XtraEditors.SimpleButton();
			this.m_CancelButton = new DevExpress.XtraEditors.SimpleButton();
			this.m_addCommentToEmailBtn = new DevExpress.XtraEditors.SimpleButton();
			this.m_buttonsPanel = new System.Windows.Forms.Panel();
			this.m_btnPanel = new System.Windows.Forms.Panel();
			this.m_tabControl = new DevExpress.XtraTab.XtraTabControl();
			this.m_commentTabPage = new DevExpress.XtraTab.XtraTabPage();
			this.m_commentActionControl = new Connectivity.Explorer.ChangeOrderFW.CommentActionControl();
			this.m_emailTabPage = new DevExpress.XtraTab.XtraTabPage();
			this.m_emailTabControl = new Connectivity.Explorer.ChangeOrderFW.EmailTabControl();
			this.m_buttonsPanel.SuspendLayout();
			this.m_btnPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_tabControl)).BeginInit();
			this.m_tabControl.SuspendLayout();
			this.m_commentTabPage.SuspendLayout();
			this.m_emailTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_HelpButton
			// 
			resources.ApplyResources(this.m_HelpButton, "m_HelpButton");
			this.m_HelpButton.Name = "m_HelpButton";
			this.m_helpProviderDialog.SetShowHelp(this.m_HelpButton, ((bool)(resources.GetObject("m_HelpButton.ShowHelp"))));
			this.m_HelpButton.Click += new System.EventHandler(this.m_HelpButton_Click);
			// 
			// m_OkButton
			// 
			resources.ApplyResources(this.m_OkButton, "m_OkButton");
			this.m_OkButton.Name = "m_OkButton";
			this.m_helpProviderDialog.SetShowHelp(this.m_OkButton, ((bool)(resources.GetObject("m_OkButton.ShowHelp"))));
			this.m_OkButton.Click += new System.EventHandler(this.m_OkButton_Click);
			// 
			// m_CancelButton
			// 
			resources.ApplyResources(this.m_CancelButton, "m_CancelButton");
			this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_CancelButton.Name = "m_CancelButton";
			this.m_helpProviderDialog.SetShowHelp(this.m_CancelButton, ((bool)(resources.GetObject("m_CancelButton.ShowHelp"))));
			this.m_CancelButton.Click += new System.EventHandler(this.m_CancelButton_Click);
			// 
			// m_addCommentToEmailBtn
			// 
			resources.ApplyResources(this.m_addCommentToEmailBtn, "m_addCommentToEmailBtn");
			this.m_addCommentToEmailBtn.Name = "m_addCommentToEmailBtn";
			this.m_helpProviderDialog.SetShowHelp(this.m_addCommentToEmailBtn, ((bool)(resources.GetObject("m_addCommentToEmailBtn.ShowHelp"))));
			this.m_addCommentToEmailBtn.Click += new System.EventHandler(this.m_addCommentToEmailBtn_Click);
			// 
			// m_buttonsPanel
			// 
			this.m_buttonsPanel.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonsPanel.Controls.Add(this.m_CancelButton);
			this.m_buttonsPanel.Controls.Add(this.m_HelpButton);
			this.m_buttonsPanel.Controls.Add(this.m_OkButton);
			resources.ApplyResources(this.m_buttonsPanel, "m_buttonsPanel");
			this.m_buttonsPanel.Name = "m_buttonsPanel";
			this.m_helpProviderDialog.SetShowHelp(this.m_buttonsPanel, ((bool)(resources.GetObject("m_buttonsPanel.ShowHelp"))));
			// 
			// m_btnPanel
			// 
			this.m_btnPanel.Controls.Add(this.m_addCommentToEmailBtn);
			resources.ApplyResources(this.m_btnPanel, "m_btnPanel");
			this.m_btnPanel.Name = "m_btnPanel";
			this.m_helpProviderDialog.SetShowHelp(this.m_btnPanel, ((bool)(resources.GetObject("m_btnPanel.ShowHelp"))));
			// 
			// m_tabControl
			// 
			resources.ApplyResources(this.m_tabControl, "m_tabControl");
			this.m_tabControl.Name = "m_tabControl";
			this.m_tabControl.SelectedTabPage = this.m_commentTabPage;
			this.m_helpProviderDialog.SetShowHelp(this.m_tabControl, ((bool)(resources.GetObject("m_tabControl.ShowHelp"))));
			this.m_tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.m_commentTabPage,
            this.m_emailTabPage});
			// 
			// m_commentTabPage
			// 
			this.m_commentTabPage.Controls.Add(this.m_commentActionControl);
			this.m_commentTabPage.Name = "m_commentTabPage";
			resources.ApplyResources(this.m_commentTabPage, "m_commentTabPage");
			this.m_helpProviderDialog.SetShowHelp(this.m_commentTabPage, ((bool)(resources.GetObject("m_commentTabPage.ShowHelp"))));
			// 
			// m_commentActionControl
			// 
			resources.ApplyResources(this.m_commentActionControl, "m_commentActionControl");
			this.m_commentActionControl.Message = null;
			this.m_commentActionControl.Mode = Connectivity.Explorer.ChangeOrderFW.CommentActionControl.OpenMode.UNDEFINED_MODE;
			this.m_commentActionControl.Name = "m_commentActionControl";
			this.m_commentActionControl.ParentMessage = null;
			// 
			// m_emailTabPage
			// 
			this.m_emailTabPage.Controls.Add(this.m_emailTabControl);
			this.m_emailTabPage.Name = "m_emailTabPage";
			resources.ApplyResources(this.m_emailTabPage, "m_emailTabPage");
			this.m_helpProviderDialog.SetShowHelp(this.m_emailTabPage, ((bool)(resources.GetObject("m_emailTabPage.ShowHelp"))));
			// 
			// m_emailTabControl
			// 
			resources.ApplyResources(this.m_emailTabControl, "m_emailTabControl");
			this.m_emailTabControl.Name = "m_emailTabControl";
			// 
			// CommentActionDialog
			// 
			this.AcceptButton = this.m_OkButton;
			this.Appearance.Options.UseFont = true;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.m_CancelButton;
			this.Controls.Add(this.m_tabControl);
			this.Controls.Add(this.m_btnPanel);
			this.Controls.Add(this.m_buttonsPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.HelpKeyword = "ID_pscoaddcommentref.htm";
			this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
			this.Name = "CommentActionDialog";
			this.PersistLocation = true;
			this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Load += new System.EventHandler(this.CommentActionDialog_Load);
			this.m_buttonsPanel.ResumeLayout(false);
			this.m_btnPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_tabControl)).EndInit();
			this.m_tabControl.ResumeLayout(false);
			this.m_commentTabPage.ResumeLayout(false);
			this.m_emailTabPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void m_commentActionControl_Load(object sender, EventArgs e)
		{
		}
	
		/// <summary>
		/// Passes straight through to the comment control, so after OK it holds the Message that
		/// m_OkButton_Click created or updated.
		/// </summary>
		public Message Message 
		{
			get 
			{
				return m_commentActionControl.Message;
			}
			set 
			{
				m_commentActionControl.Message = value;
			}
		}

		/// <summary>
		/// Reads the email built on the email tab; the dialog keeps no copy of its own.
		/// </summary>
		public MessageEmail MessageEmail
		{
			get
			{
				return m_emailTabControl.MessageEmail;	
			}
		}

		public CommentActionControl.OpenMode Mode 
		{
			set 
			{
				m_commentActionControl.Mode = value;
				// Attachments are turned off when the main explorer form owns the dialog, unless
				// the mode is ADD_ANYTIME_MODE; any other owner turns them on.
				if(this.Owner == ExplorerApp.Application.ExplorerForm && value != CommentActionControl.OpenMode.ADD_ANYTIME_MODE)
				{
					m_commentActionControl.EnableAttachFile = false;
				}
				else
				{
					m_commentActionControl.EnableAttachFile = true;
				}
		
				//set the title
				if(this.Text.ToLower().Equals("commentactiondialog") || this.Text.Equals(string.Empty))
				{
					// ADD_MODE turns attachments off again even when the owner rule above turned
					// them on, but only when this branch runs, that is, when no caption was given.
					if(value == CommentActionControl.OpenMode.ADD_MODE)
					{
						this.Text = Resource.IDS_ADDCOMMENTSDIALOG_ADD;
						m_commentActionControl.EnableAttachFile = false;
					}
					else if(value == CommentActionControl.OpenMode.REPLY_MODE || value == CommentActionControl.OpenMode.REPLY_ANYTIME_MODE)
					{
						this.Text = Resource.IDS_ADDCOMMENTSDIALOG_REPLY;
					}
					else if(value == CommentActionControl.OpenMode.EDIT_MODE)
					{
						this.Text = Resource.IDS_ADDCOMMENTSDIALOG_EDIT;
					}
					else if(value == CommentActionControl.OpenMode.READONLY_MODE)
					{
						// Read-only mode uses the same caption as edit mode.
						this.Text = Resource.IDS_ADDCOMMENTSDIALOG_EDIT;
					}
				}
				m_commentActionControl.Focus();
				// Populate runs on every Mode assignment, after the attachment and caption
				// settings, so values given to the control after this run come after that fill.
				m_commentActionControl.Populate();
			}
		}

		public List<FileVersion> FileVerList 
		{
			get 
			{
				return  m_commentActionControl.FileVerList;
			}
			set 
			{
				m_commentActionControl.FileVerList = value;
			}
		}

		public string AttachFileTitle 
		{
			set 
			{
				m_commentActionControl.Title.Text = value;
			}
		}

		/// <summary>
		/// Works out the state name shown on the email tab and passes it on with the change order
		/// id and number; a null change order leaves the email tab unchanged.
		/// </summary>
		public void SetChangeOrderInformation(ChangeOrder currentCO, string nextStateName, bool isNewComment)
		{
			if (currentCO == null)
			{
				return;	
			}	
			string nextState = string.Empty;
			// A state name from the caller wins; otherwise a change order with no StateName gets a
			// starting state, and one that has a state uses its display name.
			if (!string.IsNullOrEmpty(nextStateName))
			{
				nextState = nextStateName;
			}
			else if (currentCO.StateName == null)
			{
				if (currentCO.Workflow == null)
				{
					try
					{
						// The fetched default workflow is stored on the caller's change order
						// object. If the fetch fails, the error is shown and the email tab is not
						// updated.
						currentCO.Workflow = COServices.Instance.GetDefaultWorkflow(Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection);
					}
					catch (Exception e)
					{
						Library.ShowError(e);						
						return;
					}
				}
				// Any of these four workflow names gives the create state; every other workflow
				// gives the open state.
				if (currentCO.Workflow.Name == "PS6 Change Order" ||
					currentCO.Workflow.Name == "PS6 Change Order Checker" ||
					currentCO.Workflow.Name == "PS7 Change Order" ||
					currentCO.Workflow.Name == "PS7 Change Order Checker")
				{
					nextState = Resource.IDS_CREATE_STATE;
				}
				else
				{
					nextState = Resource.IDS_OPEN_STATE;
				}
			}
			else
			{
				nextState = currentCO.StateDisplayName;
			}
			m_emailTabControl.SetChangeOrderInformation(currentCO.Id, currentCO.Number, nextState, isNewComment);
		}

		private void m_emailTabControl_OnTabDataChanged(object sender, TabDataChangedEventArgs e)
		{
			// Keeps OK enabled only while the email tab reports valid data.
			m_OkButton.Enabled = e.ValidationResult;
		}

		private void InitializePopupMessageBar()
		{
			PopupMessageBarControl.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.global_warning);
			PopupMessageBarControl.Message = Resource.emailConfigError;
			PopupMessageBarControl.Click += PopupMessageBarControl_Click;
			PopupMessageBarControl.ResizeParent = false;
			// The bar starts hidden and appears only from CommentActionDialog_Load; clicking it
			// shows the same error text in a message box.
			PopupMessageBarControl.Hide();
		}

		private void PopupMessageBarControl_Click(object sender, EventArgs e)
		{
			Library.ShowMessage(Resource.emailConfigError, ExplorerApp.Application.Title, ButtonConfiguration.OK);
		}

		private void ShowPopupMessageBar()
		{
			if (!PopupMessageBarControl.Visible)
			{
				PopupMessageBarControl.Show();
			}
		}

		private void HidePopupMessageBar()
		{
			if (PopupMessageBarControl.Visible)
			{
				PopupMessageBarControl.Hide();
			}	
		}

		private void m_OkButton_Click(object sender, EventArgs e)
		{
			Connectivity.Explorer.Framework.PerformanceLoggingUtil.LogPerformanceMessage("CommentActionDialog_OKButtonClicked");
			try
			{
				// Setting DialogResult closes a modal dialog, so read-only mode and invalid email
				// data both end the dialog as Cancel and leave Message as it was.
				if(m_commentActionControl.Mode == CommentActionControl.OpenMode.READONLY_MODE)
				{
					this.DialogResult = DialogResult.Cancel;
					return;
				}
				// This check is still needed while OK is disabled, because Enter in the title
				// calls this handler directly.
				if (!m_emailTabControl.IsTabDataValid())
				{
					this.DialogResult = DialogResult.Cancel;
					return;
				}

				// We need to trim all white space before title
				string title = m_commentActionControl.Title.Text;
				string leadingWhiteSpacesPattern = @"^\s+";
				System.Text.RegularExpressions.Regex regex = new Regex(leadingWhiteSpacesPattern);
				// Only leading whitespace goes: "  Fix valve " becomes "Fix valve ", while a title
				// of only spaces becomes empty and gets the warning below.
				title = regex.Replace(title, string.Empty);

				if((title != null) && (title.Length != 0))
				{
					if(m_commentActionControl.Message == null)
					{
						// A new comment has no Message yet, so one is created for the user of the
						// current connection.
						this.m_commentActionControl.Message = new Message(Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection.UserName, Connectivity.Application.VaultBase.ConnectionManager.Instance.Connection.UserID);
					}

					List<long> attachFileIds = null;
					if (m_commentActionControl != null)
					{
						attachFileIds = m_commentActionControl.AttachFileIds;
					}

					// A null list keeps whatever attachment ids the Message already had.
					if (attachFileIds != null)
					{
						m_commentActionControl.Message.AttachFileIds = attachFileIds;
					}

					m_commentActionControl.Message.Title = title;
					m_commentActionControl.Message.Content = m_commentActionControl.Comment.Text;
				}
				else
				{
					Cursor.Current = Cursors.WaitCursor;
					string message = Resource.IDS_MESSAGE_TITLE_NULL_WARNING;
					string caption = Resource.IDS_ROUTINGFORM_ERROR_MESSAGE_TITLE;
					Library.ShowError(message, caption);								
					// The dialog stays open here so the user can type a title.
					return;
				}
			}
			catch (Exception ex)
			{
				Library.ShowError(ex);
				return;
			}
			// Reached only after a valid title. A missing title or an exception returns earlier and
			// keeps the dialog open.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void m_CancelButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void m_HelpButton_Click(object sender, EventArgs e)
		{
			this.ShowHelp();
		}

		private void m_commentActionControl_OnTitleTextInvoke(object sender, EventArgs e)
		{  	
			// Enter in the title goes through the same checks as clicking OK.
			m_OkButton_Click(sender, e);
		}

		private void CommentActionDialog_Load(object sender, EventArgs e)
		{
			// The add-to-email button and the warning bar both follow the email tab's
			// SupportEmailNotification flag; the bar is shown when that flag is false.
			m_addCommentToEmailBtn.Enabled = m_emailTabControl.SupportEmailNotification;

			bool hasEmailConfigError = m_emailTabControl.SupportEmailNotification;
			if (!hasEmailConfigError)
			{
				ShowPopupMessageBar();
			}
			else
			{
				HidePopupMessageBar();
			}

		}

		private void m_addCommentToEmailBtn_Click(object sender, EventArgs e)
		{
			// The comment is trimmed at both ends before it is added to the email, unlike the
			// title, which only loses leading whitespace.
			m_emailTabControl.AddCommentToEmail(m_commentActionControl.Comment.Text.Trim());
		}

	}
}
