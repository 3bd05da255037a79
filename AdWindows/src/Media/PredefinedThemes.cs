/*
 * Maps the names Dark and Light, ignoring case, to fixed theme GUIDs. Any other string, including
 * null, gives Guid.Empty.
 */
using System;

namespace Autodesk.Windows.Media;

internal static class PredefinedThemes
{
	public static readonly Guid Dark = new Guid("8B639CE3-10AB-4AC8-9E69-7BE8B39D00EF");

	public static readonly Guid Light = new Guid("697CBF96-E5CF-4191-BE8D-2FCDCA252BEB");

	public static Guid Convert(string source)
	{
		if ("Dark".Equals(source, StringComparison.OrdinalIgnoreCase))
		{
			return Dark;
		}
		if ("Light".Equals(source, StringComparison.OrdinalIgnoreCase))
		{
			return Light;
		}
		return Guid.Empty;
	}
}
