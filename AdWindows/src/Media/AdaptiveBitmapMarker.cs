/*
 * Draws diagnostic annotations onto a bitmap: a red DPI patch with a number at top-left, a scale
 * patch with a number at bottom-right, the width and height at two corners, and coloured edge
 * lines. Draw converts to Bgra32 and writes straight into the WriteableBitmap back buffer under a
 * lock. It calls the private Draw overload to render numbers from a small built-in digit font.
 * Each annotation has its own flag, and Enabled gates them all.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Autodesk.Windows.Media;

internal sealed class AdaptiveBitmapMarker
{
	/// <summary>
	/// Horizontal and vertical bits combine, for example TopRight = Top (4) | Right (2) = 6. The
	/// label drawer tests each bit separately.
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

	/// <summary>
	/// Byte offsets of the channels within a Bgra32 pixel.
	/// </summary>
	private const int B = 0;

	private const int G = 1;

	private const int R = 2;

	private const int A = 3;

	/// <summary>
	/// Each _digitData entry holds one byte per glyph row, read as 1-bit indexed pixels with a
	/// stride of 1. The entry at index 10 is drawn for negative values.
	/// </summary>
	private const int _digitWidth = 3;

	private const int _digitHeight = 5;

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

	/// <summary>
	/// True only when Enabled is set and at least one annotation flag is on.
	/// </summary>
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
		// Bgra32 guarantees four bytes per pixel in B, G, R, A order, which the channel constants
		// rely on.
		source = AdaptiveBitmapDefault.ConvertFormatA(source);
		if (!(source is WriteableBitmap writeableBitmap))
		{
			// A source that is not writeable is copied into a new WriteableBitmap. A
			// WriteableBitmap already in Bgra32 is modified in place.
			writeableBitmap = new WriteableBitmap(source);
		}
		int pixelWidth = writeableBitmap.PixelWidth;
		int pixelHeight = writeableBitmap.PixelHeight;
		int backBufferStride = writeableBitmap.BackBufferStride;
		// Rounds bits up to whole bytes, so 32 bits gives 4.
		int bytesPerPixel = (writeableBitmap.Format.BitsPerPixel + 7) / 8;
		using (writeableBitmap.LockDisposable(dirtyAll: true))
		{
			byte* ptr = (byte*)(void*)writeableBitmap.BackBuffer;
			if (Dpi)
			{
				// For example, a 32x32 bitmap gets an 8x8 red square.
				int markWidth = pixelWidth / 4;
				int markHeight = pixelHeight / 4;
				for (int i = 0; i < markHeight; i++)
				{
					for (int j = 0; j < markWidth; j++)
					{
						byte* pixel = ptr + backBufferStride * i + bytesPerPixel * j;
						pixel[B] = 0;
						pixel[G] = 0;
						pixel[R] = byte.MaxValue;
						pixel[A] = byte.MaxValue;
					}
				}
				DpiValue bitmapDpi = writeableBitmap.DpiValue2D().ToDpiValue();
				(int, int) labelSize = Draw(writeableBitmap, Alignment.TopLeft, ToPercent(bitmapDpi.IsValid() ? bitmapDpi.ToScaleFactor() : ScaleFactor.Zero), Colors.Red, Colors.Cyan);
				// The patch grows to the label size if the label is larger. The lower-right
				// quarter then gets alpha 127. Starting no higher than row 6 leaves the label's
				// digit rows, 1 to 5, opaque.
				markWidth = Math.Max(markWidth, labelSize.Item1);
				markHeight = Math.Max(markHeight, labelSize.Item2);
				for (int k = Math.Max(markHeight / 2, 6); k < markHeight; k++)
				{
					for (int l = markWidth / 2; l < markWidth; l++)
					{
						(ptr + backBufferStride * k + bytesPerPixel * l)[A] = 127;
					}
				}
			}
			if (Scale)
			{
				// This is the bottom-right quarter, for example rows and columns 24 to 31 of a
				// 32x32 bitmap.
				for (int m = pixelHeight * 3 / 4; m < pixelHeight; m++)
				{
					for (int n = pixelWidth * 3 / 4; n < pixelWidth; n++)
					{
						byte* pixel = ptr + backBufferStride * m + bytesPerPixel * n;
						pixel[B] = scaleBackground.B;
						pixel[G] = scaleBackground.G;
						pixel[R] = scaleBackground.R;
						pixel[A] = scaleBackground.A;
					}
				}
				// The digits use the bitwise complement of the background colour for contrast,
				// with the same alpha.
				Draw(writeableBitmap, Alignment.BottomRight, ToPercent(scaleFactor), scaleBackground, Color.FromArgb(scaleBackground.A, (byte)(~scaleBackground.R), (byte)(~scaleBackground.G), (byte)(~scaleBackground.B)));
			}
			if (Size)
			{
				// Labels are 7 pixels tall. Below 16x14, the negative glyph is drawn in place of
				// the width and height.
				bool numbersFit = pixelWidth >= 16 && pixelHeight >= 14;
				Draw(writeableBitmap, Alignment.TopRight, numbersFit ? pixelWidth : (-1), Colors.White, Colors.Black);
				Draw(writeableBitmap, Alignment.BottomLeft, numbersFit ? pixelHeight : (-1), Colors.Black, Colors.White);
			}
			// Edges are drawn last so they stay visible over the patches: right and bottom in red,
			// then left in green, then top in blue. A shared corner takes the later colour, so the
			// top-left pixel ends blue and the bottom-left ends green.
			if (Edge)
			{
				for (int row = 0; row < pixelHeight; row++)
				{
					byte* pixel = ptr + backBufferStride * row + bytesPerPixel * (pixelWidth - 1);
					pixel[B] = 0;
					pixel[G] = 0;
					pixel[R] = byte.MaxValue;
					pixel[A] = byte.MaxValue;
				}
				for (int column = 0; column < pixelWidth; column++)
				{
					byte* pixel = ptr + backBufferStride * (pixelHeight - 1) + bytesPerPixel * column;
					pixel[B] = 0;
					pixel[G] = 0;
					pixel[R] = byte.MaxValue;
					pixel[A] = byte.MaxValue;
				}
				for (int row = 0; row < pixelHeight; row++)
				{
					byte* pixel = ptr + backBufferStride * row;
					pixel[B] = 0;
					pixel[G] = byte.MaxValue;
					pixel[R] = 0;
					pixel[A] = byte.MaxValue;
				}
				for (int column = 0; column < pixelWidth; column++)
				{
					byte* pixel = ptr + bytesPerPixel * column;
					pixel[B] = byte.MaxValue;
					pixel[G] = 0;
					pixel[R] = 0;
					pixel[A] = byte.MaxValue;
				}
			}
		}
		return writeableBitmap;
	}

	private unsafe static (int Width, int Height) Draw(WriteableBitmap writeable, Alignment alignment, int value, Color background, Color foreground)
	{
		// Digits are pushed least significant first so that popping yields them left to right. For
		// example, 150 pushes 0, 5, 1 and pops 1, 5, 0.
		Stack<int> stack = new Stack<int>();
		if (value < 0)
		{
			stack.Push(10);
		}
		else
		{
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
		// Each digit takes 3 columns plus 1 separator or border column, and a 1-pixel border sits
		// above and below. So 3 digits need a 12x7 cell.
		int cellWidth = 4 * stack.Count;
		int cellHeight = 7;
		int cellLeft = -1;
		int cellTop = -1;
		if ((alignment & Alignment.Left) == Alignment.Left)
		{
			cellLeft = 0;
		}
		else if ((alignment & Alignment.Right) == Alignment.Right)
		{
			cellLeft = pixelWidth - cellWidth;
		}
		if ((alignment & Alignment.Top) == Alignment.Top)
		{
			cellTop = 0;
		}
		else if ((alignment & Alignment.Bottom) == Alignment.Bottom)
		{
			cellTop = pixelHeight - cellHeight;
		}
		// A label that does not fit, or an alignment missing a horizontal or vertical bit, is
		// skipped and reports size 0.
		if (pixelWidth < cellWidth || pixelHeight < cellHeight || cellLeft < 0 || cellTop < 0)
		{
			return (Width: 0, Height: 0);
		}
		int backBufferStride = writeable.BackBufferStride;
		int bytesPerPixel = (writeable.Format.BitsPerPixel + 7) / 8;
		byte* ptr = (byte*)(void*)writeable.BackBuffer;
		for (int i = 0; i < cellWidth; i++)
		{
			byte* pixel = ptr + backBufferStride * cellTop + bytesPerPixel * (cellLeft + i);
			pixel[B] = background.B;
			pixel[G] = background.G;
			pixel[R] = background.R;
			pixel[A] = background.A;
			pixel = ptr + backBufferStride * (cellTop + cellHeight - 1) + bytesPerPixel * (cellLeft + i);
			pixel[B] = background.B;
			pixel[G] = background.G;
			pixel[R] = background.R;
			pixel[A] = background.A;
		}
		int digitLeft;
		// Left-aligned cells put the border column at the cell's left with digits starting one
		// column in. Right-aligned cells put it at the cell's last column.
		if ((alignment & Alignment.Left) == Alignment.Left)
		{
			for (int j = 1; j < cellHeight - 1; j++)
			{
				byte* pixel = ptr + backBufferStride * (cellTop + j) + bytesPerPixel * cellLeft;
				pixel[B] = background.B;
				pixel[G] = background.G;
				pixel[R] = background.R;
				pixel[A] = background.A;
			}
			digitLeft = cellLeft + 1;
		}
		else
		{
			digitLeft = cellLeft;
			if ((alignment & Alignment.Right) == Alignment.Right)
			{
				for (int k = 1; k < cellHeight - 1; k++)
				{
					byte* pixel = ptr + backBufferStride * (cellTop + k) + bytesPerPixel * (digitLeft + cellWidth - 1);
					pixel[B] = background.B;
					pixel[G] = background.G;
					pixel[R] = background.R;
					pixel[A] = background.A;
				}
			}
		}
		int digitTop = cellTop + 1;
		while (true)
		{
			FormatConvertedBitmap formatConvertedBitmap = new FormatConvertedBitmap(BitmapSource.Create(_digitWidth, _digitHeight, writeable.DpiX, writeable.DpiY, PixelFormats.Indexed1, new BitmapPalette(new Color[2] { background, foreground }), _digitData[stack.Pop()], 1), writeable.Format, null, 0.0);
			// Rounds the row stride up to a 4-byte boundary. Three Bgra32 pixels are 96 bits,
			// which gives 12 bytes.
			int digitStride = (_digitWidth * formatConvertedBitmap.Format.BitsPerPixel + 31 & -32) / 8;
			for (int l = 0; l < _digitHeight; l++)
			{
				// Glyph rows are copied one at a time because back-buffer rows are
				// backBufferStride apart, not digitStride.
				formatConvertedBitmap.CopyPixels(new Int32Rect(0, l, _digitWidth, 1), (IntPtr)(void*)(ptr + backBufferStride * (digitTop + l) + bytesPerPixel * digitLeft), digitStride, digitStride);
			}
			if (stack.Count <= 0)
			{
				break;
			}
			// Every digit except the last is followed by a one-column background separator.
			digitLeft += _digitWidth;
			for (int m = 0; m < _digitHeight; m++)
			{
				byte* pixel = ptr + backBufferStride * (digitTop + m) + bytesPerPixel * digitLeft;
				pixel[B] = background.B;
				pixel[G] = background.G;
				pixel[R] = background.R;
				pixel[A] = background.A;
			}
			digitLeft++;
		}
		return (Width: cellWidth, Height: cellHeight);
	}

	private static int ToPercent(ScaleFactor value)
	{
		// Zero, negative values and values whose tenths reach 100 give -1, which draws the
		// negative glyph. Other values are shown in tenths, so 1.5 shows as 15.
		if (value <= ScaleFactor.Zero)
		{
			return -1;
		}
		int tenths = (int)(10 * value);
		if (tenths < 100)
		{
			return tenths;
		}
		return -1;
	}
}
