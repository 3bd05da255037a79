namespace Connectivity.Explorer.Item
{
    partial class FileAttachmentsControl
    {
        private const string FILEATTACHMENTS_SERVICE_NAME = "FileAttachmentsControl";



        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            Explorer.Framework.ExplorerApp.Application.ActiveControlManager.RemoveControl(this);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileAttachmentsControl));
            this.m_btnAttach = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnDetach = new DevExpress.XtraEditors.SimpleButton();
            this.m_gridPanel = new System.Windows.Forms.Panel();
            this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_itemRevisionSelectionDropDownControl = new Connectivity.Explorer.Item.ItemRevisionSelectionDropDownControl();
            this.m_itemRevisionSelectionDropDownControlView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_revisionsLabel = new System.Windows.Forms.Label();
            this.m_attachmentsGridCtrl = new DevExpress.XtraGrid.GridControl();
            this.m_attachmentsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_comboEditor = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.m_checkEditor = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.m_gridPanel.SuspendLayout();
            this.m_tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_itemRevisionSelectionDropDownControl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_itemRevisionSelectionDropDownControlView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_attachmentsGridCtrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_attachmentsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_comboEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_checkEditor)).BeginInit();
            this.SuspendLayout();
            // 
            // m_btnAttach
            // 
            resources.ApplyResources(this.m_btnAttach, "m_btnAttach");
            this.m_btnAttach.Name = "m_btnAttach";
            this.m_btnAttach.Click += new System.EventHandler(this.m_btnAttach_Click);
            // 
            // m_btnDetach
            // 
            resources.ApplyResources(this.m_btnDetach, "m_btnDetach");
            this.m_btnDetach.Name = "m_btnDetach";
            this.m_btnDetach.Click += new System.EventHandler(this.m_btnDetach_Click);
            // 
            // m_gridPanel
            // 
            resources.ApplyResources(this.m_gridPanel, "m_gridPanel");
            this.m_gridPanel.Controls.Add(this.m_tableLayoutPanel);
            this.m_gridPanel.Controls.Add(this.m_attachmentsGridCtrl);
            this.m_gridPanel.Controls.Add(this.m_btnAttach);
            this.m_gridPanel.Controls.Add(this.m_btnDetach);
            this.m_gridPanel.Name = "m_gridPanel";
            // 
            // m_tableLayoutPanel
            // 
            resources.ApplyResources(this.m_tableLayoutPanel, "m_tableLayoutPanel");
            this.m_tableLayoutPanel.Controls.Add(this.m_itemRevisionSelectionDropDownControl, 1, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_revisionsLabel, 0, 0);
            this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            // 
            // m_itemRevisionSelectionDropDownControl
            // 
            resources.ApplyResources(this.m_itemRevisionSelectionDropDownControl, "m_itemRevisionSelectionDropDownControl");
            this.m_itemRevisionSelectionDropDownControl.DataSource = null;
            this.m_itemRevisionSelectionDropDownControl.Name = "m_itemRevisionSelectionDropDownControl";
            this.m_itemRevisionSelectionDropDownControl.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_itemRevisionSelectionDropDownControl.Properties.Buttons"))))}
            );
            this.m_itemRevisionSelectionDropDownControl.Properties.NullText = resources.GetString("m_itemRevisionSelectionDropDownControl.Properties.NullText");
            this.m_itemRevisionSelectionDropDownControl.Properties.PopupFormMinSize = new System.Drawing.Size(150, 120);
            this.m_itemRevisionSelectionDropDownControl.Properties.PopupView = this.m_itemRevisionSelectionDropDownControlView;
            // 
            // m_itemRevisionSelectionDropDownControlView
            // 
            this.m_itemRevisionSelectionDropDownControlView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.m_itemRevisionSelectionDropDownControlView.Name = "m_itemRevisionSelectionDropDownControlView";
            this.m_itemRevisionSelectionDropDownControlView.OptionsCustomization.AllowColumnMoving = false;
            this.m_itemRevisionSelectionDropDownControlView.OptionsCustomization.AllowFilter = false;
            this.m_itemRevisionSelectionDropDownControlView.OptionsCustomization.AllowGroup = false;
            this.m_itemRevisionSelectionDropDownControlView.OptionsCustomization.AllowSort = false;
            this.m_itemRevisionSelectionDropDownControlView.OptionsMenu.EnableColumnMenu = false;
            this.m_itemRevisionSelectionDropDownControlView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_itemRevisionSelectionDropDownControlView.OptionsView.ShowGroupPanel = false;
            // 
            // m_revisionsLabel
            // 
            resources.ApplyResources(this.m_revisionsLabel, "m_revisionsLabel");
            this.m_revisionsLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_revisionsLabel.Name = "m_revisionsLabel";
            // 
            // m_attachmentsGridCtrl
            // 
            resources.ApplyResources(this.m_attachmentsGridCtrl, "m_attachmentsGridCtrl");
            this.m_attachmentsGridCtrl.MainView = this.m_attachmentsGridView;
            this.m_attachmentsGridCtrl.Name = "m_attachmentsGridCtrl";
            this.m_attachmentsGridCtrl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_comboEditor,
            this.m_checkEditor});
            this.m_attachmentsGridCtrl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_attachmentsGridView});
            // 
            // m_attachmentsGridView
            // 
            this.m_attachmentsGridView.GridControl = this.m_attachmentsGridCtrl;
            resources.ApplyResources(this.m_attachmentsGridView, "m_attachmentsGridView");
            this.m_attachmentsGridView.Name = "m_attachmentsGridView";
            this.m_attachmentsGridView.OptionsSelection.MultiSelect = true;
            this.m_attachmentsGridView.OptionsView.ShowGroupPanel = false;
            // 
            // m_comboEditor
            // 
            resources.ApplyResources(this.m_comboEditor, "m_comboEditor");
            this.m_comboEditor.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_comboEditor.Buttons"))))}
            );
            this.m_comboEditor.Name = "m_comboEditor";
            // 
            // m_checkEditor
            // 
            resources.ApplyResources(this.m_checkEditor, "m_checkEditor");
            this.m_checkEditor.Name = "m_checkEditor";
            // 
            // FileAttachmentsControl
            // 
            this.Controls.Add(this.m_gridPanel);
            this.Name = "FileAttachmentsControl";
            resources.ApplyResources(this, "$this");
            this.m_gridPanel.ResumeLayout(false);
            this.m_gridPanel.PerformLayout();
            this.m_tableLayoutPanel.ResumeLayout(false);
            this.m_tableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_itemRevisionSelectionDropDownControl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_itemRevisionSelectionDropDownControlView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_attachmentsGridCtrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_attachmentsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_comboEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_checkEditor)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Connectivity.Services.Document.Folder m_folder;

        private Connectivity.Services.Document.File m_file;

        private DevExpress.XtraEditors.SimpleButton m_btnAttach;
        private DevExpress.XtraEditors.SimpleButton m_btnDetach;
        private System.Windows.Forms.Panel m_gridPanel;
        private System.Windows.Forms.Label m_revisionsLabel;
        private DevExpress.XtraGrid.GridControl m_attachmentsGridCtrl;
        private DevExpress.XtraGrid.Views.Grid.GridView m_attachmentsGridView;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox m_comboEditor;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit m_checkEditor;
        private System.Collections.Generic.Dictionary<Connectivity.Services.Document.File, bool> m_attachmentsPinnedHashtable = new System.Collections.Generic.Dictionary<Connectivity.Services.Document.File, bool>();
        private System.Collections.Generic.Dictionary<Connectivity.Services.Document.File, bool> m_attachmentsPinnedHashtableReadOnly = new System.Collections.Generic.Dictionary<Connectivity.Services.Document.File, bool>();
        private System.Collections.Generic.Dictionary<Connectivity.Services.Document.File, bool> m_latestRevisionHash = new System.Collections.Generic.Dictionary<Connectivity.Services.Document.File, bool>();
        private System.Collections.Generic.Dictionary<Connectivity.Services.Document.File, bool> m_detachmentsTempHashtable = new System.Collections.Generic.Dictionary<Connectivity.Services.Document.File, bool>();
        private Explorer.Framework.ExplorerCommandContext m_context;
        private IFileAttachmentsContainer m_parent;
        private bool m_bAllowPinning;
        private bool m_bDataSourceChanging;
        private Explorer.Framework.GridDriver m_gridOptions;
        private ControlMode m_mode = ControlMode.EDIT_MODE;
        protected Explorer.Framework.ExplorerSelectionContainer m_selectionSet = new Explorer.Framework.ExplorerSelectionContainer();
        private System.Collections.Generic.Dictionary<string, Connectivity.Services.Document.FileVersion> m_mapVersionToObject = new System.Collections.Generic.Dictionary<string, Connectivity.Services.Document.FileVersion>();
        private ItemRevisionSelectionDropDownControl m_itemRevisionSelectionDropDownControl;
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
        private DevExpress.XtraGrid.Views.Grid.GridView m_itemRevisionSelectionDropDownControlView;
    }
}
