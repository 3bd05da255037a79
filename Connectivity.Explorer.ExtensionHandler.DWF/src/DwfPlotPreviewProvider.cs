/*
 * Renders a plot preview of one DWF page into a picture box and draws paper-size dimension lines
 * around it. Setting Page or calling Refresh starts or wakes one STA worker thread that waits on a
 * ManualResetEvent. Each wake runs DoPreview, which clears the old image on the UI thread and fits
 * a target size to the box. DrawPreviewImage then renders the sheet to a temporary bitmap beside
 * the DWF, adds stamp and watermark, and posts the image back with BeginInvoke. Flags shared by
 * both threads fold refreshes that arrive mid-render into one re-render, and Dispose sets a stop
 * flag and signals the event.
 */
using System;
using System.IO;
using System.Threading;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Connectivity.Common;
using Connectivity.Explorer.ExtensionHandler.DWF.Properties;
using Connectivity.Common.BatchPlot;
using Connectivity.Explorer.BatchPlot;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.ExtensionHandler.DWF
{
    /// <summary>
    /// Summary description for DWFPlotPreviewProvider.
    /// </summary>
    public class DwfPlotPreviewProvider : UserControl, IPlotPreviewProvider
    {
        #region Private Properties

        /// <summary>
        /// DrawMeasureLines places its lines on the assumption that the image sits centred in this
        /// box.
        /// </summary>
        private PictureBox m_previewPictureBox;

        /// <summary>
        /// StartPreview makes this label visible, and it is hidden on the UI thread when a finished
        /// render is posted.
        /// </summary>
        private System.Windows.Forms.Label m_previewLable;

        // member variables
        private Page m_page;
        /// <summary>
        /// Refresh sets this while a render is running; DrawPreviewImage's finally block then drops
        /// its result, clears this flag and renders again.
        /// </summary>
        private bool m_newPreviewStarted;
        /// <summary>
        /// True from the start of DrawPreviewImage until its finally block ends; while true,
        /// Refresh marks a re-render instead of calling StartPreview.
        /// </summary>
        private bool m_previewInProgress;
        /// <summary>
        /// Set once by StopPreviewThread; the worker reads it after every wake and leaves its loop
        /// instead of rendering.
        /// </summary>
        private bool m_stopPreview;

        /// <summary>
        /// Created on the first StartPreview and kept from then on, so each control has at most one
        /// worker.
        /// </summary>
        private Thread m_previewThread;
        /// <summary>
        /// Wakes the worker; it stays set during a render, and the worker resets it after DoPreview
        /// returns.
        /// </summary>
        private ManualResetEvent m_previewEvent;
        /// <summary>
        /// A single-element array holding m_previewEvent, in the form WaitHandle.WaitAny takes.
        /// </summary>
        private WaitHandle[] m_previewHandles;

        /// <summary>
        /// The helper behind DesignReviewPlotHelper is built only when that property is first read.
        /// </summary>
        private readonly Lazy<IDesignReviewPlotHelper> m_designReviewPlotHelper;

        /// <summary>
        /// Path of the temporary bitmap last written; CleanupAndResetPreviewResources deletes that
        /// file and clears the field, and null means there is nothing to delete.
        /// </summary>
        private string m_previewBitmapTempPath;

        private System.ComponentModel.IContainer components;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public DwfPlotPreviewProvider()
            : base()
        {
            //Themes support
            this.Font = Connectivity.Common.SystemFonts.IconTitleFont;
            // Creates the picture box and label and hooks up the Paint handler that draws the
            // measure lines.
            InitializeComponent();

            // Only a factory is stored here; no helper object exists until the value is first
            // requested.
            m_designReviewPlotHelper = new Lazy<IDesignReviewPlotHelper>(() => new DynamicComDesignReviewPlotHelper());
        }

        private void m_previewPictureBox_Paint(object sender, PaintEventArgs e)
        {
            // DrawMeasureLines reads the image size, so nothing is drawn while no preview image is
            // shown.
            if (m_previewPictureBox.Image == null)
            {
                return;
            }
            DrawMeasureLines(e.Graphics);
        }

        /// <summary>
        /// Returns the full path to the temporary bitmap file
        /// </summary>
        /// <param name="page">The page being previewed.</param>
        /// <returns>The full path to the temporary bitmap file</returns>
        private static string GetTemporaryBitmapFullPath(Page page)
        {
            // The bitmap goes in the DWF file's own directory: a page file named plan.dwf gives
            // temp_plan.dwf.bmp beside it, so every preview of the same file reuses one path.
            string sDir = page.File.Directory.FullName;
            string fileName = page.File.Name;
            string tempPath = "temp_" + fileName + ".bmp";
            return Path.Combine(sDir, tempPath);
        }

        #region Preview Methods

        private IDesignReviewPlotHelper DesignReviewPlotHelper
        {
            get
            {
                return m_designReviewPlotHelper.Value;
            }
        }

        /// <summary>
        /// Draws two dimension lines, each broken in the middle for its label and ending in small
        /// arrowheads. A vertical line left of the image carries horizontalMeasure, and a
        /// horizontal line above it carries verticalMeasure.
        /// </summary>
        private void DrawMeasureLines(Graphics graphics)
        {
            //page must exist
            if (graphics == null || m_page == null || m_page.Size.Height == 0 || m_page.Size.Width == 0
                || !PrinterUtil.InstalledPrinters.Contains(m_page.Device))
            {
                return;
            }

            int width = m_previewPictureBox.Image.Width;
            int height = m_previewPictureBox.Image.Height;
            // Offsets of the image inside the box, assuming it is centred: a 400-pixel-wide box
            // holding a 300-pixel image gives left 50.
            int left = (m_previewPictureBox.Width - width) / 2;
            int top = (m_previewPictureBox.Height - height) / 2;
            var currentPaper = m_page.Size;
            // In portrait, the left line spans the image height and shows the paper height, and
            // the top line shows the paper width. Landscape swaps the two labels to match the
            // rotated image.
            var horizontalMeasure = m_page.Setup.Orientation == PageSetup.SetupOrientation.Portrait
                                        ? currentPaper.MeasureHeight + currentPaper.MeasurementString
                                        : currentPaper.MeasureWidth + currentPaper.MeasurementString;
            var verticalMeasure = m_page.Setup.Orientation == PageSetup.SetupOrientation.Portrait
                                        ? currentPaper.MeasureWidth + currentPaper.MeasurementString
                                        : currentPaper.MeasureHeight + currentPaper.MeasurementString;

            // Text sizes in the control font set the gaps left in the lines and the positions of
            // the labels.
            SizeF horizontalTextSize = graphics.MeasureString(horizontalMeasure, Font);
            SizeF verticalTextSize = graphics.MeasureString(verticalMeasure, Font);

            // Half the label width is used as the gap between the image edge and both measure
            // lines; the label is centred on the left line at left - horizontalTextSize.Width / 2.
            int hgtMeasureLeft = (int)horizontalTextSize.Width / 2;
            // The top label is centred across the box, and vertically on the top line, which runs
            // hgtMeasureLeft pixels above the image.
            graphics.DrawString(verticalMeasure, Font, Brushes.Black, new PointF(m_previewPictureBox.Width / 2 - verticalTextSize.Width / 2, top - hgtMeasureLeft - verticalTextSize.Height / 2));
            graphics.DrawString(horizontalMeasure, Font, Brushes.Black, new PointF(left - horizontalTextSize.Width, m_previewPictureBox.Height / 2 - horizontalTextSize.Height / 2));

            //horizontal measure
            graphics.DrawLine(Pens.Black, new Point(left - hgtMeasureLeft, top), new Point(left - hgtMeasureLeft, (int)(m_previewPictureBox.Height / 2 - horizontalTextSize.Height / 2)));
            // The left line is drawn in two segments, from the image top down to the label and
            // from below the label to the image bottom, leaving a gap as tall as the label.
            graphics.DrawLine(Pens.Black, new Point(left - hgtMeasureLeft, (int)(m_previewPictureBox.Height / 2 + horizontalTextSize.Height / 2)), new Point(left - hgtMeasureLeft, top + height));
            // Each arrowhead is two 3-pixel diagonal strokes from the line end; these four are at
            // the image top and bottom.
            graphics.DrawLine(Pens.Black, new Point(left - hgtMeasureLeft, top), new Point(left - hgtMeasureLeft - 3, top + 3));
            graphics.DrawLine(Pens.Black, new Point(left - hgtMeasureLeft, top), new Point(left - hgtMeasureLeft + 3, top + 3));
            graphics.DrawLine(Pens.Black, new Point(left - hgtMeasureLeft, top + height), new Point(left - hgtMeasureLeft - 3, top + height - 3));
            graphics.DrawLine(Pens.Black, new Point(left - hgtMeasureLeft, top + height), new Point(left - hgtMeasureLeft + 3, top + height - 3));

            //vertical measure
            graphics.DrawLine(Pens.Black, new Point(left, top - hgtMeasureLeft), new Point((int)(m_previewPictureBox.Width / 2 - verticalTextSize.Width / 2), top - hgtMeasureLeft));
            // Second half of the top line, from the right end of the label to the image's right
            // edge.
            graphics.DrawLine(Pens.Black, new Point((int)(m_previewPictureBox.Width / 2 + verticalTextSize.Width / 2), top - hgtMeasureLeft), new Point(left + width, top - hgtMeasureLeft));
            // Arrowheads at the image's left and right edges.
            graphics.DrawLine(Pens.Black, new Point(left, top - hgtMeasureLeft), new Point(left + 3, top - hgtMeasureLeft - 3));
            graphics.DrawLine(Pens.Black, new Point(left, top - hgtMeasureLeft), new Point(left + 3, top - hgtMeasureLeft + 3));
            graphics.DrawLine(Pens.Black, new Point(left + width, top - hgtMeasureLeft), new Point(left + width - 3, top - hgtMeasureLeft - 3));
            graphics.DrawLine(Pens.Black, new Point(left + width, top - hgtMeasureLeft), new Point(left + width - 3, top - hgtMeasureLeft + 3));
        }

        /// <summary>
        /// Removes both the shown image and the temporary bitmap file. DoPreview marshals this to
        /// the UI thread with Invoke, and Close calls it directly.
        /// </summary>
        private void CleanupAndResetPreviewResources()
        {
            //Release image on picturebox
            Image previewImage = m_previewPictureBox.Image;
            if (previewImage != null)
            {
                //Set Image to null before disposing to prevent Paint from occuring
                //while image is disposed resulting in ArguementException
                m_previewPictureBox.Image = null;
                previewImage.Dispose();
            }
            //Delete temporary output image.
            string bitmapFilePath = m_previewBitmapTempPath;
            // The field is cleared before deletion, so a failed delete is not retried on the next
            // cleanup and the file may stay on disk.
            m_previewBitmapTempPath = null;
            if (bitmapFilePath != null)
            {
                // Delete failures from I/O, security or access errors are ignored; other exception
                // types still propagate.
                try
                {
                    var fileInfo = new FileInfo(bitmapFilePath);
                    fileInfo.Delete();
                }
                catch (IOException) { /*Not a critical error, so don't handle it.*/ }
                catch (System.Security.SecurityException) { /*Not a critical error, so don't handle it.*/ }
                catch (UnauthorizedAccessException) { /*Not a critical error, so don't handle it.*/ }
            }
        }

        /// <summary>
        /// Called from Refresh. The first call creates and starts the worker with the event already
        /// signalled, so it renders at once. Later calls only signal the event when no render is
        /// running and a page is set.
        /// </summary>
        private void StartPreview()
        {
            m_previewLable.Visible = true;
            Font = Connectivity.Common.SystemFonts.IconTitleFont;

            if (m_previewThread == null)
            {
                //Start thread
                m_previewThread = new Thread(RunPreviewThread);
                // The apartment state has to be set before Start; the worker runs in a
                // single-threaded apartment.
                m_previewThread.SetApartmentState(ApartmentState.STA);
                // Created signalled, so the worker's first WaitAny returns at once and the first
                // preview renders without a separate Set.
                m_previewEvent = new ManualResetEvent(true);
                m_previewHandles = new WaitHandle[1];
                m_previewHandles[0] = m_previewEvent;
                m_previewThread.Start();
            }
            else if (!m_previewInProgress && m_page != null)
            {
                // Wakes the waiting worker for one more DoPreview pass.
                m_previewEvent.Set();
            }
        }

        /// <summary>
        /// Worker loop: wait for the event, stop if m_stopPreview is set, otherwise render. The
        /// event is then reset, so the next pass blocks until StartPreview or StopPreviewThread
        /// sets it again.
        /// </summary>
        private void RunPreviewThread()
        {
            while (true)
            {
                WaitHandle.WaitAny(m_previewHandles);
                // Checked after the wait, so the Set from StopPreviewThread ends the loop rather
                // than starting a render.
                if (m_stopPreview)
                {
                    break;
                }
                DoPreview();
                m_previewEvent.Reset();
            }
        }

        /// <summary>
        /// Runs on the worker thread. Invoke blocks until the UI thread has released the old image
        /// and its temp file, before the new render saves to the same temporary path.
        /// </summary>
        private void DoPreview()
        {
            //Cleanup previous Image resources and file
            this.Invoke(new MethodInvoker(CleanupAndResetPreviewResources));

            if (m_page != null)
            {
                var setup = m_page;

                var currentPaper = m_page.Size;
                // The rendered width of the width label is reserved on each side of the image for
                // the measure lines and labels.
                Size gap = TextRenderer.MeasureText(currentPaper.MeasureWidth + currentPaper.MeasurementString, Font);

                int width = 0;
                // The target height leaves 70 pixels of the box free; a 370-pixel-high box gives
                // 300.
                int height = m_previewPictureBox.Height - 70;
                // Width follows the paper ratio. If the image plus one gap on each side is wider
                // than the box, width is clamped and height is recomputed from the same ratio; for
                // example, box width 500 and gap 50 limit width to 400.
                if (m_page.Setup.Orientation == PageSetup.SetupOrientation.Portrait)
                {
                    width = (int)(height * (currentPaper.Width / currentPaper.Height));
                    if (width + 2 * gap.Width > m_previewPictureBox.Width)
                    {
                        width = m_previewPictureBox.Width - 2 * gap.Width;
                        height = (int)(width * (currentPaper.Height / currentPaper.Width));
                    }
                }
                else
                {
                    //In landscape mode swap the widtch/height ratios from their portrait mode usage.
                    width = (int)(height * (currentPaper.Height / currentPaper.Width));
                    if (width + 2 * gap.Width > m_previewPictureBox.Width)
                    {
                        width = m_previewPictureBox.Width - 2 * gap.Width;
                        height = (int)(width * (currentPaper.Width / currentPaper.Height));
                    }
                }

                // setup is the page captured at the start of this pass.
                DrawPreviewImage(setup, width, height);
            }
        }

        /// <summary>
        /// Renders one page with a fresh helper, which is disposed at the end of the using block,
        /// and hands the bitmap to the UI thread. Any exception is swallowed and leaves bitmap
        /// null. The finally block then either posts the result or, when a refresh arrived
        /// meanwhile, discards it and calls DoPreview again on this thread.
        /// </summary>
        private void DrawPreviewImage(Page setup, int width, int height)
        {
            Image bitmap = null;
            try
            {
                // Set before the file check, so even an early return passes through the finally
                // block that clears it.
                m_previewInProgress = true;

                if (!System.IO.File.Exists(setup.File.FullName))
                {
                    // Returning here still runs finally, which posts a null image: the box ends up
                    // empty and the label hidden.
                    return;
                }

                using (var helper = new DynamicComDesignReviewPlotHelper())
                {
                    var design = helper as IDesignReviewPlotHelper;

                    double viewLeft, viewRight, viewBottom, viewTop, sectionWidth, sectionHeight;

                    // Each source or sheet change is followed by WaitForPageLoaded before the next
                    // call uses the viewer.
                    design.SetDwfWrapperControlsExpressViewerControlSourcePath(setup.File.FullName);
                    design.WaitForPageLoaded();

                    string sheet = setup.Sheet;
                    design.SetCurrentPage(sheet);
                    design.WaitForPageLoaded();

                    viewRight = viewTop = sectionWidth = sectionHeight = 0;
                    viewLeft = viewBottom = 0;

                    // When the section's dimensions can be read, the view spans (0,0) to
                    // (sectionWidth, sectionHeight); otherwise the viewer's current view rectangle
                    // is used.
                    if (DwfPrintUtil.GetDwfSectionDimension(
                            setup.File.FullName,
                            sheet,
                            ref sectionWidth, ref sectionHeight))
                    {
                        viewRight = sectionWidth;
                        viewLeft = 0;
                        viewTop = sectionHeight;
                        viewBottom = 0;
                    }
                    else
                    {
                        design.GetViewRect(out viewLeft, out viewBottom, out viewRight, out viewTop);
                    }

                    // The page's scale setting adjusts the rectangle, and its colour setting is
                    // applied to the helper, before the view is set.
                    DwfPrintUtil.ApplyScaleSetting(setup, ref viewLeft, ref viewRight, ref viewBottom, ref viewTop);
                    DwfPrintUtil.ApplyColorSetting(setup, design);

                    design.SetViewRect(viewLeft, viewBottom, viewRight, viewTop);
                    design.SetPaperColorToWhite();

                    // Stored before saving, so the next cleanup deletes the file even if a later
                    // step throws.
                    m_previewBitmapTempPath = GetTemporaryBitmapFullPath(setup);
                    design.SaveToBitmap(m_previewBitmapTempPath, width, height);

                    // Load the image from disk so it doesn't stay locked
                    bitmap = Image.FromFile(m_previewBitmapTempPath);

                    // When the page has not yet handled its watermark and plot stamp settings,
                    // they are filled through PlotOptionSettings before Stamp and Watermark are
                    // read below.
                    if (!m_page.Watermark.Handled)
                    {
                        PlotOptionSettings.SetWatermark(new[] { m_page }, false);
                    }
                    if (!m_page.Stamp.Handled)
                    {
                        PlotOptionSettings.SetPlotStamp(m_page, false);
                    }

                    ///add stamp and watermark to preview image
                    // make the preview image a little better here.
                    // watermark must not be null and watermark.enabled is true or stamp is not null and stamp.enabled is true is true
                    if (setup.Stamp != null && setup.Stamp.Enabled)
                    {
                        // The stamp is drawn straight onto the loaded bitmap, at the bitmap's own
                        // pixel size.
                        using (Graphics g = System.Drawing.Graphics.FromImage(bitmap))
                        {
                            DwfPrintUtil.AddStamp(setup, g, setup.Stamp, bitmap.Width, bitmap.Height, true);
                        }
                    }
                    // Drawn after the stamp, so the watermark paints over it where the two
                    // overlap.
                    if (setup.Watermark != null && setup.Watermark.Enabled)
                    {
                        using (Graphics g = System.Drawing.Graphics.FromImage(bitmap))
                        {
                            DwfPrintUtil.AddWatermark(setup, g, setup.Watermark, bitmap.Width, bitmap.Height, true);
                        }
                    }
                }
            }
            catch
            {
                // 3002864_L1 Guard against any exceptions attempting to preview
                if (bitmap != null)
                {
                    // A partly prepared bitmap is disposed and nulled, so the finally block posts
                    // no image.
                    bitmap.Dispose();
                    bitmap = null;
                }
            }
            finally
            {
                // BeginInvoke posts the result without waiting for the UI thread. The picture box
                // then holds the bitmap until CleanupAndResetPreviewResources disposes it.
                if (!m_newPreviewStarted)
                {
                    this.BeginInvoke(new MethodInvoker(() =>
                        {
                            m_previewLable.Visible = false;
                            m_previewPictureBox.Image = bitmap;
                        }
                        )
                    );
                }
                else if (m_newPreviewStarted)
                {
                    // Cleared before re-rendering, so a Refresh during the next pass can set it
                    // again. The nested DoPreview runs inside this finally block on the worker
                    // thread.
                    m_newPreviewStarted = false;
                    if (bitmap != null)
                    {
                        bitmap.Dispose();
                    }
                    DoPreview();
                }
                // Cleared only after any nested re-render has returned.
                m_previewInProgress = false;
            }
        }

        /// <summary>
        /// Only the first call has an effect. If the worker was never started, the event is null
        /// and only the flag is set. The method does not wait for the worker to finish.
        /// </summary>
        private void StopPreviewThread()
        {
            if (!m_stopPreview)
            {
                m_stopPreview = true;
                if (m_previewEvent != null)
                {
                    m_previewEvent.Set();
                }
            }
        }

        #endregion

        #region IPlotPreviewProvider Members

        void IPlotPreviewProvider.Refresh()
        {
            if (m_page == null)
            {
                return;
            }

            // A render is running, so it is marked to be redone with the current page when it
            // finishes.
            if (m_previewInProgress)
            {
                m_newPreviewStarted = true;
            }

            if (!m_previewInProgress)
            {
                StartPreview();
            }
        }

        /// <summary>
        /// Gets and Sets the DWF Page that is associated with the DWF Preview Provider.
        /// </summary>
        /// <remarks>
        /// This method DOES NOT dipose or cleanup the Page object.
        /// The prior behavior was to set the file path to null
        /// which lead to unexpected results and underlying corruption
        /// of the live Page object aka the one stored in the grid collection
        /// which was not intended to happend.
        /// </remarks>
        public Page Page
        {
            get { return m_page; }
            set
            {
                // Assigning null leaves the current image in place; any other value triggers a
                // refresh.
                m_page = value;
                if (m_page != null)
                {
                    ((IPlotPreviewProvider)this).Refresh();
                }
            }
        }

        /// <summary>
        /// Close the extension handler preview control 
        /// and cleanup after the Page object
        /// </summary>
        public void Close()
        {
            // With no page set, the image and the temporary file are left as they are.
            if (m_page == null)
            {
                return;
            }

            // Let the preview thread know that it should stop processing.
            if (m_previewInProgress)
            {
                m_previewInProgress = false;
            }

            // Removes the shown image and deletes the temporary bitmap; m_page itself is kept.
            CleanupAndResetPreviewResources();
        }

        /// <summary>
        /// Gets the title of the preview tab
        /// </summary>
        public string Title
        {
            get { return Resources.DwfPlotPreivewTitle; }
        }

        UserControl IPlotPreviewProvider.Control
        {
            get { return this; }
        }

        /// <summary>
        /// Dispose managed resources of this object.
        /// </summary>
        /// <param name="disposing">True to dispose managed resources and false if unmanaged resources only.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on explicit disposal, while
            // StopPreviewThread runs in both cases; it signals the worker but does not wait for
            // it.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            StopPreviewThread();
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DwfPlotPreviewProvider));
            this.m_previewPictureBox = new System.Windows.Forms.PictureBox();
            this.m_previewLable = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_previewPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // m_previewPictureBox
            // 
            resources.ApplyResources(this.m_previewPictureBox, "m_previewPictureBox");
            this.m_previewPictureBox.Name = "m_previewPictureBox";
            this.m_previewPictureBox.TabStop = false;
            this.m_previewPictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.m_previewPictureBox_Paint);
            // 
            // m_previewLable
            // 
            resources.ApplyResources(this.m_previewLable, "m_previewLable");
            this.m_previewLable.Name = "m_previewLable";
            // 
            // DwfPlotPreviewProvider
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_previewLable);
            this.Controls.Add(this.m_previewPictureBox);
            this.Name = "DwfPlotPreviewProvider";
            ((System.ComponentModel.ISupportInitialize)(this.m_previewPictureBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
