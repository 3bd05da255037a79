/*
 * Exposes a DWF underlay entity held by a COM server as a managed class, so callers can read and
 * change it with ordinary C# calls. No member has a managed body. Each one is an extern marked
 * InternalCall with a runtime code type, so the CLR forwards the call to the underlying COM
 * object. It marshals arguments and results as the MarshalAs attributes describe, and a failing
 * HRESULT comes back as an exception. The public virtual methods form the class-level surface,
 * tagged with dispatch IDs. The explicit IAcadDwfUnderlay members carry the full property and
 * method set for callers holding that interface. The class declares no fields, so every read and
 * write goes straight to the COM object.
 */
namespace ACADDBPrev
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport together with the Guid makes this a COM coclass: constructing it with new asks COM
    /// for an instance registered under that class ID. ClassInterfaceType.None means no extra class
    /// interface is generated, so only the listed interfaces are exposed. ComSourceInterfaces takes
    /// a null-separated list of event source interface names, and here it names one,
    /// IAcadObjectEvents.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("ACADDBPrev.IAcadObjectEvents\0\0"), Guid("345C9439-5A05-4B6D-B7B8-83FFD1EB6280")]
    public class AcadDwfUnderlayClass : IAcadUnderlay, AcadDwfUnderlay, IAcadObjectEvents_Event, IAcadDwfUnderlay
    {
        /// <summary>
        /// Both outputs come back as VARIANTs through out parameters, so the caller receives new
        /// objects rather than filling ones it already holds; AppName crosses as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1026)]
        public virtual extern void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        /// <summary>
        /// Both arguments go in as VARIANTs, so each managed object passed must be convertible to a
        /// VARIANT or the marshaler rejects it before the COM call is made.
        /// </summary>
        [DispId(1027), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetXData([MarshalAs(UnmanagedType.Struct), In] object XDataType, [MarshalAs(UnmanagedType.Struct), In] object XDataValue);
        /// <summary>
        /// Dispatch ID 1028 follows 1026 and 1027 above, continuing the same small run of IDs.
        /// </summary>
        [DispId(1028), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Delete();
        /// <summary>
        /// The ID jumps from 1028 to 1033 here, so dispatch IDs in this class are not contiguous
        /// and cannot be inferred from declaration order.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1033)]
        public virtual extern AcadDictionary GetExtensionDictionary();
        /// <summary>
        /// FHidden only hides Erase from type-library browsers; it stays callable, and its ID 1141
        /// lies outside the run that starts on the next method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(1141)]
        public virtual extern void Erase();
        /// <summary>
        /// ArrayPolar through IntersectWith use IDs 0x505 to 0x512, which is 1285 to 1298 in
        /// decimal: fourteen IDs for fourteen methods, with no gap. CenterPoint goes in as a
        /// VARIANT and the result comes back as one.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x505)]
        public virtual extern object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        /// <summary>
        /// The three counts and three distances pass by value; nothing in this managed declaration
        /// checks them, so zero or negative values reach the COM object unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x506)]
        public virtual extern object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
        /// <summary>
        /// With no MarshalAs, a bool on a COM call crosses as a VARIANT_BOOL under the default
        /// interop rule.
        /// </summary>
        [DispId(0x507), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Highlight([In] bool HighlightFlag);
        /// <summary>
        /// The result is an IDispatch pointer typed as object; casting it to a specific interface
        /// works only if the returned COM object answers QueryInterface for that interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x508)]
        public virtual extern object Copy();
        /// <summary>
        /// Both points go in as VARIANTs; the In flag means any change made to them on the COM side
        /// is not copied back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x509)]
        public virtual extern void Move([MarshalAs(UnmanagedType.Struct), In] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);
        /// <summary>
        /// The angle is a plain double passed by value; only the base point needs VARIANT
        /// marshaling.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x50a)]
        public virtual extern void Rotate([MarshalAs(UnmanagedType.Struct), In] object BasePoint, [In] double RotationAngle);
        /// <summary>
        /// Takes two VARIANT points plus a double, the same pattern Rotate uses with one extra
        /// point.
        /// </summary>
        [DispId(0x50b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);
        /// <summary>
        /// Like Copy, the result is returned as an IDispatch pointer typed as object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x50c)]
        public virtual extern object Mirror([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);
        /// <summary>
        /// Takes three VARIANT points, the last named point3 in lower case, and returns an
        /// IDispatch pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x50d)]
        public virtual extern object Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [MarshalAs(UnmanagedType.Struct), In] object point3);
        /// <summary>
        /// The base point goes in as a VARIANT and the factor as a double; no range check happens
        /// on the managed side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x50e)]
        public virtual extern void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
        /// <summary>
        /// The whole transformation matrix crosses as a single VARIANT argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x50f)]
        public virtual extern void TransformBy([MarshalAs(UnmanagedType.Struct), In] object TransformationMatrix);
        /// <summary>
        /// Update takes no arguments and returns nothing, so a failure shows only as an exception
        /// from a failing HRESULT.
        /// </summary>
        [DispId(0x510), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Update();
        /// <summary>
        /// Both corners come back as out VARIANTs, so a single call yields the minimum and the
        /// maximum together.
        /// </summary>
        [DispId(0x511), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        /// <summary>
        /// IntersectObject is marshaled as IDispatch, so the argument must be something the
        /// marshaler can expose as IDispatch, typically another COM entity; the points come back in
        /// one VARIANT.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x512), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object IntersectWith([MarshalAs(UnmanagedType.IDispatch), In] object IntersectObject, [In] AcExtendOption option);
        /// <summary>
        /// Dispatch ID 11 falls outside both runs above; the parameter name boundry is used as it
        /// stands.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)]
        public virtual extern void ClipBoundary([MarshalAs(UnmanagedType.Struct), In] object boundry);

        /// <summary>
        /// The members from here on are explicit IAcadDwfUnderlay implementations. They are
        /// reachable only through an IAcadDwfUnderlay reference, and for that interface they take
        /// precedence over any public member above with the same signature. They carry no DispId
        /// attribute in this class.
        /// </summary>
        extern string IAcadDwfUnderlay.Handle { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Read-only BSTR; FNonBrowsable affects only type-library browsing, not whether the getter
        /// can be called.
        /// </summary>
        extern string IAcadDwfUnderlay.ObjectName { [TypeLibFunc(TypeLibFuncFlags.FNonBrowsable), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Same signature as the public GetXData. A call through IAcadDwfUnderlay lands here, and a
        /// call on a class reference lands on the public method, but both forward to the COM
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAcadDwfUnderlay.GetXData([MarshalAs(UnmanagedType.BStr), In] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        /// <summary>
        /// Explicit counterpart of the public SetXData, with the same VARIANT marshaling for both
        /// inputs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAcadDwfUnderlay.SetXData([MarshalAs(UnmanagedType.Struct), In] object XDataType, [MarshalAs(UnmanagedType.Struct), In] object XDataValue);
        /// <summary>
        /// Explicit counterpart of the public Delete, used when the caller holds an
        /// IAcadDwfUnderlay reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAcadDwfUnderlay.Delete();

        /// <summary>
        /// ComAliasName records the type-library alias LONG_PTR, while the managed type is a 64-bit
        /// long, so the value fits whatever the process width.
        /// </summary>
        [ComAliasName("ACADDBPrev.LONG_PTR")]
        extern long IAcadDwfUnderlay.ObjectID { [TypeLibFunc(TypeLibFuncFlags.FNonBrowsable), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: ComAliasName("ACADDBPrev.LONG_PTR")] get; }

        /// <summary>
        /// Returned as an IDispatch pointer typed as object, so callers cast it to the interface
        /// they need.
        /// </summary>
        extern object IAcadDwfUnderlay.Application { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>
        /// Marked both hidden and non-browsable, yet the getter is still callable and returns an
        /// AcadDatabase interface pointer.
        /// </summary>
        extern AcadDatabase IAcadDwfUnderlay.Database { [TypeLibFunc(TypeLibFuncFlags.FNonBrowsable | TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Read-only bool, marshaled under the default VARIANT_BOOL rule like the other bool
        /// members.
        /// </summary>
        extern bool IAcadDwfUnderlay.HasExtensionDictionary { [TypeLibFunc(TypeLibFuncFlags.FNonBrowsable), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }

        /// <summary>
        /// Explicit counterpart of the public GetExtensionDictionary, returning the same
        /// AcadDictionary interface type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern AcadDictionary IAcadDwfUnderlay.GetExtensionDictionary();

        /// <summary>
        /// Uses the same LONG_PTR alias and 64-bit managed type as ObjectID.
        /// </summary>
        [ComAliasName("ACADDBPrev.LONG_PTR")]
        extern long IAcadDwfUnderlay.OwnerID { [TypeLibFunc(TypeLibFuncFlags.FNonBrowsable), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: ComAliasName("ACADDBPrev.LONG_PTR")] get; }

        /// <summary>
        /// Returned as an IDispatch pointer typed as object, like Application.
        /// </summary>
        extern object IAcadDwfUnderlay.Document { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>
        /// The explicit Erase keeps the FHidden flag of the public one, and like it remains
        /// callable.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAcadDwfUnderlay.Erase();

        /// <summary>
        /// Both accessors pass an interface pointer, so the setter hands the COM object a reference
        /// to the caller's color object rather than marshaled field values.
        /// </summary>
        extern AcadAcCmColor IAcadDwfUnderlay.TrueColor { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

        /// <summary>
        /// Layer is a BSTR in both directions.
        /// </summary>
        extern string IAcadDwfUnderlay.Layer { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Linetype uses the same BSTR marshaling as Layer, with the same In flag on the setter.
        /// </summary>
        extern string IAcadDwfUnderlay.Linetype { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: MarshalAs(UnmanagedType.BStr), In] set; }

        /// <summary>
        /// The ACAD_NOUNITS alias labels the double in the type library; the managed side sees a
        /// plain double.
        /// </summary>
        [ComAliasName("ACADDBPrev.ACAD_NOUNITS")]
        extern double IAcadDwfUnderlay.LinetypeScale { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: ComAliasName("ACADDBPrev.ACAD_NOUNITS")] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, ComAliasName("ACADDBPrev.ACAD_NOUNITS")] set; }

        /// <summary>
        /// Both accessors are FNonBrowsable, which hides them from browsers but leaves them
        /// callable.
        /// </summary>
        extern bool IAcadDwfUnderlay.Visible { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)] [param: In] set; }

        /// <summary>
        /// The explicit edit methods that follow mirror the public ones above with the same
        /// marshaling, so either path reaches the same COM call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern object IAcadDwfUnderlay.ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        /// <summary>
        /// Same six by-value arguments as the public ArrayRectangular; the result is a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IAcadDwfUnderlay.ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAcadDwfUnderlay.Highlight([In] bool HighlightFlag);
        /// <summary>
        /// Returns the copy as an IDispatch pointer typed as object, as the public Copy does.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        extern object IAcadDwfUnderlay.Copy();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAcadDwfUnderlay.Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAcadDwfUnderlay.Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAcadDwfUnderlay.Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2, [In] double RotationAngle);
        /// <summary>
        /// Returns an IDispatch pointer, matching the public Mirror.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        extern object IAcadDwfUnderlay.Mirror([MarshalAs(UnmanagedType.Struct), In] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2);
        /// <summary>
        /// Three VARIANT points in, IDispatch out, matching the public Mirror3D.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        extern object IAcadDwfUnderlay.Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAcadDwfUnderlay.ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
        /// <summary>
        /// The matrix crosses as one VARIANT, as in the public TransformBy.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAcadDwfUnderlay.TransformBy([MarshalAs(UnmanagedType.Struct), In] object TransformationMatrix);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAcadDwfUnderlay.Update();
        /// <summary>
        /// Both corners come back as out VARIANTs, as in the public GetBoundingBox.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAcadDwfUnderlay.GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        /// <summary>
        /// The other entity is marshaled as IDispatch, and the result comes back as a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IAcadDwfUnderlay.IntersectWith([MarshalAs(UnmanagedType.IDispatch), In] object IntersectObject, [In] AcExtendOption option);

        /// <summary>
        /// BSTR in both directions.
        /// </summary>
        extern string IAcadDwfUnderlay.PlotStyleName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: MarshalAs(UnmanagedType.BStr), In] set; }

        /// <summary>
        /// An ACAD_LWEIGHT enum value passes as is; a value outside the named members is not
        /// stopped on the managed side.
        /// </summary>
        [ComAliasName("ACADDBPrev.ACAD_LWEIGHT")]
        extern ACAD_LWEIGHT IAcadDwfUnderlay.Lineweight { [return: ComAliasName("ACADDBPrev.ACAD_LWEIGHT")]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, ComAliasName("ACADDBPrev.ACAD_LWEIGHT")]
        set; }

        /// <summary>
        /// Transparency crosses as a BSTR, not as a number, so callers read and write it as text.
        /// </summary>
        extern string IAcadDwfUnderlay.EntityTransparency { [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: MarshalAs(UnmanagedType.BStr), In]
        set; }

        /// <summary>
        /// Read-only; returns an AcadHyperlinks interface pointer rather than a copied list.
        /// </summary>
        extern AcadHyperlinks IAcadDwfUnderlay.Hyperlinks { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)]
        get; }

        /// <summary>
        /// BSTR in both directions, like the other name-valued properties.
        /// </summary>
        extern string IAcadDwfUnderlay.Material { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)]
        get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: MarshalAs(UnmanagedType.BStr), In]
        set; }

        /// <summary>
        /// Hidden and non-browsable, read-only BSTR.
        /// </summary>
        extern string IAcadDwfUnderlay.EntityName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FNonBrowsable | TypeLibFuncFlags.FHidden)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Hidden and non-browsable, read-only int.
        /// </summary>
        extern int IAcadDwfUnderlay.EntityType { [TypeLibFunc(TypeLibFuncFlags.FNonBrowsable | TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }

        /// <summary>
        /// The lower-case color property carries an ACAD_COLOR enum and is separate from TrueColor,
        /// which carries an AcadAcCmColor interface.
        /// </summary>
        [ComAliasName("ACADDBPrev.ACAD_COLOR")]
        extern ACAD_COLOR IAcadDwfUnderlay.color
        {
            // The getter is hidden but still callable.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [return: ComAliasName("ACADDBPrev.ACAD_COLOR")]
            get;
            // The setter is also hidden; the value goes in under the ACAD_COLOR alias.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden)]
            [param: In, ComAliasName("ACADDBPrev.ACAD_COLOR")]
            set;
        }

        /// <summary>
        /// An int by value in both directions; no range is enforced in this declaration.
        /// </summary>
        extern int IAcadDwfUnderlay.Contrast { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In]
        set; }

        /// <summary>
        /// An int by value, like Contrast, with no managed-side range check.
        /// </summary>
        extern int IAcadDwfUnderlay.Fade { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In]
        set; }

        /// <summary>
        /// The position crosses as a VARIANT both ways, like the point arguments of the edit
        /// methods.
        /// </summary>
        extern object IAcadDwfUnderlay.Position { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)]
        get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.Struct)]
        set; }

        /// <summary>
        /// The ACAD_ANGLE alias labels the double in the type library; the managed value is a plain
        /// double.
        /// </summary>
        [ComAliasName("ACADDBPrev.ACAD_ANGLE")]
        extern double IAcadDwfUnderlay.Rotation { [return: ComAliasName("ACADDBPrev.ACAD_ANGLE")]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, ComAliasName("ACADDBPrev.ACAD_ANGLE")]
        set; }

        /// <summary>
        /// A plain double in both directions.
        /// </summary>
        extern double IAcadDwfUnderlay.Width { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In]
        set; }

        /// <summary>
        /// A plain double, matching Width.
        /// </summary>
        extern double IAcadDwfUnderlay.Height { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In]
        set; }

        /// <summary>
        /// BSTR in both directions.
        /// </summary>
        extern string IAcadDwfUnderlay.UnderlayName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)]
        get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, MarshalAs(UnmanagedType.BStr)]
        set; }

        /// <summary>
        /// BSTR in both directions.
        /// </summary>
        extern string IAcadDwfUnderlay.ItemName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)]
        get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: MarshalAs(UnmanagedType.BStr), In]
        set; }

        /// <summary>
        /// A bool marshaled under the default VARIANT_BOOL rule.
        /// </summary>
        extern bool IAcadDwfUnderlay.Monochrome { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In]
        set; }

        /// <summary>
        /// The setter is written before the getter; accessor order inside a property does not
        /// change which interface member each accessor implements.
        /// </summary>
        extern bool IAcadDwfUnderlay.AdjustForBackground { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In]
        set; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        get; }

        /// <summary>
        /// Explicit counterpart of the public ClipBoundary, taking the same single VARIANT
        /// argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAcadDwfUnderlay.ClipBoundary([In, MarshalAs(UnmanagedType.Struct)] object boundry);

        /// <summary>
        /// The ACAD_NOUNITS alias on a double, as with LinetypeScale.
        /// </summary>
        [ComAliasName("ACADDBPrev.ACAD_NOUNITS")]
        extern double IAcadDwfUnderlay.ScaleFactor { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: ComAliasName("ACADDBPrev.ACAD_NOUNITS")]
        get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In, ComAliasName("ACADDBPrev.ACAD_NOUNITS")]
        set; }

        /// <summary>
        /// BSTR in both directions.
        /// </summary>
        extern string IAcadDwfUnderlay.File { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)]
        get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: MarshalAs(UnmanagedType.BStr), In]
        set; }

        /// <summary>
        /// A separate bool from Visible, with its own accessors; writing one does not pass through
        /// the other here.
        /// </summary>
        extern bool IAcadDwfUnderlay.UnderlayVisibility { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In]
        set; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        get; }

        /// <summary>
        /// A bool whose setter is declared first, as with AdjustForBackground.
        /// </summary>
        extern bool IAcadDwfUnderlay.ClippingEnabled { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In]
        set; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        get; }

        /// <summary>
        /// An AcUnderlayLayerOverrideType enum value, read and written by value.
        /// </summary>
        extern AcUnderlayLayerOverrideType IAcadDwfUnderlay.UnderlayLayerOverrideApplied { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [param: In]
        set; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        get; }
    }
}
