/*
 * Declares early-bound COM interop views of a line type, its collection, a lofted surface and an
 * MInsertBlock, so managed code can call these server objects through runtime-callable wrappers.
 * No method has a managed body: ComImport with InternalCall makes the runtime send each call
 * through the interface vtable, and DispId lets late-bound IDispatch callers reach the same
 * member. Each interface lists shared members such as GetXData and Delete ahead of its own, and
 * the runtime assigns vtable slots by declaration order, so moving, adding or removing a member
 * sends every later call to the wrong slot. Parameters marked Struct travel as VARIANTs and
 * strings as BSTRs.
 */
namespace ACADPrev64
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Dual interface with only the shared object members, listed in the same order and with the
    /// same DispIds (1026–1033, then 1141) that every interface below repeats.
    /// </summary>
    [ComImport, Guid("545D3ABE-3B77-45C3-AFCC-0AFF39D25DD5"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAcadLineType : ACADPrev64.IAcadObject
    {
        /// <summary>
        /// AppName goes out as a BSTR, and both results come back as VARIANTs boxed into object, so
        /// the caller must cast them to whatever types the server filled in.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1026)]
        void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        /// <summary>
        /// Takes the same two VARIANT values that GetXData returns; only the COM server checks
        /// their shape, so a mismatch shows up as an exception raised from the failing HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1027)]
        void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1028)]
        void Delete();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1033)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AcadDictionary GetExtensionDictionary();
        /// <summary>
        /// FHidden only hides Erase from type-library browsers; it still keeps its vtable slot here
        /// and stays callable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(1141)]
        void Erase();
    }

    /// <summary>
    /// DefaultMember("Item") together with Item's DispId(0) gives late-bound callers a default
    /// indexer, and IEnumerable in the base list pairs with the DispId(-4) GetEnumerator so foreach
    /// works over the collection.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), DefaultMember("Item"), Guid("122C5869-568A-4DF0-9B0D-FB113E8DEFCE")]
    public interface IAcadLineTypes : ACADPrev64.IAcadObject, IEnumerable
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1026)]
        void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1027)]
        void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1028)]
        void Delete();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1033)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AcadDictionary GetExtensionDictionary();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1141), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Erase();
        /// <summary>
        /// DispId 0 is the dispatch value member, which matches the DefaultMember attribute on the
        /// interface; Index is sent as a VARIANT, so the server decides which key types it accepts.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ACADPrev64.AcadLineType Item([In, MarshalAs(UnmanagedType.Struct)] object Index);
        /// <summary>
        /// DispId -4 is the standard new-enum member. The custom marshaler wraps the server's
        /// IEnumVARIANT as a managed IEnumerator, so each item comes out as object and must be
        /// cast. FRestricted keeps it away from scripting callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();
        /// <summary>
        /// Name goes out as a BSTR and the result is marshaled as a typed interface pointer, so no
        /// cast is needed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ACADPrev64.AcadLineType Add([In, MarshalAs(UnmanagedType.BStr)] string Name);
        /// <summary>
        /// Both arguments are BSTRs and nothing is returned; a failed load can only show up as an
        /// exception from the HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        void Load([In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.BStr)] string FileName);
    }

    /// <summary>
    /// Repeats the shared object members, then the entity operations at DispIds 1285–1298, in the
    /// order IAcadMInsertBlock also uses.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("A501529B-D232-42A5-91C1-71479187900E")]
    public interface IAcadLoftedSurface : ACADPrev64.IAcadSurface
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1026)]
        void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1027)]
        void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1028)]
        void Delete();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1033)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AcadDictionary GetExtensionDictionary();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1141), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Erase();
        /// <summary>
        /// NumberOfObjects and AngleToFill are passed by value; CenterPoint and the result are
        /// VARIANTs, so the caller builds the point in the form the server expects and casts the
        /// returned object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1285)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        /// <summary>
        /// The three counts come first, then the three spacings in the same order, so rows pair
        /// with DistBetweenRows, columns with DistBetweenCols and levels with DistBetweenLevels;
        /// swapping arguments changes the layout without any error.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1286)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
        /// <summary>
        /// Without a MarshalAs, a bool parameter on a COM interface is marshaled as VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1287)]
        void Highlight([In] bool HighlightFlag);
        /// <summary>
        /// The copy returns as a bare IDispatch in object; casting it to a typed interface triggers
        /// QueryInterface and throws InvalidCastException if the object does not support that
        /// interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1288)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1289)]
        void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1290)]
        void Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1291)]
        void Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);
        /// <summary>
        /// Like Copy, the mirrored object comes back as IDispatch and needs a cast before typed
        /// use.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1292)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1293)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1294)]
        void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
        /// <summary>
        /// The matrix is sent as a single VARIANT, so its element layout is checked only by the
        /// server.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1295)]
        void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1296)]
        void Update();
        /// <summary>
        /// Both corners come back as out VARIANTs, and neither is set on the managed side unless
        /// the call succeeds.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1297)]
        void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        /// <summary>
        /// IntersectObject must be a COM object that exposes IDispatch because of its MarshalAs;
        /// the AcExtendOption enum is passed by value as its underlying integer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1298)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In] AcExtendOption option);
    }

    /// <summary>
    /// Lists the shared object and entity members at the same DispIds as IAcadLoftedSurface,
    /// followed by block members at DispIds 8–10 and 514–517.
    /// </summary>
    [ComImport, Guid("1FF467D1-2EF7-4426-A0DB-F96572C26B13"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAcadMInsertBlock : ACADPrev64.IAcadBlockReference
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1026)]
        void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1027)]
        void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1028)]
        void Delete();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1033)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AcadDictionary GetExtensionDictionary();
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(1141)]
        void Erase();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1285)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1286)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1287)]
        void Highlight([In] bool HighlightFlag);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1288)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1289)]
        void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1290)]
        void Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1291)]
        void Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1292)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1293)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1294)]
        void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1295)]
        void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1296)]
        void Update();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1297)]
        void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1298)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In] AcExtendOption option);
        /// <summary>
        /// The result is a VARIANT boxed into object, so the caller must cast it to reach what the
        /// server returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Explode();
        /// <summary>
        /// Returns a VARIANT, like GetConstantAttributes below, so both results need casting.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetAttributes();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetConstantAttributes();
        /// <summary>
        /// The result comes back as a VARIANT, so the caller casts it before use.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(514)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetDynamicBlockProperties();
        /// <summary>
        /// Takes no arguments and returns nothing; the server does all the work.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(515)]
        void ResetBlock();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(516)]
        void ConvertToAnonymousBlock();
        /// <summary>
        /// newBlockName goes out as a BSTR; any failure comes back only as an exception from the
        /// HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(517)]
        void ConvertToStaticBlock([In, MarshalAs(UnmanagedType.BStr)] string newBlockName);
    }
}
