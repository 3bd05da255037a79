/*
 * Wraps a COM trace entity and forwards every call to the COM server. It combines per-object data
 * access through extended data and the extension dictionary, removal through Delete and Erase, and
 * geometric edits and queries such as arrays, mirroring, transforms, bounding box and
 * intersection. Through IAcadObjectEvents_Event, managed handlers can subscribe to the events of
 * the interface named in ComSourceInterfaces.
 */
namespace ACADPrev64
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    [System.Runtime.InteropServices.GuidAttribute("DC2E4629-B7D9-4169-ACF7-BF249E6E4A82")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("ACADPrev64.IAcadObjectEvents\0\0")]
    [ComImport()]
    public partial class AcadTraceClass : IAcadTrace, AcadTrace, IAcadObjectEvents_Event
    {
        /// <summary>
        /// The type codes and the values come back in one call as two separate VARIANT out
        /// parameters, so a caller reads them as matching pairs. SetXData takes them in the same
        /// order.
        /// </summary>
        [DispId(1026)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetXData([MarshalAs(UnmanagedType.BStr)] [In()] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        
        [DispId(1027)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetXData([MarshalAs(UnmanagedType.Struct)] [In()] object XDataType, [MarshalAs(UnmanagedType.Struct)] [In()] object XDataValue);
        
        /// <summary>
        /// Each DispId here must equal the server's type-library value, because IDispatch callers
        /// bind by that number. Changing one redirects calls to a different member.
        /// </summary>
        [DispId(1028)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Delete();
        
        [DispId(1033)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AcadDictionary GetExtensionDictionary();
        
        /// <summary>
        /// This method is hidden from type-library browsers but can still be called through this
        /// class.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(1141)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Erase();
        
        /// <summary>
        /// The result comes back as one VARIANT that the caller must unpack. CenterPoint also
        /// travels as a VARIANT and gets no managed checking.
        /// </summary>
        [DispId(1285)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object ArrayPolar([In()] int NumberOfObjects, [In()] double AngleToFill, [MarshalAs(UnmanagedType.Struct)] [In()] object CenterPoint);
        
        [DispId(1286)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object ArrayRectangular([In()] int NumberOfRows, [In()] int NumberOfColumns, [In()] int NumberOfLevels, [In()] double DistBetweenRows, [In()] double DistBetweenCols, [In()] double DistBetweenLevels);
        
        [DispId(1287)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Highlight([In()] bool HighlightFlag);
        
        /// <summary>
        /// Copy, Mirror and Mirror3D return a bare IDispatch object, which callers cast to the
        /// entity interface they need.
        /// </summary>
        [DispId(1288)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Copy();
        
        [DispId(1289)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Move([MarshalAs(UnmanagedType.Struct)] [In()] object FromPoint, [MarshalAs(UnmanagedType.Struct)] [In()] object ToPoint);
        
        [DispId(1290)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Rotate([MarshalAs(UnmanagedType.Struct)] [In()] object BasePoint, [In()] double RotationAngle);
        
        [DispId(1291)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Rotate3D([MarshalAs(UnmanagedType.Struct)] [In()] object Point1, [MarshalAs(UnmanagedType.Struct)] [In()] object Point2, [In()] double RotationAngle);
        
        [DispId(1292)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Mirror([MarshalAs(UnmanagedType.Struct)] [In()] object
                                            Point1, [MarshalAs(UnmanagedType.Struct)] [In()] object Point2);
        
        [DispId(1293)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Mirror3D([MarshalAs(UnmanagedType.Struct)] [In()] object Point1, [MarshalAs(UnmanagedType.Struct)] [In()] object Point2, [MarshalAs(UnmanagedType.Struct)] [In()] object point3);
        
        [DispId(1294)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ScaleEntity([MarshalAs(UnmanagedType.Struct)] [In()] object BasePoint, [In()] double ScaleFactor);
        
        /// <summary>
        /// TransformationMatrix is a VARIANT whose shape only the COM server checks. A value the
        /// server rejects surfaces as an exception at the call.
        /// </summary>
        [DispId(1295)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TransformBy([MarshalAs(UnmanagedType.Struct)] [In()] object TransformationMatrix);
        
        [DispId(1296)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Update();
        
        /// <summary>
        /// Both corners come back through out VARIANT parameters rather than as a return value.
        /// </summary>
        [DispId(1297)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        
        /// <summary>
        /// IntersectObject is passed as IDispatch, so any COM object can be given. The option
        /// argument is an AcExtendOption passed by value, and the result comes back packed in one
        /// VARIANT.
        /// </summary>
        [DispId(1298)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object IntersectWith([MarshalAs(UnmanagedType.IDispatch)] [In()] object IntersectObject
                                                 , [In()] AcExtendOption option);
    }
}
