using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Autodesk.Windows.Media;

/// <summary>
/// Stamps diagnostic marks onto a bitmap. Markers only draw when Enabled is set and at least one
/// marker type is on.
/// </summary>
internal sealed class AdaptiveBitmapMarker
{
	/// <summary>
	/// Left/Right and Top/Bottom are bit flags, and the corner values are their OR combinations.
	/// </summary>
	private enum Alignment
	{
		Left = 1,
		Right = 2,
		Top = 4,
		Bottom = 8,
		TopLeft = 5,
		TopRight = 6,
		BottomLeft = 9,
		BottomRight = 0xA
	}

	private const int B = 0;

	private const int G = 1;

	private const int R = 2;

	private const int A = 3;

	private const int _digitWidth = 3;

	private const int _digitHeight = 5;

	/// <summary>
	/// Each 3x5 glyph row uses the high bits of one byte, because the glyph is read as a 1-bit
	/// image with a 1-byte stride. Index 10 is the glyph used when the value is negative.
	/// </summary>
	private static byte[][] _digitData = new byte[11][]
	{
		new byte[5] { 224, 160, 160, 160, 224 },
		new byte[5] { 32, 32, 32, 32, 32 },
		new byte[5] { 224, 32, 224, 128, 224 },
		new byte[5] { 224, 32, 224, 32, 224 },
		new byte[5] { 160, 160, 224, 32, 32 },
		new byte[5] { 224, 128, 224, 32, 224 },
		new byte[5] { 224, 128, 224, 160, 224 },
		new byte[5] { 224, 32, 32, 32, 32 },
		new byte[5] { 224, 160, 224, 160, 224 },
		new byte[5] { 224, 160, 224, 32, 224 },
		new byte[5] { 0, 160, 64, 160, 0 }
	};

	public bool Dpi { get; set; }

	public bool Edge { get; set; }

	public bool Enabled { get; set; }

	public bool EnabledAny => Enabled && (Dpi || Edge || Scale || Size);

	public bool Scale { get; set; }

	public bool Size { get; set; }

	public unsafe BitmapSource Draw(BitmapSource source, Color scaleBackground, ScaleFactor scaleFactor)
	{
		if (!EnabledAny)
		{
			return source;
		}
		if (source == null)
		{
			return null;
		}
		// Drawing writes B, G, R, A bytes directly, so the bitmap must be in Bgra32 first.
		source = AdaptiveBitmapDefault.ConvertFormatA(source);
		if (!(source is WriteableBitmap writeableBitmap))
		{
			writeableBitmap = new WriteableBitmap(source);
		}
		int pixelWidth = writeableBitmap.PixelWidth;
		int pixelHeight = writeableBitmap.PixelHeight;
		int backBufferStride = writeableBitmap.BackBufferStride;
		int num = (writeableBitmap.Format.BitsPerPixel + 7) / 8;
		using (writeableBitmap.LockDisposable(dirtyAll: true))
		{
			byte* ptr = (byte*)(void*)writeableBitmap.BackBuffer;
			if (Dpi)
			{
				// The top-left quarter is painted red. The block is then widened to fit the dpi
				// label, and its lower-right part is made half transparent.
				int num2 = pixelWidth / 4;
				int num3 = pixelHeight / 4;
				for (int i = 0; i < num3; i++)
				{
					for (int j = 0; j < num2; j++)
					{
						byte* num4 = ptr + backBufferStride * i + num * j;
						*num4 = 0;
						num4[1] = 0;
						num4[2] = byte.MaxValue;
						num4[3] = byte.MaxValue;
					}
				}
				DpiValue bitmapDpi = writeableBitmap.DpiValue2D().ToDpiValue();
				(int, int) tuple = Draw(writeableBitmap, Alignment.TopLeft, ToPercent(bitmapDpi.IsValid() ? bitmapDpi.ToScaleFactor() : ScaleFactor.Zero), Colors.Red, Colors.Cyan);
				num2 = Math.Max(num2, tuple.Item1);
				num3 = Math.Max(num3, tuple.Item2);
				// Starting at row 6 or lower keeps the 7-row label from being made transparent.
				for (int k = Math.Max(num3 / 2, 6); k < num3; k++)
				{
					for (int l = num2 / 2; l < num2; l++)
					{
						(ptr + backBufferStride * k + num * l)[3] = 127;
					}
				}
			}
			if (Scale)
			{
				for (int m = pixelHeight * 3 / 4; m < pixelHeight; m++)
				{
					for (int n = pixelWidth * 3 / 4; n < pixelWidth; n++)
					{
						byte* num5 = ptr + backBufferStride * m + num * n;
						*num5 = scaleBackground.B;
						num5[1] = scaleBackground.G;
						num5[2] = scaleBackground.R;
						num5[3] = scaleBackground.A;
					}
				}
				Draw(writeableBitmap, Alignment.BottomRight, ToPercent(scaleFactor), scaleBackground, Color.FromArgb(scaleBackground.A, (byte)(~scaleBackground.R), (byte)(~scaleBackground.G), (byte)(~scaleBackground.B)));
			}
			if (Size)
			{
				// Below 16x14 pixels the numbers would not fit, so the negative-value glyph is
				// drawn instead.
				bool drawBorder = pixelWidth >= 16 && pixelHeight >= 14;
				Draw(writeableBitmap, Alignment.TopRight, drawBorder ? pixelWidth : (-1), Colors.White, Colors.Black);
				Draw(writeableBitmap, Alignment.BottomLeft, drawBorder ? pixelHeight : (-1), Colors.Black, Colors.White);
			}
			if (Edge)
			{
				for (int num6 = 0; num6 < pixelHeight; num6++)
				{
					byte* num7 = ptr + backBufferStride * num6 + num * (pixelWidth - 1);
					*num7 = 0;
					num7[1] = 0;
					num7[2] = byte.MaxValue;
					num7[3] = byte.MaxValue;
				}
				for (int num8 = 0; num8 < pixelWidth; num8++)
				{
					byte* num9 = ptr + backBufferStride * (pixelHeight - 1) + num * num8;
					*num9 = 0;
					num9[1] = 0;
					num9[2] = byte.MaxValue;
					num9[3] = byte.MaxValue;
				}
				for (int num10 = 0; num10 < pixelHeight; num10++)
				{
					byte* num11 = ptr + backBufferStride * num10;
					*num11 = 0;
					num11[1] = byte.MaxValue;
					num11[2] = 0;
					num11[3] = byte.MaxValue;
				}
				for (int num12 = 0; num12 < pixelWidth; num12++)
				{
					byte* num13 = ptr + num * num12;
					*num13 = byte.MaxValue;
					num13[1] = 0;
					num13[2] = 0;
					num13[3] = byte.MaxValue;
				}
			}
		}
		return writeableBitmap;
	}

	/// <summary>
	/// Draws a value in a cell 4 pixels wide per digit and 7 pixels high, with a 1-pixel background
	/// frame. Nothing is drawn if the cell does not fit. The return value is the drawn size, or (0,
	/// 0).
	/// </summary>
	private unsafe static (int Width, int Height) Draw(WriteableBitmap writeable, Alignment alignment, int value, Color background, Color foreground)
	{
		Stack<int> stack = new Stack<int>();
		if (value < 0)
		{
			stack.Push(10);
		}
		else
		{
			// Digits are pushed least significant first, so popping them yields the most
			// significant digit first. Zero still pushes a single digit.
			stack.Push(value % 10);
			while (true)
			{
				value /= 10;
				if (value == 0)
				{
					break;
				}
				stack.Push(value % 10);
			}
		}
		int pixelWidth = writeable.PixelWidth;
		int pixelHeight = writeable.PixelHeight;
		int num = 4 * stack.Count;
		int num2 = 7;
		int num3 = -1;
		int num4 = -1;
		if ((alignment & Alignment.Left) == Alignment.Left)
		{
			num3 = 0;
		}
		else if ((alignment & Alignment.Right) == Alignment.Right)
		{
			num3 = pixelWidth - num;
		}
		if ((alignment & Alignment.Top) == Alignment.Top)
		{
			num4 = 0;
		}
		else if ((alignment & Alignment.Bottom) == Alignment.Bottom)
		{
			num4 = pixelHeight - num2;
		}
		if (pixelWidth < num || pixelHeight < num2 || num3 < 0 || num4 < 0)
		{
			return (Width: 0, Height: 0);
		}
		int backBufferStride = writeable.BackBufferStride;
		int num5 = (writeable.Format.BitsPerPixel + 7) / 8;
		byte* ptr = (byte*)(void*)writeable.BackBuffer;
		for (int i = 0; i < num; i++)
		{
			byte* num6 = ptr + backBufferStride * num4 + num5 * (num3 + i);
			*num6 = background.B;
			num6[1] = background.G;
			num6[2] = background.R;
			num6[3] = background.A;
			num6 = ptr + backBufferStride * (num4 + num2 - 1) + num5 * (num3 + i);
			*num6 = background.B;
			num6[1] = background.G;
			num6[2] = background.R;
			num6[3] = background.A;
		}
		int num7;
		if ((alignment & Alignment.Left) == Alignment.Left)
		{
			for (int j = 1; j < num2 - 1; j++)
			{
				byte* num6 = ptr + backBufferStride * (num4 + j) + num5 * num3;
				*num6 = background.B;
				num6[1] = background.G;
				num6[2] = background.R;
				num6[3] = background.A;
			}
			num7 = num3 + 1;
		}
		else
		{
			num7 = num3;
			if ((alignment & Alignment.Right) == Alignment.Right)
			{
				for (int k = 1; k < num2 - 1; k++)
				{
					byte* num6 = ptr + backBufferStride * (num4 + k) + num5 * (num7 + num - 1);
					*num6 = background.B;
					num6[1] = background.G;
					num6[2] = background.R;
					num6[3] = background.A;
				}
			}
		}
		int num8 = num4 + 1;
		while (true)
		{
			FormatConvertedBitmap formatConvertedBitmap = new FormatConvertedBitmap(BitmapSource.Create(3, 5, writeable.DpiX, writeable.DpiY, PixelFormats.Indexed1, new BitmapPalette(new Color[2] { background, foreground }), _digitData[stack.Pop()], 1), writeable.Format, null, 0.0);
			// The stride is rounded up to a multiple of 4 bytes. For 32 bpp this is 12 bytes.
			int num9 = (3 * formatConvertedBitmap.Format.BitsPerPixel + 31 & -32) / 8;
			for (int l = 0; l < 5; l++)
			{
				formatConvertedBitmap.CopyPixels(new Int32Rect(0, l, 3, 1), (IntPtr)(void*)(ptr + backBufferStride * (num8 + l) + num5 * num7), num9, num9);
			}
			if (stack.Count <= 0)
			{
				break;
			}
			num7 += 3;
			for (int m = 0; m < 5; m++)
			{
				byte* num10 = ptr + backBufferStride * (num8 + m) + num5 * num7;
				*num10 = background.B;
				num10[1] = background.G;
				num10[2] = background.R;
				num10[3] = background.A;
			}
			num7++;
		}
		return (Width: num, Height: num2);
	}

	private static int ToPercent(ScaleFactor value)
	{
		if (value <= ScaleFactor.Zero)
		{
			return -1;
		}
		// This gives tenths of the factor. For example, 1.5 gives 15. Values of 100 or more, and
		// values of zero or less, become -1.
		int num = (int)(10 * value);
		if (num < 100)
		{
			return num;
		}
		return -1;
	}
}
