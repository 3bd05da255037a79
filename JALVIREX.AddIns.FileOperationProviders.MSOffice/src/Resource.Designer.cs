namespace JALVIREX.AddIns.FileOperationProviders.MSOffice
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
                    resourceMan = new global::System.Resources.ResourceManager("JALVIREX.AddIns.FileOperationProviders.MSOffice.Resource", typeof(Resource).Assembly);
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
        ///   Looks up a localized string similar to A property cannot be written with an empty value..
        /// </summary>
        internal static string CannotWriteNullOrBlank
        {
            get { return ResourceManager.GetString("CannotWriteNullOrBlank"); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The property set of the file could not be opened..
        /// </summary>
        internal static string FailToOpenFile
        {
            get { return ResourceManager.GetString("FailToOpenFile"); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The properties could not be written back to the file..
        /// </summary>
        internal static string FailToWritebackToFile
        {
            get { return ResourceManager.GetString("FailToWritebackToFile"); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file is not a structured-storage file..
        /// </summary>
        internal static string FileNotSupportStructuredStorage
        {
            get { return ResourceManager.GetString("FileNotSupportStructuredStorage"); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The value is not a valid yes/no value..
        /// </summary>
        internal static string MsgInvalidBoolString
        {
            get { return ResourceManager.GetString("MsgInvalidBoolString"); }
        }
    }
}
