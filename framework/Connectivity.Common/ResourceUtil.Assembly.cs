using System.Reflection;

namespace Connectivity.Common
{
    public partial class ResourceUtil
    {
        /// <summary> Reads the assembly's own "&lt;assembly name&gt;.Resource" strings. </summary>
        public ResourceUtil(Assembly assembly)
            : this(assembly.GetName().Name + ".Resource", assembly)
        {
        }
    }
}
