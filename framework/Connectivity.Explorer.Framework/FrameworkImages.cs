/*
 * Maps image ids of two sizes to images, where each GetImage call creates a new blank bitmap of 16
 * or 32 pixels whatever the id. GetImageInfo pairs a 16-pixel image with the id's enum name as its
 * key.
 */
using System.Drawing;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// The client's shared image catalog. No image files ship, so each image is a blank placeholder
    /// of its size.
    /// </summary>
    public static class FrameworkImages
    {
        /// <summary>
        /// Ids of the 16-pixel images, where each member's name is its key in GetImageInfo, so
        /// renaming a member changes the key the image is stored under.
        /// </summary>
        public enum ImageIds16
        {
            ALink, Add, AddFiles, Add_Comment, Alert, Alternative, Attach, AttachFile, Attachment,
            AttachmentFile, AttachmentSmall, BOM_Structure, Blank, BomOff, BomOn, CO, COIcon16, Cad,
            ChangeOrder, CheckBoxData, CheckBoxDataChecked, CheckBoxDataLocked,
            CheckBoxDataUnchecked, CheckMarkGreen, CheckmarkSmall, Compliance, Confirm,
            ControlledByChangeOrderHeader_16x16, Copy, Data_file, Delete, DeleteGridRow,
            DesignSummary, DialogWarning_16x, DocWindowVisible, Document, Drawing, Edit, EditText,
            Empty, Error, Export, FileAdd, FileTypeATTACHMENT, FileTypeCOMPONENTS, FileTypeOTHER,
            Folder, GrantBlue, Help, Help_16, Hidden, Home, IBMenuItemCopy, IBMenuItemCut,
            IBMenuItemPaste, IconEquivalence, ImageComponentRevisionStatus, ImageFile,
            ImageId_BlankImage, ImageId_DefaultNumberingScheme, ImageList_Attach, Information,
            Information16, InventorFile, Item16, ItemMaster16, Library_file, Link_Status_Current,
            Linked, ListViewImage, LogoSmall, MarkerBlueDot, MarkerGreenDot, MarkerOrangeDot,
            MarkerRedDot, MarkerYellowDot, MessageInformation, NoLinkType, ObjectCloaked, ObjectNew,
            Open, OpenVault, OptionSettingHelp, Paperclip_16x16, PartsList, Permissions, PinToList,
            Plotting, Plotting1, Plotting2, Plotting3, Plotting4, PreviewPage, Primary,
            PrimaryOrphan, PrimarySubcomponent, Print, PrintPreview, Print_16, ProcStatus_Check,
            PropertyMoveDown, PropertyMoveUp, Question, Quickstart, Refresh, Refresh_16, Remove,
            ReviewStatusColumnHeader, RoundArrowDown, RoundArrowUp, Save, SaveVault, Search,
            SearchSmall, Secondary, SecondarySubcomponent, SelectChangeOrderMasterIcon,
            Star_Outline, StateCheck, StateCheckClear, StateIndeterminateCheck, SubmitToPlot,
            TextFile, Tools, TreeViewImage, TriangleGreen, UserGroup, VaultStatusEditedLocalFile,
            /// <summary>
            /// Names that differ only in case, such as Blank and blank, are separate members and
            /// give separate keys.
            /// </summary>
            Vault_Configuration, Warning, Warning_16, Warning_Yellow, X16_Star, blank,
            global_warning, iconDefault, id16_ExplorerWarning, none, redo, small_default
        }

        /// <summary>
        /// Ids of the 32-pixel images, which have no GetImageInfo overload.
        /// </summary>
        public enum ImageIds32
        {
            AttachFiles, ChangeOrderDefineRouting, Folder32, ImageApp, ImageItem, Item, ItemFile,
            iManageUnitsAndDisplayPrecision
        }

        public static Image GetImage(ImageIds16 id)
        {
            // Each call returns a new Bitmap, so a caller that keeps one owns it, and repeated
            // calls never share an instance.
            return new Bitmap(16, 16);
        }

        public static Image GetImage(ImageIds32 id)
        {
            // Works like the 16-pixel overload at 32 by 32 pixels, and the id does not pick the
            // image.
            return new Bitmap(32, 32);
        }

        /// <summary> The image named by its id, as the explorer's grids and trees key it. </summary>
        public static Connectivity.Request.Foundation.Currency.ImageInfo GetImageInfo(ImageIds16 id)
        {
            // For example, ImageIds16.Refresh gives the key "Refresh" with a new 16 by 16 bitmap.
            return new Connectivity.Request.Foundation.Currency.ImageInfo(id.ToString(), GetImage(id));
        }
    }
}
