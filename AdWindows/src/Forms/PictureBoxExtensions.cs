/*
 * Rescales a PictureBox's Bitmap image with its container's DPI. The per-control Data, taken from
 * a shared collection, scales the image once when enabled and again after every container scale,
 * using the relative factor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.Windows.Forms
{
    public static class PictureBoxExtensions
    {
        private static readonly ControlExtensionDataCollection<PictureBox, Data> _collection =
            new ControlExtensionDataCollection<PictureBox, Data>();

        /// <summary>Enables an automatic resizing of all images (with <see cref="Bitmap" /> type) depending on
        /// the current screen DPI. The <paramref name="pictureBox" /> and <paramref name="container" />
        /// parameters cannot be null.</summary>
        public static void EnableAutoScaleImage(this PictureBox pictureBox, ContainerControl container)
        {
            if (pictureBox == null)
                throw new ArgumentNullException("pictureBox");
            if (container == null)
                throw new ArgumentNullException("container");

            _collection.GetCreateData(pictureBox, container).EnableAutoScaleImage();
        }

        private sealed class Data : ControlExtensionDataPost<PictureBox>
        {
            private bool _enableAutoScaleImage;

            protected internal override void Detach(PictureBox component)
            {
                _enableAutoScaleImage = false;
                base.Detach(component);
            }

            public void EnableAutoScaleImage()
            {
                if (_enableAutoScaleImage)
                    return;

                _enableAutoScaleImage = true;
                // If the parent is in the middle of container scaling, only the relative factor
                // from the post-scale handler is applied.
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
                // A factor of one needs no new bitmap.
                if (factor == ScaleFactor2D.One)
                    return;

                // A null Image and images that are not Bitmap are skipped.
                if (!(Component.Image is Bitmap bitmap))
                    return;

                // A 48x48 image at factor 1.5 becomes 72x72, with each side at least 1. The
                // previous bitmap is disposed after the control has switched to the new one.
                Component.Image = new Bitmap(bitmap, factor.Scale(bitmap.Size,
                    ScaleFactorAction.Scale, ScaleFactorRounding.RoundAwayFromZero).MakeSafe(1));
                bitmap.Dispose();
            }
        }
    }
}
