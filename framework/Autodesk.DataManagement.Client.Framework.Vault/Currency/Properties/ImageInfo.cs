using System;
using System.Drawing;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties
{
    /// <summary> An image property value: a key naming the image, and the image. </summary>
    public class ImageInfo : ICloneable
    {
        public ImageInfo(string key, Image image)
        {
            Key = key;
            Image = image;
        }

        public string Key { get; private set; }
        public Image Image { get; private set; }

        public object Clone()
        {
            return new ImageInfo(Key, Image == null ? null : (Image)Image.Clone());
        }
    }
}
