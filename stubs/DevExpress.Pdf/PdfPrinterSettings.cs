// Stand-in for DevExpress.Pdf's print settings and page-settings event: the printer settings, the
// pages to print, their orientation and scaling.
using System.Drawing;
using System.Drawing.Printing;

namespace DevExpress.Pdf
{
    public enum PdfPrintScaleMode { Fit, ActualSize, CustomScale }

    public enum PdfPrintPageOrientation { Auto, Portrait, Landscape }

    public class PdfPrinterSettings
    {
        public PdfPrinterSettings()
        {
            Settings = new PrinterSettings();
            ScaleMode = PdfPrintScaleMode.Fit;
            Scale = 100;
        }

        public PrinterSettings Settings { get; private set; }

        /// <summary> One-based numbers of the pages to print; all pages when empty. </summary>
        public int[] PageNumbers { get; set; }

        public PdfPrintPageOrientation PageOrientation { get; set; }

        public PdfPrintScaleMode ScaleMode { get; set; }

        /// <summary> The percentage for PdfPrintScaleMode.CustomScale. </summary>
        public float Scale { get; set; }
    }

    public delegate void PdfQueryPageSettingsEventHandler(object sender, PdfQueryPageSettingsEventArgs e);

    public class PdfQueryPageSettingsEventArgs : QueryPageSettingsEventArgs
    {
        public PdfQueryPageSettingsEventArgs(PageSettings pageSettings, int pageNumber, SizeF pageSize)
            : base(pageSettings)
        {
            PageNumber = pageNumber;
            PageSize = pageSize;
        }

        /// <summary> One-based number of the page about to print. </summary>
        public int PageNumber { get; private set; }

        /// <summary> The page's size in points. </summary>
        public SizeF PageSize { get; private set; }
    }

    public class PdfStringFormat
    {
        public static PdfStringFormat GenericDefault { get { return new PdfStringFormat(); } }
    }
}
