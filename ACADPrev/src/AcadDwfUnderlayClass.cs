/*
 * Declares a managed wrapper for a COM class that represents a DWF underlay entity. Every member
 * is an extern stub marked InternalCall, so the runtime routes each call through COM to the object
 * created from the class GUID, marshalling strings as BSTRs and loose values as VARIANTs. The
 * class exposes each operation twice: as a public virtual method with an explicit DispId,
 * reachable through a class reference, and as an explicit implementation of IAcadDwfUnderlay,
 * reachable only after a cast. The COM object keeps all state; nothing is cached on the managed
 * side. A failing HRESULT from any call surfaces as a managed exception.
 */
namespace ACADPrev
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with this Guid makes `new AcadDwfUnderlayClass()` ask COM to create the object
    /// registered under that CLSID. ClassInterfaceType.None means no class interface is generated,
    /// so callers reach the object only through the listed interfaces. The ComSourceInterfaces
    /// string names the event interface used to hook IAcadObjectEvents_Event handlers. The doubled
    /// null terminator is the format that attribute expects for a list of interface names.
    /// </summary>
    [ComImport, Guid("345C9439-5A05-4B6D-B7B8-83FFD1EB6280"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("ACADPrev.IAcadObjectEvents\0\0")]
    public class AcadDwfUnderlayClass : IAcadUnderlay, AcadDwfUnderlay, IAcadObjectEvents_Event, IAcadDwfUnderlay
    {
        /// <summary>
        /// XDataType and XDataValue come back as VARIANT out parameters filled by the COM side. The
        /// caller must unpack them as object and cast them to whatever the COM object returns.
        /// AppName is sent as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1026)]
        public virtual extern void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        /// <summary>
        /// Both arguments are sent as VARIANTs. The COM side reads and validates their contents,
        /// and any rejection arrives as an exception rather than a return code.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1027)]
        public virtual extern void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
        /// <summary>
        /// DispId 1028 ties this public method to that dispatch member. It has the same signature
        /// as IAcadDwfUnderlay.Delete below, but calls through the interface use the explicit
        /// implementation instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1028)]
        public virtual extern void Delete();
        /// <summary>
        /// The return is marshalled as a COM interface pointer and wrapped as AcadDictionary. The
        /// explicit member at 99 does the same when reached through IAcadDwfUnderlay.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1033)]
        public virtual extern AcadDictionary GetExtensionDictionary();
        /// <summary>
        /// FHidden only hides this member from type-library browsers. It can still be called
        /// normally, and DispId 0x475 fixes its dispatch identity.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall), DispId(0x475)]
        public virtual extern void Erase();
        /// <summary>
        /// The boundary is passed as a VARIANT, so the managed side applies no type checking. The
        /// COM object decides what shapes and element types it accepts.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
        public virtual extern void ClipBoundary([In, MarshalAs(UnmanagedType.Struct)] object boundry);
        /// <summary>
        /// The result is a VARIANT returned as object, so callers must cast it to the array or
        /// collection the COM side supplies. NumberOfObjects and AngleToFill pass through unchecked
        /// as an int and a double.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x505)]
        public virtual extern object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        /// <summary>
        /// All six counts and distances go straight to COM as plain ints and doubles. Any range
        /// checks, such as on zero or negative counts, happen only on the COM side.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x506), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x507)]
        public virtual extern void Highlight([In] bool HighlightFlag);
        /// <summary>
        /// IDispatch marshalling hands back a late-bound object rather than a typed wrapper.
        /// Callers cast the result, or call through dynamic dispatch, to use the copy.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0x508), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object Copy();
        /// <summary>
        /// Both points travel as VARIANTs. The transformation itself runs entirely inside the COM
        /// object, and Rotate, Rotate3D, ScaleEntity and TransformBy below follow the same pattern.
        /// </summary>
        [DispId(0x509), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50a)]
        public virtual extern void Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50b)]
        public virtual extern void Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);
        /// <summary>
        /// Like Copy, this returns the mirrored result as an IDispatch-backed object. The caller is
        /// responsible for casting it before use.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50c)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Mirror([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50d)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3);
        [DispId(0x50e), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
        /// <summary>
        /// The matrix is passed as a single VARIANT, so its dimensions and element type are checked
        /// only by the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50f)]
        public virtual extern void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
        [DispId(0x510), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Update();
        /// <summary>
        /// Both corners come back through VARIANT out parameters. They are assigned when the call
        /// returns and are not valid if it throws.
        /// </summary>
        [DispId(0x511), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        /// <summary>
        /// IntersectObject must be something COM can expose as IDispatch. AcExtendOption is passed
        /// as its underlying integer value, and the intersection result comes back as a VARIANT.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x512)]
        public virtual extern object IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In] AcExtendOption option);
        /// <summary>
        /// Explicit implementations like this one are reachable only through an IAcadDwfUnderlay
        /// reference. Their dispatch slots come from that interface's declaration, so no DispId is
        /// given here. The getter returns a BSTR converted to string.
        /// </summary>
        extern string IAcadDwfUnderlay.Handle
        {
            [TypeLibFunc(TypeLibFuncFlags.FNonBrowsable), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        extern string IAcadDwfUnderlay.ObjectName
        {
            [TypeLibFunc(TypeLibFuncFlags.FNonBrowsable), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAcadDwfUnderlay.GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAcadDwfUnderlay.SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAcadDwfUnderlay.Delete();
        /// <summary>
        /// ComAliasName records the LONG_PTR type-library alias. The managed property is a 64-bit
        /// long on every platform.
        /// </summary>
        [ComAliasName("ACADPrev.LONG_PTR")]
        extern long IAcadDwfUnderlay.ObjectID
        {
            [TypeLibFunc(TypeLibFuncFlags.FNonBrowsable), MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("ACADPrev.LONG_PTR")]
            get;
        }
        /// <summary>
        /// Returned as an IDispatch-backed object with no typed wrapper. Document at 109 works the
        /// same way.
        /// </summary>
        extern object IAcadDwfUnderlay.Application
        {
            [TypeLibFunc(TypeLibFuncFlags.FNonBrowsable), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        /// <summary>
        /// Both FHidden and FNonBrowsable are applied here. Neither attribute changes whether the
        /// getter can be called.
        /// </summary>
        extern AcadDatabase IAcadDwfUnderlay.Database
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FNonBrowsable | TypeLibFuncFlags.FHidden)]
            get;
        }
        extern bool IAcadDwfUnderlay.HasExtensionDictionary
        {
            [TypeLibFunc(TypeLibFuncFlags.FNonBrowsable), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern AcadDictionary IAcadDwfUnderlay.GetExtensionDictionary();
        [ComAliasName("ACADPrev.LONG_PTR")]
        extern long IAcadDwfUnderlay.OwnerID
        {
            [TypeLibFunc(TypeLibFuncFlags.FNonBrowsable), MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("ACADPrev.LONG_PTR")]
            get;
        }
        extern object IAcadDwfUnderlay.Document
        {
            [TypeLibFunc(TypeLibFuncFlags.FNonBrowsable), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAcadDwfUnderlay.Erase();
        /// <summary>
        /// The getter and setter both marshal an AcadAcCmColor COM interface pointer. The setter
        /// passes that interface to the COM side rather than copying the color into managed state.
        /// </summary>
        extern AcadAcCmColor IAcadDwfUnderlay.TrueColor
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }
        extern string IAcadDwfUnderlay.Layer
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        extern string IAcadDwfUnderlay.Linetype
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// The ACAD_NOUNITS alias only tags the double in the type library. The value is an
        /// ordinary double, and ScaleFactor at 347 carries the same alias.
        /// </summary>
        [ComAliasName("ACADPrev.ACAD_NOUNITS")]
        extern double IAcadDwfUnderlay.LinetypeScale
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("ACADPrev.ACAD_NOUNITS")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, ComAliasName("ACADPrev.ACAD_NOUNITS")]
            set;
        }
        /// <summary>
        /// FNonBrowsable sits on both accessors, hiding the property from browsers. It stays fully
        /// readable and writable, unlike UnderlayVisibility at 366, which is a separate property.
        /// </summary>
        extern bool IAcadDwfUnderlay.Visible
        {
            [TypeLibFunc(TypeLibFuncFlags.FNonBrowsable), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)]
            [param: In]
            set;
        }
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern object IAcadDwfUnderlay.ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IAcadDwfUnderlay.ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAcadDwfUnderlay.Highlight([In] bool HighlightFlag);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        extern object IAcadDwfUnderlay.Copy();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAcadDwfUnderlay.Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAcadDwfUnderlay.Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAcadDwfUnderlay.Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        extern object IAcadDwfUnderlay.Mirror([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        extern object IAcadDwfUnderlay.Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAcadDwfUnderlay.ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAcadDwfUnderlay.TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAcadDwfUnderlay.Update();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAcadDwfUnderlay.GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern object IAcadDwfUnderlay.IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In] AcExtendOption option);
        extern string IAcadDwfUnderlay.PlotStyleName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// The value is marshalled as the ACAD_LWEIGHT enum's underlying integer. The COM side
        /// decides which values it accepts.
        /// </summary>
        [ComAliasName("ACADPrev.ACAD_LWEIGHT")]
        extern ACAD_LWEIGHT IAcadDwfUnderlay.Lineweight
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("ACADPrev.ACAD_LWEIGHT")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, ComAliasName("ACADPrev.ACAD_LWEIGHT")]
            set;
        }
        extern string IAcadDwfUnderlay.EntityTransparency
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        extern AcadHyperlinks IAcadDwfUnderlay.Hyperlinks
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        extern string IAcadDwfUnderlay.Material
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        extern string IAcadDwfUnderlay.EntityName
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FNonBrowsable | TypeLibFuncFlags.FHidden)]
            get;
        }
        extern int IAcadDwfUnderlay.EntityType
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FNonBrowsable | TypeLibFuncFlags.FHidden)]
            get;
        }
        /// <summary>
        /// Both accessors carry FHidden. TrueColor at 117 is the other color member on this
        /// interface.
        /// </summary>
        [ComAliasName("ACADPrev.ACAD_COLOR")]
        extern ACAD_COLOR IAcadDwfUnderlay.color
        {
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: ComAliasName("ACADPrev.ACAD_COLOR")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In, ComAliasName("ACADPrev.ACAD_COLOR")]
            set;
        }
        /// <summary>
        /// Contrast and Fade (268) are plain ints with no managed-side range check. Out-of-range
        /// values are handled or rejected by the COM object.
        /// </summary>
        extern int IAcadDwfUnderlay.Contrast
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        extern int IAcadDwfUnderlay.Fade
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        /// <summary>
        /// The position is read and written as a VARIANT. To change it, a caller assigns a new
        /// value rather than editing the returned object in place.
        /// </summary>
        extern object IAcadDwfUnderlay.Position
        {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        /// <summary>
        /// The ACAD_ANGLE alias labels this double in the type library. No unit conversion happens
        /// on the managed side.
        /// </summary>
        [ComAliasName("ACADPrev.ACAD_ANGLE")]
        extern double IAcadDwfUnderlay.Rotation
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("ACADPrev.ACAD_ANGLE")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, ComAliasName("ACADPrev.ACAD_ANGLE")]
            set;
        }
        extern double IAcadDwfUnderlay.Width
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        extern double IAcadDwfUnderlay.Height
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        extern string IAcadDwfUnderlay.UnderlayName
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        extern string IAcadDwfUnderlay.ItemName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        extern bool IAcadDwfUnderlay.Monochrome
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        extern bool IAcadDwfUnderlay.AdjustForBackground
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IAcadDwfUnderlay.ClipBoundary([In, MarshalAs(UnmanagedType.Struct)] object boundry);
        [ComAliasName("ACADPrev.ACAD_NOUNITS")]
        extern double IAcadDwfUnderlay.ScaleFactor
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("ACADPrev.ACAD_NOUNITS")]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, ComAliasName("ACADPrev.ACAD_NOUNITS")]
            set;
        }
        /// <summary>
        /// File and ItemName (320) are sent as BSTRs. The COM side resolves whatever they refer to.
        /// </summary>
        extern string IAcadDwfUnderlay.File
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        extern bool IAcadDwfUnderlay.UnderlayVisibility
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        extern bool IAcadDwfUnderlay.ClippingEnabled
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        /// <summary>
        /// AcUnderlayLayerOverrideType is passed by its underlying integer value in both
        /// directions.
        /// </summary>
        extern AcUnderlayLayerOverrideType IAcadDwfUnderlay.UnderlayLayerOverrideApplied
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
    }
}
