/*
 * Declares .NET runtime-callable wrappers for COM classes from a drawing-database type library, so
 * managed code can create or receive these objects and call them as ordinary classes. Each class
 * is a ComImport shell: its methods have no bodies, and the runtime forwards each call to the
 * underlying COM object, converting arguments as the MarshalAs attributes specify. Three of the
 * classes also name an event source interface, so managed handlers can subscribe to object events.
 * Because calls are resolved against the COM type library, each DispId, signature and marshalling
 * attribute here must keep agreeing with that library.
 */
namespace ACADDBPrev {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    using System.Collections;
    using System.Reflection;
    
    
    /// <summary>
    /// The Guid is the COM class identifier the runtime uses to bind this wrapper to the native
    /// class. ClassInterfaceType.None means no extra class interface is generated, so callers reach
    /// the members only through the listed interfaces. The ComSourceInterfaces string is a list of
    /// source interface names ended by a double null, which wires the IAcadObjectEvents_Event
    /// add/remove handlers to the COM connection point.
    /// </summary>
    [ComImport]
    [Guid("0772D8BC-8999-435F-9BED-785B4539CFF2")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("ACADDBPrev.IAcadObjectEvents\0\0")]
    public class AcadComparedReferenceClass : IAcadComparedReference, AcadComparedReference, IAcadObjectEvents_Event {
        /// <summary>
        /// Both out parameters come back as VARIANTs (UnmanagedType.Struct), so callers receive
        /// boxed values, usually arrays, and must cast them. The BStr AppName selects which
        /// application's extended data is read.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1026)]
        public virtual extern void GetXData([In] [MarshalAs(UnmanagedType.BStr)] string AppName, [Out] [MarshalAs(UnmanagedType.Struct)] out object XDataType, [Out] [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        
        /// <summary>
        /// Takes the type and value arrays as VARIANTs and passes them to the native side in the
        /// same shape that GetXData returns them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1027)]
        public virtual extern void SetXData([In] [MarshalAs(UnmanagedType.Struct)] object XDataType, [In] [MarshalAs(UnmanagedType.Struct)] object XDataValue);
        
        /// <summary>
        /// DispIds 1026 to 1028, 1033 and 1141 recur with the same members in the other
        /// event-source classes below, so late-bound callers get the same member under the same id
        /// on each.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1028)]
        public virtual extern void Delete();
        
        /// <summary>
        /// Returned as a typed interface pointer rather than IDispatch, so the result is already an
        /// AcadDictionary with no cast needed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1033)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AcadDictionary GetExtensionDictionary();
        
        /// <summary>
        /// FHidden only hides Erase from type-library browsers and IntelliSense. The call itself
        /// still works.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1141)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void Erase();
        
        /// <summary>
        /// CenterPoint and the result are VARIANTs. The point is typically a boxed double array,
        /// and the result holds the created copies, which the caller must unbox.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1285)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In] [MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        
        /// <summary>
        /// All counts and spacings are passed by value. The returned VARIANT holds the new objects
        /// and must be cast by the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1286)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1287)]
        public virtual extern void Highlight([In] bool HighlightFlag);
        
        /// <summary>
        /// Returns a bare IDispatch typed as object. Callers cast it to the interface they expect,
        /// and the cast fails at runtime if the native object does not support that interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1288)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Copy();
        
        /// <summary>
        /// Both points travel as VARIANTs, so a wrong element type or count is only caught when the
        /// native method runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1289)]
        public virtual extern void Move([In] [MarshalAs(UnmanagedType.Struct)] object FromPoint, [In] [MarshalAs(UnmanagedType.Struct)] object ToPoint);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1290)]
        public virtual extern void Rotate([In] [MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1291)]
        public virtual extern void Rotate3D([In] [MarshalAs(UnmanagedType.Struct)] object Point1, [In] [MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1292)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Mirror([In] [MarshalAs(UnmanagedType.Struct)] object Point1, [In] [MarshalAs(UnmanagedType.Struct)] object Point2);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1293)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Mirror3D([In] [MarshalAs(UnmanagedType.Struct)] object Point1, [In] [MarshalAs(UnmanagedType.Struct)] object Point2, [In] [MarshalAs(UnmanagedType.Struct)] object point3);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1294)]
        public virtual extern void ScaleEntity([In] [MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1295)]
        public virtual extern void TransformBy([In] [MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1296)]
        public virtual extern void Update();
        
        /// <summary>
        /// MinPoint and MaxPoint are filled by the native call and come back as boxed VARIANT
        /// contents. Their values are meaningful only after the call returns normally.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1297)]
        public virtual extern void GetBoundingBox([Out] [MarshalAs(UnmanagedType.Struct)] out object MinPoint, [Out] [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        
        /// <summary>
        /// IntersectObject is marshalled as IDispatch, so any COM object exposing IDispatch can be
        /// passed. The AcExtendOption enum crosses as its underlying integer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1298)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object IntersectWith([In] [MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In] ACADDBPrev.AcExtendOption option);
        
        /// <summary>
        /// The low DispIds from 8 to 10 and from 514 to 517 sit apart from the shared 1000-range
        /// ids. They belong to the block-reference members that only this class exposes among those
        /// shown.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object Explode();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetAttributes();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetConstantAttributes();
        
        /// <summary>
        /// The dynamic properties come back inside one VARIANT, so the caller unboxes an array and
        /// casts each element.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(514)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetDynamicBlockProperties();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(515)]
        public virtual extern void ResetBlock();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(516)]
        public virtual extern void ConvertToAnonymousBlock();
        
        /// <summary>
        /// newBlockName crosses as a BSTR. ConvertToAnonymousBlock above takes no name.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(517)]
        public virtual extern void ConvertToStaticBlock([In] [MarshalAs(UnmanagedType.BStr)] string newBlockName);
    }
    
    /// <summary>
    /// FCanCreate marks this COM class as creatable, so "new AcadDatabaseClass()" asks COM to
    /// instantiate it through its Guid. Unlike the other three classes, it declares no event source
    /// interface, so no event subscription is wired here.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("C151302D-9E05-4645-BCA8-91BB6C2217C6")]
    [ClassInterface(ClassInterfaceType.None)]
    public class AcadDatabaseClass : IAcadDatabase, AcadDatabase {
        /// <summary>
        /// Owner and IdPairs carry [Optional], so the type library allows them to be omitted.
        /// IdPairs is passed by reference in both directions, so a value the native side writes
        /// into it replaces the caller's variable after the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CopyObjects([In] [MarshalAs(UnmanagedType.Struct)] object Objects, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object Owner, [In] [Out] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object IdPairs);

        /// <summary>
        /// Handle is passed as a BSTR. The object found is returned as IDispatch and must be cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(18)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object HandleToObject([In] [MarshalAs(UnmanagedType.BStr)] string Handle);
        
        /// <summary>
        /// ComAliasName keeps the type library's LONG_PTR name, while the parameter itself is a
        /// 64-bit long. Callers pass the full 64-bit id without truncating it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(19)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object ObjectIdToObject([In] [ComAliasName("ACADDBPrev.LONG_PTR")] long ObjectID);
    }
    
    /// <summary>
    /// Shares the 1026 to 1298 member set and DispIds of AcadComparedReferenceClass, and adds
    /// ClipBoundary. It implements IAcadUnderlay and raises the same object events.
    /// </summary>
    [ComImport]
    [Guid("B032B582-F042-4DDC-B904-8F8B250F65B5")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("ACADDBPrev.IAcadObjectEvents\0\0")]
    public class AcadDgnUnderlayClass : IAcadUnderlay, AcadDgnUnderlay, IAcadObjectEvents_Event {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1026)]
        public virtual extern void GetXData([In] [MarshalAs(UnmanagedType.BStr)] string AppName, [Out] [MarshalAs(UnmanagedType.Struct)] out object XDataType, [Out] [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1027)]
        public virtual extern void SetXData([In] [MarshalAs(UnmanagedType.Struct)] object XDataType, [In] [MarshalAs(UnmanagedType.Struct)] object XDataValue);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1028)]
        public virtual extern void Delete();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1033)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AcadDictionary GetExtensionDictionary();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1141)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void Erase();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1285)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In] [MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1286)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1287)]
        public virtual extern void Highlight([In] bool HighlightFlag);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1288)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Copy();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1289)]
        public virtual extern void Move([In] [MarshalAs(UnmanagedType.Struct)] object FromPoint, [In] [MarshalAs(UnmanagedType.Struct)] object ToPoint);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1290)]
        public virtual extern void Rotate([In] [MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1291)]
        public virtual extern void Rotate3D([In] [MarshalAs(UnmanagedType.Struct)] object Point1, [In] [MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1292)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Mirror([In] [MarshalAs(UnmanagedType.Struct)] object Point1, [In] [MarshalAs(UnmanagedType.Struct)] object Point2);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1293)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Mirror3D([In] [MarshalAs(UnmanagedType.Struct)] object Point1, [In] [MarshalAs(UnmanagedType.Struct)] object Point2, [In] [MarshalAs(UnmanagedType.Struct)] object point3);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1294)]
        public virtual extern void ScaleEntity([In] [MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1295)]
        public virtual extern void TransformBy([In] [MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1296)]
        public virtual extern void Update();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1297)]
        public virtual extern void GetBoundingBox([Out] [MarshalAs(UnmanagedType.Struct)] out object MinPoint, [Out] [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1298)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object IntersectWith([In] [MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In] ACADDBPrev.AcExtendOption option);
        
        /// <summary>
        /// The boundary arrives as one VARIANT, usually a boxed array of points. Its shape is
        /// checked only on the native side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        public virtual extern void ClipBoundary([In] [MarshalAs(UnmanagedType.Struct)] object boundry);
    }
    
    /// <summary>
    /// DefaultMember("Item") together with Item's DispId 0 makes Item the default member. A
    /// late-bound caller that uses the object with an index reaches Item. Implementing IEnumerable
    /// lets foreach walk the collection.
    /// </summary>
    [ComImport]
    [DefaultMember("Item")]
    [Guid("F5A1F731-868F-429D-9FC7-A3BFCECE1B52")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("ACADDBPrev.IAcadObjectEvents\0\0")]
    public class AcadDictionariesClass : IAcadDictionaries, AcadDictionaries, IAcadObjectEvents_Event, IEnumerable {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1026)]
        public virtual extern void GetXData([In] [MarshalAs(UnmanagedType.BStr)] string AppName, [Out] [MarshalAs(UnmanagedType.Struct)] out object XDataType, [Out] [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1027)]
        public virtual extern void SetXData([In] [MarshalAs(UnmanagedType.Struct)] object XDataType, [In] [MarshalAs(UnmanagedType.Struct)] object XDataValue);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1028)]
        public virtual extern void Delete();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1033)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AcadDictionary GetExtensionDictionary();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1141)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void Erase();
        
        /// <summary>
        /// DispId 0 is the COM default-value id. Index is a VARIANT, so whatever key type the
        /// native collection accepts can be passed through, for example an integer position or a
        /// string name.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AcadObject Item([In] [MarshalAs(UnmanagedType.Struct)] object Index);

        /// <summary>
        /// DispId -4 is the COM id for a new enumerator. The custom marshaler wraps the returned
        /// IEnumVARIANT as an IEnumerator, so foreach calls this method and receives each element
        /// as object. FRestricted and FHidden keep it out of normal late-bound and browser use.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(EnumeratorToEnumVariantMarshaler))]
        public virtual extern IEnumerator GetEnumerator();

        /// <summary>
        /// The new entry is returned as a typed AcadDictionary interface. Name crosses as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AcadDictionary Add([In] [MarshalAs(UnmanagedType.BStr)] string Name);
    }

}
