namespace JALVIREX.Addins.FileServices.IFilter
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
                    resourceMan = new global::System.Resources.ResourceManager("JALVIREX.Addins.FileServices.IFilter.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The IFilter wrapper could not be initialized..
        /// </summary>
        internal static string IFilterInitializationError
        {
            get { return ResourceManager.GetString("IFilterInitializationError"); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file {0} could not be accessed by its IFilter..
        /// </summary>
        internal static string IFilterObjectAccessError
        {
            get { return ResourceManager.GetString("IFilterObjectAccessError"); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The IFilter found the file {0} corrupt..
        /// </summary>
        internal static string IFilterObjectCorruptError
        {
            get { return ResourceManager.GetString("IFilterObjectCorruptError"); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No IFilter is registered for this file type..
        /// </summary>
        internal static string IFilterNotFound
        {
            get { return ResourceManager.GetString("IFilterNotFound"); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The IFilter returned the unknown error {0}..
        /// </summary>
        internal static string IFilterUnknownException
        {
            get { return ResourceManager.GetString("IFilterUnknownException"); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Return the basic file properties when no IFilter is registered for the file type..
        /// </summary>
        internal static string IFilterPropDesc_ReturnBasicPropertiesIfIFilterNotFound
        {
            get { return ResourceManager.GetString("IFilterPropDesc_ReturnBasicPropertiesIfIFilterNotFound"); }
        }
    }
}
