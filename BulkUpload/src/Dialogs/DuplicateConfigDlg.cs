/*
 * Lets the user set the six duplicate-check flags on the shared Model.Settings.Instance through
 * six checkboxes, one per flag. Each time the form is shown, LoadDuplicateCheckSetting copies the
 * flags into the boxes. OK runs SaveDuplicateCheckSetting to copy the boxes back before closing.
 * Cancel and Escape close without writing. Help keeps the form open and sends F1 through
 * HelpProvider.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BulkUpload.Forms;

namespace BulkUpload.Dialogs {
  /// <summary>
  /// Dialog that edits the duplicate-detection flags held in Model.Settings.Instance; the flags
  /// change only when OK is pressed.
  /// </summary>
  public class DuplicateConfigDlg : CommonForm {
    /// <summary>
    /// Owns the ToolTip created in InitializeComponent, so Dispose releases it through this
    /// container.
    /// </summary>
    private IContainer components;
    private Label label1;
    private CheckBox m_duplicateFileNameCheckbox;
    private CheckBox m_duplicateFileSizeCheckbox;
    private Button m_okButton;
    private Button m_cancelButton;
    private Button m_helpButton;
    private Connectivity.Common.HeaderLabelControl headerLabelControl1;
    private Connectivity.Common.HeaderLabelControl headerLabelControl2;
    private CheckBox m_duplicateCreationDateCheckbox;
    private CheckBox m_duplicateModifiedDateCheckbox;
    private CheckBox m_duplicateAccessDateCheckbox;
    private GroupBox groupBox1;
    private CheckBox m_ignoreLibraryDuplicateCheckbox;
    private Connectivity.Common.HeaderLabelControl headerLabelControl3;
    private TableLayoutPanel tableLayoutPanel1;
    private TableLayoutPanel tableLayoutPanel2;
    private TableLayoutPanel tableLayoutPanel3;
    private ToolTip toolTip1;

    public DuplicateConfigDlg() {
      this.InitializeComponent();
      // Set after InitializeComponent, so it overrides any scale mode applied from the resources.
      this.AutoScaleMode = AutoScaleMode.Font;
    }

    /// <summary>
    /// Load fires before Shown, so the icon is in place before the stored flags are copied into the
    /// boxes.
    /// </summary>
    private void DuplicateConfigDlg_Load(object sender, EventArgs e) {
      this.Icon = GeneralUtils.ResourceUtil.GetCommonIcon();
    }

    /// <summary>
    /// Escape also ends here, because this button is the form's CancelButton; no setting is written
    /// on this path.
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e) {
      this.DialogResult = DialogResult.Cancel;
      this.Close();
    }

    private void btnOK_Click(object sender, EventArgs e) {
      // Saved before DialogResult is set, so a caller that sees OK reads the new values; Cancel
      // and closing leave the settings untouched.
      this.SaveDuplicateCheckSetting();
      this.DialogResult = DialogResult.OK;
      this.Close();
    }

    /// <summary>
    /// Runs on every Shown rather than once in the constructor, so reopening the same instance
    /// discards unsaved ticks and reshows the stored values.
    /// </summary>
    private void DupConfigDlg_Show(object sender, EventArgs e) {
      this.LoadDuplicateCheckSetting();
    }

    private void btnHelp_Click(object sender, EventArgs e) {
      // None keeps the dialog open while help is shown.
      this.DialogResult = DialogResult.None;
      HelpProvider.Instance().SendF1Key();
    }

    /// <summary>
    /// Copies each checkbox into its matching flag, one to one. The pairs must stay the mirror of
    /// LoadDuplicateCheckSetting, or a value will not round-trip between opens.
    /// </summary>
    private void SaveDuplicateCheckSetting() {
      Model.Settings.Instance.DuplicateFileNameCheck = this.m_duplicateFileNameCheckbox.Checked;
      Model.Settings.Instance.DuplicateFileSizeCheck = this.m_duplicateFileSizeCheckbox.Checked;
      Model.Settings.Instance.DuplicateCreationTimeCheck = this.m_duplicateCreationDateCheckbox.Checked;
      Model.Settings.Instance.DuplicateLastWriteTimeCheck = this.m_duplicateModifiedDateCheckbox.Checked;
      Model.Settings.Instance.DuplicateLastAccessTimeCheck = this.m_duplicateAccessDateCheckbox.Checked;
      Model.Settings.Instance.IgnoreLibraryDuplicate = this.m_ignoreLibraryDuplicateCheckbox.Checked;
    }

    /// <summary>
    /// Uses the same six pairs as SaveDuplicateCheckSetting, in the other direction. A flag added
    /// to one method must be added to the other too.
    /// </summary>
    private void LoadDuplicateCheckSetting() {
      this.m_duplicateFileNameCheckbox.Checked = Model.Settings.Instance.DuplicateFileNameCheck;
      this.m_duplicateFileSizeCheckbox.Checked = Model.Settings.Instance.DuplicateFileSizeCheck;
      this.m_duplicateCreationDateCheckbox.Checked = Model.Settings.Instance.DuplicateCreationTimeCheck;
      this.m_duplicateModifiedDateCheckbox.Checked = Model.Settings.Instance.DuplicateLastWriteTimeCheck;
      this.m_duplicateAccessDateCheckbox.Checked = Model.Settings.Instance.DuplicateLastAccessTimeCheck;
      this.m_ignoreLibraryDuplicateCheckbox.Checked = Model.Settings.Instance.IgnoreLibraryDuplicate;
    }

    protected override string GetHelpKeyWord() {
      // Keyword of this dialog's help topic.
      return "ID_DUPLICATESEARCH";
    }

    protected override void Dispose(bool disposing) {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// tableLayoutPanel1 stacks its controls in rows 0 to 9: the label, a header, the name and size
    /// boxes, a header, the three date boxes, a header, and the library box. tableLayoutPanel3 puts
    /// Help in column 0, OK in column 2 and Cancel in column 3. ApplyResources supplies text and
    /// placement from the resources.
    /// </summary>
    private void InitializeComponent() {
      this.components = new Container();
      var resources = new System.ComponentModel.ComponentResourceManager(typeof (DuplicateConfigDlg));
      this.label1 = new Label();
      this.m_duplicateFileNameCheckbox = new CheckBox();
      this.m_duplicateFileSizeCheckbox = new CheckBox();
      this.m_okButton = new Button();
      this.m_cancelButton = new Button();
      this.m_helpButton = new Button();
      this.headerLabelControl1 = new Connectivity.Common.HeaderLabelControl();
      this.headerLabelControl2 = new Connectivity.Common.HeaderLabelControl();
      this.m_duplicateCreationDateCheckbox = new CheckBox();
      this.m_duplicateModifiedDateCheckbox = new CheckBox();
      this.m_duplicateAccessDateCheckbox = new CheckBox();
      this.groupBox1 = new GroupBox();
      this.tableLayoutPanel1 = new TableLayoutPanel();
      this.m_ignoreLibraryDuplicateCheckbox = new CheckBox();
      this.headerLabelControl3 = new Connectivity.Common.HeaderLabelControl();
      this.tableLayoutPanel2 = new TableLayoutPanel();
      this.tableLayoutPanel3 = new TableLayoutPanel();
      this.toolTip1 = new ToolTip(this.components);
      this.groupBox1.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      this.tableLayoutPanel2.SuspendLayout();
      this.tableLayoutPanel3.SuspendLayout();
      this.SuspendLayout();
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      resources.ApplyResources(this.m_duplicateFileNameCheckbox, "m_duplicateFileNameCheckbox");
      this.m_duplicateFileNameCheckbox.Name = "m_duplicateFileNameCheckbox";
      this.m_duplicateFileNameCheckbox.UseVisualStyleBackColor = true;
      resources.ApplyResources(this.m_duplicateFileSizeCheckbox, "m_duplicateFileSizeCheckbox");
      this.m_duplicateFileSizeCheckbox.Name = "m_duplicateFileSizeCheckbox";
      this.m_duplicateFileSizeCheckbox.UseVisualStyleBackColor = true;
      resources.ApplyResources(this.m_okButton, "m_okButton");
      this.m_okButton.Name = "m_okButton";
      this.m_okButton.UseVisualStyleBackColor = true;
      this.m_okButton.Click += new EventHandler(this.btnOK_Click);
      resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
      this.m_cancelButton.DialogResult = DialogResult.Cancel;
      this.m_cancelButton.Name = "m_cancelButton";
      this.m_cancelButton.UseVisualStyleBackColor = true;
      this.m_cancelButton.Click += new EventHandler(this.btnCancel_Click);
      resources.ApplyResources(this.m_helpButton, "m_helpButton");
      this.m_helpButton.Name = "m_helpButton";
      this.toolTip1.SetToolTip(this.m_helpButton, resources.GetString("m_helpButton.ToolTip"));
      this.m_helpButton.UseVisualStyleBackColor = true;
      this.m_helpButton.Click += new EventHandler(this.btnHelp_Click);
      resources.ApplyResources(this.headerLabelControl1, "headerLabelControl1");
      this.headerLabelControl1.MinimumSize = new Size(285, 30);
      this.headerLabelControl1.Name = "headerLabelControl1";
      this.headerLabelControl1.TabStop = false;
      resources.ApplyResources(this.headerLabelControl2, "headerLabelControl2");
      this.headerLabelControl2.MinimumSize = new Size(285, 30);
      this.headerLabelControl2.Name = "headerLabelControl2";
      this.headerLabelControl2.TabStop = false;
      resources.ApplyResources(this.m_duplicateCreationDateCheckbox, "m_duplicateCreationDateCheckbox");
      this.m_duplicateCreationDateCheckbox.Name = "m_duplicateCreationDateCheckbox";
      this.m_duplicateCreationDateCheckbox.UseVisualStyleBackColor = true;
      resources.ApplyResources(this.m_duplicateModifiedDateCheckbox, "m_duplicateModifiedDateCheckbox");
      this.m_duplicateModifiedDateCheckbox.Name = "m_duplicateModifiedDateCheckbox";
      this.m_duplicateModifiedDateCheckbox.UseVisualStyleBackColor = true;
      resources.ApplyResources(this.m_duplicateAccessDateCheckbox, "m_duplicateAccessDateCheckbox");
      this.m_duplicateAccessDateCheckbox.Name = "m_duplicateAccessDateCheckbox";
      this.m_duplicateAccessDateCheckbox.UseVisualStyleBackColor = true;
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Controls.Add(this.tableLayoutPanel1);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
      this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.m_ignoreLibraryDuplicateCheckbox, 0, 9);
      this.tableLayoutPanel1.Controls.Add(this.headerLabelControl3, 0, 8);
      this.tableLayoutPanel1.Controls.Add(this.headerLabelControl1, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.m_duplicateFileNameCheckbox, 0, 2);
      this.tableLayoutPanel1.Controls.Add(this.m_duplicateAccessDateCheckbox, 0, 7);
      this.tableLayoutPanel1.Controls.Add(this.m_duplicateFileSizeCheckbox, 0, 3);
      this.tableLayoutPanel1.Controls.Add(this.m_duplicateModifiedDateCheckbox, 0, 6);
      this.tableLayoutPanel1.Controls.Add(this.headerLabelControl2, 0, 4);
      this.tableLayoutPanel1.Controls.Add(this.m_duplicateCreationDateCheckbox, 0, 5);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      resources.ApplyResources(this.m_ignoreLibraryDuplicateCheckbox, "m_ignoreLibraryDuplicateCheckbox");
      this.m_ignoreLibraryDuplicateCheckbox.Name = "m_ignoreLibraryDuplicateCheckbox";
      this.m_ignoreLibraryDuplicateCheckbox.UseVisualStyleBackColor = true;
      resources.ApplyResources(this.headerLabelControl3, "headerLabelControl3");
      this.headerLabelControl3.MinimumSize = new Size(285, 30);
      this.headerLabelControl3.Name = "headerLabelControl3";
      this.headerLabelControl3.TabStop = false;
      resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
      this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel3, 0, 1);
      this.tableLayoutPanel2.Controls.Add(this.groupBox1, 0, 0);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
      this.tableLayoutPanel3.Controls.Add(this.m_helpButton, 0, 0);
      this.tableLayoutPanel3.Controls.Add(this.m_okButton, 2, 0);
      this.tableLayoutPanel3.Controls.Add(this.m_cancelButton, 3, 0);
      this.tableLayoutPanel3.Name = "tableLayoutPanel3";
      this.AcceptButton = this.m_okButton;
      resources.ApplyResources(this, "$this");
      this.CancelButton = this.m_cancelButton;
      this.Controls.Add(this.tableLayoutPanel2);
      this.FormBorderStyle = FormBorderStyle.FixedSingle;
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "DuplicateConfigDlg";
      this.ShowInTaskbar = false;
      this.Shown += new EventHandler(this.DupConfigDlg_Show);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.tableLayoutPanel2.ResumeLayout(false);
      this.tableLayoutPanel2.PerformLayout();
      this.tableLayoutPanel3.ResumeLayout(false);
      this.tableLayoutPanel3.PerformLayout();
      this.Load += new EventHandler(this.DuplicateConfigDlg_Load);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
