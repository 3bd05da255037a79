// Stand-in for the host's COM API interop (namespace Inventor): printing documents (print managers),
// drawing sheets, their general notes and text styles, 2D points and colours, and the members of
// the application and server objects that a print handler (039) calls to start, drive and quit the host.
namespace Inventor
{
    public partial interface Document
    {
        PrintManager PrintManager { get; }
    }

    public partial interface PrintManager
    {
        string Printer { get; set; }
        PaperSizeEnum PaperSize { get; set; }
        /// <summary>Millimetres, for a user paper size.</summary>
        double PaperHeight { get; set; }
        double PaperWidth { get; set; }
        int NumberOfCopies { get; set; }
        PrintOrientationEnum Orientation { get; set; }
        void SubmitPrint();
    }

    public partial interface DrawingPrintManager : PrintManager
    {
        bool AllColorsAsBlack { get; set; }
        PrintColorModeEnum ColorMode { get; set; }
        PrintRangeEnum PrintRange { get; set; }
        double Scale { get; set; }
        PrintScaleModeEnum ScaleMode { get; set; }
        void SetSheetRange(int FromSheet, int ToSheet);
    }

    public partial interface ApprenticeServerDocument
    {
        ApprenticePrintManager PrintManager { get; }
    }

    public partial interface ApprenticePrintManager
    {
        string Printer { get; set; }
    }

    public partial interface ApprenticeDrawingPrintManager : ApprenticePrintManager
    {
    }

    public partial interface ApprenticeServerDrawingDocument : ApprenticeServerDocument
    {
        Sheets Sheets { get; }
    }

    public partial interface DrawingDocument
    {
        Sheet ActiveSheet { get; }
        DrawingStylesManager StylesManager { get; }
    }

    public partial interface Sheets
    {
        /// <summary>1-based.</summary>
        Sheet this[int Index] { get; }
    }

    public partial interface Sheet
    {
        string Name { get; }
        /// <summary>Centimetres.</summary>
        double Width { get; }
        double Height { get; }
        PageOrientationTypeEnum Orientation { get; }
        DrawingNotes DrawingNotes { get; }
        void Activate();
    }

    public partial interface DrawingNotes
    {
        GeneralNotes GeneralNotes { get; }
    }

    public partial interface GeneralNotes : System.Collections.IEnumerable
    {
        int Count { get; }
        GeneralNote AddFitted(Point2d PlacementPoint, string FormattedText, object TextStyle = null);
    }

    public partial interface GeneralNote
    {
        string FormattedText { get; set; }
        string Text { get; }
        double Rotation { get; set; }
        Color Color { get; set; }
        Point2d Position { get; set; }
    }

    public partial interface DrawingStylesManager
    {
        TextStylesEnumerator TextStyles { get; }
    }

    public partial interface TextStylesEnumerator : System.Collections.IEnumerable
    {
        int Count { get; }
        /// <summary>1-based.</summary>
        TextStyle this[object Index] { get; }
    }

    public partial interface TextStyle
    {
        string Name { get; }
        StyleLocationEnum StyleLocation { get; }
    }

    public partial interface Point2d
    {
        double X { get; set; }
        double Y { get; set; }
    }

    public partial interface Color
    {
        byte Red { get; set; }
        byte Green { get; set; }
        byte Blue { get; set; }
        double Opacity { get; set; }
    }

    public partial interface TransientGeometry
    {
        Point2d CreatePoint2d(double XCoord = 0, double YCoord = 0);
    }

    public partial interface TransientObjects
    {
        Color CreateColor(byte Red, byte Green, byte Blue, double Opacity = 1);
    }

    public partial interface NameValueMap
    {
        void Add(string Name, object Value);
    }

    public partial interface InventorServer
    {
        TransientGeometry TransientGeometry { get; }
        TransientObjects TransientObjects { get; }
        FileLocations FileLocations { get; }
    }

    public partial interface Documents
    {
        _Document OpenWithOptions(string FullDocumentName, NameValueMap Options, bool OpenVisible = true);
    }

    public partial interface GeneralOptions
    {
        bool ShowStartupDialog { get; set; }
    }

    public partial interface CommandManager
    {
        void StopActiveCommand();
    }

    public partial interface Application
    {
        void Quit();
    }
}
