using System;
using System.Drawing;

namespace Connectivity.Request.Foundation.Currency
{
    public partial class ImageInfo
    {
        /// <summary> An image given by the function that makes it. </summary>
        public ImageInfo(string name, Func<Image> image)
            : this(name, image == null ? null : image())
        {
        }
    }
}
