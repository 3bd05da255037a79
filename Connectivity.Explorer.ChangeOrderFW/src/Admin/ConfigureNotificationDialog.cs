/*
 * Edits which roles are notified, one lifecycle transition at a time. A controller supplies the
 * transition names and role rows and receives the edited rows back. On Load the combo box is
 * filled and the first transition's rows are shown in a grid bound to a two-column DataTable.
 * Changing the transition first sends the shown rows for the transition still held in
 * m_currentTransition, then reloads the grid for the new one. The OK button sends the rows of the
 * transition on screen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Autodesk.Connectivity.WebServices;

using Connectivity.Explorer.Framework;

using Connectivity.Application.VaultBase;

using Connectivity.Services.ChangeOrder;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;

namespace Connectivity.Explorer.ChangeOrderFW.Admin
{
    public class ConfigureNotificationDialog : ExplorerDialog
    {
        private IConfigureNotificationController m_controller;
        /// <summary>
        /// Replaced with a new table on every Populate. The grid is bound to it, so edits to the
        /// notify column land in its rows.
        /// </summary>
        private DataTable m_rolesAndNotifyDataTable = new DataTable();
        /// <summary>
        /// Guards Populate against running again while it is already filling the table.
        /// </summary>
        bool m_bPopulating;
        //Set it to true to ignore transition selection changes while the dialog is loading
        bool m_bLoading;
        /// <summary>
        /// Transition whose rows are in the table. It is updated only after those rows are sent,
        /// because by the time SelectedIndexChanged fires the combo box already shows the new
        /// transition.
        /// </summary>
        string m_currentTransition;

        private IContainer components;
        private System.Windows.Forms.Button m_okButton;
        private System.Windows.Forms.Button m_cancelButton;
        private System.Windows.Forms.Button m_helpButton;
        private System.Windows.Forms.Label m_transitionLabel;
        private DevExpress.XtraGrid.GridControl m_notificationGridControl;
        private GridView m_notificationGridView;
        private ComboBoxEdit m_transitionComboBox;
        private RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private RepositoryItemTextEdit repositoryItemTextEdit1;
        private RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private RepositoryItemCheckEdit repositoryItemCheckEdit3;

        public ConfigureNotificationDialog(IConfigureNotificationController controller)
        {
            InitializeComponent();
            m_controller = controller;
        }

        private void ConfigureNotificationDialog_Load(object sender, EventArgs e)
        {
            // Raised so that setting SelectedIndex below does not run the save in
            // SelectedIndexChanged while the table is empty and no current transition is set.
            m_bLoading = true;
            string[] transitions = m_controller.getTransitions() ;
            m_transitionComboBox.Properties.Items.AddRange(transitions);
            m_transitionComboBox.SelectedIndex = 0;
            m_currentTransition = m_transitionComboBox.SelectedItem.ToString();
            Populate();
            m_bLoading = false;
        }

        private void m_okButton_Click(object sender, EventArgs e)
        {
            // The button's DialogResult is OK, so the dialog closes after this sends the rows.
            // Cancel calls no controller method, though the rows of transitions left earlier were
            // already passed on.
            UpdateNotification();
        }

        //If transition is changed, call UpdateNotification() and then populate based on the new transition
        private void m_transitionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(m_bLoading)
                return;
            UpdateNotification();
            m_currentTransition = m_transitionComboBox.SelectedItem.ToString();
            Populate();
        }

        /// <summary>
        /// Sends the controller one object[] per table row, holding the role name and notify flag
        /// in column order, under m_currentTransition.
        /// </summary>
        private void UpdateNotification()
        {
            //This will contain the row entries and whether its a checked item
            object[] ItemArrays = new object[m_rolesAndNotifyDataTable.Rows.Count];
            for (int i = 0; i < m_rolesAndNotifyDataTable.Rows.Count; ++i)
            {
                DataRow row = m_rolesAndNotifyDataTable.Rows[i];
                object[] items = row.ItemArray;
                ItemArrays[i] = items;
            }
            m_controller.updateNotifyStatusForTransistion(m_currentTransition, ItemArrays);
        }

        private void Populate()
        {
            if (!m_bPopulating)
            {
                m_bPopulating = true;
                // Reads the rows for the combo box selection rather than m_currentTransition; both
                // callers set the two to the same transition before calling.
                object[] rolesAndNotifyStatus = m_controller.getRolesAndNotificationStatus(m_transitionComboBox.SelectedItem.ToString());
                m_rolesAndNotifyDataTable = new DataTable();

                RepositoryItemCheckEdit repCheckbox = new RepositoryItemCheckEdit();
                repCheckbox.ValueChecked = true;
                repCheckbox.ValueUnchecked = false;
                //Setup the datatable columns
                DataColumn roleColumn = new DataColumn();
                roleColumn.DataType = System.Type.GetType("System.String");
                roleColumn.ColumnName = Resource.IDS_ROLE_CAPTION;
                // Role names are read-only, so only the notify flag can be edited in the grid.
                roleColumn.ReadOnly = true;
                m_rolesAndNotifyDataTable.Columns.Add(roleColumn);

                DataColumn notifyColumn = new DataColumn();
                notifyColumn.DataType = System.Type.GetType("System.Boolean");
                notifyColumn.ColumnName = Resource.IDS_NOTIFY_CAPTION;
                m_rolesAndNotifyDataTable.Columns.Add(notifyColumn);

                //Load up the datatable with role+notification rows
                foreach (object[] row in rolesAndNotifyStatus)
                {
                    // Each controller row must hold its values in column order, role then notify.
                    // Passing true accepts the rows, so they start unchanged.
                    m_rolesAndNotifyDataTable.LoadDataRow(row, true);
                }

                m_notificationGridControl.BeginUpdate();
                m_notificationGridControl.RepositoryItems.Add(repCheckbox);//Add the checkbox to the grid as an item
                m_notificationGridControl.DataSource = m_rolesAndNotifyDataTable; //Update the datatable for the grid
                // Looks up the grid column by the caption used as the DataColumn name and edits it
                // with a checkbox that maps to true and false.
                m_notificationGridView.Columns[Resource.IDS_NOTIFY_CAPTION].ColumnEdit = repCheckbox;//Set the notify column to checkbox
     
                m_notificationGridControl.EndUpdate();
                m_bPopulating = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid's column moving, sorting, filtering, grouping and menus are turned off. The
        /// combo box's text editor is disabled, so only listed transitions can be picked.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConfigureNotificationDialog));
            m_okButton = new System.Windows.Forms.Button();
            m_cancelButton = new System.Windows.Forms.Button();
            m_helpButton = new System.Windows.Forms.Button();
            m_transitionLabel = new System.Windows.Forms.Label();
            m_notificationGridControl = new DevExpress.XtraGrid.GridControl();
            m_notificationGridView = new GridView();
            repositoryItemCheckEdit1 = new RepositoryItemCheckEdit();
            repositoryItemTextEdit1 = new RepositoryItemTextEdit();
            repositoryItemCheckEdit2 = new RepositoryItemCheckEdit();
            repositoryItemCheckEdit3 = new RepositoryItemCheckEdit();
            m_transitionComboBox = new ComboBoxEdit();
            ((ISupportInitialize)m_notificationGridControl).BeginInit();
            ((ISupportInitialize)m_notificationGridView).BeginInit();
            ((ISupportInitialize)repositoryItemCheckEdit1).BeginInit();
            ((ISupportInitialize)repositoryItemTextEdit1).BeginInit();
            ((ISupportInitialize)repositoryItemCheckEdit2).BeginInit();
            ((ISupportInitialize)repositoryItemCheckEdit3).BeginInit();
            ((ISupportInitialize)m_transitionComboBox.Properties).BeginInit();
            SuspendLayout();
            // 
            // m_okButton
            // 
            resources.ApplyResources(m_okButton, "m_okButton");
            m_okButton.DialogResult = DialogResult.OK;
            m_okButton.Name = "m_okButton";
            m_okButton.Click += new EventHandler(m_okButton_Click);
            // 
            // m_cancelButton
            // 
            resources.ApplyResources(m_cancelButton, "m_cancelButton");
            m_cancelButton.DialogResult = DialogResult.Cancel;
            m_cancelButton.Name = "m_cancelButton";
            // 
            // m_helpButton
            // 
            resources.ApplyResources(m_helpButton, "m_helpButton");
            m_helpButton.Name = "m_helpButton";
            // 
            // m_transitionLabel
            // 
            resources.ApplyResources(m_transitionLabel, "m_transitionLabel");
            m_transitionLabel.Name = "m_transitionLabel";
            // 
            // m_notificationGridControl
            // 
            resources.ApplyResources(m_notificationGridControl, "m_notificationGridControl");
            m_notificationGridControl.EmbeddedNavigator.Name = "";
            m_notificationGridControl.MainView = m_notificationGridView;
            m_notificationGridControl.Name = "m_notificationGridControl";
            m_notificationGridControl.RepositoryItems.AddRange(new RepositoryItem[] {
                repositoryItemCheckEdit1,
                repositoryItemTextEdit1,
                repositoryItemCheckEdit2,
                repositoryItemCheckEdit3});
            m_notificationGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                m_notificationGridView});
            // 
            // m_notificationGridView
            // 
            m_notificationGridView.GridControl = m_notificationGridControl;
            m_notificationGridView.Name = "m_notificationGridView";
            m_notificationGridView.OptionsCustomization.AllowColumnMoving = false;
            m_notificationGridView.OptionsCustomization.AllowFilter = false;
            m_notificationGridView.OptionsCustomization.AllowGroup = false;
            m_notificationGridView.OptionsCustomization.AllowSort = false;
            m_notificationGridView.OptionsMenu.EnableColumnMenu = false;
            m_notificationGridView.OptionsMenu.EnableFooterMenu = false;
            m_notificationGridView.OptionsMenu.EnableGroupPanelMenu = false;
            m_notificationGridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            m_notificationGridView.OptionsView.ShowGroupPanel = false;
            // 
            // repositoryItemCheckEdit1
            // 
            resources.ApplyResources(repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // repositoryItemTextEdit1
            // 
            resources.ApplyResources(repositoryItemTextEdit1, "repositoryItemTextEdit1");
            repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // repositoryItemCheckEdit2
            // 
            resources.ApplyResources(repositoryItemCheckEdit2, "repositoryItemCheckEdit2");
            repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            repositoryItemCheckEdit2.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Inactive;
            repositoryItemCheckEdit2.Tag = true;
            // 
            // repositoryItemCheckEdit3
            // 
            resources.ApplyResources(repositoryItemCheckEdit3, "repositoryItemCheckEdit3");
            repositoryItemCheckEdit3.Name = "repositoryItemCheckEdit3";
            repositoryItemCheckEdit3.ValueChecked = "1";
            repositoryItemCheckEdit3.ValueUnchecked = "0";
            // 
            // m_transitionComboBox
            // 
            resources.ApplyResources(m_transitionComboBox, "m_transitionComboBox");
            m_transitionComboBox.Name = "m_transitionComboBox";
            m_transitionComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            m_transitionComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            m_transitionComboBox.SelectedIndexChanged += new EventHandler(m_transitionComboBox_SelectedIndexChanged);
            // 
            // ConfigureNotificationDialog
            // 
            AcceptButton = m_okButton;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = m_cancelButton;
            Controls.Add(m_transitionComboBox);
            Controls.Add(m_notificationGridControl);
            Controls.Add(m_transitionLabel);
            Controls.Add(m_helpButton);
            Controls.Add(m_cancelButton);
            Controls.Add(m_okButton);
            FormBorderStyle = FormBorderStyle.Sizable;
            HelpKeyword = "ID_configurenotificationref.htm";
            m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            m_helpProviderDialog.SetHelpNavigator(this, (HelpNavigator)resources.GetObject("$this.HelpNavigator"));
            Name = "ConfigureNotificationDialog";
            PersistLocation = true;
            m_helpProviderDialog.SetShowHelp(this, (bool)resources.GetObject("$this.ShowHelp"));
            SizeGripStyle = SizeGripStyle.Show;
            Load += new EventHandler(ConfigureNotificationDialog_Load);
            ((ISupportInitialize)m_notificationGridControl).EndInit();
            ((ISupportInitialize)m_notificationGridView).EndInit();
            ((ISupportInitialize)repositoryItemCheckEdit1).EndInit();
            ((ISupportInitialize)repositoryItemTextEdit1).EndInit();
            ((ISupportInitialize)repositoryItemCheckEdit2).EndInit();
            ((ISupportInitialize)repositoryItemCheckEdit3).EndInit();
            ((ISupportInitialize)m_transitionComboBox.Properties).EndInit();
            ResumeLayout(false);
        }
    }
}
