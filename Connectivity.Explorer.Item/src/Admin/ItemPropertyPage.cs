/*
 * Item administration tab that hosts six sub-controls: watermark, unit settings, property
 * write-back, assign item, enablement and other settings. Initialize passes the rights type to
 * three of them in a fixed order and stops at the first failure. The remaining three controls get
 * no call here. The overridden properties give the tab its label, help page and required admin
 * right.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Connectivity.Explorer.Admin;
using Connectivity.Explorer.Document;
using Autodesk.Connectivity.WebServices;
using Connectivity.Application.VaultBase;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Item;
using Autodesk.DataManagement.Client.Framework;
using Connectivity.Explorer.Item.Admin.Controls;

namespace Connectivity.Explorer.Item.Admin
{
    /// <summary>
    /// Combines the item sub-panels into one admin tab and takes part in admin initialization
    /// through IAdminInitializer.
    /// </summary>
    public class ItemPropertyPage : AdminTab, IAdminInitializer
    {
        #region user control objects

        private Connectivity.Explorer.Item.Admin.Controls.UnitSettingsControl m_unitSettingsControl;
        private DwfWaterMarkControl m_dwfWatermarkControl;
        private Connectivity.Explorer.Item.Admin.ItemEnablementControl itemEnablementControl1;
        private AssignItemControl m_assignItemControl;
        private ItemOtherControl m_itemOtherControl;
        private ItemPropertyWriteBackControl m_itemPropertyWriteBackControl;
        private System.ComponentModel.Container components = null;
        #endregion


        #region User Control

        public ItemPropertyPage()
        {
            InitializeComponent();
        }
        #endregion

        #region "Public Interfaces"

        /// <summary>
        /// Initializes the user controls with the admin rights type
        /// </summary>
        /// <param name="rightsType"></param>
        public bool Initialize(AdminToolRightsTypeEnum rightsType)
        {
            // Watermark runs first. If it returns false, unit settings and write-back are not
            // initialized and the whole tab reports failure.
            if (!m_dwfWatermarkControl.Initialize(rightsType)) 
                return false;

            if (!m_unitSettingsControl.Initialize(rightsType))
                return false;

            if (!m_itemPropertyWriteBackControl.Initialize(rightsType))
                return false;
           
            // True only when all three initializers succeeded.
            return true; 
        }
        #endregion "Public Interfaces"
        #region "Dispose"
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

        #endregion

        /// <summary>
        /// Layout and position of every sub-control come from the resource file.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemPropertyPage));
            this.m_itemOtherControl = new Connectivity.Explorer.Item.Admin.ItemOtherControl();
            this.m_itemPropertyWriteBackControl = new Connectivity.Explorer.Item.Admin.ItemPropertyWriteBackControl();
            this.m_assignItemControl = new AssignItemControl();
            this.itemEnablementControl1 = new Connectivity.Explorer.Item.Admin.ItemEnablementControl();
            this.m_dwfWatermarkControl = new Connectivity.Explorer.Item.Admin.DwfWaterMarkControl();
            this.m_unitSettingsControl = new Connectivity.Explorer.Item.Admin.Controls.UnitSettingsControl();
            this.SuspendLayout();
            // 
            // m_itemOtherControl
            // 
            resources.ApplyResources(this.m_itemOtherControl, "m_itemOtherControl");
            this.m_itemOtherControl.Name = "m_itemOtherControl";
            // 
            // m_itemPropertyWriteBackControl
            // 
            resources.ApplyResources(this.m_itemPropertyWriteBackControl, "m_itemPropertyWriteBackControl");
            this.m_itemPropertyWriteBackControl.Name = "m_itemPropertyWriteBackControl";
            // 
            // m_assignItemControl
            // 
            resources.ApplyResources(this.m_assignItemControl, "m_assignItemControl");
            this.m_assignItemControl.Name = "m_assignItemControl";
            // 
            // itemEnablementControl1
            // 
            resources.ApplyResources(this.itemEnablementControl1, "itemEnablementControl1");
            this.itemEnablementControl1.Name = "itemEnablementControl1";
            // 
            // m_dwfWatermarkControl
            // 
            resources.ApplyResources(this.m_dwfWatermarkControl, "m_dwfWatermarkControl");
            this.m_dwfWatermarkControl.Name = "m_dwfWatermarkControl";
            // 
            // m_unitSettingsControl
            // 
            resources.ApplyResources(this.m_unitSettingsControl, "m_unitSettingsControl");
            this.m_unitSettingsControl.Name = "m_unitSettingsControl";
            // 
            // ItemPropertyPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_itemOtherControl);
            this.Controls.Add(this.m_itemPropertyWriteBackControl);
            this.Controls.Add(this.m_assignItemControl);
            this.Controls.Add(this.itemEnablementControl1);
            this.Controls.Add(this.m_dwfWatermarkControl);
            this.Controls.Add(this.m_unitSettingsControl);
            this.Name = "ItemPropertyPage";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Properties
        /// <summary>
        /// Gets the display label of the admin page. 
        /// </summary>
        public override string Label
        {
            get
            {
                // Localized tab title.
                return Resource.IDS_ITEMSADMINPAGE_TITLE;
            }
        }

        /// <summary>
        /// Gets a value that provides the help page location. This value is the name of the primary HTML file in the Help folder.
        /// </summary>
        public override string HelpKeyword
        {
            get
            {
                // Help file name used for this tab.
                return "ID_itemPropertyPage.htm";
            }
        }

        /// <summary>
        /// Gets the admin page rights type. This is the value of an admin page enumeration 
        /// called AdminToolRightsTypeEnum.
        /// </summary>
        public override AdminToolRightsTypeEnum AdminTabType
        {
            get
            {
                // Admin right that the tab is associated with.
                return AdminToolRightsTypeEnum.ite_Admin_Manage_Items;
            }
        }
        #endregion


    } // class
} // namespace
