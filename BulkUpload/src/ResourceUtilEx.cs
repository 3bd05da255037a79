namespace BulkUpload
{
    using System.Drawing;
    using System.Linq;

    /// <summary>
    /// Provides most basic functionality to format strings and gets icon if available from associated resource file.
    /// </summary>
    public class ResourceUtilEx : ResourceUtil
    {

        /// <summary>
        /// Initializes resource file with the specified parameters.
        /// </summary>
        /// <param name="resource">Name of the resource file.</param>
        /// <param name="assem">Name of the current Assembly.</param>
        public ResourceUtilEx(string resource, System.Reflection.Assembly assem)
            : base(resource, assem)
        {
        }

        public string GetString(string resourceName, bool overrideAssert, bool returnResourceNameIfNull)
        {
            // The two-argument overload returns null when the name is missing, which is what lets
            // the flag below decide the fallback.
            string result = GetString(resourceName, overrideAssert);

            if (result == null && returnResourceNameIfNull)
            {
                // The bare resource name is returned here, with no placeholder suffix, unlike the
                // one-argument GetString.
                result = resourceName;
            }

            return result;
        }

		/// <summary>
		/// Provides common icon (non 21) used.
		/// </summary>
		/// <returns>The common icon.</returns>
		public Icon GetCommonIcon()
			{
			// The cast throws InvalidCastException if the resource exists but is not an Icon; a
			// missing resource gives null.
			return (Icon)GetResource("AutoloaderCommonIcon");
			}


        /// <summary>
        /// Gets image associated for the resource.
        /// </summary>
        /// <param name="resourceName">Resource name.</param>
        /// <returns>Associate image for the resource. No image if resource ot found.</returns>
        public Image GetImage(string resourceName)
            {
            // A missing resource gives null; a resource of another type makes the cast throw.
            return (Image)GetResource(resourceName);
            }
        }
	}
