/*
 * Exposes the plot COM object through a ComImport class, so each extern call below goes straight
 * to the COM server by its DispId and carries no managed logic.
 */
using System;
using System.Runtime.InteropServices;

namespace ACADPrev64
{
	/// <summary>
	/// Represents an AcadPlot object
	/// </summary>
	[ComImport]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("DD5C71F1-3DA4-4572-9A62-0732CD9868B9")]
	public class AcadPlotClass : IAcadPlot, AcadPlot
	{
		#region AcadPlot Members

		[DispId(0x60020007)]
		extern public virtual void DisplayPlotPreview([In] AcPreviewMode Preview);
		/// <summary>
		/// plotConfig is optional in the COM signature and crosses as a VARIANT; the bool result is
		/// whatever the server returns.
		/// </summary>
		[DispId(0x60020008)]
		extern public virtual bool PlotToFile([In, MarshalAs(UnmanagedType.BStr)] string plotFile, [In, Optional, MarshalAs(UnmanagedType.Struct)] object plotConfig);
		[DispId(0x60020009)]
		extern public virtual bool PlotToDevice([In, Optional, MarshalAs(UnmanagedType.Struct)] object plotConfig);
		[DispId(0x6002000a)]
		extern public virtual void SetLayoutsToPlot([In, MarshalAs(UnmanagedType.Struct)] object layoutList);
		[DispId(0x6002000b)]
		extern public virtual void StartBatchMode([In] int entryCount);
		extern public virtual int NumberOfCopies { get; set; }

		#endregion
	}
}
