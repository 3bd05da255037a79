/*
 * A copy dialog that collects a new name, a destination and three include options (subfolders,
 * permissions, properties), checks them through CopyFolderStructureViewModel, and then runs the
 * model's DoCopy on a background task. While that task runs, DisableUntil turns the inputs off and
 * shows a progress image. The model reports progress back through IProgressReporter, and those
 * calls are moved onto the UI thread. Cancelling works through a token source made for each copy
 * and linked to one that is cancelled when the window handle is destroyed. When the task ends,
 * Copy is replaced by Done, the status shows completed or cancelled, and the caller reads
 * CreatedFolder and ParentFolder.
 */
using Connectivity.Common;
using Connectivity.Explorer.DocumentPS.ViewModel;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Interfaces;

namespace Connectivity.Explorer.DocumentPS
{
    /// <summary>
    /// This dialog copies a folder's structure under a new name. It reports progress and lets the
    /// copy be cancelled.
    /// </summary>
    public class CopyFolderStructureDialog
    : XtraExplorerDialog, IProgressReporter
    {
        /// <summary>
        /// Created once in the constructor, this model holds the chosen options, judges whether the
        /// name and destination are valid, and performs the copy.
        /// </summary>
        private CopyFolderStructureViewModel m_CopyFolderModel;
        private Folder m_folder;
        private string m_initialName;
        /// <summary>
        /// This is replaced for each copy and is null until the first one starts.
        /// </summary>
        private CancellationTokenSource m_ctsContent;
        /// <summary>
        /// This is filled only in the Load handler. DisableControls iterates it, so calling
        /// DisableControls before Load would fail on a null list.
        /// </summary>
        private List<Control> m_controlsListToBeDisabled;
        /// <summary>
        /// Set true by DisableUntil on the UI thread. It is set false either by the background
        /// task, when DoCopy returns false, or after the awaited task ends. FormClosing, the Cancel
        /// handler and SetStatusWarning all read it.
        /// </summary>
        private bool m_copyRunning;
        /// <summary>
        /// This lives as long as the dialog and is cancelled only when the handle is destroyed.
        /// </summary>
        private readonly CancellationTokenSource m_ctsHandleDestroyed;
        /// <summary>
        /// This is true while a temporary warning is shown in the status area.
        /// </summary>
        private bool m_statusWarnig;
        /// <summary>
        /// This holds the status text and image to restore once a temporary warning expires.
        /// </summary>
        private string m_prevText;
        private Image m_prevImage;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.LabelControl m_labelControlSpecify;
        private DevExpress.XtraEditors.TextEdit m_textEditName;
        private DevExpress.XtraEditors.LabelControl m_labelControlPath;
        private DevExpress.XtraEditors.LabelControl m_labelControlName;
        private DevExpress.Utils.Layout.StackPanel stackPanel3;
        private System.Windows.Forms.PictureBox m_pictureBoxStatus;
        private DevExpress.Utils.Layout.StackPanel stackPanel2;
        private DevExpress.XtraEditors.SimpleButton m_simpleButtonCancel;
        private DevExpress.XtraEditors.SimpleButton m_simpleButtonCopy;
        private DevExpress.XtraEditors.SimpleButton m_simpleButtonDone;
        private DevExpress.Utils.Layout.StackPanel stackPanel1;
        private DevExpress.XtraEditors.CheckEdit m_checkEditSubfolders;
        private DevExpress.XtraEditors.CheckEdit m_checkEditPermissions;
        private DevExpress.XtraEditors.CheckEdit m_checkEditProperties;
        private DevExpress.XtraEditors.SimpleButton m_simpleButtonHelp;
        private DevExpress.XtraEditors.LabelControl m_labelControlStatus;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.LabelControl m_labelControlInclude;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private DevExpress.XtraEditors.TextEdit m_textEditCopyTo;
        private DevExpress.XtraEditors.SimpleButton m_simpleButtonBrowse;
        private System.Windows.Forms.Panel m_panelStatus;
        private Connectivity.Common.ExtendedErrorProvider m_errorProvider;

        /// <summary>
        /// Assigned from the background task once DoCopy returns, so it stays null if no copy was
        /// ever started.
        /// </summary>
        public Connectivity.Services.Document.Folder CreatedFolder { get; private set; }

        public Connectivity.Services.Document.Folder ParentFolder { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CopyFolderStructureDialog" /> class.
        /// </summary>
		public CopyFolderStructureDialog(Connectivity.Services.Document.Folder folder)
        {
            // This must run first, because every later step touches controls it creates.
            InitializeComponent();
            // This is created before any content token source, because
            // EnsureContentCancellationTokenSourceExists links each new one to it.
            m_ctsHandleDestroyed = new CancellationTokenSource();

            m_CopyFolderModel = new CopyFolderStructureViewModel(folder);

            // This starts as the model's default destination and is replaced on each Browse.
            ParentFolder = m_CopyFolderModel.CopyToLocation;

            m_folder = folder;
            m_initialName = folder.Name;

            // The Load handler fills the controls and builds the disable list. The closing handler
            // turns a close during a copy into a cancel request.
            Load += CopyFolderStructureDialog_Load;
            FormClosing += CopyFolderStructureDialog_FormClosing;
        }

        private void CopyFolderStructureDialog_Load(object sender, EventArgs e)
        {
            // Errors for the destination are attached to the Browse button (see ValidateCopyTo).
            // This call turns off the error colour change for that button.
            m_errorProvider.SetColorChangeOnError(this.m_simpleButtonBrowse, false);
            // The default name is the source folder name with the copy postfix appended.
            m_textEditName.Text = m_initialName + Resource.CopyPostfix;
            // The text box is read-only, so this and Browse are its only writers. Setting it
            // raises TextChanged and so validates the model's starting destination.
            m_textEditCopyTo.Text = m_folder.FullNameWithoutSelf;
            m_labelControlStatus.Text = string.Empty;
            // Done stays hidden until DisableUntil shows it after a copy has finished.
            m_simpleButtonDone.Hide();
            m_simpleButtonHelp.ImageOptions.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Help);
            m_simpleButtonHelp.Text = string.Empty;
            m_simpleButtonHelp.AutoSize = true;

            m_errorProvider.SetColorChangeOnError(m_simpleButtonBrowse, false);

            // This replaces the designer's AcceptButton (Done), so Enter starts a copy rather than
            // closing the dialog.
            this.AcceptButton = m_simpleButtonCopy;
            m_textEditName.Focus();

            // Setting Checked raises CheckedChanged, which pushes the value into the model's
            // CopySubFolders.
            m_checkEditSubfolders.Checked = true;

            // Cancel and Help are left out so they stay usable while a copy runs.
            m_controlsListToBeDisabled = new List<Control>
            {
                this.m_labelControlName,
                this.m_textEditName,
                this.m_labelControlPath,
                this.m_textEditCopyTo,
                this.m_simpleButtonBrowse,
                this.m_simpleButtonCopy,
                this.m_simpleButtonDone,
                this.m_checkEditPermissions,
                this.m_checkEditProperties,
                this.m_checkEditSubfolders,
                this.m_labelControlSpecify,
                this.m_labelControlInclude
            };
        }

        private void CopyFolderStructureDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_copyRunning == true)
            {
                // Closing the dialog during a copy asks the copy to stop. The close itself still
                // goes ahead.
                m_simpleButtonCancel_Click(this, null);
                // The close is explicitly allowed; only the running copy's token is cancelled.
                e.Cancel = false;
            }
        }

        private void simpleButtonBrowse_Click(object sender, EventArgs e)
        {
            // ParentFolder takes whatever the model returns, and that folder's FullName is shown
            // in the text box.
            ParentFolder = m_CopyFolderModel.GetCopyToLocation();
            // Setting the text raises TextChanged, which validates the new destination.
            m_textEditCopyTo.Text = ParentFolder.FullName;
        }

        private void m_checkEditSubfolders_CheckedChanged(object sender, EventArgs e)
        {
            // Only the model is updated here; this option adds no status message.
            m_CopyFolderModel.CopySubFolders = m_checkEditSubfolders.Checked;
        }

        private void m_checkEditPermissions_CheckedChanged(object sender, EventArgs e)
        {
            // When the model allows it, the choice is stored and the "takes more time" message is
            // refreshed.
            if(m_CopyFolderModel.CanChangePermissions())
            {
                m_CopyFolderModel.CopyPermissions = m_checkEditPermissions.Checked;
                UpdateStatusMessageAccordingToSettings();
                return;
            }
            
            // Unchecking raises this handler again. The m_statusWarnig flag keeps the second
            // SetStatusWarning call from running.
            m_checkEditPermissions.Checked = false;
            SetStatusWarning(Resource.WarningPermissions);
        }

        private void m_textEditName_Validating(object sender, CancelEventArgs e)
        {
            // Setting Text raises TextChanged, so the trimmed name is validated again.
            m_textEditName.Text = m_textEditName.Text.Trim();
        }

        private void m_checkEditProperties_CheckedChanged(object sender, EventArgs e)
        {
            m_CopyFolderModel.CopyProperties = m_checkEditProperties.Checked;
            UpdateStatusMessageAccordingToSettings();
        }

        private void m_simpleButtonCopy_Click(object sender, EventArgs e)
        {
            // ValidateCopyTo also calls ValidateName, so the name is checked twice on this path.
            ValidateControls();

            // Any error set by ValidateControls stops the copy from starting.
            if (m_errorProvider.CheckForErrors(true))
                return;

            // This stops Esc from acting as Cancel while the copy runs. DisableUntil sets it back
            // when the copy ends.
            this.CancelButton = null;

            // Each copy gets a fresh token. Because it is linked to the handle token, destroying
            // the window also cancels the copy.
            CreateNewContentCancellationTokenSourceAndCancelOldOne();

            // DoCopy runs on a thread-pool thread. It gets the linked token and this dialog as its
            // progress reporter.
            var task = Task.Factory.StartNew(() =>
            {
                var continueExecute = m_CopyFolderModel.DoCopy(ContentCancellationToken, this);

                // This is read whether the copy completed or not.
                this.CreatedFolder = m_CopyFolderModel.CreatedRootFolder;

                // When DoCopy returns false, the dialog closes without showing the finished state.
                if(continueExecute == false)
                {
                    // This is cleared on the background thread before Close, so the FormClosing
                    // handler does not try to cancel a copy that has already stopped.
                    m_copyRunning = false;
                    // Close must run on the UI thread. Invoke waits until it has done so.
                    Invoke(new Action(Close));
                }
            });

            // DisableUntil is async void, so this returns at once while the copy goes on in the
            // background.
            DisableUntil(task);
        }

        private void m_textEditName_TextChanged(object sender, EventArgs e)
        {
            ValidateName();
        }

        private void m_simpleButtonCancel_Click(object sender, EventArgs e)
        {
            // The designer gives Cancel a DialogResult of Cancel, which would close the dialog.
            // While a copy runs, it is reset to None so the dialog stays open and only the copy's
            // token is cancelled.
            if (m_copyRunning && this.DialogResult == DialogResult.Cancel)
            {
                DialogResult = DialogResult.None;
                // m_ctsContent is not null here, because every copy creates one before
                // m_copyRunning is set.
                m_ctsContent.Cancel();
            }
        }

        private void m_simpleButtonDone_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on the modal form closes it, and the caller can then read
            // CreatedFolder and ParentFolder.
            this.DialogResult = DialogResult.OK;
        }

        private void m_textEditCopyTo_TextChanged(object sender, EventArgs e)
        {
            ValidateCopyTo();
        }

        private void m_simpleButtonHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// For example, Permissions on and Properties off gives WarningMoreTime with the warning
        /// icon. Both off give empty text and no image.
        /// </summary>
        private void UpdateStatusMessageAccordingToSettings()
        {
            string status = string.Empty;

            if (m_CopyFolderModel.CopyPermissions || m_CopyFolderModel.CopyProperties)
                status = Resource.WarningMoreTime;

            m_labelControlStatus.Text = status;

            if(string.IsNullOrEmpty(status))
            {
                m_pictureBoxStatus.Image = null;
            }
            else
            {
                m_pictureBoxStatus.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Warning);
            }            

            // The saved text and image are updated here, so a warning on display restores the
            // latest settings message.
            m_prevText = status;
            m_prevImage = m_pictureBoxStatus.Image;
        }

        private void ValidateControls()
        {
            ValidateName();
            ValidateCopyTo();
        }

        /// <summary>
        /// The model decides validity and supplies the message. Passing null clears any error
        /// already on the name box.
        /// </summary>
        private void ValidateName()
        {
            string message;

            if (!m_CopyFolderModel.IsValidName(m_textEditName.Text, out message))
            {
                m_errorProvider.SetError(this.m_textEditName, message);
            }
            else
            {
                m_errorProvider.SetError(this.m_textEditName, null);
            }

        }

        private void ValidateCopyTo()
        {
            // Validity is judged by the model's own destination, not by the text shown in the box.
            if (m_CopyFolderModel.IsValidPath())
            {
                m_errorProvider.SetError(this.m_simpleButtonBrowse, null);
                m_textEditCopyTo.ForeColor = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ThemeState.BrowserTextColor;
            }
            else
            {
                m_errorProvider.SetError(this.m_simpleButtonBrowse, Resource.WrongDestinationFolder);
                m_textEditCopyTo.ForeColor = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ThemeState.vRedText;
            }

            // The name is checked again each time the destination changes.
            ValidateName();
        }


        /// <summary>
        /// async void: the code after the await resumes on the UI thread, because it is called from
        /// UI event handlers. Meanwhile the Sleep holds a pool thread for 5000 ms.
        /// </summary>
        private async void SetStatusWarning(string v)
        {
            // Only one warning is shown at a time. Calls made during the 5-second display are
            // ignored.
            if (m_statusWarnig)
                return;

            m_statusWarnig = true;
            m_prevText = m_labelControlStatus.Text;
            m_prevImage = m_pictureBoxStatus.Image;
            m_labelControlStatus.Text = v;
            m_pictureBoxStatus.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Warning);

            // The wait runs off the UI thread so the dialog stays responsive while the warning is
            // visible.
            await Task.Factory.StartNew(() => 
            {
                System.Threading.Thread.Sleep(5000);
            });

            m_statusWarnig = false;

            // The progress text set by the copy is left in place rather than overwritten by the
            // saved text.
            if (m_copyRunning)
                return;

            // This restores the text and image saved at the start or updated later by
            // UpdateStatusMessageAccordingToSettings.
            m_labelControlStatus.Text = m_prevText;
            m_pictureBoxStatus.Image = m_prevImage;
        }

        /// <summary>
        /// Reading this before the first copy has made m_ctsContent would throw. The only readers
        /// run after CreateNewContentCancellationTokenSourceAndCancelOldOne.
        /// </summary>
        private CancellationToken ContentCancellationToken
        {
            get
            {
                return m_ctsContent.Token;
            }
        }

        private CancellationToken HandleDestroyedCancellationToken
        {
            get
            {
                return m_ctsHandleDestroyed.Token;
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The base handler runs first, then the linked token is cancelled.
            base.OnHandleDestroyed(e);
            // This also cancels any content token linked to it, so a copy still running is told to
            // stop.
            m_ctsHandleDestroyed.Cancel();
        }

        private void CancelContentCancellationToken()
        {
            // Null before the first copy, so there is nothing to cancel.
            if (m_ctsContent == null)
                return;

            m_ctsContent.Cancel();
            // Clearing the field makes EnsureContentCancellationTokenSourceExists create a fresh
            // source.
            m_ctsContent = null;
        }

        private void CreateNewContentCancellationTokenSourceAndCancelOldOne()
        {
            // The order matters: the old source must be cancelled and cleared first, or the Ensure
            // step would keep reusing it.
            CancelContentCancellationToken();
            EnsureContentCancellationTokenSourceExists();
        }

        private void EnsureContentCancellationTokenSourceExists()
        {
            // The linked token is cancelled either by m_ctsContent.Cancel() or when the form
            // handle is destroyed.
            if (m_ctsContent == null)
                m_ctsContent = CancellationTokenSource.CreateLinkedTokenSource(new[] { m_ctsHandleDestroyed.Token });
        }

        /// <summary>
        /// This runs on the UI thread. It turns the inputs off and shows progress, awaits the copy,
        /// and then puts the dialog into its finished state with Done focused.
        /// </summary>
        private async void DisableUntil(Task task)
        {
            // Cancel and Help are not in the list, so they stay enabled while the copy runs.
            this.DisableControls(true);
            m_copyRunning = true;
            m_labelControlStatus.Text = Resource.CopyProgress;
            m_pictureBoxStatus.Image = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResources.GetProgressCircle();

            try
            {
                // Any exception that IgnoreCancellation lets through goes to the catch below.
                await task.IgnoreCancellation();
            }
            catch (Exception e)
            {
                // Errors other than cancellation are shown to the user and not rethrown, so the
                // dialog still moves to its finished state.
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(e, Resource.CopyErrorTitle);
            }

            // This is cleared before the status text is set, so a warning that times out later may
            // restore its saved text.
            m_copyRunning = false;

            // The final message comes from the token, not from the task outcome, so a copy that
            // ended after Cancel was pressed still reads as cancelled.
            if (ContentCancellationToken.IsCancellationRequested)
            {
                m_labelControlStatus.Text = Resource.CopyCanceled;
            }
            else
            {
                m_labelControlStatus.Text = Resource.CopyCompleted;
            }

            // Copy is hidden for good, so a finished dialog can't start a second copy.
            m_simpleButtonCopy.Hide();
            m_simpleButtonDone.Show();
            // Done is in the disable list, so it must be enabled again here.
            m_simpleButtonDone.Enabled = true;
            m_simpleButtonDone.Focus();

            // This removes the progress circle set at the start. The final status text is shown
            // without an image.
            m_pictureBoxStatus.Image = null;

            this.AcceptButton = m_simpleButtonDone;
            // m_copyRunning is false by now, so pressing Cancel or Esc closes the dialog through
            // the button's DialogResult.
            this.CancelButton = m_simpleButtonCancel;
        }
        /// <summary>
        /// Passing true disables every control in the list, and false enables them again.
        /// </summary>
        private void DisableControls(bool disable)
        {
            m_controlsListToBeDisabled.ForEach(x =>
            {
                // Enabled is the inverse of the flag.
                x.Enabled = !disable;
            });
        }

        public void ReportProgress(string header, IEnumerable<ProgressValue> progressValues, int percComplete = -1)
        {
            // This forwards to the overload below with no caption.
            ReportProgress(null, header, progressValues, percComplete);
        }

        public void ReportProgress(string caption, string header, IEnumerable<ProgressValue> progressValues, int percComplete = -1)
        {
            // Progress calls come from the copy thread. BeginInvoke posts this same call to the UI
            // thread without waiting, so the copy is not held up.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => ReportProgress(caption, header, progressValues, percComplete)));
                return;
            }

            // The header is inserted into the CopiedFolders format string, and the result replaces
            // the status text.
            m_labelControlStatus.Text = string.Format(Resource.CopiedFolders, header);
        }

        protected override void Dispose(bool disposing)
        {
            // Contained components are released only on an explicit Dispose, and only when a
            // container exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and their layout from resources. It wires the text, check and button
        /// handlers, makes the destination box read-only, gives Cancel a DialogResult of Cancel,
        /// and sets Done and Cancel as the form's accept and cancel buttons. Load later changes the
        /// accept button to Copy.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CopyFolderStructureDialog));
            this.m_labelControlSpecify = new DevExpress.XtraEditors.LabelControl();
            this.m_labelControlName = new DevExpress.XtraEditors.LabelControl();
            this.m_labelControlPath = new DevExpress.XtraEditors.LabelControl();
            this.m_textEditName = new DevExpress.XtraEditors.TextEdit();
            this.stackPanel3 = new DevExpress.Utils.Layout.StackPanel();
            this.m_pictureBoxStatus = new System.Windows.Forms.PictureBox();
            this.m_labelControlStatus = new DevExpress.XtraEditors.LabelControl();
            this.stackPanel2 = new DevExpress.Utils.Layout.StackPanel();
            this.m_simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.m_simpleButtonCopy = new DevExpress.XtraEditors.SimpleButton();
            this.m_simpleButtonDone = new DevExpress.XtraEditors.SimpleButton();
            this.stackPanel1 = new DevExpress.Utils.Layout.StackPanel();
            this.m_checkEditSubfolders = new DevExpress.XtraEditors.CheckEdit();
            this.m_checkEditPermissions = new DevExpress.XtraEditors.CheckEdit();
            this.m_checkEditProperties = new DevExpress.XtraEditors.CheckEdit();
            this.m_simpleButtonHelp = new DevExpress.XtraEditors.SimpleButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_simpleButtonBrowse = new DevExpress.XtraEditors.SimpleButton();
            this.m_textEditCopyTo = new DevExpress.XtraEditors.TextEdit();
            this.m_labelControlInclude = new DevExpress.XtraEditors.LabelControl();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.m_panelStatus = new System.Windows.Forms.Panel();
            this.m_errorProvider = new Connectivity.Common.ExtendedErrorProvider();
            ((System.ComponentModel.ISupportInitialize)(this.m_textEditName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel3)).BeginInit();
            this.stackPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel2)).BeginInit();
            this.stackPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_checkEditSubfolders.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_checkEditPermissions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_checkEditProperties.Properties)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_textEditCopyTo.Properties)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.m_panelStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // m_labelControlSpecify
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.m_labelControlSpecify, 3);
            resources.ApplyResources(this.m_labelControlSpecify, "m_labelControlSpecify");
            this.m_labelControlSpecify.Name = "m_labelControlSpecify";
            this.m_helpProviderDialog.SetShowHelp(this.m_labelControlSpecify, ((bool)(resources.GetObject("m_labelControlSpecify.ShowHelp"))));
            // 
            // m_labelControlName
            // 
            resources.ApplyResources(this.m_labelControlName, "m_labelControlName");
            this.m_labelControlName.Name = "m_labelControlName";
            this.m_helpProviderDialog.SetShowHelp(this.m_labelControlName, ((bool)(resources.GetObject("m_labelControlName.ShowHelp"))));
            // 
            // m_labelControlPath
            // 
            resources.ApplyResources(this.m_labelControlPath, "m_labelControlPath");
            this.m_labelControlPath.Name = "m_labelControlPath";
            this.m_helpProviderDialog.SetShowHelp(this.m_labelControlPath, ((bool)(resources.GetObject("m_labelControlPath.ShowHelp"))));
            // 
            // m_textEditName
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.m_textEditName, 2);
            resources.ApplyResources(this.m_textEditName, "m_textEditName");
            this.m_errorProvider.SetIconPadding(this.m_textEditName, ((int)(resources.GetObject("m_textEditName.IconPadding"))));
            this.m_textEditName.Name = "m_textEditName";
            this.m_helpProviderDialog.SetShowHelp(this.m_textEditName, ((bool)(resources.GetObject("m_textEditName.ShowHelp"))));
            this.m_textEditName.TextChanged += new System.EventHandler(this.m_textEditName_TextChanged);
            this.m_textEditName.Validating += new System.ComponentModel.CancelEventHandler(this.m_textEditName_Validating);
            // 
            // stackPanel3
            // 
            resources.ApplyResources(this.stackPanel3, "stackPanel3");
            this.stackPanel3.Controls.Add(this.m_pictureBoxStatus);
            this.stackPanel3.Controls.Add(this.m_labelControlStatus);
            this.stackPanel3.Name = "stackPanel3";
            this.m_helpProviderDialog.SetShowHelp(this.stackPanel3, ((bool)(resources.GetObject("stackPanel3.ShowHelp"))));
            // 
            // m_pictureBoxStatus
            // 
            resources.ApplyResources(this.m_pictureBoxStatus, "m_pictureBoxStatus");
            this.m_pictureBoxStatus.Name = "m_pictureBoxStatus";
            this.m_helpProviderDialog.SetShowHelp(this.m_pictureBoxStatus, ((bool)(resources.GetObject("m_pictureBoxStatus.ShowHelp"))));
            this.m_pictureBoxStatus.TabStop = false;
            // 
            // m_labelControlStatus
            // 
            resources.ApplyResources(this.m_labelControlStatus, "m_labelControlStatus");
            this.m_labelControlStatus.Name = "m_labelControlStatus";
            this.m_helpProviderDialog.SetShowHelp(this.m_labelControlStatus, ((bool)(resources.GetObject("m_labelControlStatus.ShowHelp"))));
            // 
            // stackPanel2
            // 
            resources.ApplyResources(this.stackPanel2, "stackPanel2");
            this.tableLayoutPanel1.SetColumnSpan(this.stackPanel2, 2);
            this.stackPanel2.Controls.Add(this.m_simpleButtonCancel);
            this.stackPanel2.Controls.Add(this.m_simpleButtonCopy);
            this.stackPanel2.Controls.Add(this.m_simpleButtonDone);
            this.stackPanel2.Name = "stackPanel2";
            this.m_helpProviderDialog.SetShowHelp(this.stackPanel2, ((bool)(resources.GetObject("stackPanel2.ShowHelp"))));
            // 
            // m_simpleButtonCancel
            // 
            this.m_simpleButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.m_simpleButtonCancel, "m_simpleButtonCancel");
            this.m_simpleButtonCancel.Name = "m_simpleButtonCancel";
            this.m_helpProviderDialog.SetShowHelp(this.m_simpleButtonCancel, ((bool)(resources.GetObject("m_simpleButtonCancel.ShowHelp"))));
            this.m_simpleButtonCancel.Tag = "";
            this.m_simpleButtonCancel.Click += new System.EventHandler(this.m_simpleButtonCancel_Click);
            // 
            // m_simpleButtonCopy
            // 
            resources.ApplyResources(this.m_simpleButtonCopy, "m_simpleButtonCopy");
            this.m_simpleButtonCopy.Name = "m_simpleButtonCopy";
            this.m_helpProviderDialog.SetShowHelp(this.m_simpleButtonCopy, ((bool)(resources.GetObject("m_simpleButtonCopy.ShowHelp"))));
            this.m_simpleButtonCopy.Click += new System.EventHandler(this.m_simpleButtonCopy_Click);
            // 
            // m_simpleButtonDone
            // 
            resources.ApplyResources(this.m_simpleButtonDone, "m_simpleButtonDone");
            this.m_simpleButtonDone.Name = "m_simpleButtonDone";
            this.m_helpProviderDialog.SetShowHelp(this.m_simpleButtonDone, ((bool)(resources.GetObject("m_simpleButtonDone.ShowHelp"))));
            this.m_simpleButtonDone.Click += new System.EventHandler(this.m_simpleButtonDone_Click);
            // 
            // stackPanel1
            // 
            resources.ApplyResources(this.stackPanel1, "stackPanel1");
            this.stackPanel1.Name = "stackPanel1";
            this.m_helpProviderDialog.SetShowHelp(this.stackPanel1, ((bool)(resources.GetObject("stackPanel1.ShowHelp"))));
            // 
            // m_checkEditSubfolders
            // 
            resources.ApplyResources(this.m_checkEditSubfolders, "m_checkEditSubfolders");
            this.m_checkEditSubfolders.Name = "m_checkEditSubfolders";
            this.m_checkEditSubfolders.Properties.AutoWidth = true;
            this.m_checkEditSubfolders.Properties.Caption = resources.GetString("m_checkEditSubfolders.Properties.Caption");
            this.m_helpProviderDialog.SetShowHelp(this.m_checkEditSubfolders, ((bool)(resources.GetObject("m_checkEditSubfolders.ShowHelp"))));
            this.m_checkEditSubfolders.CheckedChanged += new System.EventHandler(this.m_checkEditSubfolders_CheckedChanged);
            // 
            // m_checkEditPermissions
            // 
            resources.ApplyResources(this.m_checkEditPermissions, "m_checkEditPermissions");
            this.m_checkEditPermissions.Name = "m_checkEditPermissions";
            this.m_checkEditPermissions.Properties.AutoWidth = true;
            this.m_checkEditPermissions.Properties.Caption = resources.GetString("m_checkEditPermissions.Properties.Caption");
            this.m_helpProviderDialog.SetShowHelp(this.m_checkEditPermissions, ((bool)(resources.GetObject("m_checkEditPermissions.ShowHelp"))));
            this.m_checkEditPermissions.CheckedChanged += new System.EventHandler(this.m_checkEditPermissions_CheckedChanged);
            // 
            // m_checkEditProperties
            // 
            resources.ApplyResources(this.m_checkEditProperties, "m_checkEditProperties");
            this.m_checkEditProperties.Name = "m_checkEditProperties";
            this.m_checkEditProperties.Properties.AutoWidth = true;
            this.m_checkEditProperties.Properties.Caption = resources.GetString("m_checkEditProperties.Properties.Caption");
            this.m_helpProviderDialog.SetShowHelp(this.m_checkEditProperties, ((bool)(resources.GetObject("m_checkEditProperties.ShowHelp"))));
            this.m_checkEditProperties.CheckedChanged += new System.EventHandler(this.m_checkEditProperties_CheckedChanged);
            // 
            // m_simpleButtonHelp
            // 
            resources.ApplyResources(this.m_simpleButtonHelp, "m_simpleButtonHelp");
            this.m_simpleButtonHelp.Name = "m_simpleButtonHelp";
            this.m_helpProviderDialog.SetShowHelp(this.m_simpleButtonHelp, ((bool)(resources.GetObject("m_simpleButtonHelp.ShowHelp"))));
            this.m_simpleButtonHelp.Click += new System.EventHandler(this.m_simpleButtonHelp_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.m_simpleButtonBrowse, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_simpleButtonHelp, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.m_textEditCopyTo, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_labelControlSpecify, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_labelControlName, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_labelControlPath, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_textEditName, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.stackPanel2, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.m_labelControlInclude, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.stackPanel1, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.m_panelStatus, 0, 6);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // m_simpleButtonBrowse
            // 
            resources.ApplyResources(this.m_simpleButtonBrowse, "m_simpleButtonBrowse");
            this.m_errorProvider.SetIconPadding(this.m_simpleButtonBrowse, ((int)(resources.GetObject("m_simpleButtonBrowse.IconPadding"))));
            this.m_simpleButtonBrowse.Name = "m_simpleButtonBrowse";
            this.m_helpProviderDialog.SetShowHelp(this.m_simpleButtonBrowse, ((bool)(resources.GetObject("m_simpleButtonBrowse.ShowHelp"))));
            this.m_simpleButtonBrowse.Tag = "";
            this.m_simpleButtonBrowse.Click += new System.EventHandler(this.simpleButtonBrowse_Click);
            // 
            // m_textEditCopyTo
            // 
            resources.ApplyResources(this.m_textEditCopyTo, "m_textEditCopyTo");
            this.m_textEditCopyTo.Name = "m_textEditCopyTo";
            this.m_textEditCopyTo.Properties.ReadOnly = true;
            this.m_helpProviderDialog.SetShowHelp(this.m_textEditCopyTo, ((bool)(resources.GetObject("m_textEditCopyTo.ShowHelp"))));
            this.m_textEditCopyTo.TextChanged += new System.EventHandler(this.m_textEditCopyTo_TextChanged);
            // 
            // m_labelControlInclude
            // 
            resources.ApplyResources(this.m_labelControlInclude, "m_labelControlInclude");
            this.m_labelControlInclude.Name = "m_labelControlInclude";
            this.m_helpProviderDialog.SetShowHelp(this.m_labelControlInclude, ((bool)(resources.GetObject("m_labelControlInclude.ShowHelp"))));
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel2, 2);
            this.tableLayoutPanel2.Controls.Add(this.m_checkEditProperties, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.m_checkEditPermissions, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.m_checkEditSubfolders, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // m_panelStatus
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.m_panelStatus, 4);
            this.m_panelStatus.Controls.Add(this.stackPanel3);
            resources.ApplyResources(this.m_panelStatus, "m_panelStatus");
            this.m_panelStatus.Name = "m_panelStatus";
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.ContainerControl = this;
            // 
            // CopyFolderStructureDialog
            // 
            this.AcceptButton = this.m_simpleButtonDone;
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_simpleButtonCancel;
            this.Controls.Add(this.tableLayoutPanel1);
            this.HelpKeyword = "ID_COPYFOLDER";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "CopyFolderStructureDialog";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((System.ComponentModel.ISupportInitialize)(this.m_textEditName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel3)).EndInit();
            this.stackPanel3.ResumeLayout(false);
            this.stackPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel2)).EndInit();
            this.stackPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.stackPanel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_checkEditSubfolders.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_checkEditPermissions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_checkEditProperties.Properties)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_textEditCopyTo.Properties)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.m_panelStatus.ResumeLayout(false);
            this.m_panelStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
