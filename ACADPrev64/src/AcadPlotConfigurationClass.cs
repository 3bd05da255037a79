/*
 * Declares the COM class for a plot configuration object. It is a ComImport type whose extern
 * members are forwarded to the COM server by DispId and do no work in managed code. Scale, paper
 * size and plot window are read through out parameters, as paired doubles or VARIANT points, and
 * written through matching Set calls. Device, media and style-table lists each come back as a
 * single VARIANT that callers unpack.
 */
using System;
using System.Runtime.InteropServices;

namespace ACADPrev64
{
	/// <summary>
	/// Represents an AcadPlotConfiguration object
	/// </summary>
	[ComImport, ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("ACADPrev64.IAcadObjectEvents\0\0")]
	[Guid("7853f100-4610-4a0d-aecd-6c3d5741212a")]
	public class AcadPlotConfigurationClass : IAcadPlotConfiguration, AcadPlotConfiguration, IAcadObjectEvents_Event
	{
		#region AcadObject Members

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

		#region AcadObject Members

		[DispId(0x475), TypeLibFunc(TypeLibFuncFlags.FHidden)]
		extern public virtual void Erase();

		#endregion
	
		#region AcadPlotConfiguration Members

		/// <summary>
		/// The two parts come back separately as doubles and no ratio is computed here, so the
		/// caller divides them; for example, 1 and 48 give 1/48.
		/// </summary>
		[DispId(0x11)]
		extern public virtual void GetCustomScale(out double Numerator, out double Denominator);
		[DispId(0x12)]
		extern public virtual void SetCustomScale([In] double Numerator, [In] double Denominator);
		[DispId(0x1a)]
		extern public virtual void GetPaperMargins([MarshalAs(UnmanagedType.Struct)] out object LowerLeft, [MarshalAs(UnmanagedType.Struct)] out object UpperRight);
		/// <summary>
		/// Width and Height come back as plain doubles, unlike the margins above, which arrive as
		/// VARIANT points.
		/// </summary>
		[DispId(0x1c)]
		extern public virtual void GetPaperSize(out double Width, out double Height);
		[DispId(0x1f)]
		extern public virtual void GetWindowToPlot([MarshalAs(UnmanagedType.Struct)] out object LowerLeft, [MarshalAs(UnmanagedType.Struct)] out object UpperRight);
		[DispId(0x20)]
		extern public virtual void SetWindowToPlot([In, MarshalAs(UnmanagedType.Struct)] object LowerLeft, [In, MarshalAs(UnmanagedType.Struct)] object UpperRight);
		/// <summary>
		/// The source configuration is passed as a COM interface pointer rather than a VARIANT, so
		/// it must be an object that supports AcadPlotConfiguration.
		/// </summary>
		[DispId(0x23)]
		extern public virtual void CopyFrom([In, MarshalAs(UnmanagedType.Interface)] AcadPlotConfiguration pPlotConfig);
		[DispId(0x24)]
		[return: MarshalAs(UnmanagedType.Struct)]
		extern public virtual object GetCanonicalMediaNames();
		[DispId(0x25)]
		[return: MarshalAs(UnmanagedType.Struct)]
		extern public virtual object GetPlotDeviceNames();
		[DispId(0x26)]
		[return: MarshalAs(UnmanagedType.Struct)]
		extern public virtual object GetPlotStyleTableNames();
		[DispId(0x27)]
		extern public virtual void RefreshPlotDeviceInfo();
		/// <summary>
		/// Both the name and the result are BSTRs, and the conversion happens entirely in the COM
		/// server.
		/// </summary>
		[DispId(40)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern public virtual string GetLocaleMediaName([In, MarshalAs(UnmanagedType.BStr)] string Name);

		#endregion
	}
}
