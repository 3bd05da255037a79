/*
 * Lets an administrator edit the change order notification email's subject and body and choose
 * which change order, item and file property definitions it includes. Load copies the view model's
 * subject and body into the template control and builds a checked tree with three category roots
 * tagged "CO", "ITEM" and "FILE", each holding sorted property definition children. Check changes
 * go to the view model through AddRemovePropertyDefinition and refresh the read-only summary box.
 * Edits, resets and check changes enable Apply. Apply and Done both save through
 * SaveEmailTemplate; a failed save leaves Apply enabled, and on Done it also keeps the dialog
 * open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using Autodesk.DataManagement.Client.Framework.Internal.ExtensionMethods;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Foundation.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Connectivity.Explorer.Foundation.Admin.Utils;

namespace Connectivity.Explorer.ChangeOrderFW.Admin.Dialogs
{
    public class ChangeOrderEmailCustomizationDialog : XtraExplorerDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraEditors.SimpleButton m_helpBtn;
        private DevExpress.XtraEditors.SimpleButton m_cancelBtn;
        private DevExpress.XtraEditors.SimpleButton m_doneBtn;
        private Connectivity.Explorer.Foundation.Admin.EmailTemplateControl m_emailTemplateControl;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.SimpleButton m_applyButton;
        private DevExpress.XtraEditors.SimpleButton m_resetButton;
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
        private Connectivity.Explorer.Foundation.Controls.CheckedTreeComboBox m_propDefComboBox;
        private DevExpress.XtraEditors.MemoEdit m_selectedPropDefsTextBox;
        private DevExpress.XtraEditors.ComboBoxEdit m_filterComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label m_introductionLabel;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeOrderEmailCustomizationDialog));
            m_helpBtn = new DevExpress.XtraEditors.SimpleButton();
            m_cancelBtn = new DevExpress.XtraEditors.SimpleButton();
            m_doneBtn = new DevExpress.XtraEditors.SimpleButton();
            m_emailTemplateControl = new Connectivity.Explorer.Foundation.Admin.EmailTemplateControl();
            label3 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            m_applyButton = new DevExpress.XtraEditors.SimpleButton();
            m_resetButton = new DevExpress.XtraEditors.SimpleButton();
            m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            m_selectedPropDefsTextBox = new DevExpress.XtraEditors.MemoEdit();
            m_propDefComboBox = new Connectivity.Explorer.Foundation.Controls.CheckedTreeComboBox();
            m_filterComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            label1 = new System.Windows.Forms.Label();
            m_introductionLabel = new System.Windows.Forms.Label();
            m_tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(m_selectedPropDefsTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_propDefComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_filterComboBox.Properties)).BeginInit();
            SuspendLayout();
            // 
            // m_helpBtn
            // 
            resources.ApplyResources(m_helpBtn, "m_helpBtn");
            m_helpBtn.Name = "m_helpBtn";
            m_helpBtn.Click += new System.EventHandler(m_helpBtn_Click);
            // 
            // m_cancelBtn
            // 
            resources.ApplyResources(m_cancelBtn, "m_cancelBtn");
            m_cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            m_cancelBtn.Name = "m_cancelBtn";
            // 
            // m_doneBtn
            // 
            resources.ApplyResources(m_doneBtn, "m_doneBtn");
            m_doneBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            m_doneBtn.Name = "m_doneBtn";
            m_doneBtn.Click += new System.EventHandler(m_doneBtn_Click);
            // 
            // m_emailTemplateControl
            // 
            m_emailTemplateControl.Body = "";
            m_tableLayoutPanel.SetColumnSpan(m_emailTemplateControl, 6);
            resources.ApplyResources(m_emailTemplateControl, "m_emailTemplateControl");
            m_emailTemplateControl.Name = "m_emailTemplateControl";
            m_emailTemplateControl.Subject = "";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            m_tableLayoutPanel.SetColumnSpan(label3, 6);
            label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // m_applyButton
            // 
            resources.ApplyResources(m_applyButton, "m_applyButton");
            m_applyButton.Name = "m_applyButton";
            m_applyButton.Click += new System.EventHandler(m_applyButton_Click);
            // 
            // m_resetButton
            // 
            resources.ApplyResources(m_resetButton, "m_resetButton");
            m_resetButton.Name = "m_resetButton";
            m_helpProviderDialog.SetShowHelp(m_resetButton, ((bool)(resources.GetObject("m_resetButton.ShowHelp"))));
            m_resetButton.Click += new System.EventHandler(m_resetButton_Click);
            // 
            // m_tableLayoutPanel
            // 
            resources.ApplyResources(m_tableLayoutPanel, "m_tableLayoutPanel");
            m_tableLayoutPanel.Controls.Add(m_selectedPropDefsTextBox, 0, 5);
            m_tableLayoutPanel.Controls.Add(m_emailTemplateControl, 0, 1);
            m_tableLayoutPanel.Controls.Add(label2, 0, 2);
            m_tableLayoutPanel.Controls.Add(m_applyButton, 2, 6);
            m_tableLayoutPanel.Controls.Add(m_resetButton, 0, 6);
            m_tableLayoutPanel.Controls.Add(m_doneBtn, 3, 6);
            m_tableLayoutPanel.Controls.Add(m_cancelBtn, 4, 6);
            m_tableLayoutPanel.Controls.Add(m_helpBtn, 5, 6);
            m_tableLayoutPanel.Controls.Add(label3, 0, 4);
            m_tableLayoutPanel.Controls.Add(m_propDefComboBox, 1, 3);
            m_tableLayoutPanel.Controls.Add(m_filterComboBox, 0, 3);
            m_tableLayoutPanel.Controls.Add(label1, 1, 2);
            m_tableLayoutPanel.Controls.Add(m_introductionLabel, 0, 0);
            m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            m_helpProviderDialog.SetShowHelp(m_tableLayoutPanel, ((bool)(resources.GetObject("m_tableLayoutPanel.ShowHelp"))));
            // 
            // m_selectedPropDefsTextBox
            // 
            m_selectedPropDefsTextBox.Properties.AcceptsReturn = true;
            m_tableLayoutPanel.SetColumnSpan(m_selectedPropDefsTextBox, 6);
            resources.ApplyResources(m_selectedPropDefsTextBox, "m_selectedPropDefsTextBox");
            m_selectedPropDefsTextBox.Name = "m_selectedPropDefsTextBox";
            m_selectedPropDefsTextBox.Properties.ReadOnly = true;
            // 
            // m_propDefComboBox
            // 
            m_propDefComboBox.ChildRequiresParent = true;
            m_tableLayoutPanel.SetColumnSpan(m_propDefComboBox, 5);
            resources.ApplyResources(m_propDefComboBox, "m_propDefComboBox");
            m_propDefComboBox.FilterDuplicates = false;
            m_propDefComboBox.Name = "m_propDefComboBox";
            m_propDefComboBox.ParentClickAction = Connectivity.Explorer.Foundation.Controls.CheckedTreeComboBox.EParentClickAction.OnlyCheckChildItems;
            this.m_propDefComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_propDefComboBox.Properties.Buttons"))))});
            this.m_propDefComboBox.Properties.ShowPopupCloseButton = false;
            m_helpProviderDialog.SetShowHelp(m_propDefComboBox, ((bool)(resources.GetObject("m_propDefComboBox.ShowHelp"))));
            m_propDefComboBox.SummaryTextStyle = Connectivity.Explorer.Foundation.Controls.CheckedTreeComboBox.ESummaryText.Count;
            m_propDefComboBox.CheckStateChanged += new System.EventHandler<DevExpress.XtraTreeList.NodeEventArgs>(m_coPropComboBox_CheckStateChanged);
            // 
            // m_filterComboBox
            // 
            resources.ApplyResources(m_filterComboBox, "m_filterComboBox");
            m_filterComboBox.Name = "m_filterComboBox";
            this.m_filterComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_filterComboBox.Properties.Buttons"))))});
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            m_tableLayoutPanel.SetColumnSpan(label1, 5);
            label1.Name = "label1";
            // 
            // m_introductionLabel
            // 
            resources.ApplyResources(m_introductionLabel, "m_introductionLabel");
            m_tableLayoutPanel.SetColumnSpan(m_introductionLabel, 6);
            m_introductionLabel.Name = "m_introductionLabel";
            // 
            // ChangeOrderEmailCustomizationDialog
            // 
            AcceptButton = m_doneBtn;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = m_cancelBtn;
            Controls.Add(m_tableLayoutPanel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            MaximizeBox = true;
            Name = "ChangeOrderEmailCustomizationDialog";
            PersistLocation = true;
            m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            Load += new System.EventHandler(ChangeOrderEmailCustomizationDialog_Load);
            m_tableLayoutPanel.ResumeLayout(false);
            m_tableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(m_selectedPropDefsTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_propDefComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_filterComboBox.Properties)).EndInit();
            ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Holds the subject, body, selected property definition ids and the per-category
        /// definitions; created in the constructor and read into the controls in Load.
        /// </summary>
        private ChangeOrderEmailCustomizationDialogViewModel m_viewModel;

        /// <summary>
        /// Category root for change order properties, tagged "CO"; set in Load and shown or hidden
        /// by treeView_FilterNode.
        /// </summary>
        private TreeListNode m_coPropsNode;

        /// <summary>
        /// Category root for item properties, tagged "ITEM"; set in Load and used by the filter
        /// handler.
        /// </summary>
        private TreeListNode m_itemPropsNode;

        /// <summary>
        /// Category root for file properties, tagged "FILE"; set in Load and used by the filter
        /// handler.
        /// </summary>
        private TreeListNode m_filePropsNode;

        /// <summary>
        /// Property Definition Sorter
        /// </summary>
        internal class PropertyDefinitionSorter : IComparer<PropertyDefinition>
        {
            /// <summary>
            /// Orders by DisplayName with string.CompareTo, so InitPropertyDefinitionNodes lists
            /// the children of each category alphabetically.
            /// </summary>
            public int Compare(PropertyDefinition x, PropertyDefinition y)
            {
                return x.DisplayName.CompareTo(y.DisplayName);
            }
        }

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public ChangeOrderEmailCustomizationDialog()
        {
            InitializeComponent();
            WinFormsTheme.Instance.ApplyThemeToForm(this);

            // With filtering enabled, FilterNodes raises FilterNode for each node, and
            // treeView_FilterNode decides visibility itself.
            m_propDefComboBox.TreeView.OptionsBehavior.EnableFiltering = true;
            m_propDefComboBox.TreeView.FilterNode += treeView_FilterNode;

            // The same keyword feeds ShowHelp on the Help button and the help provider for F1.
            HelpKeyword = "ID_CO_SET_EMAIL_TEMPLATE";
            m_helpProviderDialog.SetHelpKeyword(this, HelpKeyword);

            m_viewModel = new ChangeOrderEmailCustomizationDialogViewModel();
        }

        #endregion Constructor

        private void ChangeOrderEmailCustomizationDialog_Load(object sender, EventArgs e)
        {
            m_emailTemplateControl.Subject = m_viewModel.Subject;
            m_emailTemplateControl.Body = m_viewModel.Body;

            // Subscribing only after the initial fill means loading the view model text is not
            // treated as a user edit.
            m_emailTemplateControl.OnEmailDataChanged += m_emailTemplateControl_OnEmailDataChanged;

            string categoryFormat = "-{0}-";

            // A category root starts checked when its id list has at least one entry; a null list
            // counts as empty through "?? false". The string tag ("CO", "ITEM", "FILE") is how the
            // check handler recognises a category root and which category it passes to the view
            // model.
            m_coPropsNode = m_propDefComboBox.AppendNode(string.Format(categoryFormat, Resource.ChangeOrderProperties),
                m_viewModel.CoPropDefIds?.Any() ?? false, "CO");
            InitPropertyDefinitionNodes(m_coPropsNode, m_viewModel.CoPropDefs, m_viewModel.CoPropDefIds);

            m_itemPropsNode = m_propDefComboBox.AppendNode(string.Format(categoryFormat, Resource.ItemProperties),
                m_viewModel.ItemPropDefIds?.Any() ?? false, "ITEM");
            InitPropertyDefinitionNodes(m_itemPropsNode, m_viewModel.ItemPropDefs, m_viewModel.ItemPropDefIds);

            m_filePropsNode = m_propDefComboBox.AppendNode(string.Format(categoryFormat, Resource.FileProperties),
                m_viewModel.FilePropDefIds?.Any() ?? false, "FILE");
            InitPropertyDefinitionNodes(m_filePropsNode, m_viewModel.FilePropDefs, m_viewModel.FilePropDefIds);

            m_propDefComboBox.ExpandAll();

            // Index 0 is Any, which is selected by default so all three categories start visible.
            // Any later change of selection filters the tree again through treeView_FilterNode.
            m_filterComboBox.Properties.Items.Add(Resource.Any);
            m_filterComboBox.Properties.Items.Add(Resource.ChangeOrder);
            m_filterComboBox.Properties.Items.Add(Resource.Item);
            m_filterComboBox.Properties.Items.Add(Resource.File);
            m_filterComboBox.SelectedIndex = 0;
            m_filterComboBox.SelectedIndexChanged += delegate
            {
                m_propDefComboBox.TreeView.FilterNodes(m_propDefComboBox.TreeView.Nodes);
            };

            m_selectedPropDefsTextBox.Text = m_viewModel.GetSelectedPropertyDefinitionNames();
            // Disabled last, so nothing done during Load leaves Apply enabled.
            m_applyButton.Enabled = false;
        }

        /// <summary>
        /// Runs once per node being filtered. It hides that node, then re-shows the root and
        /// children of the selected category. Example: with Item selected, a change order child is
        /// hidden and stays hidden, while an item child is hidden and then shown again by the ITEM
        /// block. With Any selected, control falls through all three blocks. Errors are reported,
        /// and the finally block still expands the tree and marks the event handled.
        /// </summary>
        private void treeView_FilterNode(object sender, FilterNodeEventArgs e)
        {
            try
            {
                e.Node.Visible = false;
                bool filterAny = (m_filterComboBox.SelectedItem as string == Resource.Any);
                if (filterAny || m_filterComboBox.SelectedItem as string == Resource.ChangeOrder)
                {
                    m_coPropsNode.Visible = true;
                    m_coPropsNode.Nodes.ForEach(n => n.Visible = true);
                    if (!filterAny)
                        return;
                }

                if (filterAny || m_filterComboBox.SelectedItem as string == Resource.Item)
                {
                    m_itemPropsNode.Visible = true;
                    m_itemPropsNode.Nodes.ForEach(n => n.Visible = true);
                    if (!filterAny)
                        return;
                }

                if (filterAny || m_filterComboBox.SelectedItem as string == Resource.File)
                {
                    m_filePropsNode.Visible = true;
                    m_filePropsNode.Nodes.ForEach(n => n.Visible = true);
                }
            }
            catch (Exception ex)
            {
                Library.ShowError(ex);
            }
            finally
            {
                m_propDefComboBox.ExpandAll();
                e.Handled = true;
            }
        }

        void m_emailTemplateControl_OnEmailDataChanged(object sender, EventArgs e)
        {
            m_applyButton.Enabled = true;
        }

        // Help button
        private void m_helpBtn_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// OK Button.
        /// </summary>
        private void m_doneBtn_Click(object sender, EventArgs e)
        {
            // Done carries DialogResult.OK. An enabled Apply means there are unsaved changes, so
            // they are saved first; if saving fails, DialogResult.None keeps the dialog open. With
            // Apply disabled the dialog closes without saving.
            if (m_applyButton.Enabled)
                if (!SaveEmailTemplate()) // if saving fails or cancelled
                {
                    DialogResult = DialogResult.None;
                    m_applyButton.Enabled = true;
                }
        }

        private void m_resetButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the controls receive the default texts; the view model gets them when the
                // template is saved, which is why Apply is enabled.
                string subject = string.Empty;
                string body = string.Empty;
                m_viewModel.GetDefaultEmailSubjectAndBodyTemplates(out subject, out body);
                m_emailTemplateControl.Subject = subject;
                m_emailTemplateControl.Body = body;

                m_applyButton.Enabled = true;
            }
            catch (Exception exp)
            {
                Library.ShowError(exp);
            }
        }

        private void m_applyButton_Click(object sender, EventArgs e)
        {
            // Apply stays enabled only when saving fails, so the user can retry.
            m_applyButton.Enabled = !SaveEmailTemplate();
        }

        private void m_coPropComboBox_CheckStateChanged(object sender, NodeEventArgs e)
        {
            try
            {
                // Read before the view model is updated, so the check below can spot the change
                // from no change order properties to at least one.
                bool hadSelectedCoProperty = m_viewModel.CoPropDefIds?.Any() ?? false;

                string selectedNodeType = null;
                // A string tag marks a category root, whose children take their checked state from
                // the parent click, so each child's current state is pushed to the view model. A
                // property definition tag marks a single child; its category comes from the
                // parent's tag.
                if (e.Node.Tag is string)
                {
                    selectedNodeType = e.Node.Tag as string;
                    foreach (TreeListNode childNode in e.Node.Nodes)
                    {
                        m_viewModel.AddRemovePropertyDefinition(childNode.Tag, selectedNodeType, childNode.Checked);
                    }
                }
                else if (e.Node.Tag is PropertyDefinition)
                {
                    selectedNodeType = e.Node.ParentNode.Tag as string;
                    m_viewModel.AddRemovePropertyDefinition(e.Node.Tag, selectedNodeType, e.Node.Checked);
                }

                // when the email template is empty(default), it doesn't contain {ShortEntityProperties} or {DetailedEntityProperties}
                if (selectedNodeType == "CO" && !hadSelectedCoProperty && m_viewModel.CoPropDefIds.Any())
                {
                    if (!m_emailTemplateControl.Subject.Contains("{ShortEntityProperties}"))
                        m_emailTemplateControl.Subject = m_emailTemplateControl.Subject + " - {ShortEntityProperties}";
                    if (!m_emailTemplateControl.Body.Contains("{DetailedEntityProperties}"))
                        m_emailTemplateControl.Body = m_emailTemplateControl.Body + "\r\n{DetailedEntityProperties}";
                }

                m_selectedPropDefsTextBox.Text = m_viewModel.GetSelectedPropertyDefinitionNames();
                m_applyButton.Enabled = true;
            }
            catch (Exception exp)
            {
                // On failure the summary text and the Apply state are left unchanged.
                Library.ShowError(exp);
            }
        }

        /// <summary>
        /// Copies the control text into the view model first, so the save uses the current edits.
        /// Returns true on success. On failure it shows the error and returns false, and the view
        /// model keeps the copied text.
        /// </summary>
        private bool SaveEmailTemplate()
        {
            try
            {
                m_viewModel.Subject = m_emailTemplateControl.Subject;
                m_viewModel.Body = m_emailTemplateControl.Body;

                m_viewModel.SaveEmailTemplate();
                return true;
            }
            catch (Exception exp)
            {
                Library.ShowError(exp);
                return false;
            }
        }

        private void InitPropertyDefinitionNodes(TreeListNode treeNode, PropertyDefinitionDictionary propDefDic, List<long> selectedPropDefIds)
        {
            // Each child is tagged with its PropertyDefinition, which the check handler relies on.
            // A child starts checked only when its Id is in the selected list; a null list leaves
            // all children unchecked.
            propDefDic.Values.OrderBy(x => x, new PropertyDefinitionSorter()).ForEach(x =>
                m_propDefComboBox.AppendNode(x.DisplayName, treeNode, selectedPropDefIds?.Contains(x.Id) ?? false, x));
        }
    }
}
