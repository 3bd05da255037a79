using System.Reflection;
using System.Resources;

namespace Connectivity.Common
{
    /// <summary> Reads strings from one embedded resource of an assembly. </summary>
    public partial class ResourceUtil
    {
        private readonly ResourceManager m_resources;

        public ResourceUtil(string resourceFileName, Assembly assembly)
        {
            m_resources = new ResourceManager(resourceFileName, assembly);
        }

        public string GetString(string resourceName)
        {
            return m_resources.GetString(resourceName);
        }
    }
}
