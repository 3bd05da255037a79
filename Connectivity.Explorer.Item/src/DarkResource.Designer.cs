namespace Connectivity.Explorer.Item {
    /// <summary>
    ///   The images of the dark theme, looked up like LightResource's in the resources named
    ///   "Connectivity.Explorer.Item.DarkResource".
    /// </summary>
    public class DarkResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal DarkResource() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Connectivity.Explorer.Item.DarkResource", typeof(DarkResource).Assembly);
                }
                return resourceMan;
            }
        }
        
        public static System.Drawing.Bitmap AddWaterMarkItem_16 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("AddWaterMarkItem_16", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap ChangeOrder_Vis_32 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ChangeOrder_Vis_32", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap ItemPropertyWriteBack_32 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ItemPropertyWriteBack_32", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap Item_Vis_32 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Item_Vis_32", resourceCulture)));
            }
        }
        
        public static System.Drawing.Bitmap RemoveWaterMarkItem_16 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("RemoveWaterMarkItem_16", resourceCulture)));
            }
        }
    }
}
