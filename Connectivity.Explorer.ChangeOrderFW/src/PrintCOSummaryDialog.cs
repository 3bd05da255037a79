/*
 * A print-options dialog for a change order whose report title, "use as default" flag and five
 * section checkboxes persist between sessions as XML. The constructor builds the controls and then
 * calls LoadXml. LoadXml reads PrintCOSummary.xml from the History folder under the user
 * preference location, deserializes it into a PrintCOSummary and copies its values into the
 * controls. If reading fails, a fresh PrintCOSummary with default values is used instead. The Done
 * button copies the control states back into that same object, serializes it over the file and
 * closes the dialog; callers read the result through the PrintCOSummary property.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.XtraEditors;
using Connectivity.Explorer.Framework;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Common.Utils;
using ExplorerApp = Connectivity.Explorer.Framework.ExplorerApp;

namespace Connectivity.Explorer.ChangeOrderFW
{
    // This class is used only for persistent storage of PrintCOSummary dialog replies.
    [XmlRoot(ElementName = "PrintCOSummary", Namespace = "http://schemas.example/msd/plm/PrintCOSummary/2005-09-29")]
    public class PrintCOSummary
    {
        /// <summary>
        /// Starts empty, so the default object created when loading fails carries an empty title
        /// rather than null.
        /// </summary>
        private string m_reportTitleTextEdit = string.Empty;

        /// <summary>
        /// When false, ApplyPrintCOSummaryPreferences blanks the title box on load instead of
        /// restoring ReportTitleTextEdit; the five section flags below are restored either way.
        /// </summary>
        private bool m_useAsDefaultIsChecked;
        private bool m_associatedRecordsListIsChecked;
        private bool m_propertyListIsChecked;
        private bool m_commentsListIsChecked;
        private bool m_attachfileListIsChecked;
        private bool m_routingListIsChecked;

        /// <summary>
        /// XmlSerializer writes and reads these public properties, not the private fields, so
        /// renaming a property renames its XML element and a file written under the old name would
        /// no longer fill it.
        /// </summary>
        public string ReportTitleTextEdit
        {
            get { return m_reportTitleTextEdit; }
            set { m_reportTitleTextEdit = value; }
        }

        public bool UseAsDefaultIsChecked
        {
            get { return m_useAsDefaultIsChecked; }
            set { m_useAsDefaultIsChecked = value; }
        }

        public bool PropertyListIsChecked
        {
            get { return m_propertyListIsChecked; }
            set { m_propertyListIsChecked = value; }
        }

        public bool AssociatedRecordsListIsChecked
        {
            get { return m_associatedRecordsListIsChecked; }
            set { m_associatedRecordsListIsChecked = value; }

        }

        public bool CommentsListIsChecked
        {
            get { return m_commentsListIsChecked; }
            set { m_commentsListIsChecked = value; }
        }

        public bool AttachfileListIsChecked
        {
            get { return m_attachfileListIsChecked; }
            set { m_attachfileListIsChecked = value; }
        }

        public bool RoutingListIsChecked
        {
            get { return m_routingListIsChecked; }
            set { m_routingListIsChecked = value; }
        }

    }

	/// <summary>
	/// This dialog is used to specify which CO data must be printed in the report.
	/// </summary>
	public class PrintCOSummaryDialog : XtraExplorerDialog
	{
		private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.GroupControl groupBox1;
        private DevExpress.XtraEditors.SimpleButton m_doneBtn;
        private DevExpress.XtraEditors.SimpleButton m_cancelBtn;
        private DevExpress.XtraEditors.SimpleButton m_helpBtn;
        private DevExpress.XtraEditors.TextEdit m_NameTextEdit;
        private DevExpress.XtraEditors.CheckEdit m_useAsDefaultChkBox;
        private DevExpress.XtraEditors.CheckEdit m_propertyListChkBox;
        private DevExpress.XtraEditors.CheckEdit m_commentsListChkBox;
        private DevExpress.XtraEditors.CheckEdit m_attachedFileListChkBox;
        private DevExpress.XtraEditors.CheckEdit m_associatedRecordslstChkBox;
        private DevExpress.XtraEditors.CheckEdit m_routingListChkBox;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Set in the constructor by LoadXml, either deserialized or newly created, and overwritten
        /// from the controls by SavePrintCOPreferences before each save.
        /// </summary>
        private PrintCOSummary m_printCOSummary;
        private Connectivity.Services.ChangeOrder.ChangeOrder m_changeOrder;

        public PrintCOSummaryDialog(Connectivity.Services.ChangeOrder.ChangeOrder co)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // This must follow InitializeComponent because loading writes into the controls.
            // LoadXml already handles read errors, so this empty catch also swallows failures
            // while applying values, and the dialog still opens.
            try
            {
                LoadXml();
            }
            catch{}

            m_changeOrder = co;

            Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);
		}

        /// <summary>
        /// After Done this holds the values just taken from the controls. After Cancel it still
        /// holds the values loaded at construction.
        /// </summary>
        public PrintCOSummary PrintCOSummary
        {
            get { return m_printCOSummary; }
            set { m_printCOSummary = value; }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		} 

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Form Designer support. Do not change 
		/// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintCOSummaryDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.m_NameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.m_useAsDefaultChkBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_propertyListChkBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_commentsListChkBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_attachedFileListChkBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_associatedRecordslstChkBox = new DevExpress.XtraEditors.CheckEdit();
            this.groupBox1 = new DevExpress.XtraEditors.GroupControl();
            this.m_routingListChkBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_doneBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_cancelBtn = new DevExpress.XtraEditors.SimpleButton();
            this.m_helpBtn = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_NameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_useAsDefaultChkBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_propertyListChkBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_commentsListChkBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_attachedFileListChkBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_associatedRecordslstChkBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_routingListChkBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.m_helpProviderDialog.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // m_NameTextEdit
            // 
            resources.ApplyResources(this.m_NameTextEdit, "m_NameTextEdit");
            this.m_NameTextEdit.Name = "m_NameTextEdit";
            this.m_helpProviderDialog.SetShowHelp(this.m_NameTextEdit, ((bool)(resources.GetObject("m_NameTextEdit.ShowHelp"))));
            // 
            // m_useAsDefaultChkBox
            // 
            resources.ApplyResources(this.m_useAsDefaultChkBox, "m_useAsDefaultChkBox");
            this.m_useAsDefaultChkBox.Name = "m_useAsDefaultChkBox";
            this.m_useAsDefaultChkBox.Properties.AutoWidth = true;
            this.m_useAsDefaultChkBox.Properties.Caption = resources.GetString("m_useAsDefaultChkBox.Properties.Caption");
            this.m_helpProviderDialog.SetShowHelp(this.m_useAsDefaultChkBox, ((bool)(resources.GetObject("m_useAsDefaultChkBox.ShowHelp"))));
            // 
            // m_propertyListChkBox
            // 
            resources.ApplyResources(this.m_propertyListChkBox, "m_propertyListChkBox");
            this.m_propertyListChkBox.Name = "m_propertyListChkBox";
            this.m_propertyListChkBox.Properties.AutoWidth = true;
            this.m_propertyListChkBox.Properties.Caption = resources.GetString("m_propertyListChkBox.Properties.Caption");
            this.m_helpProviderDialog.SetShowHelp(this.m_propertyListChkBox, ((bool)(resources.GetObject("m_propertyListChkBox.ShowHelp"))));
            // 
            // m_commentsListChkBox
            // 
            resources.ApplyResources(this.m_commentsListChkBox, "m_commentsListChkBox");
            this.m_commentsListChkBox.Name = "m_commentsListChkBox";
            this.m_commentsListChkBox.Properties.AutoWidth = true;
            this.m_commentsListChkBox.Properties.Caption = resources.GetString("m_commentsListChkBox.Properties.Caption");
            this.m_helpProviderDialog.SetShowHelp(this.m_commentsListChkBox, ((bool)(resources.GetObject("m_commentsListChkBox.ShowHelp"))));
            // 
            // m_attachedFileListChkBox
            // 
            resources.ApplyResources(this.m_attachedFileListChkBox, "m_attachedFileListChkBox");
            this.m_attachedFileListChkBox.Name = "m_attachedFileListChkBox";
            this.m_attachedFileListChkBox.Properties.AutoWidth = true;
            this.m_attachedFileListChkBox.Properties.Caption = resources.GetString("m_attachedFileListChkBox.Properties.Caption");
            this.m_helpProviderDialog.SetShowHelp(this.m_attachedFileListChkBox, ((bool)(resources.GetObject("m_attachedFileListChkBox.ShowHelp"))));
            // 
            // m_associatedRecordslstChkBox
            // 
            resources.ApplyResources(this.m_associatedRecordslstChkBox, "m_associatedRecordslstChkBox");
            this.m_associatedRecordslstChkBox.Name = "m_associatedRecordslstChkBox";
            this.m_associatedRecordslstChkBox.Properties.AutoWidth = true;
            this.m_associatedRecordslstChkBox.Properties.Caption = resources.GetString("m_associatedRecordslstChkBox.Properties.Caption");
            this.m_helpProviderDialog.SetShowHelp(this.m_associatedRecordslstChkBox, ((bool)(resources.GetObject("m_associatedRecordslstChkBox.ShowHelp"))));
            // 
            // groupBox1
            // 
            this.groupBox1.Appearance.Options.UseForeColor = true;
            this.groupBox1.Controls.Add(this.m_associatedRecordslstChkBox);
            this.groupBox1.Controls.Add(this.m_propertyListChkBox);
            this.groupBox1.Controls.Add(this.m_commentsListChkBox);
            this.groupBox1.Controls.Add(this.m_attachedFileListChkBox);
            this.groupBox1.Controls.Add(this.m_routingListChkBox);
            this.groupBox1.GroupStyle = DevExpress.Utils.GroupStyle.Title;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.m_helpProviderDialog.SetShowHelp(this.groupBox1, ((bool)(resources.GetObject("groupBox1.ShowHelp"))));
            // 
            // m_routingListChkBox
            // 
            resources.ApplyResources(this.m_routingListChkBox, "m_routingListChkBox");
            this.m_routingListChkBox.Name = "m_routingListChkBox";
            this.m_routingListChkBox.Properties.AutoWidth = true;
            this.m_routingListChkBox.Properties.Caption = resources.GetString("m_routingListChkBox.Properties.Caption");
            this.m_helpProviderDialog.SetShowHelp(this.m_routingListChkBox, ((bool)(resources.GetObject("m_routingListChkBox.ShowHelp"))));
            // 
            // m_doneBtn
            // 
            this.m_doneBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.m_doneBtn, "m_doneBtn");
            this.m_doneBtn.Name = "m_doneBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_doneBtn, ((bool)(resources.GetObject("m_doneBtn.ShowHelp"))));
            this.m_doneBtn.Click += new System.EventHandler(this.m_doneBtn_Click);
            // 
            // m_cancelBtn
            // 
            this.m_cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.m_cancelBtn, "m_cancelBtn");
            this.m_cancelBtn.Name = "m_cancelBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_cancelBtn, ((bool)(resources.GetObject("m_cancelBtn.ShowHelp"))));
            this.m_cancelBtn.Click += new System.EventHandler(this.m_cancelBtn_Click);
            // 
            // m_helpBtn
            // 
            resources.ApplyResources(this.m_helpBtn, "m_helpBtn");
            this.m_helpBtn.Name = "m_helpBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_helpBtn, ((bool)(resources.GetObject("m_helpBtn.ShowHelp"))));
            this.m_helpBtn.Click += new System.EventHandler(this.m_helpBtn_Click);
            // 
            // PrintCOSummaryDialog
            // 
            this.AcceptButton = this.m_doneBtn;
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.m_cancelBtn;
            this.Controls.Add(this.m_helpBtn);
            this.Controls.Add(this.m_cancelBtn);
            this.Controls.Add(this.m_doneBtn);
            this.Controls.Add(this.m_useAsDefaultChkBox);
            this.Controls.Add(this.m_NameTextEdit);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.HelpKeyword = "ID_PRINTCOSUMMARY.htm";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "PrintCOSummaryDialog";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((System.ComponentModel.ISupportInitialize)(this.m_NameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_useAsDefaultChkBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_propertyListChkBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_commentsListChkBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_attachedFileListChkBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_associatedRecordslstChkBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_routingListChkBox.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Control Event Handlers
        /// <summary>
        /// This is the handler for the 'Done' button.
        /// </summary>
        private void m_doneBtn_Click(object sender, EventArgs e)
        {
            // The wait cursor covers the file write. SaveXml reports its own I/O errors, so this
            // catch mainly sees failures from SavePrintCOPreferences, which runs outside SaveXml's
            // try.
            using (new CurrentCursorChanger(Cursors.WaitCursor))
            {
                try
                {
                    SaveXml();
                }
                catch (Exception ex)
                {
                    Library.ShowError(ex, null);
                }
                finally
                {
                    // The dialog closes whether or not saving succeeded. Because the button's
                    // DialogResult is OK, the caller still receives OK after a failed save.
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Nothing is written here, so the file on disk and m_printCOSummary keep their earlier
        /// values.
        /// </summary>
        private void m_cancelBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void m_helpBtn_Click(object sender, EventArgs e)
        {
            this.ShowHelp();
        }
        #endregion

        private void SaveXml()
        {
            // Before saving anything to file save the config to m_printCOSummary
            SavePrintCOPreferences();

            // Declared outside the try so the finally block can reach the stream that the using
            // block opened.
            Stream stream = null;
            try
            {
                // Passing true creates the History folder first, since File.Create throws on a
                // missing directory. Any existing file is truncated and replaced.
                using (FileStream fs = File.Create(GetPersistentPrintCOSummaryName(true)))
                {
                    stream = fs;
                    XmlSerializer serializer = new XmlSerializer(typeof(PrintCOSummary));
                    serializer.Serialize(stream, m_printCOSummary);
                }
            }
            catch (System.Exception exception)
            {
                Library.ShowError(exception, null);
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
        }

        private void LoadXml()
        {
            Stream stream = null;
            try
            {
                // Passing false means a missing folder or file makes File.Open throw, which leads
                // to the default path below.
                using (FileStream fs = File.Open(GetPersistentPrintCOSummaryName(false), FileMode.Open, FileAccess.Read, FileShare.Read)) 
                {
                    stream = fs;
                    XmlSerializer serializer = new XmlSerializer(typeof(PrintCOSummary));
                    // A file whose root element or namespace does not match the XmlRoot on
                    // PrintCOSummary makes Deserialize throw, ending in the same default path.
                    m_printCOSummary = serializer.Deserialize(stream) as PrintCOSummary;
                }
            }
            catch (System.Exception)
            {
                // Returning here skips ApplyPrintCOSummaryPreferences, so the controls keep the
                // states set by the designer.
                m_printCOSummary = new PrintCOSummary();
                return;
            }
            finally
            {                
                if (stream != null)
                    stream.Close();
            }

            // Only reached after a successful read, once the finally block has closed the file.
            ApplyPrintCOSummaryPreferences();
        }

        /// <summary>
        /// For example, if GetPreferenceLocation returns P, the result is
        /// P\History\PrintCOSummary.xml; saving and loading both use this one path.
        /// </summary>
        static private string GetPersistentPrintCOSummaryName(bool createDirectoryIfNecessary)
        {
            return GetPersistentStorageRoot(EPreferenceLocationType.User, createDirectoryIfNecessary) + @"\PrintCOSummary.xml";
        }

        static private string GetPersistentStorageRoot(EPreferenceLocationType type, bool createDirectoryIfNecessary)
        {
            string root = ExplorerApp.Application.GetPreferenceLocation(type);
            root = root + @"\History";
            // Folders are only created when the caller asks, so loading never creates directories.
            if (createDirectoryIfNecessary && 
                !Directory.Exists(root))
            {
                Directory.CreateDirectory(root);
            }
            return root;
        }

        private void SavePrintCOPreferences()
        {
            // The title is stored even when "use as default" is unchecked; the decision whether to
            // show it is made at load time.
            m_printCOSummary.ReportTitleTextEdit = m_NameTextEdit.Text;
            m_printCOSummary.UseAsDefaultIsChecked = m_useAsDefaultChkBox.Checked;
            m_printCOSummary.AssociatedRecordsListIsChecked = m_associatedRecordslstChkBox.Checked;
            m_printCOSummary.PropertyListIsChecked = m_propertyListChkBox.Checked;
            m_printCOSummary.CommentsListIsChecked = m_commentsListChkBox.Checked;
            m_printCOSummary.AttachfileListIsChecked = m_attachedFileListChkBox.Checked;
            m_printCOSummary.RoutingListIsChecked = m_routingListChkBox.Checked;
        }

        private void ApplyPrintCOSummaryPreferences()
        {
            // For example, a file saved with a title "Summary" and UseAsDefaultIsChecked false
            // opens with an empty title box, while its section checkboxes are still restored.
            if (!m_printCOSummary.UseAsDefaultIsChecked)
            {
                m_NameTextEdit.Text = string.Empty;
            }
            else
            {
                m_NameTextEdit.Text = m_printCOSummary.ReportTitleTextEdit;
            }
            m_useAsDefaultChkBox.Checked = m_printCOSummary.UseAsDefaultIsChecked;
            m_associatedRecordslstChkBox.Checked = m_printCOSummary.AssociatedRecordsListIsChecked;
            m_propertyListChkBox.Checked = m_printCOSummary.PropertyListIsChecked;
            m_commentsListChkBox.Checked = m_printCOSummary.CommentsListIsChecked;
            m_attachedFileListChkBox.Checked = m_printCOSummary.AttachfileListIsChecked;
            m_routingListChkBox.Checked = m_printCOSummary.RoutingListIsChecked;
        }
    }
}
