/*
 * Lets the user pick how visualization (DWF) attachments are produced (none, as a job, or now) and
 * whether to create them for all files, writing each change straight into the add-files view
 * model. The sync is two-way: the public constructor copies the view model's values into the radio
 * buttons and check box, then listens to PropertyChanged so later model changes update the
 * controls, while the controls' CheckedChanged handlers write back to the model. Load snapshots
 * both values and the Cancel button puts them back, so Cancel leaves the model as it was when the
 * dialog opened.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Connectivity.Common;
using Autodesk.Vault.EdmAddIn.Revit.ViewModels.AddFiles;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;

namespace Autodesk.Vault.EdmAddIn.Revit.Views.AddFiles
{
    internal partial class AddToVaultSettingsForm : global::Connectivity.Common.CommonDialog
    {
        #region Member variables

        /// <summary>
        /// The model every control reads from and writes to; it is set once by the public
        /// constructor and used by every handler afterwards.
        /// </summary>
        Autodesk.Vault.EdmAddIn.Revit.ViewModels.AddFiles.ViewModel m_addFilesViewModel;

        /// <summary>
        /// Snapshot taken in Load and written back by the Cancel handler.
        /// </summary>
        bool m_origCreateVisualizationFileForAll;
        DwfGenerateOption m_origVisualizationAttachmentStatus;

        #endregion

        #region Contructors

        /// <summary>
        /// Only builds the controls; the public constructor chains here so the controls exist
        /// before the sync calls touch them.
        /// </summary>
        private AddToVaultSettingsForm()
        {
            InitializeComponent();
        }

        public AddToVaultSettingsForm(Autodesk.Vault.EdmAddIn.Revit.ViewModels.AddFiles.ViewModel addFilesViewModel)
            : this()
        {
            m_addFilesViewModel = addFilesViewModel;

            // The radio sync runs first because it also sets the check box's Enabled state.
            // Setting Checked here fires the CheckedChanged handlers, which write the same value
            // back to the model.
            SyncVisualizationAttachmentStatusFromViewModel();
            SyncCreateVisualizationFileForAllFromViewModel();

            // Subscribed only after the initial sync, so the write-backs made during construction
            // do not call back into this form.
            m_addFilesViewModel.PropertyChanged += m_addFilesViewModel_PropertyChanged;
        }

        private void m_addFilesViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these two property names are acted on; any other change is ignored.
            switch (e.PropertyName)
            {
                case ("VisualizationAttachmentStatus"):
                    {
                        SyncVisualizationAttachmentStatusFromViewModel();
                        break;
                    }
                case ("CreateVisualizationFileForAll"):
                    {
                        SyncCreateVisualizationFileForAllFromViewModel();
                        break;
                    }
            }
        }

        #endregion

        #region Event handlers

        private void m_helpButton_Click(object sender, EventArgs e) =>
            ShowHelp();


        /// <summary>Event handler for the Load event.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void AddToVaultSettingsForm_Load(object sender, EventArgs e)
        {
            // Load runs when the dialog is first shown, after construction, so the snapshot holds
            // the model's values at display time.
            m_origCreateVisualizationFileForAll = m_addFilesViewModel.CreateVisualizationFileForAll;
            m_origVisualizationAttachmentStatus = m_addFilesViewModel.VisualizationAttachmentStatus;
        }


        /// <summary>Event handler for the Cancel button's click event.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void m_cancelButton_Click(object sender, EventArgs e)
        {
            // Cause Cancel to have no effect on view model.
            m_addFilesViewModel.CreateVisualizationFileForAll = m_origCreateVisualizationFileForAll;
            // Each assignment raises PropertyChanged when the value changes, which re-syncs the
            // controls before the dialog closes.
            m_addFilesViewModel.VisualizationAttachmentStatus = m_origVisualizationAttachmentStatus;
        }

        
        /// <summary>Respond to a radio button being checked (not unchecked).</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void m_createDwfStatusRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            {
                // This handler is shared by all three radio buttons and fires on uncheck as well
                // as check, so it reads the buttons rather than the sender. Whatever the event
                // order, the model ends up matching the button that is checked; if none is
                // checked, nothing is written.
                if (m_createDwfNoneRadioButton.Checked)
                    m_addFilesViewModel.VisualizationAttachmentStatus = DwfGenerateOption.None;
                else if (m_createDwfJobRadioButton.Checked)
                    m_addFilesViewModel.VisualizationAttachmentStatus = DwfGenerateOption.Job;
                else if (m_createDwfNowRadioButton.Checked)
                    m_addFilesViewModel.VisualizationAttachmentStatus = DwfGenerateOption.Now;
            }
        }


        /// <summary>Respond to the new value of the check box.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void m_createDwfForAllFileCheckBox_CheckedChanged(object sender, EventArgs e) =>
            m_addFilesViewModel.CreateVisualizationFileForAll = m_createDwfForAllFileCheckBox.Checked;

        #endregion

        #region Private methods

        /// <summary>
        /// Checking one radio button clears its siblings in the group box. Skipping the assignment
        /// when the button is already checked avoids a redundant CheckedChanged.
        /// </summary>
        void SyncVisualizationAttachmentStatusFromViewModel()
        {
            switch (m_addFilesViewModel.VisualizationAttachmentStatus)
            {
                case DwfGenerateOption.None:
                    {
                        if (!m_createDwfNoneRadioButton.Checked)
                            m_createDwfNoneRadioButton.Checked = true;
                        break;
                    }
                case DwfGenerateOption.Job:
                    {
                        if (!m_createDwfJobRadioButton.Checked)
                            m_createDwfJobRadioButton.Checked = true;
                        break;
                    }
                case DwfGenerateOption.Now:
                    {
                        if (!m_createDwfNowRadioButton.Checked)
                            m_createDwfNowRadioButton.Checked = true;
                        break;
                    }
            }

            // Runs on every sync. For example, a status of None disables "for all files", and Job
            // or Now enables it.
            m_createDwfForAllFileCheckBox.Enabled = !m_createDwfNoneRadioButton.Checked;
        }


        /// <summary>
        /// Compares before assigning so CheckedChanged fires only on a real change.
        /// </summary>
        void SyncCreateVisualizationFileForAllFromViewModel()
        {
            if (m_addFilesViewModel.CreateVisualizationFileForAll != m_createDwfForAllFileCheckBox.Checked)
                m_createDwfForAllFileCheckBox.Checked = m_addFilesViewModel.CreateVisualizationFileForAll;
        }

        #endregion
    }
}
