/*
 * Provides a .NET proxy for an ordinate dimension entity in a COM drawing object model. Every
 * member is an extern method flagged MethodImplOptions.InternalCall inside a ComImport class, so
 * calls are not run as C# but are handed by the runtime to the COM object and matched by DispId.
 * The MarshalAs settings fix each argument's wire form: BSTR for the application name, VARIANT for
 * points, matrices and XData arrays, and IDispatch for entities returned by Copy, Mirror and
 * Mirror3D. Event notifications arrive through the object-events source interface declared on the
 * class.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ACADPrev64
{
    /// <summary>
    /// ClassInterfaceType.None means no automatic class interface is generated, so callers reach
    /// the object only through the interfaces it implements.
    /// </summary>
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("7AAA3E2E-6170-4917-A467-FBC991EC75F7")]
    [ComSourceInterfaces("ACADPrev64.IAcadObjectEvents\0\0")]
    public class AcadDimOrdinateClass : IAcadDimOrdinate, AcadDimOrdinate, IAcadObjectEvents_Event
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
        /// Interface marshaling gives a typed AcadDictionary reference on return, so no cast is
        /// needed, unlike the IDispatch results of the copy and mirror calls.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1033)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern AcadDictionary GetExtensionDictionary();
        /// <summary>
        /// Hidden from type-library browsers through FHidden, Erase still dispatches normally under
        /// DispId 1141.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(1141)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Erase();
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1285)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In][MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        /// <summary>
        /// Counts go as int and spacings as double, both by value, and only the result is wrapped
        /// as a VARIANT that the caller must unpack.
        /// </summary>
        [DispId(1286)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
        [DispId(1287)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Highlight([In] bool HighlightFlag);
        /// <summary>
        /// Copy gives back a late-bound IDispatch object; cast it to the interface you need before
        /// calling typed members.
        /// </summary>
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
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(1292)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object Mirror([In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2);
        /// <summary>
        /// All three points are separate VARIANT arguments, and the mirrored entity returns as an
        /// IDispatch reference.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(1293)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object Mirror3D([In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2, [In][MarshalAs(UnmanagedType.Struct)] object point3);
        /// <summary>
        /// ScaleFactor is a plain double passed by value, while BasePoint is wrapped as a VARIANT
        /// like the other point arguments.
        /// </summary>
        [DispId(1294)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ScaleEntity([In][MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
        [DispId(1295)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TransformBy([In][MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
        [DispId(1296)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Update();
        [DispId(1297)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        /// <summary>
        /// IntersectWith returns its result as a VARIANT object, so callers must unpack it, and the
        /// entity argument is accepted as any IDispatch reference.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1298)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object IntersectWith([In][MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In] AcExtendOption option);
    }
}
