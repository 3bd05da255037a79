/*
 * Makes a button's bitmap image follow its container's scale. The extension method gets per-button
 * data tied to the container through a shared collection. Once enabled, that data resizes the
 * image straight away to the container's absolute factor. On each later post-scale event it
 * resizes again by that pass's relative factor. Each resize replaces the image with a resized
 * copy.
 */
using Autodesk.Windows.Interop;
using System.Drawing;
using System.Windows.Forms;
using wf = System.Windows.Forms;

namespace Autodesk.Windows.Forms
{
    public static class ButtonBaseExtensions
    {
        private static readonly ControlExtensionDataCollection<ButtonBase, Data> _collection = new ControlExtensionDataCollection<ButtonBase, Data>();

        private sealed class Data : ControlExtensionDataPost<ButtonBase>
        {
            private bool _enableAutoScaleImage = false;
            protected internal override void Detach(ButtonBase component)
            {
                // Cleared so that data reattached later starts with image scaling off.
                _enableAutoScaleImage = false;

                base.Detach(component);
            }

            public void EnableAutoScaleImage()
            {
                // Repeat calls return here, so the catch-up resize runs once per attachment.
                if (_enableAutoScaleImage)
                    return;
                _enableAutoScaleImage = true;

                // A pending pass is left to the post-scale event, which applies its relative
                // factor. Otherwise the image catches up to the factor already applied, so an
                // absolute 1.5 turns 16x16 into 24x24.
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

                // A missing image or a non-bitmap image is left unchanged.
                if (!(Component.Image is Bitmap bitmap))
                    return;

                // Each side rounds away from zero, so 10 x 1.25 = 12.5 becomes 13, and MakeSafe
                // bounds it to 1..short.MaxValue. The old bitmap is disposed only after the copy
                // has replaced it.
                Component.Image = new Bitmap(bitmap, factor.Scale(bitmap.Size, ScaleFactorAction.Scale, ScaleFactorRounding.RoundAwayFromZero).MakeSafe(1, short.MaxValue));
                bitmap.Dispose();
            }
        }

        public static void EnableAutoScaleImage(this ButtonBase buttonBase, ContainerControl container)
        {
            if (buttonBase == null)
                throw new System.ArgumentNullException(nameof(buttonBase));

            if (container == null)
                throw new System.ArgumentNullException(nameof(container));

            _collection.GetCreateData(buttonBase, container).EnableAutoScaleImage();
        }
    }
}
