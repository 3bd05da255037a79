/*
 * Registers this module's 16- and 32-pixel item images with the shared explorer image manager and
 * returns them by enum id. The static constructor merges both maps under one category before any
 * GetImage call. Each GetImage call then reads the image back from the "stock16x16" or
 * "stock32x32" set, using the enum's numeric value as the key.
 */
using System;
using System.Drawing;
using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Item.Utils
{
    public class ItemImages
    {
        public enum ImageIds16
        {
            RemoveWaterMarkItem = 0,
            AddWaterMarkItem = 1
        }

        public enum ImageIds32
        {
            ChangeOrderVis = 0,
            ItemVis = 1,
            ItemPropertyWriteBack = 2,
            // The large item picture of the admin pages (the change-order enablement page).
            ItemIconLarge = ItemVis
        }

        public const string ImageCategory = "ItemImagesCategory";

        /// <summary>
        /// Each entry ties one enum value to three bitmaps, taken from the Resource, DarkResource
        /// and LightResource sets. The enum's integer value is the id that GetImage later passes to
        /// the image manager.
        /// </summary>
        private static ImageResourceManager.ResourceMap<ImageIds16>[] Map16 =
            new ImageResourceManager.ResourceMap<ImageIds16>[]
        {
            new ImageResourceManager.ResourceMap<ImageIds16>(ImageIds16.RemoveWaterMarkItem, Resource.RemoveWaterMarkItem_16, DarkResource.RemoveWaterMarkItem_16, LightResource.RemoveWaterMarkItem_16),
            new ImageResourceManager.ResourceMap<ImageIds16>(ImageIds16.AddWaterMarkItem, Resource.AddWaterMarkItem_16, DarkResource.AddWaterMarkItem_16, LightResource.AddWaterMarkItem_16)
        };

        private static ImageResourceManager.ResourceMap<ImageIds32>[] Map32 =
            new ImageResourceManager.ResourceMap<ImageIds32>[]
        {
            new ImageResourceManager.ResourceMap<ImageIds32>(ImageIds32.ChangeOrderVis, Resource.ChangeOrder_Vis_32, DarkResource.ChangeOrder_Vis_32, LightResource.ChangeOrder_Vis_32),
            new ImageResourceManager.ResourceMap<ImageIds32>(ImageIds32.ItemVis, Resource.Item_Vis_32, DarkResource.Item_Vis_32, LightResource.Item_Vis_32),
            new ImageResourceManager.ResourceMap<ImageIds32>(ImageIds32.ItemPropertyWriteBack, Resource.ItemPropertyWriteBack_32, DarkResource.ItemPropertyWriteBack_32, LightResource.ItemPropertyWriteBack_32)
        };

        /// <summary>
        /// The runtime runs a static constructor once, before the first static member is used. So
        /// both maps are merged before GetImage can ask for an image.
        /// </summary>
        static ItemImages()
        {
            RegisterWithImageManager();
        }

        private static void RegisterWithImageManager()
        {
            ExplorerApp.ImageManager.MergeAssemblyImages("stock16x16", ImageCategory, Map16);
            ExplorerApp.ImageManager.MergeAssemblyImages("stock32x32", ImageCategory, Map32);
        }

        public static Image GetImage(ImageIds16 imageId)
        {
            // Convert.ToInt16 turns the enum into its number, e.g. AddWaterMarkItem gives 1, which
            // matches the id registered for that entry in Map16.
            return ExplorerApp.ImageManager.GetImage("stock16x16", ImageCategory, Convert.ToInt16(imageId));
        }

        public static Image GetImage(ImageIds32 imageId)
        {
            // ItemIconLarge has the same value (1) as ItemVis, so both return the Item_Vis_32
            // image.
            return ExplorerApp.ImageManager.GetImage("stock32x32", ImageCategory, Convert.ToInt16(imageId));
        }
    }
}
