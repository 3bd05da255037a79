/*
 * Declares a managed wrapper for the COM class named by its Guid. Every method is an extern
 * InternalCall stub, so the runtime forwards each call through the listed interfaces to the COM
 * object instead of running managed code. Arguments cross as VARIANTs, BSTRs or IDispatch
 * pointers, as their MarshalAs attributes say, and a failing HRESULT from the COM side surfaces as
 * a .NET exception. Events raised by the COM object reach .NET handlers through
 * IAcadObjectEvents_Event.
 */
namespace ACADPrev64
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  /// <summary>
  /// ClassInterfaceType.None adds no class interface, so callers go through the listed interfaces.
  /// The ComSourceInterfaces string is a null-separated list ended by a double null, and it names
  /// only IAcadObjectEvents.
  /// </summary>
  [ComImport, Guid("C373EA27-D0DE-4B87-B239-8A835E8C8285"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("ACADPrev64.IAcadObjectEvents\0\0")]
  public class AcadHatchClass : IAcadHatch, AcadHatch, IAcadObjectEvents_Event
  {
    // Methods
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x402)]
    public virtual extern void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
    /// <summary>
    /// Both arguments are VARIANTs, so the compiler cannot check their contents, and a mismatch
    /// only shows up when the call runs.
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
    /// FHidden keeps Erase out of type-library browsers but leaves it callable.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [DispId(0x475)]
    public virtual extern void Erase();
    /// <summary>
    /// The result is a VARIANT typed as object, and this signature fixes no element type, so
    /// callers must inspect or cast it.
    /// </summary>
    [DispId(0x505), MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);
    [MethodImpl(MethodImplOptions.InternalCall), DispId(0x506)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
    [DispId(0x507), MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Highlight([In] bool HighlightFlag);
    /// <summary>
    /// Copy returns an untyped IDispatch object, which must be cast to a typed interface before
    /// use.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall), DispId(0x508)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    public virtual extern object Copy();
    [DispId(0x509), MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);
    [DispId(0x50a), MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);
    [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50b)]
    public virtual extern void Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);
    [DispId(0x50c), MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    public virtual extern object Mirror([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);
    [DispId(0x50d), MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    public virtual extern object Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3);
    [DispId(0x50e), MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
    [DispId(0x50f), MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
    [DispId(0x510), MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void Update();
    /// <summary>
    /// Both corners come back only through out VARIANT parameters, and nothing is returned
    /// directly.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall), DispId(0x511)]
    public virtual extern void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
    [MethodImpl(MethodImplOptions.InternalCall), DispId(0x512)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In] AcExtendOption option);
    /// <summary>
    /// The members from here on use dispatch IDs 13 to 0x12, separate from the 0x4xx and 0x5xx IDs
    /// of the shared members above.
    /// </summary>
    [DispId(13), MethodImpl(MethodImplOptions.InternalCall)]
    public virtual extern void SetPattern([In] int PatternType, [In, MarshalAs(UnmanagedType.BStr)] string PatternName);
    [MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
    public virtual extern void AppendOuterLoop([In, MarshalAs(UnmanagedType.Struct)] object ObjectArray);
    [MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
    public virtual extern void AppendInnerLoop([In, MarshalAs(UnmanagedType.Struct)] object ObjectArray);
    /// <summary>
    /// Unlike the Append methods, this one takes an explicit Index and an AcLoopType along with the
    /// VARIANT ObjectArray.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10)]
    public virtual extern void InsertLoopAt([In] int Index, [In] AcLoopType LoopType, [In, MarshalAs(UnmanagedType.Struct)] object ObjectArray);
    /// <summary>
    /// The loop at Index comes back only through the out VARIANT ObjectArray.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall), DispId(0x11)]
    public virtual extern void GetLoopAt([In] int Index, [MarshalAs(UnmanagedType.Struct)] out object ObjectArray);
    [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12)]
    public virtual extern void Evaluate();
  }
}
