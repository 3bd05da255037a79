/*
 * Scales the widths of a ListView's column headers with the container's DPI. Scaling happens once
 * when enabled, then after each container scale by the relative factor.
 */
using System;
using System.Windows.Forms;

namespace Autodesk.Windows.Forms
{
    public static class ListViewExtensions
    {
        private static readonly ControlExtensionDataCollection<ListView, Data> _collection =
            new ControlExtensionDataCollection<ListView, Data>();

        /// <summary>
        /// Both arguments must be non-null. Once the per-view Data has its flag set, further calls
        /// change nothing.
        /// </summary>
        public static void EnableAutoScaleColumnHeader(this ListView listView, ContainerControl container)
        {
            if (listView == null)
                throw new ArgumentNullException("listView");
            if (container == null)
                throw new ArgumentNullException("container");

            _collection.GetCreateData(listView, container).
                EnableAutoScaleColumnHeader();
        }

        private sealed class Data : ControlExtensionDataPost<ListView>
        {
            private bool _enableAutoScaleImage;

            protected internal override void Detach(ListView component)
            {
                _enableAutoScaleImage = false;
                base.Detach(component);
            }

            public void EnableAutoScaleColumnHeader()
            {
                if (_enableAutoScaleImage)
                    return;

                _enableAutoScaleImage = true;
                // Mid-scale enabling skips the absolute factor and leaves the post-scale handler
                // to apply the relative one.
                if (!ParentData.ContainerScaling)
                    ScaleColumnHeader(ParentData.AbsoluteFactor);
            }

            protected override void OnParentPostContainerScale(object sender, ContainerScaleEventArgs e)
            {
                if (_enableAutoScaleImage)
                    ScaleColumnHeader(e.RelativeFactor);
            }

            private void ScaleColumnHeader(ScaleFactor2D factor)
            {
                // Only the horizontal factor is used, because column widths are horizontal; a
                // factor of one skips the loop.
                if (factor.X == ScaleFactor.One)
                    return;

                // Widths are multiplied in place, so successive relative factors compound on the
                // current widths.
                foreach (ColumnHeader item in Component.Columns)
                    item.Width = item.Width * factor.X;
            }
        }
    }
}
