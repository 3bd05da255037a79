namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews
{
    /// <summary>
    /// Provides the list of common FOP property names where each name has a unique identifier.
    /// </summary>
    public static class ProviderPropertyNames
    {
        /// <summary>
        /// Provides the result and/or input <see cref="FilePropertyThumbnailSourceCheck"/> property names
        /// </summary>
        public static readonly string FilePropertyThumbnailSourceCheck = "FileProperty.ThumbnailSource.Check";

        /// <summary>
        /// Provides the result property names
        /// </summary>
        public static readonly string FilePropertyThumbnailSourceResult = "FileProperty.ThumbnailSource.Result";
    }
}
