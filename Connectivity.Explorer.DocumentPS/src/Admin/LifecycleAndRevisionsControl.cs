/*
 * Shows a panel with an icon, a label and two buttons that open lifecycle and revision
 * administration. Each button handler shows a wait cursor and clears the DocumentPSRequestWrappers
 * behavior caches before opening its editor. Any exception is shown in the framework's error
 * dialog rather than leaving the click event. Initialize accepts every rights type.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Connectivity.Common;
using Connectivity.Common.Utils;
using Connectivity.Explorer.Admin;
using System.ComponentModel;
using Autodesk.DataManagement.Client.Framework.Forms;


using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Explorer.DocumentPS.Admin
{
    public class LifecycleAndRevisionsControl : UserControl, IAdminInitializer
    {
        private System.ComponentModel.IContainer components = null;
        private HeaderLabelControl m_headerLabelControl;
        private PictureBox m_pictureBox;
        private System.Windows.Forms.Label m_label;
        private SimpleButton m_lifecyclesButton;
        private SimpleButton m_revisionsButton;

        public LifecycleAndRevisionsControl()
        {
            InitializeComponent();

            // Set after InitializeComponent, so this image replaces anything the resources
            // assigned to the picture box.
            m_pictureBox.Image = DocumentPSImages.GetImage(DocumentPSImages.ImageIds32.Lifecycle);
        }
        /// <summary>
        /// Always succeeds, so this control never halts the host page's initialization sequence.
        /// </summary>
        public bool Initialize(AdminToolRightsTypeEnum rightsType)
        {
            return true;
        }

        private void m_lifecyclesButton_Click(object sender, EventArgs e)
        {
            using (new CurrentCursorChanger(Cursors.WaitCursor))
            {
                try
                {
                    // Cleared before the dialog is built, so the caches are already empty even if
                    // creating or showing the dialog throws.
                    DocumentPSRequestWrappers.ClearBehaviorCaches();

                    // The using block disposes the modal dialog once ShowDialog returns.
                    using (AdminLifecycleDefinitionDialog dlg = new AdminLifecycleDefinitionDialog())
                    {
                        dlg.ShowDialog();
                    }
                }
                catch (Exception ex)
                {
                    // Runs inside the cursor using block, so the wait cursor stays until the error
                    // dialog is dismissed.
                    Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);
                }
            }
        }

        private void m_revisionsButton_Click(object sender, EventArgs e)
        {
            using (new CurrentCursorChanger(Cursors.WaitCursor))
            {
                try
                {
                    DocumentPSRequestWrappers.ClearBehaviorCaches();

                    // Follows the same clear-then-open sequence as the lifecycle button, but
                    // launches the editor through a command object instead of a dialog.
                    ManageRevisionCommand cmd = new ManageRevisionCommand();
                    cmd.Execute();
                }
                catch (Exception ex)
                {
                    Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex, null);
                }
            }
        }

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources               = new System.ComponentModel.ComponentResourceManager(typeof(LifecycleAndRevisionsControl));
            this.m_headerLabelControl                                              = new Connectivity.Common.HeaderLabelControl();
            this.m_pictureBox                                                      = new System.Windows.Forms.PictureBox();
            this.m_label                                                           = new System.Windows.Forms.Label();
            this.m_lifecyclesButton                                                = new DevExpress.XtraEditors.SimpleButton();
            this.m_revisionsButton                                                 = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // m_headerLabelControl
            // 
            resources.ApplyResources                                               (this.m_headerLabelControl, "m_headerLabelControl");
            this.m_headerLabelControl.Name                                         = "m_headerLabelControl";
            this.m_headerLabelControl.TabStop                                      = false;
            // 
            // m_pictureBox
            // 
            resources.ApplyResources                                               (this.m_pictureBox, "m_pictureBox");
            this.m_pictureBox.Name                                                 = "m_pictureBox";
            this.m_pictureBox.TabStop                                              = false;
            // 
            // m_label
            // 
            resources.ApplyResources                                               (this.m_label, "m_label");
            this.m_label.Name                                                      = "m_label";
            // 
            // m_lifecyclesButton
            // 
            resources.ApplyResources                                               (this.m_lifecyclesButton, "m_lifecyclesButton");
            this.m_lifecyclesButton.Name                                           = "m_lifecyclesButton";
            this.m_lifecyclesButton.Click                                         += new System.EventHandler(this.m_lifecyclesButton_Click);
            // 
            // m_revisionsButton
            // 
            resources.ApplyResources                                               (this.m_revisionsButton, "m_revisionsButton");
            this.m_revisionsButton.Name                                            = "m_revisionsButton";
            this.m_revisionsButton.Click                                          += new System.EventHandler(this.m_revisionsButton_Click);
            // 
            // LifecycleAndRevisionsControl
            // 
            this.AutoScaleMode     	                                               = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add                                                      (this.m_revisionsButton);
            this.Controls.Add                                                      (this.m_lifecyclesButton);
            this.Controls.Add                                                      (this.m_label);
            this.Controls.Add                                                      (this.m_pictureBox);
            this.Controls.Add                                                      (this.m_headerLabelControl);
            this.Name                                                              = "LifecycleAndRevisionsControl";
            resources.ApplyResources                                               (this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
