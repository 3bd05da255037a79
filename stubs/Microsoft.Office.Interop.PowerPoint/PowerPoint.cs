// Stand-in for the presentation program's interop (Microsoft.Office.Interop.PowerPoint). No
// presentation program runs here: a presentation file opens as one landscape slide of 10 x 7.5
// inches, shapes are plain records, and printing writes a copy of the presentation file per copy
// into the print folder (the folder named by OFFICE_PRINT_OUTPUT, else OfficePrint in the temp
// folder), named after the presentation and the active printer.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
    /// Models the presentation program in memory. Presentations.OpenOld checks the file and adds a
    /// Presentation with one empty slide, shapes are records in each slide's list, and PrintOut
    /// copies the file instead of printing. Settings such as alerts, colors and fonts are only
    /// stored.
    /// </summary>
    public enum PpAlertLevel { ppAlertsNone, ppAlertsAll }
    public enum PpPrintColorType { ppPrintColor, ppPrintBlackAndWhite, ppPrintPureBlackAndWhite }
    public enum PpTextStyleType { ppDefaultStyle, ppTitleStyle, ppBodyStyle }
    public enum PpParagraphAlignment { ppAlignLeft, ppAlignCenter, ppAlignRight }

    public interface _Application
    {
        PpAlertLevel DisplayAlerts { get; set; }
        Presentations Presentations { get; }
        string Version { get; }
        void Quit();
    }

    public interface Application : _Application
    {
    }

    public class ApplicationClass : Application
    {
        public PpAlertLevel DisplayAlerts { get; set; }
        public Presentations Presentations { get; } = new Presentations();
        /// <summary>
        /// This is a fixed version string, while the real one reports the installed program.
        /// </summary>
        public string Version { get { return "16.0"; } }

        public void Quit()
        {
            Presentations.Clear();
        }
    }

    public class Presentations : List<Presentation>
    {
        public Presentation OpenOld(string fileName, MsoTriState readOnly, MsoTriState untitled, MsoTriState withWindow)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("The presentation cannot be opened.", fileName);
            Presentation presentation = new Presentation(this, fileName);
            Add(presentation);
            return presentation;
        }
    }

    public interface _Presentation
    {
        PrintOptions PrintOptions { get; }
        PageSetup PageSetup { get; }
        Master SlideMaster { get; }
        Slides Slides { get; }
        void PrintOut(int from, int to, string printToFile, int copies, MsoTriState collate);
        void Close();
    }

    public class Presentation : _Presentation
    {
        private readonly Presentations m_presentations;

        internal Presentation(Presentations presentations, string path)
        {
            m_presentations = presentations;
            FullName = path;
            // The file's contents are never read, so every opened presentation has exactly one
            // slide with no shapes, whatever the file holds.
            Slides.Add(new Slide());
        }

        public string FullName { get; private set; }
        public PrintOptions PrintOptions { get; } = new PrintOptions();
        public PageSetup PageSetup { get; } = new PageSetup();
        public Master SlideMaster { get; } = new Master();
        public Slides Slides { get; } = new Slides();

        /// <summary> Writes a copy of the presentation file per copy into the print folder. </summary>
        public void PrintOut(int from, int to, string printToFile, int copies, MsoTriState collate)
        {
            // The from, to, printToFile and collate arguments are ignored and no printer is used.
            // Copies below 1 still give one copy.
            string folder = Environment.GetEnvironmentVariable("OFFICE_PRINT_OUTPUT");
            if (string.IsNullOrEmpty(folder))
                folder = Path.Combine(Path.GetTempPath(), "OfficePrint");
            Directory.CreateDirectory(folder);
            string printer = PrintOptions.ActivePrinter ?? string.Empty;
            foreach (char c in Path.GetInvalidFileNameChars())
                printer = printer.Replace(c, '_');
            for (int copy = 1; copy <= Math.Max(copies, 1); copy++)
                File.Copy(FullName, Path.Combine(folder, Path.GetFileName(FullName) + "." + printer + "." + copy + ".prn"), true);
        }

        public void Close()
        {
            m_presentations.Remove(this);
        }
    }

    public class PrintOptions
    {
        public string ActivePrinter { get; set; } = "Default Printer";
        public PpPrintColorType PrintColorType { get; set; } = PpPrintColorType.ppPrintColor;
        public MsoTriState FitToPage { get; set; }
        public MsoTriState PrintInBackground { get; set; }
    }

    /// <summary> Slide sizes in points. </summary>
    public class PageSetup
    {
        public MsoOrientation SlideOrientation { get; set; } = MsoOrientation.msoOrientationHorizontal;
        public float SlideWidth { get; set; } = 720f;
        public float SlideHeight { get; set; } = 540f;
    }

    public class Master
    {
        public TextStyles TextStyles { get; } = new TextStyles();
    }

    public class TextStyles
    {
        private readonly Dictionary<PpTextStyleType, TextStyle> m_styles = new Dictionary<PpTextStyleType, TextStyle>();

        public TextStyle this[PpTextStyleType type]
        {
            get
            {
                TextStyle style;
                if (!m_styles.TryGetValue(type, out style))
                    m_styles[type] = style = new TextStyle();
                return style;
            }
        }
    }

    public class TextStyle
    {
        public TextStyleLevels Levels { get; } = new TextStyleLevels();
    }

    /// <summary> Outline levels 1 to 5. </summary>
    public class TextStyleLevels
    {
        private readonly TextStyleLevel[] m_levels = { new TextStyleLevel(), new TextStyleLevel(), new TextStyleLevel(), new TextStyleLevel(), new TextStyleLevel() };

        public TextStyleLevel this[int index]
        {
            get { return m_levels[index - 1]; }
        }
    }

    public class TextStyleLevel
    {
        public Font Font { get; } = new Font();
    }

    public class Font
    {
        public string Name { get; set; }
        public float Size { get; set; }
        public ColorFormat Color { get; } = new ColorFormat();
    }

    public class ColorFormat
    {
        public int RGB { get; set; }
    }

    public class Slides : List<Slide>
    {
    }

    public class Slide
    {
        public Shapes Shapes { get; } = new Shapes();
    }

    public class Shapes : List<Shape>
    {
        public Shape AddTextEffect(MsoPresetTextEffect effect, string text, string fontName, float fontSize, MsoTriState fontBold,
            MsoTriState fontItalic, float left, float top)
        {
            // The size is an estimate from text length and font size, not the rendered text that
            // the real program measures.
            Shape shape = new Shape(this) { Left = left, Top = top, Width = text.Length * fontSize * 0.6f, Height = fontSize * 1.2f };
            shape.TextFrame.TextRange.Text = text;
            Add(shape);
            return shape;
        }

        public Shape AddLabel(MsoTextOrientation orientation, float left, float top, float width, float height)
        {
            Shape shape = new Shape(this) { Left = left, Top = top, Width = width, Height = height };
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
        public TextFrame TextFrame { get; } = new TextFrame();
        public TextFrame2 TextFrame2 { get; } = new TextFrame2();

        /// <summary>
        /// This does nothing here, while the real ZOrder changes the shape's stacking order.
        /// </summary>
        public void ZOrder(MsoZOrderCmd command)
        {
        }

        public ShapeRange Duplicate()
        {
            // Only position, size, rotation and text are copied. Fill, line and other formatting
            // start fresh, unlike the real Duplicate.
            Shape copy = new Shape(m_shapes) { Left = Left, Top = Top, Width = Width, Height = Height, Rotation = Rotation };
            copy.TextFrame.TextRange.Text = TextFrame.TextRange.Text;
            m_shapes.Add(copy);
            return new ShapeRange(copy);
        }

        public void Delete()
        {
            m_shapes.Remove(this);
        }
    }

    public class ShapeRange
    {
        private readonly Shape m_shape;

        internal ShapeRange(Shape shape)
        {
            m_shape = shape;
        }

        public void IncrementRotation(float increment)
        {
            m_shape.Rotation += increment;
        }

        public void IncrementLeft(float increment)
        {
            m_shape.Left += increment;
        }

        public void IncrementTop(float increment)
        {
            m_shape.Top += increment;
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

    public class LineFormat
    {
        public MsoTriState Visible { get; set; }
    }

    public class ShadowFormat
    {
        public MsoTriState Visible { get; set; }
    }

    public class TextFrame
    {
        public float MarginLeft { get; set; }
        public float MarginRight { get; set; }
        public float MarginTop { get; set; }
        public float MarginBottom { get; set; }
        public MsoTriState WordWrap { get; set; }
        public TextRange TextRange { get; } = new TextRange();
    }

    /// <summary> Text bounds measured at 10 points a character and 12 points a line. </summary>
    public class TextRange
    {
        public string Text { get; set; }
        public ParagraphFormat ParagraphFormat { get; } = new ParagraphFormat();
        public float BoundWidth { get { return (Text ?? string.Empty).Length * 10f; } }
        public float BoundHeight { get { return 12f; } }
    }

    public class ParagraphFormat
    {
        public PpParagraphAlignment Alignment { get; set; }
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
