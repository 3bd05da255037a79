// Stand-in for the word processor's interop (Microsoft.Office.Interop.Word). No word processor runs
// here: the application opens a document file with a Letter portrait page setup, header shapes
// are plain records, and printing writes a copy of the document file per copy into the print
// folder (the folder named by OFFICE_PRINT_OUTPUT, else OfficePrint in the temp folder), named
// after the document and the active printer.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Models the word processor in memory. Documents.OpenOld checks the file and adds a Document,
    /// and the last one opened acts as ActiveDocument. Header shapes are records in the Selection's
    /// one HeaderFooter, and PrintOutOld copies the file into the folder from PrintFolder instead
    /// of printing. Most view and layout settings are only stored.
    /// </summary>
    public enum WdAlertLevel { wdAlertsNone, wdAlertsMessageBox, wdAlertsAll }
    public enum WdSaveOptions { wdDoNotSaveChanges, wdSaveChanges, wdPromptToSaveChanges }
    public enum WdOrientation { wdOrientPortrait, wdOrientLandscape }
    public enum WdWrapType { wdWrapSquare, wdWrapTight, wdWrapThrough, wdWrapNone, wdWrapTopBottom }
    public enum WdWrapSideType { wdWrapBoth, wdWrapLeft, wdWrapRight, wdWrapLargest }
    public enum WdViewType { wdNormalView, wdOutlineView, wdPrintView }
    public enum WdSeekView { wdSeekMainDocument, wdSeekPrimaryHeader, wdSeekCurrentPageHeader }
    public enum WdRelativeVerticalPosition { wdRelativeVerticalPositionMargin, wdRelativeVerticalPositionPage, wdRelativeVerticalPositionParagraph }
    public enum WdRelativeHorizontalPosition { wdRelativeHorizontalPositionMargin, wdRelativeHorizontalPositionPage, wdRelativeHorizontalPositionColumn }
    public enum WdParagraphAlignment { wdAlignParagraphLeft, wdAlignParagraphCenter, wdAlignParagraphRight, wdAlignParagraphJustify, wdAlignParagraphJustifyMed, wdAlignParagraphJustifyHi, wdAlignParagraphJustifyLow }
    public enum WdHeaderFooterIndex { wdHeaderFooterPrimary, wdHeaderFooterFirstPage, wdHeaderFooterEvenPages }
    public enum WdCollapseDirection { wdCollapseStart, wdCollapseEnd }
    public enum WdColor { wdColorAutomatic, wdColorBlack }

    public enum WdPaperSize
    {
        wdPaper10x14, wdPaper11x17, wdPaperLetter, wdPaperLetterSmall, wdPaperLegal, wdPaperExecutive,
        wdPaperA3, wdPaperA4, wdPaperA4Small, wdPaperA5, wdPaperB4, wdPaperB5, wdPaperCSheet,
        wdPaperDSheet, wdPaperESheet, wdPaperFanfoldLegalGerman, wdPaperFanfoldStdGerman, wdPaperFanfoldUS,
        wdPaperFolio, wdPaperLedger, wdPaperNote, wdPaperQuarto, wdPaperStatement, wdPaperTabloid,
        wdPaperEnvelope9, wdPaperEnvelope10, wdPaperEnvelope11, wdPaperEnvelope12, wdPaperEnvelope14,
        wdPaperEnvelopeB4, wdPaperEnvelopeB5, wdPaperEnvelopeB6, wdPaperEnvelopeC3, wdPaperEnvelopeC4,
        wdPaperEnvelopeC5, wdPaperEnvelopeC6, wdPaperEnvelopeC65, wdPaperEnvelopeDL, wdPaperEnvelopeItaly,
        wdPaperEnvelopeMonarch, wdPaperEnvelopePersonal, wdPaperCustom
    }

    public interface _Application
    {
        WdAlertLevel DisplayAlerts { get; set; }
        bool ScreenUpdating { get; set; }
        Documents Documents { get; }
        Document ActiveDocument { get; }
        string ActivePrinter { get; set; }
        Selection Selection { get; }
        Window ActiveWindow { get; }
        float PointsToInches(float points);
        float InchesToPoints(float inches);
        void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument);
    }

    public interface Application : _Application
    {
    }

    public class ApplicationClass : Application
    {
        public ApplicationClass()
        {
            Documents = new Documents(this);
            // A fixed printer name stands in for the system's default printer.
            ActivePrinter = "Default Printer on LPT1:";
        }

        public WdAlertLevel DisplayAlerts { get; set; }
        public bool ScreenUpdating { get; set; }
        public Documents Documents { get; private set; }
        public Document ActiveDocument { get { return Documents.Active; } }
        public string ActivePrinter { get; set; }
        public Selection Selection { get; } = new Selection();
        public Window ActiveWindow { get; } = new Window();

        public float PointsToInches(float points)
        {
            return points / 72f;
        }

        public float InchesToPoints(float inches)
        {
            return inches * 72f;
        }

        public void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument)
        {
            Documents.Clear();
        }
    }

    public class Documents : List<Document>
    {
        private readonly ApplicationClass m_application;

        internal Documents(ApplicationClass application)
        {
            m_application = application;
        }

        /// <summary>
        /// With no document open this gives null, while the real ActiveDocument raises an error.
        /// </summary>
        internal Document Active { get { return Count == 0 ? null : this[Count - 1]; } }

        public Document OpenOld(ref object fileName, ref object confirmConversions, ref object readOnly, ref object addToRecentFiles,
            ref object passwordDocument, ref object passwordTemplate, ref object revert, ref object writePasswordDocument,
            ref object writePasswordTemplate, ref object format)
        {
            string path = Convert.ToString(fileName);
            if (!File.Exists(path))
                throw new FileNotFoundException("The document cannot be opened.", path);
            Document document = new Document(m_application, this, path, readOnly is bool && (bool)readOnly);
            Add(document);
            return document;
        }
    }

    public interface _Document
    {
        PageSetup PageSetup { get; }
        bool TrackRevisions { get; set; }
        bool ShowRevisions { get; set; }
        bool ReadOnly { get; }
        void FitToPages();
        void PrintOutOld(ref object background, ref object append, ref object range, ref object outputFileName, ref object from,
            ref object to, ref object item, ref object copies, ref object pages, ref object pageType, ref object printToFile,
            ref object collate, ref object activePrinterMacGX, ref object manualDuplexPrint);
        void Close(ref object saveChanges, ref object originalFormat, ref object routeDocument);
    }

    public class Document : _Document
    {
        private readonly ApplicationClass m_application;
        private readonly Documents m_documents;

        internal Document(ApplicationClass application, Documents documents, string path, bool readOnly)
        {
            m_application = application;
            m_documents = documents;
            FullName = path;
            ReadOnly = readOnly;
        }

        public string FullName { get; private set; }
        public PageSetup PageSetup { get; } = new PageSetup();
        public bool TrackRevisions { get; set; }
        public bool ShowRevisions { get; set; }
        public bool ReadOnly { get; private set; }

        /// <summary>
        /// This does nothing here, while the real FitToPages shrinks font sizes so the document
        /// takes one page fewer.
        /// </summary>
        public void FitToPages()
        {
        }

        /// <summary> Writes a copy of the document file per copy into the print folder. </summary>
        public void PrintOutOld(ref object background, ref object append, ref object range, ref object outputFileName, ref object from,
            ref object to, ref object item, ref object copies, ref object pages, ref object pageType, ref object printToFile,
            ref object collate, ref object activePrinterMacGX, ref object manualDuplexPrint)
        {
            // Copies count only when passed as an int, so any other value gives one copy. The
            // range, pages, collate and printToFile arguments are ignored.
            int count = copies is int ? (int)copies : 1;
            string folder = PrintFolder.Path;
            string printer = PrintFolder.Safe(m_application.ActivePrinter);
            for (int copy = 1; copy <= count; copy++)
                File.Copy(FullName, System.IO.Path.Combine(folder, System.IO.Path.GetFileName(FullName) + "." + printer + "." + copy + ".prn"), true);
        }

        /// <summary>
        /// saveChanges is ignored and nothing is saved, unlike the real Close, which can save the
        /// document first.
        /// </summary>
        public void Close(ref object saveChanges, ref object originalFormat, ref object routeDocument)
        {
            m_documents.Remove(this);
        }
    }

    /// <summary> The folder the stand-in prints into. </summary>
    internal static class PrintFolder
    {
        public static string Path
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("OFFICE_PRINT_OUTPUT");
                if (string.IsNullOrEmpty(folder))
                    folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "OfficePrint");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        public static string Safe(string name)
        {
            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                name = (name ?? string.Empty).Replace(c, '_');
            return name;
        }
    }

    /// <summary> A Letter portrait page (sizes in points). </summary>
    public class PageSetup
    {
        public float PageWidth { get; set; } = 612f;
        public float PageHeight { get; set; } = 792f;
        public WdPaperSize PaperSize { get; set; } = WdPaperSize.wdPaperLetter;
        public WdOrientation Orientation { get; set; }
    }

    public class Window
    {
        public Pane ActivePane { get; } = new Pane();
    }

    public class Pane
    {
        public View View { get; } = new View();
    }

    public class View
    {
        public WdViewType Type { get; set; }
        public WdSeekView SeekView { get; set; }

        /// <summary> A document holds one header, so there is no next one (the host fails the call). </summary>
        public void NextHeaderFooter()
        {
            throw new InvalidOperationException("There is no next header or footer.");
        }
    }

    public class Selection
    {
        public HeaderFooter HeaderFooter { get; } = new HeaderFooter();
        public ParagraphFormat ParagraphFormat { get; } = new ParagraphFormat();

        /// <summary>
        /// This does nothing, and neither does Collapse, so the selection never moves.
        /// </summary>
        public void Select()
        {
        }

        public void Collapse(ref object direction)
        {
        }
    }

    public class ParagraphFormat
    {
        public WdParagraphAlignment Alignment { get; set; }
    }

    /// <summary> The document's one primary header. </summary>
    public class HeaderFooter
    {
        public Shapes Shapes { get; } = new Shapes();
        public WdHeaderFooterIndex Index { get { return WdHeaderFooterIndex.wdHeaderFooterPrimary; } }
        public bool Exists { get { return true; } }
        public bool LinkToPrevious { get; set; }
    }

    public class Shapes : List<Shape>
    {
        public Shape AddTextEffect(MsoPresetTextEffect effect, string text, string fontName, float fontSize, MsoTriState fontBold,
            MsoTriState fontItalic, float left, float top, ref object anchor)
        {
            // Width and Height stay 0 here, while the real program sizes the text effect to its
            // text.
            Shape shape = new Shape { Left = left, Top = top };
            shape.TextFrame.TextRange.Text = text;
            shape.TextFrame.TextRange.Font.Name = fontName;
            shape.TextFrame.TextRange.Font.Size = fontSize;
            Add(shape);
            return shape;
        }

        public Shape AddTextbox(MsoTextOrientation orientation, float left, float top, float width, float height, ref object anchor)
        {
            Shape shape = new Shape { Left = left, Top = top, Width = width, Height = height };
            shape.TextFrame.Orientation = orientation;
            Add(shape);
            return shape;
        }
    }

    public class Shape
    {
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public float Rotation { get; set; }
        public MsoTriState LockAspectRatio { get; set; }
        public WdRelativeHorizontalPosition RelativeHorizontalPosition { get; set; }
        public WdRelativeVerticalPosition RelativeVerticalPosition { get; set; }
        public LineFormat Line { get; } = new LineFormat();
        public FillFormat Fill { get; } = new FillFormat();
        public WrapFormat WrapFormat { get; } = new WrapFormat();
        public TextFrame TextFrame { get; } = new TextFrame();

        public void Select(ref object replace)
        {
        }

        public void ZOrder(MsoZOrderCmd command)
        {
        }

        public void IncrementTop(float increment)
        {
            Top += increment;
        }

        public void IncrementLeft(float increment)
        {
            Left += increment;
        }
    }

    public class LineFormat
    {
        public MsoTriState Visible { get; set; }
        public float Weight { get; set; }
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

    public class WrapFormat
    {
        public WdWrapSideType Side { get; set; }
        public WdWrapType Type { get; set; }
        public int AllowOverlap { get; set; }
    }

    public class TextFrame
    {
        public Range TextRange { get; } = new Range();
        public MsoTextOrientation Orientation { get; set; }
        public float MarginLeft { get; set; }
        public float MarginRight { get; set; }
        public float MarginTop { get; set; }
        public float MarginBottom { get; set; }
        public int WordWrap { get; set; }
        public int AutoSize { get; set; }
    }

    public class Range
    {
        public string Text { get; set; }
        public Font Font { get; } = new Font();
    }

    public class Font
    {
        public string Name { get; set; }
        public float Size { get; set; }
        public WdColor Color { get; set; }
    }
}
