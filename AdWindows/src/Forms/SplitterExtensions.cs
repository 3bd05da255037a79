/*
 * Extension methods for WinForms splitters: one keeps a splitter's MinSize and MinExtra in step
 * with its container's scaling, the other sets a resize cursor that matches the dock direction.
 * Per-splitter state lives in a Data object, fetched from a static collection keyed by splitter
 * and container. That object reacts to the parent's post-scale event with the relative factor, so
 * successive scalings compound.
 */
using System;
using System.Windows.Forms;

namespace Autodesk.Windows.Forms;

public static class SplitterExtensions
{
	private sealed class Data : ControlExtensionDataPost<Splitter>
	{
		private bool _enableAutoScaleMin;

		protected internal override void Detach(Splitter component)
		{
			// Clearing the flag means Data that is attached again starts unscaled and needs
			// EnableAutoScaleMin once more.
			_enableAutoScaleMin = false;
			base.Detach(component);
		}

		public void EnableAutoScaleMin()
		{
			// The flag keeps repeated calls from multiplying the minimums again by the absolute
			// factor.
			if (!_enableAutoScaleMin)
			{
				_enableAutoScaleMin = true;
				// When the container is not scaling, the splitter catches up at once with the
				// accumulated absolute factor. During a scale, the post-scale handler applies the
				// factor instead.
				if (!base.ParentData.ContainerScaling)
				{
					ScaleMin(base.ParentData.AbsoluteFactor);
				}
			}
		}

		protected override void OnParentPostContainerScale(object sender, ContainerScaleEventArgs e)
		{
			if (_enableAutoScaleMin)
			{
				// The relative factor is used because MinExtra and MinSize already include earlier
				// scalings. For example, going from 1.5 to 2 multiplies by about 1.33, not by 2.
				ScaleMin(e.RelativeFactor);
			}
		}

		private void ScaleMin(ScaleFactor2D factor)
		{
			if (!(factor == ScaleFactor2D.One))
			{
				// Left- or right-docked splitters size along X, so only the X factor applies. All
				// other docks use Y.
				ScaleFactor value = (Vertical(base.Component) ? factor.X : factor.Y);
				base.Component.MinExtra *= value;
				base.Component.MinSize *= value;
			}
		}

		public static void UseSystemSizeCursor(Splitter splitter)
		{
			// Any dock other than Left or Right, including Fill and None, gets SizeNS.
			splitter.Cursor = (Vertical(splitter) ? Cursors.SizeWE : Cursors.SizeNS);
		}

		private static bool Vertical(Splitter splitter)
		{
			DockStyle dock = splitter.Dock;
			if (dock == DockStyle.Left || dock == DockStyle.Right)
			{
				return true;
			}
			return false;
		}
	}

	private static readonly ControlExtensionDataCollection<Splitter, Data> _collection = new ControlExtensionDataCollection<Splitter, Data>();

	public static void EnableAutoScaleMin(this Splitter splitter, ContainerControl container)
	{
		if (splitter == null)
		{
			throw new ArgumentNullException("splitter");
		}
		if (container == null)
		{
			throw new ArgumentNullException("container");
		}
		_collection.GetCreateData(splitter, container).EnableAutoScaleMin();
	}

	public static void UseSystemSizeCursor(this Splitter splitter)
	{
		if (splitter == null)
		{
			throw new ArgumentNullException("splitter");
		}
		Data.UseSystemSizeCursor(splitter);
	}
}
