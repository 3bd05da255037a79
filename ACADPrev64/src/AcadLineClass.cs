/*
 * Exposes a COM line entity to managed code through a ComImport wrapper whose extern methods have
 * no bodies. The runtime routes each call to the COM object by the method's dispatch ID and
 * converts arguments as MarshalAs directs. Dispatch IDs 1026 through 1298 match the leader
 * wrapper's, with the same signatures, so code that relies only on those members behaves alike on
 * both. Offset is the member this wrapper adds.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ACADPrev64
{
  /// <summary>
  /// ComImport ties this type to the COM class with the given Guid. ClassInterfaceType.None means
  /// callers reach members only through the listed interfaces.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [ComSourceInterfaces("ACADPrev64.IAcadObjectEvents\0\0")]
  [Guid("23BD224B-6952-4C1F-A114-6510734D6A90")]
  [ComImport]
  public class AcadLineClass : AcadLine, IAcadLine, IAcadObjectEvents_Event
  {
    /// <summary>
    /// AppName is sent as a BSTR. XDataType and XDataValue return as VARIANT out parameters and
    /// hold usable values only after the call succeeds.
    /// </summary>
    [DispId(1026)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataType, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataValue);

    [DispId(1027)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1028)]
    public virtual extern void Delete();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1033)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern AcadDictionary GetExtensionDictionary();

    [DispId(1141)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    public virtual extern void Erase();

    [DispId(1285)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);

    /// <summary>
    /// The counts and spacings cross as plain ints and doubles with no checks here. The result is
    /// one VARIANT, boxed as object, which the caller must cast.
    /// </summary>
    [DispId(1286)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);

    [DispId(1287)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Highlight([In] bool HighlightFlag);

    [DispId(1288)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    public virtual extern object Copy();

    /// <summary>
    /// Both points are VARIANTs, so the COM object checks their layout, not this wrapper. A
    /// rejected value surfaces as a COMException.
    /// </summary>
    [DispId(1289)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);

    /// <summary>
    /// RotationAngle is a plain double passed by value, and the COM object alone interprets it.
    /// </summary>
    [DispId(1290)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);

    [DispId(1291)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);

    /// <summary>
    /// The result is marshaled as IDispatch and typed as object, so it must be cast before
    /// interface calls.
    /// </summary>
    [DispId(1292)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    public virtual extern object Mirror([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1293)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    public virtual extern object Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3);

    [DispId(1294)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);

    /// <summary>
    /// TransformationMatrix travels as a single VARIANT, and this wrapper does not check its shape
    /// or size.
    /// </summary>
    [DispId(1295)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1296)]
    public virtual extern void Update();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1297)]
    public virtual extern void GetBoundingBox([Out, MarshalAs(UnmanagedType.Struct)] out object MinPoint, [Out, MarshalAs(UnmanagedType.Struct)] out object MaxPoint);

    /// <summary>
    /// option is marshaled as the enum's integer value. The result arrives boxed in object, and the
    /// caller must cast it after the call.
    /// </summary>
    [DispId(1298)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In] AcExtendOption option);

    /// <summary>
    /// Distance is passed as a double. The caller receives whatever the COM object places in the
    /// returned VARIANT, boxed as object.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(5)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object Offset([In] double Distance);
  }
}
