/*
 * Shows the files attached to a change-order message in a dialog. The dialog wraps a
 * MsgFileAttachmentControl, which does the listing, pinning and markup work, and most public
 * methods only pass settings through to it. The constructor loads the message's attached file ids
 * and their pin state into the control and moves the OK/Cancel/Help row into the control's
 * bottom-right area. Callers set things up through the Set/Enable methods and MsgBoard, then call
 * Populate, which also shows or hides a warning bar when the control reports a cloaked file. OK
 * saves through the control and fills FileIds; Cancel clears the control's dirty state.
 */
#pragma warning disable 1591
namespace Connectivity.Explorer.ChangeOrderFW
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Autodesk.DataManagement.Client.Framework.Forms.Currency;
    using Connectivity.Common;
    using Connectivity.Explorer.Document;
    using Connectivity.Explorer.Framework;
    using Connectivity.Services.ChangeOrder;
    using Connectivity.Services.Document;
    using DevExpress.XtraEditors;

    public class AttachedFilesDialog : XtraExplorerDialog
    {
        private DevExpress.XtraEditors.SimpleButton okButton;

        private DevExpress.XtraEditors.SimpleButton cancelButton;

        private DevExpress.XtraEditors.SimpleButton helpButton;

        private System.ComponentModel.Container components = null;

        private MessageBoard m_msgBoard;

        /// <summary>
        /// Filled only in okButton_Click, so it stays empty after Cancel or until OK is pressed.
        /// </summary>
        private List<long> m_fileIds;

        private MsgFileAttachmentControl msgFilesControl;

        private const string SERVICE_NAME = "C0 AttachFilesDialog";

        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanelButtonRow;

        /// <summary>
        /// Set by ESCInViewer when the control raises escInViewer; ProcessCmdKey reads it and then
        /// resets it on every key it handles.
        /// </summary>
        private bool m_isEscInViewer = false;

        public AttachedFilesDialog(Connectivity.Services.ChangeOrder.Message msg, string title)
        {
            this.InitializeComponent();

            this.msgFilesControl.ServiceName = AttachedFilesDialog.SERVICE_NAME;
            this.msgFilesControl.CurrentMessage = msg;
            this.msgFilesControl.EnableExplorerObjectMenus = false;
            // msg must not be null, because its AttachFileIds is read here and again for the pin
            // lookup below.
            this.msgFilesControl.AssociatedFileIdList = msg.AttachFileIds;
            // The lookup maps a string key to each File and its pinned flag; SetFiles takes this
            // map as the control's starting file set.
            Dictionary<string, Dictionary<Connectivity.Services.Document.File, bool>> fileNumberAndPinStatus = GeneralUtils.GetPinnedFilesByFileIds(msg.AttachFileIds);
            this.msgFilesControl.SetFiles(fileNumberAndPinStatus);
            this.msgFilesControl.ObjectNumber = Resource.IDS_COMMENT;
            this.msgFilesControl.SetExecuteDefaultCmdOnDblClk(false);

            // A fresh list, so FileIds is never null even if OK is never clicked.
            this.m_fileIds = new List<long>();

            // A null, empty or whitespace title gets the new-comment caption; any other title is
            // formatted into the titled caption.
            if (String.IsNullOrWhiteSpace(title))
            {
                this.Text = Resource.IDS_ATTACHEDFILESDIALOG_TITLE_FOR_NEW_COMMENT;
            }
            else
            {
                this.Text = String.Format(Resource.IDS_ATTACHEDFILESDIALOG_TITLE, title);
            }

            this.FormBorderStyle = FormBorderStyle.Sizable;

            // InitializeComponent added the button row to the form. It is taken out here and
            // handed to the control, so the buttons sit inside the control's layout. This step
            // must come after InitializeComponent.
            this.Controls.Remove(this.m_tableLayoutPanelButtonRow);
            this.msgFilesControl.SetAuxInsertBottomRightControl(this.m_tableLayoutPanelButtonRow);

            this.PopupMessageBarControl.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.DialogWarning_16x);
            this.PopupMessageBarControl.Message = Resource.IDS_PERMISSIONS_CLOAKED_OBJECTS;
            this.PopupMessageBarControl.Click += PopupMessageBarControl_Click;
            this.msgFilesControl.escInViewer += ESCInViewer;

            // The theme is applied last so it also reaches the button row, which now sits inside
            // the control.
            Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);
        }

        public void SetAuxFilesTitle(string title)
        {
            this.msgFilesControl.SetAuxFilesTitle(title);
        }

        public void SetAuxFilesBtnText(string btnText)
        {
            this.msgFilesControl.SetAuxFilesBtnText(btnText);
        }

        /// <summary>
        /// Enables or disables the Add Files and FindAndAdd buttons and menu items
        /// </summary>
        public void EnableAddFiles(bool bEnable)
        {
            // The two trailing flags are fixed; only the first argument comes from the caller.
            this.msgFilesControl.EnableAddFilesAndPinning(bEnable, true, false);
        }

        /// <summary>
        /// Populates the dialog.
        /// </summary>
        public void Populate()
        {
            // Call this after the Set/Enable methods. The cloaked check reads the state the
            // control builds while populating.
            this.msgFilesControl.Populate();
            if (this.msgFilesControl.FileCloaked())
            {
                this.PopupMessageBarControl.Show();
            }
            else
            {
                this.PopupMessageBarControl.Hide();
            }
        }

        /// <summary>
        /// Controls whether the mark up button is enabled.
        /// </summary>
        /// <param name="bEnable">True to enable.</param>
        public void EnableMarkup(bool bEnable)
        {
            this.msgFilesControl.EnableMarkup(bEnable);
        }

        /// <summary>
        /// Sets any pre-existing mark-up files.
        /// </summary>
        /// <param name="files">The List by reference of the files.</param>
        public void SetAuxFiles(List<FileVersion> files)
        {
            this.msgFilesControl.SetAuxFiles(files);
        }

        /// <summary>
        /// Sets the Mark Up folder.
        /// </summary>
        /// <param name="markupFolder">The folder.</param>
        public void SetMarkupFolder(Connectivity.Services.Document.Folder markupFolder)
        {
            this.msgFilesControl.SetMarkupFolder(markupFolder);
        }

        /// <summary>
        /// Used to set the configuration when a markup button is clicked for a Change Order markup
        /// file.
        /// </summary>
        /// <param name="coMarkupFolderConfig">The configuration for the Change Order.</param>
        public void SetCOMarkupFolderConfiguration(ChangeOrderMarkupFolderConfig coMarkupFolderConfig)
        {
            this.msgFilesControl.SetCOMarkupFolderConfiguration(coMarkupFolderConfig);
        }

        /// <summary>
        /// Gets the file IDs.
        /// </summary>
        /// <value>The file IDs.</value>
        public List<long> FileIds
        {
            get
            {
                return this.m_fileIds;
            }
        }

        /// <summary>
        /// The setter also pushes the board into the control; replacing it later updates both.
        /// </summary>
        public MessageBoard MsgBoard
        {
            get
            {
                return this.m_msgBoard;
            }
            set
            {
                this.m_msgBoard = value;
                this.msgFilesControl.MsgBoard = this.m_msgBoard;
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AttachedFilesDialog));
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.helpButton = new DevExpress.XtraEditors.SimpleButton();
            this.msgFilesControl = new global::Connectivity.Explorer.ChangeOrderFW.MsgFileAttachmentControl();
            this.m_tableLayoutPanelButtonRow = new System.Windows.Forms.TableLayoutPanel();
            this.m_tableLayoutPanelButtonRow.SuspendLayout();
            this.SuspendLayout();
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.m_helpProviderDialog.SetShowHelp(this.okButton, ((bool)(resources.GetObject("okButton.ShowHelp"))));
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.m_helpProviderDialog.SetShowHelp(this.cancelButton, ((bool)(resources.GetObject("cancelButton.ShowHelp"))));
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // helpButton
            // 
            resources.ApplyResources(this.helpButton, "helpButton");
            this.helpButton.Name = "helpButton";
            this.m_helpProviderDialog.SetShowHelp(this.helpButton, ((bool)(resources.GetObject("helpButton.ShowHelp"))));
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // msgFilesControl
            // 
            resources.ApplyResources(this.msgFilesControl, "msgFilesControl");
            this.msgFilesControl.AssociatedFileIdList = null;
            this.msgFilesControl.CurrentCO = null;
            this.msgFilesControl.CurrentMessage = null;
            this.msgFilesControl.EnableCustomizedContextMenu = false;
            this.msgFilesControl.EnableExplorerObjectMenus = false;
            this.msgFilesControl.MsgBoard = null;
            this.msgFilesControl.Name = "msgFilesControl";
            this.msgFilesControl.NeedRepopulate = false;
            this.msgFilesControl.ObjectNumber = null;
            this.msgFilesControl.ServiceName = "";
            this.m_helpProviderDialog.SetShowHelp(this.msgFilesControl, ((bool)(resources.GetObject("msgFilesControl.ShowHelp"))));
            // 
            // m_tableLayoutPanelButtonRow
            // 
            resources.ApplyResources(this.m_tableLayoutPanelButtonRow, "m_tableLayoutPanelButtonRow");
            this.m_tableLayoutPanelButtonRow.Controls.Add(this.okButton, 0, 0);
            this.m_tableLayoutPanelButtonRow.Controls.Add(this.helpButton, 2, 0);
            this.m_tableLayoutPanelButtonRow.Controls.Add(this.cancelButton, 1, 0);
            this.m_tableLayoutPanelButtonRow.Name = "m_tableLayoutPanelButtonRow";
            this.m_helpProviderDialog.SetShowHelp(this.m_tableLayoutPanelButtonRow, ((bool)(resources.GetObject("m_tableLayoutPanelButtonRow.ShowHelp"))));
            // 
            // AttachedFilesDialog
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.m_tableLayoutPanelButtonRow);
            this.Controls.Add(this.msgFilesControl);
            this.HelpKeyword = "ID_pscoattachedfilesref.htm";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "AttachedFilesDialog";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.m_tableLayoutPanelButtonRow.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// The control's dirty state is cleared before closing. The button's designer DialogResult
        /// of Cancel is the result callers see.
        /// </summary>
        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            this.msgFilesControl.ClearDirty();
            this.Close();
        }

        /// <summary>
        /// Save runs before the files are read back, so FileIds reflects the saved list. Null
        /// entries are skipped, and ids are appended in the control's order without removing
        /// duplicates.
        /// </summary>
        private void okButton_Click(object sender, System.EventArgs e)
        {
            this.msgFilesControl.Save();
            List<FileVersionAndPin> fileVersionAndPins = this.msgFilesControl.GetFileNumbersAndPins();
            foreach (FileVersionAndPin fvp in fileVersionAndPins)
            {
                if (fvp != null)
                {
                    this.m_fileIds.Add(fvp.File.Id);
                }
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void helpButton_Click(object sender, System.EventArgs e)
        {
            this.ShowHelp();
        }

        private void PopupMessageBarControl_Click(object sender, EventArgs e)
        {
            Autodesk.DataManagement.Client.Framework.Forms.Library.ShowMessage(Resource.IDS_PERMISSIONS_CLOAKED_OBJECTS, ExplorerApp.Application.Title, ButtonConfiguration.Ok);
        }

        /// <summary>
        /// Restores the Cancel button for Escape unless the viewer flag is set. Example:
        /// ESCInViewer clears CancelButton and sets the flag, so this key is handled with no
        /// CancelButton and the flag is reset. On the next Escape the flag is false and
        /// CancelButton is null, so cancelButton is put back before the base handling runs.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            if (!m_isEscInViewer)
            {
                if (keyData == Keys.Escape)
                {
                    if (CancelButton == null)
                    {
                        CancelButton = cancelButton;
                    }
                }
            }
            m_isEscInViewer = false;
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Clearing CancelButton stops the form's own Escape handling from acting as Cancel while
        /// the viewer is the one handling Escape.
        /// </summary>
        private void ESCInViewer()
        {
            CancelButton = null;
            m_isEscInViewer = true;
        }

    }
}
