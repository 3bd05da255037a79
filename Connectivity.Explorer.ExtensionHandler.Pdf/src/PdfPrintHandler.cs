/*
 * Prints PDF files for batch plotting. Pages opens the file with the DevExpress
 * PdfDocumentProcessor and builds one Page for each PDF page, with the default printer, best-fit
 * orientation, fit scale and a paper size derived from the page's crop box. Print passes a Page to
 * PdfRenderPage, and the preview type is PdfPlotPreviewProvider. Related and referenced files come
 * from the default handler.
 */
using System.Collections.Generic;
using System.IO;
using PDF = DevExpress.Pdf;
using Connectivity.Explorer.BatchPlot;
using Connectivity.Request.Document.Currency;
using Connectivity.Services.Document;
using Connectivity.Common.BatchPlot;

namespace Connectivity.Explorer.ExtensionHandler.Pdf
{
	public class PdfPrintHandler : IPrintHandler
	{
		public PdfPrintHandler(){}

		public void Print(Page page)
		{
			PdfRenderPage renderPage = new PdfRenderPage(page);
			renderPage.Print();
		}

		public bool Supports(PrintHandlerCapabilities cap)
		{
			// Only the listed capabilities are reported; every other value returns false.
			if (cap == PrintHandlerCapabilities.Orientation
				|| cap == PrintHandlerCapabilities.Scale
				|| cap == PrintHandlerCapabilities.Color
				|| cap == PrintHandlerCapabilities.Copies
				|| cap == PrintHandlerCapabilities.StapleHorizontal
				|| cap == PrintHandlerCapabilities.StapleVertical
				|| cap == PrintHandlerCapabilities.Hole
				|| cap == PrintHandlerCapabilities.Watermark
				|| cap == PrintHandlerCapabilities.DisablePolylineAutoFill
				|| cap == PrintHandlerCapabilities.Stamp)
			{
				return true;
			}
			return false;
		}

		public List<Page> Pages(FileInfo fi)
		{
			List<Page> pages = new List<Page>();
			using (PDF.PdfDocumentProcessor pdfProcessor = new PDF.PdfDocumentProcessor())
			{
				pdfProcessor.LoadDocument(fi.FullName);
				PDF.PdfDocument pdfDocument = pdfProcessor.Document;

				if(pdfDocument != null)
				{
					// Counts from 1, so each sheet name carries a 1-based page number that
					// PdfRenderPage reads back from its digits.
					int i = 1;

					foreach (PDF.PdfPage pdfPage in pdfDocument.Pages)
					{
						Page p = new Page(fi, string.Format(Resource.PdfSheetName_Format, i++));
						p.Device = PrinterUtil.DefaultPrinter;
						p.Setup.Orientation = PageSetup.SetupOrientation.BestFit;
						p.Setup.Scale = PageSetup.SetupScale.Fit;
						p.Setup.Color = PageSetup.SetupColor.Default;

						// Crop box points (1/72 inch) become hundredths of an inch, with the
						// longer side as height: a 792 by 612 point page gives 850 wide by 1100
						// high.
						double maxWidth = System.Math.Max((pdfPage).CropBox.Height, (pdfPage).CropBox.Width) / 72.0 * 100.0;
						PaperSize pageSize = new PaperSize(System.Math.Min((pdfPage).CropBox.Height, (pdfPage).CropBox.Width) / 72.0 * 100.0, maxWidth);
						pageSize.OriginalPaperMeasurement = PaperSize.Measurement.MMs;
						SheetSize sheetSize = PrinterUtil.GetSheetSize(pageSize.MeasureWidth, pageSize.MeasureHeight, pageSize.IsInch, System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat);
						if (sheetSize != null)
						{
							sheetSize.IsInch = true;
							p.Setup.SheetSize = sheetSize.ToString();
						}
						// Two sizes count as the same paper when both width and height differ by
						// less than 5 units.
						p.Size = PrinterUtil.GetPrinterCompatiblePaperSize(p.Device, pageSize, delegate(PaperSize sizeA, PaperSize sizeB)
						{
							return System.Math.Abs(sizeA.Width - sizeB.Width) < 5.0 && System.Math.Abs(sizeA.Height - sizeB.Height) < 5.0;
						});

						pages.Add(p);
					}
				}
			}
			return pages;
		}

		public System.Type GetPlotPreviewProvider(Page page)
		{
			return typeof(PdfPlotPreviewProvider);
		}

		public Dictionary<FileVersion, List<FileVersion>> GetRelatedFiles(List<FileVersion> files, bool useRelatedDwf, PlotableObjectSettings settings)
		{
			return DefaultRelatedFileVersionHandler.GetRelatedFiles(files, useRelatedDwf);
		}

		public Dictionary<FileVersion, List<FileVersion>> GetReferencedFiles(List<FileVersion> files, bool useRelatedDwf, PlotableObjectSettings settings)
		{
			return DefaultRelatedFileVersionHandler.GetReferencedFiles(files, useRelatedDwf, settings);
		}

		public List<string> GetExtraDevices()
		{
			// Null here and in GetPlotStyles means no extra devices or plot styles.
			return null;
		}

		public List<string> GetPlotStyles()
		{
			return null;
		}

		/// <summary>
		/// No download preparation is needed for PDFs.
		/// </summary>
		public void PreDownload(FileResolutionSettings resolveSettings, Dictionary<string, string> virtualToLocalPathMap)
		{
		}		
	}
}
