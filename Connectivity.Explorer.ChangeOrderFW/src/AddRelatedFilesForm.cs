/*
 * Shows the files related to the data model's selected file in a checked list and, on OK, writes
 * the checked ones back to that model. The form loads, and each toggle of the two check boxes
 * triggers Fill. Fill clears the list and refills it from GetRelatedFileVersions using the two
 * check states. Each entry wraps a FileVersion so that the list displays its Name.
 * ListedFileVersions and SetChecked let other code read the list and set its checks directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Lists the files related to the selected file that are not on the change order (those it
    /// uses, those that use it, or both); OK hands the checked ones to the data model.
    /// </summary>
    public class AddRelatedFilesForm : XtraExplorerDialog
    {
        private readonly AddRelatedFilesDataModel m_dataModel;
        private readonly CheckBox m_childrenCheckBox;
        private readonly CheckBox m_parentsCheckBox;
        private readonly CheckedListBox m_filesListBox;

        public AddRelatedFilesForm(AddRelatedFilesDataModel dataModel)
        {
            m_dataModel = dataModel;
            Text = "Add Related Files";
            Width = 480;
            Height = 420;
            StartPosition = FormStartPosition.CenterParent;
            // Only this box starts checked, so the first fill lists the files the selected file
            // uses.
            m_childrenCheckBox = new CheckBox { Text = "Files it uses", Left = 10, Top = 10, Width = 200, Checked = true };
            m_parentsCheckBox = new CheckBox { Text = "Files that use it", Left = 220, Top = 10, Width = 200 };
            m_filesListBox = new CheckedListBox { Left = 10, Top = 40, Width = 445, Height = 290, CheckOnClick = true };
            // Every toggle rebuilds the list, so checks made before the toggle are lost.
            m_childrenCheckBox.CheckedChanged += (sender, e) => Fill();
            m_parentsCheckBox.CheckedChanged += (sender, e) => Fill();
            Button okButton = new Button { Text = "OK", Left = 295, Top = 345 };
            // Confirm runs before DialogResult is set, so NewAddedFileVersions is filled by the
            // time the caller sees OK.
            okButton.Click += (sender, e) => { Confirm(); DialogResult = DialogResult.OK; Close(); };
            // Cancel only sets DialogResult and never touches NewAddedFileVersions.
            Button cancelButton = new Button { Text = "Cancel", Left = 380, Top = 345, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { m_childrenCheckBox, m_parentsCheckBox, m_filesListBox, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
            // The related files are first fetched when the form loads, not when it is constructed.
            Load += (sender, e) => Fill();
        }

        /// <summary> The related files shown, checked or not. </summary>
        public IEnumerable<FileVersion> ListedFileVersions
        {
            // The cast holds because Fill adds nothing but FileVersionItem entries.
            get { return m_filesListBox.Items.Cast<FileVersionItem>().Select(i => i.FileVersion); }
        }

        /// <summary> Checks or unchecks a listed file. </summary>
        public void SetChecked(FileVersion fileVersion, bool isChecked)
        {
            for (int i = 0; i < m_filesListBox.Items.Count; i++)
            {
                // Matching is by MasterId, so any version of the same file matches; a file that is
                // not listed changes nothing.
                if (((FileVersionItem)m_filesListBox.Items[i]).FileVersion.MasterId == fileVersion.MasterId)
                    m_filesListBox.SetItemChecked(i, isChecked);
            }
        }

        /// <summary> Hands the checked files to the data model. </summary>
        public void Confirm()
        {
            // Nothing checked gives an empty list, not null.
            m_dataModel.NewAddedFileVersions = m_filesListBox.CheckedItems.Cast<FileVersionItem>().Select(i => i.FileVersion).ToList();
        }

        private void Fill()
        {
            // The list is cleared before the query, so if the query throws the list stays empty
            // and the error is shown.
            m_filesListBox.Items.Clear();
            try
            {
                // With both boxes unchecked the model returns an empty list without querying.
                foreach (FileVersion version in m_dataModel.GetRelatedFileVersions(m_childrenCheckBox.Checked, m_parentsCheckBox.Checked))
                    m_filesListBox.Items.Add(new FileVersionItem(version));
            }
            catch (Exception e)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(e);
            }
        }

        private sealed class FileVersionItem
        {
            public FileVersionItem(FileVersion fileVersion)
            {
                FileVersion = fileVersion;
            }

            public FileVersion FileVersion { get; private set; }

            /// <summary>
            /// The CheckedListBox shows each entry by its ToString.
            /// </summary>
            public override string ToString()
            {
                return FileVersion.Name;
            }
        }
    }
}
