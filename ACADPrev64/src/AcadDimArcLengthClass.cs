/*
 * Exposes an arc-length dimension entity from a COM drawing object model to .NET code. No method
 * has a C# body: each is declared extern with MethodImplOptions.InternalCall on a ComImport class,
 * so the runtime routes every call to the underlying COM object, matched by its DispId. The
 * MarshalAs attributes fix how values cross that boundary, with names sent as BSTR, points,
 * matrices and arrays boxed as VARIANT objects, and new entities returned as IDispatch references
 * that callers must cast. Object events are raised through the source interface named in
 * ComSourceInterfaces, whose string ends in a double null as that attribute's format requires.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ACADPrev64
{
    // Summary:
    //     ArcLength objects measure arc distances in an AutoCAD drawing.
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("D75EFD10-3A2B-4302-94B2-7E325DBB0E26")]
    [ComSourceInterfaces("ACADPrev64.IAcadObjectEvents\0\0")]
    public class AcadDimArcLengthClass : IAcadDimArcLength, AcadDimArcLength, IAcadObjectEvents_Event
    {
        // Summary:
        //     Retrieves the extended data (XData) attached to the caller for the specified
        //     registered application (regapp).
        //
        // Parameters:
        //   AppName:
        //     Registered application name.
        //
        //   XDataType:
        //     XData type code array.
        //
        //   XDataValue:
        //     XData value variant array.
        [DispId(1026)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetXData([In][MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        //
        // Summary:
        //     Assigns extended data (XData) to the caller.
        //
        // Parameters:
        //   XDataType:
        //     XData type code array.
        //
        //   XDataValue:
        //     XData value variant array.
        [DispId(1027)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetXData([In][MarshalAs(UnmanagedType.Struct)] object XDataType, [In][MarshalAs(UnmanagedType.Struct)] object XDataValue);
        //
        // Summary:
        //     Deletes the caller from its containing database.
        [DispId(1028)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Delete();
        /// <summary>
        /// Marshaled as UnmanagedType.Interface, so the result comes back already typed as
        /// AcadDictionary, unlike Copy or Mirror, whose results are untyped IDispatch objects.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1033)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern AcadDictionary GetExtensionDictionary();
        /// <summary>
        /// TypeLibFuncFlags.FHidden hides Erase from type-library browsers, yet callers can still
        /// invoke it, and it is dispatched through DispId 1141 like the visible members.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(1141)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Erase();
        /// <summary>
        /// The returned VARIANT arrives as a plain object, so callers must inspect and cast it, and
        /// CenterPoint must likewise be passed boxed as a VARIANT rather than as a typed point.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1285)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In][MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        [DispId(1286)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
        [DispId(1287)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Highlight([In] bool HighlightFlag);
        /// <summary>
        /// Returns an IDispatch reference, which is late bound, so cast it to the needed dimension
        /// interface before using typed members.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(1288)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object Copy();
        [DispId(1289)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Move([In][MarshalAs(UnmanagedType.Struct)] object FromPoint, [In][MarshalAs(UnmanagedType.Struct)] object ToPoint);
        /// <summary>
        /// RotationAngle crosses as a plain double passed by value, while BasePoint is boxed as a
        /// VARIANT like every other point argument in this class.
        /// </summary>
        [DispId(1290)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Rotate([In][MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);
        [DispId(1291)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Rotate3D([In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(1292)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object Mirror([In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(1293)]
        [MethodImpl(MethodImplOptions.InternalCall)]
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
        /// Both corners come back as out VARIANT parameters that the COM call assigns, so the
        /// caller declares two object variables and unpacks them after the call returns.
        /// </summary>
        [DispId(1297)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        /// <summary>
        /// IntersectObject is sent as IDispatch, so any COM entity reference can be passed, and
        /// option is an AcExtendOption enum value; the result is a VARIANT object the caller must
        /// unpack.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1298)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object IntersectWith([In][MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In] AcExtendOption option);
    }
}
