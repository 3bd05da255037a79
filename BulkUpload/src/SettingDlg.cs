using System;
using System.Windows.Forms;
using GeneralUtils = BulkUpload.GeneralUtils;
using HelpProvider = BulkUpload.HelpProvider;
using Settings = BulkUpload.Model.Settings;

namespace BulkUpload
{
    public partial class SettingDlg : Forms.CommonForm
	{
		public SettingDlg()
		{
			InitializeComponent();
			// This is very important as the form will resize during runtime for various elements such as the buttons as well
			// as even the text boxes with a fixed size and wordwrap set will resize! The reason is that if the font does not match
			// the font used in VS you will get the automatic sizing activated at runtime which, depends on the local screen and
			// the overrides in the machine.config etc, will usually end up with a scaling factor other than 100% most certainly 
			// 96 or 120 DPI. If that happens, the form will resize and ultimately break the display!
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}

		private void SettingDlg_Load(object sender, EventArgs e)
		{
			Icon = GeneralUtils.ResourceUtil.GetCommonIcon();
		}

		private void SettingDlg_Show(object sender, EventArgs e)
		{
			// Settings are read on each Shown, not once in Load, so a reused instance shows
			// current values.
			LoadSettings();
		}

        private void SettingDlg_Closing(object sender, FormClosingEventArgs e)
		{
			// This runs on every close, so settings are saved even when the close button or Esc
			// returns Cancel; they are written to the preferences file as well.
			SaveSettings();
			Settings.Instance.Save();
		}

		private void dupConfigBtn_Click(object sender, EventArgs e)
		{
			using (Dialogs.DuplicateConfigDlg duplicateConfigDlg = new Dialogs.DuplicateConfigDlg())
			{
                duplicateConfigDlg.ShowDialog();
			}
		}

		private void archiveFolderButtonEditor_EditValueChanged(object sender, EventArgs e)
		{
			// Tag already holds the new path here, because SetButtonEditText assigns it before
			// Text.
			string oldText = m_archiveFolderButtonEditor.Tag as string;
            ArchiveCommand command = CommandMgr.Instance.LookupCommand(typeof(ArchiveCommand)) as ArchiveCommand;
			command.SetArchiveFolder(oldText);
		}

		private void scanReportFolderButtonEditor_Click(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			BrowseFolder(m_scanReportFolderButtonEditor, GeneralUtils.ResourceUtil.GetString("IDS_DIALOG_DESCRIPTION_REPORT_FOLDER"));
		}

		private void uploadReportFolderButtonEditor_Click(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			BrowseFolder(m_uploadReportFolderButtonEditor, GeneralUtils.ResourceUtil.GetString("IDS_DIALOG_DESCRIPTION_REPORT_FOLDER"));
		}

		private void archiveFolderButtonEditor_Click(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			BrowseFolder(m_archiveFolderButtonEditor, GeneralUtils.ResourceUtil.GetString("IDS_DIALOG_DESCRIPTION_ARCHIVE_FOLDER"));
		}

		private void helpBtn_Click(object sender, EventArgs e)
		{
			// Keeps the dialog open after the help click.
			DialogResult = DialogResult.None;
            HelpProvider.Instance().SendF1Key();
		}

		private void m_warnUserIfThresholdHitCheckbox_CheckedChanged(object sender, EventArgs e)
		{
			m_warningThresholdInput.Enabled = m_warnUserIfThresholdHitCheckbox.Checked;
		}

		private static void BrowseFolder(DevExpress.XtraEditors.ButtonEdit buttonEdit, string description)
		{
			string oldPath = buttonEdit.Tag as string;
			using (System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog())
			{
				string originalPath = buttonEdit.Tag as string;
				dlg.Description = description;
				// A null or missing path leaves the browser at its default start folder.
				if (System.IO.Directory.Exists(originalPath))
				{
					dlg.SelectedPath = originalPath;
				}

				// An unchanged pick is skipped, so the archive command is notified only when the
				// folder really changes.
				if ((dlg.ShowDialog() == DialogResult.OK) && (dlg.SelectedPath != oldPath))
				{
					SetButtonEditText(buttonEdit, dlg.SelectedPath);
				}
			}
		}

		private static void SetButtonEditText(DevExpress.XtraEditors.ButtonEdit buttonEdit, string text)
		{
			// Tag must be set before Text. Assigning Text raises EditValueChanged on the archive
			// editor, and that handler reads the path from Tag.
			buttonEdit.Tag = text;
			buttonEdit.Text = text;
			buttonEdit.ToolTip = text;
		}

		private void SaveSettings()
		{
            Settings.Instance.FindDuplicateDuringScan = m_findDuplicateDuringScanCheckbox.Checked;
            Settings.Instance.GenerateArchiveReport = m_generateArchiveReportCheckbox.Checked;
            Settings.Instance.ScanReportFolder = m_scanReportFolderButtonEditor.Tag as string;
            Settings.Instance.UploadReportFolder = m_uploadReportFolderButtonEditor.Tag as string;
            Settings.Instance.ArchiveFolder = m_archiveFolderButtonEditor.Tag as string;
            Settings.Instance.WarnUserIfThresholdHit = m_warnUserIfThresholdHitCheckbox.Checked;
            Settings.Instance.ScanWarningThreshold = (int)m_warningThresholdInput.Value;
		}

		private void LoadSettings()
		{
			m_findDuplicateDuringScanCheckbox.Checked = Settings.Instance.FindDuplicateDuringScan;
			m_generateArchiveReportCheckbox.Checked = Settings.Instance.GenerateArchiveReport;
			SetButtonEditText(m_scanReportFolderButtonEditor, Settings.Instance.ScanReportFolder);
			SetButtonEditText(m_uploadReportFolderButtonEditor, Settings.Instance.UploadReportFolder);
			SetButtonEditText(m_archiveFolderButtonEditor, Settings.Instance.ArchiveFolder);
			m_warnUserIfThresholdHitCheckbox.Checked = Settings.Instance.WarnUserIfThresholdHit;
			// NumericUpDown throws if the stored value falls outside the designer range of 1 to
			// 999999.
			m_warningThresholdInput.Value = Settings.Instance.ScanWarningThreshold;
			// Set directly because CheckedChanged does not fire when the loaded value matches the
			// current state.
			m_warningThresholdInput.Enabled = m_warnUserIfThresholdHitCheckbox.Checked;
		}

        protected override string GetHelpKeyWord()
		{
			return "ID_AUTOLOADER_USERSETTINGS";
		}
    }
}
