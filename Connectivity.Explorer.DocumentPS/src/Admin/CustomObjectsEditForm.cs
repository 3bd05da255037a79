/*
 * A dialog that creates a new custom object definition or edits an existing one: its display name,
 * plural name, icon and access control list. The constructor picks the mode from whether a
 * definition was passed, and Init fills the controls and, in edit mode, fetches the current ACL.
 * Each edit of the icon path starts a delayed background load, and its result is applied on the UI
 * thread only if no newer edit has happened since; a fresh Guid per edit tracks this. On OK the
 * fields are validated and the view model is asked to add or update the definition. A DialogResult
 * of None keeps the dialog from closing after an error. The form disposes the icon clones it owns
 * when it closes.
 */
namespace Connectivity.Explorer.DocumentPS.Admin
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;

    using Autodesk.DataManagement.Client.Framework.Forms;
    using SkinUtils = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
    using Autodesk.DataManagement.Client.Framework.Internal;
    using Connectivity.Application.VaultBase;
    using Connectivity.Common;
    using Connectivity.Explorer.DocumentPS.Admin.ViewModel;
    using Connectivity.Explorer.Framework;
    using Connectivity.Request.Common;
    using Connectivity.Request.Document.Request.CustomEntity;
    using Connectivity.Request.Foundation.Currency;
    using Connectivity.Request.Runtime;

    /// <summary>
    /// Form to edit a single Custom Object Definition
    /// </summary>
    public class CustomObjectsEditForm : XtraExplorerDialog
    {
        /// <summary>
        /// New when the constructor got no definition, Edit otherwise. It decides the help keyword,
        /// which fields Init fills, and whether OK creates or updates.
        /// </summary>
        private enum Mode
        {
            New,
            Edit
        }

        #region Private member variables 

        /// <summary>
        /// The _mode
        /// </summary>
        private Mode m_mode;

        /// <summary>
        /// Clone owned by the form; SetIcon and ClearIcon dispose the old one before replacing it.
        /// This is the icon that gets saved, and OK rejects the form while it is null.
        /// </summary>
        private Icon m_icon;
        /// <summary>
        /// Id of the most recent queued icon load. Workers compare their own id against it, before
        /// loading and again before applying, so that stale results are dropped; Guid.Empty is
        /// never queued.
        /// </summary>
        private Guid m_currentThreadId = Guid.Empty;
        /// <summary>
        /// Hover popup that shows the current icon or the definition's icons next to the form.
        /// </summary>
        private CustomObjectsEditIconPopup m_thumbnailBox = new CustomObjectsEditIconPopup();
        private ConfigureCustomEntityDefinition m_viewmodel;
        /// <summary>
        /// Path text saved while the default-icon box is checked, put back when it is unchecked.
        /// </summary>
        private string m_previousIconPathTextBoxText;
        /// <summary>
        /// Clone of the icon that was active before the default icon replaced it, kept so
        /// unchecking can restore it.
        /// </summary>
        private Icon m_previousIcon;
        /// <summary>
        /// Null in new mode until the security dialog returns a changed list; in edit mode it is
        /// loaded from the server in Init.
        /// </summary>
        private List<Ace> m_acl;
        /// <summary>
        /// Set only when the security dialog returns a list that differs from the current one; it
        /// is one of the triggers for sending an update.
        /// </summary>
        private bool m_aclChanged;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl groupBox1;
        private DevExpress.XtraEditors.TextEdit m_pluralNameTextBox;
        private Label label2;
        private DevExpress.XtraEditors.TextEdit m_displayNameTextBox;
        private Label label1;
        private DevExpress.XtraEditors.GroupControl groupBox2;
        private DevExpress.XtraEditors.SimpleButton m_securityButton;
        private Label label3;
        private DevExpress.XtraEditors.GroupControl groupBox3;
        private PictureBox m_iconPictureBox;
        private DevExpress.XtraEditors.SimpleButton m_iconBrowseButton;
        private DevExpress.XtraEditors.TextEdit m_iconPathTextBox;
        private DevExpress.XtraEditors.SimpleButton m_helpButton;
        private DevExpress.XtraEditors.SimpleButton m_cancelButton;
        private DevExpress.XtraEditors.SimpleButton m_okButton;
        private DevExpress.XtraEditors.GroupControl groupBox4;
        private DevExpress.XtraEditors.CheckEdit m_useDefaultIconCheckBox;
        private ExtendedErrorProvider m_errorProvider;

        #endregion

        #region Private properties

        /// <summary>
        /// Gets the Custom Entity definition.
        /// <remarks>
        /// This property is only valid in edit mode.
        /// </remarks>
        /// </summary>
        /// <value>The definition.</value>
        private CustomEntitySubtype m_custEntDef { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomObjectsEditForm"/> class.
        /// </summary>
        public CustomObjectsEditForm(ConfigureCustomEntityDefinition viewModel)
            : this(viewModel, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomObjectsEditForm"/> class.
        /// </summary>
        /// <param name="custEntDef">The Custom Entity Definition.</param>
        public CustomObjectsEditForm(ConfigureCustomEntityDefinition viewModel, CustomEntitySubtype custEntDef)
        {
            // Must run before Init, which writes into the controls this creates.
            this.InitializeComponent();
            m_viewmodel = viewModel;
            this.m_custEntDef = custEntDef;

            if (this.m_custEntDef == null)
            {
                this.m_mode = Mode.New;
            }
            else
            {
                this.m_mode = Mode.Edit;
            }

            // Runs after m_mode is set, because Init branches on it.
            this.Init();
            SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Disposes the owned icon and nulls the field, so a second call does nothing and later
        /// code can test for null.
        /// </summary>
        private void ClearIcon()
        {
            if (m_icon != null)
            {
                m_icon.Dispose();
                m_icon = null;
            }
        }

        /// <summary>
        /// Stores a clone, so the caller keeps ownership of the argument; for example, the shared
        /// default icon resource is never disposed by this form. A null argument leaves m_icon
        /// null.
        /// </summary>
        private void SetIcon(Icon icon)
        {
            ClearIcon();

            if (icon != null)
            {
                m_icon = icon.Clone() as Icon;
            }
        }

        private void ClearPreviousIcon()
        {
            if (m_previousIcon != null)
            {
                m_previousIcon.Dispose();
                m_previousIcon = null;
            }
        }

        /// <summary>
        /// Same ownership rule as SetIcon, but for the icon saved across the default-icon toggle.
        /// </summary>
        private void SetPreviousIcon(Icon icon)
        {
            ClearPreviousIcon();

            if (icon != null)
            {
                m_previousIcon = icon.Clone() as Icon;
            }
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <remarks>Initializes the state of the instance in silent mode.</remarks>
        private void Init()
        {
            // New mode starts with a placeholder title, no icon and a null ACL. Edit mode copies
            // the names and icon from the definition and loads its ACL.
            string objectDisplayName = string.Empty;

            if (this.m_mode == Mode.New)
            {
                objectDisplayName = Resource.NewCustomObjectDefinitionName;
                this.ClearIcon();
                m_acl = null;

                m_helpProviderDialog.SetHelpKeyword(this, "ID_CUSTOM_OBJECT_CREATE.htm");
            }
            else
            {
                objectDisplayName = this.m_custEntDef.DisplayName;
                this.m_displayNameTextBox.Text = this.m_custEntDef.DisplayName;
                this.m_pluralNameTextBox.Text = this.m_custEntDef.PluralDisplayName;
                this.SetIcon(this.m_custEntDef.Icon);
                this.m_iconPictureBox.Image = ImageUtils.GetImageFromIcon(this.m_icon, 64, 64);
                // The keep-icon marker text makes the TextChanged handler return early, so no file
                // load is queued. UpdateCustomEntityDefinition also treats this text as meaning
                // the icon is unchanged.
                this.m_iconPathTextBox.Text = Resource.CustomObjectEditKeepIcon;

                // Runs synchronously on the UI thread during construction, so the dialog is not
                // shown until the server answers.
                var request =
                    new GetACLByCustomEntityDefinitionId(ConnectionManager.Instance.Connection, this.m_custEntDef);
                RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
                this.m_acl = request.Result;

                m_helpProviderDialog.SetHelpKeyword(this, "ID_CUSTOM_OBJECT_EDIT.htm");
            }

            // The title is built from the placeholder name in new mode or the definition's display
            // name in edit mode.
            this.Text = string.Format(Resource.CustomObjectEditDlgTitle, objectDisplayName);
        }

        #endregion

        #region Events

        /// <summary>
        /// Handles the Click event of the m_okButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_okButton_Click(object sender, EventArgs e)
        {
            // All three checks run before deciding, so every failing field gets its error mark in
            // one click.
            var hasError = false;

            if (string.IsNullOrEmpty(this.m_displayNameTextBox.Text))
            {
                this.m_errorProvider.SetError(this.m_displayNameTextBox, Resource.CustomObjectEditNeedValue);
                hasError = true;
            }

            if (string.IsNullOrEmpty(this.m_pluralNameTextBox.Text))
            {
                this.m_errorProvider.SetError(this.m_pluralNameTextBox, Resource.CustomObjectEditNeedValue);
                hasError = true;
            }

            // Null means no valid icon was loaded, for example after a missing file or an
            // unreadable icon. A load still inside its 300 ms delay is not waited for.
            if (this.m_icon == null)
            {
                this.m_errorProvider.SetError(this.m_iconPathTextBox, Resource.CustomObjectEditInvalidIcon);
                hasError = true;
            }
 
            if (hasError)
            {
                // Resets the result the OK button set, so the dialog does not close with OK.
                this.DialogResult = DialogResult.None;
            }
            else
            {
                if (this.m_mode == Mode.Edit)
                {
                    this.UpdateCustomEntityDefinition();
                }
                else if (this.m_mode == Mode.New)
                {
                    this.CreateCustomEntityDefinition();
                }
            }
        }

        /// <summary>
        /// The internal name is a fresh Guid in "D" format, i.e. 32 hex digits in hyphenated
        /// groups, so it does not depend on the user's input. Any failure from the view model is
        /// shown and the dialog stays open.
        /// </summary>
        private void CreateCustomEntityDefinition()
        {
            string internalName = Guid.NewGuid().ToString("D");
            string displayName = this.m_displayNameTextBox.Text;
            string pluralName = this.m_pluralNameTextBox.Text;

            try
            {
                m_viewmodel.AddCustomEntityDef(internalName, displayName, pluralName, m_icon, m_acl);
            }
            catch (Exception ex)
            {
                Library.ShowError(ex, this.Text);
                this.DialogResult = DialogResult.None;
                return;
            }

            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Sends an update only if something changed: either name differs from the original
        /// (culture-sensitive compare), the ACL was changed, or the icon path text is no longer the
        /// keep-icon marker. Any path change counts, even choosing the default icon or a file
        /// identical to the old one. With no change the result is Cancel, so the caller sees
        /// nothing was updated.
        /// </summary>
        private void UpdateCustomEntityDefinition()
        {
            bool checkRequired = false;

            if (!this.m_custEntDef.DisplayName.Equals(this.m_displayNameTextBox.Text, StringComparison.CurrentCulture))
            {
                checkRequired = true;
            }

            if (!this.m_custEntDef.PluralDisplayName.Equals(this.m_pluralNameTextBox.Text, StringComparison.CurrentCulture))
            {
                checkRequired = true;
            }

            if (m_aclChanged)
            {
                checkRequired = true;
            }

            if (!this.m_iconPathTextBox.Text.Equals(Resource.CustomObjectEditKeepIcon, StringComparison.CurrentCulture))
            {
                checkRequired = true;
            }

            if (checkRequired)
            {
                string displayName = this.m_displayNameTextBox.Text;
                string pluralName = this.m_pluralNameTextBox.Text;

                // Edits a clone so the view model receives both the unchanged original and the new
                // values.
                var newEntityDef = (CustomEntitySubtype)this.m_custEntDef.Clone();
                newEntityDef.DisplayName = displayName;
                newEntityDef.PluralDisplayName = pluralName;
                newEntityDef.Icon = m_icon;

                try
                {
                    m_viewmodel.UpdateCustomEntityDef(newEntityDef, this.m_custEntDef, m_acl);
                }
                catch (Exception ex)
                {
                    Library.ShowError(ex, this.Text);
                    this.DialogResult = DialogResult.None;
                    return;
                }
                finally
                {
                    // Disposes the clone whether the update succeeded or threw, before the result
                    // is set or the early return happens.
                    newEntityDef.Dispose();
                }

                this.DialogResult = DialogResult.OK;
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Handles the Click event of the m_iconBrowseButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_iconBrowseButton_Click(object sender, EventArgs e)
        {
            // Picking a file writes its path into the text box, which raises TextChanged and
            // queues the icon load. Cancelling changes nothing.
            using (var dlg = new OpenFileDialog())
            {
                dlg.Filter = Resource.CustomObjectDlg_IconFilter;
                dlg.DefaultExt = ".ico";
                dlg.FilterIndex = 0;
                dlg.Title = Resource.CustomObjectDlg_IconBrowseTitle;
                dlg.Multiselect = false;
                dlg.InitialDirectory = this.m_iconPathTextBox.Text;

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    this.m_iconPathTextBox.Text = dlg.FileName;
                }
            }
        }

        /// <summary>
        /// Handles the TextChanged event of the m_iconPathTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_iconPathTextBox_TextChanged(object sender, EventArgs e)
        {
            // The two marker texts stand for the kept icon and the default icon, which are set
            // directly elsewhere, so no file load is queued.
            if (m_iconPathTextBox.Text.Equals(Resource.CustomObjectEditKeepIcon)
                || m_iconPathTextBox.Text.Equals(Resource.CustomObjectEditDefaultIconPathText))
            { 
                return; // Nothing to update when it is one of applicant values
            }

            // The new id supersedes any load still pending from earlier keystrokes. The path is
            // captured now, on the UI thread, for the worker to use.
            m_currentThreadId = Guid.NewGuid();
            var path = m_iconPathTextBox.Text;
            ThreadPool.QueueUserWorkItem(LoadIconWorker, new object[] { m_currentThreadId, path });
        }

        /// <summary>
        /// Worker method for validating the icon file
        /// </summary>
        /// <param name="o">Input: 0 = Thread Id, 1 = filename</param>
        private void LoadIconWorker(object o)
        {
            // Runs on a thread-pool thread. The argument is the two-element array built in the
            // TextChanged handler: the id, then the path.
            var values = o as object[];
            var threadId = (Guid) values[0];
            var path = values[1] as string;

            if (threadId.Equals(Guid.Empty))
            {
                return;
            }

            // Debounce: typing a path queues one worker per keystroke. After the 300 ms sleep only
            // the worker whose id still matches the latest one goes on. For example, typing five
            // characters quickly queues five workers, but only the last one opens a file.
            Thread.Sleep(300);

            if (!threadId.Equals(this.m_currentThreadId))
            {
                return;
            }

            // A missing file, or a file the Icon constructor rejects, leaves both values null.
            // Applying them clears the preview and m_icon, so OK will then flag the icon.
            Icon tempIcon = null;
            Image tempImg = null;

            try
            {
                if (File.Exists(path))
                {
                    tempIcon = new Icon(path);
                    tempImg = ImageUtils.GetImageFromIcon(tempIcon, 64, 64);
                }
            }
            catch
            {
                tempIcon = null;
                tempImg = null;
            }

            // Form controls must be touched on the UI thread. The id is checked again there
            // because another edit may have arrived while the file was loading.
            this.BeginInvoke(
                new MethodInvoker(() =>
                {
                    if (threadId.Equals(m_currentThreadId))
                    {
                        this.m_iconPictureBox.Image = tempImg;
                        this.SetIcon(tempIcon);

                        // Only success clears the error. A failed load shows no error until OK is
                        // pressed.
                        if (tempIcon != null)
                        {
                            // Clear the error because we got a valid icon
                            this.m_errorProvider.SetError(m_iconPathTextBox, string.Empty);
                        }
                    }
                }));
        }

        /// <summary>
        /// Handles the CheckedChanged event of the m_useDefaultIconCheckBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_useDefaultIconCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Checking saves the current path text and a clone of the current icon, then installs
            // the default icon and locks the path inputs. Unchecking restores the saved path and
            // icon.
            if (this.m_useDefaultIconCheckBox.Checked)
            {
                this.m_previousIconPathTextBoxText = this.m_iconPathTextBox.Text;
                this.SetPreviousIcon(m_icon);

                this.ClearIcon();
                this.m_errorProvider.SetError(m_iconPathTextBox, string.Empty);
                // The marker text makes the TextChanged handler return early, so the default icon
                // set below is not overwritten by a file load.
                this.m_iconPathTextBox.Text = Resource.CustomObjectEditDefaultIconPathText;
                this.m_iconPathTextBox.Enabled = false;
                this.m_iconBrowseButton.Enabled = false;

                this.SetIcon(Resource.CustomObjectDefaultIcon);
                this.m_iconPictureBox.Image = ImageUtils.GetImageFromIcon(this.m_icon, 64, 64);
            }
            else
            {
                // Restoring the text raises TextChanged. If it is a file path, a reload is queued;
                // if it is the keep-icon marker, nothing is queued. Either way the saved icon is
                // applied immediately on the next line.
                this.m_iconPathTextBox.Text = m_previousIconPathTextBoxText;
                this.SetIcon(m_previousIcon);
                this.ClearPreviousIcon();
                this.m_iconPictureBox.Image = ImageUtils.GetImageFromIcon(this.m_icon, 64, 64);

                this.m_iconPathTextBox.Enabled = true;
                this.m_iconBrowseButton.Enabled = true;
            }
        }

        /// <summary>
        /// Handles the Click event of the m_securityButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_securityButton_Click(object sender, EventArgs e)
        {
            // The dialog edits a wrapper built from the current list, which may be null in new
            // mode. The form's list is replaced with a deep copy only when the dialog returns OK
            // and the result differs.
            var customEntityDefinitionSecurity = new CustomEntityDefinitionSecurity(this.m_acl);
            using (var securityDialog = new CustomObjectDefinitionSecurityDialog(customEntityDefinitionSecurity))
            {
                if (securityDialog.ShowDialog() == DialogResult.OK)
                {
                    if (!Ace.CompareTwoAceList(m_acl, customEntityDefinitionSecurity.ACL))
                    {
                        this.m_acl = new List<Ace>(customEntityDefinitionSecurity.ACL.DeepCopy());
                        this.m_aclChanged = true;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the FormClosed event of the CustomObjectsEditForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosedEventArgs"/> instance containing the event data.</param>
        private void CustomObjectsEditForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Releases both icon clones owned by the form; SetIcon and SetPreviousIcon dispose
            // only the values they replace.
            this.ClearIcon();
            this.ClearPreviousIcon();
        }

        /// <summary>
        /// Handles the TextChanged event of the m_displayNameTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_displayNameTextBox_TextChanged(object sender, EventArgs e)
        {
            // Clears the error once text is present. Emptying the field again sets no error until
            // OK is pressed.
            if (this.m_displayNameTextBox.Text.Length > 0)
            {
                this.m_errorProvider.SetError(this.m_displayNameTextBox, string.Empty);
            }
        }

        /// <summary>
        /// Handles the TextChanged event of the m_pluralNameTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_pluralNameTextBox_TextChanged(object sender, EventArgs e)
        {
            // Same rule as for the display name: the error is cleared when text appears and
            // re-raised only by OK.
            if (this.m_pluralNameTextBox.Text.Length > 0)
            {
                this.m_errorProvider.SetError(this.m_pluralNameTextBox, string.Empty);
            }
        }

        /// <summary>
        /// Handles the MouseEnter event of the m_iconPictureBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_iconPictureBox_MouseEnter(object sender, EventArgs e)
        {
            // In new mode with no icon loaded there is nothing to preview.
            if (this.m_icon == null && this.m_custEntDef == null)
            {
                return;
            }

            // Places the popup 15 pixels to the right of the form's right edge, level with its
            // top. For example, a form at (100, 50) that is 400 wide puts the popup at (515, 50).
            this.m_thumbnailBox.Location = new Point(this.Location.X + 15 + this.Size.Width, this.Location.Y);
            // In edit mode with no current icon, for example after a failed load, the popup falls
            // back to the definition's own icons.
            if (this.m_icon == null)
            {
                this.m_thumbnailBox.SetIcons(this.m_custEntDef);
            }
            else
            {
                this.m_thumbnailBox.SetIcons(this.m_icon);
            }

            this.m_thumbnailBox.Visible = true;
        }

        /// <summary>
        /// Handles the MouseLeave event of the m_iconPictureBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_iconPictureBox_MouseLeave(object sender, EventArgs e)
        {
            if (this.m_thumbnailBox == null)
            {
                return;
            }

            this.m_thumbnailBox.Visible = false;
        }

        /// <summary>
        /// Handles the Click event of the m_helpButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_helpButton_Click(object sender, EventArgs e)
        {
            // Opens help using the keyword Init chose for the mode.
            this.ShowHelp();
        }

        #endregion

        #region Designer

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases only the designer components; the icon clones are released in the
            // FormClosed handler.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: texts and positions come from the form's resources. The OK button
        /// carries DialogResult.OK and is the AcceptButton, Cancel is the CancelButton, and the
        /// event handlers above are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomObjectsEditForm));
            this.groupBox1 = new DevExpress.XtraEditors.GroupControl();
            this.m_pluralNameTextBox = new DevExpress.XtraEditors.TextEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.m_displayNameTextBox = new DevExpress.XtraEditors.TextEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new DevExpress.XtraEditors.GroupControl();
            this.m_securityButton = new DevExpress.XtraEditors.SimpleButton();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox3 = new DevExpress.XtraEditors.GroupControl();
            this.m_useDefaultIconCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_iconBrowseButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_iconPathTextBox = new DevExpress.XtraEditors.TextEdit();
            this.m_iconPictureBox = new System.Windows.Forms.PictureBox();
            this.m_helpButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.m_okButton = new DevExpress.XtraEditors.SimpleButton();
            this.groupBox4 = new DevExpress.XtraEditors.GroupControl();
            this.m_errorProvider = new Connectivity.Common.ExtendedErrorProvider();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pluralNameTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_displayNameTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox3)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_useDefaultIconCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_iconPathTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_iconPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox4)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.m_pluralNameTextBox);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.m_displayNameTextBox);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.GroupStyle = DevExpress.Utils.GroupStyle.Light;
            this.groupBox1.Name = "groupBox1";
            // 
            // m_pluralNameTextBox
            // 
            resources.ApplyResources(this.m_pluralNameTextBox, "m_pluralNameTextBox");
            this.m_errorProvider.SetIconPadding(this.m_pluralNameTextBox, ((int)(resources.GetObject("m_pluralNameTextBox.IconPadding"))));
            this.m_pluralNameTextBox.Name = "m_pluralNameTextBox";
            this.m_helpProviderDialog.SetShowHelp(this.m_pluralNameTextBox, ((bool)(resources.GetObject("m_pluralNameTextBox.ShowHelp"))));
            this.m_pluralNameTextBox.TextChanged += new System.EventHandler(this.m_pluralNameTextBox_TextChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.m_helpProviderDialog.SetShowHelp(this.label2, ((bool)(resources.GetObject("label2.ShowHelp"))));
            // 
            // m_displayNameTextBox
            // 
            resources.ApplyResources(this.m_displayNameTextBox, "m_displayNameTextBox");
            this.m_errorProvider.SetIconPadding(this.m_displayNameTextBox, ((int)(resources.GetObject("m_displayNameTextBox.IconPadding"))));
            this.m_displayNameTextBox.Name = "m_displayNameTextBox";
            this.m_displayNameTextBox.TextChanged += new System.EventHandler(this.m_displayNameTextBox_TextChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.m_securityButton);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.GroupStyle = DevExpress.Utils.GroupStyle.Light;
            this.groupBox2.Name = "groupBox2";
            // 
            // m_securityButton
            // 
            resources.ApplyResources(this.m_securityButton, "m_securityButton");
            this.m_securityButton.Name = "m_securityButton";
            this.m_securityButton.Click += new System.EventHandler(this.m_securityButton_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.m_useDefaultIconCheckBox);
            this.groupBox3.Controls.Add(this.m_iconBrowseButton);
            this.groupBox3.Controls.Add(this.m_iconPathTextBox);
            this.groupBox3.GroupStyle = DevExpress.Utils.GroupStyle.Light;
            this.groupBox3.Name = "groupBox3";
            // 
            // m_useDefaultIconCheckBox
            // 
            resources.ApplyResources(this.m_useDefaultIconCheckBox, "m_useDefaultIconCheckBox");
            this.m_useDefaultIconCheckBox.Name = "m_useDefaultIconCheckBox";
            this.m_useDefaultIconCheckBox.Properties.AutoWidth = true;
            this.m_useDefaultIconCheckBox.Properties.Caption = resources.GetString("m_useDefaultIconCheckBox.Properties.Caption");
            this.m_helpProviderDialog.SetShowHelp(this.m_useDefaultIconCheckBox, ((bool)(resources.GetObject("m_useDefaultIconCheckBox.ShowHelp"))));
            this.m_useDefaultIconCheckBox.CheckedChanged += new System.EventHandler(this.m_useDefaultIconCheckBox_CheckedChanged);
            // 
            // m_iconBrowseButton
            // 
            resources.ApplyResources(this.m_iconBrowseButton, "m_iconBrowseButton");
            this.m_iconBrowseButton.Name = "m_iconBrowseButton";
            this.m_iconBrowseButton.Click += new System.EventHandler(this.m_iconBrowseButton_Click);
            // 
            // m_iconPathTextBox
            // 
            resources.ApplyResources(this.m_iconPathTextBox, "m_iconPathTextBox");
            this.m_errorProvider.SetIconPadding(this.m_iconPathTextBox, ((int)(resources.GetObject("m_iconPathTextBox.IconPadding"))));
            this.m_iconPathTextBox.Name = "m_iconPathTextBox";
            this.m_helpProviderDialog.SetShowHelp(this.m_iconPathTextBox, ((bool)(resources.GetObject("m_iconPathTextBox.ShowHelp"))));
            this.m_iconPathTextBox.TextChanged += new System.EventHandler(this.m_iconPathTextBox_TextChanged);
            // 
            // m_iconPictureBox
            // 
            resources.ApplyResources(this.m_iconPictureBox, "m_iconPictureBox");
            this.m_iconPictureBox.Name = "m_iconPictureBox";
            this.m_iconPictureBox.TabStop = false;
            this.m_iconPictureBox.MouseEnter += new System.EventHandler(this.m_iconPictureBox_MouseEnter);
            this.m_iconPictureBox.MouseLeave += new System.EventHandler(this.m_iconPictureBox_MouseLeave);
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_helpButton, ((bool)(resources.GetObject("m_helpButton.ShowHelp"))));
            this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
            // 
            // m_cancelButton
            // 
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_cancelButton, ((bool)(resources.GetObject("m_cancelButton.ShowHelp"))));
            // 
            // m_okButton
            // 
            resources.ApplyResources(this.m_okButton, "m_okButton");
            this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_okButton.Name = "m_okButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_okButton, ((bool)(resources.GetObject("m_okButton.ShowHelp"))));
            this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.m_iconPictureBox);
            this.groupBox4.GroupStyle = DevExpress.Utils.GroupStyle.Light;
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.m_errorProvider.ContainerControl = this;
            // 
            // CustomObjectsEditForm
            // 
            this.AcceptButton = this.m_okButton;
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_helpButton);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "CustomObjectsEditForm";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CustomObjectsEditForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pluralNameTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_displayNameTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox3)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_useDefaultIconCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_iconPathTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_iconPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox4)).EndInit();
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
