/*
 * Admin panel with an icon and a button that opens the routing dialog modally. Initialize accepts
 * every rights type. An exception thrown while creating or showing the dialog is reported through
 * the shared error box and is not passed on to the caller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Explorer.Document;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Admin;
using Connectivity.Explorer.Framework;


namespace Connectivity.Explorer.ChangeOrderFW.Admin
{
	public class RoutingDefinitionControl : System.Windows.Forms.UserControl, IAdminInitializer
	{
		private System.Windows.Forms.Label label2;

		private PictureBox m_pictureBox;
		private Connectivity.Common.HeaderLabelControl	m_headerLabelControl;
		private DevExpress.XtraEditors.SimpleButton m_defineButton;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public RoutingDefinitionControl() 
		{
			InitializeComponent();
			// The icon is set after InitializeComponent so that it replaces whatever the resources
			// applied to the picture box.
			m_pictureBox.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds32.ChangeOrderDefineRouting);
		}
        
		#region IAdminInitializer Members

		/// <summary>
		/// Returns true without inspecting rightsType.
		/// </summary>
		public bool Initialize(AdminToolRightsTypeEnum rightsType)
		{
			return true;
		}

		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
				base.Dispose(disposing);
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoutingDefinitionControl));
            this.label2 = new System.Windows.Forms.Label();
            this.m_pictureBox = new System.Windows.Forms.PictureBox();
            this.m_headerLabelControl = new Connectivity.Common.HeaderLabelControl();
            this.m_defineButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).BeginInit();
            this.SuspendLayout();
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
            // m_defineButton
            // 
            resources.ApplyResources(this.m_defineButton, "m_defineButton");
            this.m_defineButton.Name = "m_defineButton";
            this.m_defineButton.Click += new System.EventHandler(this.m_defineButton_Click);
            // 
            // RoutingDefinitionControl
            // 
            this.Controls.Add(this.m_defineButton);
            this.Controls.Add(this.m_headerLabelControl);
            this.Controls.Add(this.m_pictureBox);
            this.Controls.Add(this.label2);
            this.Name = "RoutingDefinitionControl";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.RoutingDefinitionControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        private void m_defineButton_Click(object sender, EventArgs e)
        {
            try
            {
				// Create the form that display the dialog.
				RoutingForm routingForm = new RoutingForm();
				// Displays it modally
				routingForm.ShowDialog();
            }
            catch(Exception Ex)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(Ex, null);
            }
        }

        private void RoutingDefinitionControl_Load(object sender, EventArgs e)
        {
        }
    }
}
