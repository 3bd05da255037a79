/*
 * A settings page for the administration area that shows a large item icon and a button which
 * opens the EnablementSettings dialog modally; the layout and texts come from the designer
 * resources, and the icon is set in code after they are applied.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Connectivity.Explorer.Item.Utils;
using Connectivity.Explorer.Item.Admin;

namespace Connectivity.Explorer.ChangeOrderFW.Admin
{
    /// <summary>
    /// Summary description for COEnablementControl.
    /// </summary>
    public class COEnablementControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private Connectivity.Common.HeaderLabelControl m_headerLabelControl;
        private System.Windows.Forms.PictureBox m_pictureBox;
        private DevExpress.XtraEditors.SimpleButton m_enableButton;
        private System.Windows.Forms.Label label3;


		public COEnablementControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // Set after InitializeComponent so the image from ItemImages replaces whatever the
            // resources placed in the picture box.
            m_pictureBox.Image = ItemImages.GetImage(ItemImages.ImageIds32.ItemIconLarge);
		}

        private void m_enableButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The dialog is shown modally and its result is ignored; any exception from
                // building or showing it goes to the shared error dialog instead of reaching the
                // caller.
                EnablementSettings enablementSettings = new EnablementSettings();
                enablementSettings.ShowDialog();
            }
            catch (Exception ex)
            {
                Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(ex);
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is released here; child controls are released by
			// base.Dispose.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(COEnablementControl));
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
            // COEnablementControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_headerLabelControl);
            this.Controls.Add(this.m_pictureBox);
            this.Controls.Add(this.m_enableButton);
            this.Controls.Add(this.label3);
            this.Name = "COEnablementControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

    }
}
