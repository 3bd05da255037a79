using System;
using System.Collections.Generic;
using System.Drawing;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// The images an icon column draws, by the cell's value as a key; each image is made on first
    /// use, and a default image stands for keys it does not hold.
    /// </summary>
    public class ExplorerImageList
    {
        private readonly Dictionary<string, Func<Image>> m_factories = new Dictionary<string, Func<Image>>();
        private readonly Dictionary<string, Image> m_images = new Dictionary<string, Image>();
        private readonly List<string> m_keys = new List<string>();
        private readonly Func<Image> m_defaultImage;
        private Image m_default;

        public ExplorerImageList()
        {
        }

        public ExplorerImageList(Func<Image> defaultImage)
        {
            m_defaultImage = defaultImage;
        }

        /// <summary> The image of keys the list does not hold; null when there is none. </summary>
        public Image DefaultImage
        {
            get
            {
                if (m_default == null && m_defaultImage != null)
                    m_default = m_defaultImage();
                return m_default;
            }
            set { m_default = value; }
        }

        /// <summary> The images of the keys added, in the order they were added. </summary>
        public List<Image> Images
        {
            get { return m_keys.ConvertAll(GetImage); }
        }

        /// <summary> The key (tag) of the image at a position. </summary>
        public string GetTag(int index)
        {
            return m_keys[index];
        }

        public void AddImage(Func<Image> image, string key)
        {
            m_factories[key] = image;
            m_images.Remove(key);
            if (!m_keys.Contains(key))
                m_keys.Add(key);
        }

        public void AddImage(Image image, string key)
        {
            AddImage(() => image, key);
        }

        private readonly Dictionary<string, string> m_toolTips = new Dictionary<string, string>();

        /// <summary> Adds the image under the key, with the tool tip its cells show. </summary>
        public void AddImage(Func<Image> image, string key, string toolTip)
        {
            AddImage(image, key);
            m_toolTips[key] = toolTip;
        }

        /// <summary> The tool tip of a key's image, or null when it has none. </summary>
        public string GetToolTip(string key)
        {
            string toolTip;
            return key != null && m_toolTips.TryGetValue(key, out toolTip) ? toolTip : null;
        }

        /// <summary> An image combo box editor with one item per key added, showing its image. </summary>
        public DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox CreateRepositoryItem()
        {
            System.Windows.Forms.ImageList smallImages = new System.Windows.Forms.ImageList();
            DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox item = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox { SmallImages = smallImages };
            for (int i = 0; i < m_keys.Count; i++)
            {
                smallImages.Images.Add(GetImage(m_keys[i]) ?? new Bitmap(16, 16));
                item.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(string.Empty, m_keys[i], i));
            }
            return item;
        }

        /// <summary> The position of a key among those added, or -1 when the list does not hold it. </summary>
        public int GetIndex(string key)
        {
            return m_keys.IndexOf(key);
        }

        /// <summary> Adds the image under the key (tagged with tag) unless the key is already held. </summary>
        public void AddImageIfMissing(Image image, string key, string tag)
        {
            if (GetIndex(key) == -1)
                AddImage(() => image, key);
        }

        /// <summary> The image of a key, or the default image. </summary>
        public virtual Image GetImage(string key)
        {
            Image image;
            if (key != null && m_images.TryGetValue(key, out image))
                return image;
            Func<Image> factory;
            if (key != null && m_factories.TryGetValue(key, out factory))
                return m_images[key] = factory();
            return DefaultImage;
        }
    }
}
