// Stand-in for the spreadsheet host's interop (Microsoft.Office.Interop.Excel): the members the
// Office print handler (036) uses. Workbooks.Open reads back the spreadsheet XML that SaveAs
// writes; a sheet's page setup holds Letter portrait paper with the host's default margins; page
// breaks fall every 50 rows and 10 columns of the used cells; PrintOut writes the sheet's cells
// (one tab-separated line per row) per copy into the print folder (the folder named by
// OFFICE_PRINT_OUTPUT, else OfficePrint in the temp folder), named after the workbook, the sheet
// and the printer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Everything below only imitates the spreadsheet host: sheets come back as row-to-column value
    /// maps, a cell's Left and Top come from fixed 48-point columns and 15-point rows rather than
    /// real widths, and shapes, fills and fonts just hold the values given to them, with nothing
    /// drawn.
    /// </summary>
    public enum XlPageOrientation { xlPortrait, xlLandscape }

    /// <summary> Paper sizes numbered as the printer's paper kinds, since a printer's own paper number is used as one. </summary>
    public enum XlPaperSize
    {
        xlPaperLetter = PaperKind.Letter,
        xlPaperLetterSmall = PaperKind.LetterSmall,
        xlPaperTabloid = PaperKind.Tabloid,
        xlPaperLedger = PaperKind.Ledger,
        xlPaperLegal = PaperKind.Legal,
        xlPaperStatement = PaperKind.Statement,
        xlPaperExecutive = PaperKind.Executive,
        xlPaperA3 = PaperKind.A3,
        xlPaperA4 = PaperKind.A4,
        xlPaperA4Small = PaperKind.A4Small,
        xlPaperA5 = PaperKind.A5,
        xlPaperB4 = PaperKind.B4,
        xlPaperB5 = PaperKind.B5,
        xlPaperFolio = PaperKind.Folio,
        xlPaperQuarto = PaperKind.Quarto,
        xlPaper10x14 = PaperKind.Standard10x14,
        xlPaper11x17 = PaperKind.Standard11x17,
        xlPaperNote = PaperKind.Note,
        xlPaperEnvelope9 = PaperKind.Number9Envelope,
        xlPaperEnvelope10 = PaperKind.Number10Envelope,
        xlPaperEnvelope11 = PaperKind.Number11Envelope,
        xlPaperEnvelope12 = PaperKind.Number12Envelope,
        xlPaperEnvelope14 = PaperKind.Number14Envelope,
        xlPaperCsheet = PaperKind.CSheet,
        xlPaperDsheet = PaperKind.DSheet,
        xlPaperEsheet = PaperKind.ESheet,
        xlPaperEnvelopeDL = PaperKind.DLEnvelope,
        xlPaperEnvelopeC5 = PaperKind.C5Envelope,
        xlPaperEnvelopeC3 = PaperKind.C3Envelope,
        xlPaperEnvelopeC4 = PaperKind.C4Envelope,
        xlPaperEnvelopeC6 = PaperKind.C6Envelope,
        xlPaperEnvelopeC65 = PaperKind.C65Envelope,
        xlPaperEnvelopeB4 = PaperKind.B4Envelope,
        xlPaperEnvelopeB5 = PaperKind.B5Envelope,
        xlPaperEnvelopeB6 = PaperKind.B6Envelope,
        xlPaperEnvelopeItaly = PaperKind.ItalyEnvelope,
        xlPaperEnvelopeMonarch = PaperKind.MonarchEnvelope,
        xlPaperEnvelopePersonal = PaperKind.PersonalEnvelope,
        xlPaperFanfoldUS = PaperKind.USStandardFanfold,
        xlPaperFanfoldStdGerman = PaperKind.GermanStandardFanfold,
        xlPaperFanfoldLegalGerman = PaperKind.GermanLegalFanfold,
        xlPaperUser = PaperKind.Custom
    }

    public interface Application : _Application
    {
        new Workbooks Workbooks { get; }
        bool ScreenUpdating { get; set; }
        string ActivePrinter { get; set; }
        string Version { get; }
        LanguageSettings LanguageSettings { get; }
        double InchesToPoints(double inches);
    }

    public partial class ApplicationClass : Application
    {
        public bool ScreenUpdating { get; set; }
        /// <summary>
        /// A fixed name here, where the real host reports the printer currently chosen.
        /// </summary>
        public string ActivePrinter { get; set; } = "Default Printer on Ne00:";
        /// <summary>
        /// Always 16.0 here, where the real host reports its own installed version.
        /// </summary>
        public string Version { get { return "16.0"; } }
        public LanguageSettings LanguageSettings { get; } = new LanguageSettings();

        public double InchesToPoints(double inches)
        {
            return inches * 72d;
        }

        internal static string PrintFolder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("OFFICE_PRINT_OUTPUT");
                if (string.IsNullOrEmpty(folder))
                    folder = Path.Combine(Path.GetTempPath(), "OfficePrint");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }
    }

    public partial class Workbooks
    {
        /// <summary> Opens a workbook file written by SaveAs. </summary>
        public Workbook Open(string fileName, object updateLinks, object readOnly, object format, object password, object writeResPassword,
            object ignoreReadOnlyRecommended, object origin, object delimiter, object editable, object notify, object converter,
            object addToMru, object local, object corruptLoad)
        {
            // Every argument but the file name is ignored, so read-only, password and format
            // settings have no effect, unlike the real host.
            Workbook workbook = new Workbook(fileName);
            base.Add(workbook);
            return workbook;
        }

        public void Close()
        {
            Clear();
        }
    }

    public partial class Workbook
    {
        internal Workbook(string fileName)
        {
            FullName = fileName;
            XmlDocument document = new XmlDocument();
            document.Load(fileName);
            foreach (XmlElement sheetElement in document.SelectNodes("/Workbook/Worksheet"))
            {
                Worksheet sheet = new Worksheet { Name = sheetElement.GetAttribute("Name"), Workbook = this };
                foreach (XmlElement row in sheetElement.SelectNodes("Row"))
                    foreach (XmlElement cell in row.SelectNodes("Cell"))
                        sheet.Set(int.Parse(row.GetAttribute("Index")), int.Parse(cell.GetAttribute("Index")), cell.InnerText);
                m_sheets.Add(sheet);
            }
        }

        public string FullName { get; private set; }
        /// <summary>
        /// Always false here; the real host reports whether the workbook is shared.
        /// </summary>
        public bool MultiUserEditing { get { return false; } }

        public void ExclusiveAccess()
        {
        }

        /// <summary>
        /// Does nothing here: nothing is saved, and the workbook stays in Workbooks until
        /// Workbooks.Close, unlike the real host, which closes it.
        /// </summary>
        public void Close(object saveChanges, object fileName, object routeWorkbook)
        {
        }
    }

    public partial class Sheets : IEnumerable
    {
        public IEnumerator GetEnumerator()
        {
            return m_sheets.GetEnumerator();
        }
    }

    public partial class Worksheet
    {
        private const double ColumnWidth = 48d, RowHeight = 15d;

        internal Workbook Workbook { get; set; }

        public PageSetup PageSetup { get; } = new PageSetup();
        public Shapes Shapes { get; } = new Shapes();

        /// <summary> Cells are numbered from 1. </summary>
        public CellIndexer Cells
        {
            get { return new CellIndexer(this); }
        }

        public IEnumerable VPageBreaks
        {
            // Unlike the real host, breaks here ignore paper size, margins and zoom; with 25
            // columns used, breaks fall at columns 11 and 21.
            get { return Breaks(Rows.Count == 0 ? 0 : Rows.Values.Max(r => r.Keys.Max()), 10).Select(c => (object)new VPageBreak { Location = new Range(this, 1, c) }).ToList(); }
        }

        public IEnumerable HPageBreaks
        {
            get { return Breaks(Rows.Count == 0 ? 0 : Rows.Keys.Max(), 50).Select(r => (object)new HPageBreak { Location = new Range(this, r, 1) }).ToList(); }
        }

        private static IEnumerable<int> Breaks(int used, int step)
        {
            for (int at = step + 1; at <= used; at += step)
                yield return at;
        }

        internal double LeftOf(int column)
        {
            return (column - 1) * ColumnWidth;
        }

        internal double TopOf(int row)
        {
            return (row - 1) * RowHeight;
        }

        public void Activate()
        {
        }

        /// <summary> Writes the sheet's cells per copy into the print folder. </summary>
        public void PrintOut(object from, object to, object copies, object preview, object activePrinter, object printToFile, object collate, object prToFileName)
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<int, SortedDictionary<int, object>> row in Rows)
                text.AppendLine(string.Join("\t", row.Value.Values.Select(v => Convert.ToString(v))));
            string printer = Convert.ToString(activePrinter);
            foreach (char c in Path.GetInvalidFileNameChars())
                printer = printer.Replace(c, '_');
            string workbook = Workbook == null ? "Book" : Path.GetFileName(Workbook.FullName);
            // Only an int counts as a copy number here; any other value, including a missing one,
            // prints once. The range, preview, collate and file arguments are ignored, unlike the
            // real host.
            int count = copies is int ? (int)copies : 1;
            for (int copy = 1; copy <= count; copy++)
                File.WriteAllText(Path.Combine(ApplicationClass.PrintFolder, workbook + "." + Name + "." + printer + "." + copy + ".prn"), text.ToString());
        }
    }

    /// <summary> The sheet's Cells[row, column]. </summary>
    public class CellIndexer
    {
        private readonly Worksheet m_sheet;

        internal CellIndexer(Worksheet sheet)
        {
            m_sheet = sheet;
        }

        public object this[object row, object column]
        {
            get { return new Range(m_sheet, Convert.ToInt32(row), Convert.ToInt32(column)); }
        }
    }

    public partial class Range
    {
        internal Range(Worksheet sheet, int row, int column)
        {
            m_sheet = sheet;
            m_row1 = m_row2 = row;
            m_column1 = m_column2 = column;
        }

        public object Left { get { return m_sheet.LeftOf(m_column1); } }
        public object Top { get { return m_sheet.TopOf(m_row1); } }

        public object Select()
        {
            return true;
        }
    }

    public class VPageBreak
    {
        public Range Location { get; set; }
    }

    public class HPageBreak
    {
        public Range Location { get; set; }
    }

    /// <summary> Letter portrait paper with the host's default margins (in points). </summary>
    public class PageSetup
    {
        public XlPageOrientation Orientation { get; set; } = XlPageOrientation.xlPortrait;
        public XlPaperSize PaperSize { get; set; } = XlPaperSize.xlPaperLetter;
        public object FitToPagesTall { get; set; } = 1;
        public object FitToPagesWide { get; set; } = 1;
        public object Zoom { get; set; } = 100;
        public bool BlackAndWhite { get; set; }
        public double TopMargin { get; set; } = 54d;
        public double BottomMargin { get; set; } = 54d;
        public double LeftMargin { get; set; } = 50.4d;
        public double RightMargin { get; set; } = 50.4d;
        public double HeaderMargin { get; set; } = 21.6d;
        public double FooterMargin { get; set; } = 21.6d;
        public string LeftHeader { get; set; }
        public string RightHeader { get; set; }
        public string LeftFooter { get; set; }
        public string RightFooter { get; set; }
        public Graphic LeftHeaderPicture { get; } = new Graphic();
        public Graphic RightHeaderPicture { get; } = new Graphic();
        public Graphic LeftFooterPicture { get; } = new Graphic();
        public Graphic RightFooterPicture { get; } = new Graphic();
    }

    /// <summary> A header or footer picture; its size (in points) comes from the image file. </summary>
    public class Graphic
    {
        private string m_fileName;

        public string Filename
        {
            get { return m_fileName; }
            set
            {
                m_fileName = value;
                using (Image image = Image.FromFile(value))
                {
                    Width = (float)(image.Width / image.HorizontalResolution * 72f);
                    Height = (float)(image.Height / image.VerticalResolution * 72f);
                }
            }
        }

        public float Width { get; set; }
        public float Height { get; set; }
        public float CropRight { get; set; }
        public float CropTop { get; set; }
    }

    public class Shapes : List<Shape>
    {
        public Shape AddLine(float beginX, float beginY, float endX, float endY)
        {
            Shape shape = new Shape(this) { Left = beginX, Top = beginY, Width = endX - beginX, Height = endY - beginY };
            Add(shape);
            return shape;
        }

        public Shape AddTextEffect(MsoPresetTextEffect effect, string text, string fontName, float fontSize, MsoTriState fontBold,
            MsoTriState fontItalic, float left, float top)
        {
            // The size is a rough estimate from text length and font size; effect, font name, bold
            // and italic are ignored, unlike the real host, which lays out the text.
            Shape shape = new Shape(this) { Left = left, Top = top, Width = text.Length * fontSize * 0.6f, Height = fontSize * 1.2f };
            Add(shape);
            return shape;
        }
    }

    public class Shape
    {
        private readonly Shapes m_shapes;

        internal Shape(Shapes shapes)
        {
            m_shapes = shapes;
        }

        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public float Rotation { get; set; }
        public MsoTriState LockAspectRatio { get; set; }
        public FillFormat Fill { get; } = new FillFormat();
        public LineFormat Line { get; } = new LineFormat();
        public TextFrame2 TextFrame2 { get; } = new TextFrame2();

        public void Delete()
        {
            m_shapes.Remove(this);
        }
    }

    public class FillFormat
    {
        public MsoTriState Visible { get; set; }
        public float Transparency { get; set; }
        public ColorFormat ForeColor { get; } = new ColorFormat();

        public void Solid()
        {
        }
    }

    public class ColorFormat
    {
        public int RGB { get; set; }
    }

    public class LineFormat
    {
        public MsoTriState Visible { get; set; }
    }

    public class ShadowFormat
    {
        public MsoTriState Visible { get; set; }
    }

    public class TextFrame2
    {
        public TextRange2 TextRange { get; } = new TextRange2();
    }

    public class TextRange2
    {
        public Font2 Font { get; } = new Font2();
    }

    public class Font2
    {
        public FillFormat Fill { get; } = new FillFormat();
        public LineFormat Line { get; } = new LineFormat();
        public ShadowFormat Shadow { get; } = new ShadowFormat();
    }
}
