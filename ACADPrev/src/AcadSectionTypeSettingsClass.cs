/*
 * Declares a runtime-callable wrapper for a COM section type settings object; each property is an
 * extern accessor whose body the runtime supplies, so every get or set goes straight to the COM
 * object and no state is kept in managed memory. The properties explicitly implement
 * IAcadSectionTypeSettings, so callers reach them only through that interface type, not through a
 * variable typed as the class. They cover generation options, source objects and destinations,
 * then grouped display settings for intersection boundary, intersection fill, background,
 * foreground and curve tangency lines. Events come from the IAcadObjectEvents source interface
 * named in ComSourceInterfaces, and the runtime connects them through IAcadObjectEvents_Event.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ACADPrev
{
    /// <summary>
    /// The class AcadSectionTypeSettingsClass defines all the members provided by both the
    /// AcadSectionTypeSettings interface and the IAcadObjectEvents_Event interface.
    /// </summary>
    [ComImport]
    [Guid("B6EBE4C1-471A-414D-B327-81448DC0C695")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("ACADPrev.IAcadObjectEvents\0\0")]
    public class AcadSectionTypeSettingsClass : IAcadSectionTypeSettings2, AcadSectionTypeSettings, IAcadObjectEvents_Event, IAcadSectionTypeSettings
    {
        /// <summary>
        /// InternalCall with extern tells the runtime to generate the body, which calls the
        /// matching slot of the COM interface. A failing HRESULT from either accessor is thrown as
        /// an exception, not returned. [param: In] marks the setter's value as passed only into the
        /// call. GenerationOptions crosses as the AcSectionGeneration enum's underlying integer.
        /// </summary>
        extern AcSectionGeneration IAcadSectionTypeSettings.GenerationOptions { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// UnmanagedType.Struct on an object means a VARIANT, so the assigned value must be
        /// something the marshaler can turn into a VARIANT. The getter returns whatever the VARIANT
        /// holds, boxed, and the caller must cast it.
        /// </summary>
        extern object IAcadSectionTypeSettings.SourceObjects { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// DestinationBlock uses the same VARIANT marshaling as SourceObjects, so the compiler
        /// checks nothing about the value's type. A value the COM side cannot accept only fails at
        /// run time, as an exception from the setter.
        /// </summary>
        extern object IAcadSectionTypeSettings.DestinationBlock { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Strings cross as BSTRs. On set, the marshaler copies the managed string into a new BSTR.
        /// On get, it converts the returned BSTR to a managed string and then frees it.
        /// </summary>
        extern string IAcadSectionTypeSettings.DestinationFile { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// The intersection boundary settings run from here through
        /// IntersectionBoundaryDivisionLines. Color members pass an AcadAcCmColor interface pointer
        /// instead of a value, so the getter returns a reference to a COM object wrapped in its own
        /// runtime-callable wrapper.
        /// </summary>
        extern AcadAcCmColor IAcadSectionTypeSettings.IntersectionBoundaryColor { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Layer, linetype and plot style names are plain BSTR strings. This wrapper checks none of
        /// them, so any rule on which names are accepted is applied by the COM object behind the
        /// call.
        /// </summary>
        extern string IAcadSectionTypeSettings.IntersectionBoundaryLayer { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern string IAcadSectionTypeSettings.IntersectionBoundaryLinetype { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// ComAliasName only records the type-library alias ACAD_NOUNITS in metadata. The value is
        /// still marshaled as a plain double, and the attribute neither scales nor range-checks it.
        /// </summary>
        [ComAliasName("ACADPrev.ACAD_NOUNITS")]
        extern double IAcadSectionTypeSettings.IntersectionBoundaryLinetypeScale { [return: ComAliasName("ACADPrev.ACAD_NOUNITS")] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: ComAliasName("ACADPrev.ACAD_NOUNITS")] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern string IAcadSectionTypeSettings.IntersectionBoundaryPlotStyleName { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// ACAD_LWEIGHT is both the managed enum type and the alias name. The value crosses as the
        /// enum's underlying integer, and the wrapper does not check it against the defined
        /// members.
        /// </summary>
        [ComAliasName("ACADPrev.ACAD_LWEIGHT")]
        extern ACAD_LWEIGHT IAcadSectionTypeSettings.IntersectionBoundaryLineweight { [return: ComAliasName("ACADPrev.ACAD_LWEIGHT")] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: ComAliasName("ACADPrev.ACAD_LWEIGHT")] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// A bool in a COM interface signature marshals by default as a two-byte VARIANT_BOOL, with
        /// true as -1 and false as 0, not as a one-byte C bool.
        /// </summary>
        extern bool IAcadSectionTypeSettings.IntersectionBoundaryDivisionLines { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// The intersection fill settings run from here through IntersectionFillFaceTransparency.
        /// They follow the boundary group's pattern of color, layer, linetype, scale, plot style
        /// and lineweight, and add hatch and transparency members.
        /// </summary>
        extern bool IAcadSectionTypeSettings.IntersectionFillVisible { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// The pattern type crosses as the AcPatternType enum's integer value. It and the pattern
        /// name below are separate calls, so setting one does not pass the other along in the same
        /// call.
        /// </summary>
        extern AcPatternType IAcadSectionTypeSettings.IntersectionFillHatchPatternType { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern string IAcadSectionTypeSettings.IntersectionFillHatchPatternName { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// ACAD_ANGLE works like ACAD_NOUNITS: it only tags the double in metadata, and the wrapper
        /// applies no unit conversion.
        /// </summary>
        [ComAliasName("ACADPrev.ACAD_ANGLE")]
        extern double IAcadSectionTypeSettings.IntersectionFillHatchAngle { [return: ComAliasName("ACADPrev.ACAD_ANGLE")] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: ComAliasName("ACADPrev.ACAD_ANGLE")] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [ComAliasName("ACADPrev.ACAD_NOUNITS")]
        extern double IAcadSectionTypeSettings.IntersectionFillHatchScale { [return: ComAliasName("ACADPrev.ACAD_NOUNITS")] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: ComAliasName("ACADPrev.ACAD_NOUNITS")] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Hatch spacing has no alias attribute, unlike the angle and scale above, and crosses as
        /// an untagged double.
        /// </summary>
        extern double IAcadSectionTypeSettings.IntersectionFillHatchSpacing { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// The fill color is its own AcadAcCmColor reference, separate from
        /// IntersectionBoundaryColor, so each group's color is read and assigned on its own.
        /// </summary>
        extern AcadAcCmColor IAcadSectionTypeSettings.IntersectionFillColor { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern string IAcadSectionTypeSettings.IntersectionFillLayer { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern string IAcadSectionTypeSettings.IntersectionFillLinetype { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [ComAliasName("ACADPrev.ACAD_NOUNITS")]
        extern double IAcadSectionTypeSettings.IntersectionFillLinetypeScale { [return: ComAliasName("ACADPrev.ACAD_NOUNITS")] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: ComAliasName("ACADPrev.ACAD_NOUNITS")] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern string IAcadSectionTypeSettings.IntersectionFillPlotStyleName { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [ComAliasName("ACADPrev.ACAD_LWEIGHT")]
        extern ACAD_LWEIGHT IAcadSectionTypeSettings.IntersectionFillLineweight { [return: ComAliasName("ACADPrev.ACAD_LWEIGHT")] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: ComAliasName("ACADPrev.ACAD_LWEIGHT")] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Transparency crosses as a plain 32-bit integer. The wrapper accepts any int, and any
        /// range limit is enforced by the COM side when it receives the value.
        /// </summary>
        extern int IAcadSectionTypeSettings.IntersectionFillFaceTransparency { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// The background line settings run from here through BackgroundLinesLineweight. They pair
        /// a visibility flag with a hidden-line flag and then repeat the color, layer, linetype,
        /// scale, plot style and lineweight pattern.
        /// </summary>
        extern bool IAcadSectionTypeSettings.BackgroundLinesVisible { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern bool IAcadSectionTypeSettings.BackgroundLinesHiddenLine { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Assigning a color passes the interface pointer of the caller's AcadAcCmColor object
        /// across the boundary, not a copy made by this wrapper.
        /// </summary>
        extern AcadAcCmColor IAcadSectionTypeSettings.BackgroundLinesColor { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern string IAcadSectionTypeSettings.BackgroundLinesLayer { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern string IAcadSectionTypeSettings.BackgroundLinesLinetype { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// The linetype scale uses the same ACAD_NOUNITS tagging as the other scale members, so it
        /// is marshaled as a plain double.
        /// </summary>
        [ComAliasName("ACADPrev.ACAD_NOUNITS")]
        extern double IAcadSectionTypeSettings.BackgroundLinesLinetypeScale { [return: ComAliasName("ACADPrev.ACAD_NOUNITS")] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: ComAliasName("ACADPrev.ACAD_NOUNITS")] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern string IAcadSectionTypeSettings.BackgroundLinesPlotStyleName { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [ComAliasName("ACADPrev.ACAD_LWEIGHT")]
        extern ACAD_LWEIGHT IAcadSectionTypeSettings.BackgroundLinesLineweight { [return: ComAliasName("ACADPrev.ACAD_LWEIGHT")] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: ComAliasName("ACADPrev.ACAD_LWEIGHT")] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// The foreground line settings run from here through ForegroundLinesEdgeTransparency. They
        /// use the background group's layout and add separate face and edge transparency integers.
        /// </summary>
        extern bool IAcadSectionTypeSettings.ForegroundLinesVisible { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern bool IAcadSectionTypeSettings.ForegroundLinesHiddenLine { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern AcadAcCmColor IAcadSectionTypeSettings.ForegroundLinesColor { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern string IAcadSectionTypeSettings.ForegroundLinesLayer { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern string IAcadSectionTypeSettings.ForegroundLinesLinetype { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [ComAliasName("ACADPrev.ACAD_NOUNITS")]
        extern double IAcadSectionTypeSettings.ForegroundLinesLinetypeScale { [return: ComAliasName("ACADPrev.ACAD_NOUNITS")] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: ComAliasName("ACADPrev.ACAD_NOUNITS")] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern string IAcadSectionTypeSettings.ForegroundLinesPlotStyleName { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [ComAliasName("ACADPrev.ACAD_LWEIGHT")]
        extern ACAD_LWEIGHT IAcadSectionTypeSettings.ForegroundLinesLineweight { [return: ComAliasName("ACADPrev.ACAD_LWEIGHT")] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: ComAliasName("ACADPrev.ACAD_LWEIGHT")] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Face and edge transparency are independent properties, each passed as its own 32-bit
        /// integer in a separate call.
        /// </summary>
        extern int IAcadSectionTypeSettings.ForegroundLinesFaceTransparency { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern int IAcadSectionTypeSettings.ForegroundLinesEdgeTransparency { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// The curve tangency line settings run from here to the end of the class. This group has a
        /// visibility flag but no hidden-line flag and no transparency members.
        /// </summary>
        extern bool IAcadSectionTypeSettings.CurveTangencyLinesVisible { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern AcadAcCmColor IAcadSectionTypeSettings.CurveTangencyLinesColor { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern string IAcadSectionTypeSettings.CurveTangencyLinesLayer { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern string IAcadSectionTypeSettings.CurveTangencyLinesLinetype { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// The tangency linetype scale is marshaled as a plain double under the ACAD_NOUNITS alias,
        /// like the other scale members.
        /// </summary>
        [ComAliasName("ACADPrev.ACAD_NOUNITS")]
        extern double IAcadSectionTypeSettings.CurveTangencyLinesLinetypeScale { [return: ComAliasName("ACADPrev.ACAD_NOUNITS")] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: ComAliasName("ACADPrev.ACAD_NOUNITS")] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern string IAcadSectionTypeSettings.CurveTangencyLinesPlotStyleName { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Like the other lineweight properties, this one passes the ACAD_LWEIGHT enum's integer
        /// value. An exception from the COM setter leaves the change to the COM object, as with
        /// every accessor in this class.
        /// </summary>
        [ComAliasName("ACADPrev.ACAD_LWEIGHT")]
        extern ACAD_LWEIGHT IAcadSectionTypeSettings.CurveTangencyLinesLineweight { [return: ComAliasName("ACADPrev.ACAD_LWEIGHT")] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: ComAliasName("ACADPrev.ACAD_LWEIGHT")] [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }
}
