/*
 * Wraps a COM surface object: new creates it from the Guid, and every member is an extern call
 * that the runtime routes to the COM object by its dispatch id. The members cover extended data,
 * deletion, the extension dictionary, copying, arraying, moving, rotating, mirroring, scaling,
 * transforming, the bounding box and intersection. Geometric arguments and most results cross as
 * VARIANTs typed object, and events arrive through IAcadObjectEvents.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ACADPrev64
{
    [ComImport]
    [ComSourceInterfaces("ACADPrev64.IAcadObjectEvents\0\0")]
    [Guid("38C88E2F-D908-47A8-ABC4-378A4F4B676A")]
    [ClassInterface(ClassInterfaceType.None)]
    public class AcadSurfaceClass : IAcadSurface, AcadSurface, IAcadObjectEvents_Event
    {
        /// <summary>
        /// XDataType and XDataValue come back as VARIANTs typed object, so callers must cast them
        /// before use.
        /// </summary>
        [DispId(1026)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetXData([In] [MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

        /// <summary>
        /// Takes as inputs the same two VARIANT halves, type and value, that GetXData hands out.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1027)]
        public virtual extern void SetXData([MarshalAs(UnmanagedType.Struct)] [In] object XDataType, [MarshalAs(UnmanagedType.Struct)] [In] object XDataValue);

        [DispId(1028)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Delete();

        /// <summary>
        /// The result comes back as a COM interface pointer, which the runtime wraps as
        /// AcadDictionary.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1033)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AcadDictionary GetExtensionDictionary();

        /// <summary>
        /// FHidden keeps this out of normal type-library listings, unlike Delete.
        /// </summary>
        [DispId(1141)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void Erase();

        /// <summary>
        /// The result is an untyped VARIANT, and callers unwrap it according to what the COM side
        /// put in it.
        /// </summary>
        [DispId(1285)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [MarshalAs(UnmanagedType.Struct)] [In] object CenterPoint);

        /// <summary>
        /// Counts go as ints and spacings as doubles; the result is again an untyped VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1286)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1287)]
        public virtual extern void Highlight([In] bool HighlightFlag);

        /// <summary>
        /// Copy, Mirror and Mirror3D hand back IDispatch pointers as object, so callers cast them
        /// to the interface they need.
        /// </summary>
        [DispId(1288)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Copy();

        /// <summary>
        /// Every point and matrix argument in this class is an object marshalled as a VARIANT, so
        /// nothing in managed code checks its shape or length before COM receives it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1289)]
        public virtual extern void Move([MarshalAs(UnmanagedType.Struct)] [In] object FromPoint, [MarshalAs(UnmanagedType.Struct)] [In] object ToPoint);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1290)]
        public virtual extern void Rotate([MarshalAs(UnmanagedType.Struct)] [In] object BasePoint, [In] double RotationAngle);

        [DispId(1291)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Rotate3D([MarshalAs(UnmanagedType.Struct)] [In] object Point1, [MarshalAs(UnmanagedType.Struct)] [In] object Point2, [In] double RotationAngle);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(1292)]
        public virtual extern object Mirror([MarshalAs(UnmanagedType.Struct)] [In] object Point1, [MarshalAs(UnmanagedType.Struct)] [In] object Point2);

        [DispId(1293)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object Mirror3D([MarshalAs(UnmanagedType.Struct)] [In] object Point1, [MarshalAs(UnmanagedType.Struct)] [In] object Point2, [MarshalAs(UnmanagedType.Struct)] [In] object point3);

        [DispId(1294)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ScaleEntity([MarshalAs(UnmanagedType.Struct)] [In] object BasePoint, [In] double ScaleFactor);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1295)]
        public virtual extern void TransformBy([MarshalAs(UnmanagedType.Struct)] [In] object TransformationMatrix);

        [DispId(1296)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Update();

        /// <summary>
        /// Both corners are out VARIANTs that the COM object sets.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1297)]
        public virtual extern void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);

        /// <summary>
        /// IntersectObject is passed as an IDispatch pointer and option as its AcExtendOption
        /// value; the result is an untyped VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1298)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object IntersectWith([MarshalAs(UnmanagedType.IDispatch)] [In] object IntersectObject, [In] AcExtendOption option);
    }
}
