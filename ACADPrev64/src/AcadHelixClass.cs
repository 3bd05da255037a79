/*
 * Wraps a COM class with its own Guid that offers the same shared members, with the same dispatch
 * IDs, as the hatch wrapper: extended data, deletion, geometric edits, bounding boxes and
 * intersections, without the loop or pattern members. Every method is an extern InternalCall stub,
 * so the runtime forwards each call by interface to the COM object. The DispId attributes give
 * late-bound callers matching dispatch numbers.
 */
namespace ACADPrev64
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  /// <summary>
  /// The event list in ComSourceInterfaces is ended by a double null and names only
  /// IAcadObjectEvents, whose handlers attach through IAcadObjectEvents_Event.
  /// </summary>
  [ComImport, Guid("E9A86537-DD8A-46A2-B65E-02E6F364EF59"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("ACADPrev64.IAcadObjectEvents\0\0")]
  public class AcadHelixClass : IAcadHelix, AcadHelix, IAcadObjectEvents_Event
  {
    // Methods
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x402)]
    public virtual extern void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
    /// <summary>
    /// The XData values cross as VARIANTs, so the compiler cannot check their contents, and a
    /// mismatch only shows up when the call runs.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x403)]
    public virtual extern void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x404)]
    public virtual extern void Delete();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x409)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern AcadDictionary GetExtensionDictionary();
    /// <summary>
    /// FHidden hides Erase from type-library browsers without making it uncallable.
    /// </summary>
    [DispId(0x475), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
    public virtual extern void Erase();
    /// <summary>
    /// NumberOfObjects and AngleToFill are plain int and double, while CenterPoint and the result
    /// travel as VARIANTs that callers must build and unpack themselves.
    /// </summary>
    [DispId(0x505), MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);
    [DispId(0x506), MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
    [DispId(0x507), MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Highlight([In] bool HighlightFlag);
    /// <summary>
    /// The copy arrives as an untyped IDispatch object and needs a cast before typed members can be
    /// used.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall), DispId(0x508)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    public virtual extern object Copy();
    [DispId(0x509), MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);
    [DispId(0x50a), MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);
    [DispId(0x50b), MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);
    [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50c)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    public virtual extern object Mirror([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);
    [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50d)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    public virtual extern object Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3);
    [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50e)]
    public virtual extern void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
    /// <summary>
    /// TransformationMatrix is passed as a single VARIANT, so the compiler does not check its
    /// layout.
    /// </summary>
    [DispId(0x50f), MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
    [MethodImpl(MethodImplOptions.InternalCall), DispId(0x510)]
    public virtual extern void Update();
    [DispId(0x511), MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
    /// <summary>
    /// IntersectWith takes the other entity as IDispatch along with an AcExtendOption, and returns
    /// its findings as one VARIANT object.
    /// </summary>
    [DispId(0x512), MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In] AcExtendOption option);
  }
}
