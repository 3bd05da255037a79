/*
 * Renders one page of a Page's PDF file, either to a bitmap for preview or to a printer or file.
 * The PDF page number is read from the sheet name. For printing, RenderPage fills DevExpress
 * PdfPrinterSettings from the page setup: device or file output, orientation, colour, copies and
 * scale. It attaches OnQueryPageSettings for the length of the Print call. That handler sets
 * colour and paper size for each page and draws the watermark and stamp onto the page foreground.
 * SetScale runs before Print because it stores m_scale, which the placement code reads. A new
 * processor is created and disposed in each render.
 */
using System;
using PDF = DevExpress.Pdf;
using Drawing = System.Drawing;
using System.Drawing.Printing;
using Connectivity.Common.BatchPlot;

namespace Connectivity.Explorer.ExtensionHandler.Pdf
{
	public class PdfRenderPage
	{
		/// <summary>
		/// Holds the processor during RenderPage so OnQueryPageSettings can reach its document and
		/// graphics; the using block disposes it when the render ends.
		/// </summary>
		private PDF.PdfDocumentProcessor m_documentProcessor = null;
		private Page m_page;
		/// <summary>
		/// Copied from the page in the print path and read by OnQueryPageSettings for every printed
		/// page.
		/// </summary>
		private Connectivity.Common.BatchPlot.PaperSize m_PaperSize;
		private bool m_bColor = true;
		/// <summary>
		/// Stays 1 unless SetScale picks a custom scale; the margin checks multiply page sizes by
		/// it.
		/// </summary>
		private float m_scale = 1.0f;

		public PdfRenderPage(Page page)
		{
			m_page = page;
		}

		public void Print()
		{
			RenderPage(false);
		}

		public Drawing.Image CreateBitmap(int width, int height)
		{
			return RenderPage(true, width, height);
		}

		// when creating preview, the caller has to dispose the returned image
		private Drawing.Image RenderPage(bool bCreateBitmap, int width = 0, int height = 0)
		{
			Drawing.Image img = null;
			// A missing file gives null and prints nothing.
			if (!System.IO.File.Exists(m_page.File.FullName))
				return null;
			this.m_documentProcessor = new PDF.PdfDocumentProcessor();

			using (PDF.PdfDocumentProcessor documentProcessor = this.m_documentProcessor)
			{
				this.m_documentProcessor.LoadDocument(m_page.File.FullName);
				int pageN = 1;
				// The page number comes from the first digit run in the sheet name, e.g. "Sheet 3"
				// gives 3; a name without digits keeps page 1.
				System.Text.RegularExpressions.Match pageMatch = System.Text.RegularExpressions.Regex.Match(m_page.Sheet, @"\d+");
				if (pageMatch.Success)
					pageN = int.Parse(pageMatch.Value);

				if (bCreateBitmap)
				{
					// The smaller side is passed as the size, so a 400 by 300 box asks for 300.
					img = this.m_documentProcessor.CreateBitmap(pageN, width < height ? width : height);
				}
				else
				{
					PDF.PdfPrinterSettings pdfPrinterSettings = new PDF.PdfPrinterSettings();
					PrinterSettings printerSettings = pdfPrinterSettings.Settings;
					// The file device writes the printed pages as a PDF into the batch plot's output folder.
					if (string.Compare(m_page.Device, PrinterUtil.FileDevice, true) == 0)
					{
						// The file device prints to a file instead of a named printer.
						printerSettings.PrintToFile = true;
						printerSettings.PrintFileName = System.IO.Path.Combine(PrinterUtil.OutputFolder, PrinterUtil.BuildOutputName(m_page, 0));
					}
					else
						printerSettings.PrinterName = m_page.Device;
					m_PaperSize = m_page.Size;
					
					pdfPrinterSettings.PageNumbers = new int[] { pageN };
					// Auto stays for any orientation other than Portrait or Landscape, such as
					// BestFit.
					pdfPrinterSettings.PageOrientation = PDF.PdfPrintPageOrientation.Auto;

					if (m_page.Setup.Orientation == PageSetup.SetupOrientation.Portrait)
					{
						pdfPrinterSettings.PageOrientation = PDF.PdfPrintPageOrientation.Portrait;
					}
					else if (m_page.Setup.Orientation == PageSetup.SetupOrientation.Landscape)
					{
						pdfPrinterSettings.PageOrientation = PDF.PdfPrintPageOrientation.Landscape;
					}

					// Colour is used only when the printer supports it and the setup is neither
					// BlackWhite nor Gray.
					if (printerSettings.SupportsColor)
					{
						m_bColor = true;
						if (m_page.Setup.Color == PageSetup.SetupColor.BlackWhite || m_page.Setup.Color == PageSetup.SetupColor.Gray)
						{
							m_bColor = false;
						}
					}
					else
					{
						m_bColor = false;
					}

					printerSettings.Copies = (short)m_page.Copies;

					// Must run before Print, because the watermark and stamp code called during
					// Print reads m_scale.
					SetScale(m_page, ref pdfPrinterSettings);

					// The handler is attached only around Print and then removed, so it does not
					// stay attached to the processor after the call.
					this.m_documentProcessor.QueryPageSettings += new PDF.PdfQueryPageSettingsEventHandler(OnQueryPageSettings);
					this.m_documentProcessor.Print(pdfPrinterSettings);
					this.m_documentProcessor.QueryPageSettings -= new PDF.PdfQueryPageSettingsEventHandler(OnQueryPageSettings);
				}
			}
			return img;
		}

		private void OnQueryPageSettings(object sender, PDF.PdfQueryPageSettingsEventArgs e)
		{
			if (!m_bColor)
				e.PageSettings.Color = false;
			else
				e.PageSettings.Color = true;

			// Width and height are truncated to int; RawKind is copied as well as the name and
			// dimensions.
			System.Drawing.Printing.PaperSize paperSize = new System.Drawing.Printing.PaperSize(m_PaperSize.PaperName, (int)m_PaperSize.Width, (int)m_PaperSize.Height);
			paperSize.RawKind = m_PaperSize.RawKind;
			e.PageSettings.PaperSize = paperSize;

			if (m_page.Watermark.Enabled || m_page.Stamp.Enabled)
			{
				// Watermark and stamp share one graphics object, which is then added to the
				// foreground of the page being printed; e.PageNumber is 1-based, hence the minus
				// one.
				using (PDF.PdfGraphics pdfGraphics = this.m_documentProcessor.CreateGraphics())
				{
					if (m_page.Watermark.Enabled)
						AddWatermark(m_page, pdfGraphics, m_page.Watermark, e);

					if (m_page.Stamp != null && m_page.Stamp.Enabled)
						AddStamp(m_page, pdfGraphics, m_page.Stamp, e);

					pdfGraphics.AddToPageForeground(m_documentProcessor.Document.Pages[e.PageNumber - 1], 100, 100);
				}
			}
		}

		private void SetScale(Page page, ref PDF.PdfPrinterSettings pdfPrinterSettings)
		{
			// Fit is the default, so a setup scale not matched below, such as Fit, prints fitted.
			pdfPrinterSettings.ScaleMode = PDF.PdfPrintScaleMode.Fit;

			if (page.Setup.Scale == PageSetup.SetupScale.ScalePercentage)
			{
				pdfPrinterSettings.ScaleMode = PDF.PdfPrintScaleMode.CustomScale;
				// The setup value is multiplied by 100, so 0.5 becomes 50 percent.
				pdfPrinterSettings.Scale = (float)(page.Setup.ScalePercentage * 100);
			}
			else if (page.Setup.Scale == PageSetup.SetupScale.None)
			{
				pdfPrinterSettings.ScaleMode = PDF.PdfPrintScaleMode.ActualSize;
			}
			else if (page.Setup.Scale == PageSetup.SetupScale.Scale1_2)
			{
				pdfPrinterSettings.ScaleMode = PDF.PdfPrintScaleMode.CustomScale;
				pdfPrinterSettings.Scale = 50;
			}
			else if (page.Setup.Scale == PageSetup.SetupScale.Scale1_4)
			{
				pdfPrinterSettings.ScaleMode = PDF.PdfPrintScaleMode.CustomScale;
				pdfPrinterSettings.Scale = 25;
			}
			else if (page.Setup.Scale == PageSetup.SetupScale.Scale1_8)
			{
				pdfPrinterSettings.ScaleMode = PDF.PdfPrintScaleMode.CustomScale;
				pdfPrinterSettings.Scale = 12.5f;
			}
			else if (page.Setup.Scale == PageSetup.SetupScale.Scale1_10)
			{
				pdfPrinterSettings.ScaleMode = PDF.PdfPrintScaleMode.CustomScale;
				pdfPrinterSettings.Scale = 10;
			}
			else if (page.Setup.Scale == PageSetup.SetupScale.Scale1_16)
			{
				pdfPrinterSettings.ScaleMode = PDF.PdfPrintScaleMode.CustomScale;
				pdfPrinterSettings.Scale = 6.25f;
			}
			else if (page.Setup.Scale == PageSetup.SetupScale.Scale1_20)
			{
				pdfPrinterSettings.ScaleMode = PDF.PdfPrintScaleMode.CustomScale;
				pdfPrinterSettings.Scale = 5;
			}
			else if (page.Setup.Scale == PageSetup.SetupScale.Scale1_30)
			{
				pdfPrinterSettings.ScaleMode = PDF.PdfPrintScaleMode.CustomScale;
				// 1:30 gives 100/30, about 3.33 percent.
				pdfPrinterSettings.Scale = 100f / 30;
			}
			else if (page.Setup.Scale == PageSetup.SetupScale.Scale1_40)
			{
				pdfPrinterSettings.ScaleMode = PDF.PdfPrintScaleMode.CustomScale;
				pdfPrinterSettings.Scale = 2.5f;
			}
			else if (page.Setup.Scale == PageSetup.SetupScale.Scale1_50)
			{
				pdfPrinterSettings.ScaleMode = PDF.PdfPrintScaleMode.CustomScale;
				pdfPrinterSettings.Scale = 2;
			}
			else if (page.Setup.Scale == PageSetup.SetupScale.Scale1_100)
			{
				pdfPrinterSettings.ScaleMode = PDF.PdfPrintScaleMode.CustomScale;
				pdfPrinterSettings.Scale = 1;
			}
			else if (page.Setup.Scale == PageSetup.SetupScale.Plus2)
			{
				pdfPrinterSettings.ScaleMode = PDF.PdfPrintScaleMode.CustomScale;
				pdfPrinterSettings.Scale = 200;
			}
			else if (page.Setup.Scale == PageSetup.SetupScale.Plus4)
			{
				pdfPrinterSettings.ScaleMode = PDF.PdfPrintScaleMode.CustomScale;
				pdfPrinterSettings.Scale = 400;
			}
			else if (page.Setup.Scale == PageSetup.SetupScale.Plus8)
			{
				pdfPrinterSettings.ScaleMode = PDF.PdfPrintScaleMode.CustomScale;
				pdfPrinterSettings.Scale = 800;
			}
			else if (page.Setup.Scale == PageSetup.SetupScale.Plus10)
			{
				pdfPrinterSettings.ScaleMode = PDF.PdfPrintScaleMode.CustomScale;
				pdfPrinterSettings.Scale = 1000;
			}
			else if (page.Setup.Scale == PageSetup.SetupScale.Plus100)
			{
				pdfPrinterSettings.ScaleMode = PDF.PdfPrintScaleMode.CustomScale;
				pdfPrinterSettings.Scale = 10000;
			}

			if (pdfPrinterSettings.ScaleMode == PDF.PdfPrintScaleMode.CustomScale)
			{
				// Converts percent to a factor, so 50 gives 0.5; Fit and ActualSize leave m_scale
				// at its previous value.
				m_scale = pdfPrinterSettings.Scale/100;
			}
		}

		private void AddWatermark(Page page, PDF.PdfGraphics graphics, Watermark watermark, PDF.PdfQueryPageSettingsEventArgs e)
		{
			string text = watermark.Text;
			// The size is divided by 1000 and used in inches, so 500 gives a 0.5 inch font.
			float fontSize =  (((int)watermark.Size) / 1000.0f);
			Drawing.Color textColor = watermark.Color;
			Drawing.Font font = new Drawing.Font(watermark.Font, fontSize, Drawing.FontStyle.Bold, Drawing.GraphicsUnit.Inch);

			// BlackWhite and Gray setups override the watermark colour.
			if (page.Setup.Color == PageSetup.SetupColor.BlackWhite)
			{
				textColor = Drawing.Color.Black;
			}
			else if (page.Setup.Color == PageSetup.SetupColor.Gray)
			{
				textColor = Drawing.Color.Gray;
			}

			Drawing.SizeF stringSize = graphics.MeasureString(text, font, PDF.PdfStringFormat.GenericDefault, 100, 100);
			double width = stringSize.Width;
			double height = stringSize.Height;

			double rotateAngle = 0;
			double x = 0;
			double y = 0;
			if (watermark.Location == Watermark.WatermarkLocation.Sheet)
			{
				// sheet margin is not correct, so at least restore PDF margin
				double width_margin = 2.0f;    
				float top_margin_offset = 0.0f;
				// When the scale is not Fit and the scaled page matches the paper within 2 units,
				// in either orientation, the text is lifted by the hard top margin divided by the
				// scale. At scale 1, with an 850 by 1100 page on 850 by 1100 paper, the lift
				// equals HardMarginY.
				if (m_page.Setup.Scale != PageSetup.SetupScale.Fit)
				{
					if ((System.Math.Abs(e.PageSize.Width  * m_scale - e.PageSettings.PaperSize.Width) < width_margin &&
						 System.Math.Abs(e.PageSize.Height * m_scale - e.PageSettings.PaperSize.Height) < width_margin) ||
						(System.Math.Abs(e.PageSize.Width  * m_scale - e.PageSettings.PaperSize.Height) < width_margin&&
						 System.Math.Abs(e.PageSize.Height * m_scale - e.PageSettings.PaperSize.Width) < width_margin))
					{
						top_margin_offset = (float)e.PageSettings.HardMarginY * (1.0f / m_scale);
					}
				}

				// A sheet watermark is centred horizontally and sits on the bottom edge, raised by
				// the offset.
				x = (e.PageSize.Width - width) / 2;
				y = (e.PageSize.Height - height - top_margin_offset);
			}
			else
			{
				if (watermark.Orientation == Watermark.WatermarkOrientation.Diagonal)
				{
					// The angle follows the page diagonal upward: for an 800 by 600 page,
					// atan2(600, 800) is about 36.87 degrees, so the text rotates by -36.87.
					rotateAngle = 0 - System.Math.Atan2(e.PageSize.Height, (double)e.PageSize.Width) * 180 / System.Math.PI;
					double d = System.Math.Sqrt(e.PageSize.Width * e.PageSize.Width + e.PageSize.Height * e.PageSize.Height);
					// The rotated text spans width·W/d across and width·H/d up, so this origin
					// centres it. For 800 by 600 (d = 1000) and a text width of 200, x = (800 -
					// 160) / 2 = 320 and y = (600 + 120 - height) / 2.
					x = (e.PageSize.Width - width * e.PageSize.Width / d) / 2;
					y = (e.PageSize.Height + width * e.PageSize.Height / d - height) / 2;
				}
				else
				{
					x = (e.PageSize.Width - width) / 2;
					y = (e.PageSize.Height - height) / 2;
				}
			}

			if (watermark.Orientation == Watermark.WatermarkOrientation.Horizontal)
			{
				Drawing.PointF location = new Drawing.PointF((float)x, (float)y);
				// Alpha 100 of 255 makes the watermark translucent.
				graphics.DrawString(text, font, new Drawing.SolidBrush(Drawing.Color.FromArgb(100, textColor)), location);
			}
			else
			{
				// The rotation and translation are undone in reverse order, so the stamp drawn
				// next on the same graphics uses plain page coordinates.
				graphics.TranslateTransform((float)x, (float)y);      
				graphics.RotateTransform((float)rotateAngle);
				graphics.DrawString(text, font, new Drawing.SolidBrush(Drawing.Color.FromArgb(100, textColor)), new Drawing.Point(0, 0));
				graphics.RotateTransform((float)(-rotateAngle));
				graphics.TranslateTransform((float)(-x), (float)(-y));  
			}
		}

		private void AddStamp(Page page, PDF.PdfGraphics graphics, Stamp stamp, PDF.PdfQueryPageSettingsEventArgs e)
		{
			// The stamp text is built from the page by PrinterUtil and not taken from the stamp
			// settings.
			string text = PrinterUtil.GetFormattedStamp(page);
			float fontSize = (((int)stamp.Size) / 1000.0f);
			Drawing.Color textColor = stamp.Color;
			Drawing.Font font = new Drawing.Font(stamp.Font, fontSize, Drawing.FontStyle.Regular, Drawing.GraphicsUnit.Inch);

			if (page.Setup.Color == PageSetup.SetupColor.BlackWhite)
			{
				textColor = Drawing.Color.Black;
			}
			else if (page.Setup.Color == PageSetup.SetupColor.Gray)
			{
				textColor = Drawing.Color.Gray;
			}

			Drawing.SizeF stringSize = graphics.MeasureString(text, font, PDF.PdfStringFormat.GenericDefault, 100, 100);
			double width = stringSize.Width;
			double height = stringSize.Height;

			double width_margin = 2.0f;
			float x_margin_offset = 0.0f;
			float top_margin_offset = 0.0f;
			// Same fill-the-paper test as the sheet watermark, but it also shifts the stamp in
			// from the hard left margin.
			if (m_page.Setup.Scale != PageSetup.SetupScale.Fit)
			{
				if ((System.Math.Abs(e.PageSize.Width  * m_scale - e.PageSettings.PaperSize.Width) < width_margin
					&& System.Math.Abs(e.PageSize.Height * m_scale - e.PageSettings.PaperSize.Height) < width_margin) ||
					(System.Math.Abs(e.PageSize.Width  * m_scale - e.PageSettings.PaperSize.Height) < width_margin &&
					 System.Math.Abs(e.PageSize.Height * m_scale - e.PageSettings.PaperSize.Width) < width_margin))
				{
					x_margin_offset = (float)e.PageSettings.HardMarginX * (1.0f / m_scale);
					top_margin_offset = (float)e.PageSettings.HardMarginY * (1.0f / m_scale);
				}
			}

			if (stamp.Orientation == Stamp.StampOrientation.Horizontal)
			{
				// Each corner places the text box inside the page: right corners subtract the text
				// width and lower corners subtract the text height.
				Drawing.PointF loc = new Drawing.PointF();
				switch (stamp.Location)
				{
					case Stamp.StampLocation.Upper_Left:
						loc = new Drawing.PointF(x_margin_offset, top_margin_offset);
						break;
					case Stamp.StampLocation.Lower_Left:
						loc = new Drawing.PointF(x_margin_offset, (float)(e.PageSize.Height - height - top_margin_offset));
						break;
					case Stamp.StampLocation.Upper_Right:
						loc = new Drawing.PointF((float)(e.PageSize.Width - width - x_margin_offset), top_margin_offset);
						break;
					case Stamp.StampLocation.Lower_Right:
						loc = new Drawing.PointF((float)(e.PageSize.Width - width - x_margin_offset), (float)(e.PageSize.Height - height - top_margin_offset));
						break;
				}
				graphics.DrawString(text, font, new Drawing.SolidBrush(textColor), loc);
			}
			else 
			{
				float x = 0;
				float y = 0;
				// After the -90 degree rotation the text runs upward from its origin and its
				// height extends to the right. Upper positions therefore start at width plus the
				// offset so the text ends at the top margin, and right positions subtract the text
				// height from the page width.
				switch (stamp.Location)
				{
					case Stamp.StampLocation.Upper_Left:
						x = x_margin_offset;
						y = (float)(width + top_margin_offset);
						break;
					case Stamp.StampLocation.Lower_Left:
						x = x_margin_offset;
						y = (float)e.PageSize.Height - top_margin_offset;
						break;
					case Stamp.StampLocation.Upper_Right:
						x = (float)(e.PageSize.Width - height - x_margin_offset);
						y = (float)(width + top_margin_offset);
						break;
					case Stamp.StampLocation.Lower_Right:
						x = (float)(e.PageSize.Width - height - x_margin_offset);
						y = (float)e.PageSize.Height - top_margin_offset;
						break;
				}
				graphics.TranslateTransform(x, y);
				graphics.RotateTransform(-90);
				graphics.DrawString(text, font, new Drawing.SolidBrush(textColor), new Drawing.Point(0,0));
				// Undoes the rotation, then the translation, leaving the shared graphics unchanged
				// for later drawing.
				graphics.RotateTransform(90);
				graphics.TranslateTransform(-x, -y);
			}	
		}
	}
}
