namespace JALVIREX.Testing.TestHarness.Properties
{
    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resource
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resource()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JALVIREX.Testing.TestHarness.Properties.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Looks up a localized string for the debug product configuration.
        /// </summary>
        internal static string ProductConfigurationDebug
        {
            get
            {
                return ResourceManager.GetString("ProductConfigurationDebug", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized string for the release product configuration.
        /// </summary>
        internal static string ProductConfigurationRelease
        {
            get
            {
                return ResourceManager.GetString("ProductConfigurationRelease", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up a localized format string for the product version.
        /// </summary>
        internal static string ProductVersion
        {
            get
            {
                return ResourceManager.GetString("ProductVersion", resourceCulture);
            }
        }
    }
}
