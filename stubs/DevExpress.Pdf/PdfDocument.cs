// Stand-in for DevExpress.Pdf's document model: the pages of a loaded PDF and their crop boxes (in
// points, 72 per inch), read with PDFsharp.
using System.Collections.Generic;

namespace DevExpress.Pdf
{
    public class PdfDocument
    {
        internal PdfDocument(string path, IList<PdfPage> pages)
        {
            Path = path;
            Pages = pages;
        }

        internal string Path { get; private set; }

        public IList<PdfPage> Pages { get; private set; }
    }

    public class PdfPage
    {
        internal PdfPage(int index, PdfRectangle cropBox)
        {
            Index = index;
            CropBox = cropBox;
            Foreground = new List<PdfGraphics.Operation>();
        }

        internal int Index { get; private set; }

        public PdfRectangle CropBox { get; private set; }

        /// <summary> What PdfGraphics.AddToPageForeground put on the page, drawn over its content when printed. </summary>
        internal List<PdfGraphics.Operation> Foreground { get; private set; }
    }

    public class PdfRectangle
    {
        public PdfRectangle(double left, double bottom, double right, double top)
        {
            Left = left;
            Bottom = bottom;
            Right = right;
            Top = top;
        }

        public double Left { get; private set; }
        public double Bottom { get; private set; }
        public double Right { get; private set; }
        public double Top { get; private set; }
        public double Width { get { return Right - Left; } }
        public double Height { get { return Top - Bottom; } }
    }
}
