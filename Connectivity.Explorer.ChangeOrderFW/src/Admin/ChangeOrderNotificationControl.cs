/*
 * An administration page with a header, a picture and a button that opens the change order
 * notification dialog; the button builds a ConfigureNotificationController with a null argument,
 * wraps it in a ConfigureNotificationDialog and shows the dialog modally.
 */
using System;
using System.Windows.Forms;

namespace Connectivity.Explorer.ChangeOrderFW.Admin
{
    /// <summary>
    /// Summary description for ChangeOrderNotification.
    /// </summary>
    public class ChangeOrderNotificationControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private Connectivity.Common.HeaderLabelControl m_headerLabelControl;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label m_configureLabel;
        private System.Windows.Forms.Button m_configureButton;

        public ChangeOrderNotificationControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Nothing is caught here, so an exception from the controller or the dialog propagates to
        /// the WinForms event dispatcher; the dialog result is not used.
        /// </summary>
        private void m_configureButton_Click(object sender, System.EventArgs e)
        {
            ConfigureNotificationController controller = new ConfigureNotificationController(null);
            ConfigureNotificationDialog dialog = new ConfigureNotificationDialog(controller);

            dialog.ShowDialog();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeOrderNotificationControl));
            this.m_headerLabelControl = new Connectivity.Common.HeaderLabelControl();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_configureLabel = new System.Windows.Forms.Label();
            this.m_configureButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_headerLabelControl
            // 
            resources.ApplyResources(this.m_headerLabelControl, "m_headerLabelControl");
            this.m_headerLabelControl.Name = "m_headerLabelControl";
            this.m_headerLabelControl.TabStop = false;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // m_configureLabel
            // 
            resources.ApplyResources(this.m_configureLabel, "m_configureLabel");
            this.m_configureLabel.Name = "m_configureLabel";
            // 
            // m_configureButton
            // 
            resources.ApplyResources(this.m_configureButton, "m_configureButton");
            this.m_configureButton.BackColor = System.Drawing.SystemColors.Control;
            this.m_configureButton.Name = "m_configureButton";
            this.m_configureButton.UseVisualStyleBackColor = false;
            this.m_configureButton.Click += new System.EventHandler(this.m_configureButton_Click);
            // 
            // ChangeOrderNotificationControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_configureButton);
            this.Controls.Add(this.m_configureLabel);
            this.Controls.Add(this.m_headerLabelControl);
            this.Controls.Add(this.pictureBox1);
            this.Name = "ChangeOrderNotificationControl";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
    }
}
