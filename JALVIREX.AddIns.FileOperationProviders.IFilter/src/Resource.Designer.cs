namespace JALVIREX.AddIns.FileOperationProviders.IFilter
{
    /// <summary>
    /// The messages of this library (Resource.resx beside this file).
    /// </summary>
    internal class Resource
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("JALVIREX.AddIns.FileOperationProviders.IFilter.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon.
        /// </summary>
        internal static System.Drawing.Icon file
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("file"); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The {0} provider does not update file properties..
        /// </summary>
        internal static string UpdatePropertiesNotSupported
        {
            get { return ResourceManager.GetString("UpdatePropertiesNotSupported"); }
        }
    }
}
