// Stand-in for the host program itself (see HostApplication.cs): drawings of the plain host and
// printing. A drawing's sheets are the <Sheet> elements of its file (FRMxDocumentFile.Sheets); notes
// added to a sheet live while the document is open. There is no printer to drive: printing writes
// a print-out per copy, a text file naming the printer, paper, orientation, scale, colours, the
// sheet printed and the text of its notes, into the folder named by INVENTOR_PRINT_OUTPUT (else
// InventorPrint in the temporary folder).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Inventor
{
    public partial class HostDocument : DrawingDocument, ApprenticeServerDrawingDocument
    {
        private List<HostSheet> m_sheets;
        private int m_activeSheet = 1;
        private HostPrintManager m_printManager;

        internal List<HostSheet> SheetList
        {
            get { return m_sheets ?? (m_sheets = m_file.Sheets.Select(e => new HostSheet(this, e)).ToList()); }
        }

        public Sheets Sheets
        {
            get { return new HostSheets(SheetList); }
        }

        /// <summary>The sheet shown; null for a document without sheets.</summary>
        public Sheet ActiveSheet
        {
            get { return SheetList.Count == 0 ? null : SheetList[m_activeSheet - 1]; }
        }

        internal void Activate(HostSheet sheet)
        {
            m_activeSheet = SheetList.IndexOf(sheet) + 1;
        }

        public DrawingStylesManager StylesManager
        {
            get { return new HostStylesManager(); }
        }

        /// <summary>A drawing of the host saved as .dwg.</summary>
        public bool IsInventorDWG
        {
            get { return string.Equals(Path.GetExtension(FullFileName), ".dwg", StringComparison.OrdinalIgnoreCase); }
        }

        private HostPrintManager Printing
        {
            get { return m_printManager ?? (m_printManager = new HostPrintManager(this)); }
        }

        PrintManager Document.PrintManager
        {
            get { return Printing; }
        }

        ApprenticePrintManager ApprenticeServerDocument.PrintManager
        {
            get { return Printing; }
        }
    }

    public class HostSheets : Sheets
    {
        private readonly List<HostSheet> m_sheets;

        public HostSheets(List<HostSheet> sheets)
        {
            m_sheets = sheets;
        }

        public int Count
        {
            get { return m_sheets.Count; }
        }

        public Sheet this[int Index]
        {
            get { return m_sheets[Index - 1]; }
        }

        public IEnumerator GetEnumerator()
        {
            return m_sheets.GetEnumerator();
        }
    }

    public class HostSheet : Sheet, DrawingNotes
    {
        private readonly HostDocument m_doc;
        private readonly XElement m_stored;
        private readonly HostGeneralNotes m_notes = new HostGeneralNotes();

        public HostSheet(HostDocument doc, XElement stored)
        {
            m_doc = doc;
            m_stored = stored;
        }

        public string Name
        {
            get { return (string)m_stored.Attribute("Name") ?? string.Empty; }
        }

        public double Width
        {
            get { return (double?)m_stored.Attribute("Width") ?? 0; }
        }

        public double Height
        {
            get { return (double?)m_stored.Attribute("Height") ?? 0; }
        }

        /// <summary>As stored; else landscape when wider than high.</summary>
        public PageOrientationTypeEnum Orientation
        {
            get
            {
                PageOrientationTypeEnum orientation;
                if (Enum.TryParse((string)m_stored.Attribute("Orientation"), out orientation))
                    return orientation;
                return Width > Height ? PageOrientationTypeEnum.kLandscapePageOrientation : PageOrientationTypeEnum.kPortraitPageOrientation;
            }
        }

        public DrawingNotes DrawingNotes
        {
            get { return this; }
        }

        public GeneralNotes GeneralNotes
        {
            get { return m_notes; }
        }

        /// <summary>
        /// This stub always gives an empty list, whatever the sheet's stored element holds. In the
        /// host, a sheet's DrawingViews lists the views placed on it.
        /// </summary>
        public IEnumerable DrawingViews
        {
            get { return new object[0]; }
        }

        public void Activate()
        {
            m_doc.Activate(this);
        }
    }

    public class HostGeneralNotes : GeneralNotes
    {
        private readonly List<HostGeneralNote> m_notes = new List<HostGeneralNote>();

        public int Count
        {
            get { return m_notes.Count; }
        }

        /// <summary>
        /// TextStyle is ignored here, so every note carries only its position and formatted text.
        /// The host formats the note with the style it is given.
        /// </summary>
        public GeneralNote AddFitted(Point2d PlacementPoint, string FormattedText, object TextStyle = null)
        {
            HostGeneralNote note = new HostGeneralNote { Position = PlacementPoint, FormattedText = FormattedText };
            m_notes.Add(note);
            return note;
        }

        public IEnumerator GetEnumerator()
        {
            return m_notes.GetEnumerator();
        }
    }

    public class HostGeneralNote : GeneralNote
    {
        public string FormattedText { get; set; }

        /// <summary>The formatted text without its markup tags.</summary>
        public string Text
        {
            get { return System.Text.RegularExpressions.Regex.Replace(FormattedText ?? string.Empty, "<[^>]*>", string.Empty); }
        }

        public double Rotation { get; set; }
        public Color Color { get; set; }
        public Point2d Position { get; set; }
    }

    /// <summary>The host's one document style, "Note Text".</summary>
    public class HostStylesManager : DrawingStylesManager, TextStylesEnumerator, TextStyle
    {
        public TextStylesEnumerator TextStyles
        {
            get { return this; }
        }

        public int Count
        {
            get { return 1; }
        }

        public TextStyle this[object Index]
        {
            get
            {
                if (!Equals(Index, 1) && !Equals(Index, Name))
                    throw new ArgumentException("No text style " + Index);
                return this;
            }
        }

        public string Name
        {
            get { return "Note Text"; }
        }

        public StyleLocationEnum StyleLocation
        {
            get { return StyleLocationEnum.kDocumentStyleLocation; }
        }

        public IEnumerator GetEnumerator()
        {
            yield return this;
        }
    }

    public class HostPoint2d : Point2d
    {
        public double X { get; set; }
        public double Y { get; set; }
    }

    public class HostColor : Color
    {
        public byte Red { get; set; }
        public byte Green { get; set; }
        public byte Blue { get; set; }
        public double Opacity { get; set; }
    }

    public class HostTransientGeometry : TransientGeometry
    {
        public Point2d CreatePoint2d(double XCoord = 0, double YCoord = 0)
        {
            return new HostPoint2d { X = XCoord, Y = YCoord };
        }
    }

    public partial class HostTransientObjects
    {
        public Color CreateColor(byte Red, byte Green, byte Blue, double Opacity = 1)
        {
            return new HostColor { Red = Red, Green = Green, Blue = Blue, Opacity = Opacity };
        }
    }

    public partial class HostNameValueMap
    {
        public void Add(string Name, object Value)
        {
            m_values.Add(Name, Value);
        }
    }

    /// <summary>The print settings of a document and its print-outs (see the top of this file).</summary>
    public class HostPrintManager : DrawingPrintManager, ApprenticeDrawingPrintManager
    {
        private readonly HostDocument m_doc;
        private int m_fromSheet = 1;
        private int m_toSheet = int.MaxValue;

        public HostPrintManager(HostDocument doc)
        {
            m_doc = doc;
            // Printer starts empty here, so SubmitPrint throws until a printer name is set. In the
            // host, the print manager starts with the system's default printer.
            Printer = string.Empty;
            NumberOfCopies = 1;
            Scale = 1;
            PaperSize = PaperSizeEnum.kLetterPaperSize;
        }

        public string Printer { get; set; }
        public PaperSizeEnum PaperSize { get; set; }
        public double PaperHeight { get; set; }
        public double PaperWidth { get; set; }
        public int NumberOfCopies { get; set; }
        public PrintOrientationEnum Orientation { get; set; }
        public bool AllColorsAsBlack { get; set; }
        public PrintColorModeEnum ColorMode { get; set; }
        public PrintRangeEnum PrintRange { get; set; }
        public double Scale { get; set; }
        public PrintScaleModeEnum ScaleMode { get; set; }

        public void SetSheetRange(int FromSheet, int ToSheet)
        {
            m_fromSheet = FromSheet;
            m_toSheet = ToSheet;
        }

        public static string OutputFolder
        {
            get
            {
                string folder = System.Environment.GetEnvironmentVariable("INVENTOR_PRINT_OUTPUT");
                if (string.IsNullOrEmpty(folder))
                    folder = Path.Combine(Path.GetTempPath(), "InventorPrint");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>Writes the print-out of each sheet in the print range once per copy; a document without sheets prints as one page.</summary>
        public void SubmitPrint()
        {
            if (string.IsNullOrEmpty(Printer))
                throw new System.Runtime.InteropServices.COMException("No printer is set.");
            List<HostSheet> sheets = m_doc.SheetList;
            List<HostSheet> printed;
            if (sheets.Count == 0)
                printed = new List<HostSheet> { null };
            else if (PrintRange == PrintRangeEnum.kPrintCurrentSheet)
                printed = new List<HostSheet> { (HostSheet)m_doc.ActiveSheet };
            else if (PrintRange == PrintRangeEnum.kPrintSheetRange)
                printed = sheets.Where((s, i) => i + 1 >= m_fromSheet && i + 1 <= m_toSheet).ToList();
            else
                printed = sheets;
            string name = Path.GetFileNameWithoutExtension(m_doc.FullFileName);
            foreach (HostSheet sheet in printed)
            {
                string text = PrintOut(sheet);
                for (int copy = 1; copy <= Math.Max(1, NumberOfCopies); copy++)
                {
                    string file = name + (sheet == null ? string.Empty : "-" + sheet.Name) + "-" + copy + ".txt";
                    foreach (char c in Path.GetInvalidFileNameChars().Concat(new[] { ':' }))
                        file = file.Replace(c, '_');
                    System.IO.File.WriteAllText(Path.Combine(OutputFolder, file), text);
                }
            }
        }

        private string PrintOut(HostSheet sheet)
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            StringBuilder text = new StringBuilder();
            text.AppendLine("Printer: " + Printer);
            text.AppendLine("Document: " + m_doc.FullFileName);
            if (sheet != null)
                text.AppendLine(string.Format(c, "Sheet: {0} ({1} x {2} cm)", sheet.Name, sheet.Width, sheet.Height));
            text.AppendLine(string.Format(c, "Paper: {0} ({1} x {2} mm)", PaperSize, PaperWidth, PaperHeight));
            text.AppendLine("Orientation: " + Orientation);
            text.AppendLine(string.Format(c, "Scale: {0} {1}", ScaleMode, Scale));
            text.AppendLine("Colors: " + (AllColorsAsBlack ? "all black" : ColorMode.ToString()));
            if (sheet != null)
            {
                foreach (HostGeneralNote note in sheet.GeneralNotes)
                    text.AppendLine(string.Format(c, "Note at ({0:0.###}, {1:0.###}): {2}", note.Position.X, note.Position.Y, note.Text));
            }
            return text.ToString();
        }
    }

    public partial class HostDocuments
    {
        /// <summary>The options change nothing here: the plain host asks no questions on opening.</summary>
        public _Document OpenWithOptions(string FullDocumentName, NameValueMap Options, bool OpenVisible = true)
        {
            return Open(FullDocumentName, OpenVisible);
        }
    }

    /// <summary>The host as a server (no window): the application object serves as both.</summary>
    public partial class HostApplication : InventorServer
    {
        private readonly HostFileLocations m_fileLocations = new HostFileLocations();

        public TransientGeometry TransientGeometry
        {
            get { return new HostTransientGeometry(); }
        }

        public FileLocations FileLocations
        {
            get { return m_fileLocations; }
        }

        /// <summary>Closes the documents without saving.</summary>
        public void Quit()
        {
            OpenDocuments.Clear();
        }
    }

    public partial class HostGeneralOptions
    {
        public bool ShowStartupDialog { get; set; }
    }

    public partial class HostCommandManager
    {
        /// <summary>No command runs in the plain host, so there is none to stop.</summary>
        public void StopActiveCommand()
        {
        }
    }
}
