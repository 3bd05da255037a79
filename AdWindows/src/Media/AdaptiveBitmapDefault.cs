/*
 * Shared settings and helpers for the adaptive bitmap code. It holds the DPI and size comparers,
 * the 32-bit formats used for pixel work, the metadata tag numbers, the reverse DPI order used by
 * DpiCollection, and the marker configuration. The conversion helpers bring bitmaps into Bgr32 or
 * Bgra32 and re-stamp their DPI so pixels can be copied directly.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Autodesk.Windows.Media;

internal static class AdaptiveBitmapDefault
{
	public static DpiValueComparer Dpi { get; } = DpiValueComparer.Default;

	public static SizeComparer Size { get; } = SizeComparer.Default;

	public static PixelFormat Format { get; } = PixelFormats.Bgr32;

	public static PixelFormat FormatA { get; } = PixelFormats.Bgra32;

	public static int VersionTag { get; } = 65196;

	public static byte[] VersionValue { get; } = new byte[8] { 65, 65, 66, 0, 90, 215, 155, 210 };

	public static int ThemeTag { get; } = 65312;

	public static Comparer<DpiValue> DpiReverse { get; } = DpiValueComparer.Default.ToReverse();

	/// <summary>
	/// Enabled is false, so Marker.Draw returns bitmaps unchanged whatever the other flags say.
	/// </summary>
	public static AdaptiveBitmapMarker Marker { get; } = new AdaptiveBitmapMarker
	{
		Dpi = false,
		Edge = true,
		Enabled = false,
		Scale = true,
		Size = false
	};

	public static BitmapSource ConvertDpi(BitmapSource source, DpiValue2D dpi)
	{
		if (source == null || !dpi.IsValid(Dpi))
		{
			return source;
		}
		// Normalizing to a 32-bit format first gives the new bitmap the same layout as the source.
		// Raw pixels then copy across unchanged, and only the DPI metadata differs.
		source = ConvertFormat(source);
		int pixelWidth = source.PixelWidth;
		int pixelHeight = source.PixelHeight;
		WriteableBitmap writeableBitmap = new WriteableBitmap(pixelWidth, pixelHeight, dpi.X, dpi.Y, source.Format, null);
		int backBufferStride = writeableBitmap.BackBufferStride;
		using (writeableBitmap.LockDisposable(dirtyAll: true))
		{
			// Int32Rect.Empty copies the whole source. The buffer size is the destination stride
			// times its height.
			source.CopyPixels(Int32Rect.Empty, writeableBitmap.BackBuffer, backBufferStride * pixelHeight, backBufferStride);
		}
		return writeableBitmap;
	}

	public static BitmapSource ConvertFormat(BitmapSource source)
	{
		// Bgra32 sources are kept as they are alongside Bgr32, so alpha is not stripped.
		if (source == null || source.Format == FormatA || source.Format == Format)
		{
			return source;
		}
		return new FormatConvertedBitmap(source, Format, null, 0.0);
	}

	public static BitmapSource ConvertFormatA(BitmapSource source)
	{
		if (source == null || source.Format == FormatA)
		{
			return source;
		}
		return new FormatConvertedBitmap(source, FormatA, null, 0.0);
	}

	public static string ConvertTag(int tag)
	{
		// Builds a WIC metadata query path in which doubled braces are literal. For example, 65312
		// yields "/ifd/{ushort=65312}".
		return FormattableString.Invariant(FormattableStringFactory.Create("/ifd/{{ushort={0}}}", tag));
	}
}
