/*
 * Declares a managed wrapper for a COM coclass representing a DWF underlay entity. Every member is
 * extern with MethodImplOptions.InternalCall, so the runtime forwards each call to the underlying
 * COM object and no logic runs in managed code. The class has two surfaces. Public virtual methods
 * with DispId attributes can be called on the class reference, and C# binds them to matching
 * members of the other listed interfaces. Explicit IAcadDwfUnderlay members, including every
 * property such as Layer or Width, are reachable only through a reference typed as that interface.
 * Strings cross as BSTRs, points, arrays and matrices as VARIANTs, and object references as
 * IDispatch or interface pointers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ACADPrev64
{
	/// <summary>
	/// Names the outgoing event interface in the attribute's string form, where entries are
	/// null-separated and the list ends with a double null. This lets handlers added through
	/// IAcadObjectEvents_Event connect to the COM object's event source. The Guid is the class
	/// identifier the runtime uses to create or match the COM object, so it must not be altered.
	/// </summary>
	[ComSourceInterfaces("ACADPrev64.IAcadObjectEvents\0\0")]
	[Guid("728A5356-0D14-4DB8-967B-17DB000F5FD0")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComImport]
	public class AcadDwfUnderlayClass : IAcadUnderlay, AcadDwfUnderlay, IAcadObjectEvents_Event, IAcadDwfUnderlay
	{
		/// <summary>
		/// AppName goes across as a BSTR, and both results come back as VARIANTs that the caller
		/// must cast. Nothing is checked on the managed side, so an empty or unknown AppName is
		/// handled entirely by the COM object.
		/// </summary>
		[DispId(1026)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetXData([In][MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

		/// <summary>
		/// Both arguments are marshaled as VARIANTs built from whatever managed objects are passed,
		/// so their shapes must already match what the COM object expects before the call.
		/// </summary>
		[DispId(1027)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetXData([In][MarshalAs(UnmanagedType.Struct)] object XDataType, [In][MarshalAs(UnmanagedType.Struct)] object XDataValue);

		/// <summary>
		/// Runs on the COM object. Once it returns, further calls through this wrapper act on a
		/// removed object and are answered by the COM side, not by this class.
		/// </summary>
		[DispId(1028)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Delete();

		/// <summary>
		/// The returned dictionary is marshaled as an interface pointer and typed AcadDictionary,
		/// so no cast is needed.
		/// </summary>
		[DispId(1033)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern AcadDictionary GetExtensionDictionary();

		/// <summary>
		/// FHidden only hides this member from type browsers. It stays callable like the others and
		/// shares no state with Delete on the managed side.
		/// </summary>
		[DispId(1141)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Erase();

		/// <summary>
		/// CenterPoint travels as a VARIANT, so a double array or any other object is passed
		/// without conversion. The created copies come back in a single VARIANT that the caller
		/// must unpack.
		/// </summary>
		[DispId(1285)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In][MarshalAs(UnmanagedType.Struct)] object CenterPoint);

		/// <summary>
		/// The three counts and three spacings are passed by value unchanged, and the resulting
		/// objects come back packed in one VARIANT.
		/// </summary>
		[DispId(1286)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);

		[DispId(1287)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Highlight([In] bool HighlightFlag);

		/// <summary>
		/// The new object arrives as an IDispatch pointer typed object. Callers cast it to the
		/// interface they need, and a failed cast throws on the managed side.
		/// </summary>
		[DispId(1288)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		public virtual extern object Copy();

		/// <summary>
		/// FromPoint and ToPoint are VARIANTs, and only their difference matters to the caller's
		/// intent; the wrapper passes both as given.
		/// </summary>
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
		/// Point1 and Point2 define the mirror line. The mirrored copy is returned as IDispatch,
		/// just as Copy returns its copy.
		/// </summary>
		[DispId(1292)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		public virtual extern object Mirror([In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2);

		[DispId(1293)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		public virtual extern object Mirror3D([In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2, [In][MarshalAs(UnmanagedType.Struct)] object point3);

		[DispId(1294)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ScaleEntity([In][MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);

		/// <summary>
		/// The matrix is passed as a single VARIANT, so a managed two-dimensional double array
		/// crosses in one argument rather than element by element.
		/// </summary>
		[DispId(1295)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void TransformBy([In][MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);

		[DispId(1296)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Update();

		/// <summary>
		/// Both corners are out VARIANTs filled by the COM object; the caller must cast each one to
		/// read coordinates.
		/// </summary>
		[DispId(1297)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);

		/// <summary>
		/// IntersectObject is marshaled as IDispatch, so any COM entity wrapper can be passed. The
		/// AcExtendOption enum crosses as its underlying value, and the intersection points come
		/// back in one VARIANT.
		/// </summary>
		[DispId(1298)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object IntersectWith([In][MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In] AcExtendOption option);

		/// <summary>
		/// The boundry argument is a VARIANT holding the clip outline. Its DispId sits far below
		/// the other dispatch numbers in this class, so it must be kept exactly as declared.
		/// </summary>
		[DispId(11)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ClipBoundary([In][MarshalAs(UnmanagedType.Struct)] object boundry);

		/// <summary>
		/// Explicit IAcadDwfUnderlay members start here. A call through that interface reaches the
		/// COM object using the interface's own layout, separately from the public methods above.
		/// These members carry no DispId in this class.
		/// </summary>
		extern string IAcadDwfUnderlay.Handle
		{
			[TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		extern string IAcadDwfUnderlay.ObjectName
		{
			[TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IAcadDwfUnderlay.GetXData([In][MarshalAs(UnmanagedType.BStr)] string AppName, [MarshalAs(UnmanagedType.Struct)] out object XDataType, [MarshalAs(UnmanagedType.Struct)] out object XDataValue);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IAcadDwfUnderlay.SetXData([In][MarshalAs(UnmanagedType.Struct)] object XDataType, [In][MarshalAs(UnmanagedType.Struct)] object XDataValue);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IAcadDwfUnderlay.Delete();

		/// <summary>
		/// The LONG_PTR alias only records the type-library name; the managed value is a 64-bit
		/// long. OwnerID is declared the same way.
		/// </summary>
		[ComAliasName("ACADPrev64.LONG_PTR")]
		extern long IAcadDwfUnderlay.ObjectID
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)]
			[return: ComAliasName("ACADPrev64.LONG_PTR")]
			get;
		}

		/// <summary>
		/// Returned as IDispatch and typed object; callers cast it to use the application object.
		/// </summary>
		extern object IAcadDwfUnderlay.Application
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		/// <summary>
		/// Hidden and non-browsable, yet the getter still returns a typed AcadDatabase through
		/// interface marshaling.
		/// </summary>
		extern AcadDatabase IAcadDwfUnderlay.Database
		{
			[TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FNonBrowsable)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		extern bool IAcadDwfUnderlay.HasExtensionDictionary
		{
			[TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		extern AcadDictionary IAcadDwfUnderlay.GetExtensionDictionary();

		[ComAliasName("ACADPrev64.LONG_PTR")]
		extern long IAcadDwfUnderlay.OwnerID
		{
			[TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: ComAliasName("ACADPrev64.LONG_PTR")]
			get;
		}

		extern object IAcadDwfUnderlay.Document
		{
			[TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IAcadDwfUnderlay.Erase();

		/// <summary>
		/// Both accessors pass an interface pointer, so setting it hands the COM object a color
		/// object rather than a numeric value.
		/// </summary>
		extern AcadAcCmColor IAcadDwfUnderlay.TrueColor
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}

		extern string IAcadDwfUnderlay.Layer
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		extern string IAcadDwfUnderlay.Linetype
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// ACAD_NOUNITS marks the double as unitless for type-library tools; no scaling happens in
		/// this wrapper.
		/// </summary>
		[ComAliasName("ACADPrev64.ACAD_NOUNITS")]
		extern double IAcadDwfUnderlay.LinetypeScale
		{
			[return: ComAliasName("ACADPrev64.ACAD_NOUNITS")]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: ComAliasName("ACADPrev64.ACAD_NOUNITS")]
			set;
		}

		/// <summary>
		/// Both accessors are non-browsable. Visible and UnderlayVisibility are separate COM
		/// properties, and this wrapper does not link them.
		/// </summary>
		extern bool IAcadDwfUnderlay.Visible
		{
			[TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		[return: MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern object IAcadDwfUnderlay.ArrayPolar([In] int NumberOfObjects, [In] double AngleToFill, [In][MarshalAs(UnmanagedType.Struct)] object CenterPoint);

		[return: MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern object IAcadDwfUnderlay.ArrayRectangular([In] int NumberOfRows, [In] int NumberOfColumns, [In] int NumberOfLevels, [In] double DistBetweenRows, [In] double DistBetweenCols, [In] double DistBetweenLevels);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IAcadDwfUnderlay.Highlight([In] bool HighlightFlag);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		extern object IAcadDwfUnderlay.Copy();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IAcadDwfUnderlay.Move([In][MarshalAs(UnmanagedType.Struct)] object FromPoint, [In][MarshalAs(UnmanagedType.Struct)] object ToPoint);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IAcadDwfUnderlay.Rotate([In][MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double RotationAngle);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IAcadDwfUnderlay.Rotate3D([In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2, [In] double RotationAngle);

		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern object IAcadDwfUnderlay.Mirror([In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2);

		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern object IAcadDwfUnderlay.Mirror3D([In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2, [In][MarshalAs(UnmanagedType.Struct)] object point3);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IAcadDwfUnderlay.ScaleEntity([In][MarshalAs(UnmanagedType.Struct)] object BasePoint, [In] double ScaleFactor);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IAcadDwfUnderlay.TransformBy([In][MarshalAs(UnmanagedType.Struct)] object TransformationMatrix);

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IAcadDwfUnderlay.Update();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IAcadDwfUnderlay.GetBoundingBox([MarshalAs(UnmanagedType.Struct)] out object MinPoint, [MarshalAs(UnmanagedType.Struct)] out object MaxPoint);

		[return: MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern object IAcadDwfUnderlay.IntersectWith([In][MarshalAs(UnmanagedType.IDispatch)] object IntersectObject, [In] AcExtendOption option);

		extern string IAcadDwfUnderlay.PlotStyleName
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// The value crosses as the ACAD_LWEIGHT enum, so only defined enum values convert cleanly
		/// on the managed side.
		/// </summary>
		[ComAliasName("ACADPrev64.ACAD_LWEIGHT")]
		extern ACAD_LWEIGHT IAcadDwfUnderlay.Lineweight
		{
			[return: ComAliasName("ACADPrev64.ACAD_LWEIGHT")]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: ComAliasName("ACADPrev64.ACAD_LWEIGHT")]
			set;
		}

		extern string IAcadDwfUnderlay.EntityTransparency
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		extern AcadHyperlinks IAcadDwfUnderlay.Hyperlinks
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		extern string IAcadDwfUnderlay.Material
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		extern string IAcadDwfUnderlay.EntityName
		{
			[TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FNonBrowsable)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		extern int IAcadDwfUnderlay.EntityType
		{
			[TypeLibFunc(TypeLibFuncFlags.FHidden | TypeLibFuncFlags.FNonBrowsable)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// Hidden from browsers, unlike TrueColor, and typed by the ACAD_COLOR enum rather than a
		/// color object.
		/// </summary>
		[ComAliasName("ACADPrev64.ACAD_COLOR")]
		extern ACAD_COLOR IAcadDwfUnderlay.color
		{
			[TypeLibFunc(TypeLibFuncFlags.FHidden)]
			[return: ComAliasName("ACADPrev64.ACAD_COLOR")]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[TypeLibFunc(TypeLibFuncFlags.FHidden)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: ComAliasName("ACADPrev64.ACAD_COLOR")]
			set;
		}

		/// <summary>
		/// The wrapper neither clamps nor validates this int, so any range rule is enforced by the
		/// COM object. Fade works the same way.
		/// </summary>
		extern int IAcadDwfUnderlay.Contrast
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		extern int IAcadDwfUnderlay.Fade
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		/// <summary>
		/// Position is a VARIANT in both directions, so setting it accepts any object the marshaler
		/// can wrap.
		/// </summary>
		extern object IAcadDwfUnderlay.Position
		{
			[return: MarshalAs(UnmanagedType.Struct)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}

		/// <summary>
		/// The ACAD_ANGLE alias marks the double as an angle; the wrapper does no unit conversion.
		/// </summary>
		[ComAliasName("ACADPrev64.ACAD_ANGLE")]
		extern double IAcadDwfUnderlay.Rotation
		{
			[return: ComAliasName("ACADPrev64.ACAD_ANGLE")]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: ComAliasName("ACADPrev64.ACAD_ANGLE")]
			set;
		}

		/// <summary>
		/// Width and Height are plain doubles passed straight through; nothing here keeps them
		/// consistent with ScaleFactor.
		/// </summary>
		extern double IAcadDwfUnderlay.Width
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		extern double IAcadDwfUnderlay.Height
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		/// <summary>
		/// UnderlayName and ItemName are separate BSTR properties. Setting one does not touch the
		/// other on the managed side.
		/// </summary>
		extern string IAcadDwfUnderlay.UnderlayName
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		extern string IAcadDwfUnderlay.ItemName
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		extern bool IAcadDwfUnderlay.Monochrome
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		extern bool IAcadDwfUnderlay.AdjustForBackground
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IAcadDwfUnderlay.ClipBoundary([In][MarshalAs(UnmanagedType.Struct)] object boundry);

		/// <summary>
		/// Passed through as an unconverted double, like LinetypeScale, under the same ACAD_NOUNITS
		/// alias.
		/// </summary>
		[ComAliasName("ACADPrev64.ACAD_NOUNITS")]
		extern double IAcadDwfUnderlay.ScaleFactor
		{
			[return: ComAliasName("ACADPrev64.ACAD_NOUNITS")]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: ComAliasName("ACADPrev64.ACAD_NOUNITS")]
			set;
		}

		/// <summary>
		/// A BSTR in both directions. Path checks happen, if at all, in the COM object.
		/// </summary>
		extern string IAcadDwfUnderlay.File
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		extern bool IAcadDwfUnderlay.UnderlayVisibility
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		/// <summary>
		/// A bool flag distinct from the ClipBoundary call; this wrapper does not tie the two
		/// together.
		/// </summary>
		extern bool IAcadDwfUnderlay.ClippingEnabled
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		/// <summary>
		/// Typed by the AcUnderlayLayerOverrideType enum, so only its defined values map back
		/// cleanly when read.
		/// </summary>
		extern AcUnderlayLayerOverrideType IAcadDwfUnderlay.UnderlayLayerOverrideApplied
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

	}
}
