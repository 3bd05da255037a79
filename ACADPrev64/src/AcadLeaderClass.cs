/*
 * Wraps a COM entity object for managed code. Each extern InternalCall method is routed by the
 * runtime to the COM object through its dispatch ID. Point and matrix arguments are sent as
 * VARIANTs, and results return as boxed objects or dispatch pointers. The class holds no state or
 * logic of its own, and events raised by the COM object reach managed handlers through
 * IAcadObjectEvents_Event.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ACADPrev64
{
  /// <summary>
  /// ComImport binds this type to the COM class with the given Guid. With ClassInterfaceType.None,
  /// its members are reached only through the implemented interfaces.
  /// </summary>
  [Guid("F6FA0699-1FA0-494B-9786-D09DE5A5161E")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComSourceInterfaces("ACADPrev64.IAcadObjectEvents\0\0")]
  [ComImport]
  public class AcadLeaderClass : AcadLeader, IAcadLeader, IAcadObjectEvents_Event
  {
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1026)]
    public virtual extern void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataType, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataValue);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1027)]
    public virtual extern void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);

    [DispId(1028)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Delete();

    [DispId(1033)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern AcadDictionary GetExtensionDictionary();

    /// <summary>
    /// FHidden only hides Erase from type-library browsers, and it stays callable through this
    /// wrapper like any other member.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1141)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    public virtual extern void Erase();

    /// <summary>
    /// NumberOfObjects and AngleToFill pass as plain int and double, while CenterPoint and the
    /// result are VARIANTs. The point must therefore be in a form the COM object accepts, and the
    /// caller must cast the returned object.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1285)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);

    /// <summary>
    /// All six counts and distances pass by value with no range checks here. The COM object rejects
    /// any value it cannot use, and because a failing HRESULT is turned into an exception, that
    /// rejection surfaces as a COMException.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1286)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1287)]
    public virtual extern void Highlight([In] bool HighlightFlag);

    /// <summary>
    /// The result is marshaled as IDispatch and typed as object, so callers cast it to the
    /// interface they need or use late binding.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1288)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    public virtual extern object Copy();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1289)]
    public virtual extern void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);

    [DispId(1290)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1291)]
    public virtual extern void Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1292)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    public virtual extern object Mirror([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1293)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    public virtual extern object Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3);

    [DispId(1294)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1295)]
    public virtual extern void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);

    [DispId(1296)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Update();

    /// <summary>
    /// Both corners are out VARIANTs that the COM call fills, and they hold no result until it
    /// returns successfully.
    /// </summary>
    [DispId(1297)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void GetBoundingBox([Out, MarshalAs(UnmanagedType.Struct)] out object MinPoint, [Out, MarshalAs(UnmanagedType.Struct)] out object MaxPoint);

    /// <summary>
    /// IntersectObject is passed as an IDispatch pointer, so any COM object that exposes IDispatch
    /// fits the signature. option is sent as the enum's integer value.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1298)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In] AcExtendOption option);

    /// <summary>
    /// Takes no arguments and returns nothing, so its effect can be seen only through the COM
    /// object's later state or its events.
    /// </summary>
    [DispId(66)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Evaluate();
  }
}
