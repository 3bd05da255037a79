/*
 * Registers this assembly's 16- and 32-pixel icons, each with default, dark and light variants, in
 * the shared explorer image manager under one category, and hands them back by enum id. The static
 * constructor merges both maps once, before any GetImage call, and each GetImage asks the manager
 * for the same size key and category with the id's numeric value.
 */
using System;
using System.Drawing;
using static Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResourceManager;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Portal.Utils
{
    public class PortalImages
    {
	    public const string ImageCategory = "ExplorerPortalImagesCategory";
        /// <summary>
        /// Static field initializers run before this body, so Map16 and Map32 are already built
        /// when registration reads them, even though they are declared further down.
        /// </summary>
        static PortalImages()
        {
            RegisterWithImageManager();
        }
        private static void RegisterWithImageManager()
        {
            ExplorerApp.ImageManager.MergeAssemblyImages("stock16x16", ImageCategory, Map16);
            ExplorerApp.ImageManager.MergeAssemblyImages("stock32x32", ImageCategory, Map32);
        }
        /// <summary>
        /// Each member's numeric value is the index used in lookups, so Edit asks for index 2.
        /// </summary>
        public enum ImageIds16
        {
            New = 0,
            Copy = 1,
            Edit = 2,
            Create = 3,
            Delete = 4

        }
        public enum ImageIds32
        {
            VaultProjectSync = 0
        }

        static ResourceMap<ImageIds16>[] Map16 = new ResourceMap<ImageIds16>[]
        {
            new ResourceMap<ImageIds16>(ImageIds16.New, Resource.New_16, DarkResource.New_16, LightResource.New_16),
            new ResourceMap<ImageIds16>(ImageIds16.Copy, Resource.Copy_16, DarkResource.Copy_16, LightResource.Copy_16),
            new ResourceMap<ImageIds16>(ImageIds16.Edit, Resource.Edit_16, DarkResource.edit_16, LightResource.edit_16),
            new ResourceMap<ImageIds16>(ImageIds16.Create, Resource.Create_16, DarkResource.Create_16, LightResource.Create_16),
            new ResourceMap<ImageIds16>(ImageIds16.Delete, Resource.Delete_16, DarkResource.Delete_16, LightResource.Delete_16)

        };
        static ResourceMap<ImageIds32>[] Map32 = new ResourceMap<ImageIds32>[]
        {
            new ResourceMap<ImageIds32>(ImageIds32.VaultProjectSync, Resource.VaultProjectSync_32,DarkResource.VaultProjectSync_32,LightResource.VaultProjectSync_32)
        };

	    public static Image GetImage(ImageIds16 imageId)
        {
            return ExplorerApp.ImageManager.GetImage("stock16x16", ImageCategory, Convert.ToInt16(imageId));
        }
	    /// <summary>
	    /// Same lookup as the 16-pixel overload but keyed by stock32x32, so VaultProjectSync
	    /// becomes index 0.
	    /// </summary>
	    public static Image GetImage(ImageIds32 imageId)
	    {
		    return ExplorerApp.ImageManager.GetImage("stock32x32", ImageCategory, Convert.ToInt16(imageId));
	    }
    }
}
