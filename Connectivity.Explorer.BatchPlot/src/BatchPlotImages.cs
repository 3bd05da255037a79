using System;
using System.Reflection;

using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;

using Connectivity.Explorer.Framework;
using Connectivity.Explorer.BatchPlot.Properties;

using BM = Connectivity.Explorer.BatchPlot.Properties.Resources;
using BMD = Connectivity.Explorer.BatchPlot.Properties.DarkResource;
using BML = Connectivity.Explorer.BatchPlot.Properties.LightResource;

namespace Connectivity.Explorer.BatchPlot
{
    /// <summary>
    /// registers the batch plot images with the image manager
    /// and gives access to them.
    /// </summary>
    public class BatchPlotImages
    {
        /// <summary>
        /// Category key shared by registration and lookup. Both must use the same value, or lookups
        /// will not find the merged images.
        /// </summary>
        public const string ImageCategory = "BatchPlotImagesCategory";

        /// <summary>
        /// The set of resources to be loaded from the list assembly.
        /// If you add or remove any resources from the assembly,
        /// you must modify both this array to appropriately
        /// map the IDs to their index-location in the larger resource
        /// table that is loaded at runtime.
        /// </summary>
        static readonly Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResourceManager.ResourceMap<ImageIds16>[] Map16 = new Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResourceManager.ResourceMap<ImageIds16>[]
			{
				new ImageResourceManager.ResourceMap<ImageIds16>( ImageIds16.PreviewWindowToggle, BM.PreviewWindowToggle_16, BMD.PreviewWindowToggle_16, BML.PreviewWindowToggle_16),
                new ImageResourceManager.ResourceMap<ImageIds16>( ImageIds16.AddRelatedFileSheets, BM.AddRelatedFileSheets_16, BMD.AddRelatedFileSheets_16, BML.AddRelatedFileSheets_16), 
				new ImageResourceManager.ResourceMap<ImageIds16>( ImageIds16.AddFolders, BM.AddFolders_16,BMD.AddFolders_16, BML.AddFolders_16), 
				new ImageResourceManager.ResourceMap<ImageIds16>( ImageIds16.AddItems, BM.AddItems_16, BMD.AddItems_16, BML.AddItems_16), 
				new ImageResourceManager.ResourceMap<ImageIds16>( ImageIds16.AddRelatedItemSheets, BM.AddRelatedItemSheets_16, BMD.AddRelatedItemSheets_16, BML.AddRelatedItemSheets_16),
				new ImageResourceManager.ResourceMap<ImageIds16>( ImageIds16.RemoveFiles, BM.RemoveFiles_16, BMD.RemoveFiles_16, BML.RemoveFiles_16), 				
				new ImageResourceManager.ResourceMap<ImageIds16>( ImageIds16.PlotListMoveUp, BM.PlotListMoveUp_16, BMD.PlotListMoveUp_16, BML.PlotListMoveUp_16),
				new ImageResourceManager.ResourceMap<ImageIds16>( ImageIds16.PlotListMoveDown, BM.PlotListMoveDown_16, BMD.PlotListMoveDown_16, BML.PlotListMoveDown_16),
			};

        /// <summary>
        /// Empty, because ImageIds32 has no members. A new 32x32 id needs a matching entry here.
        /// </summary>
        static readonly Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResourceManager.ResourceMap<ImageIds32>[] Map32 = new Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResourceManager.ResourceMap<ImageIds32>[]
			{ };


        /// <summary>
        /// all library initialization code should be contained in the static constructor,
        /// putting it in a type constructor that uses static registration instead of
        /// calling this method explicitly to arrange for the initialization code to run
        /// (before first use).
        /// </summary>
        static BatchPlotImages()
        {
            // Runs once per app domain, before the first GetImage call, so the images are merged
            // before any lookup.
            RegisterWithImageManager();
        }

        /// <summary>
        /// The "stock16x16" and "stock32x32" set names must match the ones GetImage uses.
        /// </summary>
        private static void RegisterWithImageManager()
        {
            //re-grab the byte reference just so a compiler warning is nice and
            //avoided; this code won't actually check to see if the assembly
            //has already been loaded, but that's okay since this code should
            //only be called once per domain (thanks to the static constructor ordering).
            Assembly assembly = Assembly.GetExecutingAssembly();

            ((ImageResourceManager)ExplorerApp.ImageManager).MergeAssemblyImages<ImageIds16>("stock16x16", ImageCategory, Map16);
            ((ImageResourceManager)ExplorerApp.ImageManager).MergeAssemblyImages<ImageIds32>("stock32x32", ImageCategory, Map32);
        }

        /// <summary>
        /// wrapper accessor for images from the list, so that pointless casting and
        /// such doesn't have to proliferate throughout everywhere they're used. It
        /// also protects the caller from knowing that the images are loaded from
        /// a set defined here.
        /// </summary>
        public static System.Drawing.Image GetImage(ImageIds16 imageId)
        {
            // The enum value is converted to Int16 and used as the index into Map16. For example,
            // RemoveFiles = 5 selects the sixth entry.
            return ((ImageResourceManager)ExplorerApp.ImageManager).GetImage("stock16x16", ImageCategory, Convert.ToInt16(imageId));
        }

        /// <summary>
        /// wrapper accessor for images from the list, so that pointless casting and
        /// such doesn't have to proliferate throughout everywhere they're used. It
        /// also protects the caller from knowing that the images are loaded from
        /// a set defined here.
        /// </summary>
        public static System.Drawing.Image GetImage(ImageIds32 imageId)
        {
            return ((ImageResourceManager)ExplorerApp.ImageManager).GetImage("stock32x32", ImageCategory, Convert.ToInt16(imageId));
        }
        #region SampleImages

        /// <summary>
        /// List of the ids for the library's 16x16 images (typically command icons).
        /// Note that you must update the map16 array to reference new items in the list,
        /// as this is an index value into that array.
        /// </summary>
        public enum ImageIds16
        {
            /// <summary>
            /// Each value must equal its entry's position in Map16. Inserting an id mid-list means
            /// renumbering and reordering both together.
            /// </summary>
            PreviewWindowToggle = 0,
            AddRelatedFileSheets = 1,
            AddFolders = 2,
            AddItems = 3,
            AddRelatedItemSheets = 4,            
            RemoveFiles = 5,            
            PlotListMoveUp = 6,
            PlotListMoveDown = 7
        }

        /// <summary>
        /// List of the ids for the library's 32x32 images. Note that you
        /// must update the Map32 array to reference new items in the list, as this is an index
        /// value into that array.
        /// </summary>
        public enum ImageIds32
        {
        }
        #endregion

    }
}
