/*
 * Shows a preview bitmap of the current Page in a picture box and renders it on a background STA
 * thread. Setting Page or calling Refresh starts that thread on first use; after that, it sets a
 * manual-reset event to wake the thread. The thread loop waits on the event, renders through
 * PdfRenderPage, and then resets the event. Image cleanup and display are queued back to the UI
 * thread with BeginInvoke. Plain bool flags pass state between the two threads: a refresh during a
 * render sets m_newPreviewStarted, and the render runs again once it finishes. Dispose sets
 * m_stopPreview and signals the event so the loop returns.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Threading;
using Connectivity.Common;
using Connectivity.Common.BatchPlot;

namespace Connectivity.Explorer.ExtensionHandler.Pdf
{
	public class PdfPlotPreviewProvider : UserControl, IPlotPreviewProvider
	{
		private Page m_page = null;
		private bool m_newPreviewStarted = false;
		private bool m_previewInProgress  = false;
		private bool m_stopPreview = false;
		private Thread m_previewThread = null;
		private ManualResetEvent m_previewEvent = null;
		private WaitHandle[] m_previewHandles = null;
		private IContainer components = null;
		private PictureBox m_previewPictureBox;
		private Label m_previewLable;

		public PdfPlotPreviewProvider()
		{
			this.Font = Connectivity.Common.SystemFonts.IconTitleFont;
			InitializeComponent();
			if (!this.DesignMode)
			{
				LicenseUsageMode mode = LicenseManager.UsageMode;
			}
		}

		private void CleanupAndResetPreviewResources()
		{
			Image img = m_previewPictureBox.Image;
			if (img != null)
			{
				m_previewPictureBox.Image = null;
				img.Dispose();
			}
		}

		private void StartPreview()
		{
			m_previewLable.Visible = true;
			this.Font = Connectivity.Common.SystemFonts.IconTitleFont;
			if (m_previewThread == null)
			{
				m_previewThread = new Thread(new ThreadStart(RunPreviewThread));
				m_previewThread.SetApartmentState(ApartmentState.STA);
				// Created signalled, so the thread's first wait passes at once and renders the
				// page that triggered the start.
				m_previewEvent = new ManualResetEvent(true);
				m_previewHandles = new WaitHandle[] { m_previewEvent };
				m_previewThread.Start();
			}
			else
			{
				if (!m_previewInProgress)
				{
					if (m_page != null)
					{
						m_previewEvent.Set();
					}
				}
			}
		}

		private void RunPreviewThread()
		{
			while (true)
			{
				// Blocks until StartPreview or StopPreviewThread sets the only handle in the
				// array.
				WaitHandle.WaitAny(m_previewHandles);
				if (m_stopPreview)
					return;

				DoPreview();
				// Resetting after the render makes the next pass wait for a fresh Set, so each
				// signal gives one render.
				m_previewEvent.Reset();
			}
		}

		private void DoPreview()
		{
			// Queued to the UI thread, so the old image is released there and not from the worker.
			BeginInvoke(new MethodInvoker(CleanupAndResetPreviewResources));

			if(m_page != null)
			{
				// The render reads one page reference even if Page is set while it runs.
				Page pg = m_page;
				DrawPreviewImage(pg, m_previewPictureBox.Width, m_previewPictureBox.Height);
			}
		}

		private void DrawPreviewImage(Page setup, int width, int height)
		{
			Image img = null;
			try
			{
				m_previewInProgress = true;
				PdfRenderPage renderPage = new PdfRenderPage(setup);
				img = renderPage.CreateBitmap(width, height);
			}
			catch
			{
				// On failure img stays null, so the UI step below clears the picture box and hides
				// the label.
				if (img != null)
				{
					img.Dispose();
					img = null;
				}
			}
			finally
			{
				if (!m_newPreviewStarted)
				{
					BeginInvoke(new MethodInvoker(() =>
					{
						m_previewLable.Visible = false;
						m_previewPictureBox.Image = img;
					}));
				}
				else if (m_newPreviewStarted)
				{
					// A refresh arrived during this render, so this image is not shown and the
					// current m_page is rendered again; the flag is cleared first so one pending
					// request causes one rerun.
					m_newPreviewStarted = false;
					DoPreview();
				}

				m_previewInProgress = false;
			}
		}

		void IPlotPreviewProvider.Refresh()
		{
			if (m_page == null)
				return;

			if (m_previewInProgress)
			{
				// Only marks the request; the running render checks the flag in its finally block
				// and repeats.
				m_newPreviewStarted = true;
			}

			if (!m_previewInProgress)
			{
				StartPreview();
			}
		}

		public Page Page
		{
			get { return m_page; }
			set
			{
				m_page = value;
				if (m_page != null)
				{
					((IPlotPreviewProvider)this).Refresh();
				}
			}
		}

		public void Close()
		{
			if (m_page == null)
				return;

			if (m_previewInProgress)
			{
				m_previewInProgress = false;
			}

			// Frees the shown image only; the worker thread keeps running until Dispose.
			CleanupAndResetPreviewResources();
		}

		public string Title
		{
			get { return Resource.PdfPlotPreviewTitle; }
		}

		UserControl IPlotPreviewProvider.Control
		{
			get { return this; }
		}

		void StopPreviewThread()
		{
			if (!m_stopPreview)
			{
				m_stopPreview = true;
				if (m_previewEvent != null)
					m_previewEvent.Set();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// Stops the worker even when there are no components to dispose.
			StopPreviewThread();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(PdfPlotPreviewProvider));
			this.m_previewPictureBox = new PictureBox();
			this.m_previewLable = new Label();
			((ISupportInitialize)(this.m_previewPictureBox)).BeginInit();
			this.SuspendLayout();
			resources.ApplyResources(this.m_previewPictureBox, "m_previewPictureBox");
			this.m_previewPictureBox.Name = "m_previewPictureBox";
			this.m_previewPictureBox.TabStop = false;
			resources.ApplyResources(this.m_previewLable, "m_previewLable");
			this.m_previewLable.Name = "m_previewLable";
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.m_previewLable);
			this.Controls.Add(this.m_previewPictureBox);
			this.Name = "PdfPlotPreviewProvider";
			((ISupportInitialize)(this.m_previewPictureBox)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
