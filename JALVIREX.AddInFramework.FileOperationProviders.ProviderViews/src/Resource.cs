/*
 * Supplies fixed English message texts through static read-only properties. Each property is
 * expression-bodied and returns the same string literal on every call, so no resource lookup,
 * culture setting or loading step is involved, and no property can return null.
 */
namespace JALVIREX.AddInFramework.FileOperationProviders.ProviderViews
{
    /// <summary>
    /// The provider SDK's messages (its resource file was not shipped).
    /// </summary>
    internal static class Resource
    {
        /// <summary>
        /// None of these texts contains a format placeholder, so each reads as a complete sentence
        /// without any formatting step.
        /// </summary>
        internal static string ConfigEx_UnauthorizedAccess => "Access to the configuration file was denied.";
        internal static string ConfigFileLocationNotSetUp => "The provider's custom configuration file location is not set.";
        internal static string ConfigFileNameNotSupplied => "No configuration file name was supplied.";
        internal static string CustomPropertyDataTypeNotSupported => "The provider does not support custom properties of this data type.";
        internal static string CustomPropertyNotSupported => "The provider does not support custom properties.";
        internal static string FOPConfigNotFoundException => "The file operation provider gave no configuration.";
        internal static string PropDesc_CheckThumbnailSource => "Reports which source the thumbnail was taken from.";
        internal static string RefSvcConfigNotFoundException => "The file reference service gave no configuration.";
        internal static string UpdatePropertyNotSupported => "The provider does not support updating file properties.";
    }
}
