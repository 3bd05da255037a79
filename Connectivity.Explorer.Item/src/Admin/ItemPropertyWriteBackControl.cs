/*
 * Hosts an admin panel checkbox that shows and changes the vault setting for writing item
 * properties back to files. Initialize reads the current setting through the document service, and
 * the Load handler then turns change handling on outside the designer. After that, each toggle
 * sends the new value to the server, and a failed write flips the box back. m_ignoreCheckChanged
 * is the shared flag that keeps programmatic changes from being sent back to the server.
 */
using System;
using System.Windows.Forms;

using Autodesk.DataManagement.Client.Framework.Forms;

using Connectivity.Explorer.Admin;
using Connectivity.Explorer.Item.Utils;
using Connectivity.Proxies.Document;
using Connectivity.Application.VaultBase;

namespace Connectivity.Explorer.Item.Admin
{
public class ItemPropertyWriteBackControl : UserControl, IAdminInitializer
{
    public ItemPropertyWriteBackControl()
        {
            InitializeComponent();
            this.pictureBox1.Image = ItemImages.GetImage(ItemImages.ImageIds32.ItemPropertyWriteBack);
        }

        #region IAdminInitializer Members

        public bool Initialize(AdminToolRightsTypeEnum rightsType)
        {
            try
            {
                // Muting the handler here keeps the value just read from being written straight
                // back to the server.
                m_ignoreCheckChanged = true;
                m_checkBoxWriteItemProperties.Checked = DocumentServiceMethods.Instance.GetEnableItemPropertyWritebackToFiles(ConnectionManager.Instance.Connection);
            }
            catch (Autodesk.Connectivity.WebServices.VaultServiceErrorException ex)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
                // Only service error 303 makes initialization fail. Other service errors are
                // shown, but the method still returns true and the panel opens.
                if (ex.ErrorCode == 303)
                    return false;
            }
            catch (Exception ex)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
                return false;
            }

            return true;
        }

        #endregion

        #region Component Designer generated code
    
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    
    
    private void InitializeComponent()
    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemPropertyWriteBackControl));
            m_checkBoxWriteItemProperties = new DevExpress.XtraEditors.CheckEdit();
            pictureBox1 = new PictureBox();
            headerLabelControl1 = new Connectivity.Common.HeaderLabelControl();
            ((System.ComponentModel.ISupportInitialize)m_checkBoxWriteItemProperties.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // m_checkBoxWriteItemProperties
            // 
            resources.ApplyResources(m_checkBoxWriteItemProperties, "m_checkBoxWriteItemProperties");
            m_checkBoxWriteItemProperties.Name = "m_checkBoxWriteItemProperties";
            m_checkBoxWriteItemProperties.Properties.Appearance.Options.UseTextOptions = true;
            m_checkBoxWriteItemProperties.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            m_checkBoxWriteItemProperties.Properties.Caption = resources.GetString("m_checkBoxWriteItemProperties.Properties.Caption");
            m_checkBoxWriteItemProperties.CheckedChanged += m_checkBoxEnforceUniqueFilenames_CheckedChanged;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(pictureBox1, "pictureBox1");
            pictureBox1.Name = "pictureBox1";
            pictureBox1.TabStop = false;
            // 
            // headerLabelControl1
            // 
            resources.ApplyResources(headerLabelControl1, "headerLabelControl1");
            headerLabelControl1.Name = "headerLabelControl1";
            headerLabelControl1.TabStop = false;
            // 
            // ItemPropertyWriteBackControl
            // 
            resources.ApplyResources(this, "$this");
            Controls.Add(headerLabelControl1);
            Controls.Add(pictureBox1);
            Controls.Add(m_checkBoxWriteItemProperties);
            Name = "ItemPropertyWriteBackControl";
            Load += new System.EventHandler(ItemPropertyWriteBackControl_Load);
            ((System.ComponentModel.ISupportInitialize)m_checkBoxWriteItemProperties.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();

    }
    #endregion

    private void ItemPropertyWriteBackControl_Load(object sender, System.EventArgs e)
    {
        if (DesignMode)
        {
            return;
        }
        // Until this runs, toggles set by Initialize stay local and are not sent to the server.
        m_ignoreCheckChanged = false;

    }
        #region Event Handlers
        private void m_checkBoxEnforceUniqueFilenames_CheckedChanged(object sender, System.EventArgs e)
        {
            if (m_ignoreCheckChanged)
                return;
            try
            {
                DocumentServiceMethods.Instance.SetEnableItemPropertyWritebackToFiles(ConnectionManager.Instance.Connection, m_checkBoxWriteItemProperties.Checked);

            }
            catch (Exception ex)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
                // The flag is raised around the revert so that restoring the old state does not
                // send a second, opposite write.
                m_ignoreCheckChanged = true;
                m_checkBoxWriteItemProperties.Checked = !m_checkBoxWriteItemProperties.Checked;
                m_ignoreCheckChanged = false;
            }
        }
        #endregion

    DevExpress.XtraEditors.CheckEdit m_checkBoxWriteItemProperties;
    private bool m_ignoreCheckChanged = false;

    PictureBox pictureBox1;
    private Connectivity.Common.HeaderLabelControl headerLabelControl1;

    System.ComponentModel.Container components = null;
}
}
