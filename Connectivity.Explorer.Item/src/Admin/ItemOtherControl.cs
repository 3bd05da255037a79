/*
 * Two checkboxes mirror server-side item settings: whether a category may be assigned, and
 * automatic unlinking. Load reads both values through ItemServices and attaches the CheckedChanged
 * handlers only afterwards, so filling in the current values does not write them back. Each later
 * toggle writes the new value to the server at once. If a write fails, the error is shown but the
 * checkbox keeps its new state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using Connectivity.Common;
using Connectivity.Services.Item;
using Connectivity.Application.VaultBase;

namespace Connectivity.Explorer.Item.Admin
{
    public class ItemOtherControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private Connectivity.Common.HeaderLabelControl m_headerLabelControl;
        private DevExpress.XtraEditors.CheckEdit m_allowAssignCategoryCheckBox;
        private DevExpress.XtraEditors.CheckEdit m_allowBreakLinksCheckbox;

        public ItemOtherControl()
        {
            InitializeComponent();

            // Load is attached here rather than in InitializeComponent.
            Load += new EventHandler(ItemOtherControl_Load);
        }

        private void m_allowAssignCategoryCheckbox_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Writes the new state as soon as the box is toggled; there is no separate save
                // step.
                ItemServices.Instance.SetAllowAssignCategory(ConnectionManager.Instance.Connection,
                m_allowAssignCategoryCheckBox.Checked);
            }
            catch (Exception ex)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
            }
        }

        private void m_allowBreakLinksCheckbox_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Same pattern for the automatic-unlink setting.
                ItemServices.Instance.SetItemAutounlinkEnabled(ConnectionManager.Instance.Connection,
                m_allowBreakLinksCheckbox.Checked);
            }
            catch (Exception ex)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
            }
        }

        private void ItemOtherControl_Load(object sender, EventArgs e)
        {
            // The designer has no connection, so it must not call the server.
            if (this.DesignMode)
            {
                return;
            }

            // Values are loaded while no handlers are attached; reversing the order would echo
            // them back to the server.
            m_allowAssignCategoryCheckBox.Checked = ItemServices.Instance.GetAllowAssignCategory(ConnectionManager.Instance.Connection);
            m_allowBreakLinksCheckbox.Checked = ItemServices.Instance.GetItemAutounlinkEnabled(ConnectionManager.Instance.Connection);

            m_allowAssignCategoryCheckBox.CheckedChanged += new System.EventHandler(this.m_allowAssignCategoryCheckbox_CheckedChanged);
            m_allowBreakLinksCheckbox.CheckedChanged += new EventHandler(m_allowBreakLinksCheckbox_CheckedChanged);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemOtherControl));
            this.m_headerLabelControl = new Connectivity.Common.HeaderLabelControl();
            this.m_allowAssignCategoryCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.m_allowBreakLinksCheckbox = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.m_allowAssignCategoryCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_allowBreakLinksCheckbox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_headerLabelControl
            // 
            resources.ApplyResources(this.m_headerLabelControl, "m_headerLabelControl");
            this.m_headerLabelControl.Name = "m_headerLabelControl";
            this.m_headerLabelControl.TabStop = false;
            // 
            // m_allowAssignCategoryCheckBox
            // 
            resources.ApplyResources(this.m_allowAssignCategoryCheckBox, "m_allowAssignCategoryCheckBox");
            this.m_allowAssignCategoryCheckBox.Name = "m_allowAssignCategoryCheckBox";
            this.m_allowAssignCategoryCheckBox.Properties.Appearance.Options.UseTextOptions = true;
            this.m_allowAssignCategoryCheckBox.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.m_allowAssignCategoryCheckBox.Properties.Caption = resources.GetString("m_allowAssignCategoryCheckBox.Properties.Caption");
            // 
            // m_allowBreakLinksCheckbox
            // 
            resources.ApplyResources(this.m_allowBreakLinksCheckbox, "m_allowBreakLinksCheckbox");
            this.m_allowBreakLinksCheckbox.Name = "m_allowBreakLinksCheckbox";
            this.m_allowBreakLinksCheckbox.Properties.Appearance.Options.UseTextOptions = true;
            this.m_allowBreakLinksCheckbox.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.m_allowBreakLinksCheckbox.Properties.Caption = resources.GetString("m_allowBreakLinksCheckbox.Properties.Caption");
            // 
            // ItemOtherControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_allowBreakLinksCheckbox);
            this.Controls.Add(this.m_allowAssignCategoryCheckBox);
            this.Controls.Add(this.m_headerLabelControl);
            this.Name = "ItemOtherControl";
            ((System.ComponentModel.ISupportInitialize)(this.m_allowAssignCategoryCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_allowBreakLinksCheckbox.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
