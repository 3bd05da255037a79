using System.Windows.Forms;
using AdCommon;
using DevExpress.XtraBars;
using EModelViewer;
using DwfCtl;
using Connectivity.EDMDwfWrapper.Properties;

namespace Connectivity.EDMDwfWrapper
{
	#region Enumerators

	/// <summary>
	/// Types of markups available.
	/// </summary>
	public enum MakupType
	{
		/// <summary>
		/// Textual markup.
		/// </summary>
		Text,
		/// <summary>
		/// Draw freehand rectangle.
		/// </summary>
		FreehandRectangle,
		/// <summary>
		/// Draw rectangle higter.
		/// </summary>
		RectangleHighter,
		/// <summary>
		/// Draw a line segment.
		/// </summary>
		Line,
		/// <summary>
		/// Draw area markup.
		/// </summary>
		Area,
		/// <summary>
		/// Draw cloud rectangle.
		/// </summary>
		CloudRectangle,
		/// <summary>
		/// Dimension markup.
		/// </summary>
		Dimension,
		/// <summary>
		/// Draw stamps.
		/// </summary>
		Stamps,
		/// <summary>
		/// No Markup
		/// </summary>
		None
	}
	#endregion
}
