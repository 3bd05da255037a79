/*
 * Declares .NET runtime-callable wrappers for four COM classes of a drawing application's object
 * model: two drawing entities, a group of entities and the collection of groups. No method has a
 * managed body. Each is extern with InternalCall and MethodCodeType.Runtime, so the CLR forwards
 * every call through the COM interface the class implements to the server object registered under
 * the class Guid. DispId values bind members for late-bound callers, and the MarshalAs settings
 * fix how values cross as VARIANT, BSTR and interface pointers. Three classes also expose the
 * object event source to .NET handlers.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections;
namespace ACADPrev64
{
    /// <summary>
    /// The ComSourceInterfaces value is a null-separated list of source interface names ending in a
    /// double null, hence the trailing \0\0. With IAcadObjectEvents_Event it lets += handlers hook
    /// the server's connection point. ClassInterfaceType.None means no class interface is
    /// generated, so callers go through the listed interfaces.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("ACADPrev64.IAcadObjectEvents\0\0"), Guid("7093F7CB-516B-4D7A-99D7-77D7A5782C4E")]
	public class AcadGeoPositionMarkerClass : IAcadGeoPositionMarker, AcadGeoPositionMarker, IAcadObjectEvents_Event
	{
		// Methods

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1286)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
        /// <summary>
        /// Delete uses DispId 1028 in all four classes here, so a late-bound caller reaches the
        /// same member whichever object it holds.
        /// </summary>
        [DispId(1028), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void Delete();
        /// <summary>
        /// The other object must be passable as IDispatch. The result comes back as a VARIANT boxed
        /// in object, which the caller must unbox or cast.
        /// </summary>
        [DispId(1298), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object IntersectWith([MarshalAs(UnmanagedType.IDispatch), In] object IntersectObject, [In] AcExtendOption option);
        /// <summary>
        /// Both corners come back through out VARIANTs rather than a return value. The call assigns
        /// them, so callers need not initialise them.
        /// </summary>
        [DispId(1297), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
        /// <summary>
        /// This result is marshaled as a typed interface pointer, unlike Copy and Mirror, which
        /// hand back IDispatch as plain object.
        /// </summary>
        [DispId(1033), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual AcadDictionary GetExtensionDictionary();
        /// <summary>
        /// FHidden only hides Erase from type browsers; it stays callable through this class and
        /// its interfaces.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(1141), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void Erase();
        /// <summary>
        /// Both points cross as untyped VARIANTs and the wrapper checks nothing. A shape the server
        /// rejects surfaces as an exception mapped from the failure HRESULT, not as a compile-time
        /// error.
        /// </summary>
        [DispId(1289), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void Move([MarshalAs(UnmanagedType.Struct), In] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);
        /// <summary>
        /// The angle is passed as a plain double; only the base point goes through VARIANT
        /// marshaling.
        /// </summary>
        [DispId(1290), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1291)]
        public extern virtual void Rotate3D([MarshalAs(UnmanagedType.Struct), In] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2, [In] double RotationAngle);
        /// <summary>
        /// The new object arrives as an IDispatch boxed in object. The caller must cast it to an
        /// interface such as AcadEntity before typed use.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1292)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public extern virtual object Mirror([In, MarshalAs(UnmanagedType.Struct)] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2);
        [DispId(1293), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public extern virtual object Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2, [MarshalAs(UnmanagedType.Struct), In] object point3);
        [DispId(1294), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void ScaleEntity([MarshalAs(UnmanagedType.Struct), In] object BasePoint, [In] double ScaleFactor);
        /// <summary>
        /// Like Mirror, the copy comes back late-bound as IDispatch in an object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1288)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public extern virtual object Copy();
        /// <summary>
        /// The whole matrix travels as one VARIANT; its layout is whatever the server accepts.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1295)]
        public extern virtual void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
        /// <summary>
        /// In COM interop a bool parameter defaults to VARIANT_BOOL marshaling, so true and false
        /// map to the COM boolean values without extra attributes.
        /// </summary>
        [DispId(1287), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void Highlight([In] bool HighlightFlag);
        /// <summary>
        /// The result is a VARIANT in object, the same form ArrayRectangular returns.
        /// </summary>
        [DispId(1285), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [MarshalAs(UnmanagedType.Struct), In] object CenterPoint);
        /// <summary>
        /// Entities use DispId 1296 for Update, while the group class uses 14 for its own Update.
        /// </summary>
        [DispId(1296), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void Update();
        /// <summary>
        /// AppName crosses as a BSTR, and both results come back as VARIANTs through out
        /// parameters.
        /// </summary>
        [DispId(1026), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        /// <summary>
        /// Takes the same pair of VARIANT-typed values that GetXData hands out, as inputs.
        /// </summary>
        [DispId(1027), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
	}

    /// <summary>
    /// Declares the same entity members with the same DispIds as the marker class, plus
    /// ClipBoundary at DispId 13. It lists no ComSourceInterfaces and does not implement
    /// IAcadObjectEvents_Event, so this wrapper exposes no events. Its declaration order differs,
    /// but binding goes through DispIds and interface mapping, not position in the class.
    /// </summary>
    [ComImport, Guid("D4E9FE63-1C48-4D39-B131-F56361F58A7E"), ClassInterface(ClassInterfaceType.None)]
	public class AcadGeomapImageClass : IAcadGeomapImage, AcadGeomapImage
	{
		// Methods

		[DispId(13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public extern virtual void ClipBoundary([MarshalAs(UnmanagedType.Struct), In] object boundry);

		/// <summary>
		/// The three counts are ints and the three spacings doubles, all passed directly. Only the
		/// result is a VARIANT.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1286)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1028)]
		public extern virtual void Delete();
		[DispId(1298), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual object IntersectWith([MarshalAs(UnmanagedType.IDispatch), In] object IntersectObject, [In] AcExtendOption option);
		/// <summary>
		/// The explicit [Out] on MaxPoint adds nothing beyond C# out, which already implies it.
		/// MinPoint behaves the same without it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1297)]
		public extern virtual void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [Out, MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
		[DispId(1033), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public extern virtual AcadDictionary GetExtensionDictionary();
		[DispId(1141), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public extern virtual void Erase();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1289)]
		public extern virtual void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);
		/// <summary>
		/// Returns IDispatch as object, the same late-bound form as the marker's Mirror.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1292)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		public extern virtual object Mirror([MarshalAs(UnmanagedType.Struct), In] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1294)]
		public extern virtual void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1293)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		public extern virtual object Mirror3D([MarshalAs(UnmanagedType.Struct), In] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [MarshalAs(UnmanagedType.Struct), In] object point3);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1290)]
		public extern virtual void Rotate([MarshalAs(UnmanagedType.Struct), In] object BasePoint, [In] double RotationAngle);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1291)]
		public extern virtual void Rotate3D([MarshalAs(UnmanagedType.Struct), In] object Point1, [MarshalAs(UnmanagedType.Struct), In] object Point2, [In] double RotationAngle);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1288)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		public extern virtual object Copy();
		/// <summary>
		/// DispId 1296 matches the marker class, so both entity wrappers answer the same late-bound
		/// Update call.
		/// </summary>
		[DispId(1296), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public extern virtual void Update();
		/// <summary>
		/// Same marshaling as the marker's GetXData: BSTR in, two VARIANTs out.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1026)]
		public extern virtual void GetXData([MarshalAs(UnmanagedType.BStr), In] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataValue);
		[DispId(1027), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public extern virtual void SetXData([MarshalAs(UnmanagedType.Struct), In] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1285)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [MarshalAs(UnmanagedType.Struct), In] object CenterPoint);
		[DispId(1287), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public extern virtual void Highlight([In] bool HighlightFlag);
		[DispId(1295), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public extern virtual void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
	}

    /// <summary>
    /// Item sits at DispId 0, the COM default-value id, and DefaultMember("Item") marks it as the
    /// default member, so late-bound callers can index a group directly. IEnumerable, backed by
    /// GetEnumerator at DispId -4, lets foreach walk the group.
    /// </summary>
    [ComImport, Guid("D344E9A2-C7AD-4C14-92CE-84E4750C02E1"), ComSourceInterfaces("ACADPrev64.IAcadObjectEvents\0\0"), ClassInterface(ClassInterfaceType.None), DefaultMember("Item")]
	public class AcadGroupClass : IAcadGroup, AcadGroup, IAcadObjectEvents_Event, IEnumerable
	{
		// Methods
		#region Implements IAcadGroup

        [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void AppendItems([MarshalAs(UnmanagedType.Struct), In] object Objects);
        /// <summary>
        /// Delete keeps DispId 1028 here even though Highlight and Update use group-specific ids.
        /// </summary>
        [DispId(1028), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void Delete();
        /// <summary>
        /// DispId 7 differs from the entity Highlight id of 1287. A group dispatches this through
        /// its own table, not the entity one.
        /// </summary>
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void Highlight([In] bool HighlightFlag);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1033)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual AcadDictionary GetExtensionDictionary();
        [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1141)]
        public extern virtual void Erase();
        /// <summary>
        /// The index crosses as a VARIANT, so any boxed value reaches the server, which decides how
        /// to interpret it. The result is typed as AcadEntity.
        /// </summary>
        [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual AcadEntity Item([MarshalAs(UnmanagedType.Struct), In] object Index);
        [DispId(14), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void Update();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1027)]
        public extern virtual void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [MarshalAs(UnmanagedType.Struct), In] object XDataValue);
        /// <summary>
        /// DispId -4 is the COM new-enum id. EnumeratorToEnumVariantMarshaler wraps the server's
        /// IEnumVARIANT as an IEnumerator so foreach works. The marshaler is named by full assembly
        /// identity, so that CustomMarshalers assembly must load for enumeration to work.
        /// FRestricted and FHidden keep the member out of browsers and scripting views.
        /// </summary>
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public extern virtual IEnumerator GetEnumerator();
        /// <summary>
        /// Same BSTR-in, two-VARIANTs-out marshaling as the entity classes, at the same DispId
        /// 1026.
        /// </summary>
        [DispId(1026), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void GetXData([MarshalAs(UnmanagedType.BStr), In] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        /// <summary>
        /// The counterpart of AppendItems, taking the objects as one VARIANT in the same form.
        /// </summary>
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void RemoveItems([MarshalAs(UnmanagedType.Struct), In] object Objects);

		#endregion
	}

    /// <summary>
    /// Follows the same collection pattern as the group class, with Item at DispId 0 and
    /// GetEnumerator at -4. Here Item yields AcadGroup, and Add supplies groups by name.
    /// </summary>
    [ComImport, Guid("49DCB9B7-357D-4C54-8E50-A5EAC0CB2C9A"), DefaultMember("Item"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("ACADPrev64.IAcadObjectEvents\0\0")]
	public class AcadGroupsClass : IAcadGroups, AcadGroups, IAcadObjectEvents_Event, IEnumerable
	{
        /// <summary>
        /// The index is a VARIANT as in the group's Item, but the result is the AcadGroup
        /// interface, not an entity.
        /// </summary>
        [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual AcadGroup Item([MarshalAs(UnmanagedType.Struct), In] object Index);
        [DispId(1028), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void Delete();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1033)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual AcadDictionary GetExtensionDictionary();
        /// <summary>
        /// Hidden from type browsers like the other Erase members, at the same DispId 1141.
        /// </summary>
        [DispId(1141), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void Erase();
        /// <summary>
        /// Uses the same enumerator marshaler as the group class, so foreach over groups yields
        /// group objects through IEnumVARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public extern virtual IEnumerator GetEnumerator();
        [DispId(1026), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void GetXData([MarshalAs(UnmanagedType.BStr), In] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [Out, MarshalAs(UnmanagedType.Struct)] out object XDataValue);
        /// <summary>
        /// The name crosses as a BSTR, and the returned AcadGroup is a typed interface pointer, not
        /// a late-bound IDispatch.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern virtual AcadGroup Add([In, MarshalAs(UnmanagedType.BStr)] string Name);
        /// <summary>
        /// SetXData shares DispId 1027 with every other class here, so extended data is set the
        /// same way on groups and entities.
        /// </summary>
        [DispId(1027), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void SetXData([MarshalAs(UnmanagedType.Struct), In] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
	}

}
