using System.Drawing;

namespace Connectivity.Request.Foundation.Currency
{
    /// <summary> An entity's icon or thumbnail with the name it is shown under. </summary>
    public partial class ImageInfo
    {
        public ImageInfo(string name, Image image)
        {
            Name = name;
            Image = image;
        }

        public string Name { get; private set; }

        public Image Image { get; private set; }
    }
}
