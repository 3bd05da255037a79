/*
 * Admin panel whose button opens the EnablementSettings dialog. Any exception from creating or
 * showing the dialog is reported with ShowError instead of propagating to the caller.
 */
using System;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.Item.Services;
using System.ComponentModel;
using System.Drawing;
using Connectivity.Explorer.Framework;
using Connectivity.Common;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Item.Utils;

namespace Connectivity.Explorer.Item.Admin
{
    public class ItemEnablementControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private Connectivity.Common.HeaderLabelControl m_headerLabelControl;
        private System.Windows.Forms.PictureBox m_pictureBox;
        private DevExpress.XtraEditors.SimpleButton m_enableButton;
        private System.Windows.Forms.Label label3;

        public ItemEnablementControl()
        {
            InitializeComponent();
            // The picture comes from the item image set rather than from resources.
            m_pictureBox.Image = ItemImages.GetImage(ItemImages.ImageIds32.ChangeOrderVis);
        }

        private void m_enableButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The dialog is disposed as soon as it closes, and its result is not read here.
                using (EnablementSettings dlg = new EnablementSettings())
                {
                    dlg.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the user; the panel stays usable.
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
            }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemEnablementControl));
            this.m_headerLabelControl = new Connectivity.Common.HeaderLabelControl();
            this.m_pictureBox = new System.Windows.Forms.PictureBox();
            this.m_enableButton = new DevExpress.XtraEditors.SimpleButton();
            this.label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // m_headerLabelControl
            // 
            resources.ApplyResources(this.m_headerLabelControl, "m_headerLabelControl");
            this.m_headerLabelControl.Name = "m_headerLabelControl";
            this.m_headerLabelControl.TabStop = false;
            // 
            // m_pictureBox
            // 
            resources.ApplyResources(this.m_pictureBox, "m_pictureBox");
            this.m_pictureBox.Name = "m_pictureBox";
            this.m_pictureBox.TabStop = false;
            // 
            // m_enableButton
            // 
            resources.ApplyResources(this.m_enableButton, "m_enableButton");
            this.m_enableButton.Name = "m_enableButton";
            this.m_enableButton.Click += new System.EventHandler(this.m_enableButton_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // ItemEnablementControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_headerLabelControl);
            this.Controls.Add(this.m_pictureBox);
            this.Controls.Add(this.m_enableButton);
            this.Controls.Add(this.label3);
            this.Name = "ItemEnablementControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
