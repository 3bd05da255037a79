/*
 * Declares six COM-imported wrapper classes whose extern members hold no managed code: the runtime
 * creates each COM object from the class's Guid and forwards every call to it by the DispId on the
 * member. All six share the same GetXData, SetXData, Delete, GetExtensionDictionary and Erase
 * members with identical DispIds, so they can be handled alike through those calls. The two
 * collection classes add Item, Add and an enumerator. No state is held in managed code; every
 * value lives in the COM object and is passed as VARIANT, BSTR, interface or plain double and int.
 */
namespace ACADDBPrev
{

using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System;


/// <summary>
/// Guid is the class identifier used to create the COM object; ClassInterfaceType.None means
/// callers reach it only through the interfaces it lists. ComSourceInterfaces names the outgoing
/// event interface in a null-separated, double-null-terminated list, which lets handlers be
/// attached through IAcadObjectEvents_Event.
/// </summary>
[Guid("0B986F63-9DDA-41DC-AB65-1770AD991B66")]
[ComSourceInterfaces("ACADDBPrev.IAcadObjectEvents\0\0")]
[ClassInterface(ClassInterfaceType.None)]
[ComImport()]
public class AcadTraceClass : IAcadTrace, AcadTrace, IAcadObjectEvents_Event
{

/// <summary>
/// Both out parameters arrive as VARIANTs converted to boxed objects, so callers must check their
/// runtime types before casting. A failing HRESULT from the COM side surfaces as a COMException
/// rather than a return code.
/// </summary>
[DispId(1026)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataType, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataValue);

/// <summary>
/// The two arguments are each marshaled as a VARIANT, so their managed types must be ones the
/// marshaler can convert. For example, a short[] becomes a SAFEARRAY of 16-bit integers.
/// </summary>
[DispId(1027)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);

[DispId(1028)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void Delete();

[DispId(1033)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.Interface)]
public virtual extern AcadDictionary GetExtensionDictionary();

/// <summary>
/// FHidden only hides Erase from type browsers; it stays callable. What it does, compared with
/// Delete, is decided by the COM object.
/// </summary>
[TypeLibFunc(TypeLibFuncFlags.FHidden)]
[DispId(1141)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void Erase();

/// <summary>
/// CenterPoint goes out as a VARIANT, so a point is normally passed as a double[], which becomes a
/// SAFEARRAY of doubles, for example new double[] { 0, 0, 0 }. The result is a boxed VARIANT whose
/// contents are defined by the COM side.
/// </summary>
[DispId(1285)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.Struct)]
public virtual extern object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);

/// <summary>
/// The three counts and three distances pass by value as int and double with no conversion. Only
/// the VARIANT result needs a type check by the caller.
/// </summary>
[DispId(1286)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.Struct)]
public virtual extern object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);

[DispId(1287)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void Highlight([In] bool HighlightFlag);

/// <summary>
/// The IDispatch result comes back as a plain object, so callers cast it to the interface they
/// expect. Mirror and Mirror3D below return their results the same way.
/// </summary>
[DispId(1288)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.IDispatch)]
public virtual extern object Copy();

[DispId(1289)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);

[DispId(1290)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);

[DispId(1291)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);

[DispId(1292)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.IDispatch)]
public virtual extern object Mirror([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);

[DispId(1293)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.IDispatch)]
public virtual extern object Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3);

[DispId(1294)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);

[DispId(1295)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);

[DispId(1296)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void Update();

/// <summary>
/// Both corners are returned through VARIANT out parameters. Neither is usable until the call
/// returns without throwing.
/// </summary>
[DispId(1297)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void GetBoundingBox([Out, MarshalAs(UnmanagedType.Struct)] out object MinPoint, [Out, MarshalAs(UnmanagedType.Struct)] out object MaxPoint);

/// <summary>
/// IntersectObject is sent as IDispatch, so it must be a COM object or a type visible to COM. The
/// enum option is marshaled as its underlying integer.
/// </summary>
[DispId(1298)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.Struct)]
public virtual extern object IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In] AcExtendOption option);
}

/// <summary>
/// Shares the five common members and DispIds with the class above, but adds only the matrix query
/// and none of the transform calls.
/// </summary>
[Guid("A49DCF2A-E89D-4E57-8424-E3A8ECDD9333")]
[ComSourceInterfaces("ACADDBPrev.IAcadObjectEvents\0\0")]
[ClassInterface(ClassInterfaceType.None)]
[ComImport()]
public class AcadUCSClass : IAcadUCS, AcadUCS, IAcadObjectEvents_Event
{

[DispId(1026)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataType, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataValue);

[DispId(1027)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);

[DispId(1028)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void Delete();

[DispId(1033)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.Interface)]
public virtual extern AcadDictionary GetExtensionDictionary();

[TypeLibFunc(TypeLibFuncFlags.FHidden)]
[DispId(1141)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void Erase();

/// <summary>
/// The matrix comes back as a boxed VARIANT; its element layout is decided by the COM object and
/// must be checked before use.
/// </summary>
[DispId(5)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.Struct)]
public virtual extern object GetUCSMatrix();
}

/// <summary>
/// DefaultMember("Item") makes Item the default member for late-bound callers. Implementing
/// IEnumerable lets foreach walk the collection through GetEnumerator.
/// </summary>
[Guid("4F7A6E2D-F382-42A4-8AF7-E9C3C834102D")]
[ComSourceInterfaces("ACADDBPrev.IAcadObjectEvents\0\0")]
[ClassInterface(ClassInterfaceType.None)]
[DefaultMember("Item")]
[ComImport()]
public class AcadUCSsClass : IAcadUCSs, AcadUCSs, IAcadObjectEvents_Event, System.Collections.IEnumerable
{

[DispId(1026)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataType, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataValue);

[DispId(1027)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);

[DispId(1028)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void Delete();

[DispId(1033)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.Interface)]
public virtual extern AcadDictionary GetExtensionDictionary();

[TypeLibFunc(TypeLibFuncFlags.FHidden)]
[DispId(1141)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void Erase();

/// <summary>
/// DispId 0 is the standard value-member id that the default member maps to. Index is a VARIANT, so
/// any type that marshals to a VARIANT can be passed; which types the COM object accepts is decided
/// there.
/// </summary>
[DispId(0)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.Interface)]
public virtual extern AcadUCS Item([In, MarshalAs(UnmanagedType.Struct)] object Index);

/// <summary>
/// DispId -4 is the standard new-enumerator id. The custom marshaler wraps the COM IEnumVARIANT
/// that comes back as a managed IEnumerator, so each item arrives as a boxed object that the caller
/// must cast.
/// </summary>
[DispId(-4)]
[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
public virtual extern System.Collections.IEnumerator GetEnumerator();

/// <summary>
/// The three points each go out as a VARIANT, typically as double arrays, and Name as a BSTR. The
/// new entry returns as the interface type rather than as the class.
/// </summary>
[DispId(2)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.Interface)]
public virtual extern AcadUCS Add([In, MarshalAs(UnmanagedType.Struct)] object Origin, [In, MarshalAs(UnmanagedType.Struct)] object XAxisPoint, [In, MarshalAs(UnmanagedType.Struct)] object YAxisPoint, [In, MarshalAs(UnmanagedType.BStr)] string Name);
}

/// <summary>
/// Exposes only the five members shared by all six classes; any other view data is reached through
/// the interfaces it implements.
/// </summary>
[Guid("4A02F1AB-E854-44B5-B6BD-305DCB89298C")]
[ComSourceInterfaces("ACADDBPrev.IAcadObjectEvents\0\0")]
[ClassInterface(ClassInterfaceType.None)]
[ComImport()]
public class AcadViewClass : IAcadView, AcadView, IAcadObjectEvents_Event
{

[DispId(1026)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataType, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataValue);

[DispId(1027)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);

[DispId(1028)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void Delete();

[DispId(1033)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.Interface)]
public virtual extern AcadDictionary GetExtensionDictionary();

[TypeLibFunc(TypeLibFuncFlags.FHidden)]
[DispId(1141)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void Erase();
}

/// <summary>
/// Adds split, spacing and view calls on top of the five shared members.
/// </summary>
[Guid("B9509029-77C1-4B48-B5D2-81712F6B4554")]
[ComSourceInterfaces("ACADDBPrev.IAcadObjectEvents\0\0")]
[ClassInterface(ClassInterfaceType.None)]
[ComImport()]
public class AcadViewportClass : IAcadViewport, AcadViewport, IAcadObjectEvents_Event
{

[DispId(1026)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataType, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataValue);

[DispId(1027)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);

[DispId(1028)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void Delete();

[DispId(1033)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.Interface)]
public virtual extern AcadDictionary GetExtensionDictionary();

[TypeLibFunc(TypeLibFuncFlags.FHidden)]
[DispId(1141)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void Erase();

/// <summary>
/// The enum is marshaled as its underlying integer, so a value outside the defined members still
/// crosses into COM unchanged.
/// </summary>
[DispId(17)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void Split([In] AcViewportSplitType NumWins);

/// <summary>
/// The plain out doubles need no MarshalAs because double is blittable. The values are written by
/// the COM object and are valid only after the call returns.
/// </summary>
[DispId(18)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void GetGridSpacing(out double XSpacing, out double YSpacing);

[DispId(19)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void SetGridSpacing([In] double XSpacing, [In] double YSpacing);

[DispId(20)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void GetSnapSpacing(out double XSpacing, out double YSpacing);

[DispId(21)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void SetSnapSpacing([In] double XSpacing, [In] double YSpacing);

/// <summary>
/// View is passed as an interface pointer, so an AcadView obtained from this library can be handed
/// over directly.
/// </summary>
[DispId(22)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void SetView([In, MarshalAs(UnmanagedType.Interface)] AcadView View);
}

/// <summary>
/// Follows the same default-member and enumerator pattern as AcadUCSsClass, with AcadViewport
/// entries in place of AcadUCS.
/// </summary>
[Guid("0F11EBC7-5D82-4F89-9554-2875939D147A")]
[ComSourceInterfaces("ACADDBPrev.IAcadObjectEvents\0\0")]
[ClassInterface(ClassInterfaceType.None)]
[DefaultMember("Item")]
[ComImport()]
public class AcadViewportsClass : IAcadViewports, AcadViewports, IAcadObjectEvents_Event, System.Collections.IEnumerable
{

[DispId(1026)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataType, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataValue);

[DispId(1027)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);

[DispId(1028)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void Delete();

[DispId(1033)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.Interface)]
public virtual extern AcadDictionary GetExtensionDictionary();

[TypeLibFunc(TypeLibFuncFlags.FHidden)]
[DispId(1141)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void Erase();

/// <summary>
/// As with the other collection, DispId 0 marks this as the default member, and Index travels as a
/// VARIANT.
/// </summary>
[DispId(0)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.Interface)]
public virtual extern AcadViewport Item([In, MarshalAs(UnmanagedType.Struct)] object Index);

/// <summary>
/// The same enumerator marshaling as in AcadUCSsClass: items come back as boxed objects to be cast
/// to AcadViewport.
/// </summary>
[DispId(-4)]
[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
public virtual extern System.Collections.IEnumerator GetEnumerator();

/// <summary>
/// Only a name is sent, as a BSTR. The returned interface refers to the entry the COM object
/// created for that name.
/// </summary>
[DispId(2)]
[MethodImpl(MethodImplOptions.InternalCall)]
[return: MarshalAs(UnmanagedType.Interface)]
public virtual extern AcadViewport Add([In, MarshalAs(UnmanagedType.BStr)] string Name);

/// <summary>
/// Name is passed as a BSTR; how a name with no match is handled is decided by the COM object, and
/// any failure surfaces as a COMException.
/// </summary>
[DispId(3)]
[MethodImpl(MethodImplOptions.InternalCall)]
public virtual extern void DeleteConfiguration([In, MarshalAs(UnmanagedType.BStr)] string Name);
}
}
