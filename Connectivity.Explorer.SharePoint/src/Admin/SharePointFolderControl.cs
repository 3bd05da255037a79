/*
 * Admin panel control whose button opens the SharePoint folders dialog with a new
 * SharePointFolderController, showing any exception from it as an error.
 */
using System;
using System.Windows.Forms;

using Connectivity.Explorer.Framework;
using Connectivity.Common;
using Connectivity.Common.Utils;
using Connectivity.Services.SharePoint;


namespace Connectivity.Explorer.SharePoint.Admin
{
    public partial class SharePointFolderControl : UserControl, Connectivity.Explorer.Admin.IAdminInitializer
    {
        public SharePointFolderControl()
        {
            InitializeComponent();
        }

        private void m_configButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Each click creates a fresh controller, so the dialog loads the folder list anew
                // every time.
                using (ConfigureSharePointFoldersDialog dlg = new ConfigureSharePointFoldersDialog(new SharePointFolderController()))
                {
                    dlg.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
            }
        }

        #region IAdminInitializer Members

        public bool Initialize(Connectivity.Explorer.Admin.AdminToolRightsTypeEnum rightsType)
        {
            // Returns true whatever rights type is passed.
            return true;
        }

        #endregion
    }
}
