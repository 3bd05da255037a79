namespace JALVIREX.Addins.Common.Utils
{
    /// <summary>
    /// The helper's messages (its resource file was not shipped).
    /// </summary>
    internal static class Resource
    {
        internal static string RegisterEnvironmentPathEx_InvalidResolveFolder => "The folder '{0}' to add to PATH does not exist.";
        internal static string RegisterEnvironmentPathEx_LongPath => "PATH would become too long to add the folder.";
    }
}
