/*
 * Lets an administrator choose which active change order workflow is the server default, from a
 * combo box that lists only workflows with one of two specific names under localized labels.
 * Initialize fetches the active workflows and fills the combo box while a flag mutes the selection
 * handler, so loading never writes to the server. After that, each selection is mapped from its
 * combo position to a workflow id and sent to SetDefaultWorkflow. A server error puts back the
 * workflow that was default at load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Controls;
using Connectivity.Explorer.Admin;
using Connectivity.Services.ChangeOrder;
using Autodesk.Connectivity.WebServices;
using Connectivity.Application.VaultBase;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Connectivity.Explorer.ChangeOrderFW.Admin.Controls
{
    public class ChangeOrderWorkflowDefinitionControl : System.Windows.Forms.UserControl, IAdminInitializer
    {
        /// <summary>
        /// Keys are assigned 0, 1, 2… as entries are added, and the handler looks up SelectedIndex
        /// here, so key n must be the entry shown at position n.
        /// </summary>
        private readonly Dictionary<int, WorkflowComboBoxItemWrapper> selectionIndexToWorkflowWrapperMap;
        /// <summary>
        /// While true, SelectedIndexChanged returns at once; it is raised around selection changes
        /// made by code so they are not saved.
        /// </summary>
        private bool m_bIgnoreWorkflowChanged;
        private List<Workflow> m_allActiveWorkflows;
        /// <summary>
        /// Id of the workflow marked default when the list was loaded; the selection reverts to it
        /// when saving a new default fails.
        /// </summary>
        private long m_originalWorkflowId;
        private IContainer components;
        private ComboBoxEdit m_workflowComboBox;
        private System.Windows.Forms.Label m_workflowLabel;

        public ChangeOrderWorkflowDefinitionControl()
        {
            InitializeComponent();
            this.selectionIndexToWorkflowWrapperMap = new Dictionary<int, WorkflowComboBoxItemWrapper>();
        }

        public bool Initialize(AdminToolRightsTypeEnum rightsType)
        {
            try
            {
                // Raised before filling the combo box, because selecting the default entry fires
                // SelectedIndexChanged and would otherwise write back the value already stored.
                this.m_bIgnoreWorkflowChanged = true;
                this.m_allActiveWorkflows = COServices.Instance.GetAllActiveWorkflows(ConnectionManager.Instance.Connection);
                this.PopulateWorkflowGroup();
                this.m_bIgnoreWorkflowChanged = false;
            }
            catch (Exception e)
            {
                // On a failed load the combo box is disabled, and false tells the caller that
                // initialization failed.
                this.m_workflowComboBox.Enabled = false;
                this.m_bIgnoreWorkflowChanged = false;
                Library.ShowError(e, null);
                return false;
            }
            return true;
        }

        private void m_workflowComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.m_bIgnoreWorkflowChanged)
            {
                return;
            }
            try
            {
                long selectedWorkflowId = this.selectionIndexToWorkflowWrapperMap[this.m_workflowComboBox.SelectedIndex].Id;

                // The id is sent only if it belongs to a workflow in the list fetched at
                // initialization.
                foreach (Workflow workflow in m_allActiveWorkflows)
                {
                    if (workflow.Id == selectedWorkflowId)
                    {
                        COServices.Instance.SetDefaultWorkflow(ConnectionManager.Instance.Connection, selectedWorkflowId);
                    }
                }
            }
            catch (VaultServiceErrorException se)
            {
                Library.ShowError(se, null);
                // Raised around the revert so that restoring the old selection does not trigger a
                // second save.
                m_bIgnoreWorkflowChanged = true;
                SetWorkflowComboBoxSelectedElement(m_originalWorkflowId);
                m_bIgnoreWorkflowChanged = false;
            }
        }

        private void PopulateWorkflowGroup()
        {
            int selectionIndex = 0;
            long defaultWorkflowId = 0;
            foreach (Workflow workflow in m_allActiveWorkflows)
            {
                // Any active workflow with neither of these two names gets no entry.
                if (workflow.Name == "PS7 Change Order")
                {
                    this.selectionIndexToWorkflowWrapperMap.Add(selectionIndex++, new WorkflowComboBoxItemWrapper(workflow.Id, Resource.IDS_STANDARD_WORKFLOW));
                }
                else if (workflow.Name == "PS7 Change Order Checker")
                {
                    this.selectionIndexToWorkflowWrapperMap.Add(selectionIndex++, new WorkflowComboBoxItemWrapper(workflow.Id, Resource.IDS_CHECK_WORKFLOW));
                }
                // Checked for every workflow, listed or not. If the default has no entry, or no
                // workflow is default so the id stays 0, no wrapper matches and SelectedItem is
                // set to null.
                if (workflow.IsDefault)
                {
                    defaultWorkflowId = workflow.Id;
                    this.m_originalWorkflowId = workflow.Id;
                }
            }
            this.m_workflowComboBox.Properties.Items.AddRange(this.selectionIndexToWorkflowWrapperMap.Values);
            this.SetWorkflowComboBoxSelectedElement(defaultWorkflowId);
        }

        private void SetWorkflowComboBoxSelectedElement(long workflowId)
        {
            this.m_workflowComboBox.SelectedItem = this.selectionIndexToWorkflowWrapperMap.Values.FirstOrDefault(w => w.Id == workflowId);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ChangeOrderWorkflowDefinitionControl));
            this.m_workflowComboBox = new ComboBoxEdit();
            this.m_workflowLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_workflowComboBox
            // 
            resources.ApplyResources(this.m_workflowComboBox, "m_workflowComboBox");
            this.m_workflowComboBox.Name = "m_workflowComboBox";
            this.m_workflowComboBox.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            this.m_workflowComboBox.SelectedIndexChanged += new EventHandler(this.m_workflowComboBox_SelectedIndexChanged);
            // 
            // m_workflowLabel
            // 
            resources.ApplyResources(this.m_workflowLabel, "m_workflowLabel");
            this.m_workflowLabel.Name = "m_workflowLabel";
            // 
            // ChangeOrderWorkflowDefinitionControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_workflowComboBox);
            this.Controls.Add(this.m_workflowLabel);
            this.Name = "ChangeOrderWorkflowDefinitionControl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Pairs a workflow id with a localized label; ToString returns the label, which the combo
        /// box displays.
        /// </summary>
        private class WorkflowComboBoxItemWrapper
        {
            public WorkflowComboBoxItemWrapper(long id, string name)
            {
                this.Name = name;
                this.Id = id;
            }

            public string Name { get; }
            public long Id { get; }

            public override string ToString()
            {
                return this.Name;
            }
        }
    }
}
