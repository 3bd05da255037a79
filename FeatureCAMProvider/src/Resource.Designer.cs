namespace FeatureCAMProvider
{
    /// <summary>
    /// The provider's resources (Resource.resx beside this file): the brand icon and its messages.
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
                    resourceMan = new global::System.Resources.ResourceManager("FeatureCAMProvider.Resource", typeof(Resource).Assembly);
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
    }
}
