/*
 * Builds an admin tab that hosts five sub-controls, sized and placed from the resource file, and
 * gives the host a single setup call for them. Initialize passes the caller's rights type to four
 * of the controls in a fixed order. The first control that returns false makes the whole page
 * return false.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Connectivity.Explorer.Admin;
using Connectivity.Explorer.Document.Admin;

namespace Connectivity.Explorer.DocumentPS.Admin
{
    public class DocumentPSAdminPage : AdminTab, IAdminInitializer
    {
        private System.ComponentModel.IContainer components = null;
        private CategoriesControl                m_categoriesControl;
        private LifecycleAndRevisionsControl     m_lifecycleAndRevisionsControl;
        private FileNumberingControl             m_numberingControl;
        private GlobalPropertiesControl          m_propertiesControl;
        private ReportManagementControl          m_reportManagementControl;

        public DocumentPSAdminPage()
        {
            InitializeComponent();
        }

        public override string Label
        {
            get { return Resource.AdminDialogBehaviorsTabCaption; }
        }
        public override string HelpKeyword
        {
            get { return "ID_BEHAVIORSADMIN.htm"; }
        }

        /// <summary>
        /// Runs lifecycle, categories, properties, then numbering. The &amp;&amp; style
        /// short-circuit means that if categories returns false, properties and numbering are never
        /// called.
        /// </summary>
        public bool Initialize(AdminToolRightsTypeEnum rightsType)
        {
            if (!m_lifecycleAndRevisionsControl.Initialize(rightsType))
                return false;
            if (!m_categoriesControl.Initialize(rightsType))
                return false;
            if (!m_propertiesControl.Initialize(rightsType))
                return false;
            if (!m_numberingControl.Initialize(rightsType))
                return false;
            return true;
        }

        /// <summary>
        /// Reports the same tab type whatever rights type is passed to Initialize.
        /// </summary>
        public override AdminToolRightsTypeEnum AdminTabType
        {
            get { return (AdminToolRightsTypeEnum.UserTool); }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Layout is suspended while each control gets its resource-driven bounds, then added to
        /// this page.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources                      = new ComponentResourceManager(typeof(DocumentPSAdminPage));
            this.m_propertiesControl                                = new Connectivity.Explorer.Document.Admin.GlobalPropertiesControl();
            this.m_numberingControl                                 = new Connectivity.Explorer.Document.Admin.FileNumberingControl();
            this.m_reportManagementControl                          = new Connectivity.Explorer.Document.Admin.ReportManagementControl();
            this.m_lifecycleAndRevisionsControl                     = new Connectivity.Explorer.DocumentPS.Admin.LifecycleAndRevisionsControl();
            this.m_categoriesControl                                = new Connectivity.Explorer.DocumentPS.Admin.CategoriesControl();
            this.SuspendLayout();
            // 
            // m_propertiesControl
            // 
            resources.ApplyResources                                (this.m_propertiesControl, "m_propertiesControl");
            this.m_propertiesControl.BackColor                      = System.Drawing.SystemColors.Control;
            this.m_propertiesControl.Name                           = "m_propertiesControl";
            //
            // m_numberingControl
            //
            resources.ApplyResources                                (this.m_numberingControl, "m_numberingControl");
            this.m_numberingControl.BackColor                       = System.Drawing.SystemColors.Control;
            this.m_numberingControl.Name                            = "m_numberingControl";
            //
            // m_reportManagementControl
            //
            resources.ApplyResources                                (this.m_reportManagementControl, "m_reportManagementControl");
            this.m_reportManagementControl.BackColor                = System.Drawing.SystemColors.Control;
            this.m_reportManagementControl.Name                     = "m_reportManagementControl";
            //
            // m_lifecycleAndRevisionsControl
            //
            resources.ApplyResources                                (this.m_lifecycleAndRevisionsControl, "m_lifecycleAndRevisionsControl");
            this.m_lifecycleAndRevisionsControl.Name                = "m_lifecycleAndRevisionsControl";
            //
            // m_categoriesControl
            //
            resources.ApplyResources                                (this.m_categoriesControl, "m_categoriesControl");
            this.m_categoriesControl.Name                           = "m_categoriesControl";
            //
            // this
            //
            resources.ApplyResources                                (this, "$this");
            this.AutoScaleMode                                      = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add                                       (this.m_propertiesControl);
            this.Controls.Add                                       (this.m_numberingControl);
            this.Controls.Add                                       (this.m_lifecycleAndRevisionsControl);
            this.Controls.Add                                       (this.m_categoriesControl);
            this.Controls.Add                                       (this.m_reportManagementControl);
            this.Name                                               = "DocumentPSAdminPage";
            this.ResumeLayout(false);

        }

        #endregion
    }

}
