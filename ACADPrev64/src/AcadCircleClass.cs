/*
 * Wraps a second COM coclass whose members repeat the entity operations of the block reference
 * wrapper and add one more, Offset. As there, every member is an InternalCall extern, so no
 * managed logic runs: the runtime forwards each call to the COM object and marshals the VARIANT,
 * BSTR, bool and double arguments. Results that are COM objects come back as object or as a typed
 * interface, and array results as VARIANTs that the caller must unpack.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ACADPrev64
{
  /// <summary>
  /// The Guid is the CLSID the wrapper binds to; the same event source declaration as on the block
  /// reference wrapper lets handlers attach through IAcadObjectEvents_Event.
  /// </summary>
  [ComSourceInterfaces("ACADPrev64.IAcadObjectEvents\0\0")]
  [Guid("0D5B7D85-38B7-449F-9CB6-48BC4E8520B0")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComImport]
  public class AcadCircleClass : IAcadCircle, AcadCircle, IAcadObjectEvents_Event
  {

    /// <summary>
    /// AppName crosses as a BSTR; the two out parameters return whatever VARIANTs the COM side
    /// fills.
    /// </summary>
    [DispId(1026)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void GetXData([In][MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

    [DispId(1027)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void SetXData([In][MarshalAs(UnmanagedType.Struct)] object XDataType, [In][MarshalAs(UnmanagedType.Struct)] object XDataValue);

    [DispId(1028)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Delete();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1033)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern AcadDictionary GetExtensionDictionary();

    /// <summary>
    /// FHidden hides this member from type-library browsers only; it remains callable.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1141)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    public virtual extern void Erase();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1285)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In][MarshalAs(UnmanagedType.Struct)] object CenterPoint);

    /// <summary>
    /// All six arguments pass by value as plain ints and doubles; the array result comes back as
    /// one VARIANT unwrapped to object.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1286)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1287)]
    public virtual extern void Highlight([In] bool HighlightFlag);

    /// <summary>
    /// Returns the COM object as IDispatch wrapped in object; cast it before typed use.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1288)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    public virtual extern object Copy();

    [DispId(1289)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Move([In][MarshalAs(UnmanagedType.Struct)] object FromPoint, [In][MarshalAs(UnmanagedType.Struct)] object ToPoint);

    [DispId(1290)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Rotate([In][MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);

    [DispId(1291)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Rotate3D([In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);

    [DispId(1292)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    public virtual extern object Mirror([In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2);

    [DispId(1293)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    public virtual extern object Mirror3D([In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2, [In][MarshalAs(UnmanagedType.Struct)] object point3);

    [DispId(1294)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void ScaleEntity([In][MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);

    [DispId(1295)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void TransformBy([In][MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);

    [DispId(1296)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Update();

    /// <summary>
    /// Both output points are written to out VARIANTs, not returned.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1297)]
    public virtual extern void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);

    /// <summary>
    /// IntersectObject is passed as an IDispatch pointer, so it must be a COM-visible object; the
    /// enum option crosses as its integer value, and the result is one VARIANT.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1298)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object IntersectWith([In][MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In] AcExtendOption option);

    /// <summary>
    /// The only member not shared with the block reference wrapper; Distance crosses as a double
    /// and the result as a VARIANT unwrapped to object.
    /// </summary>
    [DispId(8)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object Offset([In] double Distance);
  }
}
