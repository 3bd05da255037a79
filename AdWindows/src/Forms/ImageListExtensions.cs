/*
 * Scales the contents of a WinForms ImageList for screen DPI. EnableAutoScale gets per-list Data
 * from a shared collection tied to a container. That Data applies the parent's absolute factor
 * once when scaling is enabled, then each relative factor reported before container scaling. Both
 * that path and the public Scale method end in Data.Scale, which changes ImageSize and rebuilds
 * the images at the new size while keeping their keys. AddStripScaled is separate and fits a strip
 * to the list's current ImageSize.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Autodesk.Windows.Forms
{
    public static class ImageListExtensions
    {
        private static readonly ControlExtensionDataCollection<ImageList, Data> _collection =
            new ControlExtensionDataCollection<ImageList, Data>();

        /// <summary>Enables an automatic resizing of an ImageList depending on the current screen DPI.</summary>
        /// <param name="imageList">ImageList to enable the option.</param>
        /// <param name="container">ContainerControl to scale the ImageList.</param>
        /// <exception cref="ArgumentNullException"><paramref name="imageList"/> or <paramref name="container"/> is null.</exception>
        public static void EnableAutoScale(this ImageList imageList, ContainerControl container)
        {
            if (imageList == null)
                throw new ArgumentNullException("imageList");
            if (container == null)
                throw new ArgumentNullException("container");

            _collection.GetCreateData(imageList, container).EnableAutoScale();
        }

        /// <summary>Adds the strip image and scale it in images.</summary>
        /// <exception cref="ArgumentNullException"><paramref name="imageList"/> or <paramref name="imageStrip"/> is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="singleImageWidth"/> is less than 1.</exception>
        public static void AddStripScaled(this ImageList imageList, Image imageStrip, int singleImageWidth)
        {
            if (imageList == null)
                throw new ArgumentNullException("imageList");
            if (imageStrip == null)
                throw new ArgumentNullException("imageStrip");
            if (singleImageWidth < 1)
                throw new ArgumentOutOfRangeException("singleImageWidth");

            // Width becomes ImageSize.Width times the image count. With a 24x24 list, a 160 pixel
            // strip and 16 pixel images, 160 / 16 = 10, so the strip is stretched to 240x24 before
            // AddStrip cuts it into ten 24 pixel images. Integer division drops a partial last
            // image.
            Size size = imageList.ImageSize;
            size.Width *= imageStrip.Width / singleImageWidth;
            imageList.Images.AddStrip(new Bitmap(imageStrip, size));
        }

        /// <summary>Scales images in image list and changes ImageSize property.</summary>
        /// <exception cref="ArgumentNullException"><paramref name="imageList"/> is null</exception>
        public static void Scale(this ImageList imageList, ScaleFactor2D factor)
        {
            if (imageList == null)
                throw new ArgumentNullException("imageList");

            ImageListExtensions.Data.Scale(imageList, factor);
        }

        private sealed class Data : ControlExtensionDataPre<ImageList>
        {
            private bool _enableAutoScale;

            /// <summary>
            /// Clearing the flag lets a later EnableAutoScale on a reattached list apply the
            /// absolute factor again.
            /// </summary>
            protected internal override void Detach(ImageList component)
            {
                _enableAutoScale = false;
                base.Detach(component);
            }

            public void EnableAutoScale()
            {
                if (_enableAutoScale)
                    return;

                _enableAutoScale = true;
                // The full absolute factor is applied once here. Later changes arrive as relative
                // factors, so the flag keeps the absolute factor from being applied twice.
                Scale(ParentData.AbsoluteFactor);
            }

            protected override void OnParentPreContainerScale(object sender, ContainerScaleEventArgs e)
            {
                if (_enableAutoScale)
                    Scale(e.RelativeFactor);
            }

            private void Scale(ScaleFactor2D factor)
            {
                Scale(Component, factor);
            }

            public static void Scale(ImageList imageList, ScaleFactor2D factor)
            {
                // A factor of one leaves the list untouched and avoids rebuilding every image.
                if (factor == ScaleFactor2D.One)
                    return;

                // Each side is clamped to 1..256. A 16x16 list at factor 1.5 becomes 24x24, while
                // 200x200 at factor 2.0 stops at 256x256.
                Size size = factor
                    .Scale(imageList.ImageSize, ScaleFactorAction.Scale, ScaleFactorRounding.RoundAwayFromZero)
                    .MakeSafe(1, 256);

                if (imageList.Images.Count > 0)
                {
                    // Images and key/index pairs are saved before ImageSize changes; a key with no
                    // index is dropped.
                    Image[] images = imageList.Images
                        .Cast<Image>()
                        .Select(i => i)
                        .ToArray();
                    var keys = imageList.Images.Keys
                        .Cast<string>()
                        .Select(k => new { k, i = imageList.Images.IndexOfKey(k) })
                        .Where(d => d.i >= 0)
                        .Select(d => new { Key = d.k, Index = d.i })
                        .ToArray();

                    imageList.ImageSize = size;
                    // The saved images are added back in their old order at the new size, and each
                    // is disposed right after Add.
                    foreach (Image image in images)
                    {
                        imageList.Images.Add(image);
                        image.Dispose();
                    }

                    // SetKeyName relies on the re-added images having the indexes recorded before
                    // the resize.
                    foreach (var k in keys)
                        imageList.Images.SetKeyName(k.Index, k.Key);
                }
                else
                {
                    //  Note: If Images.Count == 0, a user does not expect to get the first image.
                    imageList.ImageSize = size;
                }
            }
        }
    }
}
