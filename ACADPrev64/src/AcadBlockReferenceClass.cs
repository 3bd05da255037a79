/*
 * Exposes one COM coclass to managed code as a .NET class whose members run no managed code at
 * all. Each member is an extern method marked InternalCall, so the runtime forwards the call to
 * the COM object behind the wrapper and marshals arguments and results across the boundary.
 * Points, matrices and other composite values cross as VARIANTs typed as object, strings as BSTRs,
 * and object results as interface or IDispatch pointers that the caller must cast. Implementing
 * the event interface lets managed handlers subscribe to notifications the COM object raises.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ACADPrev64
{

  /// <summary>
  /// ComImport with this Guid ties the class to the COM class of that CLSID.
  /// ClassInterfaceType.None means no class interface is generated, so the members are reached
  /// through the listed interfaces. ComSourceInterfaces takes a list of source interface names,
  /// each ended by a null character and the whole list by a second one, which is why the string
  /// ends in two.
  /// </summary>
  [ComImport]
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("D16D583D-89D1-4CAB-843D-404A1433E743")]
  [ComSourceInterfaces("ACADPrev64.IAcadObjectEvents\0\0")]
  public class AcadBlockReferenceClass : IAcadBlockReference, AcadBlockReference, IAcadObjectEvents_Event
  {
    /// <summary>
    /// Both results arrive through out VARIANTs filled by the COM side, so callers get them as
    /// object and must inspect their actual types before use.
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

    [DispId(1033)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern AcadDictionary GetExtensionDictionary();

    /// <summary>
    /// FHidden only hides the member from type-library browsers; it stays callable through this
    /// class.
    /// </summary>
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [DispId(1141)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Erase();

    /// <summary>
    /// The result is a VARIANT unwrapped to object, so its shape is whatever the COM side builds
    /// and callers must cast it.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1285)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In][MarshalAs(UnmanagedType.Struct)] object CenterPoint);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1286)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1287)]
    public virtual extern void Highlight([In] bool HighlightFlag);

    /// <summary>
    /// Marshaled as IDispatch, the returned COM object comes back as a late-bound object that must
    /// be cast to an interface before typed use.
    /// </summary>
    [DispId(1288)]
    [MethodImpl(MethodImplOptions.InternalCall)]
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
    /// Both corners come back through out VARIANTs rather than as a return value.
    /// </summary>
    [DispId(1297)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);

    [DispId(1298)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object IntersectWith([In][MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In] AcExtendOption option);

    /// <summary>
    /// From here on the DispIds drop to low values (8 to 10, then 514 to 517), unlike the
    /// 1026-and-up numbers the members above carry.
    /// </summary>
    [DispId(8)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object Explode();

    [DispId(9)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object GetAttributes();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(10)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object GetConstantAttributes();

    [DispId(514)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object GetDynamicBlockProperties();

    [DispId(515)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void ResetBlock();

    [DispId(516)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void ConvertToAnonymousBlock();

    /// <summary>
    /// The new name crosses as a BSTR that the marshaler allocates for the duration of the call.
    /// </summary>
    [DispId(517)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void ConvertToStaticBlock([In][MarshalAs(UnmanagedType.BStr)] string newBlockName);
  }
}
