namespace Connectivity.Explorer.Portal
{
    partial class SelectPortalToPullDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectPortalToPullDialog));
            this.m_portalSelector = new Explorer.Portal.Controls.PortalSelectorControl();
            this.SuspendLayout();
            // 
            // m_portalSelector
            // 
            this.m_portalSelector.AcceptButtonText = "Push";
            this.m_portalSelector.BackColor = System.Drawing.Color.Transparent;
            this.m_portalSelector.CancelButtonText = "Cancel";
            resources.ApplyResources(this.m_portalSelector, "m_portalSelector");
            this.m_portalSelector.ListDescriptionText = "Label text";
            this.m_portalSelector.Name = "m_portalSelector";
            this.m_portalSelector.SelectedPortal = null;
            this.m_helpProviderDialog.SetShowHelp(this.m_portalSelector, ((bool)(resources.GetObject("m_portalSelector.ShowHelp"))));
            // 
            // SelectPortalToPullDialog
            // 
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_portalSelector);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "SelectPortalToPullDialog";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.ResumeLayout(false);

        }

        #endregion

        private Explorer.Portal.Controls.PortalSelectorControl m_portalSelector;
    }
}
