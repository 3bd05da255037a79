/*
 * Wraps a plane surface COM object of the host application in a ComImport class, whose Guid is the
 * class identifier used when it is created with new. No extern member has a managed body; the
 * runtime sends each call to the COM object by the DispId shown. Object parameters are converted
 * to VARIANTs and strings to BSTRs on the way. Events from the IAcadObjectEvents source interface
 * are reached through the IAcadObjectEvents_Event interface the class implements. The doubled null
 * characters end that list of interface names.
 */
using System;
using System.Runtime.InteropServices;

namespace ACADPrev64
{
	/// <summary>
	/// Represents an AcadPlaneSurface object
	/// </summary>
	[ComImport, ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("ACADPrev64.IAcadObjectEvents\0\0")]
	[Guid("6cf03bcd-c149-453b-b9f0-93fcec67e3be")]
	public class AcadPlaneSurfaceClass : IAcadPlaneSurface, AcadPlaneSurface, IAcadObjectEvents_Event
	{
		#region AcadObject Members

		[DispId(0x402)]
		extern public virtual void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
		/// <summary>
		/// Both arguments cross as VARIANTs, and no managed check is made on them before the call.
		/// </summary>
		[DispId(0x403)]
		extern public virtual void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
		[DispId(0x404)]
		extern public virtual void Delete();
		[DispId(0x409)]
		[return: MarshalAs(UnmanagedType.Interface)]
		extern public virtual AcadDictionary GetExtensionDictionary();

		#endregion

		#region AcadEntity Members

		[TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x475)]
		extern public virtual void Erase();
		/// <summary>
		/// The resulting copies are returned in one VARIANT boxed as object, not as a typed array.
		/// </summary>
		[DispId(0x505)]
		[return: MarshalAs(UnmanagedType.Struct)]
		extern public virtual object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In, MarshalAs(UnmanagedType.Struct)] object CenterPoint);
		[DispId(0x506)]
		[return: MarshalAs(UnmanagedType.Struct)]
		extern public virtual object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);
		[DispId(0x507)]
		extern public virtual void Highlight([In] bool HighlightFlag);
		/// <summary>
		/// The result is typed object because it is marshalled as IDispatch; cast it to the surface
		/// interface the caller needs.
		/// </summary>
		[DispId(0x508)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		extern public virtual object Copy();
		[DispId(0x509)]
		extern public virtual void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);
		[DispId(0x50A)]
		extern public virtual void Rotate([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);
		[DispId(0x50B)]
		extern public virtual void Rotate3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);
		[DispId(0x50C)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		extern public virtual object Mirror([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2);
		[DispId(0x50D)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		extern public virtual object Mirror3D([In, MarshalAs(UnmanagedType.Struct)] object Point1, [In, MarshalAs(UnmanagedType.Struct)] object Point2, [In, MarshalAs(UnmanagedType.Struct)] object point3);
		/// <summary>
		/// ScaleFactor is passed as a plain double with no managed range check, so any validation
		/// happens in the COM server.
		/// </summary>
		[DispId(0x50E)]
		extern public virtual void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
		[DispId(0x50F)]
		extern public virtual void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
		[DispId(0x510)]
		extern public virtual void Update();
		/// <summary>
		/// The server fills MinPoint and MaxPoint as out VARIANTs, and they are boxed into object
		/// on return.
		/// </summary>
		[DispId(0x511)]
		extern public virtual void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
		[DispId(0x512)]
		[return: MarshalAs(UnmanagedType.Struct)]
		extern public virtual object IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In] AcExtendOption option);

		#endregion
	}

}
