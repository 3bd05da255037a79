using System.Collections.Generic;
using System.Drawing.Printing;

namespace PrintUtil
{
    /// <summary> The printers installed on this machine. </summary>
    public class PrintInfo
    {
        public List<Printer> printers()
        {
            List<Printer> result = new List<Printer>();
            foreach (string name in PrinterSettings.InstalledPrinters)
                result.Add(new Printer(name));
            return result;
        }
    }
}
