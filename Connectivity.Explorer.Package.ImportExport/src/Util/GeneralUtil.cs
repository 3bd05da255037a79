/*
 * Shares one ResourceUtil, built once over the executing assembly, for looking up localized
 * strings.
 */
using System.Reflection;

using Connectivity.Common;

namespace Connectivity.Explorer.Package.ImportExport.Util
{
    public class GeneralUtil
    {
        private static ResourceUtil s_resourceUtil = new ResourceUtil(Assembly.GetExecutingAssembly());

        public static ResourceUtil ResourceUtil
        {
            get { return s_resourceUtil; }
        }
    }
}
