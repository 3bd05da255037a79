/*
 * Gives managed code a runtime-callable wrapper over a COM class. Its methods are extern
 * InternalCall stubs, each forwarding through COM interop under the dispatch id it carries.
 * Arguments are marshaled per attribute: strings as BSTR, most object parameters as VARIANT, and
 * the intersect argument as IDispatch. Events from the COM object reach managed handlers through
 * the IAcadObjectEvents source interface and the IAcadObjectEvents_Event interface this class
 * implements.
 */
namespace ACADPrev
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with this Guid makes new ask COM to create the registered class. With
    /// ClassInterfaceType.None no class interface is generated, so members are reached through the
    /// implemented interfaces.
    /// </summary>
    [ComImport, Guid("BF4B87BB-6B58-47B0-80B7-06F08F1FE6FB"), ComSourceInterfaces("ACADPrev.IAcadObjectEvents"), ClassInterface(ClassInterfaceType.None)]
    public class AcadDimensionClass : IAcadDimension, AcadDimension, IAcadObjectEvents_Event
    {
        /// <summary>
        /// XDataType and XDataValue are filled as VARIANT out parameters, so each comes back as a
        /// boxed object the caller must cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x402)]
        public virtual extern void GetXData([MarshalAs(UnmanagedType.BStr), In] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x403)]
        public virtual extern void SetXData([MarshalAs(UnmanagedType.Struct), In] object XDataType, [MarshalAs(UnmanagedType.Struct), In] object XDataValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x404)]
        public virtual extern void Delete();
        /// <summary>
        /// The result is marshaled as an interface pointer and typed as AcadDictionary, so callers
        /// get a typed wrapper rather than a late-bound object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x409)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AcadDictionary GetExtensionDictionary();
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x475)]
        public virtual extern void Erase();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x505)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [MarshalAs(UnmanagedType.Struct), In] object CenterPoint);
        /// <summary>
        /// All six arguments are ints and doubles passed by value. The result is a VARIANT object
        /// that the caller must unpack.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x506)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x507)]
        public virtual extern void Highlight([In] bool HighlightFlag);
        /// <summary>
        /// Returned as IDispatch, so the managed caller gets an object wrapper and must cast it to
        /// a supported interface or use late binding.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x508)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Copy();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x509)]
        public virtual extern void Move([MarshalAs(UnmanagedType.Struct), In] object FromPoint, [MarshalAs(UnmanagedType.Struct), In] object ToPoint);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50a)]
        public virtual extern void Rotate([MarshalAs(UnmanagedType.Struct), In] object BasePoint, [In] double RotationAngle);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50b)]
        public virtual extern void Rotate3D([MarshalAs(UnmanagedType.Struct), In] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2, [In] double RotationAngle);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50c)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Mirror([MarshalAs(UnmanagedType.Struct), In] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50d)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Mirror3D([MarshalAs(UnmanagedType.Struct), In] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2, [MarshalAs(UnmanagedType.Struct), In] object point3);
        /// <summary>
        /// BasePoint is a VARIANT, so its shape is not checked in managed code before the call
        /// reaches COM.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50e)]
        public virtual extern void ScaleEntity([MarshalAs(UnmanagedType.Struct), In] object BasePoint, [In] double ScaleFactor);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x50f)]
        public virtual extern void TransformBy([MarshalAs(UnmanagedType.Struct), In] object TransformationMatrix);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x510)]
        public virtual extern void Update();
        /// <summary>
        /// MinPoint and MaxPoint both return as VARIANT out parameters, boxed as objects.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x511)]
        public virtual extern void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x512)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object IntersectWith([MarshalAs(UnmanagedType.IDispatch), In] object IntersectObject, [In] AcExtendOption option);
    }
}
