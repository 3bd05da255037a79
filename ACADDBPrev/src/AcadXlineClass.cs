/*
 * Binds a COM entity class to .NET. It has the entity members of AcadWipeoutClass at the same
 * DispIds, adds Offset, and also raises the shared object events. Every extern method is forwarded
 * by the runtime to the COM object. Object-typed arguments and results are marshaled as VARIANTs
 * or IDispatch pointers, and strings as BSTRs.
 */
namespace ACADDBPrev
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Constructing this class with new asks COM for the coclass with this Guid. Because
    /// ClassInterfaceType.None is set, members are reached through the implemented interfaces.
    /// ComSourceInterfaces lets C# event handlers attach through IAcadObjectEvents_Event.
    /// </summary>
    [ComImport, Guid("aa819b76-19ff-4033-93bd-c329a5fdf5ae"), ComSourceInterfaces("ACADDBPrev.IAcadObjectEvents\0\0"), ClassInterface(ClassInterfaceType.None)]
    public class AcadXlineClass : IAcadXline, AcadXline, IAcadObjectEvents_Event
    {
        /// <summary>
        /// 0x402 is 1026, the same id that AcadViewsClass and AcadWipeoutClass write in decimal.
        /// GetXData therefore answers to one DispId across all four classes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x402)]
        public virtual extern void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataType, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x403)]
        public virtual extern void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x404)]
        public virtual extern void Delete();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x409)] [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AcadDictionary GetExtensionDictionary();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x475), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void Erase();
        /// <summary>
        /// NumberOfObjects crosses as a 32-bit int and AngleToFill as a double. Only CenterPoint is
        /// a VARIANT, and the VARIANT result surfaces as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x505)] [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        /// <summary>
        /// The three counts cross as 32-bit ints and the three spacings as doubles, with no VARIANT
        /// arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x506)] [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x507)]
        public virtual extern void Highlight([In] bool HighlightFlag);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x508)] [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Copy();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x509)]
        public virtual extern void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50a)]
        public virtual extern void Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50b)]
        public virtual extern void Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);
        /// <summary>
        /// Mirror and Mirror3D return their result as an IDispatch pointer, seen in C# as object.
        /// Callers cast it before typed use.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50c)] [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Mirror([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50d)] [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50e)]
        public virtual extern void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50f)]
        public virtual extern void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x510)]
        public virtual extern void Update();
        /// <summary>
        /// MinPoint and MaxPoint are out VARIANTs assigned by the COM call. The method itself
        /// returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x511)]
        public virtual extern void GetBoundingBox([Out, MarshalAs(UnmanagedType.Struct)] out object MinPoint, [Out, MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        /// <summary>
        /// IntersectObject is passed as an IDispatch pointer and option as the integer behind
        /// AcExtendOption. The VARIANT result surfaces as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x512)] [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In] AcExtendOption option);
        /// <summary>
        /// Offset is the one member not shared with AcadWipeoutClass. Its DispId 4 lies outside the
        /// 0x505–0x512 block, and the VARIANT it returns surfaces as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object Offset([In] double Distance);
    }
}
