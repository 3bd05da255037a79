/*
 * A Windows Forms dialog in which the user chooses which file versions, and which of their related
 * files, take part in a property synchronization, and enters a comment for it. The versions given
 * to the constructor seed a relationship grid. Grid events keep a shared EntityRestrictionManager
 * up to date with checked-out, cloaked and unchecked files, and that manager also feeds the popup
 * message bar. While the grid refreshes its view, the comment box and the OK and Help buttons are
 * disabled and then restored. After the dialog closes with OK, callers read SyncComment and
 * CheckedFileVersionsList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Connectivity.Services.Document;
using Autodesk.Connectivity.WebServices;
using Connectivity.Request.Document;
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Framework;
using Connectivity.Common.Utils;

using Connectivity.Request.Foundation.Currency;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.ViewModel;


namespace Connectivity.Explorer.DocumentPS
{
    /// <summary>
    /// Dialog presented to the user for synchronizing file properties from the master to other files.
    /// </summary>
    public class SynchronizePropertiesDialog : XtraExplorerDialog
    {
        #region Member Data

        /// <summary>
        /// Private copy of the versions passed to the constructor; it stays null if only the
        /// parameterless constructor is used.
        /// </summary>
        private List<FileVersion> m_selectFileVersionsList;
        /// <summary>
        /// Created at field initialization so it exists before the grid, the look-and-feel
        /// customizer and the message bar controller are given it; all three share this one
        /// instance.
        /// </summary>
        private EntityRestrictionManager m_restrictionMgr = new EntityRestrictionManager();
        private MessageBarController m_messageBarController;
        private ControlsEnabledChanger m_controlDisabler;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SimpleButton helpButton;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private System.Windows.Forms.Panel relationPanel;
        private System.Windows.Forms.Panel buttonPanel;
        private System.Windows.Forms.Panel commentPanel;
        private DevExpress.XtraEditors.LabelControl commentLabel;
        private DevExpress.XtraEditors.MemoEdit commentTextBox;
        private DevExpress.XtraEditors.GroupControl relationGroupBox;
        private Connectivity.Explorer.Document.FileRelationshipGrid m_fileRelationshipGrid;

        #endregion


        #region Construction

        /// <summary>
        /// Constructor.
        /// Prepares the UI components for use with the rest of the process.
        /// </summary>
        public SynchronizePropertiesDialog()
        {           
            InitializeComponent();

            // Must run after InitializeComponent, because the disabler captures the control
            // references, which are null until the designer code creates them.
            InitializeControlDisabler();
        }

        /// <summary>
        /// Constructor.
        /// Prepares the UI components for use with the rest of the process.
        /// </summary>
        public SynchronizePropertiesDialog(List<FileVersion> versions)
            : this()
        {
            // The data is copied first because the caption and the grid setup both read
            // m_selectFileVersionsList.
            InitializeData(versions);
            InitializeCaption();
            InitializeRelationshipGrid();
            InitializePopUpMessageBar();

            // The theme is applied last so that it covers every control set up above.
            Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.WinFormsTheme.Instance.ApplyThemeToForm(this);
        }
        
        #endregion

        #region Private Methods

        /// <summary>
        /// Initializes the data members
        /// </summary>
        /// <param name="versions"></param>
        private void InitializeData(List<FileVersion> versions)
        {
            // Copying into a new list keeps later changes to the caller's list out of the dialog;
            // a null argument makes AddRange throw ArgumentNullException.
            m_selectFileVersionsList = new List<FileVersion>();
            m_selectFileVersionsList.AddRange(versions);
        }

        /// <summary>
        /// Initializes the caption of this dialog
        /// </summary>
        private void InitializeCaption()
        {        
            // The caption suffix depends on the count: two or more versions add the multi-file
            // resource text, exactly one adds that file's name, and an empty list leaves the
            // designer caption as it is.
            if(m_selectFileVersionsList != null)
            {
                if(m_selectFileVersionsList.Count > 1)
                {
                    this.Text = this.Text + Resource.SynchronizeProperties_Dialog_Caption_MultiFiles;
                }
                else if(m_selectFileVersionsList.Count > 0)
                {
                    this.Text = this.Text + m_selectFileVersionsList[0].Name;
                }
            }
        }
        /// <summary>
        /// Sets up the file relationship gatherer
        /// </summary>
        private void InitializeRelationshipGrid()
        {
            VersionRelationshipGatherer gatherer = new VersionRelationshipGatherer(m_selectFileVersionsList);

            // Ensure that children are shown
            RelationshipConfiguration defaultSettings = new RelationshipConfiguration(RelationshipOptions.ShowChildren);
            // The saved preference under this key, which is written back in the options-changed
            // handler, takes precedence over the ShowChildren default built above.
            m_fileRelationshipGrid.SetDefaultSettings(RelationshipOptionsPreferences.Get("SynchronizeProperties Dialog RelationshipOptions", defaultSettings, false));
            
            // Attach Grid Events
            m_fileRelationshipGrid.EntityCheckStateChanged += new FileRelationshipGrid.EntityCheckStateChangedDelegate(m_fileRelationshipGrid_EntityCheckStateChanged);
            m_fileRelationshipGrid.EntityCollectionChanged += new FileRelationshipGrid.EntityCollectionChangedDelegate(m_fileRelationshipGrid_FilesCollectionChanged);
            m_fileRelationshipGrid.UpdateViewStarted += new System.EventHandler(m_fileRelationshipGrid_UpdateViewStarted);
            m_fileRelationshipGrid.UpdateViewCompleted += new System.EventHandler(m_fileRelationshipGrid_UpdateViewCompleted);
            m_fileRelationshipGrid.RelationshipOptionsChangedEvent += new System.EventHandler(m_fileRelationshipGrid_RelationshipOptionsChangedEvent); 

            SimpleFileLookAndFeelCustomizer lookAndFeelCustomizer = new SimpleFileLookAndFeelCustomizer(m_restrictionMgr);
            lookAndFeelCustomizer.IsThemed = true;
            // Context is set before StartUp, which uses the gatherer built from the selected
            // versions to fill the grid.
            m_fileRelationshipGrid.Context = "CustomizableDialogSynchronizeProperties";

            m_fileRelationshipGrid.StartUp(gatherer, new RelationshipGridColumns(), lookAndFeelCustomizer);
        }

        /// <summary>
        /// Initializees the popup message bar at the bottom of the dialog
        /// </summary>
        private void InitializePopUpMessageBar()
        {
            // The controller shares m_restrictionMgr, so restrictions added or suppressed by the
            // grid handlers are what the message bar reports on.
            m_messageBarController = new MessageBarController(this.PopupMessageBarControl, m_restrictionMgr, Resource.SyncPropertiesDialog_SyncErrorInfoText);
        }

        /// <summary>
        /// Event handler called when the user wants to save the form.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Event handler called when the user wants to see the help file for this form.
        /// </summary>
        private void helpButton_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

               
        /// <summary>
        /// The default relationship configuration changed.  Tell preferences to remember this.
        /// </summary>
        private void m_fileRelationshipGrid_RelationshipOptionsChangedEvent(object sender, EventArgs e)
        {
            // Stored under the same key that InitializeRelationshipGrid reads, so the next time
            // the dialog opens it restores the user's last relationship options.
            RelationshipOptionsPreferences.Set("SynchronizeProperties Dialog RelationshipOptions", m_fileRelationshipGrid.CurrentRelationshipConfiguration, false); 
        }

        /// <summary>
        /// Check state of the entity has changed.  Update restriction manager suppression.
        /// </summary>
        private void m_fileRelationshipGrid_EntityCheckStateChanged(object sender, FileRelationshipGrid.EntityCheckStateChangedEventArgs e)
        {
            // BeginUpdate and EndUpdate bracket the loop so that all suppression changes are
            // applied as one batch.
            m_restrictionMgr.BeginUpdate();
            foreach (long nativeFileId in e.EntityCheckStates.Keys)
            {
                // The suppression flag is the inverse of the check state. For example, {42: false}
                // suppresses file 42's restrictions, and {42: true} lifts the suppression again.
                m_restrictionMgr.UpdateSuppression(nativeFileId, !e.EntityCheckStates[nativeFileId]);                
            }
            m_restrictionMgr.EndUpdate();
        }

        /// <summary>
        /// Files have been added to or removed from the grid.
        /// </summary>
        private void m_fileRelationshipGrid_FilesCollectionChanged(object sender, FileRelationshipGrid.EntityCollectionChangedEventArgs e)
        {
            m_restrictionMgr.BeginUpdate();
            // A file that is both checked out and cloaked receives both restrictions; a file that
            // is neither receives none.
            foreach (FileVersion file in e.AddedEntities)
            {
                // Add all needed restrictions for each file.
                if (file.File.CheckedOut)
                {
                    m_restrictionMgr.AddOrUpdateRestriction(file, Resource.ChangeCategory_Restric_FileCheckedOut, Explorer.Document.RestrictionType.FileCheckout);
                }
                if (file.File.Cloaked)
                {
                    m_restrictionMgr.AddOrUpdateRestriction(file, Resource.ChangeCategory_Restric_FileCloaked, Explorer.Document.RestrictionType.Cloaked);
                }
            }

            foreach (FileVersion entity in e.RemovedEntities)
            {
                // A removed file's restrictions are dropped so that they no longer appear in the
                // message bar.
                m_restrictionMgr.RemoveRestriction(entity);
            } 
            m_restrictionMgr.EndUpdate();
        }

        /// <summary>
        /// Updating View has been started. Disable the control that should not be operated during the updating.
        /// </summary>
        private void m_fileRelationshipGrid_UpdateViewStarted(object sender, EventArgs e)
        {
            // Blocks editing the comment, confirming and opening help while the grid is still
            // loading.
            m_controlDisabler.SetControlsEnabledProperty(false);
        }

        /// <summary>
        /// Updating View has been completed. Recover the enabled property of the control that was set to be false.
        /// </summary>
        private void m_fileRelationshipGrid_UpdateViewCompleted(object sender, EventArgs e)
        {
            // Restores the enabled state the disabler recorded when it disabled the controls.
            m_controlDisabler.ResetControlsEnabledProperty();
        }

        /// <summary>
        /// Initialize the Control Disabler, include the following controls: commentTextBox, okButton, helpButton. 
        /// Disable these controls when the control should not be operated. 
        /// </summary> 
        private void InitializeControlDisabler()
        {
            // The Cancel button is not in this list, so the user can still close the dialog while
            // the grid is refreshing.
            Control[] controls = new Control[] { commentTextBox, okButton, helpButton };
            m_controlDisabler = new ControlsEnabledChanger(controls);
        }       
       
        #endregion


        #region Public Methods

        /// <summary>
        /// The comment to assign to the job.
        /// </summary>
        public string SyncComment
        {
            // Reads the memo text live, so it stays valid only while the control has not been
            // disposed.
            get { return commentTextBox.Text; }
        }

        /// <summary>
        /// Get a a Entitys which is checked. These 
        /// Entitys can be synchronize.
        /// </summary>
        public List<FileVersion> CheckedFileVersionsList
        {
            // Builds a new list on every call; Cast throws InvalidCastException if any checked
            // entity is not a FileVersion.
            get { return new List<FileVersion>(m_fileRelationshipGrid.CheckedEntities.Cast<FileVersion>()); }
        }
        #endregion         

        #region Component Designer

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is only disposed when managed disposal is requested and it
            // was created; base disposal always runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout in which texts, sizes and docking come from the form's resources. The OK
        /// and Cancel buttons close the dialog through their DialogResult values, and AcceptButton
        /// and CancelButton map Enter and Escape to them.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SynchronizePropertiesDialog));
            this.helpButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.relationPanel = new System.Windows.Forms.Panel();
            this.relationGroupBox = new DevExpress.XtraEditors.GroupControl();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.commentPanel = new System.Windows.Forms.Panel();
            this.commentTextBox = new DevExpress.XtraEditors.MemoEdit();
            this.commentLabel = new DevExpress.XtraEditors.LabelControl();
            this.m_fileRelationshipGrid = new Connectivity.Explorer.Document.FileRelationshipGrid();
            this.relationPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.relationGroupBox)).BeginInit();
            this.relationGroupBox.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.commentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.commentTextBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // helpButton
            // 
            resources.ApplyResources(this.helpButton, "helpButton");
            this.helpButton.Name = "helpButton";
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // relationPanel
            // 
            this.relationPanel.Controls.Add(this.relationGroupBox);
            resources.ApplyResources(this.relationPanel, "relationPanel");
            this.relationPanel.Name = "relationPanel";
            // 
            // relationGroupBox
            // 
            resources.ApplyResources(this.relationGroupBox, "relationGroupBox");
            this.relationGroupBox.Controls.Add(this.m_fileRelationshipGrid);
            this.relationGroupBox.Name = "relationGroupBox";
            this.relationGroupBox.GroupStyle = DevExpress.Utils.GroupStyle.Light;
            this.relationGroupBox.TabStop = false;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.helpButton);
            this.buttonPanel.Controls.Add(this.cancelButton);
            this.buttonPanel.Controls.Add(this.okButton);
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.Name = "buttonPanel";
            // 
            // commentPanel
            // 
            this.commentPanel.Controls.Add(this.commentTextBox);
            this.commentPanel.Controls.Add(this.commentLabel);
            resources.ApplyResources(this.commentPanel, "commentPanel");
            this.commentPanel.Name = "commentPanel";
            // 
            // commentTextBox
            // 
            resources.ApplyResources(this.commentTextBox, "commentTextBox");
            this.commentTextBox.Name = "commentTextBox";
            this.commentTextBox.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            // 
            // commentLabel
            // 
            resources.ApplyResources(this.commentLabel, "commentLabel");
            this.commentLabel.Name = "commentLabel";
            // 
            // m_fileRelationshipGrid
            // 
            resources.ApplyResources(this.m_fileRelationshipGrid, "m_fileRelationshipGrid");
            this.m_fileRelationshipGrid.Name = "m_fileRelationshipGrid";
            // 
            // SynchronizePropertiesDialog
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.relationPanel);
            this.Controls.Add(this.commentPanel);
            this.Controls.Add(this.buttonPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "SynchronizePropertiesDialog";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.relationPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.relationGroupBox)).EndInit();
            this.relationGroupBox.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            this.commentPanel.ResumeLayout(false);
            this.commentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.commentTextBox.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
