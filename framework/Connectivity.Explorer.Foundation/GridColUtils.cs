using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;

namespace Connectivity.Explorer.Foundation
{
    /// <summary> Cell editors shared by the administration grids. </summary>
    public static class GridColUtils
    {
        /// <summary>
        /// A read-only cell editor for a boolean column: true shows the image list's first image
        /// (a check mark), false shows nothing. It is registered with the grid.
        /// </summary>
        public static RepositoryItem CreateCheckMarkRepository(ImageList images, GridControl grid)
        {
            RepositoryItemImageComboBox repository = new RepositoryItemImageComboBox();
            repository.SmallImages = images;
            repository.Items.Add(new ImageComboBoxItem(string.Empty, true, 0));
            repository.Items.Add(new ImageComboBoxItem(string.Empty, false, -1));
            repository.ReadOnly = true;
            grid.RepositoryItems.Add(repository);
            return repository;
        }
    }
}
