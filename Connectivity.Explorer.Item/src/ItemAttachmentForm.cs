/*
 * Lets the user view or edit the file attachments of one item revision. The form implements
 * IFileAttachmentsContainer and passes itself to the embedded attachments control's Populate.
 * After Populate, the constructor records the attachments the control reports, so they can be
 * restored later. OK first removes every attachment association from the revision and then re-adds
 * the control's current list. The whole new list is rejected, and the recorded originals are
 * re-added, if any attachment shares a master id with a cached Document or Cadlink association.
 * GetFileIterationIds fills that cache, and AddFileIterations re-adds the cached associations to
 * the revision at the end.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.Framework; 
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using Autodesk.DataManagement.Client.Framework.Forms;
using SkinUtils = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;

namespace Connectivity.Explorer.Item
{
    public class ItemAttachmentForm : XtraExplorerDialog, IFileAttachmentsContainer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private Connectivity.Services.Item.ItemRevision m_itemRevision;
        private FileAttachmentsControl m_fileattachmentsCtrl;
        private DevExpress.XtraEditors.SimpleButton m_btnOk;
        private DevExpress.XtraEditors.SimpleButton m_btnCancel;
        private DevExpress.XtraEditors.SimpleButton m_btnHelp;
        private DevExpress.XtraEditors.SimpleButton m_btnClose;


        private ItemDataMgr m_itemDataMgr = null;
        /// <summary>
        /// Document and Cadlink associations cached by GetFileIterationIds. While this is null or
        /// empty, AddFileIterations accepts every attachment without a conflict check.
        /// </summary>
        private List<FileAssociation> m_compositions;
        string m_strTitle;


        // Used to cancel 
        List<FileAssociation> m_originalAttachedFiles = new List<FileAssociation>();

        public ItemAttachmentForm( ItemRevision itemRevision, ItemDataMgr itemDataMgr, ComponentMode mode, ExplorerCommandContext context )
        {
            InitializeComponent();

            // In the designer, the method returns here, so the revision, data manager, mode and
            // control population are never set up.
            if ((LicenseManager.UsageMode == LicenseUsageMode.Designtime) || DesignMode == true) 
            {
                return;
            }

            // A failure while setting the icon, title or message bar is shown to the user, and
            // construction then continues.
            try
            {
                Bitmap iconBmp = FrameworkImages.GetImage(FrameworkImages.ImageIds32.AttachFiles) as Bitmap;
                // GetHicon creates an unmanaged icon handle; Dispose releases it with DestroyIcon.
                Icon = Icon.FromHandle(iconBmp.GetHicon());
                m_itemRevision = itemRevision;
                m_itemDataMgr = itemDataMgr;
                this.Text = this.Text + " " + m_itemRevision.ItemNumber;
                // The base title plus the item number is kept, so CurrentRevisionChanged rebuilds
                // the title from it instead of appending to text it has already changed.
                m_strTitle = this.Text;

                PopupMessageBarControl.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Error);
                PopupMessageBarControl.Message = Resource.IDS_PERMISSIONS_CLOAKED_OBJECTS;
                this.PopupMessageBarControl.Click += new EventHandler(PopupMessageBarControl_Click);
            }
            catch (Exception e)
            {
                Library.ShowError(e);
            }

            // The preview and read-only open modes put the control in view mode; every other mode
            // allows editing.
            if( ComponentMode.PREVIEW_MODE == mode ||
            ComponentMode.OPEN_READONLY_MODE == mode )
            {
                m_fileattachmentsCtrl.Mode = FileAttachmentsControl.ControlMode.VIEW_MODE;
            }
            else
            {
                m_fileattachmentsCtrl.Mode = FileAttachmentsControl.ControlMode.EDIT_MODE;
            }


            ConfigureUI(mode);
            m_fileattachmentsCtrl.Populate( this, context, null,null );
            long[] ids;
            bool[] pinned;
            // The ids and pinned arrays are parallel: entry i of each describes the same
            // attachment. These snapshots are what AddFileIterations restores when it rejects the
            // user's list.
            m_fileattachmentsCtrl.GetPinnedAttachments(out ids, out pinned);
            for (int i = 0; i < ids.Length; i++)
            {
                FileAssociation fa = new FileAssociation(ConnectionManager.Instance.Connection, ids[i], FileAssociation.AssociationType.Attachment, pinned[i]);
                m_originalAttachedFiles.Add(fa);
            }
            // The message bar is shown only when the control reports a cloaked file.
            if (m_fileattachmentsCtrl.FileCloaked)
            {
                PopupMessageBarControl.Show();
            }
            else
            {
                PopupMessageBarControl.Hide();
            }

            SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);
        }

        #region method

        /// <summary>
        /// The view modes leave only Close, moved into Cancel's position; the edit modes hide Close
        /// and keep OK and Cancel.
        /// </summary>
        private void ConfigureUI(ComponentMode mode)
        {
            if (ComponentMode.PREVIEW_MODE == mode ||
                ComponentMode.OPEN_READONLY_MODE == mode)
            {
                this.m_btnClose.Location = m_btnCancel.Location;
                this.m_btnOk.Visible = false;
                this.m_btnCancel.Visible = false;
            }
            else
            {
                this.m_btnClose.Visible = false;
            }
        }

        #endregion


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }

                PInvoke.DestroyIcon(this.Icon.Handle);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemAttachmentForm));
            this.m_btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnHelp = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.m_fileattachmentsCtrl = new FileAttachmentsControl();
            this.SuspendLayout();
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
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_helpProviderDialog.SetShowHelp(this.m_btnCancel, ((bool)(resources.GetObject("m_btnCancel.ShowHelp"))));
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_btnHelp
            // 
            resources.ApplyResources(this.m_btnHelp, "m_btnHelp");
            this.m_btnHelp.Name = "m_btnHelp";
            this.m_helpProviderDialog.SetShowHelp(this.m_btnHelp, ((bool)(resources.GetObject("m_btnHelp.ShowHelp"))));
            this.m_btnHelp.Click += new System.EventHandler(this.m_btnHelp_Click);
            // 
            // m_btnClose
            // 
            resources.ApplyResources(this.m_btnClose, "m_btnClose");
            this.m_btnClose.Name = "m_btnClose";
            this.m_helpProviderDialog.SetShowHelp(this.m_btnClose, ((bool)(resources.GetObject("m_btnClose.ShowHelp"))));
            this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);
            // 
            // m_fileattachmentsCtrl
            // 
            resources.ApplyResources(this.m_fileattachmentsCtrl, "m_fileattachmentsCtrl");
            this.m_fileattachmentsCtrl.FileCloaked = false;
            this.m_fileattachmentsCtrl.Mode = FileAttachmentsControl.ControlMode.EDIT_MODE;
            this.m_fileattachmentsCtrl.Name = "m_fileattachmentsCtrl";
            this.m_helpProviderDialog.SetShowHelp(this.m_fileattachmentsCtrl, ((bool)(resources.GetObject("m_fileattachmentsCtrl.ShowHelp"))));
            // 
            // ItemAttachmentForm
            // 
            this.AcceptButton = this.m_btnOk;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.m_btnClose);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.m_btnHelp);
            this.Controls.Add(this.m_fileattachmentsCtrl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.HelpKeyword = "ID_psitemattachmentsref.htm";
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "ItemAttachmentForm";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ResumeLayout(false);

        }
        #endregion

        public string VersionString()
        {
            return Resource.IDS_REVISION_LABEL;
        }

        /// <summary>
        /// Both output lists are parallel and sized to the revision's attachment count. The
        /// composition cache is rebuilt when the iteration is the latest or nothing is cached yet.
        /// For an older iteration, any existing cache is kept.
        /// </summary>
        public void GetFileIterationIds(long iterationId, out List<long> fileIterationIds, out List<bool> pinned)
        {
            ItemRevision selectedItemRevision = m_itemDataMgr.GetItemRevisionByIterationID(iterationId);
            if (IsLatestVersion(iterationId) || (null == m_compositions))
            {
                // Cadlink associations are appended after the Document ones in the same cached
                // list.
                m_compositions = selectedItemRevision.GetFileAssociations(ConnectionManager.Instance.Connection, FileAssociation.AssociationType.Document);
                m_compositions.AddRange(selectedItemRevision.GetFileAssociations(ConnectionManager.Instance.Connection, FileAssociation.AssociationType.Cadlink));
            }
            List<FileAssociation> attachments = selectedItemRevision.GetFileAssociations(ConnectionManager.Instance.Connection, FileAssociation.AssociationType.Attachment);
            pinned = new List<bool>(attachments.Count);
            fileIterationIds = new List<long>(attachments.Count);
            foreach (FileAssociation association in attachments)
            {
                fileIterationIds.Add(association.FileIterationID);
                pinned.Add(association.IsPinned);
            }
        }

        public bool SupportsPinning()
        {
            return true;
        }

        public void CurrentRevisionChanged(long iterationId)
        {
            ItemRevision selectedItemRevision = m_itemDataMgr.GetItemRevisionByIterationID(iterationId);
            // The title becomes m_strTitle, " - ", the revision label and the revision, followed
            // by " - " and the latest label when IsLatestVersion holds.
            this.Text = m_strTitle + " - " + Resource.IDS_REVISION + " " + selectedItemRevision.Revision;
            if (IsLatestVersion(iterationId))
            {
                this.Text = this.Text + " - " + Resource.IDS_LATEST;
            }
        }

        public bool IsLatestVersion(long iterationId)
        {
            ItemRevision selectedItemRevision = m_itemDataMgr.GetItemRevisionByIterationID(iterationId);
            return (m_itemDataMgr.IsLatestVersion(selectedItemRevision,false));
        }

        #region IFileAttachmentsContainer Members
        public ItemRevision GetCurrRevision()
        {
            return m_itemRevision;
        }

        public ItemDataMgr ItemDataMgr
        {
            get
            {
                return m_itemDataMgr;
            }
        }

        #endregion 

        #region event handling

        /// <summary>
        /// Each id gets a new Attachment association using the pinned flag at the same index, so
        /// isPinned must be at least as long as fileIterationIds. Returns false when any conflict
        /// was found. In that case the original attachments are written back instead of the new
        /// ones, and the dialog stays open.
        /// </summary>
        private bool AddFileIterations(long[] fileIterationIds, bool[] isPinned)
        {
            bool okToContinue = true;
            bool isWarning = false;
            List<string> WarningFilesInfo = new List<string>();
            List<FileAssociation> associations = new List<FileAssociation>();
            for (int i = 0; i < fileIterationIds.Length; i++)
            {
                bool isConflict=false;
                FileAssociation association = new FileAssociation(ConnectionManager.Instance.Connection,
                                                                  fileIterationIds[i],
                                                                  FileAssociation.AssociationType.Attachment,   
                                                                  isPinned[i]);
                Connectivity.Services.Document.File attachementfile = DocServices.Instance.GetFileByVersionId(ConnectionManager.Instance.Connection,
                    association.FileIterationID);
                if ((m_compositions != null) && (m_compositions.Count > 0))
                {
                    foreach (FileAssociation fa in m_compositions)
                    {
                        Connectivity.Services.Document.File file = DocServices.Instance.GetFileByVersionId(ConnectionManager.Instance.Connection,
                                fa.FileIterationID);
                        // The first composition file with the same master id marks the attachment
                        // as a conflict and records that composition file's name. A composition
                        // whose file lookup returns null is skipped.
                        if (null != file && file.MasterId == attachementfile.MasterId)
                        {
                            WarningFilesInfo.Add(file.Name);
                            isConflict = true;
                            isWarning = true;
                            break;
                        }
                    }
                    if (!isConflict)
                    {
                        associations.Add(association);
                    }
                }
                else
                {
                    associations.Add(association);
                }
            }
            if (isWarning)
            {
                string FilesInfo=null;
                // Joins the names with commas, leaving the last one unseparated. For example, a, b
                // and c give "a,b,c", and a single name a gives "a". Concatenating onto the
                // initial null yields just the appended text.
                for (int j =0; j<WarningFilesInfo.Count-1;j++)
                {
                    FilesInfo = FilesInfo + WarningFilesInfo[j] + ",";
                }
                FilesInfo = FilesInfo + WarningFilesInfo[WarningFilesInfo.Count - 1];
                string WarningInfo= FilesInfo + Resource.IDS_ATTACHFILES_WARNING_INFO;
                Library.ShowMessage(WarningInfo ,Resource.IDS_ATTACHFILES_WARNING_TITLE , ButtonConfiguration.Ok);
                okToContinue = false;
                // None of the newly chosen attachments survive a conflict. Only the set captured
                // in the constructor is re-added.
                associations.Clear();
                foreach (FileAssociation fa in m_originalAttachedFiles)
                {
                    associations.Add(fa);
                }
                m_itemRevision.AddFileAssociations(associations);

            }
            else
            {
                m_itemDataMgr.ResetAttachments(m_itemRevision, associations);
            }
            // In both the accepted and the rejected case, a copy of the cached compositions is
            // added back to the revision.
            if (m_compositions != null)
            {
                List<FileAssociation> addlist = new List<FileAssociation>(m_compositions);
                m_itemRevision.AddFileAssociations(addlist);
            }
            return okToContinue;
        }

        private void RemoveAllFileIterations()
        {
            // The revision's current attachment associations are copied into a new list, and that
            // copy is what RemoveFileAssociations receives.
            List<FileAssociation> attachments = m_itemRevision.GetFileAssociations(ConnectionManager.Instance.Connection, FileAssociation.AssociationType.Attachment);
            List<FileAssociation> removelist = new List<FileAssociation>();
            removelist.AddRange(attachments);
            m_itemRevision.RemoveFileAssociations(removelist);
        }

        /// <summary>
        /// Removal runs before the control's list is read and re-added. The dialog closes with OK
        /// only when AddFileIterations accepted that list.
        /// </summary>
        private void m_btnOk_Click(object sender, System.EventArgs e)
        {
            RemoveAllFileIterations();
            
            Debug.Assert(m_fileattachmentsCtrl != null);
            long[] iterationids ;
            bool[] pinned ;

            m_fileattachmentsCtrl.GetPinnedAttachments( out iterationids, out pinned );

            bool OkToContinue = AddFileIterations( iterationids, pinned );
            if (OkToContinue)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void m_btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void m_btnClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void m_btnHelp_Click(object sender, System.EventArgs e)
        {
            ShowHelp();
        }
        /// <summary>
        /// Clicking the bar repeats the cloaked-objects message in a message box titled with the
        /// application title.
        /// </summary>
        private void PopupMessageBarControl_Click(object sender, EventArgs e)
        {
            Library.ShowMessage(Resource.IDS_PERMISSIONS_CLOAKED_OBJECTS, ExplorerApp.Application.Title, ButtonConfiguration.Ok);
        }

        #endregion



    }
}
