/*
 * Borderless, semi-transparent notification form with a title label and an info label, set through
 * write-only properties or the two-argument constructor. WndProc swallows system close commands
 * whose LParam is zero, and every other message, including other close requests, goes to the base
 * handler. The wait cursor is set on the form and on both labels.
 */
using System.Windows.Forms;
namespace Connectivity.Explorer.BatchPlot
{
    public class NotificationMiniDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label m_infoLabel;
        private System.Windows.Forms.Label m_titleLabel;
        
        /// <summary>
        /// Win32 values that WndProc uses to recognize a close command from the system menu.
        /// </summary>
        private static readonly int WM_SYSCOMMAND = 0x0112;
        private static readonly int SC_CLOSE = 0xF060;

        public NotificationMiniDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the labels exist before the properties write
        /// to them.
        /// </summary>
        public NotificationMiniDialog(string tile, string info):this()
        {
            MessageTitle = tile;
            MessageInfo = info;
        }

        #region public properties

        public string MessageTitle
        {
            set { m_titleLabel.Text = value; }
            
        }

        public string MessageInfo
        {
            set { m_infoLabel.Text = value; }
            
        }

        #endregion

        protected override void WndProc(ref Message m)
        {
            if ( m.Msg == WM_SYSCOMMAND)
            {
                // Windows uses the low four bits of WParam internally, so they are masked off
                // before comparing with SC_CLOSE; for example 0xF061 still matches.
                if ( (m.WParam.ToInt32() & 0xfff0 ) == SC_CLOSE)
                {
                    // Returning here skips base.WndProc, so the form stays open for this request.
                    if ( m.LParam.ToInt32() == 0)
                    {
                        // can't close
                        return;
                    }
                }
            }

            base.WndProc(ref m);
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotificationMiniDialog));
            this.m_infoLabel = new System.Windows.Forms.Label();
            this.m_titleLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_infoLabel
            // 
            resources.ApplyResources(this.m_infoLabel, "m_infoLabel");
            this.m_infoLabel.Name = "m_infoLabel";
            this.m_infoLabel.UseWaitCursor = true;
            // 
            // m_titleLabel
            // 
            resources.ApplyResources(this.m_titleLabel, "m_titleLabel");
            this.m_titleLabel.Name = "m_titleLabel";
            this.m_titleLabel.UseWaitCursor = true;
            // 
            // NotificationMiniDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.m_titleLabel);
            this.Controls.Add(this.m_infoLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NotificationMiniDialog";
            this.Opacity = 0.80000000000000004;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.UseWaitCursor = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
