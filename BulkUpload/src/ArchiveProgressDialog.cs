/*
 * Runs a shared archive command over the selected files of a source folder behind a modal progress
 * bar. It closes with OK on success and with Cancel on an error or a user cancellation. The run
 * starts when the dialog is first shown, after its progress and completion handlers are attached,
 * and those handlers are removed when the run finishes. A close request while the command is busy
 * becomes a confirmation prompt, so the dialog closes only from the completion handler.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using BulkUpload.Forms;
using BulkUpload.Model;
using BulkUpload.Properties;

namespace BulkUpload
{
  public class ArchiveProgressDialog : CommonForm
  {

        private List<SourceFile> m_selectedFiles;
        /// <summary>
        /// Obtained from the command manager rather than created here, which is why the handlers
        /// attached to it are removed when the run ends.
        /// </summary>
        ArchiveCommand m_command = CommandMgr.Instance.LookupCommand(typeof(ArchiveCommand)) as ArchiveCommand;
        private string m_sourceFolder = String.Empty;

        public ArchiveProgressDialog( List<SourceFile> selectedFiles, string sourceFolder )
        {
            InitializeComponent();
            m_sourceFolder = sourceFolder;
            m_selectedFiles = selectedFiles;
        }

        private void DoCancel()
        {
            // Pausing holds the archive while the prompt is open. Resume runs after both answers,
            // so No lets the work continue and Yes lets the cancellation take effect.
            m_command.Pause();
            if (DialogResult.Yes == MessageBox.Show(GeneralUtils.ResourceUtil.GetString("IDS_ARCHIVE_WARNING_CONTENT"), GeneralUtils.ResourceUtil.GetString("IDS_ARCHIVE_WARNING_TITLE"), MessageBoxButtons.YesNo))
            {
                m_command.CancelAsync();
            }
            m_command.Resume();
        }

        /// <summary>
        /// The cancel button and Escape both arrive here as close requests. While the command is
        /// busy the close is vetoed, so the dialog ends only through the completion handler's
        /// Close.
        /// </summary>
        private void ArchiveProgressDialog_OnClosing(object sender, FormClosingEventArgs e)
        {
            if (m_command.IsBusy)
            {
                e.Cancel = true;
                DoCancel();
            }
        }

        private void ArchiveCommand_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The percentage must lie within the bar's Minimum to Maximum range, or the setter
            // throws.
            archiveProgressbar.Value = e.ProgressPercentage;
        }

        private void ArchiveProgressDialog_Shown(object sender, EventArgs e)
        {
            m_command.ProgressChanged += ArchiveCommand_ProgressChanged;
            m_command.CommandCompleted += ArchiveCommand_Completed;
            // Handlers are attached before starting so that no progress or completion report is
            // missed.
            m_command.Execute(m_selectedFiles, m_sourceFolder, true);
        }

        private void ArchiveCommand_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            m_command.ProgressChanged -= ArchiveCommand_ProgressChanged;
            m_command.CommandCompleted -= ArchiveCommand_Completed;

            // Error and cancellation both give DialogResult.Cancel, so callers can tell only
            // success from non-success.
            if (e.Error != null)
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
            else if (e.Cancelled)
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
            else
            {
                DialogResult = DialogResult.OK;
                Close();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArchiveProgressDialog));
            this.archiveProgressbar = new System.Windows.Forms.ProgressBar();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // archiveProgressbar
            // 
            resources.ApplyResources(this.archiveProgressbar, "archiveProgressbar");
            this.archiveProgressbar.Name = "archiveProgressbar";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // ArchiveProgressDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.archiveProgressbar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ArchiveProgressDialog";
            this.ShowIcon = false;
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.ArchiveProgressDialog_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ArchiveProgressDialog_OnClosing);
            this.ResumeLayout(false);

    }
    private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar archiveProgressbar;
        private System.Windows.Forms.Button cancelButton;
    }
    #endregion

}
