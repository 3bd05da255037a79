/*
 * Registers this assembly's images with the application's shared image manager and returns them by
 * typed id. Each ResourceMap entry ties an enum id to three images drawn from the Resource,
 * DarkResource and LightResource sets. The two arrays are merged into the stock16x16 and
 * stock32x32 pools under the ImageCategory key. The static constructor performs the registration,
 * and it runs before the first static member is used, so any GetImage call comes after the merge.
 * The enum order and the array order match entry for entry.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Drawing;

using Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;

using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.DocumentPS
{
    public class DocumentPSImages
    {
        /// <summary>
        /// Category key passed both when merging and when looking images up, which keeps the two
        /// sides paired.
        /// </summary>
        public const string ImageCategory = "DocumentPSImagesCategory";

		/// <summary>
		/// Twenty entries, one for each ImageIds16 member in declaration order; a new image needs
		/// an enum member and an entry here together.
		/// </summary>
		static Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResourceManager.ResourceMap<ImageIds16>[] Map16 =
		{
			new Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResourceManager.ResourceMap<ImageIds16>( ImageIds16.AssignCategory, Resource.AssignCategory_16, DarkResource.AssignCategory_16, LightResource.AssignCategory_16 ) ,
			new Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResourceManager.ResourceMap<ImageIds16>( ImageIds16.ChangeState, Resource.ChangeState_16, DarkResource.ChangeState_16, LightResource.ChangeState_16 ) ,
			new Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResourceManager.ResourceMap<ImageIds16>( ImageIds16.ChangeRevision, Resource.ChangeRevision_16, DarkResource.ChangeRevision_16, LightResource.ChangeRevision_16 ) ,
			new Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResourceManager.ResourceMap<ImageIds16>( ImageIds16.Released, Resource.Released_16, DarkResource.Released_16, LightResource.Released_16 ) ,
			new Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResourceManager.ResourceMap<ImageIds16>( ImageIds16.NonReleased, Resource.Non_Released_16, DarkResource.Non_Released_16, LightResource.Non_Released_16 ) ,
			new Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResourceManager.ResourceMap<ImageIds16>( ImageIds16.Info, Resource.VistaInfoIcon_16, DarkResource.VistaInfoIcon_16, LightResource.VistaInfoIcon_16 ) ,
			new Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResourceManager.ResourceMap<ImageIds16>( ImageIds16.ListView, Resource.ListView_16, DarkResource.ListView_16, LightResource.ListView_16 ) ,
			new Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResourceManager.ResourceMap<ImageIds16>( ImageIds16.UsesView, Resource.UsesView_16, DarkResource.UsesView_16, LightResource.UsesView_16 ) ,
			
			new Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResourceManager.ResourceMap<ImageIds16>( ImageIds16.New, Resource.New_16, DarkResource.New_16, LightResource.New_16 ) ,
			new Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResourceManager.ResourceMap<ImageIds16>( ImageIds16.Edit, Resource.Edit_16, DarkResource.Edit_16, LightResource.Edit_16 ) ,
			new Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResourceManager.ResourceMap<ImageIds16>( ImageIds16.DocumentIcon, Resource.DocumentIcon_16, DarkResource.DocumentIcon_16, LightResource.DocumentIcon_16 ) ,
			new Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResourceManager.ResourceMap<ImageIds16>( ImageIds16.Default, Resource.Defualt_16, DarkResource.Default_16, LightResource.Default_16 ) ,
			new Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResourceManager.ResourceMap<ImageIds16>( ImageIds16.Add, Resource.Add_16, DarkResource.Add_16, LightResource.Add_16 ) ,
			new Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResourceManager.ResourceMap<ImageIds16>( ImageIds16.Remove, Resource.Remove_16, DarkResource.Remove_16, LightResource.Remove_16 ) ,
			new Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResourceManager.ResourceMap<ImageIds16>( ImageIds16.ArrowUp, Resource.ArrowUp_16, DarkResource.ArrowUp_16, LightResource.ArrowUp_16 ) ,
			new Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResourceManager.ResourceMap<ImageIds16>( ImageIds16.ArrowDown, Resource.ArrowDown_16, DarkResource.ArrowDown_16, LightResource.ArrowDown_16 ) ,
			
			new Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResourceManager.ResourceMap<ImageIds16>( ImageIds16.ArrowRight, Resource.ArrowRight_16, DarkResource.ArrowRight_16, LightResource.ArrowRight_16 ) ,
			new Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResourceManager.ResourceMap<ImageIds16>( ImageIds16.ArrowLeft, Resource.ArrowLeft_16, DarkResource.ArrowLeft_16, LightResource.ArrowLeft_16 ) ,
			new Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResourceManager.ResourceMap<ImageIds16>( ImageIds16.ImportRevision, Resource.ImportRevision_16, DarkResource.ImportRevision_16, LightResource.ImportRevision_16 ) ,
			new Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResourceManager.ResourceMap<ImageIds16>( ImageIds16.Copy, Resource.Copy_16, DarkResource.Copy_16, LightResource.Copy_16 )


		};
		/// <summary>
		/// Three entries, one per ImageIds32 member, merged into the 32x32 pool.
		/// </summary>
		static Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResourceManager.ResourceMap<ImageIds32>[] Map32 =
		{
			new Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResourceManager.ResourceMap<ImageIds32>( ImageIds32.Categories, Resource.Categories_32, DarkResource.Categories_32, LightResource.Categories_32 ) ,
			new Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResourceManager.ResourceMap<ImageIds32>( ImageIds32.Lifecycle, Resource.Lifecycle_32, DarkResource.Lifecycle_32, LightResource.Lifecycle_32 ) ,
			new Autodesk.DataManagement.Client.Framework.Forms.SkinUtils.ImageResourceManager.ResourceMap<ImageIds32>( ImageIds32.CustomObjects, Resource.CustomObjects_32, DarkResource.CustomObjects_32, LightResource.CustomObjects_32 ) 
		};

		/// <summary>
		/// Static field initialisers run before this constructor body, so Map16 and Map32 are
		/// already filled when registration reads them.
		/// </summary>
		static DocumentPSImages()
		{
			// Call the registration function.
			RegisterWithImageManager();
		}

		/// <summary>
		/// Register this assembly's images in the 16x16 and 32x32 image pools using the
		/// category "DocumentPSImagesCategory".
		/// </summary>
        private static void RegisterWithImageManager()
        {
            // Get a reference to this assembly
            Assembly thisAssembly = Assembly.GetExecutingAssembly();

            // Register images with the 16x16 image list.
            ExplorerApp.ImageManager.MergeAssemblyImages("stock16x16", ImageCategory, Map16);

            // Register images with the 32x32 image list.
            ExplorerApp.ImageManager.MergeAssemblyImages("stock32x32", ImageCategory, Map32);
        }

		/// <summary>
		/// Returns an image/icon from the 16x16 image list.
		/// </summary>
		/// <param name="imageId">Id of the image.</param>
		/// <returns></returns>
		public static Image GetImage(ImageIds16 imageId)
        {
            // Convert.ToInt16 turns the enum into its underlying number, so ImageIds16.Copy is
            // looked up as 19 in the stock16x16 pool under this assembly's category.
            return ExplorerApp.ImageManager.GetImage("stock16x16", ImageCategory, Convert.ToInt16(imageId));
        }

		/// <summary>
		/// Returns an image/icon from the 32x32 image list.
		/// </summary>
		/// <param name="imageId">Id of the image.</param>
		/// <returns></returns>
		public static Image GetImage(ImageIds32 imageId)
		{
			// Same lookup in the stock32x32 pool; ImageIds32.CustomObjects is passed as 2.
			return ExplorerApp.ImageManager.GetImage("stock32x32", ImageCategory, Convert.ToInt16(imageId));
		}

		/// <summary>
		/// Members take the implicit values 0 to 19 in the order written. Inserting one in the
		/// middle renumbers every member after it, which changes the ids that GetImage passes.
		/// </summary>
		public enum ImageIds16
        {
            AssignCategory,
            ChangeState,
            ChangeRevision,
            Released,
            NonReleased,
            Info,
            ListView,
            UsesView,

            New,
            Edit,
            DocumentIcon,
            Default,
            Add,
            Remove,
            ArrowUp,
            ArrowDown,

            ArrowRight,
            ArrowLeft,
            ImportRevision,
            Copy
        }

        /// <summary>
        /// Implicit values 0, 1 and 2, used the same way as ImageIds16 but for the 32x32 pool.
        /// </summary>
        public enum ImageIds32
        {
            Categories,
	        Lifecycle,
            CustomObjects
        }
    }
}
