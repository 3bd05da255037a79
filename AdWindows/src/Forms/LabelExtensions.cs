/*
 * Rescales a Label's Bitmap image when the DPI of its container changes. EnableAutoScaleImage gets
 * per-label Data from a shared collection. That Data scales the image once when enabled, then
 * again after each container scale by the relative factor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.Windows.Forms
{
    public static class LabelExtensions
    {
        private static readonly ControlExtensionDataCollection<Label, Data> _collection =
            new ControlExtensionDataCollection<Label, Data>();

        /// <summary>Enables an automatic resizing of all images (with <see cref="Bitmap" /> type) depending on
        /// the current screen DPI. The <paramref name="label" /> and <paramref name="container" />
        /// parameter cannot be null.</summary>
        public static void EnableAutoScaleImage(this Label label, ContainerControl container)
        {
            if (label == null)
                throw new ArgumentNullException("label");
            if (container == null)
                throw new ArgumentNullException("container");

            _collection.GetCreateData(label, container).EnableAutoScaleImage();
        }

        private sealed class Data : ControlExtensionDataPost<Label>
        {
            private bool _enableAutoScaleImage;

            protected internal override void Detach(Label component)
            {
                _enableAutoScaleImage = false;
                base.Detach(component);
            }

            public void EnableAutoScaleImage()
            {
                if (_enableAutoScaleImage)
                    return;

                _enableAutoScaleImage = true;
                // While the parent is already container scaling, the immediate absolute scaling is
                // skipped and the post-scale handler applies the relative factor instead.
                if (!ParentData.ContainerScaling)
                    ScaleImage(ParentData.AbsoluteFactor);
            }

            protected override void OnParentPostContainerScale(object sender, ContainerScaleEventArgs e)
            {
                if (_enableAutoScaleImage)
                    ScaleImage(e.RelativeFactor);
            }

            private void ScaleImage(ScaleFactor2D factor)
            {
                if (factor == ScaleFactor2D.One)
                    return;

                // Only Bitmap images are scaled; a null Image or any other Image type is left as
                // it is.
                if (!(Component.Image is Bitmap bitmap))
                    return;

                // A 32x32 image at factor 1.25 becomes 40x40, and MakeSafe keeps each side at
                // least 1. The old bitmap is disposed only after the label holds the new one.
                Component.Image = new Bitmap(bitmap, factor.Scale(bitmap.Size,
                    ScaleFactorAction.Scale, ScaleFactorRounding.RoundAwayFromZero).MakeSafe(1));
                bitmap.Dispose();
            }
        }
    }
}
