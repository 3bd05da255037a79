/*
 * Looks up dialog strings by key through one ResourceManager, built once when the class is first
 * used, applying the current UI culture on each call.
 */
using System.Resources;

namespace Connectivity.Inventor.Forms
{
    /// <summary>Reads the dialogs' strings from Resource.resx by name.</summary>
    internal static class ResourceUtil
    {
        private static readonly ResourceManager s_resources = new ResourceManager("Connectivity.Inventor.Forms.Resource", typeof(ResourceUtil).Assembly);

        internal static string GetString(string name)
        {
            return s_resources.GetString(name);
        }
    }
}
