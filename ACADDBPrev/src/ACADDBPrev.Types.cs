// The interfaces, enums and delegates that the coclass wrappers beside this file name, as those
// files use them: each interface holds the members that the wrappers implement explicitly for it
// (the rest of the type library is not known here, so nothing else is declared).
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace ACADDBPrev
{
    /// <summary>
    /// Declares no named values, so default(ACAD_COLOR), which is 0, is the only value that needs
    /// no cast; in this file it types the lower-case color property of IAcadDwfUnderlay and nothing
    /// else.
    /// </summary>
    public enum ACAD_COLOR
    {
    }

    /// <summary>
    /// Types the underlay's Lineweight and all five lineweight properties of
    /// IAcadSectionTypeSettings, and because it has no named values each setter call needs an int
    /// cast to this enum.
    /// </summary>
    public enum ACAD_LWEIGHT
    {
    }

    /// <summary>
    /// Appears only as the option parameter of IntersectWith.
    /// </summary>
    public enum AcExtendOption
    {
    }

    /// <summary>
    /// Appears only as the type of IntersectionFillHatchPatternType.
    /// </summary>
    public enum AcPatternType
    {
    }

    /// <summary>
    /// Appears only as the type of GenerationOptions.
    /// </summary>
    public enum AcSectionGeneration
    {
    }

    /// <summary>
    /// Appears only as the type of the underlay's UnderlayLayerOverrideApplied property.
    /// </summary>
    public enum AcUnderlayLayerOverrideType
    {
    }

    public enum AcViewportSplitType
    {
    }

    /// <summary>
    /// Has no members, so a value read from TrueColor or from any of the five section color
    /// properties can only be stored, passed on or cast.
    /// </summary>
    public interface AcadAcCmColor
    {
    }

    public interface AcadBlock
    {
    }

    public interface AcadBlockReference
    {
    }

    public interface AcadBlocks
    {
    }

    public interface AcadCircle
    {
    }

    public interface AcadComparedReference
    {
    }

    /// <summary>
    /// Type of the underlay's read-only Database property.
    /// </summary>
    public interface AcadDatabase
    {
    }

    public interface AcadDgnUnderlay
    {
    }

    public interface AcadDictionaries
    {
    }

    /// <summary>
    /// Result type of the underlay's GetExtensionDictionary.
    /// </summary>
    public interface AcadDictionary
    {
    }

    /// <summary>
    /// Does not extend IAcadDwfUnderlay, so a reference of this type reaches none of that
    /// interface's members without a cast.
    /// </summary>
    public interface AcadDwfUnderlay
    {
    }

    /// <summary>
    /// Type of the underlay's read-only Hyperlinks property.
    /// </summary>
    public interface AcadHyperlinks
    {
    }

    public interface AcadObject
    {
    }

    /// <summary>
    /// Has no base interface, so none of the 49 properties of IAcadSectionTypeSettings can be
    /// reached through it directly.
    /// </summary>
    public interface AcadSectionTypeSettings
    {
    }

    public interface AcadTrace
    {
    }

    public interface AcadUCS
    {
    }

    public interface AcadUCSs
    {
    }

    public interface AcadView
    {
    }

    public interface AcadViewport
    {
    }

    public interface AcadViewports
    {
    }

    public interface AcadViews
    {
    }

    public interface AcadWipeout
    {
    }

    public interface AcadXRecord
    {
    }

    public interface AcadXline
    {
    }

    /// <summary>
    /// Neither this interface nor AcadBlockReference lists the other as a base, so the two are
    /// unrelated types and a value of one becomes the other only through an explicit cast that is
    /// checked at run time.
    /// </summary>
    public interface IAcadBlockReference
    {
    }

    public interface IAcadBlocks
    {
    }

    public interface IAcadCircle
    {
    }

    public interface IAcadComparedReference
    {
    }

    public interface IAcadDatabase
    {
    }

    public interface IAcadDictionaries
    {
    }

    /// <summary>
    /// Under COM interop every object parameter except IntersectObject is marked MarshalAs Struct
    /// and so travels as a VARIANT, with no compile-time check of its shape. Object-typed returns
    /// also come back as VARIANTs, and the caller has to cast them.
    /// </summary>
    public interface IAcadDwfUnderlay
    {
        /// <summary>
        /// AppName is sent as a BSTR, and both results arrive through out parameters, so the caller
        /// passes uninitialised variables and reads them only after the call returns.
        /// </summary>
        void GetXData([MarshalAs(UnmanagedType.BStr), In] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        /// <summary>
        /// Unlike GetXData it takes no application name, only the type and value VARIANTs.
        /// </summary>
        void SetXData([MarshalAs(UnmanagedType.Struct), In] object XDataType, [MarshalAs(UnmanagedType.Struct), In] object XDataValue);
        void Delete();
        AcadDictionary GetExtensionDictionary();
        void Erase();
        object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        /// <summary>
        /// The counts and spacings come in rows, columns, levels order, so a call for 3 rows and 4
        /// columns still passes values for NumberOfLevels and DistBetweenLevels.
        /// </summary>
        object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
        void Highlight([In] bool HighlightFlag);
        object Copy();
        void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);
        void Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);
        void Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2, [In] double RotationAngle);
        object Mirror([MarshalAs(UnmanagedType.Struct), In] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2);
        object Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3);
        void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
        void TransformBy([MarshalAs(UnmanagedType.Struct), In] object TransformationMatrix);
        void Update();
        void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        /// <summary>
        /// IntersectObject is marshaled as an IDispatch pointer, unlike the point arguments, which
        /// go as VARIANTs.
        /// </summary>
        object IntersectWith([MarshalAs(UnmanagedType.IDispatch), In] object IntersectObject, [In] AcExtendOption option);
        void ClipBoundary([In, MarshalAs(UnmanagedType.Struct)] object boundry);
        string Handle { get; }
        string ObjectName { get; }
        long ObjectID { get; }
        object Application { get; }
        AcadDatabase Database { get; }
        bool HasExtensionDictionary { get; }
        long OwnerID { get; }
        object Document { get; }
        AcadAcCmColor TrueColor { get; set; }
        string Layer { get; set; }
        string Linetype { get; set; }
        double LinetypeScale { get; set; }
        bool Visible { get; set; }
        string PlotStyleName { get; set; }
        ACAD_LWEIGHT Lineweight { get; set; }
        /// <summary>
        /// Transparency is a string here, while IAcadSectionTypeSettings holds its transparency
        /// values as int.
        /// </summary>
        string EntityTransparency { get; set; }
        AcadHyperlinks Hyperlinks { get; }
        string Material { get; set; }
        string EntityName { get; }
        int EntityType { get; }
        ACAD_COLOR color { get; set; }
        int Contrast { get; set; }
        int Fade { get; set; }
        object Position { get; set; }
        double Rotation { get; set; }
        double Width { get; set; }
        double Height { get; set; }
        string UnderlayName { get; set; }
        string ItemName { get; set; }
        bool Monochrome { get; set; }
        bool AdjustForBackground { get; set; }
        double ScaleFactor { get; set; }
        string File { get; set; }
        bool UnderlayVisibility { get; set; }
        bool ClippingEnabled { get; set; }
        AcUnderlayLayerOverrideType UnderlayLayerOverrideApplied { get; set; }
    }

    public interface IAcadObjectEvents_Event
    {
    }

    /// <summary>
    /// Holds 49 read-write properties. Four general ones come first, then five groups prefixed
    /// IntersectionBoundary, IntersectionFill, BackgroundLines, ForegroundLines and
    /// CurveTangencyLines. Each group repeats color, layer, linetype, linetype scale, plot style
    /// name and lineweight, and some add their own visibility, hatch or transparency members.
    /// </summary>
    public interface IAcadSectionTypeSettings
    {
        AcSectionGeneration GenerationOptions { get; set; }
        /// <summary>
        /// SourceObjects and DestinationBlock are object-typed, so a stored value has to be cast
        /// back when it is read.
        /// </summary>
        object SourceObjects { get; set; }
        object DestinationBlock { get; set; }
        string DestinationFile { get; set; }
        AcadAcCmColor IntersectionBoundaryColor { get; set; }
        string IntersectionBoundaryLayer { get; set; }
        string IntersectionBoundaryLinetype { get; set; }
        double IntersectionBoundaryLinetypeScale { get; set; }
        string IntersectionBoundaryPlotStyleName { get; set; }
        ACAD_LWEIGHT IntersectionBoundaryLineweight { get; set; }
        /// <summary>
        /// DivisionLines exists only in the intersection boundary group.
        /// </summary>
        bool IntersectionBoundaryDivisionLines { get; set; }
        bool IntersectionFillVisible { get; set; }
        /// <summary>
        /// The fill hatch is set by five properties: this enum, the pattern name, and the angle,
        /// scale and spacing as doubles.
        /// </summary>
        AcPatternType IntersectionFillHatchPatternType { get; set; }
        string IntersectionFillHatchPatternName { get; set; }
        double IntersectionFillHatchAngle { get; set; }
        double IntersectionFillHatchScale { get; set; }
        double IntersectionFillHatchSpacing { get; set; }
        AcadAcCmColor IntersectionFillColor { get; set; }
        string IntersectionFillLayer { get; set; }
        string IntersectionFillLinetype { get; set; }
        double IntersectionFillLinetypeScale { get; set; }
        string IntersectionFillPlotStyleName { get; set; }
        ACAD_LWEIGHT IntersectionFillLineweight { get; set; }
        int IntersectionFillFaceTransparency { get; set; }
        bool BackgroundLinesVisible { get; set; }
        /// <summary>
        /// A HiddenLine flag appears only in the background and foreground groups.
        /// </summary>
        bool BackgroundLinesHiddenLine { get; set; }
        AcadAcCmColor BackgroundLinesColor { get; set; }
        string BackgroundLinesLayer { get; set; }
        string BackgroundLinesLinetype { get; set; }
        double BackgroundLinesLinetypeScale { get; set; }
        string BackgroundLinesPlotStyleName { get; set; }
        ACAD_LWEIGHT BackgroundLinesLineweight { get; set; }
        bool ForegroundLinesVisible { get; set; }
        bool ForegroundLinesHiddenLine { get; set; }
        AcadAcCmColor ForegroundLinesColor { get; set; }
        string ForegroundLinesLayer { get; set; }
        string ForegroundLinesLinetype { get; set; }
        double ForegroundLinesLinetypeScale { get; set; }
        string ForegroundLinesPlotStyleName { get; set; }
        ACAD_LWEIGHT ForegroundLinesLineweight { get; set; }
        int ForegroundLinesFaceTransparency { get; set; }
        /// <summary>
        /// The foreground group is the only one with both face and edge transparency, while the
        /// intersection fill has face transparency alone.
        /// </summary>
        int ForegroundLinesEdgeTransparency { get; set; }
        bool CurveTangencyLinesVisible { get; set; }
        AcadAcCmColor CurveTangencyLinesColor { get; set; }
        string CurveTangencyLinesLayer { get; set; }
        string CurveTangencyLinesLinetype { get; set; }
        double CurveTangencyLinesLinetypeScale { get; set; }
        string CurveTangencyLinesPlotStyleName { get; set; }
        /// <summary>
        /// Closes the curve tangency group, which has neither a HiddenLine flag nor a transparency
        /// value.
        /// </summary>
        ACAD_LWEIGHT CurveTangencyLinesLineweight { get; set; }
    }

    public interface IAcadSectionTypeSettings2
    {
    }

    public interface IAcadTrace
    {
    }

    public interface IAcadUCS
    {
    }

    public interface IAcadUCSs
    {
    }

    public interface IAcadUnderlay
    {
    }

    public interface IAcadView
    {
    }

    public interface IAcadViewport
    {
    }

    public interface IAcadViewports
    {
    }

    public interface IAcadViews
    {
    }

    public interface IAcadWipeout
    {
    }

    public interface IAcadXRecord
    {
    }

    public interface IAcadXline
    {
    }

}
