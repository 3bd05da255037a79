/*
 * Declares a COM-imported class that forwards every property read and write to a native
 * section-type-settings object, followed by two enumerations of security-parameter values. The
 * class holds no managed state. Each accessor is extern and marked InternalCall, so the runtime's
 * COM interop layer marshals the value and calls into the underlying COM object, which keeps all
 * settings. The properties fall into groups: generation and destinations, intersection boundary,
 * intersection fill, background lines, foreground lines and curve tangency lines. Each of the five
 * line groups repeats color, layer, linetype, linetype scale, plot style name and lineweight
 * settings. No call order is imposed by this code.
 */
namespace ACADPrev64 {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid is the CLSID, so with ComImport a `new` creates the object through COM activation
    /// instead of running a managed constructor. ComSourceInterfaces takes a null-separated list
    /// ended by a double null, and names the event source that IAcadObjectEvents_Event exposes to
    /// managed handlers. ClassInterfaceType.None generates no class interface, and every property
    /// is an explicit interface implementation. Callers must therefore cast to
    /// IAcadSectionTypeSettings to reach them.
    /// </summary>
    [Guid("E90A9883-F596-4D6E-A006-F4EAD1BD5D33")]
    [ComSourceInterfaces("ACADPrev64.IAcadObjectEvents\x0\x0")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public class AcadSectionTypeSettingsClass : IAcadSectionTypeSettings2, AcadSectionTypeSettings, IAcadObjectEvents_Event, IAcadSectionTypeSettings {

        // Properties
        extern AcSectionGeneration IAcadSectionTypeSettings.GenerationOptions {
            // GenerationOptions crosses the boundary as the enum's underlying integer. [param: In]
            // on this and every setter below means the value only flows to the native side;
            // nothing is copied back after the call.
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        /// <summary>
        /// UnmanagedType.Struct on an object parameter or return marshals it as a VARIANT. Whatever
        /// the caller passes is wrapped in one, and the native object decides whether the content
        /// is acceptable. A failing HRESULT from the native call surfaces in managed code as an
        /// exception.
        /// </summary>
        extern object IAcadSectionTypeSettings.SourceObjects {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        /// <summary>
        /// DestinationBlock is marshaled as a VARIANT in the same way as SourceObjects, so its
        /// accepted content is also decided on the native side.
        /// </summary>
        extern object IAcadSectionTypeSettings.DestinationBlock {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        /// <summary>
        /// Strings here and in the other string properties are marshaled as BSTRs. The marshaler
        /// allocates a BSTR from the managed string for the setter, and converts and frees the BSTR
        /// returned by the getter.
        /// </summary>
        extern string IAcadSectionTypeSettings.DestinationFile {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// UnmanagedType.Interface passes a COM interface pointer. The getter returns a
        /// runtime-callable wrapper around the native color object rather than a managed copy of
        /// its values.
        /// </summary>
        extern AcadAcCmColor IAcadSectionTypeSettings.IntersectionBoundaryColor {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }
        /// <summary>
        /// The layer name is passed as a BSTR with no managed-side validation, so an unknown name
        /// is left to the native object to handle.
        /// </summary>
        extern string IAcadSectionTypeSettings.IntersectionBoundaryLayer {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// Like the layer, the linetype is just a name passed through as a BSTR; the managed side
        /// does not check it.
        /// </summary>
        extern string IAcadSectionTypeSettings.IntersectionBoundaryLinetype {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// ComAliasName only records the type-library alias of the parameter. It leaves marshaling
        /// unchanged, so the scale travels as a plain double, and any range rule belongs to the COM
        /// object.
        /// </summary>
        [ComAliasName("ACADPrev64.ACAD_NOUNITS")]
        extern double IAcadSectionTypeSettings.IntersectionBoundaryLinetypeScale {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("ACADPrev64.ACAD_NOUNITS")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, ComAliasName("ACADPrev64.ACAD_NOUNITS")]
            set;
        }
        /// <summary>
        /// The plot style is passed as a name, marshaled as a BSTR like the other string settings.
        /// </summary>
        extern string IAcadSectionTypeSettings.IntersectionBoundaryPlotStyleName {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// ACAD_LWEIGHT is an enum and crosses as its integer value. The alias attribute on the
        /// property, the return and the parameter keeps the type-library name for tools that read
        /// it.
        /// </summary>
        [ComAliasName("ACADPrev64.ACAD_LWEIGHT")]
        extern ACAD_LWEIGHT IAcadSectionTypeSettings.IntersectionBoundaryLineweight {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("ACADPrev64.ACAD_LWEIGHT")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, ComAliasName("ACADPrev64.ACAD_LWEIGHT")]
            set;
        }
        /// <summary>
        /// A bool in a COM interface member is marshaled by default as a VARIANT_BOOL. The same
        /// applies to every bool property in this class.
        /// </summary>
        extern bool IAcadSectionTypeSettings.IntersectionBoundaryDivisionLines {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        /// <summary>
        /// The intersection fill group starts here. It repeats the boundary group's color, layer,
        /// linetype, scale, plot style and lineweight, and adds hatch pattern settings and a face
        /// transparency.
        /// </summary>
        extern bool IAcadSectionTypeSettings.IntersectionFillVisible {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        /// <summary>
        /// Pattern type and pattern name are separate properties. This wrapper sends each setter as
        /// its own call, so any dependency between them is checked by the native object and not
        /// here.
        /// </summary>
        extern AcPatternType IAcadSectionTypeSettings.IntersectionFillHatchPatternType {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        /// <summary>
        /// The pattern name crosses as a BSTR. The managed side does not check it against the
        /// pattern type.
        /// </summary>
        extern string IAcadSectionTypeSettings.IntersectionFillHatchPatternName {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// The angle carries the ACAD_ANGLE alias but is still marshaled as a plain double. This
        /// code does not define its unit or range.
        /// </summary>
        [ComAliasName("ACADPrev64.ACAD_ANGLE")]
        extern double IAcadSectionTypeSettings.IntersectionFillHatchAngle {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("ACADPrev64.ACAD_ANGLE")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, ComAliasName("ACADPrev64.ACAD_ANGLE")]
            set;
        }
        /// <summary>
        /// The hatch scale carries the ACAD_NOUNITS alias and is marshaled as a plain double, with
        /// no managed-side range check.
        /// </summary>
        [ComAliasName("ACADPrev64.ACAD_NOUNITS")]
        extern double IAcadSectionTypeSettings.IntersectionFillHatchScale {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("ACADPrev64.ACAD_NOUNITS")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, ComAliasName("ACADPrev64.ACAD_NOUNITS")]
            set;
        }
        /// <summary>
        /// Unlike the hatch scale, the spacing has no type-library alias and is a bare double in
        /// both directions.
        /// </summary>
        extern double IAcadSectionTypeSettings.IntersectionFillHatchSpacing {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        /// <summary>
        /// The fill color is marshaled as an interface pointer like the boundary color, so reading
        /// it yields a wrapper around the native color object.
        /// </summary>
        extern AcadAcCmColor IAcadSectionTypeSettings.IntersectionFillColor {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }
        extern string IAcadSectionTypeSettings.IntersectionFillLayer {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        extern string IAcadSectionTypeSettings.IntersectionFillLinetype {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [ComAliasName("ACADPrev64.ACAD_NOUNITS")]
        extern double IAcadSectionTypeSettings.IntersectionFillLinetypeScale {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("ACADPrev64.ACAD_NOUNITS")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, ComAliasName("ACADPrev64.ACAD_NOUNITS")]
            set;
        }
        /// <summary>
        /// The plot style name for the fill crosses as a BSTR in the same way as the boundary's.
        /// </summary>
        extern string IAcadSectionTypeSettings.IntersectionFillPlotStyleName {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [ComAliasName("ACADPrev64.ACAD_LWEIGHT")]
        extern ACAD_LWEIGHT IAcadSectionTypeSettings.IntersectionFillLineweight {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("ACADPrev64.ACAD_LWEIGHT")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, ComAliasName("ACADPrev64.ACAD_LWEIGHT")]
            set;
        }
        /// <summary>
        /// The face transparency is a bare int. The managed side imposes no bounds, so whatever
        /// range applies is enforced, if at all, by the COM object.
        /// </summary>
        extern int IAcadSectionTypeSettings.IntersectionFillFaceTransparency {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        /// <summary>
        /// The background lines group starts here. It has a visibility flag and a hidden-line flag,
        /// followed by the shared color, layer, linetype, scale, plot style and lineweight
        /// settings.
        /// </summary>
        extern bool IAcadSectionTypeSettings.BackgroundLinesVisible {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        /// <summary>
        /// The hidden-line setting is a separate bool from visibility. Both are marshaled as
        /// VARIANT_BOOL, and neither setter touches the other.
        /// </summary>
        extern bool IAcadSectionTypeSettings.BackgroundLinesHiddenLine {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        extern AcadAcCmColor IAcadSectionTypeSettings.BackgroundLinesColor {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }
        extern string IAcadSectionTypeSettings.BackgroundLinesLayer {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        extern string IAcadSectionTypeSettings.BackgroundLinesLinetype {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [ComAliasName("ACADPrev64.ACAD_NOUNITS")]
        extern double IAcadSectionTypeSettings.BackgroundLinesLinetypeScale {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("ACADPrev64.ACAD_NOUNITS")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, ComAliasName("ACADPrev64.ACAD_NOUNITS")]
            set;
        }
        extern string IAcadSectionTypeSettings.BackgroundLinesPlotStyleName {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [ComAliasName("ACADPrev64.ACAD_LWEIGHT")]
        extern ACAD_LWEIGHT IAcadSectionTypeSettings.BackgroundLinesLineweight {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("ACADPrev64.ACAD_LWEIGHT")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, ComAliasName("ACADPrev64.ACAD_LWEIGHT")]
            set;
        }
        /// <summary>
        /// The foreground lines group mirrors the background group and adds two transparency
        /// integers.
        /// </summary>
        extern bool IAcadSectionTypeSettings.ForegroundLinesVisible {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        extern bool IAcadSectionTypeSettings.ForegroundLinesHiddenLine {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        extern AcadAcCmColor IAcadSectionTypeSettings.ForegroundLinesColor {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }
        extern string IAcadSectionTypeSettings.ForegroundLinesLayer {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        extern string IAcadSectionTypeSettings.ForegroundLinesLinetype {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [ComAliasName("ACADPrev64.ACAD_NOUNITS")]
        extern double IAcadSectionTypeSettings.ForegroundLinesLinetypeScale {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("ACADPrev64.ACAD_NOUNITS")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, ComAliasName("ACADPrev64.ACAD_NOUNITS")]
            set;
        }
        extern string IAcadSectionTypeSettings.ForegroundLinesPlotStyleName {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [ComAliasName("ACADPrev64.ACAD_LWEIGHT")]
        extern ACAD_LWEIGHT IAcadSectionTypeSettings.ForegroundLinesLineweight {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("ACADPrev64.ACAD_LWEIGHT")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, ComAliasName("ACADPrev64.ACAD_LWEIGHT")]
            set;
        }
        /// <summary>
        /// The face and edge transparencies are independent ints with no managed-side check.
        /// Setting one does not change the other through this wrapper.
        /// </summary>
        extern int IAcadSectionTypeSettings.ForegroundLinesFaceTransparency {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        /// <summary>
        /// The edge transparency is marshaled like the face transparency, as an int passed In only.
        /// </summary>
        extern int IAcadSectionTypeSettings.ForegroundLinesEdgeTransparency {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        /// <summary>
        /// The curve tangency lines group has a visibility flag but no hidden-line flag, unlike the
        /// background and foreground groups. It then repeats the shared line settings.
        /// </summary>
        extern bool IAcadSectionTypeSettings.CurveTangencyLinesVisible {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        /// <summary>
        /// The tangency line color is marshaled as an interface pointer like the other color
        /// properties.
        /// </summary>
        extern AcadAcCmColor IAcadSectionTypeSettings.CurveTangencyLinesColor {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }
        extern string IAcadSectionTypeSettings.CurveTangencyLinesLayer {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        extern string IAcadSectionTypeSettings.CurveTangencyLinesLinetype {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [ComAliasName("ACADPrev64.ACAD_NOUNITS")]
        extern double IAcadSectionTypeSettings.CurveTangencyLinesLinetypeScale {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("ACADPrev64.ACAD_NOUNITS")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, ComAliasName("ACADPrev64.ACAD_NOUNITS")]
            set;
        }
        extern string IAcadSectionTypeSettings.CurveTangencyLinesPlotStyleName {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// The last lineweight property, marshaled as the enum's integer like the other three
        /// lineweight properties.
        /// </summary>
        [ComAliasName("ACADPrev64.ACAD_LWEIGHT")]
        extern ACAD_LWEIGHT IAcadSectionTypeSettings.CurveTangencyLinesLineweight {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("ACADPrev64.ACAD_LWEIGHT")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, ComAliasName("ACADPrev64.ACAD_LWEIGHT")]
            set;
        }
    }

    /// <summary>
    /// A standalone constant set with its own Guid so it can appear in a type library. No member of
    /// the class above takes or returns this enum.
    /// </summary>
    [Guid("80AD0347-FE8A-4422-B821-DA7505219039")]
    public enum AcadSecurityParamsConstants {
        /// <summary>
        /// The constant's value is given only by this name and number. Code that compares or passes
        /// it should use the member name rather than repeating the literal.
        /// </summary>
        ACADSECURITYPARAMS_ALGID_RC4 = 0x6801
    }

    /// <summary>
    /// Each member occupies its own bit, so OR-ing values keeps every choice recoverable. For
    /// example, ENCRYPT_DATA | SIGN_DATA gives 0x1 | 0x10 = 0x11, and masking with 0x10 still
    /// yields SIGN_DATA. The enum has no Flags attribute, so ToString on a combination prints the
    /// number rather than the member names.
    /// </summary>
    [Guid("6016645B-9C1D-46EA-BC15-3807D9561853")]
    public enum AcadSecurityParamsType {
        /// <summary>
        /// 0x1 and 0x2 are the two low bits, leaving 0x4 and 0x8 unassigned here. A test with a
        /// mask such as value &amp; 0x2 isolates one member without being affected by the others.
        /// </summary>
        ACADSECURITYPARAMS_ENCRYPT_DATA = 0x1,
        ACADSECURITYPARAMS_ENCRYPT_PROPS = 0x2,
        /// <summary>
        /// 0x10 and 0x20 sit in the next nibble, so an OR of all four members gives 0x33. No member
        /// value overlaps another.
        /// </summary>
        ACADSECURITYPARAMS_SIGN_DATA = 0x10,
        ACADSECURITYPARAMS_ADD_TIMESTAMP = 0x20
    }
}
