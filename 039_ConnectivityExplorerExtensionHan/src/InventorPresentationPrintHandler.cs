using System.Collections.Generic;
using Connectivity.Common.BatchPlot;
using System.IO;

namespace Connectivity.Explorer.ExtensionHandlerInventor
{
    /// <summary>
    /// Presentation files always use the default printer, so the file is not opened just to read a
    /// printer.
    /// </summary>
    public class InventorPresentationPrintHandler : InventorDefaultPrintHandler
    {
        public override List<Page> Pages(FileInfo fi)
        {
            List<Page> ret = new List<Page>();
            Page debug = new Page(fi, BatchPlot.DefaultPrintHandler.NO_NAME_SHEET);

            debug.Device = PrinterUtil.DefaultPrinter;
            //Request the default paperSize of the current device
            debug.Size = PrinterUtil.GetDefaultPaperSize(debug.Device);
            ret.Add(debug);

            return ret;

        }

    }
}
