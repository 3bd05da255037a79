/*
 * Declares runtime-callable wrapper classes for three COM dimension objects: three-point angular,
 * aligned and angular. Each class is tied to a COM class by its Guid attribute and implements that
 * class's interfaces. No member has a managed body. Every method is extern with
 * MethodImplOptions.InternalCall, so the runtime forwards each call to the COM object and converts
 * arguments as the MarshalAs attributes direct. The same operations use identical DispIds in all
 * three classes. Object events come in through the IAcadObjectEvents source interface and reach
 * .NET code through IAcadObjectEvents_Event.
 */
namespace ACADPrev64
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	[ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("ACADPrev64.IAcadObjectEvents\0\0"), Guid("723C51DD-9592-44C6-A109-09E81CEEA83C")]
	[ComImport]
	public partial class AcadDim3PointAngularClass : IAcadDim3PointAngular, AcadDim3PointAngular, IAcadObjectEvents_Event
	{
		/// <summary>
		/// Returns the extension dictionary as a plain COM interface pointer, wrapped in the
		/// managed AcadDictionary type; UnmanagedType.Interface asks for no IDispatch conversion of
		/// the result.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(0x409), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern AcadDictionary GetExtensionDictionary();
		/// <summary>
		/// FHidden only hides Erase from type-library browsers; the call still dispatches normally
		/// under DispId 0x475.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x475)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void Erase();
		/// <summary>
		/// The result comes back as a VARIANT (UnmanagedType.Struct) unwrapped into object, so the
		/// caller must cast it; CenterPoint also travels as a VARIANT, so its shape is checked by
		/// the COM server at call time, not by the compiler.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x505)]
		public virtual extern object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);
		/// <summary>
		/// The three counts and three distances are passed by value as plain ints and doubles; only
		/// the returned value needs a cast, since it arrives as a VARIANT typed object.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Struct)]
		[DispId(0x506), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x507)]
		public virtual extern void Highlight([In] bool HighlightFlag);
		/// <summary>
		/// Copy returns the new object as an IDispatch pointer that surfaces as a plain object; a
		/// cast to a wrapper interface or late binding is needed to use it.
		/// </summary>
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x508)]
		public virtual extern object Copy();
		/// <summary>
		/// Both points are typed object and marshaled as VARIANTs, so an argument of the wrong
		/// shape fails only inside the call, and the failing HRESULT reaches the caller as an
		/// exception.
		/// </summary>
		[DispId(0x509), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);
		/// <summary>
		/// BasePoint goes through as a VARIANT while RotationAngle is a plain double passed by
		/// value.
		/// </summary>
		[DispId(0x50a), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);
		[DispId(0x50b), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);
		/// <summary>
		/// Like Copy, Mirror returns its result as IDispatch rather than as a typed wrapper.
		/// </summary>
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[DispId(0x50c), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern object Mirror([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[DispId(0x50d), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern object Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3);
		/// <summary>
		/// ScaleFactor crosses as a double with no conversion; BasePoint uses the same VARIANT
		/// marshaling as the other point arguments.
		/// </summary>
		[DispId(0x50e), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
		[DispId(0x50f), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x510)]
		public virtual extern void Update();
		/// <summary>
		/// Both out parameters are VARIANTs filled by the COM call; their values are only
		/// meaningful if the call returns normally.
		/// </summary>
		[DispId(0x511), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
		/// <summary>
		/// IntersectObject is sent as IDispatch, so any object that exposes that interface can be
		/// passed; the AcExtendOption enum crosses as its underlying integer value.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x512)]
		public virtual extern object IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In] AcExtendOption option);
		/// <summary>
		/// AppName is converted to a BSTR for the call; the type and value data both come back as
		/// VARIANTs that the caller must cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x402)]
		public virtual extern void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
		/// <summary>
		/// Takes the same two VARIANT-typed values that GetXData returns as out parameters, so the
		/// signatures of the two methods match.
		/// </summary>
		[DispId(0x403), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
		/// <summary>
		/// Delete (0x404) and Erase (0x475) are separate dispatch members with different IDs.
		/// </summary>
		[DispId(0x404), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Delete();
	}

	[ClassInterface(ClassInterfaceType.None), Guid("96E9C35C-0F22-4CFB-9767-DEB9471784B8"), ComSourceInterfaces("ACADPrev64.IAcadObjectEvents\0\0")]
	[ComImport]
	public partial class AcadDimAlignedClass : IAcadDimAligned, AcadDimAligned, IAcadObjectEvents_Event
	{
		/// <summary>
		/// Uses the same DispId 0x409 as the three-point angular class; the order of attributes
		/// differs between classes but does not change the binding.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x409)]
		public virtual extern AcadDictionary GetExtensionDictionary();
		/// <summary>
		/// Hidden from browsers as in the other classes; the FHidden flag has no effect on how the
		/// call is made.
		/// </summary>
		[DispId(0x475), MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void Erase();
		/// <summary>
		/// Returns a VARIANT typed object, so the caller must unpack the result of the polar array.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Struct)]
		[DispId(0x505), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);
		[return: MarshalAs(UnmanagedType.Struct)]
		[DispId(0x506), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
		[DispId(0x507), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Highlight([In] bool HighlightFlag);
		/// <summary>
		/// The copied object arrives as IDispatch and is not wrapped in a specific managed class.
		/// </summary>
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[DispId(0x508), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern object Copy();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x509)]
		public virtual extern void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x50a)]
		public virtual extern void Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x50b)]
		public virtual extern void Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);
		/// <summary>
		/// Two VARIANT points are passed in, and the mirrored result comes back through IDispatch.
		/// </summary>
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[DispId(0x50c), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern object Mirror([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x50d)]
		public virtual extern object Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3);
		[DispId(0x50e), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
		/// <summary>
		/// The matrix is a single VARIANT, so the managed signature does not fix its dimensions;
		/// the COM server checks them.
		/// </summary>
		[DispId(0x50f), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
		/// <summary>
		/// Update takes no arguments and returns nothing, so any failure reaches the caller only as
		/// an exception.
		/// </summary>
		[DispId(0x510), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Update();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x511)]
		public virtual extern void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
		/// <summary>
		/// Same marshaling as the other classes: IDispatch in, a VARIANT out and the enum passed by
		/// value.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x512)]
		public virtual extern object IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In] AcExtendOption option);
		/// <summary>
		/// The three parameters marshal in the same way as in the three-point angular class, with a
		/// BSTR in and two VARIANTs out.
		/// </summary>
		[DispId(0x402), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
		[DispId(0x403), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
		/// <summary>
		/// The parameterless Delete shares DispId 0x404 across all three classes.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x404)]
		public virtual extern void Delete();
	}

	[Guid("4A539245-2D16-405F-9E60-ABE70345E2BD"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("ACADPrev64.IAcadObjectEvents\0\0")]
	[ComImport]
	public partial class AcadDimAngularClass : IAcadDimAngular, AcadDimAngular, IAcadObjectEvents_Event
	{
		/// <summary>
		/// Returns the dictionary through the interface-typed marshaling used in the other classes.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x409)]
		public virtual extern AcadDictionary GetExtensionDictionary();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x475)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void Erase();
		[return: MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x505)]
		public virtual extern object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);
		[return: MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x506)]
		public virtual extern object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
		/// <summary>
		/// HighlightFlag is the only argument, and it has no MarshalAs override.
		/// </summary>
		[DispId(0x507), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Highlight([In] bool HighlightFlag);
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x508)]
		public virtual extern object Copy();
		/// <summary>
		/// FromPoint and ToPoint are VARIANTs, as in the other Move declarations.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x509)]
		public virtual extern void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);
		[DispId(0x50a), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);
		[DispId(0x50b), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x50c)]
		public virtual extern object Mirror([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);
		/// <summary>
		/// Takes three VARIANT points; the result is returned as IDispatch.
		/// </summary>
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[DispId(0x50d), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern object Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3);
		[DispId(0x50e), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
		/// <summary>
		/// The matrix argument is marshaled as a VARIANT, like TransformBy in the other two
		/// classes.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x50f)]
		public virtual extern void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
		[DispId(0x510), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Update();
		[DispId(0x511), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
		/// <summary>
		/// The option enum and the IDispatch argument use the same DispId 0x512 as in the other
		/// classes.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x512)]
		public virtual extern object IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In] AcExtendOption option);
		/// <summary>
		/// Here MarshalAs comes before In in the attribute list; the order does not change the
		/// marshaling.
		/// </summary>
		[DispId(0x402), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetXData([MarshalAs(UnmanagedType.BStr), In] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
		/// <summary>
		/// Both VARIANT inputs use the same attribute order as GetXData above, with the same effect
		/// as in the other classes.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x403)]
		public virtual extern void SetXData([MarshalAs(UnmanagedType.Struct), In] object XDataType, [MarshalAs(UnmanagedType.Struct), In] object XDataValue);
		/// <summary>
		/// Calls straight into the COM object with no arguments, and failures surface as
		/// exceptions.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x404)]
		public virtual extern void Delete();
	}
}
