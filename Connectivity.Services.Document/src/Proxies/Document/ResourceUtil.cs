/*
 * Looks up localized strings in the assembly's embedded "Connectivity.Proxies.Document.Strings"
 * resources through one shared ResourceManager, and falls back to a formattable placeholder when a
 * name is missing.
 */
using System.Text;
using System.Resources;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Connectivity.Proxies.Document
{
    public class ResourceUtil
    {
        private static ResourceManager m_resources = new ResourceManager("Connectivity.Proxies.Document.Strings", Assembly.GetExecutingAssembly());
        public static ResourceManager Resource()
        {
            return m_resources;
        }
        public static string GetString(string resourceName)
        {
            string resource = m_resources.GetString(resourceName);
            if (resource == null)
            {
                // A missing name "Foo" becomes "Foo:{0} {1} … {9}", so String.Format with up to
                // ten arguments still succeeds.
                resource = resourceName + ":{0} {1} {2} {3} {4} {5} {6} {7} {8} {9}";
            }
            return resource;
        }
        
    }
}
