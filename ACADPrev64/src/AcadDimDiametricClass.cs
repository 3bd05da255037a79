/*
 * Wraps a diametric dimension entity of a COM drawing model for .NET callers, with no managed
 * logic of its own. Because the class is ComImport and every method is extern InternalCall, the
 * runtime forwards each call to the COM object by the DispId it carries. Arguments are shaped by
 * MarshalAs: the application name goes as a BSTR, coordinates and matrices go boxed as VARIANT
 * objects, and entities created by copy or mirror come back as IDispatch references. The DispIds
 * match those of the arc-length and ordinate wrappers, so the same numbers reach the same shared
 * entity operations.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ACADPrev64
{
    /// <summary>
    /// ComSourceInterfaces lists the COM event interface this object raises; the name string is
    /// null-separated and ends in two nulls, as the attribute's format requires.
    /// </summary>
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("79E01344-0DCD-4024-B8CA-9ED310B6AAFC")]
    [ComSourceInterfaces("ACADPrev64.IAcadObjectEvents\0\0")]
    public class AcadDimDiametricClass : IAcadDimDiametric, AcadDimDiametric, IAcadObjectEvents_Event
    {
        //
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
        /// UnmanagedType.Interface makes the returned pointer a typed AcadDictionary reference
        /// rather than a bare IDispatch object, so no cast is needed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1033)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern AcadDictionary GetExtensionDictionary();
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(1141)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Erase();
        /// <summary>
        /// Both the CenterPoint argument and the result are VARIANT objects, and the result must be
        /// unpacked by the caller before use.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1285)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In][MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        /// <summary>
        /// All six values pass by value as int and double; placing DispId before the return
        /// attribute makes no difference to how the call is marshaled.
        /// </summary>
        [DispId(1286)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
        [DispId(1287)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Highlight([In] bool HighlightFlag);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(1288)]
        [MethodImpl(MethodImplOptions.InternalCall)]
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
        /// <summary>
        /// Mirror hands back the mirrored entity as a late-bound IDispatch object, so a cast is
        /// needed before typed members can be called.
        /// </summary>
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
        /// The two out parameters receive boxed VARIANT values from the COM object; declare them as
        /// object and cast each one to read its contents.
        /// </summary>
        [DispId(1297)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        /// <summary>
        /// The extend option is the AcExtendOption enum, and the other entity crosses as IDispatch,
        /// so any COM entity reference is accepted by the marshaler.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1298)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object IntersectWith([In][MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In] AcExtendOption option);
    }
}
