namespace Autodesk.Common.IO
{
    /// <summary>
    /// This class is a .NET style 'Options' class. It provides options to
    /// configure the behavior of APIs in the namespace. 
    /// </summary>
    public static class IOSettings
    {
        /// <summary>
        /// Enable and Disable the callers ability to expand Environment Variables when doing file I/O.
        /// Default setting is false, i.e. - Environment Variables are not expanded when doing file I/O.
        /// </summary>
        /// <remarks>
        /// This property is explicit to help callers determine if this API usage is correct and necessary
        /// for their scenario.
        /// </remarks>
        public static bool ExpandEnvironmentVariablesInFileSystemPaths { get; set; }

        /// <summary>
        /// Enable and Disable the behavior of DirectoryIsDescendentOfDefaultForExpandEnvironmentVariables. 
        /// Default setting is false, i.e. - DirectoryIsDescendentOfDefaultForExpandEnvironmentVariables APIs doesn't
        /// expand environment variables.
        /// </summary>
        /// <remarks>
        /// This property is explicit to help callers determine if this API usage is correct and necessary
        /// for their scenario.
        /// </remarks>
        public static bool DirectoryIsDescendentOfDefaultForExpandEnvironmentVariables { get; set; }
    }
}
