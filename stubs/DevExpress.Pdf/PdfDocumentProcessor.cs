// Stand-in for DevExpress.Pdf's PdfDocumentProcessor. It loads a PDF with PDFsharp and knows its
// pages and their sizes. The PDF renderer is not rebuilt: a page bitmap is a blank sheet of the
// page's shape, and printing draws only what was added to a page's foreground. Printing to a file
// (PrinterSettings.PrintToFile) writes the chosen pages, foreground included, as a PDF file.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf.IO;
using SharpPage = PdfSharp.Pdf.PdfPage;
using SharpDocument = PdfSharp.Pdf.PdfDocument;

namespace DevExpress.Pdf
{
    public class PdfDocumentProcessor : IDisposable
    {
        public event PdfQueryPageSettingsEventHandler QueryPageSettings;

        public PdfDocument Document { get; private set; }

        public void LoadDocument(string path)
        {
            List<PdfPage> pages = new List<PdfPage>();
            using (SharpDocument document = PdfReader.Open(path, PdfDocumentOpenMode.Import))
            {
                for (int i = 0; i < document.PageCount; i++)
                {
                    SharpPage page = document.Pages[i];
                    PdfSharp.Pdf.PdfRectangle box = page.CropBox.IsEmpty ? page.MediaBox : page.CropBox;
                    pages.Add(new PdfPage(i, new PdfRectangle(box.X1, box.Y1, box.X2, box.Y2)));
                }
            }
            Document = new PdfDocument(path, pages);
        }

        public PdfGraphics CreateGraphics()
        {
            return new PdfGraphics();
        }

        /// <summary> A white bitmap of the page's shape whose longer side is largestEdgeLength pixels. </summary>
        public Bitmap CreateBitmap(int pageNumber, int largestEdgeLength)
        {
            PdfRectangle box = Document.Pages[pageNumber - 1].CropBox;
            double scale = largestEdgeLength / Math.Max(box.Width, box.Height);
            Bitmap bitmap = new Bitmap(Math.Max(1, (int)(box.Width * scale)), Math.Max(1, (int)(box.Height * scale)));
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                graphics.DrawRectangle(Pens.Gray, 0, 0, bitmap.Width - 1, bitmap.Height - 1);
            }
            return bitmap;
        }

        /// <summary>
        /// Unlike the DevExpress processor, which lays out each page by PageOrientation, ScaleMode
        /// and Scale, this stub reads only PageNumbers and the printer settings and ignores those
        /// three.
        /// </summary>
        public void Print(PdfPrinterSettings settings)
        {
            List<int> numbers = new List<int>();
            if (settings.PageNumbers != null && settings.PageNumbers.Length > 0)
                numbers.AddRange(settings.PageNumbers);
            else
                for (int i = 1; i <= Document.Pages.Count; i++)
                    numbers.Add(i);

            if (settings.Settings.PrintToFile)
                PrintToFile(numbers, settings.Settings);
            else
                PrintToPrinter(numbers, settings.Settings);
        }

        private PdfQueryPageSettingsEventArgs Query(int number, PrinterSettings printer)
        {
            PdfRectangle box = Document.Pages[number - 1].CropBox;
            PageSettings pageSettings = new PageSettings(printer);
            PdfQueryPageSettingsEventArgs e = new PdfQueryPageSettingsEventArgs(pageSettings, number, new SizeF((float)(box.Width / 72 * 100), (float)(box.Height / 72 * 100)));
            PdfQueryPageSettingsEventHandler handler = QueryPageSettings;
            if (handler != null)
                handler(this, e);
            return e;
        }

        private void PrintToPrinter(List<int> numbers, PrinterSettings printer)
        {
            using (PrintDocument document = new PrintDocument())
            {
                document.PrinterSettings = printer;
                document.DocumentName = Path.GetFileName(Document.Path);
                int next = 0;
                document.QueryPageSettings += (sender, e) =>
                {
                    PdfQueryPageSettingsEventArgs query = Query(numbers[next], printer);
                    e.PageSettings = query.PageSettings;
                };
                document.PrintPage += (sender, e) =>
                {
                    foreach (PdfGraphics.Operation operation in Document.Pages[numbers[next] - 1].Foreground)
                    {
                        System.Drawing.Drawing2D.GraphicsState state = e.Graphics.Save();
                        e.Graphics.ScaleTransform(100f / operation.DpiX, 100f / operation.DpiY);
                        e.Graphics.MultiplyTransform(operation.Transform);
                        using (SolidBrush brush = new SolidBrush(operation.Color))
                            e.Graphics.DrawString(operation.Text, operation.Font, brush, operation.Location);
                        e.Graphics.Restore(state);
                    }
                    next++;
                    e.HasMorePages = next < numbers.Count;
                };
                document.Print();
            }
        }

        private void PrintToFile(List<int> numbers, PrinterSettings printer)
        {
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new SystemFontResolver();
            using (SharpDocument source = PdfReader.Open(Document.Path, PdfDocumentOpenMode.Import))
            using (SharpDocument output = new SharpDocument())
            {
                for (int copy = 0; copy < Math.Max((short)1, printer.Copies); copy++)
                {
                    foreach (int number in numbers)
                    {
                        // Page settings that a QueryPageSettings handler chooses are dropped here,
                        // so each copied page keeps its own size, whereas the DevExpress processor
                        // prints with the settings the handler chose.
                        Query(number, printer);
                        SharpPage page = output.AddPage(source.Pages[number - 1]);
                        using (XGraphics graphics = XGraphics.FromPdfPage(page, XGraphicsPdfPageOptions.Append))
                        {
                            foreach (PdfGraphics.Operation operation in Document.Pages[number - 1].Foreground)
                            {
                                XGraphicsState state = graphics.Save();
                                graphics.ScaleTransform(72.0 / operation.DpiX, 72.0 / operation.DpiY);
                                float[] m = operation.Transform.Elements;
                                graphics.MultiplyTransform(new XMatrix(m[0], m[1], m[2], m[3], m[4], m[5]));
                                XFont font = new XFont(operation.Font.FontFamily.Name, operation.Font.SizeInPoints * operation.DpiY / 72.0, operation.Font.Bold ? XFontStyleEx.Bold : XFontStyleEx.Regular);
                                graphics.DrawString(operation.Text, font, new XSolidBrush(XColor.FromArgb(operation.Color.ToArgb())), operation.Location.X, operation.Location.Y, XStringFormats.TopLeft);
                                graphics.Restore(state);
                            }
                        }
                    }
                }
                output.Save(printer.PrintFileName);
            }
        }

        /// <summary>
        /// Empty in this stub, where LoadDocument leaves no file open; the DevExpress processor
        /// releases its loaded document here.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary> Gives PDFsharp the machine's fonts: the named family where its file is found, else a sans-serif one. </summary>
        private class SystemFontResolver : IFontResolver
        {
            private static readonly string[] s_folders = { "/usr/share/fonts", Environment.GetFolderPath(Environment.SpecialFolder.Fonts) };

            public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
            {
                return new FontResolverInfo(Find(familyName.Replace(" ", string.Empty) + (bold ? "-Bold" : string.Empty)) ?? Find("DejaVuSans" + (bold ? "-Bold" : string.Empty)) ?? Find("DejaVuSans") ?? Find(familyName));
            }

            public byte[] GetFont(string faceName)
            {
                return File.ReadAllBytes(faceName);
            }

            private static string Find(string name)
            {
                foreach (string folder in s_folders)
                {
                    if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                        continue;
                    foreach (string file in Directory.GetFiles(folder, name + ".ttf", SearchOption.AllDirectories))
                        return file;
                }
                return null;
            }
        }
    }
}
