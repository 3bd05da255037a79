/*
 * Lists presentation pages without opening the file: one unnamed-sheet page on the default printer
 * at that printer's default paper size, while printing is inherited from
 * InventorDefaultPrintHandler.
 */
using System.Collections.Generic;
using Connectivity.Common.BatchPlot;
using System.IO;

namespace Connectivity.Explorer.ExtensionHandlerInventor
{
    public class InventorPresentationPrintHandler : InventorDefaultPrintHandler
    {
        public override List<Page> Pages(FileInfo fi)
        {
            List<Page> ret = new List<Page>();
            Page page = new Page(fi, BatchPlot.DefaultPrintHandler.NO_NAME_SHEET);

            page.Device = PrinterUtil.DefaultPrinter;
            //Request the default paperSize of the current device
            page.Size = PrinterUtil.GetDefaultPaperSize(page.Device);
            ret.Add(page);

            return ret;

        }

    }
}
