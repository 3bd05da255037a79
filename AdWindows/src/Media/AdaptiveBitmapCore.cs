/*
 * Collects candidate image frames and picks the one that best suits the system DPI. Frames are
 * grouped by pixel size, and each group keys its frames by DPI in DpiReverse order. A derived
 * class feeds IFrame implementations through Add. Get then chooses a frame from the first size
 * group, records the scale that was needed, and stores the result in CurrentBitmap. A null
 * collection marks the core as sealed, and then Add and Get do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Autodesk.Windows.Media;

internal class AdaptiveBitmapCore<T> where T : class
{
	private sealed class DpiCollection : SortedDictionary<DpiValue, IFrame>
	{
		public Size Size { get; }

		public DpiCollection(Size size)
			: base(AdaptiveBitmapDefault.DpiReverse)
		{
			Size = size;
		}

		public KeyValuePair<DpiValue, IFrame> Get(DpiValue dpi)
		{
			// This invalid key with a null frame is returned when the group is empty.
			KeyValuePair<DpiValue, IFrame> result = new KeyValuePair<DpiValue, IFrame>(DpiValue.Invalid, null);
			foreach (KeyValuePair<DpiValue, IFrame> item in this)
			{
				// Entries are visited in comparer order. Once one is held, the loop stops when dpi
				// sorts before the next key. The result is the last key sorting at or before dpi,
				// or the first entry if dpi sorts before every key.
				if (result.Value != null && base.Comparer.Compare(dpi, item.Key) < 0)
				{
					break;
				}
				result = item;
			}
			return result;
		}
	}

	private sealed class SizeCollection : List<DpiCollection>
	{
		public SizeCollection()
			: base(1)
		{
		}
	}

	protected interface IFrame
	{
		DpiValue Dpi { get; }

		PixelFormat Format { get; }

		Size Size { get; }

		T Get();

		T Get(ScaleFactor scale, DpiValue dpi);
	}

	private SizeCollection _collection = new SizeCollection();

	public bool IsSealed => _collection == null;

	public T CurrentBitmap { get; private set; }

	public ScaleFactor CurrentScale { get; private set; }

	protected void Add(IFrame frame)
	{
		if (IsSealed)
		{
			return;
		}
		Size size = frame.Size;
		if (!AdaptiveBitmapDefault.Size.IsValid(size))
		{
			return;
		}
		DpiValue dpi = frame.Dpi;
		if (dpi.IsValid())
		{
			// Frames whose sizes are equal under SizeComparer share one DPI group. A new size
			// appends a new group.
			DpiCollection dpiCollection = _collection.FirstOrDefault((DpiCollection i) => AdaptiveBitmapDefault.Size.Equals(i.Size, size));
			if (dpiCollection == null)
			{
				dpiCollection = new DpiCollection(size);
				_collection.Add(dpiCollection);
			}
			if (!(dpiCollection.TryGetValueOrDefault(dpi) is IFrame frame2))
			{
				dpiCollection.Add(dpi, frame);
			}
			else if (frame.Format.BitsPerPixel > frame2.Format.BitsPerPixel)
			{
				dpiCollection[dpi] = frame;
			}
		}
	}

	public void Get()
	{
		// Selection happens only until a non-null bitmap is chosen; later calls keep it.
		if (!IsSealed && CurrentBitmap == null)
		{
			CurrentBitmap = Get(DpiValue.System);
		}
	}

	private T Get(DpiValue dpi)
	{
		if (_collection.Count == 0)
		{
			return null;
		}
		// Only the first size group is consulted. Frames of other sizes are stored but never
		// chosen here.
		KeyValuePair<DpiValue, IFrame> keyValuePair = _collection[0].Get(dpi);
		if (keyValuePair.Value == null)
		{
			return null;
		}
		// An exact DPI match needs no rescaling, so the frame's own bitmap is returned at scale
		// one. Otherwise the frame is asked for a bitmap rescaled by the factor derived from the
		// two DPIs.
		if (AdaptiveBitmapDefault.Dpi.Equals(dpi, keyValuePair.Key))
		{
			CurrentScale = ScaleFactor.One;
			return keyValuePair.Value.Get();
		}
		CurrentScale = dpi.ToScaleFactor(keyValuePair.Key);
		return keyValuePair.Value.Get(CurrentScale, dpi);
	}
}
