/*
 * Exposes four localized strings, each read by key through one lazily created ResourceManager for
 * the culture held in Culture.
 */
namespace Connectivity.Explorer.ChangeOrderFW.Properties
{
    /// <summary>
    /// The plug-in's second resource table (Properties/Resources.resx): the strings of the
    /// file's associated-items tab and of the create-from-record restriction.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Null until ResourceManager is first read; later reads reuse that same instance.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The base name must match the embedded resource's full name, or every lookup
                // fails.
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("Connectivity.Explorer.ChangeOrderFW.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Left null, GetString falls back to the current UI culture.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string COForRecordRestrictionInfo
        {
            // GetString returns null when the key is absent from the table.
            get { return ResourceManager.GetString("COForRecordRestrictionInfo", Culture); }
        }

        internal static string CreateCORestrictionTitle
        {
            get { return ResourceManager.GetString("CreateCORestrictionTitle", Culture); }
        }

        internal static string fileAssocItemsEmptyGridMessage
        {
            get { return ResourceManager.GetString("fileAssocItemsEmptyGridMessage", Culture); }
        }

        internal static string fileAssociatedItemsTabTitle
        {
            get { return ResourceManager.GetString("fileAssociatedItemsTabTitle", Culture); }
        }
    }
}
