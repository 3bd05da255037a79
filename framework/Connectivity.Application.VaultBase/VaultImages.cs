using System.Drawing;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Application.VaultBase
{
    /// <summary>
    /// The application's image catalog for items, BOMs and change orders. No image files ship, so
    /// each image is a blank placeholder of its size.
    /// </summary>
    public static class VaultImages
    {
        public enum ImageIds16
        {
            ADD_TO_NEW_CHANGE, ADD_TO_RELATED_CHANGE, AffectedItemAuto, BomComponent, BomGroup,
            BomGroupExcluded, BomItem, BomItemExcluded, BomRowAdded, BomRowDeleted,
            BomRowPropertyChanged, Check, CheckMark, DocManUngroup, DocumentChildGreen,
            DocumentChildPurple, DocumentChildRed, FolderComponent, Item, ItemList_16x16,
            ItemList_Added_16x16, ItemList_Deleted_16x16, ItemList_ExcludedFromBOM_16x16,
            ItemList_PropChanged_16x16, ItemMasterShortcut, Item_ExcludedFromBOM_16x16,
            Item_Unparameterized_16x16, IteratioNativeBom, IterationBom, Link, LinkLeft, LinkRight,
            NewItemAuto, NewItemNonAuto, Part, PartAdd, PartCheckedOut, PartDifference, PartLocked,
            PartRemove, PartSubstitute, REMOVE_FROM_NEW_CHANGE, Redline_Blue, Redline_Green,
            Redline_Pink, Redline_Red, Redline_Yellow
        }

        public static Image GetImage(ImageIds16 id)
        {
            return new Bitmap(16, 16);
        }

        /// <summary> The image named by its id, as the explorer's grids and trees key it. </summary>
        public static ImageInfo GetImageInfo(ImageIds16 id)
        {
            return new ImageInfo(id.ToString(), GetImage(id));
        }
    }
}
