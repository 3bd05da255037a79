using System;
using System.Collections.Generic;
using JALVIREX.Client.SDK;
using JALVIREX.Testing.TestPlugins.Core;

namespace JALVIREX.Testing.TestHarness.Common
{
    /// <summary>
    /// Loads the test plug-ins named in the harness's setting "TestPlugins": entries
    /// "operation name=plug-in type, assembly" separated by ';'. Each plug-in is created with the
    /// host and the API.
    /// </summary>
    internal static class PluginLoader
    {
        public static IDictionary<string, IFileOperationProviderTestPlugin> Load(string setting, IPluginHost host, IJalvirexApi jalvirexApi)
        {
            var plugins = new Dictionary<string, IFileOperationProviderTestPlugin>();
            foreach (var entry in (setting ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = entry.Split(new[] { '=' }, 2);
                if (parts.Length != 2)
                {
                    throw new ArgumentException("Invalid test plug-in entry: " + entry);
                }
                var type = Type.GetType(parts[1].Trim(), true);
                plugins[parts[0].Trim()] = (IFileOperationProviderTestPlugin)Activator.CreateInstance(type, host, jalvirexApi);
            }
            return plugins;
        }
    }
}
