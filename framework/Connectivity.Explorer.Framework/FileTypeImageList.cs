using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// The file-type icons of a grid's icon column: each tag (a file type code or an extension)
    /// checked gets its image in Images, and the column's editor shows the image of its tag.
    /// </summary>
    public class FileTypeImageList : ExplorerImageList
    {
        private readonly ImageList m_images = new ImageList();
        private readonly List<string> m_tags = new List<string>();

        public ImageList.ImageCollection Images
        {
            get { return m_images.Images; }
        }

        /// <summary> True when the tag already has its image; else it is added and false is returned. </summary>
        public bool CheckTag(string tag)
        {
            if (tag == null || m_tags.Contains(tag))
                return true;
            Image image = GetImage(tag);
            m_images.Images.Add(image ?? new Bitmap(16, 16));
            m_tags.Add(tag);
            return false;
        }

        /// <summary> An image combo box editor with one item per tag checked. </summary>
        public RepositoryItemImageComboBox CreateRepositoryItem()
        {
            RepositoryItemImageComboBox item = new RepositoryItemImageComboBox { SmallImages = m_images };
            for (int i = 0; i < m_tags.Count; i++)
                item.Items.Add(new ImageComboBoxItem(string.Empty, m_tags[i], i));
            return item;
        }
    }
}
