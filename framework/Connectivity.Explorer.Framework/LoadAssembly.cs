using System;
using System.Diagnostics;

namespace Connectivity.Explorer.Framework
{
    /// <summary> Creates application plug-ins from their type strings. </summary>
    public static class LoadAssembly
    {
        /// <summary>
        /// Creates the plug-in named by data.TypeName; null when its assembly or type is absent or
        /// cannot be created (the caller decides what a missing required plug-in means).
        /// </summary>
        public static object LoadVaultApplicationPlugin(VaultApplicationPluginData data)
        {
            try
            {
                Type type = Type.GetType(data.TypeName, false);
                if (type != null)
                    return Activator.CreateInstance(type);
                Trace.TraceWarning("Plug-in {0} not found.", data.TypeName);
            }
            catch (Exception e)
            {
                Trace.TraceError("Plug-in {0} could not be loaded: {1}", data.TypeName, e);
            }
            return null;
        }
    }
}
