using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace Connectivity.ClientShared.Doc.Presentation.API.Utils
{
    /// <summary>
    /// The category glyphs: one small square image per category colour, shared by every category
    /// combo box, looked up by the colour's integer value as a string.
    /// </summary>
    public class CategoryImageList : Connectivity.Explorer.Framework.ExplorerImageList
    {
        private static CategoryImageList s_instance;
        private readonly ImageList m_images = new ImageList { ImageSize = new Size(16, 16) };
        private readonly Dictionary<string, int> m_indexes = new Dictionary<string, int>();

        public static CategoryImageList Instance()
        {
            return s_instance ?? (s_instance = new CategoryImageList());
        }

        /// <summary> The index of the glyph of a colour ("ARGB as an integer"), made on first use. </summary>
        public int GetIndex(string colorRgb)
        {
            int index;
            if (m_indexes.TryGetValue(colorRgb, out index))
                return index;
            int argb;
            m_images.Images.Add(CreateCategoryGlyphImage(int.TryParse(colorRgb, out argb) ? argb : Color.Transparent.ToArgb()));
            index = m_images.Images.Count - 1;
            m_indexes[colorRgb] = index;
            return index;
        }

        /// <summary> The glyphs, by index. </summary>
        public ImageList.ImageCollection Images
        {
            get { return m_images.Images; }
        }

        public ImageList ImageList
        {
            get { return m_images; }
        }

        /// <summary> The colour a new category starts with. </summary>
        public Color InitialColor
        {
            get { return Color.Gray; }
        }

        /// <summary> A glyph of a colour (its ARGB value): a small framed square. </summary>
        public Image CreateCategoryGlyphImage(int argb)
        {
            Bitmap glyph = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(glyph))
            using (Brush brush = new SolidBrush(Color.FromArgb(argb)))
            {
                g.FillRectangle(brush, 2, 2, 12, 12);
                g.DrawRectangle(Pens.Gray, 2, 2, 11, 11);
            }
            return glyph;
        }

        /// <summary> The glyph of a colour (its ARGB value). </summary>
        public Image GetImage(int argb)
        {
            return m_images.Images[GetIndex(argb.ToString())];
        }

        /// <summary> The glyph of a colour key, for the grids' icon columns. </summary>
        public override Image GetImage(string key)
        {
            return key == null ? DefaultImage : m_images.Images[GetIndex(key)];
        }

        /// <summary> An image combo box editor that shows the category glyphs. </summary>
        public RepositoryItemImageComboBox CreateRepositoryItem()
        {
            return new RepositoryItemImageComboBox { SmallImages = m_images };
        }

        /// <summary> Adds an item (the category, its name and its colour's glyph) per category. </summary>
        public void CreateAndInsertRepositoryItemImageComboBoxItems(RepositoryItemImageComboBox repository, IEnumerable<EntityCategory> categories)
        {
            repository.SmallImages = m_images;
            foreach (EntityCategory category in categories)
                repository.Items.Add(new ImageComboBoxItem(category.Name, category, GetIndex(category.Color.ToArgb().ToString())));
        }
    }
}
