/*
 * An administration page whose single button opens the user-defined properties dialog modally. It
 * implements IAdminInitializer, but its Initialize has nothing to load and always reports success.
 */
using System;

using System.Windows.Forms;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Admin;

namespace Connectivity.Explorer.ChangeOrderFW.Admin
{
    /// <summary>
    /// Summary description for ChangeOrderProperties.
    /// </summary>
    public class ChangeOrderPropertiesControl : System.Windows.Forms.UserControl, IAdminInitializer
    {
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.SimpleButton m_buttonProperties;
        private System.Windows.Forms.PictureBox m_pictureBox;
        private Connectivity.Common.HeaderLabelControl m_headerLabelControl;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public ChangeOrderPropertiesControl()
        {
            // Required for Windows.Forms Class Composition Designer support
            InitializeComponent();
            // Set after InitializeComponent so it overrides any image from the resources.
            m_pictureBox.Image = DocImages.GetImage(DocImages.ImageIds32.General);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components starts as null and InitializeComponent does not assign it, so the null
            // check keeps this call from throwing.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeOrderPropertiesControl));
            this.m_buttonProperties = new DevExpress.XtraEditors.SimpleButton();
            this.label2 = new System.Windows.Forms.Label();
            this.m_pictureBox = new System.Windows.Forms.PictureBox();
            this.m_headerLabelControl = new Connectivity.Common.HeaderLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // m_buttonProperties
            // 
            resources.ApplyResources(this.m_buttonProperties, "m_buttonProperties");
            this.m_buttonProperties.Name = "m_buttonProperties";
            this.m_buttonProperties.Click += new System.EventHandler(this.m_buttonProperties_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // m_pictureBox
            // 
            resources.ApplyResources(this.m_pictureBox, "m_pictureBox");
            this.m_pictureBox.Name = "m_pictureBox";
            this.m_pictureBox.TabStop = false;
            // 
            // m_headerLabelControl
            // 
            resources.ApplyResources(this.m_headerLabelControl, "m_headerLabelControl");
            this.m_headerLabelControl.Name = "m_headerLabelControl";
            this.m_headerLabelControl.TabStop = false;
            // 
            // ChangeOrderPropertiesControl
            // 
            this.Controls.Add(this.m_headerLabelControl);
            this.Controls.Add(this.m_pictureBox);
            this.Controls.Add(this.m_buttonProperties);
            this.Controls.Add(this.label2);
            this.Name = "ChangeOrderPropertiesControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        #region IAdminInitializer Members

        /// <summary>
        /// Returns true for every rights type without reading anything from the server, so the host
        /// always treats the page as loaded.
        /// </summary>
        public bool Initialize(AdminToolRightsTypeEnum rightsType)
        {
            return true;
        }

        #endregion

        /// <summary>
        /// The dialog is shown modally and its result is not used; exceptions are not caught here
        /// and reach the event dispatcher.
        /// </summary>
        private void m_buttonProperties_Click(object sender, System.EventArgs e)
        {
            UserDefinedPropertiesDialog dialog = new UserDefinedPropertiesDialog();
            dialog.ShowDialog();
        }


    }
}
