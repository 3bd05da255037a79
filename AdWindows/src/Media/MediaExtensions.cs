/*
 * Extension helpers for WPF bitmaps, colors and scale types. They read a bitmap's horizontal and
 * vertical dpi as one 2D value and reduce it to a single dpi through a comparer. They also lock a
 * WriteableBitmap behind a disposable, composite one color over another, and convert between scale
 * factors and ScaleTransform.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Autodesk.Windows.Media;

public static class MediaExtensions
{
	public static DpiValue2D DpiValue2D(this BitmapSource bitmap)
	{
		return new DpiValue2D(bitmap.DpiX, bitmap.DpiY);
	}

	/// <summary>
	/// The bitmap is locked right away, and only the returned object's delegate unlocks it. Callers
	/// such as AdaptiveBitmapMarker.Draw therefore wrap it in a using block.
	/// </summary>
	public static IDisposable LockDisposable(this WriteableBitmap bitmap, bool dirtyAll)
	{
		bitmap.Lock();
		return new ManagedDisposable<WriteableBitmap>(delegate(WriteableBitmap bmp)
		{
			if (dirtyAll)
			{
				// Marks the whole bitmap dirty before unlocking, so direct writes to the back
				// buffer become visible.
				bmp.AddDirtyRect(bmp.PixelRect());
			}
			bmp.Unlock();
		}, bitmap);
	}

	public static Int32Rect PixelRect(this BitmapSource bitmap)
	{
		return new Int32Rect(0, 0, bitmap.PixelWidth, bitmap.PixelHeight);
	}

	public static Color Blend(this Color foreground, Color background)
	{
		// The 0 case also avoids a division by zero below, which would happen when both alphas are
		// 0 and resultAlpha comes out as 0.
		switch (foreground.ScA)
		{
		case 0f:
			return background;
		case 1f:
			return foreground;
		default:
		{
			// Alpha compositing of foreground over background. For example, a foreground alpha of
			// 0.5 over an opaque background gives a resulting alpha of 1.
			float resultAlpha = (1f - foreground.ScA) * background.ScA + foreground.ScA;
			// Each channel is the alpha-weighted mix divided by resultAlpha, and the 0.5 rounds to
			// the nearest byte. For example, red 255 at alpha 0.5 over opaque black gives (0.5 ×
			// 255) / 1 + 0.5 = 128.
			foreground.B = (byte)(((1f - foreground.ScA) * background.ScA * background.B + foreground.ScA * foreground.B) / resultAlpha + 0.5f);
			foreground.G = (byte)(((1f - foreground.ScA) * background.ScA * background.G + foreground.ScA * foreground.G) / resultAlpha + 0.5f);
			foreground.R = (byte)(((1f - foreground.ScA) * background.ScA * background.R + foreground.ScA * foreground.R) / resultAlpha + 0.5f);
			foreground.ScA = resultAlpha;
			return foreground;
		}
		}
	}

	public static DpiValue DpiValue(this BitmapSource bitmap)
	{
		// The default comparer decides how DpiX and DpiY collapse into one value.
		return bitmap.DpiValue(DpiValueComparer.Default);
	}

	public static DpiValue DpiValue(this BitmapSource bitmap, DpiValueComparer comparer)
	{
		return bitmap.DpiValue2D().ToDpiValue(comparer);
	}

	public static BitmapSource Scale(this BitmapSource bitmap, Size targetSize)
	{
		// The factors come from DIP sizes, not pixel counts. An exact 1:1 size returns the same
		// instance.
		ScaleFactor2D scaleFactor2D = new ScaleFactor2D(targetSize.Width / bitmap.Width, targetSize.Height / bitmap.Height);
		if (scaleFactor2D == ScaleFactor2D.One)
		{
			return bitmap;
		}
		return new TransformedBitmap(bitmap, scaleFactor2D.ToScaleTransform());
	}

	public static Size Size(this ImageSource image)
	{
		return new Size(image.Width, image.Height);
	}

	public static ScaleFactor2D ToScaleFactor2D(this ScaleTransform transform)
	{
		return new ScaleFactor2D(transform.ScaleX, transform.ScaleY);
	}

	public static ScaleTransform ToScaleTransform(this ScaleFactor factor)
	{
		// The same factor is applied to both axes.
		return new ScaleTransform((double)factor, (double)factor);
	}

	public static ScaleTransform ToScaleTransform(this ScaleFactor2D factor)
	{
		return new ScaleTransform((double)factor.X, (double)factor.Y);
	}
}
