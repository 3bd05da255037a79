/*
 * Exposes a COM-created settings object to managed code for section output of several kinds:
 * intersection boundary, intersection fill, background lines, foreground lines and curve tangency
 * lines. It also covers generation options, source objects and the destination block or file. No
 * property has a managed body. Each get and set is forwarded by the runtime to the COM object
 * behind the class. The attributes on each accessor decide how values cross: strings as BSTR,
 * object as VARIANT and colors as interface pointers. Every property is an explicit interface
 * implementation, so callers reach them through an IAcadSectionTypeSettings reference.
 */
namespace ACADDBPrev {
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  
  
  /// <summary>
  /// ComImport marks the class as a wrapper with no managed implementation, and the Guid that
  /// follows is the class identifier COM uses when an instance is created with new.
  /// </summary>
  [ComImport()]
  [Guid("B6EBE4C1-471A-414D-B327-81448DC0C695")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComSourceInterfaces("ACADDBPrev.IAcadObjectEvents\0\0")]
  public class AcadSectionTypeSettingsClass : AcadSectionTypeSettings, IAcadSectionTypeSettings2, IAcadObjectEvents_Event, IAcadSectionTypeSettings {
    /// <summary>
    /// extern with InternalCall means the runtime supplies the body and forwards the call to the
    /// COM object, and [In] on a setter marks the value as passed into the call only. The enum
    /// carries no marshaling attribute, so it crosses with default enum marshaling.
    /// </summary>
    extern AcSectionGeneration IAcadSectionTypeSettings.GenerationOptions { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] set; }
    /// <summary>
    /// An object marked UnmanagedType.Struct is marshaled as a COM VARIANT. The managed type does
    /// not restrict what is passed, so the COM object alone decides which values it accepts.
    /// </summary>
    extern object IAcadSectionTypeSettings.SourceObjects { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.Struct)] set; }
    /// <summary>
    /// The destination block also travels as a VARIANT, whereas DestinationFile on the next line is
    /// a plain string.
    /// </summary>
    extern object IAcadSectionTypeSettings.DestinationBlock { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.Struct)] set; }
    /// <summary>
    /// BStr converts the managed string to a COM BSTR on set and back to a managed string on get,
    /// on every call.
    /// </summary>
    extern string IAcadSectionTypeSettings.DestinationFile { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
    /// <summary>
    /// The intersection boundary group begins here. The color crosses as an interface pointer, so
    /// get hands back a COM object reference and set passes one in. The set of color, layer,
    /// linetype, linetype scale, plot style name and lineweight repeats for the fill, background,
    /// foreground and curve tangency groups.
    /// </summary>
    extern AcadAcCmColor IAcadSectionTypeSettings.IntersectionBoundaryColor { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.Interface)] set; }
    extern string IAcadSectionTypeSettings.IntersectionBoundaryLayer { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
    extern string IAcadSectionTypeSettings.IntersectionBoundaryLinetype { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
    /// <summary>
    /// ComAliasName only records the type library alias ACAD_NOUNITS. The value still marshals as a
    /// plain double and is not converted.
    /// </summary>
    [ComAliasName("ACADDBPrev.ACAD_NOUNITS")]
    extern double IAcadSectionTypeSettings.IntersectionBoundaryLinetypeScale { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("ACADDBPrev.ACAD_NOUNITS")] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: ComAliasName("ACADDBPrev.ACAD_NOUNITS")] set; }
    extern string IAcadSectionTypeSettings.IntersectionBoundaryPlotStyleName { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
    /// <summary>
    /// The ACAD_LWEIGHT alias, like the others, is metadata only, and the enum value passes through
    /// unchanged.
    /// </summary>
    [ComAliasName("ACADDBPrev.ACAD_LWEIGHT")]
    extern ACAD_LWEIGHT IAcadSectionTypeSettings.IntersectionBoundaryLineweight { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("ACADDBPrev.ACAD_LWEIGHT")] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: ComAliasName("ACADDBPrev.ACAD_LWEIGHT")] set; }
    /// <summary>
    /// A bool here uses default COM interface marshaling, which is a VARIANT_BOOL.
    /// </summary>
    extern bool IAcadSectionTypeSettings.IntersectionBoundaryDivisionLines { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] set; }
    /// <summary>
    /// The intersection fill group begins here, with visibility and hatch settings of pattern type,
    /// name, angle, scale and spacing. After those come the shared appearance set and a face
    /// transparency.
    /// </summary>
    extern bool IAcadSectionTypeSettings.IntersectionFillVisible { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] set; }
    extern AcPatternType IAcadSectionTypeSettings.IntersectionFillHatchPatternType { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] set; }
    extern string IAcadSectionTypeSettings.IntersectionFillHatchPatternName { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
    /// <summary>
    /// The ACAD_ANGLE alias tags this double as an angle in the type library, and no unit
    /// conversion happens in the managed declaration.
    /// </summary>
    [ComAliasName("ACADDBPrev.ACAD_ANGLE")]
    extern double IAcadSectionTypeSettings.IntersectionFillHatchAngle { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("ACADDBPrev.ACAD_ANGLE")] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: ComAliasName("ACADDBPrev.ACAD_ANGLE")] set; }
    [ComAliasName("ACADDBPrev.ACAD_NOUNITS")]
    extern double IAcadSectionTypeSettings.IntersectionFillHatchScale { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("ACADDBPrev.ACAD_NOUNITS")] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: ComAliasName("ACADDBPrev.ACAD_NOUNITS")] set; }
    /// <summary>
    /// Spacing carries no ComAliasName, unlike the angle and scale beside it, so it is a bare
    /// double in the metadata as well.
    /// </summary>
    extern double IAcadSectionTypeSettings.IntersectionFillHatchSpacing { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] set; }
    extern AcadAcCmColor IAcadSectionTypeSettings.IntersectionFillColor { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.Interface)] set; }
    extern string IAcadSectionTypeSettings.IntersectionFillLayer { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
    extern string IAcadSectionTypeSettings.IntersectionFillLinetype { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
    [ComAliasName("ACADDBPrev.ACAD_NOUNITS")]
    extern double IAcadSectionTypeSettings.IntersectionFillLinetypeScale { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("ACADDBPrev.ACAD_NOUNITS")] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: ComAliasName("ACADDBPrev.ACAD_NOUNITS")] set; }
    extern string IAcadSectionTypeSettings.IntersectionFillPlotStyleName { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
    [ComAliasName("ACADDBPrev.ACAD_LWEIGHT")]
    extern ACAD_LWEIGHT IAcadSectionTypeSettings.IntersectionFillLineweight { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("ACADDBPrev.ACAD_LWEIGHT")] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: ComAliasName("ACADDBPrev.ACAD_LWEIGHT")] set; }
    /// <summary>
    /// The transparency is a plain int that the declaration passes through unchanged, so any range
    /// is enforced only by the COM object.
    /// </summary>
    extern int IAcadSectionTypeSettings.IntersectionFillFaceTransparency { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] set; }
    /// <summary>
    /// The background lines group begins here. It has a visibility flag and a hidden-line flag,
    /// then the shared color, layer, linetype, scale, plot style and lineweight set.
    /// </summary>
    extern bool IAcadSectionTypeSettings.BackgroundLinesVisible { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] set; }
    extern bool IAcadSectionTypeSettings.BackgroundLinesHiddenLine { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] set; }
    extern AcadAcCmColor IAcadSectionTypeSettings.BackgroundLinesColor { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.Interface)] set; }
    extern string IAcadSectionTypeSettings.BackgroundLinesLayer { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
    extern string IAcadSectionTypeSettings.BackgroundLinesLinetype { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
    [ComAliasName("ACADDBPrev.ACAD_NOUNITS")]
    extern double IAcadSectionTypeSettings.BackgroundLinesLinetypeScale { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("ACADDBPrev.ACAD_NOUNITS")] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: ComAliasName("ACADDBPrev.ACAD_NOUNITS")] set; }
    extern string IAcadSectionTypeSettings.BackgroundLinesPlotStyleName { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
    [ComAliasName("ACADDBPrev.ACAD_LWEIGHT")]
    extern ACAD_LWEIGHT IAcadSectionTypeSettings.BackgroundLinesLineweight { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("ACADDBPrev.ACAD_LWEIGHT")] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: ComAliasName("ACADDBPrev.ACAD_LWEIGHT")] set; }
    /// <summary>
    /// The foreground lines group mirrors the background group and adds face and edge transparency
    /// as separate int properties.
    /// </summary>
    extern bool IAcadSectionTypeSettings.ForegroundLinesVisible { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] set; }
    extern bool IAcadSectionTypeSettings.ForegroundLinesHiddenLine { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] set; }
    extern AcadAcCmColor IAcadSectionTypeSettings.ForegroundLinesColor { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.Interface)] set; }
    extern string IAcadSectionTypeSettings.ForegroundLinesLayer { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
    extern string IAcadSectionTypeSettings.ForegroundLinesLinetype { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
    [ComAliasName("ACADDBPrev.ACAD_NOUNITS")]
    extern double IAcadSectionTypeSettings.ForegroundLinesLinetypeScale { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("ACADDBPrev.ACAD_NOUNITS")] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: ComAliasName("ACADDBPrev.ACAD_NOUNITS")] set; }
    extern string IAcadSectionTypeSettings.ForegroundLinesPlotStyleName { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
    [ComAliasName("ACADDBPrev.ACAD_LWEIGHT")]
    extern ACAD_LWEIGHT IAcadSectionTypeSettings.ForegroundLinesLineweight { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("ACADDBPrev.ACAD_LWEIGHT")] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: ComAliasName("ACADDBPrev.ACAD_LWEIGHT")] set; }
    extern int IAcadSectionTypeSettings.ForegroundLinesFaceTransparency { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] set; }
    /// <summary>
    /// Edge transparency is set independently of face transparency, and both are unchecked ints on
    /// the managed side.
    /// </summary>
    extern int IAcadSectionTypeSettings.ForegroundLinesEdgeTransparency { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] set; }
    /// <summary>
    /// The curve tangency lines group has visibility and the shared appearance set but no
    /// hidden-line flag or transparency.
    /// </summary>
    extern bool IAcadSectionTypeSettings.CurveTangencyLinesVisible { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] set; }
    extern AcadAcCmColor IAcadSectionTypeSettings.CurveTangencyLinesColor { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.Interface)] set; }
    extern string IAcadSectionTypeSettings.CurveTangencyLinesLayer { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
    extern string IAcadSectionTypeSettings.CurveTangencyLinesLinetype { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
    [ComAliasName("ACADDBPrev.ACAD_NOUNITS")]
    extern double IAcadSectionTypeSettings.CurveTangencyLinesLinetypeScale { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("ACADDBPrev.ACAD_NOUNITS")] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: ComAliasName("ACADDBPrev.ACAD_NOUNITS")] set; }
    extern string IAcadSectionTypeSettings.CurveTangencyLinesPlotStyleName { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: MarshalAs(UnmanagedType.BStr)] set; }
    /// <summary>
    /// None of these accessors is marked PreserveSig, so a failing HRESULT from the COM object
    /// reaches the caller as a managed exception rather than a return code.
    /// </summary>
    [ComAliasName("ACADDBPrev.ACAD_LWEIGHT")]
    extern ACAD_LWEIGHT IAcadSectionTypeSettings.CurveTangencyLinesLineweight { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("ACADDBPrev.ACAD_LWEIGHT")] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In()] [param: ComAliasName("ACADDBPrev.ACAD_LWEIGHT")] set; }
  }
}
