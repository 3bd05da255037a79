/*
 * A WPF BitmapSource that loads an image from a stream or URI through AdaptiveBitmapCore and
 * selects the frame for the system DPI. Every pixel and metadata query is forwarded to the
 * resulting bitmap in _source. Setting UriSource or StreamSource runs a change callback that
 * rebuilds _source. URI loads go through a static cache of weak references, so the same resolved
 * URI reuses one decoded bitmap while it is still alive. The marker pass may overlay annotations
 * before the result is stored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Autodesk.Windows.Media;

public sealed class AdaptiveBitmap : BitmapSource, IUriContext
{
	private static class Cache
	{
		/// <summary>
		/// Weak references let cached bitmaps be collected when nothing else holds them. Dead
		/// entries are removed lazily in Get.
		/// </summary>
		private static readonly Dictionary<Uri, WeakReference<BitmapSource>> _cache = new Dictionary<Uri, WeakReference<BitmapSource>>();

		public static void Add(Uri uri, BitmapSource bitmap)
		{
			_cache[uri] = new WeakReference<BitmapSource>(bitmap);
		}

		public static BitmapSource Get(Uri uri)
		{
			if (_cache.TryGetValueOrDefault(uri) is WeakReference<BitmapSource> weakReference)
			{
				if (weakReference.TryGetTarget(out var target))
				{
					return target;
				}
				_cache.Remove(uri);
			}
			return null;
		}
	}

	private BitmapSource _source;

	public Uri BaseUri { get; set; }

	/// <summary>
	/// These overrides all read _source, so it must be assigned before any of them is used.
	/// </summary>
	public override double DpiX => _source.DpiX;

	public override double DpiY => _source.DpiY;

	public override PixelFormat Format => _source.Format;

	public override BitmapPalette Palette => _source.Palette;

	public override int PixelHeight => _source.PixelHeight;

	public override int PixelWidth => _source.PixelWidth;

	public Stream StreamSource
	{
		get
		{
			return (Stream)GetValue(StreamSourceProperty);
		}
		set
		{
			SetValue(StreamSourceProperty, value);
		}
	}

	public Uri UriSource
	{
		get
		{
			return (Uri)GetValue(UriSourceProperty);
		}
		set
		{
			SetValue(UriSourceProperty, value);
		}
	}

	/// <summary>
	/// The accessors discard handlers, so subscribers are never notified.
	/// </summary>
	public override event EventHandler<ExceptionEventArgs> DecodeFailed
	{
		add
		{
		}
		remove
		{
		}
	}

	public static readonly DependencyProperty StreamSourceProperty = DependencyProperty.Register("StreamSource", typeof(Stream), typeof(AdaptiveBitmap), new FrameworkPropertyMetadata(delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		((AdaptiveBitmap)d).OnStreamSourceChanged(e);
	}));

	public static readonly DependencyProperty UriSourceProperty = DependencyProperty.Register("UriSource", typeof(Uri), typeof(AdaptiveBitmap), new FrameworkPropertyMetadata(delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		((AdaptiveBitmap)d).OnUriSourceChanged(e);
	}));

	public AdaptiveBitmap()
	{
		// Starts with an empty BitmapImage so the forwarding members have an object to use before
		// a source is assigned.
		_source = new BitmapImage();
	}

	public AdaptiveBitmap(Stream streamSource)
	{
		StreamSource = streamSource;
	}

	public AdaptiveBitmap(Uri uriSource)
	{
		UriSource = uriSource;
	}

	protected override Freezable CreateInstanceCore()
	{
		return new AdaptiveBitmap();
	}

	public override void CopyPixels(Array pixels, int stride, int offset)
	{
		_source.CopyPixels(pixels, stride, offset);
	}

	public override void CopyPixels(Int32Rect sourceRect, Array pixels, int stride, int offset)
	{
		_source.CopyPixels(sourceRect, pixels, stride, offset);
	}

	public override void CopyPixels(Int32Rect sourceRect, IntPtr buffer, int bufferSize, int stride)
	{
		_source.CopyPixels(sourceRect, buffer, bufferSize, stride);
	}

	private void OnStreamSourceChanged(DependencyPropertyChangedEventArgs e)
	{
		// A null or non-Stream value resets to an empty bitmap instead of keeping the previous
		// image.
		if (!(e.NewValue is Stream stream))
		{
			_source = new BitmapImage();
			return;
		}
		AdaptiveBitmapCore bitmapCore = new AdaptiveBitmapCore();
		bitmapCore.Add(stream);
		// Get selects the frame for the system DPI and sets CurrentBitmap and CurrentScale. The
		// marker reads both of them.
		bitmapCore.Get();
		// Stream results are not cached, because there is no URI to key them by.
		_source = AdaptiveBitmapDefault.Marker.Draw(bitmapCore.CurrentBitmap, Colors.Cyan, bitmapCore.CurrentScale);
	}

	private void OnUriSourceChanged(DependencyPropertyChangedEventArgs e)
	{
		if (!(e.NewValue is Uri uri))
		{
			_source = new BitmapImage();
			return;
		}
		// Relative URIs are resolved against BaseUri, the IUriContext value, so the cache key
		// reflects the resolved location.
		if (BaseUri != null)
		{
			uri = new Uri(BaseUri, uri);
		}
		if (Cache.Get(uri) is BitmapSource bitmapSource)
		{
			_source = bitmapSource;
			return;
		}
		AdaptiveBitmapCore bitmapCore = new AdaptiveBitmapCore();
		bitmapCore.Add(uri);
		bitmapCore.Get();
		bitmapSource = AdaptiveBitmapDefault.Marker.Draw(bitmapCore.CurrentBitmap, Colors.Cyan, bitmapCore.CurrentScale);
		// The marked bitmap is cached, so later hits return it without decoding or marking again.
		Cache.Add(uri, bitmapSource);
		_source = bitmapSource;
	}
}
