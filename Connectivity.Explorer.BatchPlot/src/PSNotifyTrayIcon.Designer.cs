namespace Connectivity.Explorer.BatchPlot
{
	partial class PSNotifyTrayIcon
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenuStrip m_contextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem m_addToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator m_toolStripSeparator;
		private System.Windows.Forms.ToolStripMenuItem m_monitorToolStripMenuItem;
		private System.Windows.Forms.Timer m_animationTimer;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PSNotifyTrayIcon));
			this.m_contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.m_addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.m_monitorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_animationTimer = new System.Windows.Forms.Timer(this.components);
			this.m_contextMenuStrip.SuspendLayout();
			// 
			// m_contextMenuStrip
			// 
			this.m_contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.m_addToolStripMenuItem,
				this.m_toolStripSeparator,
				this.m_monitorToolStripMenuItem});
			this.m_contextMenuStrip.Name = "m_contextMenuStrip";
			resources.ApplyResources(this.m_contextMenuStrip, "m_contextMenuStrip");
			// 
			// m_addToolStripMenuItem
			// 
			this.m_addToolStripMenuItem.Name = "m_addToolStripMenuItem";
			resources.ApplyResources(this.m_addToolStripMenuItem, "m_addToolStripMenuItem");
			// 
			// m_toolStripSeparator
			// 
			this.m_toolStripSeparator.Name = "m_toolStripSeparator";
			resources.ApplyResources(this.m_toolStripSeparator, "m_toolStripSeparator");
			// 
			// m_monitorToolStripMenuItem
			// 
			this.m_monitorToolStripMenuItem.Name = "m_monitorToolStripMenuItem";
			resources.ApplyResources(this.m_monitorToolStripMenuItem, "m_monitorToolStripMenuItem");
			// 
			// m_animationTimer
			// 
			this.m_animationTimer.Interval = 300;
			this.m_contextMenuStrip.ResumeLayout(false);
		}

		#endregion
	}
}
