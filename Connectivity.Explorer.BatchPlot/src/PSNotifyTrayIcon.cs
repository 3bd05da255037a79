/*
 * Exposes the tray-icon interface through a plot button on the explorer status bar: Show, Hide and
 * ShowBalloonTip only change that button's visibility. Init must be called before the animation,
 * click and menu handlers work; it hooks the button, the two menu items, the timer and the print
 * queue's Started and Stopped events, and loads four animation frames. While the queue runs, each
 * 300 ms timer tick puts the next frame on the button, and when the queue stops the timer halts
 * and a separate idle glyph is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.BatchPlot
{
	public partial class PSNotifyTrayIcon : Component, INotifyTrayIcon
	{
		/// <summary>
		/// Makes Init run only once, so repeated calls do not subscribe the handlers twice or add
		/// the frames again.
		/// </summary>
		bool m_initialized = false;

		/// <summary>
		/// Index of the next frame to show; OnPrintQueueStarted resets it and OnAnimation wraps it.
		/// </summary>
		int m_currentFrame = 0;

		List<Image> m_plottingAnimation = new List<Image>();

		public PSNotifyTrayIcon()
		{
			InitializeComponent();
		}

		public PSNotifyTrayIcon(IContainer container)
		{
			container.Add(this);
			InitializeComponent();
		}

		private ButtonPanel PlotButton
		{
			get
			{
				return ExplorerApp.Instance.ExplorerForm.ExplorerStatusBar.Panels.PlotButton_;
			}
		}

		#region INotifyTrayIcon Members

		public void Show()
		{
			PlotButton.Visible = true;
		}

		public void Hide()
		{
			PlotButton.Visible = false;
		}

		public void ShowBalloonTip(string title, string text, EventHandler onClick)
		{
			PlotButton.Visible = true;
		}

		public System.ComponentModel.Component NotifyComponent
		{
			get { return this; }
		}

		public System.Windows.Forms.ContextMenuStrip ContextMenu
		{
			get { return m_contextMenuStrip; }
		}

		#endregion

		internal void Init()
		{
			if (m_initialized)
			{
				return;
			}

			// Starts hidden; Show or ShowBalloonTip makes the button visible.
			PlotButton.Visible = false;
			PlotButton.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Plotting);
			PlotButton.Click += PlotButton_Click;

			m_addToolStripMenuItem.Click += OnAddPrintJob;
			m_monitorToolStripMenuItem.Click += OnMonitorPrintJob;
			m_animationTimer.Tick += OnAnimation;

			BatchPlotApp.Instance.PrintQueue.Started += OnPrintQueueStarted;
			BatchPlotApp.Instance.PrintQueue.Stopped += OnPrintQueueStopped;

			m_plottingAnimation.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.Plotting));
			m_plottingAnimation.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.Plotting1));
			m_plottingAnimation.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.Plotting2));
			m_plottingAnimation.Add(FrameworkImages.GetImage(FrameworkImages.ImageIds16.Plotting3));

			m_initialized = true;
		}

		void PlotButton_Click(object sender, ItemClickEventArgs e)
		{
			// Opens the menu where the status-bar button was clicked.
			m_contextMenuStrip.Show(Control.MousePosition);
		}

		void OnMonitorPrintJob(object sender, EventArgs e)
		{
			UIUtil.ShowForm(BatchPlotApp.Instance.PlotMonitorDialog);
		}

		void OnAddPrintJob(object sender, EventArgs e)
		{
			UIUtil.ShowForm(BatchPlotApp.Instance.PlotManagerDialog);
		}

		void OnAnimation(object sender, EventArgs e)
		{
			// Wraps the counter: with four frames, after index 3 is shown the counter is 4, so the
			// next tick shows frame 0 again.
			if (m_currentFrame >= m_plottingAnimation.Count)
			{
				m_currentFrame = 0;
			}

			PlotButton.Glyph = m_plottingAnimation[m_currentFrame++];
		}

		void OnPrintQueueStopped(object sender, EventArgs e)
		{
			m_animationTimer.Stop();

			ExplorerApp.Instance.UIInvoke(new EventHandler(delegate(object s, EventArgs m) { PlotButton.Glyph = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Plotting4); }), new object[] { null, EventArgs.Empty });
		}

		void OnPrintQueueStarted(object sender, EventArgs e)
		{
			// Each queue start restarts the animation from the first frame.
			m_currentFrame = 0;
			ExplorerApp.Instance.UIInvoke(new EventHandler(delegate(object s, EventArgs m) { m_animationTimer.Start(); }), new object[] { null, EventArgs.Empty });
		}
	}
}
