/*
 * Prints Word documents for a batch-plot pipeline through one lazily created Word automation
 * instance, and reports each document's print defaults as a single page. Pages opens a file
 * read-only, reads its paper size, orientation and Word's active printer, matches the size against
 * that printer's papers, and closes the file unsaved. Print reopens the file, applies the page's
 * orientation and size, draws any stamp and watermark into each distinct header, optionally fits
 * it to pages, switches Word's printer, prints, and closes without saving. Many Word calls are
 * wrapped in a wait-and-retry pattern, and the shape builders resume at the step that failed.
 * Dispose quits the Word instance that Print and Pages share through App.
 */
using System;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Reflection;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Security.Cryptography;
using PrintingServices = Connectivity.Common.BatchPlot.PrinterUtil;

namespace Connectivity.Explorer.ExtensionHandler.Office
{
	#region WordPrintHandler Class

	public class WordPrintHandler : Connectivity.Common.BatchPlot.IPrintHandler, IDisposable
	{
		#region Private Fields

		/// <summary>
		/// The Word instance shared by Print, Pages and every helper. App creates it on first use;
		/// Dispose quits and clears it, after which App starts a fresh one.
		/// </summary>
		private Microsoft.Office.Interop.Word._Application m_application = null;
		/// <summary>
		/// The document Print opened. SetPapeOrient, SetPageSize and TurnOffTrack work on it, and
		/// Print's finally block closes it without saving.
		/// </summary>
		private Microsoft.Office.Interop.Word._Document m_printDoc = null;

		public const string DOC_EXTENSION = ".doc";
		public const string RTF_EXTESION = ".rtf";

		#endregion

		public WordPrintHandler()
		{
		}

		#region Destructor

		/// <summary>
		/// Quits Word without saving anything still open, then clears the field so a later call
		/// through App starts a new instance. The null check makes a second call do nothing.
		/// </summary>
		public void Dispose()
		{
			if( m_application != null )
			{
				object saveChanges = Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges;
				object missing = System.Reflection.Missing.Value;
				m_application.Quit( ref saveChanges, ref missing , ref missing );
				m_application = null;
			}
		}

		#endregion



		#region Print Method

		/// <summary>
		/// Opens the page's file read-only, reshapes it to the page's orientation and size, adds
		/// stamp and watermark, and prints page.Copies copies on page.Device. The file is then
		/// closed unsaved, so none of these changes are written back.
		/// </summary>
		public void Print(Connectivity.Common.BatchPlot.Page page)
		{
			object missing = System.Reflection.Missing.Value;
			object true_value = true;
			object false_value = false;
			
			try
			{
              
				object address = page.File.FullName;
                
				// Alerts and screen updating are turned off while the document is opened and
				// changed; screen updating is turned back on in the finally block.
				App.DisplayAlerts = Microsoft.Office.Interop.Word.WdAlertLevel.wdAlertsNone;
				App.ScreenUpdating = false;
				// Open Microsoft Office Word Document.
				m_printDoc = App.Documents.OpenOld( ref address, ref missing, ref true_value, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing );
				// Starts as landscape and switches to portrait unless the page asks for landscape.
				// page.Size holds hundredths of an inch with the shorter side as Width, as Pages
				// stores it.
				Microsoft.Office.Interop.Word.WdOrientation paperOrient = Microsoft.Office.Interop.Word.WdOrientation.wdOrientLandscape;
				float xinches = (float)(page.Size.Width / 100);
				float yinches = (float)(page.Size.Height / 100);

				// For landscape the sides are swapped so Word's page width gets the longer side: a
				// 1100 x 1700 size gives 11 x 17 inches in portrait and 17 x 11 in landscape.
				if( page.Setup.Orientation != Connectivity.Common.BatchPlot.PageSetup.SetupOrientation.Landscape )
				{
					paperOrient = Microsoft.Office.Interop.Word.WdOrientation.wdOrientPortrait;
				}
				else
				{
					xinches = (float)(page.Size.Height/100);
					yinches = (float)(page.Size.Width/100);
				}
				// Orientation is set before the size, so the explicit width and height written
				// next are the ones left on the document.
				SetPapeOrient(paperOrient);
				SetPageSize(xinches, yinches);

				// Stamp may be null and is checked first. page.Watermark must be non-null here,
				// and an empty watermark text turns the watermark off.
				bool useStamp = page.Stamp != null && page.Stamp.Enabled;
				bool useWaterMark = page.Watermark.Enabled && !Connectivity.Common.StringUtils.IsNullOrEmpty(page.Watermark.Text);

				if( useStamp || useWaterMark)
				{
					AddCustomInformation(useStamp, useWaterMark, page);
				}
			}
			catch( Exception ex )
			{
				throw ex;
			}

			try 
			{ 
				// Fit scaling is best effort: any error from FitToPages is swallowed, and printing
				// goes on with the current layout.
				if(page.Setup.Scale == Connectivity.Common.BatchPlot.PageSetup.SetupScale.Fit)
				{
					m_printDoc.FitToPages();
				}
			}
			catch 
			{ 
			}
			
			//
			// Print page.
			//
			try
			{
				object copies = page.Copies;
				// The system default printer is remembered and set back after printing, so Word's
				// active printer ends as the system default, not as whatever it was before.
				string originalDevice =PrintingServices.DefaultPrinter;
				SetPrinter(page.Device);
				// Background false makes the call wait until Word has finished printing instead of
				// returning at once. The eleventh argument (PrintToFile) is false, and copies
				// comes from page.Copies.
				m_printDoc.PrintOutOld(
					ref false_value, //Background, 
					ref false_value, //Append,
					ref missing, 
					ref missing, 
					ref missing,
					ref missing, 
					ref missing,
					ref copies, 
					ref missing, 
					ref missing, 
					ref false_value,
					ref missing,
					ref missing, 
					ref missing
				);
				SetPrinter(originalDevice);
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				if(m_printDoc != null)
				{
					// Pauses two seconds, then re-enables screen updating and closes with
					// SaveChanges false, so the size, orientation and shapes added here never
					// reach the file.
					Thread.Sleep(2000);
					App.ScreenUpdating = true;
					m_printDoc.Close( ref false_value, ref missing, ref missing );
				}
			}
		}

		#endregion

		#region GetPaperKind Method

		/// <summary>
		/// Maps Word's paper size enum to System.Drawing's PaperKind by matching names. Anything
		/// not listed, including wdPaperCustom, becomes PaperKind.Custom. Pages uses the result
		/// only to learn whether the sheet is metric or inch.
		/// </summary>
		private PaperKind GetPaperKind( Microsoft.Office.Interop.Word.WdPaperSize paperSize )
		{
			switch( paperSize )
			{
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperLetter:
					return PaperKind.Letter;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperLetterSmall:
					return PaperKind.LetterSmall;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperNote:
					return PaperKind.Note;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaper10x14:
					return PaperKind.Standard10x14;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaper11x17:
					return PaperKind.Standard11x17;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperA3:
					return PaperKind.A3;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperA4:
					return PaperKind.A4;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperA4Small:
					return PaperKind.A4Small;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperA5:
					return PaperKind.A5;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperB4:
					return PaperKind.B4;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperB5:
					return PaperKind.B5;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperCSheet:
					return PaperKind.CSheet;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperDSheet:
					return PaperKind.DSheet;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelope9:
					return PaperKind.Number9Envelope;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelope10:
					return PaperKind.Number10Envelope;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelope11:
					return PaperKind.Number11Envelope;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelope12:
					return PaperKind.Number12Envelope;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelope14:
					return PaperKind.Number14Envelope;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelopeB4:
					return PaperKind.B4Envelope;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelopeB5:
					return PaperKind.B5Envelope;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelopeB6:
					return PaperKind.B6Envelope;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelopeC3:
					return PaperKind.C3Envelope;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelopeC4:
					return PaperKind.C4Envelope;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelopeC5:
					return PaperKind.C5Envelope;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelopeC6:
					return PaperKind.C6Envelope;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelopeC65:
					return PaperKind.C65Envelope;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelopeDL:
					return PaperKind.DLEnvelope;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelopeItaly:
					return PaperKind.ItalyEnvelope;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelopeMonarch:
					return PaperKind.MonarchEnvelope;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelopePersonal:
					return PaperKind.PersonalEnvelope;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperESheet:
					return PaperKind.ESheet;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperExecutive:
					return PaperKind.Executive;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperFanfoldLegalGerman:
					return PaperKind.GermanLegalFanfold;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperFanfoldStdGerman:
					return PaperKind.GermanStandardFanfold;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperFanfoldUS:
					return PaperKind.USStandardFanfold;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperFolio:
					return PaperKind.Folio;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperLegal:
					return PaperKind.Legal;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperLedger:
					return PaperKind.Ledger;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperQuarto:
					return PaperKind.Quarto;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperStatement:
					return PaperKind.Statement;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperTabloid:
					return PaperKind.Tabloid;
				case Microsoft.Office.Interop.Word.WdPaperSize.wdPaperCustom:
					return PaperKind.Custom;
				default:
					return PaperKind.Custom;
			}
		}

		#endregion

		#region Supports Method

		/// <summary>
		/// Returns whether print handler supports specified capability.
		/// </summary>
		/// <param name="cap">Capability to check.</param>
		/// <returns>Returns whether print handler supports specified capability.</returns>
		public bool Supports(Connectivity.Common.BatchPlot.PrintHandlerCapabilities cap)
		{
			// Eight capabilities are reported as supported: orientation, scale, copies, default
			// values, color mode, sheet size, watermark and stamp. Every other value returns
			// false.
			switch(cap)
			{
				case Connectivity.Common.BatchPlot.PrintHandlerCapabilities.Orientation:
				case Connectivity.Common.BatchPlot.PrintHandlerCapabilities.Scale:
				case Connectivity.Common.BatchPlot.PrintHandlerCapabilities.Copies:
				case Connectivity.Common.BatchPlot.PrintHandlerCapabilities.DefaultValues:
				case Connectivity.Common.BatchPlot.PrintHandlerCapabilities.ColorMode:
				case Connectivity.Common.BatchPlot.PrintHandlerCapabilities.SheetSize:
				case Connectivity.Common.BatchPlot.PrintHandlerCapabilities.Watermark:
				case Connectivity.Common.BatchPlot.PrintHandlerCapabilities.Stamp:
					return true;
				default:
					return false;
			}
		}

		#endregion
		#region Pages Method

		/// <summary>
		/// Reads pages from Word document.
		/// </summary>
		/// <param name="fi">Word document.</param>
		/// <returns>List of Page objects.</returns>
		public List<Connectivity.Common.BatchPlot.Page> Pages(FileInfo fi)
		{
			// The returned list always holds exactly one Page for the whole document, whatever its
			// page count. That page starts with the no-name sheet label.
			List<Connectivity.Common.BatchPlot.Page> pages = new List<Connectivity.Common.BatchPlot.Page>();
			Connectivity.Common.BatchPlot.Page page = new Connectivity.Common.BatchPlot.Page(fi, Explorer.BatchPlot.DefaultPrintHandler.NO_NAME_SHEET);

			object missing = System.Reflection.Missing.Value;
			object true_value = true;
			object address = fi.FullName;
			try
			{
                
				App.DisplayAlerts = Microsoft.Office.Interop.Word.WdAlertLevel.wdAlertsNone;
				// Opened read-only. The reads below go through App.ActiveDocument and rely on this
				// just-opened document being the active one.
				Microsoft.Office.Interop.Word._Document tempDoc = App.Documents.OpenOld( ref address, ref missing, ref true_value, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing );
				#region Get Printer
				// Device is Word's active printer with its port part removed, falling back to the
				// system default when that name is not installed. It must be set before the size
				// match below, which looks up this device's papers.
				string printerName = Connectivity.Common.BatchPlot.PrinterUtil.GetPrinterNameWithoutPort( App.ActivePrinter );
				if( Connectivity.Common.BatchPlot.PrinterUtil.IsPrinterInstalled( printerName ) )
				{
					page.Device = printerName;
				}
				else
				{
					page.Device = Connectivity.Common.BatchPlot.PrinterUtil.DefaultPrinter;
				}
				#endregion
				// Page size in hundredths of an inch: a Letter page of 612 x 792 points is 8.5 x
				// 11 inches, giving 850 x 1100. Min and max store the shorter side as width, so a
				// landscape 1100 x 850 is also kept as 850 x 1100.
				double dblWidth = App.PointsToInches(App.ActiveDocument.PageSetup.PageWidth) *100;
				double dblHeight = App.PointsToInches(App.ActiveDocument.PageSetup.PageHeight) *100;
				page.Size = new Connectivity.Common.BatchPlot.PaperSize(System.Math.Min(dblWidth, dblHeight), System.Math.Max(dblWidth, dblHeight));
				Microsoft.Office.Interop.Word.WdPaperSize paperSzKind = App.ActiveDocument.PageSetup.PaperSize;
				Connectivity.Common.BatchPlot.PaperSize.Measurement meas =
					Connectivity.Common.BatchPlot.PrinterUtil.GetPaperKindMeasurement( GetPaperKind( paperSzKind) );
				// Inch is the default; only a paper kind that the utility reports as Metric
				// switches the sheet label to metric units.
				bool isInch = true;
				if( meas == Connectivity.Common.BatchPlot.PaperSize.Measurement.Metric )
				{
					isInch = false;
				}

				// The sheet-size label is built from the size read from Word, before that size is
				// replaced by the printer-matched one below. Only its unit flag is overridden by
				// the paper-kind check.
				Connectivity.Common.BatchPlot.SheetSize mySheetSize =
					Connectivity.Common.BatchPlot.PrinterUtil.GetSheetSize(page.Size.MeasureWidth, page.Size.MeasureHeight, page.Size.IsInch, Thread.CurrentThread.CurrentCulture.NumberFormat);
				mySheetSize.IsInch = isInch;
				page.Setup.SheetSize = mySheetSize.ToString();

				// Replaces the size with a paper of the device that the delegate judges equal,
				// meaning both sides are within 5 hundredths of an inch. So 850 x 1100 matches 853
				// x 1098 but not 856 x 1100.
				page.Size = Connectivity.Common.BatchPlot.PrinterUtil.GetPrinterCompatiblePaperSize(
					page.Device,
					page.Size,
					new Connectivity.Common.BatchPlot.MatchPaperSize(
					delegate(
					Connectivity.Common.BatchPlot.PaperSize sizeA,
					Connectivity.Common.BatchPlot.PaperSize sizeB
					)
					{
						return ((Math.Abs(sizeA.Width - sizeB.Width) < 5) &&
							( Math.Abs( sizeA.Height - sizeB.Height) < 5 )) ;
					}
					)
					);
				if( App.ActiveDocument.PageSetup.Orientation == Microsoft.Office.Interop.Word.WdOrientation.wdOrientLandscape )
				{
					page.Setup.Orientation = Connectivity.Common.BatchPlot.PageSetup.SetupOrientation.Landscape;
				}
				else
				{
					page.Setup.Orientation = Connectivity.Common.BatchPlot.PageSetup.SetupOrientation.Portrait;
				}
				// Defaults offered for the page are the printer's default color and plain scaling
				// rather than Fit, so Print skips FitToPages unless a caller changes the scale.
				page.Setup.Color = Connectivity.Common.BatchPlot.PageSetup.SetupColor.Default;
				page.Setup.Scale = Connectivity.Common.BatchPlot.PageSetup.SetupScale.Scale;
				pages.Add(page);
				object saveOption = Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges;
				// Closed without saving; the Word instance itself stays alive for later calls
				// until Dispose.
				tempDoc.Close( ref saveOption, ref missing, ref missing );
				return pages;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		#endregion

		#region GetRelatedFiles Method

		public System.Collections.Generic.Dictionary<Connectivity.Services.Document.FileVersion, System.Collections.Generic.List<Connectivity.Services.Document.FileVersion>> GetRelatedFiles(List<Connectivity.Services.Document.FileVersion> files, bool useRelatedDwf, Connectivity.Common.BatchPlot.PlotableObjectSettings settings)
		{
			return Explorer.BatchPlot.DefaultRelatedFileVersionHandler.GetRelatedFiles(files, useRelatedDwf);
		}

		#endregion

		#region GetReferencedFiles Method

		public System.Collections.Generic.Dictionary<Connectivity.Services.Document.FileVersion, System.Collections.Generic.List<Connectivity.Services.Document.FileVersion>> GetReferencedFiles(List<Connectivity.Services.Document.FileVersion> files, bool useRelatedDwf, Connectivity.Common.BatchPlot.PlotableObjectSettings settings)
		{
			// Delegates the whole lookup to the shared default handler with all three arguments.
			return Explorer.BatchPlot.DefaultRelatedFileVersionHandler.GetReferencedFiles(files, useRelatedDwf, settings);
		}

		#endregion

		#region GetPlotPreviewProvider Method

		public Type GetPlotPreviewProvider(Connectivity.Common.BatchPlot.Page page)
		{
			// Every page uses the default preview provider; the page argument does not change the
			// result.
			return typeof( Explorer.BatchPlot.DefaultPlotPreviewProvider );
		}

		#endregion

		#region GetExtraDevices
		/// <summary>
		/// Gets extra devices that should be used for batch plotting of specific page.
		/// </summary>
		/// <returns>Returns list of device names that should be used for batch plotting extra devices.</returns>
		public List<string> GetExtraDevices()
		{
			// Returns null rather than an empty list, so callers must handle null here and in
			// GetPlotStyles.
			return null;
		}
		#endregion

		#region GetPlotStyles

		public List<string> GetPlotStyles()
		{
			return null;
		}

		#endregion

		#region PreDownload Method
		/// <param name="resolveSettings">Resolving settings.</param>
		/// <param name="virtualToLocalPathMap">Virtual to local path map.</param>
		public void PreDownload(Connectivity.Request.Document.Currency.FileResolutionSettings resolveSettings, Dictionary<string, string> virtualToLocalPathMap)
		{
		}

		#endregion

		#region App Private Property
		/// <summary>
		/// Returns Microsoft Office Word application object.
		/// </summary>
		private Microsoft.Office.Interop.Word.Application App
		{
			// Creates the Word instance on first access and reuses it afterwards. Any failure
			// while creating or casting it is replaced by an exception carrying the
			// office-installation-required resource message.
			get
			{
				try 
				{
					if(m_application == null)
					{
						m_application = new Microsoft.Office.Interop.Word.ApplicationClass();
					}
					return (Microsoft.Office.Interop.Word.Application)m_application; 
				}
				catch
				{
					throw new Exception(Resource.officeInstallationRequired);
				}
			}
		}
		#endregion Name

		#region Word Private Methods
		/// <summary>
		/// Adds the stamp and watermark to each distinct header of the open document. The stamp
		/// text comes from the page's formatted stamp; if that is null or empty, the stamp is
		/// dropped and only the watermark, if enabled, is drawn.
		/// </summary>
		private void AddCustomInformation(bool useStamp, bool useWaterMark, Connectivity.Common.BatchPlot.Page page)
		{
			// Get the unescaped format, if all the macros are null, then we
			// turn off the stamp
			string macroString = useStamp ? PrintingServices.GetFormattedStamp(page) : null;
			if (Connectivity.Common.StringUtils.IsNullOrEmpty(macroString))
			{
				useStamp = false;
			}
			// Sizes are stored in thousandths of an inch: a size of 250 gives 0.25 inch, which
			// InchesToPoints turns into 18 points. The stamp size is computed only when a stamp
			// will be drawn.
			float stampFontSize = useStamp ? DelayConvetToPoints((int)page.Stamp.Size / 1000f) : 0f;

			float waterMarkFontSize = DelayConvetToPoints((int)page.Watermark.Size / 1000f);

			// The word document's pages can have many "headerView", since the document can have
			// different headers for odd/even pages, default language, section in the document etc.
			// To make sure that stamp/watermark is set correctly. Put stamp/watermark on all the
			// linked headers. 
			bool endOfView = false;
			bool firstPageIsOn = false, evenPageIsOn = false;
            bool isHeaderIsOn = false;
            // Revision tracking is switched off first so the shapes added below are plain edits
            // rather than tracked insertions.
            TurnOffTrack();
            // Walks the header views one by one. GetHeaderFooter enters the current view, the
            // shapes are added there, and GetNextHeaderView moves on until it can go no further.
            while (!endOfView)
			{
				Microsoft.Office.Interop.Word.HeaderFooter header = GetHeaderFooter();

				bool isEmptyView = true;
				// Each header kind (primary, first page, even pages) gets shapes the first time it
				// is met. After that it gets them again only when the header exists with its own
				// content instead of being linked to the previous section, so linked headers,
				// which share content, are not stamped twice. Other indexes leave the view empty.
				switch (header.Index)
				{
					case Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterPrimary:
						if (!isHeaderIsOn || (header.Exists && !header.LinkToPrevious))
						{
							isHeaderIsOn = true;
							isEmptyView = false;
						}
						break;

					case Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage:
						if (!firstPageIsOn || (header.Exists && !header.LinkToPrevious))
						{
							firstPageIsOn = true;
							isEmptyView = false;
						}
						break;

					case Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages:
						if (!evenPageIsOn || (header.Exists && !header.LinkToPrevious))
						{
							evenPageIsOn = true;
							isEmptyView = false;
						}
						break;
				}

				if (!isEmptyView)
				{
					if (useStamp)
					{
						AddStamp(header, page, macroString, stampFontSize);
					}
					
					if (useWaterMark)
					{
						AddWatermark(header, page, waterMarkFontSize);
					}

					
				}

				// Returns true once Word can no longer move to a next header, which ends the loop.
				endOfView = GetNextHeaderView();
			}
		}

		/// <summary>
		/// Builds a WordArt watermark in the header as a resumable sequence of steps. A step
		/// advances step only when it succeeds; a failure waits two seconds and retries from that
		/// same step. After four failures the method returns without throwing, leaving the shape
		/// only partly set up.
		/// </summary>
		private void AddWatermark(Microsoft.Office.Interop.Word.HeaderFooter header, Connectivity.Common.BatchPlot.Page page, float waterMarkFontSize)
		{
			object missing = System.Reflection.Missing.Value;

			Microsoft.Office.Interop.Word.Shape wordShape = null;
            int step = 0;
			int count = 0;

			// For example, if step 3 throws, count becomes 1, and the next pass skips steps 0 to 2
			// and tries step 3 again. All eleven steps (0 to 10) must succeed for the loop to
			// finish early.
			while (step < 11 && count < 4)
			{
				try
				{
					if (step == 0)
					{
						wordShape = header.Shapes.AddTextEffect(
							Microsoft.Office.Core.MsoPresetTextEffect.msoTextEffect1,
							page.Watermark.Text,
							page.Watermark.Font,
							waterMarkFontSize,
							Microsoft.Office.Core.MsoTriState.msoFalse,
							Microsoft.Office.Core.MsoTriState.msoFalse,
							0, 0,
							ref missing
							);
						++step;
					}
					// Each pass waits one second after the create step, before the remaining steps
					// run.
					Thread.Sleep(1000);
					if (step == 1)
					{
						wordShape.Select(ref missing);
						++step;
					}
					if (step == 2)
					{
						wordShape.Line.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;
						++step;
					}
					if (step == 3)
					{
						wordShape.Fill.Solid();
						wordShape.Fill.Visible = Microsoft.Office.Core.MsoTriState.msoTrue;
						wordShape.Fill.Transparency = (float)0.5;
						// Word takes colors as R + G*256 + B*65536: a color of (0, 128, 255) gives
						// 0 + 32768 + 16711680 = 16744448.
						wordShape.Fill.ForeColor.RGB = page.Watermark.Color.R +
																	page.Watermark.Color.G * 256 +
																	page.Watermark.Color.B * 65536;
						++step;
					}
					if (step == 4)
					{
						if (page.Watermark.Location ==
								Connectivity.Common.BatchPlot.Watermark.WatermarkLocation.Center &&
								page.Watermark.Orientation ==
								Connectivity.Common.BatchPlot.Watermark.WatermarkOrientation.Rotated)
						{
							// Only a centered watermark with Rotated orientation is turned, to 315
							// degrees; every other combination stays level.
							wordShape.Rotation = 315;
						}
						++step;
					}
					if (step == 5)
					{
						wordShape.LockAspectRatio = Microsoft.Office.Core.MsoTriState.msoTrue;
						++step;
					}
					if (step == 6)
					{
						wordShape.WrapFormat.Side = Microsoft.Office.Interop.Word.WdWrapSideType.wdWrapBoth;
						wordShape.WrapFormat.Type = Microsoft.Office.Interop.Word.WdWrapType.wdWrapNone;
						wordShape.WrapFormat.AllowOverlap = -1;
						++step;
					}
					if (step == 7)
					{
						wordShape.RelativeHorizontalPosition = Microsoft.Office.Interop.Word.WdRelativeHorizontalPosition.wdRelativeHorizontalPositionMargin;
						wordShape.RelativeVerticalPosition = Microsoft.Office.Interop.Word.WdRelativeVerticalPosition.wdRelativeVerticalPositionMargin;
						++step;
					}
					if (step == 8)
					{
						// The horizontal value is the same for every watermark location; the
						// vertical one in the next step differs only between Center and all other
						// locations.
						wordShape.Left = -999995;
						++step;
					}
					if (step == 9)
					{
						if (page.Watermark.Location ==
							Connectivity.Common.BatchPlot.Watermark.WatermarkLocation.Center)
						{
							wordShape.Top = -999995;
						}
						else
						{
							wordShape.Top = -999997;
						}
						++step;
					}
					if (step == 10)
					{
						object collapseDirection = Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseStart;
						// Collapses the selection made in step 1 to its start point.
						App.Selection.Collapse(ref collapseDirection);
						++step;
					}
				}
				catch
				{
					Thread.Sleep(2000);
					count++;
				}
			}
		}

		/// <summary>
		/// Builds the stamp text box with the same resumable step scheme as AddWatermark, here
		/// thirteen steps (0 to 12) and up to four failures. For vertical stamps it then shifts the
		/// box sideways by its own width.
		/// </summary>
		private void AddStamp(Microsoft.Office.Interop.Word.HeaderFooter header, Connectivity.Common.BatchPlot.Page page, string stampMark, float fontSize)
		{
			object missing = System.Reflection.Missing.Value;
			Microsoft.Office.Interop.Word.Selection stampInfo = null;

			Microsoft.Office.Interop.Word.Shape stampShape = null;
			int step = 0;
			int count = 0;

			while (step < 13 && count < 4)
			{
				try
				{
					if (step == 0)
					{
						// The box starts at 1 x 1 point; step 5 turns on AutoSize so it grows to
						// fit the stamp text.
						stampShape = header.Shapes.AddTextbox(
							Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationHorizontal,
							0, 0, 1, 1,
							ref missing
							);
						++step;
					}
					Thread.Sleep(1000);
					if (step == 1)
					{
						
						stampShape.Select(ref missing);
					   // The selection is kept so step 12 can set paragraph alignment on the
					   // selected box.
					   stampInfo = App.Selection;
						++step;
					}
					if (step == 2)
					{
						stampShape.TextFrame.TextRange.Text = stampMark;
						++step;
					}
					if (step == 3)
					{
						stampShape.TextFrame.Orientation = page.Stamp.Orientation ==
																			Connectivity.Common.BatchPlot.Stamp.StampOrientation.Horizontal ?
																			Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationHorizontal :
																			Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationUpward;

						stampShape.TextFrame.MarginLeft = 0;
						stampShape.TextFrame.MarginRight = 0;
						stampShape.TextFrame.MarginTop = 0;
						stampShape.TextFrame.MarginBottom = 0;
						++step;
					}
					if (step == 4)
					{

						stampShape.TextFrame.TextRange.Font.Name = page.Stamp.Font;
						stampShape.TextFrame.TextRange.Font.Size = fontSize;
						// Same packing as the watermark color: R + G*256 + B*65536.
						stampShape.TextFrame.TextRange.Font.Color =
							(Microsoft.Office.Interop.Word.WdColor)(page.Stamp.Color.R + page.Stamp.Color.G * 256 + page.Stamp.Color.B * 65536);
						++step;
					}
					if (step == 5)
					{

						// WordWrap 0 keeps the text on one line, and AutoSize -1 (true in Office's
						// tri-state) sizes the box to its text.
						stampShape.TextFrame.WordWrap = 0;
						stampShape.TextFrame.AutoSize = -1;
						++step;
					}
					if (step == 6)
					{


						stampShape.Line.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;
						stampShape.Line.Weight = 0;
						++step;
					}
					if (step == 7)
					{
						stampShape.WrapFormat.AllowOverlap = -1;
						stampShape.WrapFormat.Side = Microsoft.Office.Interop.Word.WdWrapSideType.wdWrapBoth;
						stampShape.WrapFormat.Type = Microsoft.Office.Interop.Word.WdWrapType.wdWrapNone;
						++step;
					}
					if (step == 8)
					{
						stampShape.RelativeHorizontalPosition = Microsoft.Office.Interop.Word.WdRelativeHorizontalPosition.wdRelativeHorizontalPositionMargin;
						if (page.Stamp.Orientation ==
							Connectivity.Common.BatchPlot.Stamp.StampOrientation.Vertical)
						{
							// Vertical stamps are placed against the margin vertically; horizontal
							// ones are placed against the page.
							stampShape.RelativeVerticalPosition =Microsoft.Office.Interop.Word.WdRelativeVerticalPosition.wdRelativeVerticalPositionMargin;
						}
						else
						{
							stampShape.RelativeVerticalPosition = Microsoft.Office.Interop.Word.WdRelativeVerticalPosition.wdRelativeVerticalPositionPage;
						}
						++step;
					}
					if (step == 9)
					{
						// Left and Right locations share one horizontal value and all other
						// locations share another. In step 10, Top and Left share one vertical
						// value and the rest share the other.
						stampShape.Left = page.Stamp.Location ==
															Connectivity.Common.BatchPlot.Stamp.StampLocation.Left ||
															page.Stamp.Location ==
															Connectivity.Common.BatchPlot.Stamp.StampLocation.Right ?
															-999996 :
															-999998;
						++step;
					}
					if (step == 10)
					{
						stampShape.Top = page.Stamp.Location ==
														 Connectivity.Common.BatchPlot.Stamp.StampLocation.Top ||
														 page.Stamp.Location ==
														 Connectivity.Common.BatchPlot.Stamp.StampLocation.Left ?
														 -999999 :
														 -999997;
						++step;
					}
					if (step == 11)
					{
						// Sends the box behind the text so it does not cover document content.
						stampShape.ZOrder(Microsoft.Office.Core.MsoZOrderCmd.msoSendBehindText);
						++step;
					}

					if (step == 12)
					{
						// The second assignment replaces the first, leaving the paragraph at
						// JustifyLow.
						stampInfo.ParagraphFormat.Alignment = Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphJustifyHi;
						stampInfo.ParagraphFormat.Alignment = Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphJustifyLow;
						if (page.Stamp.Orientation ==
												Connectivity.Common.BatchPlot.Stamp.StampOrientation.Horizontal)
						{
							float increment = 0.0f;

							// Horizontal stamps are nudged 20 points down for Top or Left
							// locations and 20 points up otherwise.
							increment = page.Stamp.Location ==
								Connectivity.Common.BatchPlot.Stamp.StampLocation.Top ||
								page.Stamp.Location == Connectivity.Common.BatchPlot.Stamp.StampLocation.Left ? 20 : -20;


							stampShape.IncrementTop(increment);
						}
						Thread.Sleep(1000);
						++step;
					}
				   
				}
				catch
				{
					Thread.Sleep(2000);
					count++;
					
				}
			}

			// Runs after the step loop whether or not every step succeeded. Vertical stamps move
			// right by their width plus 5 points for Left or Right locations and left by the same
			// amount otherwise, so a 40-point-wide box moves +45 or -45. A second failure here
			// propagates.
			if (page.Stamp.Orientation ==
					Connectivity.Common.BatchPlot.Stamp.StampOrientation.Vertical)
			{

				float increment = page.Stamp.Location ==
													Connectivity.Common.BatchPlot.Stamp.StampLocation.Left ||
													page.Stamp.Location ==
													Connectivity.Common.BatchPlot.Stamp.StampLocation.Right ?
													stampShape.Width + 5 :
													-stampShape.Width - 5;
				try
				{
					stampShape.IncrementLeft(increment);
				}
				catch
				{
					Thread.Sleep(2000);
					stampShape.IncrementLeft(increment);
				}
			}
		}

		#endregion

		#region DelayConvetToPoints
		/// <summary>
		/// Converts inches to points through Word (72 points per inch). It tries once more after
		/// two seconds if the first call fails, and a second failure propagates.
		/// </summary>
		private float DelayConvetToPoints(float inches)
		{

			float size = 0;
			try
			{
				size = App.InchesToPoints(inches);
			}
			catch
			{
				Thread.Sleep(2000);
				size = App.InchesToPoints(inches);
			}
			return size;
		}
		#endregion

		#region GetHeaderFooter
		/// <summary>
		/// Puts the active pane in print layout, seeks into the current page's header, and returns
		/// the header that holds the selection. On failure it waits two seconds and repeats the
		/// whole sequence once, letting a second failure propagate.
		/// </summary>
		private Microsoft.Office.Interop.Word.HeaderFooter GetHeaderFooter()
		{
			Microsoft.Office.Interop.Word.HeaderFooter header = null;

			try
			{
				App.ActiveWindow.ActivePane.View.Type =
					Microsoft.Office.Interop.Word.WdViewType.wdPrintView;
				App.ActiveWindow.ActivePane.View.SeekView =
					Microsoft.Office.Interop.Word.WdSeekView.wdSeekCurrentPageHeader;
				App.Selection.Select();
				header = App.Selection.HeaderFooter;
			}
			catch
			{
				Thread.Sleep(2000);
				App.ActiveWindow.ActivePane.View.Type =
					Microsoft.Office.Interop.Word.WdViewType.wdPrintView;
				App.ActiveWindow.ActivePane.View.SeekView =
					Microsoft.Office.Interop.Word.WdSeekView.wdSeekCurrentPageHeader;
				App.Selection.Select();
				header = App.Selection.HeaderFooter;
			}

			return header;
		}
		#endregion

		#region SetPrinter
		/// <summary>
		/// Sets Word's active printer by name, with one retry after two seconds; a second failure
		/// propagates out of Print.
		/// </summary>
		private void SetPrinter(string printer)
		{
			try
			{
				App.ActivePrinter = printer;
			}
			catch
			{
				Thread.Sleep(2000);
				App.ActivePrinter = printer;
			}
		}
		#endregion

		#region SetPageSize
		/// <summary>
		/// Inches become points before being written, so 11 by 17 inches become 792 by 1224 points.
		/// There is one retry after two seconds, as in the other helpers.
		/// </summary>
		private void SetPageSize(float widthInches, float heightInches)
		{
			try
			{
				m_printDoc.PageSetup.PageWidth = App.InchesToPoints(widthInches);
				m_printDoc.PageSetup.PageHeight = App.InchesToPoints(heightInches);
			}
			catch
			{
				Thread.Sleep(2000);
				m_printDoc.PageSetup.PageWidth = App.InchesToPoints(widthInches);
				m_printDoc.PageSetup.PageHeight = App.InchesToPoints(heightInches);
			}
		}
		#endregion

		#region SetPapeOrient
		/// <summary>
		/// Sets the open document's orientation with the same single-retry pattern.
		/// </summary>
		private void SetPapeOrient(Microsoft.Office.Interop.Word.WdOrientation orient)
		{
			try
			{
				m_printDoc.PageSetup.Orientation = orient;
			}
			catch
			{
				Thread.Sleep(2000);
				m_printDoc.PageSetup.Orientation = orient;
			}
		}
		#endregion

		#region GetNextHeaderView
		/// <summary>
		/// Returns false when the pane moved to the next header, and true when NextHeaderFooter
		/// fails, which AddCustomInformation treats as no more headers.
		/// </summary>
		private bool GetNextHeaderView()
		{
			try
			{
				App.ActiveWindow.ActivePane.View.NextHeaderFooter();
				return false;
			}
			catch
			{
				return true;
			}
		}
		#endregion

		#region TurnOffTrack
		/// <summary>
		/// Turns off revision tracking and revision display on the open document, with one retry
		/// after two seconds. If the retry also fails, the error is ignored only for a read-only
		/// document and rethrown otherwise.
		/// </summary>
		private void TurnOffTrack()
		{
            try
            {
                m_printDoc.TrackRevisions = false;
                m_printDoc.ShowRevisions = false;
            }
            catch
            {
                Thread.Sleep(2000);
                try
                {
                    m_printDoc.TrackRevisions = false;
                    m_printDoc.ShowRevisions = false;
                }
                catch
                {
                    if (!m_printDoc.ReadOnly)
                    {
                        throw;
                    }
                }

            }
        }

        #endregion
    }
    #endregion
}
