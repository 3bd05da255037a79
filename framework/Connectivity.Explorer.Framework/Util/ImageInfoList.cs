using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Framework.Util
{
    /// <summary>
    /// An image list for a tree or grid that gets its images by name: each image is added the
    /// first time it is asked for, and its index is given back every time after.
    /// </summary>
    public class ImageInfoList
    {
        private readonly Dictionary<string, int> m_indexes = new Dictionary<string, int>();

        public ImageInfoList(bool largeImages)
        {
            int size = largeImages ? 32 : 16;
            ImageList = new ImageList { ImageSize = new Size(size, size), ColorDepth = ColorDepth.Depth32Bit };
        }

        public ImageList ImageList { get; private set; }

        /// <summary> The index of the image, added under its name when it is new; -1 for no image. </summary>
        public int GetImageIndex(ImageInfo imageInfo)
        {
            if (imageInfo == null || imageInfo.Name == null)
                return -1;
            int index;
            if (m_indexes.TryGetValue(imageInfo.Name, out index))
                return index;
            Image image = imageInfo.Image;
            if (image == null)
                return -1;
            ImageList.Images.Add(image);
            index = ImageList.Images.Count - 1;
            m_indexes[imageInfo.Name] = index;
            return index;
        }

        /// <summary> The index of one of the client's own images. </summary>
        public int GetImageIndex(FrameworkImages.ImageIds16 imageId)
        {
            return GetImageIndex(new ImageInfo("FrameworkImages." + imageId, FrameworkImages.GetImage(imageId)));
        }

        /// <summary> The index of an image of another image catalog, named by its id (a blank image until one is added under the name). </summary>
        public int GetImageIndex(System.Enum imageId)
        {
            return GetImageIndex(new ImageInfo(imageId.GetType().Name + "." + imageId, new Bitmap(16, 16)));
        }
    }
}
