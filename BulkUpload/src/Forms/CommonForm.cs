/*
 * A base window class for the application's forms. Pressing F1 shows a help topic only when a
 * derived form supplies a keyword through GetHelpKeyWord. When the form scales by font, it
 * switches to the system icon title font on Load. It then follows changes to the Windows window
 * settings until Dispose removes that subscription.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BulkUpload.Forms
{
    public class CommonForm : Form
    {
        public CommonForm()
        {
            InitializeComponent();

            this.HelpRequested += new HelpEventHandler(this.CommonForm_HelpRequested);
		}

        /// <summary>
        /// Derived forms override this to name their help topic. The base returns an empty string,
        /// so the F1 handler shows nothing.
        /// </summary>
        protected virtual string GetHelpKeyWord()
        {
            return string.Empty;
        }

        private void CommonForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            string strKeyWord = GetHelpKeyWord();

            // Ensure there is something to show
            if (false == string.IsNullOrEmpty(strKeyWord))
            {
                HelpProvider.Instance().ShowHelp(strKeyWord, null);
            }
        }

        protected void SystemEvents_UserPreferenceChanged(object sender, Microsoft.Win32.UserPreferenceChangedEventArgs e)
        {
            // Only Window-category preference changes on font-scaled forms matter here.
            // Reassigning Font to the current icon title font lets the form rescale its controls.
            if (AutoScaleMode == AutoScaleMode.Font && e.Category == Microsoft.Win32.UserPreferenceCategory.Window)
            {
                Font = SystemFonts.IconTitleFont;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (AutoScaleMode == AutoScaleMode.Font )
                {
                    // SystemEvents.UserPreferenceChanged is a static event that holds a reference
                    // to this form. The handler must be removed here, under the same condition the
                    // Load handler used to add it.
                    Microsoft.Win32.SystemEvents.UserPreferenceChanged -= new Microsoft.Win32.UserPreferenceChangedEventHandler(this.SystemEvents_UserPreferenceChanged);
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private void CommonForm_OnLoad(object sender, EventArgs e)
        {
            // The system font is applied on Load, after InitializeComponent has set AutoScaleMode
            // to Font, rather than in the constructor.
            if (AutoScaleMode == AutoScaleMode.Font)
            {
                Microsoft.Win32.SystemEvents.UserPreferenceChanged += new Microsoft.Win32.UserPreferenceChangedEventHandler(this.SystemEvents_UserPreferenceChanged);
                Font = SystemFonts.IconTitleFont;
            }
        }

        private System.ComponentModel.IContainer components;


        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CommonForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Name = "CommonForm";
            this.Text = "CommonForm";
            this.Load += new System.EventHandler(this.CommonForm_OnLoad);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
