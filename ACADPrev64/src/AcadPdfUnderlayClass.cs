/*
 * Gives managed code a typed handle to a PDF underlay COM object in the host drawing. Because the
 * class is marked ComImport with a Guid, creating it with new asks COM for an instance by that
 * class identifier. Every extern member has no managed body: the runtime forwards each call to the
 * COM object under the dispatch identifier in its DispId attribute. Point, matrix and array
 * arguments cross as VARIANTs (UnmanagedType.Struct), names cross as BSTRs, and several object
 * results come back as IDispatch references that callers must cast. All behavior, state and
 * validation live in the COM server.
 */
using System;
using System.Runtime.InteropServices;

namespace ACADPrev64
{
	/// <summary>
	/// Represents an AcadPdfUnderlay object
	/// </summary>
	[ComImport, ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("ACADPrev64.IAcadObjectEvents\0\0")]
	[Guid("6b32612a-1a18-4bbf-b5ab-3ddaf8a0d5bc")]
	public class AcadPdfUnderlayClass : IAcadUnderlay, AcadPdfUnderlay, IAcadObjectEvents_Event
	{
		#region AcadObject Members

		/// <summary>
		/// XDataType and XDataValue come back as VARIANTs boxed into object, so check their runtime
		/// type before casting; AppName is marshalled as a BSTR.
		/// </summary>
		[DispId(0x402)]
		extern public virtual void GetXData([In, MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);
		[DispId(0x403)]
		extern public virtual void SetXData([In, MarshalAs(UnmanagedType.Struct)] object XDataType, [In, MarshalAs(UnmanagedType.Struct)] object XDataValue);
		[DispId(0x404)]
		extern public virtual void Delete();
		[DispId(0x409)]
		[return: MarshalAs(UnmanagedType.Interface)]
		extern public virtual AcadDictionary GetExtensionDictionary();

		#endregion

		#region AcadEntity Members

		/// <summary>
		/// FHidden hides this from type-library browsers, but it can still be called through
		/// dispatch identifier 0x475.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x475)]
		extern public virtual void Erase();
		/// <summary>
		/// The created objects come back packed in a single VARIANT rather than a typed array, so
		/// the caller unpacks the result.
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
		/// The copy is returned as an IDispatch reference typed object, so cast it to the needed
		/// interface before use.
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
		[DispId(0x50E)]
		extern public virtual void ScaleEntity([In, MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);
		[DispId(0x50F)]
		extern public virtual void TransformBy([In, MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);
		[DispId(0x510)]
		extern public virtual void Update();
		/// <summary>
		/// Both corners arrive through out VARIANTs rather than a return value, so each must be
		/// unpacked separately.
		/// </summary>
		[DispId(0x511)]
		extern public virtual void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);
		/// <summary>
		/// IntersectObject is marshalled as IDispatch, so it must be a dispatch-capable COM object;
		/// the intersection result arrives as one VARIANT.
		/// </summary>
		[DispId(0x512)]
		[return: MarshalAs(UnmanagedType.Struct)]
		extern public virtual object IntersectWith([In, MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In] AcExtendOption option);

		#endregion

		#region AcadUnderlay Members

		/// <summary>
		/// The boundary goes over as a single VARIANT, so any point list must be packed into one
		/// object before the call.
		/// </summary>
		[DispId(11)]
		extern public virtual void ClipBoundary([In, MarshalAs(UnmanagedType.Struct)] object boundry);

		#endregion
	}

}
