using System;
using System.Collections.Generic;
using System.IO;
using Connectivity.Common.BatchPlot;

namespace Connectivity.Explorer.ExtensionHandlerInventor
{
    /// <summary>
    /// Prints an Inventor document through Inventor's PrintManager, using the page's device, size
    /// and copy count.
    /// </summary>
    public class InventorDefaultPrintHandler : InventorPrintHandler
    {
        public override void Print(Page setup)
        {
            SetProjectFile(setup);

            Inventor.Document doc = (Inventor.Document)OpenInventorDocument(setup.File.FullName, null, true);

            // Can't remove the invert papersize check other wise some strange behavior will occur.
            // e.g. print Detail_Plot_File_3.dwg will cause Inventor to print Assembly01.iam which
            // isn't the case.
            doc.PrintManager.Printer = setup.Device;
            // The paper size is set from the page first, then the custom height and width in
            // millimetres, then reassigned to itself. This order must be kept, or the wrong
            // document may print.
            doc.PrintManager.PaperSize = InventorPrintHandler.GetPaperSize(setup);

            doc.PrintManager.PaperHeight = PrinterUtil.ThousandthInchToMillimeter(setup.Size.Height, 1, MidpointRounding.AwayFromZero);
            doc.PrintManager.PaperWidth = PrinterUtil.ThousandthInchToMillimeter(setup.Size.Width, 1, MidpointRounding.AwayFromZero);
            doc.PrintManager.PaperSize = doc.PrintManager.PaperSize;

            doc.PrintManager.NumberOfCopies = setup.Copies;

            doc.PrintManager.SubmitPrint();

            CloseInventorDocument((Inventor._Document)doc);

            // Restores the project file that was active before SetProjectFile.
            SetFileLocationsFile(m_previousProjectFile);
        }

        public override bool Supports(PrintHandlerCapabilities cap)
        {
            if ((cap == PrintHandlerCapabilities.OnlyFiles) || (cap == PrintHandlerCapabilities.Sheets))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Gets the pages or list of pages to be printed for the given FileInfo object.
        /// </summary>
        /// <param name="fi">The FileInfo object</param>
        /// <returns>List of pages or page layouts that can be printed for the given object</returns>
        public override System.Collections.Generic.List<Page> Pages(System.IO.FileInfo fi)
        {
            // Returns a single unnamed sheet that uses the document's printer if it is installed,
            // otherwise the default printer, with that printer's default paper size.
            List<Page> ret = new List<Page>();

            Page page = new Page(fi, BatchPlot.DefaultPrintHandler.NO_NAME_SHEET);

            Inventor.ApprenticeServerDocument doc = InventorApprentice.Open(fi.FullName);

            if (!PrinterUtil.IsPrinterInstalled(doc.PrintManager.Printer))
            {
                page.Device = PrinterUtil.DefaultPrinter;
            }
            else
            {
                page.Device = doc.PrintManager.Printer;
            }

            //Request the default paperSize of the current device
            page.Size = PrinterUtil.GetDefaultPaperSize(page.Device);
            ret.Add(page);

            // The document is closed explicitly only on Apprentice major versions above 11.
            if (InventorApprentice.SoftwareVersion.Major > 11)
            {
                doc.Close();
            }

            InventorApprentice.Close();
            return ret;

        }
    }
}
